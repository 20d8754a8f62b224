// Example of the TelnoNix library: run from the YSR2000 folder (DBServer.ini), it prints the
// users not denied access, as UserInfoDao.GetAll returns them.
using System;
using TelnoNix.Dao;

namespace TelnoNixExample
{
    public static class Program
    {
        public static void Main()
        {
            foreach (var user in new UserInfoDao().GetAll())
            {
                Console.WriteLine($"{user.UserId}\t{user.UName}\t{user.YoyangNum}\t{user.Doctor}\t{user.RegiNum}");
            }
        }
    }
}
