/*
 * Checks two drills on September 2016 data seeded once for the fixture. The 사용자통계 test drills an
 * item, then a day, and looks for both in the preview caption. The 병상가동률 test drills a ward day
 * and checks the patient's doctor name, both in the grid below and in the preview. The helpers
 * share the form field, which TearDown disposes after each test.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.ALROMEX.FStatCtrl;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NUnit.Framework;

namespace YSRPrint.Tests
{
    /// <summary>
    /// Drilled grids of September 2016 as the user gets them (statistic form → search → double-click → 출력):
    /// 사용자통계's detail report shows the day double-clicked, 병상가동률's day shows each patient's 담당의.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
    public class DrillDayAndDoctorTests
    {
        /// <summary>
        /// The search runs as this user, who owns title 16044 and is the user named in the search
        /// tag.
        /// </summary>
        const string User = "hEuser";

        /// <summary>
        /// The tests only read this data, so seeding it once per fixture is enough.
        /// </summary>
        [OneTimeSetUp]
        public void Seed()
        {
            // Deleting before inserting keeps reruns repeatable. HE001 has visits on 9/1 and 9/4,
            // and ward days on 9/4 and 9/5 under hEdoc, whose name is 구담당.
            TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2016);
DELETE FROM USERINFO WHERE USERID IN ('hEuser', 'hEdoc');
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('hEuser', '통계사용', 1, 'HE0001'), ('hEdoc', '구담당', 1, 'HE0001');
DELETE FROM GROUPUSER WHERE USERID = 'hEuser';
INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('hEuser', 1, 1);
DELETE FROM PATIENT WHERE CNO LIKE 'HE%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, UDEPT) VALUES ('HE001', '한구삼', 'M', '1980-01-01', '8001011234567', 1);
-- 구삼정 on 9/1 and 9/4; admitted 9/4, in the ward 9/4 and 9/5 under 구담당
DELETE FROM JSO2016 WHERE CNO LIKE 'HE%'; DELETE FROM TRO2016 WHERE WNO BETWEEN 16501 AND 16509;
INSERT INTO JSO2016 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, UDEPT, GRATE, SUBJECT) VALUES
  (16501, 'HE001', '2016-09-01', '1', 'hEdoc', 1, 1, '01'), (16502, 'HE001', '2016-09-04', '2', 'hEdoc', 1, 1, '01');
INSERT INTO TRO2016 (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, CGSUGA, ILSUGA, JBSUGA, TRDOSE, TRDAY, SMETHOD, CDGUBUN, USERID) VALUES
  (16501, 1, 'HE901', 'HEC01', '구삼정', '0301', '100', 0, 0, 1, 3, 1, 3, 'hEdoc'), (16502, 1, 'HE901', 'HEC01', '구삼정', '0301', '100', 0, 0, 2, 3, 1, 3, 'hEdoc');
DELETE FROM USTCODE WHERE TITLEID = 16044; DELETE FROM USTNAME WHERE TITLEID = 16044;
INSERT INTO USTNAME (TITLEID, USERID, TITLENAME) VALUES (16044, 'hEuser', '구삼처방');
INSERT INTO USTCODE (TITLEID, UCODE, KNAME) VALUES (16044, 'HE901', '구삼정');
DELETE FROM WARDINFO WHERE WARD = 'HE1'; INSERT INTO WARDINFO (WARD) VALUES ('HE1');
DELETE FROM ADM WHERE CNO LIKE 'HE%'; DELETE FROM JSI2016 WHERE CNO LIKE 'HE%';
INSERT INTO ADM (ADMNO, CNO, DOCTORUID, UDEPT, AGE, WARD, ROOMNO, IWDATE) VALUES (16501, 'HE001', 'hEdoc', 1, '036세08개월', 'HE1', '901', '2016-09-04 10:00');
INSERT INTO JSI2016 (WNO, ADMNO, CNO, JSDATE, DOCTORUID, UDEPT) VALUES (16511, 16501, 'HE001', '2016-09-04', 'hEdoc', 1), (16512, 16501, 'HE001', '2016-09-05', 'hEdoc', 1);");
        }

        /// <summary>
        /// Set by Search and read by the other helpers, so Search must be called first in each
        /// test.
        /// </summary>
        frmGridBase form;

        [TearDown]
        public void Close()
        {
            // The null check covers a test that failed before Search. Resetting the field keeps
            // the next test from disposing the same form again.
            if (form != null) form.Dispose();
            form = null;
        }

        void Search(enSubject stat)
        {
            // Only UsOrderManual opens three grids here; any other statistic gets two.
            form = Harness.Search(stat, stat == enSubject.UsOrderManual ? 3 : 2, User, "2016-09-01", "2016-09-30", "44&16044");
        }

        C1FlexGrid DoubleClick(int level, string column, string value)
        {
            // Returns the grid below, or null when the form has no grid at that level.
            return Harness.DoubleClick(form, level, column, value);
        }

        string Preview()
        {
            // The texts are joined with "|", so an expected string that contains no "|" can only
            // match within a single printed item.
            return string.Join("|", Harness.Texts(Harness.Preview(form)));
        }

        // 사용자통계: item → 9/4 → 출력: the order line reads "item, day"
        [Test]
        public void UserStat_DetailReportShowsTheDrilledDay()
        {
            Search(enSubject.UsOrderManual);
            DoubleClick(1, "YCODE", "HE901");
            // The second-level double-click is what adds the day to the detail report's caption.
            DoubleClick(2, "JSDATE", "2016-09-04");
            StringAssert.Contains("[처방] 구삼정, 2016-09-04", Preview());
        }

        // 병상가동률: 9/5 → the day's inpatients with their 담당의, in the grid and the report
        [Test]
        public void WardRate_DaysPatientsShowTheirDoctor()
        {
            Search(enSubject.MnWardRateManual);
            // Opens the list of inpatients for 9/5; only HE001 is seeded for that day.
            C1FlexGrid patients = DoubleClick(1, "JSDATE", "2016-09-05");
            // Single throws unless exactly one column has this caption.
            Column doctor = Enumerable.Range(0, patients.Cols.Count).Select(i => patients.Cols[i]).Single(c => c.Caption == "담당의");
            Assert.IsTrue(doctor.Visible, "담당의 hidden");
            // Rows.Fixed is the index of the first data row, which here is HE001's.
            Assert.AreEqual("구담당", Convert.ToString(patients[patients.Rows.Fixed, doctor.Index]));
            StringAssert.Contains("구담당", Preview());
        }
    }
}
