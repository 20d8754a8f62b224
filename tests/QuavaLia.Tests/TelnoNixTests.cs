// TelnoNix (003), a data-access library: its one job, UserInfoDao.GetAll.
using System.Linq;
using NUnit.Framework;
using TelnoNix.Dao;

namespace QuavaLia.Tests
{
    [TestFixture]
    public class TelnoNixTests
    {
        [Test]
        public void UserInfoDao_GetAll_ListsTheUsersNotDeniedByName()
        {
            var ours = new UserInfoDao().GetAll().Where(u => u.YoyangNum == Agent.Hospital).ToList();
            Assert.That(ours.Select(u => u.UserId), Is.EqualTo(new[] { "ysr01", "ysr05", "ysr02" }));   // 김의사, 박간호, 이휴면; 최차단 is denied
            Assert.That(ours[0].UName, Is.EqualTo("김의사"));
            Assert.That(ours[0].Doctor, Is.EqualTo(1));
        }
    }
}
