/*
 * Unit tests for frmMain that check its hospital name, ward count and login-ID check against fixed
 * expected values, with a new instance built before every test.
 */
using NUnit.Framework;
using NorlaDor.ALROMEX.FStat;
namespace NorlaDor.YSR.FStat
{
    [TestFixture]
    public class frmMainTest
    {
        frmMain objMain = null;

        [SetUp]
        protected void SetUp()
        {
            // NUnit calls this before each test, so no state carries over between tests.
            this.objMain = new frmMain();
        }

        [Test]
        public void TestGetHosName()
        {
            string strExp = "테스트병원";
            string strInd = this.objMain.GetHosName();
            Assert.AreEqual(strExp, strInd, "Fault");
        }
        [Test]
        public void TestGetWardCnt()
        {
            string strExp = "8";
            // The count is compared as text, so it must match "8" exactly.
            string strInd = this.objMain.GetWardCnt();
            Assert.AreEqual(strExp, strInd, "Fault");
        }

        [Test]
        public void TestChkLoginID()
        {
            string strLoginId = "doctor";
            int nExp = 1;

            bool bInd = this.objMain.ChkLoginID(strLoginId);
            // nExp maps to a bool: 0 means rejected, any other value means accepted.
            Assert.AreEqual(nExp == 0 ? false : true, bInd, "Fault : Status(strLoginId) = " + strLoginId);

            strLoginId = "InValidDoctor";
            nExp = 0;

            bInd = this.objMain.ChkLoginID(strLoginId);
            Assert.AreEqual(nExp == 0 ? false : true, bInd, "Fault : Status(strLoginId) = " + strLoginId);
        }
    }


}
