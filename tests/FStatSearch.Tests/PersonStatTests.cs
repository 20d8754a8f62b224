// FStat 인원통계 (006 Person* managers) as the FStatCtrl forms run them: StatQueryCom.MakeQuery /
// MakeQuerySub1 / MakeQuerySub2, over visits and admissions of 2021 (patients PA*) whose totals the
// tests know.
using System;
using System.Data;
using System.Linq;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

/// <summary>
/// Seeds outpatient visits and their charges, admissions with inpatient days, diagnoses, ADRG
/// months, follow-ups and prenatal records for patients PA1 to PA4, then runs the person statistics
/// through StatQueryCom.MakeQuery, MakeQuerySub1 and MakeQuerySub2 and checks figures worked out by
/// hand from that seed. Each test builds its search with Condi as the clinic user padoc1, takes the
/// main table, then passes a key from one of its rows to the next level as a double-click would.
/// Graph tests hand the main table to StatGraphCom.MakeGraph. Through StatFamilyTests every message
/// box is recorded in m_Shown and closed, so a test expecting an error must clear that list before
/// teardown finds it non-empty.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
public class PersonStatTests : StatFamilyTests
{
    /// <summary>
    /// Every expected figure below is derived from these rows, so changing a seeded amount, time or
    /// date means re-deriving the asserts that rest on it.
    /// </summary>
    [OneTimeSetUp]
    public void Seed()
    {
        // Each block first deletes its own rows (by the PA prefix, the two PA user ids, the ADMNO
        // range or the whole 2021 visit and claim tables) so that a rerun starts from the same
        // data.
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2021);
DELETE FROM USERINFO WHERE USERID IN ('padoc1', 'padoc2');
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('padoc1', '박의사', 1, 'PA0001'), ('padoc2', '최의사', 1, 'PA0001');
DELETE FROM GROUPUSER WHERE USERID = 'padoc1';
INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('padoc1', 1, 1);
DELETE FROM PATIENT WHERE CNO LIKE 'PA%'; DELETE FROM PATIENT1 WHERE CNO LIKE 'PA%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, TEL, ADDRESS, UDEPT, LASTVISIT) VALUES
  ('PA1', '가환자', 'M', '1971-05-01', '7105011234567', '010-1000-0001', '서울', 1, '2021-03-16'),
  ('PA2', '나환자', 'F', '1982-02-01', '8202012234567', '010-1000-0002', '부산', 3, '2021-03-15'),
  ('PA3', '다환자', 'F', '1990-07-07', '9007072234567', '010-1000-0003', '대구', 1, '2021-03-02'),
  ('PA4', '라환자', 'M', '2000-01-01', '0001013234567', '010-1000-0004', '광주', 1, '2021-04-29');
-- 신환: PA1 on 3/2, PA3 on 3/10
INSERT INTO PATIENT1 (CNO, TEL2, STARTDATE) VALUES ('PA1', '01020000001', '2021-03-02'), ('PA2', '01020000002', '2020-01-01'), ('PA3', '01020000003', '2021-03-10'), ('PA4', '01020000004', '2021-04-01');
DELETE FROM JSO2021; DELETE FROM TSUNABO2021; DELETE FROM JSI2021; DELETE FROM DISI2021;
-- 외래: 3/2 (Tue) PA1 초진 09:10, PA2 09:40; 3/9 (Tue) PA1 14:20, PA2 14:50 (생애검진, no prescription); 3/10 (Wed) PA3 초진 10:05;
-- PA4 on the Thursdays 4/1, 4/15, 4/29
INSERT INTO JSO2021 (WNO, CNO, JSDATE, JSTIME, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, GYOBUDATE, GYOBUNUM, KTFLAG, GUMJIN) VALUES
  (1, 'PA1', '2021-03-02', '09:10', '1', 'padoc1', 'R1', 1, '2021-03-02', '00001', 0, 0),
  (2, 'PA2', '2021-03-02', '09:40', '2', 'padoc2', 'R2', 3, '2021-03-02', '00002', 0, 0),
  (3, 'PA1', '2021-03-09', '14:20', '2', 'padoc1', 'R1', 1, '2021-03-09', '00003', 0, 0),
  (4, 'PA3', '2021-03-10', '10:05', '1', 'padoc2', 'R2', 1, '2021-03-10', '00004', 0, 0),
  (5, 'PA2', '2021-03-09', '14:50', '2', 'padoc2', 'R2', 3, '', '', 0, 3),
  (6, 'PA4', '2021-04-01', '11:00', '1', 'padoc1', 'R1', 1, '', '', 0, 0),
  (7, 'PA4', '2021-04-15', '11:00', '2', 'padoc1', 'R1', 1, '', '', 0, 0),
  (8, 'PA4', '2021-04-29', '11:00', '2', 'padoc1', 'R1', 1, '', '', 0, 0);
INSERT INTO TSUNABO2021 (WNO, BONGY, CHUNGGU, BONNGY, TOTJINRYOBI) VALUES
  (1, 3000, 7000, 500, 10000), (2, 1000, 4000, 0, 5000), (3, 2000, 5000, 1000, 7000), (4, 1500, 3500, 0, 5000), (5, 500, 1500, 0, 2000),
  (6, 1000, 2000, 0, 3000), (7, 1000, 2000, 0, 3000), (8, 1000, 2000, 0, 3000);
-- 입원: PA1 3/12~3/16 (W1), PA2 낮병동 3/16 (W2), PA3 3/20~ (재원)
DELETE FROM YHPATMONTH WHERE ADMNO BETWEEN 921001 AND 921999;
DELETE FROM ADM WHERE CNO LIKE 'PA%';
INSERT INTO ADM (ADMNO, CNO, IWDATE, TWDATE, UDEPT, DOCTORUID, JINRYOSIL, WARD, ROOMNO, NEXTJS, STATE, AGE) VALUES
  (921001, 'PA1', '2021-03-12', '2021-03-16', 1, 'padoc1', 'R1', 'W1', '101', 0, 1, '049세10개월'),
  (921002, 'PA2', '2021-03-16', '2021-03-16', 3, 'padoc2', 'R2', 'W2', '201', 0, 1, '039세01개월'),
  (921003, 'PA3', '2021-03-20', NULL, 1, 'padoc1', 'R1', 'W1', '102', 0, 0, '030세08개월');
INSERT INTO JSI2021 (WNO, CNO, JSDATE, DOCTORUID, ADMNO, JINRYOSIL, UDEPT) VALUES
  (11, 'PA1', '2021-03-12', 'padoc1', 921001, 'R1', 1), (12, 'PA1', '2021-03-13', 'padoc1', 921001, 'R1', 1),
  (13, 'PA1', '2021-03-14', 'padoc1', 921001, 'R1', 1), (14, 'PA1', '2021-03-15', 'padoc1', 921001, 'R1', 1),
  (15, 'PA1', '2021-03-16', 'padoc1', 921001, 'R1', 1), (16, 'PA2', '2021-03-16', 'padoc2', 921002, 'R2', 3),
  (17, 'PA3', '2021-03-20', 'padoc1', 921003, 'R1', 1), (18, 'PA3', '2021-03-21', 'padoc1', 921003, 'R1', 1);
INSERT INTO DISI2021 (WNO, ONO, KNAME) VALUES (921001, 0, '폐렴'), (921001, 1, '기침'), (921003, 0, '골절');
INSERT INTO YHPATMONTH (ADMNO, YHADRGNO, YYYYMM) VALUES (921001, 'PA11', '202103'), (921002, 'PA11', '202103'), (921003, 'PA22', '202103'), (921003, 'PA22', '202104');
DELETE FROM SUGACODE WHERE CGCODE LIKE 'PA%';
INSERT INTO SUGACODE (CGCODE, KNAME) VALUES ('PA1100000', '폐렴군'), ('PA2200000', '골절군');
DELETE FROM PATIENTFOLLOWUP WHERE CNO LIKE 'PA%';
INSERT INTO PATIENTFOLLOWUP (CNO, FUDATE, JINRYOSIL, WRITERUID, MEMO, ACTIVE) VALUES
  ('PA1', '2021-03-05', 'R1', 'padoc1', '혈압 재검', 1), ('PA2', '2021-03-20', 'R2', 'padoc2', '혈당', 1), ('PA3', '2021-03-25', 'R1', 'padoc1', '취소', 0);
-- 산전: PA2's latest record (3/9) says EDC 6/10 (27주 on 3/15), PA3 EDC 9/1 (15주)
DELETE FROM OBVITAL WHERE CNO LIKE 'PA%';
INSERT INTO OBVITAL (CNO, EDC, LMP, INDATE, INTIME) VALUES
  ('PA2', '2021-06-01', '2020-08-25', '2021-03-02', '09:40'), ('PA2', '2021-06-10', '2020-09-03', '2021-03-09', '14:50'),
  ('PA3', '2021-09-01', '2020-11-25', '2021-03-10', '10:05');
");
    }

    // PA3's admission is still open (TWDATE NULL); statistics of other years that read every open admission
    // must not find it after this fixture.
    [OneTimeTearDown]
    public void CloseOpenAdmission()
    {
        TestDatabase.Sql("DELETE FROM ADM WHERE CNO LIKE 'PA%' AND TWDATE IS NULL");
    }

    /// <summary>
    /// Every search here is made as padoc1, the user given a GROUPUSER row in the seed; the date
    /// strings go through unchanged.
    /// </summary>
    private static YSRStatSearchCondi Condi(enSubject id, string start, string end) { return StatSearchTests.Condi(id, start, end, "padoc1"); }

    /// <summary>
    /// Returns one column of every row as text in table order, summary rows such as 합계 included, so
    /// callers can check order with AreEqual or only membership with AreEquivalent.
    /// </summary>
    private static string[] Col(DataTable t, string col)
    {
        return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[col])).ToArray();
    }

    /// <summary>
    /// Converting each named column to decimal lets integer, long and double result columns all
    /// compare equal to the m literals of the asserts; a DBNull value makes Convert.ToDecimal
    /// throw.
    /// </summary>
    private static object[] Values(DataRow r, params string[] cols)
    {
        return cols.Select(c => (object)Convert.ToDecimal(r[c])).ToArray();
    }

    // M + S: 시간대별환자현황 — visits per hour 09~14 with 초진/재진, 남/여, 진료비; an hour drills to its visits.
    [Test]
    public void JsTime_VisitsPerHour_ThenThatHoursPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsTimeJsManual, "2021-03-01", "2021-03-31");
        // The hour range is passed as the form's combo text; hours 11 to 13 have no visit in March
        // yet still get rows, so the table lists all six hours and then 합계.
        c.AddVal1 = "09 시"; c.AddVal2 = "14 시";

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        // The drill key is the hour row's JSTIME text; PA1's 14:20 visit and PA2's 14:50 visit
        // fall in that hour.
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "14:00", "");

        CollectionAssert.AreEqual(new[] { "09:00", "10:00", "11:00", "12:00", "13:00", "14:00", "합계" }, Col(m, "JSTIME"));
        // The 09:00 hour holds PA1's 초진 (male, 10000, 비급여 500) and PA2's 재진 (female, 5000, 0): one
        // each of CHO, JAE, MALE and FEMALE, SUM 2, 15000 and 500.
        Assert.AreEqual(new object[] { 1m, 1m, 1m, 1m, 2m, 15000m, 500m }, Values(StatSearchTests.Row(m, "JSTIME", "09:00"), "CHO", "JAE", "MALE", "FEMALE", "SUM", "TOTJINRYOBI", "BONNGY"));
        // Visits 1 to 5 are the only ones in the month: 초진 are visits 1 and 4, so CHO 2 and JAE 3;
        // 진료비 10000 + 5000 + 7000 + 5000 + 2000 = 29000; 비급여 500 + 1000 = 1500.
        Assert.AreEqual(new object[] { 2m, 3m, 5m, 29000m, 1500m }, Values(StatSearchTests.Row(m, "JSTIME", "합계"), "CHO", "JAE", "SUM", "TOTJINRYOBI", "BONNGY"));
        CollectionAssert.AreEquivalent(new[] { "PA1", "PA2" }, Col(s, "CNO"));
    }

    // Graph: 시간대별 (초진/재진/남/여 per hour), 내원일별 (patients per day), 퇴원 (discharges per date).
    [Test]
    public void Graph_HoursDaysAndDischarges()
    {
        YSRStatSearchCondi time = Condi(enSubject.PsTimeJsManual, "2021-03-01", "2021-03-31");
        // Same hour range as the grid test, so index 5 of the hour chart is the 14:00 row.
        time.AddVal1 = "09 시"; time.AddVal2 = "14 시";
        SoftwareFX.ChartFX.Chart byHour = Chart(time);
        SoftwareFX.ChartFX.Chart byDay = Chart(Condi(enSubject.PsJsDateManual, "2021-03-01", "2021-03-10"));
        SoftwareFX.ChartFX.Chart byDischarge = Chart(Condi(enSubject.PsTwDateManual, "2021-03-01", "2021-03-31"));

        // Series 0, 1 and 4 are 초진, 재진 and 남+여; both 14:00 visits are 재진, which gives 0, 2 and 2.
        Assert.AreEqual(new object[] { "14:00", 0.0, 2.0, 2.0 }, new object[] { byHour.AxisX.Label[5], byHour.Value[0, 5], byHour.Value[1, 5], byHour.Value[4, 5] });
        // Only days with visits become points: index 0 is the first Tuesday with two patients,
        // index 1 the second Tuesday, and index 2 the Wednesday of PA3's single visit.
        Assert.AreEqual(new object[] { "2021-03-02", 2.0, "2021-03-10", 1.0 }, new object[] { byDay.AxisX.Label[0], byDay.Value[0, 0], byDay.AxisX.Label[2], byDay.Value[0, 2] });
        Assert.AreEqual(new object[] { "퇴원일자", 2.0 }, new object[] { byDischarge.Series[0].Legend, byDischarge.Value[0, 0] }, "PA1 and PA2 both left on 3/16");
    }

    /// <summary>
    /// Runs the main query and draws its table into a new chart in table view, as the graph tab is
    /// filled.
    /// </summary>
    private static SoftwareFX.ChartFX.Chart Chart(YSRStatSearchCondi c)
    {
        SoftwareFX.ChartFX.Chart chart = new SoftwareFX.ChartFX.Chart();
        StatGraphCom.MakeGraph(c, StatQueryCom.MakeQuery(c, new C1FlexGrid(), ""), chart, enViewLarge.sel_Table);
        return chart;
    }

    // M + S: 내원일별환자현황 — patients per day (신환 = PATIENT1.STARTDATE that day); 전체 counts 외래 and 입원.
    [TestCase(enOutIn.All, 13, 2)]
    [TestCase(enOutIn.Out, 5, 2)]
    [TestCase(enOutIn.In, 8, 0)]
    public void JsDate_PatientsPerDay_ByOutIn(enOutIn outIn, int visits, int newPatients)
    {
        // Outpatient rows of the month are visits 1 to 5 (6 to 8 fall in April) and inpatient rows
        // are the eight JSI days, so 전체 counts 5 + 8 = 13.
        YSRStatSearchCondi c = Condi(enSubject.PsJsDateManual, "2021-03-01", "2021-03-31");
        c.OutIn = outIn;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "2021-03-16", "");

        DataRow total = StatSearchTests.Row(m, "JSDATE", "합계");
        // A new patient counts only on a day matching PATIENT1.STARTDATE that also holds one of
        // their rows: PA1 and PA3 have 초진 visits on their start days, giving 2 for 외래 and 전체,
        // while no inpatient day lands on a start date, so 입원 gives 0.
        Assert.AreEqual(new[] { visits, newPatients }, new[] { Convert.ToInt32(total["JSCNT"]), Convert.ToInt32(total["NEWCNT"]) });
        // Skipped for 외래 because the drilled day has no outpatient visit.
        if (outIn != enOutIn.Out)
            CollectionAssert.AreEquivalent(new[] { "PA1", "PA2" }, Col(s, "CNO"), "3/16: PA1's last day and PA2's day ward");
    }

    [Test]
    public void JsDate_OutpatientDay_CountsNewPatient()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsJsDateManual, "2021-03-01", "2021-03-31");
        c.OutIn = enOutIn.Out;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        // The drilled day is the first Tuesday, with PA1's 초진 and PA2's visit.
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "2021-03-02", "");

        DataRow day = StatSearchTests.Row(m, "JSDATE", "2021-03-02");
        Assert.AreEqual(new[] { 2, 1 }, new[] { Convert.ToInt32(day["JSCNT"]), Convert.ToInt32(day["NEWCNT"]) });
        // PA2's start date lies in the previous year, so only PA1 is marked 신규; the row count
        // checks that each visit of that day appears once.
        Assert.AreEqual("신규", Convert.ToString(s.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["CNO"]) == "PA1")["ISNEW"]));
        Assert.AreEqual(2, s.Rows.Count);
    }

    // M + S: 요일별환자현황 — visits per weekday, average per such day in the period; Tuesday drills to every Tuesday's visits.
    [Test]
    public void DayJs_VisitsPerWeekday_ThenThatWeekdaysVisits()
    {
        // The period holds two Tuesdays and two Wednesdays, which divide the visit counts for
        // AVGDAYVISIT.
        YSRStatSearchCondi c = Condi(enSubject.PsDayJsManual, "2021-03-01", "2021-03-10");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        DataRow tuesday = StatSearchTests.Row(m, "DAY", "화");
        // The weekday row's drill key is a date taken from its JSDATE, not the weekday name, yet
        // the drill returns the visits of every Tuesday.
        string key = Convert.ToDateTime(tuesday["JSDATE"]).ToString("yyyy-MM-dd");
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), key, "");

        // The Tuesdays hold visits 1, 2, 3 and 5: CHO 1, JAE 3, PA1 twice as 남 and PA2 twice as 여;
        // 진료비 10000 + 5000 + 7000 + 2000 = 24000; 비급여 500 + 1000 = 1500; average 4 visits / 2
        // Tuesdays = 2.
        Assert.AreEqual(new object[] { 1m, 3m, 2m, 2m, 4m, 24000m, 1500m, 2m }, Values(tuesday, "CHO", "JAE", "MALE", "FEMALE", "SUM", "TOTJINRYOBI", "BONNGY", "AVGDAYVISIT"));
        // PA3's single Wednesday visit (5000) over two Wednesdays is expected as an average of 0,
        // not a fraction.
        Assert.AreEqual(new object[] { 1m, 5000m, 0m }, Values(StatSearchTests.Row(m, "DAY", "수"), "SUM", "TOTJINRYOBI", "AVGDAYVISIT"));
        Assert.AreEqual(new object[] { 5m, 29000m }, Values(StatSearchTests.Row(m, "DAY", "합계"), "SUM", "TOTJINRYOBI"));
        CollectionAssert.AreEquivalent(new[] { "PA1", "PA1", "PA2", "PA2" }, Col(s, "CNO"));
    }

    // Rule: a weekday drills to that weekday's visits over the whole period, the first day and later months included.
    [Test]
    public void Rule_DayJs_WeekdayDrillCoversThePeriod()
    {
        // PA4's three Thursday visits are the only April rows; the period starts on the first of
        // them and runs into the next month.
        YSRStatSearchCondi c = Condi(enSubject.PsDayJsManual, "2021-04-01", "2021-05-03");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        DataRow thursday = StatSearchTests.Row(m, "DAY", "목");
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), Convert.ToDateTime(thursday["JSDATE"]).ToString("yyyy-MM-dd"), "");

        Assert.AreEqual(3, Convert.ToInt32(thursday["SUM"]));
        // All three Thursdays come back, the period's first day included.
        CollectionAssert.AreEquivalent(new[] { "2021-04-01", "2021-04-15", "2021-04-29" }, s.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["JSDATE"]).ToString("yyyy-MM-dd")).ToArray());
    }

    // Rule: a database error (a period reaching into a year without visit tables) is shown, not a table of zeros.
    [Test]
    public void Rule_DayJs_DatabaseErrorIsShown()
    {
        // The returned table is ignored; only the message box that StatFamilyTests records is
        // checked.
        StatQueryCom.MakeQuery(Condi(enSubject.PsDayJsManual, "2009-12-01", "2010-03-31"), new C1FlexGrid(), "");

        // The message must name jso2009; clearing m_Shown afterwards stops NoMessageBoxShown from
        // failing the test for this expected box.
        Assert.IsTrue(m_Shown.Any(x => x.Contains("jso2009")), string.Join(" / ", m_Shown));
        m_Shown.Clear();
    }

    // M: 입원환자현황 — admissions of the period with 재원일수, main diagnosis and doctor.
    [Test]
    public void AdmIn_AdmissionsOfThePeriod()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsIwDateManual, "2021-03-01", "2021-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // The three admissions of the month come back in CNO order, PA2's same-day day-ward stay
        // included.
        CollectionAssert.AreEqual(new[] { "PA1", "PA2", "PA3" }, Col(m, "CNO"));
        DataRow pa1 = StatSearchTests.Row(m, "CNO", "PA1");
        // IWCNT here is the day difference from admission to discharge (4 for PA1), unlike the JSI
        // day count of 퇴원환자현황; AGE keeps only the years of 049세10개월, GENDER M shows as 남, and
        // KNAME is the ONO 0 diagnosis, not the ONO 1 one.
        Assert.AreEqual(new object[] { 4, "폐렴", "박의사", "49", "남" }, new object[] { Convert.ToInt32(pa1["IWCNT"]), pa1["KNAME"], pa1["UNAME"], Convert.ToString(pa1["AGE"]), pa1["GENDER"] });
        // PA2 is admitted and discharged on the same day, so the difference is 0.
        Assert.AreEqual(0, Convert.ToInt32(StatSearchTests.Row(m, "CNO", "PA2")["IWCNT"]));
    }

    // M: 입원환자현황 with 재원환자 (SubCkb): every admission not yet discharged, whatever the period.
    [Test]
    public void AdmIn_StillAdmitted_ListsOpenAdmissions()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsIwDateManual, "2021-03-01", "2021-03-31");
        c.SubCkb = true;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // Open admissions of other fixtures may also be listed, so only PA patients are compared;
        // PA3 is the only PA admission with no TWDATE.
        CollectionAssert.AreEqual(new[] { "PA3" }, Col(m, "CNO").Where(x => x.StartsWith("PA")).ToArray());
        Assert.AreEqual("골절", StatSearchTests.Row(m, "CNO", "PA3")["KNAME"]);
    }

    // M: 퇴원환자현황 — discharges of the period; 재원일수 = the admission's JSI days.
    [Test]
    public void AdmOut_DischargesWithTheirInpatientDays()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsTwDateManual, "2021-03-01", "2021-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        CollectionAssert.AreEqual(new[] { "PA1", "PA2" }, Col(m, "CNO"));
        // IWCNT here counts the admission's JSI rows: PA1 has 5, one more than the date difference
        // 입원환자현황 shows, and PA2's single day-ward day gives 1.
        Assert.AreEqual(new object[] { 5, "폐렴" }, new object[] { Convert.ToInt32(StatSearchTests.Row(m, "CNO", "PA1")["IWCNT"]), StatSearchTests.Row(m, "CNO", "PA1")["KNAME"] });
        Assert.AreEqual(1, Convert.ToInt32(StatSearchTests.Row(m, "CNO", "PA2")["IWCNT"]));
    }

    // M: 보건소통계 (year) — per 급여종류: 외래 연인원, 입원+퇴원 건수, 재원일수 within the year; a day-ward stay is not an admission.
    [Test]
    public void NewPublicHealthCenter_YearByInsurance()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsNewPuHeCenManual, "2021-01-01", "2021-12-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // The 건강보험 row gathers the UDEPT 1 rows: visits 1, 3, 4 and 6 to 8 make 6, and IWCNT 3 is
        // PA1's admission and discharge plus PA3's admission.
        Assert.AreEqual(new object[] { 6m, 3m, 290m }, Values(StatSearchTests.Row(m, "UDEPT", "건강보험"), "OUTWCNT", "IWCNT", "IWDURING"), "PA1 4 days, PA3 3/20 to the year end 286 days");
        // 의료급여 holds PA2's two visits only; its day-ward stay adds nothing to IWCNT or IWDURING.
        Assert.AreEqual(new object[] { 2m, 0m, 0m }, Values(StatSearchTests.Row(m, "UDEPT", "의료급여"), "OUTWCNT", "IWCNT", "IWDURING"));
        Assert.AreEqual(new object[] { 8m, 3m, 290m }, Values(StatSearchTests.Row(m, "UDEPT", "합계"), "OUTWCNT", "IWCNT", "IWDURING"));
    }

    // M: 보건소통계2 — sp_GetStatPublicHealthCenter(year) into the grid's 7 rows.
    [Test]
    public void PublicHealthCenter_YearFigures()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsPuHeCenManual, "2021-01-01", "2021-12-31");
        // The grid is kept because its row labels and figures are checked as well as the table.
        C1FlexGrid grid = new C1FlexGrid();

        DataTable m = StatQueryCom.MakeQuery(c, grid, "");

        DataRow r = m.Rows[0];
        // Here the day-ward stay does count: 3 admissions in the year, 2 discharges, 4 distinct
        // outpatients PA1 to PA4 and 8 outpatient visits.
        Assert.AreEqual(new object[] { 3m, 2m, 4m, 8m }, Values(r, "NowIwCnt", "NowTwCnt", "NowOutCnt", "NowOutYearCnt"));
        // Labels go into column 0 and figures into column 1 as text; grid row 7 carries the 8 of
        // NowOutYearCnt.
        Assert.AreEqual("연도중 신입원 환자 실인원", grid[2, 0]);
        Assert.AreEqual("8", grid[7, 1]);
    }

    // M + S: 원외처방전발행통계 — prescriptions issued per day with 진료비; a day drills to its prescriptions.
    [Test]
    public void Prescription_PerDay_ThenThatDaysPrescriptions()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsJsPrescripManual, "2021-03-01", "2021-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "2021-03-02", "");

        // Visit 5 has no GYOBUDATE and the April visits lie outside the period, so three days
        // remain and the second Tuesday counts PA1 alone.
        CollectionAssert.AreEqual(new[] { "2021-03-02", "2021-03-09", "2021-03-10", "합계" }, Col(m, "JSDATE"));
        // Two prescriptions: 10000 + 5000 = 15000, 청구 7000 + 4000 = 11000, 본인 3000 + 1000 = 4000,
        // 비급여 500.
        Assert.AreEqual(new object[] { 2m, 15000m, 11000m, 4000m, 500m }, Values(StatSearchTests.Row(m, "JSDATE", "2021-03-02"), "CNT", "TOTJINRYOBI", "CHUNGGU", "BONGY", "BONNGY"));
        // Visits 1 to 4: 27000 진료비, 청구 7000 + 4000 + 5000 + 3500 = 19500, 본인 3000 + 1000 + 2000 +
        // 1500 = 7500, 비급여 500 + 1000 = 1500.
        Assert.AreEqual(new object[] { 4m, 27000m, 19500m, 7500m, 1500m }, Values(StatSearchTests.Row(m, "JSDATE", "합계"), "CNT", "TOTJINRYOBI", "CHUNGGU", "BONGY", "BONNGY"));
        // Each drilled prescription number is the GYOBUDATE digits followed by its GYOBUNUM.
        CollectionAssert.AreEquivalent(new[] { "2021030200001", "2021030200002" }, Col(s, "GYOBUNUM"));
    }

    // M: 건강검진대상환자통계 — patients of 40+ seen in the period, by birth-year parity, with their checkups.
    [TestCase("전체", new[] { "PA1", "PA2" })]
    [TestCase("홀수년도", new[] { "PA1" })]
    [TestCase("짝수년도", new[] { "PA2" })]
    public void LifeTurning_PatientsOf40AndOver(string parity, string[] expected)
    {
        YSRStatSearchCondi c = Condi(enSubject.LifeTurningManual, "2021-03-01", "2021-03-31");
        // AddVal1 is the birth-year parity and AddVal2 the lowest age; PA1 is born in an odd year
        // and PA2 in an even one, and PA3 is too young for the limit.
        c.AddVal1 = parity; c.AddVal2 = "40"; c.intCheckupBeginYear = 2021;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // Rows of other fixtures' patients may share the period, so only PA patients are compared.
        DataRow[] mine = m.Rows.Cast<DataRow>().Where(r => Convert.ToString(r["CNO"]).StartsWith("PA")).ToArray();
        CollectionAssert.AreEquivalent(expected, mine.Select(r => Convert.ToString(r["CNO"])).ToArray());
        // PA2's checkup visit shows as 생애검진 in its row.
        if (expected.Contains("PA2"))
            Assert.AreEqual(new[] { "생애검진", "v" }, new[] { Convert.ToString(StatSearchTests.Row(m, "CNO", "PA2")["GUMJIN"]), Convert.ToString(StatSearchTests.Row(m, "CNO", "PA2")["KTFLAG"]) });
    }

    // M + S + D: 입원료차등제통계 — half-month periods (a new one from the 15th) of 입원/낮병동 patient days by insurance,
    // then that period's days, then that day's patients.
    [Test]
    public void AdmGrade_PeriodsThenDaysThenPatients()
    {
        // The period ends on the day of PA1's discharge and PA2's day-ward stay, before PA3's
        // admission.
        YSRStatSearchCondi c = Condi(enSubject.PsAdmGradeManual, "2021-03-01", "2021-03-16");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        // MakeQuerySub1 takes a period key as written in the main table's JSDATE; MakeQuerySub2
        // takes that key and one day inside it.
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "2021-03-15~2021-03-16", "");
        DataTable d = StatQueryCom.MakeQuerySub2(c, new C1FlexGrid(), "2021-03-15~2021-03-16", "2021-03-16", "");

        // The first period starts at PA1's first inpatient day rather than the search start and
        // closes before the 15th; the second runs from the 15th to the search end; three summary
        // rows follow.
        CollectionAssert.AreEqual(new[] { "2021-03-12~2021-03-14", "2021-03-15~2021-03-16", "보험별합계", "총합계", "전체평균(입원+낮병동)" }, Col(m, "JSDATE"));
        // UDEPT12 counts PA1's inpatient days, 3 then 2, summed to 5; the last figure 1.2 equals
        // the 6 patient days (5 입원, 1 낮병동) over the 5 listed days.
        Assert.AreEqual(new[] { "3", "2", "5", "5", "1.2" }, Col(m, "UDEPT12"));
        // PA2's single day-ward day falls in the second period; the 총합계 and 평균 rows leave this
        // column blank.
        Assert.AreEqual(new[] { "0", "1", "1", "", "" }, Col(m, "DAYTIMEUDEPT34"));
        DataRow day16 = StatSearchTests.Row(s, "JSDATE", "2021-03-16");
        // On the last day PA1 is still on the ward and discharged, nobody is admitted, and PA2 is
        // in the day ward.
        Assert.AreEqual(new object[] { 1m, 1m, 0m, 1m, 1m }, Values(day16, "WARD", "OLDWARD", "ADMIN", "ADMOUT", "DAYTIMEWARD"));
        CollectionAssert.AreEquivalent(new[] { "PA1", "PA2" }, Col(d, "CNO"));
    }

    // M + S: ADRG통계 — monthly ADRG assignments per ADRG number (name from SUGACODE), then that ADRG's admissions.
    [Test]
    public void Adrg_CountsPerAdrgThenItsAdmissions()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsAdrgManual, "2021-03-01", "2021-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "PA11", "");

        DataRow pa11 = StatSearchTests.Row(m, "YHADRGNO", "PA11");
        // Two admissions carry PA11 in their March row, and the name comes from the SUGACODE row
        // PA1100000 seeded for it.
        Assert.AreEqual(new object[] { "폐렴군", 2 }, new object[] { pa11["YHADRGNAME"], Convert.ToInt32(pa11["YHADRGCNT"]) });
        // PA3 has PA22 in two months, but only the March row lies in the period.
        Assert.AreEqual(1, Convert.ToInt32(StatSearchTests.Row(m, "YHADRGNO", "PA22")["YHADRGCNT"]));
        CollectionAssert.AreEquivalent(new[] { "PA1", "PA2" }, Col(s, "CNO"));
        // The month is shown as 2021-03 from the stored 202103.
        Assert.AreEqual("2021-03", StatSearchTests.Row(s, "CNO", "PA1")["YYYYMM"]);
    }

    // M: FollowUp대상환자현황 — active follow-ups of the period with the writer's name.
    [Test]
    public void FollowUp_ActiveFollowUpsOfThePeriod()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsFollowUp, "2021-03-01", "2021-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // PA3's follow-up has ACTIVE 0 and is left out; the others come in CNO order.
        CollectionAssert.AreEqual(new[] { "PA1", "PA2" }, Col(m, "CNO").Where(x => x.StartsWith("PA")).ToArray());
        // The WRITERUID column carries the writer's name from USERINFO, not the user id.
        Assert.AreEqual(new object[] { "박의사", "혈압 재검" }, new object[] { StatSearchTests.Row(m, "CNO", "PA1")["WRITERUID"], StatSearchTests.Row(m, "CNO", "PA1")["MEMO"] });
    }

    // Rule: the follow-up list has no year tables; a period across a year end lists each follow-up once.
    [Test]
    public void Rule_FollowUpPeriodAcrossYearsListsEachOnce()
    {
        YSRStatSearchCondi c = Condi(enSubject.PsFollowUp, "2019-12-01", "2021-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // The period spans three years, yet each active follow-up still appears once.
        CollectionAssert.AreEqual(new[] { "PA1", "PA2" }, Col(m, "CNO").Where(x => x.StartsWith("PA")).ToArray());
    }

    // Rule: when the database can't be reached the follow-up list shows that error, not "no follow-up patients".
    [Test]
    public void Rule_FollowUp_DatabaseErrorIsShown()
    {
        // m_ConnectionString is private and static, so it is set by reflection with a null target;
        // pointing the port at 1 makes the query's connection fail.
        System.Reflection.FieldInfo connection = typeof(YSRConnect).GetField("m_ConnectionString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        string saved = YSRConnect.ConnectionString;
        connection.SetValue(null, saved.Replace("Port=5432", "Port=1"));
        try
        {
            StatQueryCom.MakeQuery(Condi(enSubject.PsFollowUp, "2021-03-01", "2021-03-31"), new C1FlexGrid(), "");
        }
        finally
        {
            // Restored in finally so later tests reach the database even when the query throws.
            connection.SetValue(null, saved);
        }

        // Exactly one box is expected and it must not be the empty-result message; clearing the
        // list then lets teardown pass.
        Assert.AreEqual(1, m_Shown.Count);
        StringAssert.DoesNotContain("F/U대상환자가 없습니다", m_Shown[0]);
        m_Shown.Clear();
    }

    // M: 분만일정현황 — pregnant patients by the latest record's EDC: weeks on the standard date (StandDate), the last
    // visit's room and doctor; with rbStandEdc the EDC must lie in StartDate~EndDate.
    // Without rbStandEdc, cbxPgWeek picks one week (0 = every week, 41 = 41 weeks and over).
    [TestCase(false, 0, new[] { "PA2", "PA3" })]
    [TestCase(true, 0, new[] { "PA2" })]
    [TestCase(false, 27, new[] { "PA2" })]
    public void DeliverySchedule_WeeksOnTheStandardDate(bool byEdc, int week, string[] expected)
    {
        YSRStatSearchCondi c = Condi(enSubject.DeliverySCHE, "2021-06-01", "2021-06-30");
        // StandDate is the day weeks are counted on; StartDate~EndDate matters only with
        // rbStandEdc, and cbxPgWeek 0 keeps every week.
        c.StandDate = "2021-03-15";
        c.rbStandEdc = byEdc;
        c.cbxPgWeek = week;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        CollectionAssert.AreEqual(expected, Col(m, "CNO").Where(x => x.StartsWith("PA")).ToArray());
        DataRow pa2 = StatSearchTests.Row(m, "CNO", "PA2");
        // PA2's latest record wins over its earlier one: the standard date is 193 days after that
        // record's LMP and 87 days before its EDC (280 − 87 = 193), 27 whole weeks; room and
        // doctor come from its last visit, the day-ward day.
        Assert.AreEqual(new object[] { 27, "2021-06-10", "R2", "최의사" }, new object[] { Convert.ToInt32(pa2["PGWEEK"]), Convert.ToDateTime(pa2["EDC"]).ToString("yyyy-MM-dd"), pa2["JINRYOSIL"], pa2["UNAME"] });
        // PA3 gets 15 weeks the same way (110 days); its only R1 records with padoc1 are its
        // inpatient days, so the last visit here includes JSI days.
        if (expected.Contains("PA3"))
            Assert.AreEqual(new object[] { 15, "R1", "박의사" }, new object[] { Convert.ToInt32(StatSearchTests.Row(m, "CNO", "PA3")["PGWEEK"]), StatSearchTests.Row(m, "CNO", "PA3")["JINRYOSIL"], StatSearchTests.Row(m, "CNO", "PA3")["UNAME"] });
    }

    // Rule: 분만일정's clinic combo is [전체, 진료실별, 담당의별] cast by index, so its value 1 (JSRoom) filters the last
    // visit's room and value 2 its doctor.
    [TestCase(enCli.진료과별, "R1", "PA3")]
    [TestCase(enCli.진료실별, "padoc2", "PA2")]
    public void Rule_DeliverySchedule_RoomAndDoctorOfTheLastVisit(enCli cli, string value, string expected)
    {
        YSRStatSearchCondi c = Condi(enSubject.DeliverySCHE, "2021-06-01", "2021-06-30");
        c.StandDate = "2021-03-15";
        // By room, R1 leaves PA3 alone since PA2's last visit was in R2; by doctor, padoc2 leaves
        // PA2 since PA3's last visit was with padoc1.
        c.Cli = cli; c.SubValue = value;

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        CollectionAssert.AreEqual(new[] { expected }, Col(m, "CNO").Where(x => x.StartsWith("PA")).ToArray());
    }
}
