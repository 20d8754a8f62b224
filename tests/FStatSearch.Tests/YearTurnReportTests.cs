// The 경영보고서 (ManageDay/ManageWeek) and 보건소통계 (PersonNewPublicHealthCenter) managers, as
// FStat runs them (StatQueryCom.MakeRep / MakeQuery), over visits and stays of doctor medoc1 around a year's turn.
using System;
using System.Data;
using System.Linq;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

/// <summary>
/// Runs on an STA thread because the tests create a C1FlexGrid and an ActiveReports Viewer, both
/// WinForms controls; the ko-KR culture applies to every test here.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
public class YearTurnReportTests : StatFamilyTests
{
    [OneTimeSetUp]
    public void Seed()
    {
        // Each insert is preceded by a delete of the same keys, so rerunning the fixture does not
        // duplicate rows. In LIKE 'ME_' the underscore matches exactly one character, so ME1 and
        // ME2 are covered.
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2021), dba.fstat_make_year(2025), dba.fstat_make_year(2026);
DELETE FROM USERINFO WHERE USERID = 'medoc1';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('medoc1', '정의사', 1, 'ME0001');
DELETE FROM PATIENT WHERE CNO LIKE 'ME_'; DELETE FROM PATIENT1 WHERE CNO LIKE 'ME_';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI) VALUES ('ME1', '마환자', 'M', '1970-01-01', '7001011234567'), ('ME2', '바환자', 'F', '1960-01-01', '6001012234567');
INSERT INTO PATIENT1 (CNO, TEL2, STARTDATE) VALUES ('ME1', '010', '2020-01-01'), ('ME2', '010', '2020-01-01');
DELETE FROM TSUNABO2025 WHERE WNO IN (9851, 9852); DELETE FROM JSO2025 WHERE CNO LIKE 'ME_';
-- visits of 2025: 10/20 and 12/31 (the day before New Year's Day)
INSERT INTO JSO2025 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, AGE, UDEPT) VALUES
  (9851, 'ME1', '2025-10-20', '2', 'medoc1', 'R1', '055세09개월', 1),
  (9852, 'ME1', '2025-12-31', '2', 'medoc1', 'R1', '055세11개월', 1);
INSERT INTO TSUNABO2025 (WNO, BONGY, CHUNGGU, BONNGY) VALUES (9851, 1000, 2000, 0), (9852, 1000, 2000, 0);
-- stays: ME1 3/20~5/10/2021 (건강보험), ME2 11/1/2020~1/10/2022 (의료급여)
DELETE FROM ADM WHERE CNO LIKE 'ME_';
INSERT INTO ADM (ADMNO, CNO, IWDATE, TWDATE, UDEPT, DOCTORUID, JINRYOSIL, WARD, ROOMNO, NEXTJS, STATE, AGE) VALUES
  (985001, 'ME1', '2021-03-20', '2021-05-10', 1, 'medoc1', 'R1', 'W1', '101', 0, 1, '051세02개월'),
  (985002, 'ME2', '2020-11-01', '2022-01-10', 3, 'medoc1', 'R1', 'W1', '102', 0, 1, '060세10개월');
");
    }

    [OneTimeTearDown]
    public void Remove()
    {
        // Removes only the visit and stay rows. The doctor and patient rows stay behind, and Seed
        // deletes them again before inserting.
        TestDatabase.Sql("DELETE FROM ADM WHERE CNO LIKE 'ME_'; DELETE FROM TSUNABO2025 WHERE WNO IN (9851, 9852); DELETE FROM JSO2025 WHERE CNO LIKE 'ME_';");
    }

    /// <summary>
    /// Fixes the doctor argument to medoc1, the doctor on every seeded visit and stay.
    /// </summary>
    private static YSRStatSearchCondi Condi(enSubject id, string start, string end) { return StatSearchTests.Condi(id, start, end, "medoc1"); }

    private static double N(DataTable t, string col)
    {
        // Reads the named column of the first row only, so an empty result table throws instead of
        // yielding zero.
        return Convert.ToDouble(t.Rows[0][col]);
    }

    // 일일경영보고서 of New Year's Day: the day before and the three months before (Oct~Dec) are in last year's tables.
    [Test]
    public void DayReport_NewYearsDay_ReadsLastYearsVisits()
    {
        // The viewer is disposed when the block ends, after the assertions.
        using (DataDynamics.ActiveReports.Viewer.Viewer viewer = new DataDynamics.ActiveReports.Viewer.Viewer())
        {
            DataTable t = StatQueryCom.MakeRep(Condi(enSubject.MnDayManual, "2026-01-01", "2026-01-01"), viewer);

            // The day before 2026-01-01 is 2025-12-31, which is stored only in JSO2025, so a count
            // of 1 shows the report reached last year's table.
            Assert.AreEqual(1.0, N(t, "YEOUTCNT"), "12/31");
            // Both 2025 visits fall in Oct–Dec, so the expected value is 2 / 90 ≈ 0.0222, compared
            // with a tolerance of 1e-9.
            Assert.AreEqual(2.0 / 90, N(t, "TMOUTCNT"), 1e-9, "10/20 and 12/31 over 90 days");
        }
    }

    // 주간경영보고서 of 1/5~1/11/2026: the week before runs from 12/29/2025, the three months before are Oct~Dec 2025.
    [Test]
    public void WeekReport_FirstWeekOfJanuary_ReadsLastYearsVisits()
    {
        using (DataDynamics.ActiveReports.Viewer.Viewer viewer = new DataDynamics.ActiveReports.Viewer.Viewer())
        {
            DataTable t = StatQueryCom.MakeRep(Condi(enSubject.MnWeekManual, "2026-01-05", "2026-01-11"), viewer);

            Assert.AreEqual(1.0, N(t, "YEOUTCNT"), "12/31");
            // The same two visits over 12 weeks give 2 / 12 ≈ 0.1667.
            Assert.AreEqual(2.0 / 12, N(t, "TMOUTCNT"), 1e-9, "10/20 and 12/31 over 12 weeks");
        }
    }

    // 보건소통계 of April 2021 (monthly): ME1's stay from March into May counts April's days.
    [Test]
    public void PublicHealthCenter_Month_CountsAStayAcrossTheMonth()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsNewPuHeCenManual, "2021-04-01", "2021-04-30");
        // Sets the monthly duration explicitly, while the yearly test keeps whatever Condi sets.
        c.Duration = enDuration.달;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // ME1's stay has UDEPT 1 and is read from the 건강보험 row. The stay is clipped to April, and
        // 29 is April 30 minus April 1 in days.
        Assert.AreEqual(29m, Convert.ToDecimal(StatSearchTests.Row(m, "UDEPT", "건강보험")["IWDURING"]), "4/1 to 4/30");
    }

    // 보건소통계 of 2021 (yearly): ME2's stay from 2020 into 2022 counts 2021's days.
    [Test]
    public void PublicHealthCenter_Year_CountsAStayAcrossTheYear()
    {
        DataTable m = StatQueryCom.MakeQuery(Condi(enSubject.PsNewPuHeCenManual, "2021-01-01", "2021-12-31"), new C1FlexGrid(), "");

        // ME2's stay has UDEPT 3 and is read from the 의료급여 row. The stay is clipped to 2021, and
        // 364 is Dec 31 minus Jan 1 in days.
        Assert.AreEqual(364m, Convert.ToDecimal(StatSearchTests.Row(m, "UDEPT", "의료급여")["IWDURING"]), "1/1 to 12/31");
    }
}
