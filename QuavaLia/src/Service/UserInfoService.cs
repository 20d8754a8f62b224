/*
 * Fetches a user record by ID through UserInfoDao.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using System.Linq;

namespace QuavaLia.Service
{
    public class UserInfoService
    {
        private readonly UserInfoDao _userInfoDao;
        public UserInfoService()
        {
            _userInfoDao = new UserInfoDao();
        }

        /// <summary>
        /// Materializes all rows for the ID and returns the first one, or null when none match.
        /// </summary>
        public UserInfo GetUserInfo(string userId)
        {
            return _userInfoDao.Get(userId).ToList().FirstOrDefault();
        }

    }
}
