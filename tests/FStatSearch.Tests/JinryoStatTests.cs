// FStat 진료통계 as the FStatCtrl forms run them: StatQueryCom.MakeQuery /
// MakeQuerySub1 / MakeQuerySub2 with the drill-down keys the managers expect, over visits of 2022 and
// patients JA… whose totals the tests know.
using System;
using System.Data;
using System.Linq;
using System.Threading;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.ALROMEX.FStatCtrl;

/// <summary>
/// Checks the 진료 statistics end to end against a seeded database: the one-time seed writes a small
/// March 2022 world of outpatient visits, one inpatient stay, orders, payments, vaccines and
/// certificates, and each test builds a search condition, runs the main query and, where the
/// statistic drills down, the first and second sub-queries with the keys the grids would pass.
/// Every expected figure is worked out by hand from the seeded rows, so changing a seeded value
/// means recomputing the asserted numbers. The seed runs once for the fixture and tests do not undo
/// it, except where a test changes the INI file or USTCODE itself.
/// </summary>
[TestFixture, Apartment(ApartmentState.STA), SetCulture("ko-KR")]
public class JinryoStatTests : StatFamilyTests
{

    [OneTimeSetUp]
    public void Seed()
    {
        // Creates the 2022 year tables first so the inserts have somewhere to go. Scoped tables
        // are cleared by the JA prefix or the test user, but the 2022 year tables are emptied
        // whole, so anything another fixture left in them is gone. The DROP names both the
        // unquoted and the quoted spelling of the certificate table, so a rerun starts from
        // neither.
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2022);
-- a certificate template and its documents' table, named in capitals as the forms program names it
DROP TABLE IF EXISTS JDSJA1, ""JDSJA1"";
CREATE TABLE ""JDSJA1"" (JDSID integer, BRKDATE date, CHARTNO1 varchar(20), PATIENT1 varchar(50), DOCTOR1 varchar(50));
DELETE FROM TEMPLATE WHERE FILENAME = 'JA1';
INSERT INTO TEMPLATE (NAME, FILENAME, CODE) VALUES ('JA진단서', 'JA1', 901);
INSERT INTO ""JDSJA1"" VALUES (1, '2022-03-02', 'JA001', '홍진료', '김진료'), (2, '2022-03-09', 'JA002', '김진료', '김진료'), (3, '2022-04-01', 'JA001', '홍진료', '김진료');
ANALYZE ""JDSJA1"";
DELETE FROM USERINFO WHERE USERID = 'jadoc1';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('jadoc1', '김진료', 1, 'JA0001');
DELETE FROM PCINFO WHERE PCID LIKE 'JA%';
INSERT INTO PCINFO (PCID, SUBJECT, JINRYO, YOYANGNUM) VALUES ('JAR1', 1, 1, 'JA0001');
DELETE FROM GROUPUSER WHERE USERID = 'jadoc1';
INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('jadoc1', 1, 1);
DELETE FROM PATIENT WHERE CNO LIKE 'JA%'; DELETE FROM PATIENT1 WHERE CNO LIKE 'JA%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, TEL, ADDRESS, UDEPT, FATHER, LASTVISIT) VALUES
  ('JA001', '홍진료', 'M', '1990-05-01', '9005011234567', '010-1000-0001', '서울', 1, '', '2022-03-09'),
  ('JA002', '김진료', 'F', '1960-01-15', '6001152234567', '010-1000-0002', '부산', 2, '', '2022-03-02'),
  ('JA003', '박아기', 'M', '2021-09-01', '2109013234567', '010-1000-0003', '대구', 1, '박부', '2022-03-09');
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('JA001', '01010000001'), ('JA002', '01010000002'), ('JA003', '01010000003');
DELETE FROM JSO2022; DELETE FROM TRO2022; DELETE FROM TSUNABO2022; DELETE FROM DISO2022; DELETE FROM SUTAKCODEO2022; DELETE FROM TSTIMEO2022;
-- visits: JA001 3/2 (초진, 산정특례, 확진검사) and 3/9, JA002 3/2, JA003 3/9 (예방접종)
INSERT INTO JSO2022 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, GRATE, SUBJECT, TBJINRYO, GUMJIN, JSTIME, JINTIME, AGE) VALUES
  (1, 'JA001', '2022-03-02', '1', 'jadoc1', 'JAR1', 1, 1, '01', 1, 5, '09:00', '09:10', '031세10개월'),
  (2, 'JA002', '2022-03-02', '2', 'jadoc1', 'JAR1', 2, 1, '01', 0, 0, '09:00', '09:30', '062세01개월'),
  (3, 'JA001', '2022-03-09', '2', 'jadoc1', 'JAR1', 1, 1, '01', 0, 0, '10:00', '10:20', '031세10개월'),
  (4, 'JA003', '2022-03-09', '1', 'jadoc1', 'JAR1', 1, 1, '01', 0, 0, '11:00', '11:05', '000세06개월');
INSERT INTO TSUNABO2022 (WNO, TOTJINRYOBI, CHUNGGU, BONGY, BONNGY, RECVMONEY, ALRDRCPT) VALUES
  (1, 10000, 7000, 3000, 500, 3500, 0), (2, 20000, 14000, 6000, 0, 6000, 0), (3, 8000, 5600, 2400, 1000, 3400, 0), (4, 5000, 3500, 1500, 0, 1500, 0);
INSERT INTO TRO2022 (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, CGSUGA, ILSUGA, JBSUGA, TRDOSE, TRDAY, SMETHOD, CDGUBUN, USERID, EFFECT) VALUES
  (1, 1, 'JAD01', 'JAC01', '진료정', '0301', '100', 0, 0, 2, 3, 1, 3, 'jadoc1', NULL),
  (1, 2, 'JAH01', 'JAC04', '항생정', '0301', '50', 0, 0, 3, 3, 1, 3, 'jadoc1', '611'),
  (2, 1, 'JAI01', 'JAC02', '진료주사', '0401', '500', 0, 0, 1, 1, 1, 3, 'jadoc1', NULL),
  (2, 2, 'JAN01', 'JAC03', '비급여검사', '0601', '0', 3000, 0, 1, 1, 2, 3, 'jadoc1', NULL),
  (2, 3, 'JAM01', 'AH200JA1', '만성관리', '0101', '0', 0, 0, 1, 1, 1, 3, 'jadoc1', NULL),
  (3, 1, 'JAD01', 'JAC01', '진료정', '0301', '100', 0, 0, 1, 5, 1, 3, 'jadoc1', NULL),
  (3, 2, 'JAS01', 'O7020JA1', '투석', '0801', '0', 0, 0, 1, 1, 1, 3, 'jadoc1', NULL),
  (4, 1, 'JAV01', 'JAC05', 'JA백신', '0401', '0', 0, 0, 1, 1, 1, 3, 'jadoc1', NULL);
INSERT INTO SUTAKCODEO2022 (WNO, ONO, BUNUPGUBUN) VALUES (1, 1, 0), (1, 2, 0), (2, 1, 0), (2, 2, 0), (2, 3, 0), (3, 1, 1), (3, 2, 0), (4, 1, 0);
INSERT INTO DISO2022 (WNO, ONO, SCODE, KNAME) VALUES (1, 0, 'JA10', '진료병1'), (2, 0, 'JA10', '진료병1'), (3, 0, 'JA20', '진료병2');
INSERT INTO TSTIMEO2022 (ID, WNO, SUNABDATE, SUNABTIME) VALUES (1, 1, '2022-03-02', '09:40'), (2, 2, '2022-03-02', '10:00'), (3, 3, '2022-03-09', '10:50');
DELETE FROM SUGACODE WHERE UCODE LIKE 'JA%';
INSERT INTO SUGACODE (UCODE, CGCODE, KNAME, MNAME, DRUG) VALUES ('JAD01', 'JAC01', '진료정', '가제약', 1), ('JAI01', 'JAC02', '진료주사', '나제약', 0);
DELETE FROM VACCINE WHERE CNO LIKE 'JA%'; DELETE FROM JUSADOSE WHERE CNO LIKE 'JA%';
INSERT INTO VACCINE (CNO, VCODE, VNAME, CHASU, VDATE, EXPFLAG, SITE) VALUES
  ('JA002', 'JAV', 'JA백신', 1, '2022-03-02', 0, 0), ('JA001', 'JAV', 'JA백신', 2, '2022-03-02', 0, 1), ('JA003', 'JAV', 'JA백신', 1, '2022-03-09', 0, 4);
INSERT INTO JUSADOSE (CNO, VCODE, CHASU, LOTNO, YNAME) VALUES ('JA003', 'JAV', 1, 'L1', 'JA백신');
DELETE FROM ADM WHERE CNO LIKE 'JA%'; DELETE FROM DISI2022; DELETE FROM TSUNABI2022; DELETE FROM JSI2022; DELETE FROM TRI2022; DELETE FROM SUTAKCODEI2022;
INSERT INTO ADM (ADMNO, CNO, IWDATE, TWDATE, DOCTORUID, JINRYOSIL, AGE, CHOJAE, UDEPT) VALUES (22001, 'JA002', '2022-03-05', NULL, 'jadoc1', 'JAR1', '062세01개월', '1', 2);
INSERT INTO DISI2022 (WNO, ONO, SCODE, KNAME) VALUES (22001, 0, 'JA10', '진료병1');
-- the stay: 3/6 order of JAD01 and JAN01 (비급여) and a dialysis; its payment
INSERT INTO JSI2022 (WNO, ADMNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, GRATE, TBJINRYO, GUMJIN) VALUES (5, 22001, 'JA002', '2022-03-06', '1', 'jadoc1', 'JAR1', 2, 1, 0, 0);
INSERT INTO TRI2022 (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, CGSUGA, ILSUGA, JBSUGA, TRDOSE, TRDAY, SMETHOD, CDGUBUN, USERID) VALUES
  (5, 1, 'JAD01', 'JAC01', '진료정', '0301', '100', 0, 0, 1, 2, 1, 3, 'jadoc1'),
  (5, 2, 'JAN01', 'JAC03', '비급여검사', '0601', '0', 3000, 0, 2, 1, 2, 3, 'jadoc1'),
  (5, 3, 'JAS01', 'O7020JA1', '투석', '0801', '0', 0, 0, 1, 1, 1, 3, 'jadoc1');
INSERT INTO SUTAKCODEI2022 (WNO, ONO, BUNUPGUBUN) VALUES (5, 1, 0), (5, 2, 0), (5, 3, 0);
INSERT INTO TSUNABI2022 (ADMNO, WNO, PAYDATE, TOTJINRYOBI, BONGY, CHUNGGU, BONNGY, RECVMONEY) VALUES (22001, 22001, '2022-03-06', 20000, 4000, 16000, 0, 4000);");
    }

    /// <summary>
    /// Every statistic here searches March 2022 for the doctor jadoc1; the April certificate and
    /// the dates outside March are outside this window on purpose.
    /// </summary>
    static YSRStatSearchCondi Condi(enSubject id) { return StatSearchTests.Condi(id, "2022-03-01", "2022-03-31", "jadoc1"); }

    /// <summary>
    /// Each query gets a fresh grid and an empty trailing argument, so no grid state carries from
    /// one query to the next.
    /// </summary>
    static DataTable M(YSRStatSearchCondi c) { return StatQueryCom.MakeQuery(c, new C1FlexGrid(), ""); }
    static DataTable S(YSRStatSearchCondi c, string key) { return StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), key, ""); }
    /// <summary>
    /// The second drill-down takes both the first-level key and the detail key, matching the order
    /// the form passes them in.
    /// </summary>
    static DataTable D(YSRStatSearchCondi c, string key, string detail) { return StatQueryCom.MakeQuerySub2(c, new C1FlexGrid(), key, detail, ""); }
    static double N(DataRow r, string col) { return Convert.ToDouble(r[col]); }
    /// <summary>
    /// Drops blank rows and the 합계 row, so the arrays it returns list only the detail rows, in
    /// table order.
    /// </summary>
    static string[] Col(DataTable t, string col) { return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[col])).Where(x => x != "" && x != "합계").ToArray(); }

    // 기간별처방통계: per code the doses × days and their price (MRound(CGSUGA × GRATE) × dose × days) → days → patients.
    [Test]
    public void JsOrder_CodeThenDaysThenPatients()
    {
        // JAD01 is ordered three times: visit 1 as 2 doses × 3 days = 6, visit 3 as 1 × 5 = 5, and
        // the stay as 1 × 2 = 2, giving 13; at 100 × GRATE 1 that is 1300.
        YSRStatSearchCondi c = Condi(enSubject.JrOrderManual);

        DataTable m = M(c);
        // The key joins the code, the claim code, the first/last order days and the name with ¿,
        // as the main row shows them.
        DataTable s = S(c, "JAD01¿JAC01¿2022-03-02/2022-03-09¿진료정");
        DataTable d = D(c, "JAD01¿JAC01¿2022-03-02/2022-03-09¿진료정", "2022-03-09");

        DataRow jad = StatSearchTests.Row(m, "YCODE", "JAD01");
        Assert.AreEqual(new object[] { "2022-03-02/2022-03-09", 13.0, 1300.0 }, new object[] { jad["BEGINDATE"], N(jad, "TOTCNT"), N(jad, "TOTAMT") });
        DataRow total = StatSearchTests.Row(m, "FACECODE", "합계");
        // The expected 30 doses are JAD01 13 + JAH01 9 + JAI01 1 + JAN01 3 + JAM01 1 + JAS01 2 +
        // JAV01 1, and the 11250 matches 1300 + JAH01 50 × 9 + JAI01 500 + JAN01 3000 × 3.
        Assert.AreEqual(new[] { 30.0, 11250.0 }, new[] { N(total, "TOTCNT"), N(total, "TOTAMT") });
        // Over JAD01's three orders the doses are 2 + 1 + 1 = 4 and the days 3 + 5 + 2 = 10.
        Assert.AreEqual(new[] { 4.0, 10.0, 3.0 }, new[] { "USECNT", "USEDAY", "ORDERCNT" }.Select(x => N(StatSearchTests.Row(s, "JSDATE", "합계"), x)).ToArray());
        CollectionAssert.AreEqual(new[] { "2022-03-02", "2022-03-06", "2022-03-09" }, Col(s, "JSDATE"), "the visits and the stay's order day");
        // JA001's 3/9 order is 1 dose × 5 days, so this column holds 5 even though it is named as
        // an amount.
        Assert.AreEqual(5.0, N(StatSearchTests.Row(d, "CNO", "JA001"), "DUSEAMT"));
        SoftwareFX.ChartFX.Chart chart = new SoftwareFX.ChartFX.Chart();
        StatGraphCom.MakeGraph(c, s, chart, enViewLarge.sel_Radio);
        // The chart plots the dose per order day without the days factor: 2 on 3/2, 1 on the
        // stay's 3/6.
        Assert.AreEqual(new object[] { "2022-03-02", 2.0, "2022-03-06", 1.0 }, new object[] { chart.AxisX.Label[0], chart.Value[0, 0], chart.AxisX.Label[1], chart.Value[0, 1] }, "doses per day");
    }

    // 제약사별통계: per maker the codes, orders, doses × days and price → the maker's codes.
    [Test]
    public void MName_MakerThenCodes()
    {
        // SUGACODE maps JAD01 to 가제약 and JAI01 to 나제약; the other codes have no maker row.
        YSRStatSearchCondi c = Condi(enSubject.JrMnameManual);

        DataTable m = M(c);
        DataTable s = S(c, "가제약");

        Assert.AreEqual(new[] { 1.0, 3.0, 13.0, 1300.0 }, new[] { "DRUGCNT", "ORDERCNT", "TOTCNT", "TOTAMT" }.Select(x => N(StatSearchTests.Row(m, "MNAME", "가제약"), x)).ToArray());
        // The totals add 나제약's single JAI01 order: 3 + 1 = 4 orders and 1300 + 500 = 1800.
        Assert.AreEqual(new[] { 4.0, 1800.0 }, new[] { "ORDERCNT", "TOTAMT" }.Select(x => N(StatSearchTests.Row(m, "MNAME", "합계"), x)).ToArray());
        DataRow jad = StatSearchTests.Row(s, "TRCODE", "JAD01");
        // DANGA is the per-unit price 100, and USECNT/USEAMT repeat the 13 doses and 1300 of the
        // main row.
        Assert.AreEqual(new[] { 3.0, 100.0, 13.0, 1300.0 }, new[] { "ORDERCNT1", "DANGA", "USECNT", "USEAMT" }.Select(x => N(jad, x)).ToArray());
    }

    // 예방접종환자통계: per vaccine the shots by dose number → the vaccinated patients.
    [Test]
    public void VacStat_DosesPerVaccineThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrVacStatManual);

        DataRow jav = StatSearchTests.Row(M(c), "VCODE", "JAV");
        DataTable s = S(c, "JAV");

        // JA002 and JA003 got dose 1 and JA001 dose 2, so ONE is 2, TWO is 1, THREE is 0 and SUM
        // is 3.
        Assert.AreEqual(new[] { 2.0, 1.0, 0.0, 3.0 }, new[] { "ONE", "TWO", "THREE", "SUM" }.Select(x => N(jav, x)).ToArray());
        CollectionAssert.AreEquivalent(new[] { "JA001", "JA002", "JA003" }, Col(s, "CNO"));
    }

    // 예방접종관리대장: one line per shot, with the lot of the dose given and the clinic of that day's order.
    [Test]
    public void VacNote_OneLinePerShot()
    {
        DataTable m = M(Condi(enSubject.JrVacNoteManual));

        // Other fixtures may leave vaccination rows in the table, so only this seed's three
        // patients are counted.
        DataRow[] mine = m.Rows.Cast<DataRow>().Where(r => new[] { "홍진료", "김진료", "박아기" }.Contains(Convert.ToString(r["PATIENT"]))).ToArray();
        Assert.AreEqual(3, mine.Length);
        DataRow baby = StatSearchTests.Row(m, "PATIENT", "박아기");
        // JA003's lot L1 comes from the JUSADOSE row with the same patient, vaccine and dose
        // number; the seeded SITE value comes back as a site name.
        Assert.AreEqual(new object[] { "L1", "JA백신", "삼각근", "내과" }, new[] { "LOTNO", "YNAME", "SITE", "JINRYOSIL" }.Select(x => baby[x]).ToArray());
    }

    // 만성질환관리대장: visits with a chronic-care order (AH200…) and their main diagnosis.
    [Test]
    public void Mansung_ChronicCareVisits()
    {
        DataTable m = M(Condi(enSubject.JrMansungManual));

        // Only visit 2 (JA002) carries an AH200… claim code, so it is the one chronic-care line.
        CollectionAssert.AreEqual(new[] { "JA002" }, Col(m, "CNO"));
        Assert.AreEqual("JA10", StatSearchTests.Row(m, "CNO", "JA002")["SCODE"]);
    }

    // 산정특례 / 신장투석 / 확진검사: visits per day → the day's patients (key: the day as the main grid shows it).
    [TestCase(enSubject.JrSanjungManual, "2022-03-02", "JA001", "진료병1")]
    [TestCase(enSubject.JrSinjangManual, "2022-03-09", "JA001", "진료병2")]
    [TestCase(enSubject.JrDefiniteStat, "2022-03-02", "JA001", "진료병1")]
    public void DayCount_ThenPatientsOfTheDay(enSubject id, string day, string cno, string disease)
    {
        YSRStatSearchCondi c = Condi(id);

        DataTable m = M(c);
        // The grid may show more than the bare date in JSDATE, so the row is found by prefix and
        // its full text is passed back as the drill-down key.
        DataRow dayRow = m.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["JSDATE"]).StartsWith(day));
        DataTable s = S(c, Convert.ToString(dayRow["JSDATE"]));

        Assert.AreEqual(1.0, N(dayRow, "JSCNT"));
        Assert.AreEqual(1, m.Rows.Cast<DataRow>().Count(r => Convert.ToString(r["JSDATE"]) != "합계" && Convert.ToString(r["JSDATE"]) != ""), "one day with such visits");
        CollectionAssert.AreEqual(new[] { cno }, Col(s, "CNO"));
        // Both picked visits are JA001's, whose insurance is UDEPT 1; the test expects it shown as
        // 직장조합.
        Assert.AreEqual(new object[] { disease, "직장조합" }, new[] { StatSearchTests.Row(s, "CNO", cno)["KNAME"], StatSearchTests.Row(s, "CNO", cno)["UDEPT"] });
    }

    // 신장투석: the patient line carries the visit's payment.
    [Test]
    public void Sinjang_PatientLineHasThePayment()
    {
        DataRow r = StatSearchTests.Row(S(Condi(enSubject.JrSinjangManual), "2022-03-09"), "CNO", "JA001");

        // These are visit 3's TSUNABO figures unchanged.
        Assert.AreEqual(new[] { 8000.0, 5600.0, 2400.0, 1000.0 }, new[] { "TOTJINRYOBI", "CHUNGGU", "BONGY", "BONNGY" }.Select(x => N(r, x)).ToArray());
    }

    // 연령별상병통계: per diagnosis outpatient visits and inpatient stays with their money → age bands → patients;
    // the keys are those the form makes from the double-clicked rows (the diagnosis, then its age band).
    [Test]
    public void DisAge_DiagnosisThenAgeBandsThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrDisManual);

        DataTable m = M(c);
        // The sub keys are built by StatSubKey from the clicked rows rather than typed out, so
        // they follow whatever format the form uses.
        string disease = StatSubKey.Make(c, 1, StatSearchTests.Row(m, "SCODE", "JA10"));
        DataTable s = S(c, disease);
        DataTable d = D(c, disease, StatSubKey.Make(c, 2, StatSearchTests.Row(s, "AGE", "61~70")));

        // JA10 covers visit 1 (10000), visit 2 (20000) and the stay (20000): 3 cases, 50000 in
        // total, 7000 + 14000 + 16000 = 37000 claimed and 3000 + 6000 + 4000 = 13000 own share.
        Assert.AreEqual(new[] { 3.0, 50000.0, 37000.0, 13000.0 }, new[] { "PCNT", "TOTJINRYOBI", "CHUNGGU", "BONGY" }.Select(x => N(StatSearchTests.Row(m, "SCODE", "JA10"), x)).ToArray());
        Assert.AreEqual(1.0, N(StatSearchTests.Row(m, "SCODE", "JA20"), "PCNT"));
        // Both 61~70 cases are JA002's, a woman aged 62: the outpatient visit is marked 재진 and the
        // stay 초진, so CHO and JAE are 1 each.
        Assert.AreEqual(new[] { 1.0, 1.0, 0.0, 2.0, 2.0 }, new[] { "CHO", "JAE", "MALE", "FEMALE", "SUM" }.Select(x => N(StatSearchTests.Row(s, "AGE", "61~70"), x)).ToArray());
        // The third JA10 case is JA001 at 31, in another band, which brings the total to 3.
        Assert.AreEqual(3.0, N(StatSearchTests.Row(s, "AGE", "합계"), "SUM"));
        CollectionAssert.AreEqual(new[] { "JA002", "JA002" }, Col(d, "CNO"), "the outpatient visit and the inpatient stay");
    }

    // 향정약품사용통계: per drug (SUGACODE.DRUG = 1) doses × days and price → the patients' uses.
    [Test]
    public void HyangJung_DrugThenUses()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrHyangJungManual);

        DataRow jad = StatSearchTests.Row(M(c), "UCODE", "JAD01");
        // Unlike the 기간별 key, this key is joined with | and carries the whole search period, not
        // the first and last order days.
        DataTable s = S(c, "JAD01|2022-03-01/2022-03-31|진료정");

        Assert.AreEqual(new[] { 13.0, 1300.0 }, new[] { N(jad, "TOTCNT"), N(jad, "TOTAMT") });
        // Only JAD01 has DRUG = 1; its uses are JA001's 2 × 3 and 1 × 5 and JA002's inpatient 1 ×
        // 2.
        CollectionAssert.AreEquivalent(new[] { "JA001:6", "JA001:5", "JA002:2" }, s.Rows.Cast<DataRow>().Select(r => r["CNO"] + ":" + r["USECNT"]).ToArray());
    }

    // 월별건당통계: money and patients per insurance kind (UDEPT 1 → AREA, 2 → PUBLIC) and per patient.
    [Test]
    public void MonthGun_MoneyPerInsuranceKind()
    {
        DataTable m = M(Condi(enSubject.JrMonthGun));

        Func<string, string, double> cell = (gubun, col) => N(StatSearchTests.Row(m, "GUBUN", gubun), col);
        // UDEPT 1 has visits 1, 3 and 4: totals 10000 + 8000 + 5000, claims 7000 + 5600 + 3500,
        // received 3500 + 3400 + 1500, own share 3000 + 2400 + 1500, non-insured 500 + 1000 + 0.
        // Its 건수 is 2 for three visits by two patients, and 23000 / 2 gives 11500.
        Assert.AreEqual(new[] { 23000.0, 16100.0, 8400.0, 6900.0, 1500.0, 2.0, 11500.0 },
            new[] { "급여총액", "청구액", "진료수납액", "본인부담금", "비급여", "건수", "건당진료비" }.Select(g => cell(g, "AREA")).ToArray());
        // The one UDEPT 2 patient has a visit and a stay that count as 2 cases: 20000 + 20000
        // charged and 6000 + 4000 received.
        Assert.AreEqual(new[] { 40000.0, 10000.0, 2.0 }, new[] { cell("급여총액", "PUBLIC"), cell("진료수납액", "PUBLIC"), cell("건수", "PUBLIC") }, "the visit and the stay");
        Assert.AreEqual(63000.0, cell("급여총액", "SUM"));
    }

    // 주사제처방률 / 항생제처방률: per day the visits and those with an injection (ITEM 04…) / antibiotic (EFFECT 611…).
    [TestCase(enSubject.JrJusaManual, "JUSACNT", "JUSARATE", 1.0, 1.0, 2.0, 50.0)]
    [TestCase(enSubject.JrHangManual, "HANGCNT", "HANGRATE", 1.0, 0.0, 1.0, 25.0)]
    public void PrescriptionRate_PerDay(enSubject id, string cnt, string rate, double march2, double march9, double total, double totalRate)
    {
        DataTable m = M(Condi(id));

        // Every March day gets a row even with no visits, plus the 합계 row.
        Assert.AreEqual(32, m.Rows.Count, "31 days and the total");
        DataRow d2 = StatSearchTests.Row(m, "JSDATE", "2022-03-02"), d9 = StatSearchTests.Row(m, "JSDATE", "2022-03-09"), sum = StatSearchTests.Row(m, "JSDATE", "합계");
        // 3/2 has two visits; the rate is cases / visits × 100, so one case there gives 50.
        Assert.AreEqual(new[] { 2.0, march2, march2 * 50 }, new[] { N(d2, "JSCNT"), N(d2, cnt), N(d2, rate) });
        Assert.AreEqual(march9, N(d9, cnt));
        // Only the four outpatient visits count as visits. The injections are visit 2's 0401 item
        // and visit 4's vaccine, 2 / 4 = 50%; the only antibiotic is visit 1's 611 order, 1 / 4 =
        // 25%.
        Assert.AreEqual(new[] { 4.0, total, totalRate }, new[] { N(sum, "JSCNT"), N(sum, cnt), N(sum, rate) });
    }

    // Rule: a saved column order (FStat_C.ini [OneGrid] <StatId>_POSITION) naming only some columns keeps them
    // first, and the rest follow in the default order.
    [Test]
    public void Rule_SavedColumnOrderNamingSomeColumns()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrHangManual);
        // The saved order is read from the INI under [OneGrid], so it must be written before the
        // query runs.
        CiniMgr.WritePrivateProfileString("OneGrid", c.StatId + "_POSITION", "HANGRATE JSDATE", "windows\\FStat_C.ini");
        try
        {
            DataTable m = M(c);

            // The named columns lead in the saved order, and JSCNT and HANGCNT follow in their
            // default order.
            CollectionAssert.AreEqual(new[] { "HANGRATE", "JSDATE", "JSCNT", "HANGCNT" }, m.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray());
            Assert.AreEqual(new[] { 4.0, 1.0, 25.0 }, new[] { "JSCNT", "HANGCNT", "HANGRATE" }.Select(x => N(StatSearchTests.Row(m, "JSDATE", "합계"), x)).ToArray());
        }
        finally
        {
            // Clearing the value in finally keeps the saved order from leaking into the other
            // HANGRATE tests, even when an assertion fails.
            CiniMgr.WritePrivateProfileString("OneGrid", c.StatId + "_POSITION", "", "windows\\FStat_C.ini");
        }
    }

    // 진료대기시간 (외래): per day the average/longest/shortest waits (접수 → 진료 → 수납) → the day's patients.
    [Test]
    public void WaitTime_DayThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrWaitManual);
        // Waits exist only for outpatient visits, so this test asks for outpatients explicitly.
        c.OutIn = enOutIn.Out;

        DataRow d2 = StatSearchTests.Row(M(c), "JSDATE", "2022-03-02");
        DataTable s = S(c, "2022-03-02");

        // On 3/2 JA001 waited 10 minutes for care and 30 for payment (40 in total), and JA002 30
        // and 30 (60). The averages are 50, 20 and 30, with the extremes 60 and 40.
        Assert.AreEqual(new object[] { "00:50:00", "01:00:00", "00:40:00", "00:20:00", "00:30:00" },
            new[] { "AVGTOTWAIT", "MAXTOTWAIT", "MINTOTWAIT", "AVGJINWAIT", "AVGSUNABWAIT" }.Select(x => d2[x]).ToArray());
        CollectionAssert.AreEqual(new[] { "JA001", "JA002" }, Col(s, "CNO"));
        Assert.AreEqual(new object[] { "01:00:00", "00:30:00" }, new[] { StatSearchTests.Row(s, "CNO", "JA002")["TOTWAIT"], StatSearchTests.Row(s, "CNO", "JA002")["JINWAIT"] });
    }

    // Rule: waits are kept for outpatient visits only, so 전체 shows the outpatient waits and 입원 an empty list.
    [Test]
    public void Rule_WaitTime_AllAndInpatient()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrWaitManual);
        c.OutIn = enOutIn.All;
        DataTable all = M(c);
        c.OutIn = enOutIn.In;
        DataTable inpatient = M(c);

        Assert.AreEqual("00:50:00", StatSearchTests.Row(all, "JSDATE", "2022-03-02")["AVGTOTWAIT"]);
        // For inpatients the table has no rows at all, not even a 합계 row.
        Assert.AreEqual(0, inpatient.Rows.Count);
    }

    // Rule: a user-defined item with no codes yet (USTCODE) finds no orders.
    [Test]
    public void Rule_UserDefinedItemWithoutCodes()
    {
        // The test removes the codes of item 22099 itself, so it holds however earlier runs left
        // USTCODE.
        TestDatabase.Sql("DELETE FROM USTCODE WHERE TITLEID = 22099");
        YSRStatSearchCondi c = Condi(enSubject.UsOrderManual);
        // The part after & is the same item id, 22099.
        c.TagId = "44&22099";

        DataTable m = M(c);

        CollectionAssert.IsEmpty(Col(m, "YCODE"));
    }

    // 진단서통계: certificates per template (TEMPLATE + its JDS<FILENAME> table) in the period → the certificates.
    [Test]
    public void Jindanseo_TemplateThenCertificates()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrJindanseoManual);

        DataRow t = StatSearchTests.Row(M(c), "JDSNAME", "JA진단서");
        DataTable s = S(c, "JA진단서");

        // The template's CODE comes back as the text "901", and only certificates 1 and 2 fall in
        // March.
        Assert.AreEqual(new object[] { "901", 2.0 }, new object[] { t["JDSCODE"], N(t, "TOTCNT") });
        CollectionAssert.AreEqual(new[] { "JA001", "JA002" }, Col(s, "CNO"), "the April certificate is outside the period");
    }

    // 비급여처방통계: per code the non-insured orders (SMETHOD 2/4) → days → patients.
    [Test]
    public void Ngy_NonInsuredCodeThenDaysThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrNgyManual);

        // JAN01 is ordered with SMETHOD 2 on visit 2 (1 × 3000) and the stay (2 × 3000), so its
        // main row is 3 and 9000.
        DataRow jan = StatSearchTests.Row(M(c), "YCODE", "JAN01");
        // The key carries JAN01's first and last order days, 3/2 (the visit) and 3/6 (the stay).
        DataTable s = S(c, "JAN01|2022-03-02/2022-03-06|비급여검사");
        DataTable d = D(c, "JAN01|2022-03-02/2022-03-06|비급여검사", "2022-03-06");

        Assert.AreEqual(new[] { 3.0, 9000.0 }, new[] { N(jan, "TOTCNT"), N(jan, "TOTAMT") });
        Assert.AreEqual(new[] { 3000.0, 6000.0, 9000.0 }, new[] { "2022-03-02", "2022-03-06", "합계" }.Select(x => N(StatSearchTests.Row(s, "JSDATE", x), "USETOTAMT")).ToArray());
        Assert.AreEqual(6000.0, N(StatSearchTests.Row(d, "CNO", "JA002"), "DUSETOTAMT"));
    }

    // Graph (table view): 제약사별 → total doses per maker, 연령별상병 → 총진료비 per diagnosis.
    [TestCase(enSubject.JrMnameManual, "MNAME", "가제약", 13.0)]
    [TestCase(enSubject.JrDisManual, "SCODE", "JA10", 50000.0)]
    public void Graph_OnePointPerRow(enSubject id, string labelColumn, string key, double value)
    {
        YSRStatSearchCondi c = Condi(id);
        DataTable t = M(c);
        SoftwareFX.ChartFX.Chart chart = new SoftwareFX.ChartFX.Chart();

        StatGraphCom.MakeGraph(c, t, chart, enViewLarge.sel_Table);

        // Points follow table rows one for one, so the row's index in the table is also its index
        // on the chart.
        int point = t.Rows.IndexOf(StatSearchTests.Row(t, labelColumn, key));
        Assert.AreEqual(new object[] { key, value }, new object[] { chart.AxisX.Label[point], chart.Value[0, point] });
    }

    // Rule: the clinic filter names the visit's or the stay's column (예방접종관리대장: the doctor/subject of that
    // day's order or stay; 신장투석: the room in the outpatient and the inpatient part).
    [TestCase(enSubject.JrVacNoteManual, enCli.담당의별, "jadoc1", "PATIENT", "박아기")]
    [TestCase(enSubject.JrVacNoteManual, enCli.진료과별, "01", "PATIENT", "박아기")]
    [TestCase(enSubject.JrSinjangManual, enCli.진료실별, "JAR1", "JSDATE", "2022-03-06,2022-03-09")]
    public void Rule_ClinicFilter(enSubject id, enCli cli, string value, string column, string expected)
    {
        YSRStatSearchCondi c = Condi(id);
        c.OutIn = enOutIn.Out;
        c.Cli = cli; c.SubValue = value;

        CollectionAssert.AreEqual(expected.Split(','), Col(M(c), column));
    }

    // Rule: 원내/원외 (SUTAKCODEO.BUNUPGUBUN 1 = 원외) keeps only the orders of that kind.
    [Test]
    public void Rule_InsideOutsidePharmacyFilter()
    {
        YSRStatSearchCondi c = Condi(enSubject.JrOrderManual);
        // The only 원외 order is visit 3's JAD01, 1 × 5 = 5.
        c.AddVal3 = "원외";
        double outside = N(StatSearchTests.Row(M(c), "YCODE", "JAD01"), "TOTCNT");
        c.AddVal3 = "원내";
        DataTable inside = M(c);

        Assert.AreEqual(5.0, outside);
        // 원내 keeps visit 1's 2 × 3 and the stay's 1 × 2 for JAD01, 8, and the total drops from 30
        // to 25.
        Assert.AreEqual(8.0, N(StatSearchTests.Row(inside, "YCODE", "JAD01"), "TOTCNT"));
        Assert.AreEqual(25.0, N(StatSearchTests.Row(inside, "FACECODE", "합계"), "TOTCNT"));
    }
}
