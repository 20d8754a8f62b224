// FStat 청구 family (006): 월별청구서, 월별청구통계, 병명별/진료비별/처방별 청구통계, 정율정액, 병상가동률,
// 적정성평가, 검진, 사용자통계 — run as the FStatCtrl forms run them (StatQueryCom → Manager → grid),
// over claims and visits of 2024 (patients CA…) whose totals the tests work out by hand.
using System;
using System.Data;
using System.Linq;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

/// <summary>
/// NUnit runs each test on an STA thread, which the WinForms C1FlexGrid and ChartFX objects made
/// below run on, and under the ko-KR culture, whose short dates have the yyyy-MM-dd form the seed
/// and the expected labels use.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA), SetCulture("ko-KR")]
public class ChungguStatTests : StatFamilyTests
{
    /// <summary>
    /// Runs once before every test of the fixture, so all tests share one seeded database and none
    /// of them changes it. Each insert is preceded by a delete of the same keys, so the seed can
    /// run again over an earlier run's rows.
    /// </summary>
    [OneTimeSetUp]
    public void Seed()
    {
        // The statement tables of 2024 (BMNOR, BHNOR, BMDIS, BHDIS, BMTR, BHTR, CGJINRYOBI,
        // NRCGJINRYOBI) are emptied whole, not only of CA rows, so the claim totals below come
        // from these rows alone. Other tables (PATIENT, ADM, WARDINFO, JSO2024) lose only their CA
        // or numbered rows, so foreign rows there can still add to results.
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2024);
DELETE FROM USERINFO WHERE USERID = 'cadoc1';
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('cadoc1', '최의사', 1, 'CA0001');
DELETE FROM GROUPUSER WHERE USERID = 'cadoc1';
INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('cadoc1', 1, 1);
DELETE FROM PATIENT WHERE CNO LIKE 'CA%'; DELETE FROM PATIENT1 WHERE CNO LIKE 'CA%';
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI) VALUES
  ('CA001', '정청구', 'M', '1960-01-01', '6001011234567'), ('CA002', '한청구', 'F', '1950-06-01', '5006012234567'),
  ('CA003', '오보호', 'M', '1990-01-01', '9001011234567'), ('CA004', '윤당뇨', 'M', '1955-03-01', '5503011234567'),
  ('CA005', '서혈압', 'F', '1958-01-01', '5801012234567'), ('CA006', '문당뇨', 'M', '1962-01-01', '6201011234567');
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('CA001', '0101'), ('CA002', '0102'), ('CA003', '0103'), ('CA004', '0104'), ('CA005', '0105'), ('CA006', '0106');
DELETE FROM DISEACODE WHERE UCODE LIKE 'CA%';
INSERT INTO DISEACODE (UCODE, DISCODE, KNAME) VALUES ('CAD1', 'I109', '본태성고혈압'), ('CAD2', 'J00', '급성비인두염'), ('CAD3', 'E119', '2형당뇨병'),
  ('CAD4', 'I119', '고혈압성심장병'), ('CAD5', 'E149', '당뇨병');
-- claims of March 2024 (JRMM 3): 보험 외래 CA001 (직장) and CA002 (공단, with under-100 amounts), 보험 입원 CA001, 보호 외래 CA003;
-- April 2024: two 당뇨 (E119) outpatient statements of CA004 with 당뇨약C of 30 and 15 days;
-- May 2024: one statement of CA005 with two 고혈압 diagnoses (I109, I119) and one prescription of 알파차단제E and 이뇨제B;
-- June 2024: one statement of CA006 with two 당뇨 diagnoses (E119, E149) and one prescription of 당뇨약C and 당뇨약D
DELETE FROM BMNOR2024; DELETE FROM BHNOR2024; DELETE FROM BMDIS2024; DELETE FROM BHDIS2024; DELETE FROM BMTR2024; DELETE FROM BHTR2024;
INSERT INTO BMNOR2024 (JRMM, ONO, CNO, PATIENT, UDEPT, ADMOPD, JJGUBUN, JINRYOBI, TOTUNDER100, BONIN, BONINUNDER100, CHUNGGU, CHUNGGUUNDER100, JANGAE, OPDCNT, ADMCNT, TUYAKDAY, UCODE, UNAME, SERIAL, TOTSERIAL, CARDNUM, JRSDATE, ADMSDATE, ADMEDATE) VALUES
  (3, 1, 'CA001', '정청구', 1, 1, 2, 10000, 0, 3000, 0, 7000, 0, 0, 2, 0, 10, 'CAU1', '직장조합1', '1', '1', 'K1', '2024-03-04', NULL, NULL),
  (3, 2, 'CA002', '한청구', 2, 1, 3, 20000, 1000, 6000, 300, 14000, 700, 0, 3, 0, 20, 'CAU2', '공단2', '2', '2', 'K2', '2024-03-05', NULL, NULL),
  (3, 3, 'CA001', '정청구', 1, 0, 4, 100000, 0, 20000, 0, 80000, 0, 0, 0, 4, 4, 'CAU1', '직장조합1', '3', '3', 'K1', '2024-03-04', '2024-03-04', '2024-03-07'),
  (4, 11, 'CA004', '윤당뇨', 1, 1, 2, 30000, 0, 9000, 0, 21000, 0, 0, 1, 0, 30, 'CAU1', '직장조합1', '11', '11', 'K4', '2024-04-01', NULL, NULL),
  (4, 12, 'CA004', '윤당뇨', 1, 1, 2, 30000, 0, 9000, 0, 21000, 0, 0, 1, 0, 15, 'CAU1', '직장조합1', '12', '12', 'K4', '2024-04-15', NULL, NULL),
  (5, 21, 'CA005', '서혈압', 1, 1, 2, 20000, 0, 6000, 0, 14000, 0, 0, 1, 0, 30, 'CAU1', '직장조합1', '21', '21', 'K5', '2024-05-02', NULL, NULL),
  (6, 31, 'CA006', '문당뇨', 1, 1, 2, 20000, 0, 6000, 0, 14000, 0, 0, 1, 0, 30, 'CAU1', '직장조합1', '31', '31', 'K6', '2024-06-03', NULL, NULL);
INSERT INTO BHNOR2024 (JRMM, ONO, CNO, PATIENT, UDEPT, ADMOPD, JJGUBUN, JINRYOBI, TOTUNDER100, BONIN, BONINUNDER100, CHUNGGU, CHUNGGUUNDER100, JANGAE, OPDCNT, ADMCNT, TUYAKDAY, UCODE, UNAME, SERIAL, TOTSERIAL, CARDNUM, JRSDATE) VALUES
  (3, 1, 'CA003', '오보호', 3, 1, 1, 5000, 0, 0, 0, 5000, 0, 0, 1, 0, 3, 'CAB1', '보호1', '4', '4', 'K3', '2024-03-06');
INSERT INTO BMDIS2024 (JRMM, ONO, DONO, CNO, DISCODE, SCODE, BNAME) VALUES
  (3, 1, 1, 'CA001', 'CAD1', 'I109', '본태성고혈압'), (3, 2, 1, 'CA002', 'CAD1', 'I109', '본태성고혈압'), (3, 2, 2, 'CA002', 'CAD2', 'J00', '급성비인두염'), (3, 3, 1, 'CA001', 'CAD2', 'J00', '급성비인두염'),
  (4, 11, 1, 'CA004', 'CAD3', 'E119', '2형당뇨병'), (4, 12, 1, 'CA004', 'CAD3', 'E119', '2형당뇨병'),
  (5, 21, 1, 'CA005', 'CAD1', 'I109', '본태성고혈압'), (5, 21, 2, 'CA005', 'CAD4', 'I119', '고혈압성심장병'), (6, 31, 1, 'CA006', 'CAD3', 'E119', '2형당뇨병'), (6, 31, 2, 'CA006', 'CAD5', 'E149', '당뇨병');
-- CA003's statement has an operation diagnosis first (SURGERY 9): 월별청구서 leaves it out unless 전체 (SubCkb) is ticked
INSERT INTO BHDIS2024 (JRMM, ONO, DONO, CNO, DISCODE, SCODE, SURGERY) VALUES (3, 1, 1, 'CA003', 'CAD1', 'I109', 9);
-- prescriptions (GYOBUDATE, GYOBUNUM): CA001 two of 혈압약A (10 and 20 days), CA002 one with 혈압약A and 이뇨제B (10 days)
INSERT INTO BMTR2024 (JRMM, ONO, CNO, CGC, CGNAME, UCODE, ITEM, PRICE, GYOBUDATE, GYOBUNUM, TRDAY, TRDOSE, TRCNT) VALUES
  (3, 1, 'CA001', 'CA1001', 'CA1001 혈압약A', 'CAT1', '0100', 3000, '20240304', '1', 10, 1, 1), (3, 1, 'CA001', 'CA1001', 'CA1001 혈압약A', 'CAT1', '0100', 3000, '20240304', '2', 20, 1, 1),
  (3, 2, 'CA002', 'CA1001', 'CA1001 혈압약A', 'CAT1', '0100', 3000, '20240305', '3', 10, 1, 1), (3, 2, 'CA002', 'CA2002', 'CA2002 이뇨제B', 'CAT2', '0200', 1500, '20240305', '3', 10, 1, 1),
  (4, 11, 'CA004', 'CA3003', 'CA3003 당뇨약C', 'CAT3', '0100', 2000, '20240401', '11', 30, 1, 1), (4, 12, 'CA004', 'CA3003', 'CA3003 당뇨약C', 'CAT3', '0100', 2000, '20240415', '12', 15, 1, 1),
  (5, 21, 'CA005', 'CA5005', 'CA5005 알파차단제E', 'CAT5', '0100', 1000, '20240502', '21', 30, 1, 1), (5, 21, 'CA005', 'CA2002', 'CA2002 이뇨제B', 'CAT2', '0200', 1500, '20240502', '21', 30, 1, 1),
  (6, 31, 'CA006', 'CA3003', 'CA3003 당뇨약C', 'CAT3', '0100', 2000, '20240603', '31', 30, 1, 1), (6, 31, 'CA006', 'CA4004', 'CA4004 당뇨약D', 'CAT4', '0100', 2000, '20240603', '31', 30, 1, 1);
-- 적정성평가: drug → 성분 (YAKGALIB) → 혈압강하제 성분군 (EVALUATION PART 0)
DELETE FROM YAKGALIB WHERE CGCODE LIKE 'CA%'; DELETE FROM EVALUATION WHERE CINGCODE LIKE 'CA%';
INSERT INTO YAKGALIB (CGCODE, CINGCODE, ITEM) VALUES ('CA1001', 'CA01A', '0100'), ('CA2002', 'CA02B', '0200'), ('CA3003', 'CA03C', '0100'), ('CA4004', 'CA04D', '0100'), ('CA5005', 'CA05E', '0100');
INSERT INTO EVALUATION (PART, CINGCODE, SUB) VALUES (0, 'CA01', '칼슘채널차단제(CCB)'), (0, 'CA02', '이뇨제(thiazide)'), (1, 'CA03', '비구아나이드'), (1, 'CA04', '설포닐우레아'), (0, 'CA05', '알파차단제(α-blocker)');
-- 월별 청구 집계 (CGJINRYOBI: UCODE NULL = 월 합계 줄), 산재(UDEPT 6) 미청구 NRCGJINRYOBI
DELETE FROM CGJINRYOBI2024; DELETE FROM NRCGJINRYOBI2024;
INSERT INTO CGJINRYOBI2024 (JRMM, UDEPT, ADMOPD, UCODE, GUNSU, TOTJINRYO, TOTUNDER100, TOTBONIN, TOTBONINUNDER100, TOTCHUNGGU, TOTCHUNGGUUNDER100, GRADECGAEK) VALUES
  (2, 1, 1, NULL, 5, 50000, 0, 15000, 0, 35000, 0, NULL), (3, 1, 1, NULL, 2, 30000, 1000, 9000, 300, 21000, 700, 500),
  (3, 2, 0, NULL, 1, 100000, 0, 20000, 0, 80000, 0, 0), (3, 1, 1, 'CAU1', 9, 99999, 0, 0, 0, 0, 0, 0);
INSERT INTO NRCGJINRYOBI2024 (JRMM, UDEPT, ADMOPD, UCODE, GUNSU, TOTJINRYO, TOTUNDER100, TOTBONIN, TOTBONINUNDER100, TOTCHUNGGU, TOTCHUNGGUUNDER100, GRADECGAEK) VALUES
  (3, 6, 1, NULL, 1, 7000, 0, 0, 0, 7000, 0, 0);
-- visits of 2024: CA001 3/4, CA002 3/5 (검진 접수 KTFLAG 1); inpatients CA001 (3/4~), CA002 (3/5~) in wards of four beds
DELETE FROM JSO2024 WHERE CNO LIKE 'CA%'; DELETE FROM TRO2024 WHERE WNO BETWEEN 24001 AND 24099;
INSERT INTO JSO2024 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, UDEPT, KTFLAG) VALUES
  (24001, 'CA001', '2024-03-04', '1', 'cadoc1', 'CAR1', 1, 1), (24002, 'CA002', '2024-03-05', '2', 'cadoc1', 'CAR1', 2, 1);
DELETE FROM WARDINFO WHERE WARD LIKE 'CA%';
INSERT INTO WARDINFO (WARD) VALUES ('CA1'), ('CA2'), ('CA3'), ('CA4');
DELETE FROM ADM WHERE CNO LIKE 'CA%'; DELETE FROM JSI2024 WHERE ADMNO BETWEEN 24001 AND 24099;
INSERT INTO ADM (ADMNO, CNO, DOCTORUID, UDEPT, AGE, WARD, ROOMNO, IWDATE, JINRYOSIL) VALUES
  (24001, 'CA001', 'cadoc1', 1, '064세02개월', 'CA1', '101', '2024-03-04 10:00', 'CAR1'), (24002, 'CA002', 'cadoc1', 2, '073세09개월', 'CA2', '102', '2024-03-05 11:00', 'CAR1');
-- 입원환자현황 graph: CA003 also admitted 3/5 (discharged 3/6, no JSI stay); 예약 3/4: CA001 visited, CA002 and CA004 missed, 3/6: CA003 visited
INSERT INTO ADM (ADMNO, CNO, DOCTORUID, UDEPT, AGE, WARD, ROOMNO, IWDATE, TWDATE, JINRYOSIL) VALUES (24003, 'CA003', 'cadoc1', 3, '034세02개월', 'CA3', '103', '2024-03-05 15:00', '2024-03-06', 'CAR1');
DELETE FROM SCHED WHERE CNO LIKE 'CA%';
INSERT INTO SCHED (CNO, JINRYOSIL, PATIENT, PREGI, SDATE, SCHECK) VALUES ('CA001', 'CAR1', '정청구', '6001011234567', '2024-03-04', 1),
  ('CA002', 'CAR1', '한청구', '5006012234567', '2024-03-04', 0), ('CA004', 'CAR1', '윤당뇨', '5503011234567', '2024-03-04', 0), ('CA003', 'CAR1', '오보호', '9001011234567', '2024-03-06', 1);
INSERT INTO JSI2024 (WNO, ADMNO, CNO, JSDATE, DOCTORUID, UDEPT) VALUES
  (24011, 24001, 'CA001', '2024-03-04', 'cadoc1', 1), (24012, 24001, 'CA001', '2024-03-05', 'cadoc1', 1), (24013, 24002, 'CA002', '2024-03-05', 'cadoc1', 2);
-- 검진: CA001 직장 일반+생활습관(137)+위암, CA002 지역 일반(135)
DELETE FROM CHECKUP WHERE PATIENTNUMBER LIKE 'CA%';
INSERT INTO CHECKUP (ID, PATIENTNUMBER, CHECKUPDATE, CHECKUPYEAR, CHECKUPWORKPLACEAREATYPECODEID, CHECKUPSTATUSCODEID, CHECKUPCATEGORYTYPECODEID, STOMACHCANCERTYPECODEID, TOTJINRYOBI, BONINBUDAM) VALUES
  (24001, 'CA001', '2024-03-04', 2024, 74, 45, 137, 131, 50000, 5000), (24002, 'CA002', '2024-03-05', 2024, 75, 48, 135, NULL, 30000, 0);
-- 사용자통계 24044: 처방 CAY1 (CA001 하루 1 x 30일, CA002 하루 2 x 10일)
DELETE FROM USTCODE WHERE TITLEID = 24044;
INSERT INTO USTCODE (TITLEID, UCODE, KNAME) VALUES (24044, 'CAY1', '혈압약');
INSERT INTO TRO2024 (WNO, ONO, TRCODE, CGCODE, KNAME, TRDOSE, TRDAY, SMETHOD, ILSUGA, CGSUGA, JBSUGA, USERID) VALUES
  (24001, 1, 'CAY1', 'CA1001', '혈압약A', 1, 30, 1, 100, '100', 100, 'cadoc1'), (24002, 1, 'CAY1', 'CA1001', '혈압약A', 2, 10, 1, 100, '100', 100, 'cadoc1');
");
    }

    /// <summary>
    /// Every condition is built for user cadoc1, the doctor seeded with YOYANGNUM CA0001 and the
    /// DOCTORUID of all seeded visits and admissions.
    /// </summary>
    private static YSRStatSearchCondi Condi(enSubject id, string start, string end) { return StatSearchTests.Condi(id, start, end, "cadoc1"); }

    private static double Num(DataRow r, string col) { return Convert.ToDouble(r[col]); }

    /// <summary>
    /// Convert.ToString turns DBNull into an empty string, which is why some tests drop "" entries
    /// from these arrays before comparing.
    /// </summary>
    private static string[] Col(DataTable t, string col) { return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[col])).ToArray(); }

    // 월별청구서 M: the month's claims by 보험구분 column (AREA = 직장 UDEPT 1, PUBLIC = 공단 2, AP = 1+2, BOHO = 의료급여 3+4);
    // CA003's 보호 statement (first diagnosis SURGERY 9) is left out of the amounts, not of 수진자수.
    [Test]
    public void MonthlyClaims_MainGridByInsuranceColumn()
    {
        // March 2024 holds four statements: three 보험 (CA001 outpatient and inpatient, CA002
        // outpatient) and one 보호 (CA003).
        YSRStatSearchCondi c = Condi(enSubject.CgMonthManual, "2024-03-01", "2024-03-31");

        // M runs the main query as the form does and returns the table bound to the grid; its rows
        // are labelled in GUBUN.
        DataTable m = M(c);

        DataRow count = Row(m, "건수"), fee = Row(m, "총진료비"), claim = Row(m, "청구액"), patients = Row(m, "수진자수");
        // 건수: AREA 2 is CA001's outpatient and inpatient statements (UDEPT 1), PUBLIC 1 is CA002
        // (UDEPT 2), AP 2+1 = 3; BOHO stays 0 because CA003's statement is dropped.
        Assert.AreEqual(new[] { 2.0, 1, 3, 0, 3 }, new[] { Num(count, "AREA"), Num(count, "PUBLIC"), Num(count, "AP"), Num(count, "BOHO"), Num(count, "SUM") });
        // Fees include TOTUNDER100: AREA 10000 + 100000 = 110000, PUBLIC 20000 + 1000 = 21000, AP
        // and SUM 131000.
        Assert.AreEqual(new[] { 110000.0, 21000, 131000, 0, 131000 }, new[] { Num(fee, "AREA"), Num(fee, "PUBLIC"), Num(fee, "AP"), Num(fee, "BOHO"), Num(fee, "SUM") });
        // Claims with their under-100 parts: 7000 + (14000 + 700) + 80000 = 101700.
        Assert.AreEqual(101700.0, Num(claim, "SUM"));
        // CA003 still counts in BOHO 수진자수 though its amounts are left out.
        Assert.AreEqual(new[] { 2.0, 1, 3 }, new[] { Num(patients, "AP"), Num(patients, "BOHO"), Num(patients, "SUM") });
    }

    // 월별청구서 S/D: the claim kind key ("0" 외래 보험 … "3" 입원 보호) → 조합기호별 → that UCODE's statements.
    [TestCase("0", "CAU1", 1, 10000.0, new[] { "CA001" })]
    [TestCase("1", "CAU1", 1, 100000.0, new[] { "CA001" })]
    [TestCase("2", "CAB1", 1, 5000.0, new[] { "CA003" })]
    public void MonthlyClaims_KindThenUnionThenStatements(string kind, string ucode, int cases, double fee, string[] cnos)
    {
        // The main query runs before the drill-downs and its table is thrown away, keeping the
        // order M, S, D in which the form calls them.
        YSRStatSearchCondi c = Condi(enSubject.CgMonthManual, "2024-03-01", "2024-03-31");
        M(c);

        // S lists the 조합기호 (UCODE) of one claim kind; D lists the statements of one UCODE within
        // that kind. Kind "0" gives CAU1 only CA001's outpatient statement, as CA002 belongs to
        // CAU2.
        DataTable s = S(c, kind);
        DataTable d = D(c, kind, ucode);

        // Single fails if the union is missing from S or listed twice.
        DataRow union = s.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["UCODE"]) == ucode);
        Assert.AreEqual(new object[] { cases, fee }, new object[] { Convert.ToInt32(union["CNTUCODE"]), Num(union, "SUMJINRYOBI") });
        CollectionAssert.AreEquivalent(cnos, Col(d, "CNO"));
    }

    // 월별청구통계 M: the month rows of CGJINRYOBI (UCODE NULL) plus 산재 from NRCGJINRYOBI, and a 합계 row.
    [Test]
    public void MonthlyClaimTotals_MonthRowsAndTotal()
    {
        // The range covers February and March so the result holds two month rows from
        // CGJINRYOBI2024.
        YSRStatSearchCondi c = Condi(enSubject.CgEachMonthManual, "2024-02-01", "2024-03-31");

        DataTable m = M(c);

        // The 합계 row comes last, after the months in order.
        CollectionAssert.AreEqual(new[] { "2", "3", "합계" }, Col(m, "MONTH"));
        DataRow march = StatSearchTests.Row(m, "MONTH", "3"), total = StatSearchTests.Row(m, "MONTH", "합계");
        // March adds the two UCODE-NULL rows and the 산재 row: GUNSU 2 + 1 + 1 = 4, 진료비 30000 + 1000
        // + 100000 + 7000 = 138000, 본인 9000 + 300 + 20000 = 29300, 청구 21000 + 700 + 80000 + 7000 =
        // 108700. The CAU1 row (GUNSU 9, 99999) must not add in, or GUNSU would be 13.
        Assert.AreEqual(new[] { 4.0, 138000, 29300, 108700, 500 }, new[] { Num(march, "GUNSU"), Num(march, "JINRYOBI"), Num(march, "BONIN"), Num(march, "CHUNGGU"), Num(march, "GRADECGAEK") });
        // The total adds February's GUNSU 5 and 50000 to March's 4 and 138000.
        Assert.AreEqual(new[] { 9.0, 188000 }, new[] { Num(total, "GUNSU"), Num(total, "JINRYOBI") });
    }

    // 기간별병명별청구통계 M+S: 보험외래 주상병 by disease, then the statements of "SCODE|KNAME".
    [Test]
    public void DiseaseClaims_ByMainDiseaseThenStatements()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgDisManual, "2024-03-01", "2024-03-31");
        // AddVal1 chooses which diagnoses count (here 주상병, the first), AddVal2 the claim kind
        // (here 보험 outpatient).
        c.AddVal1 = "주상병"; c.AddVal2 = "보험외래";

        DataTable m = M(c);
        // The drill key has the form "SCODE|KNAME", as a row of the main grid gives it.
        DataTable s = S(c, "I109|본태성고혈압");

        DataRow i109 = StatSearchTests.Row(m, "SCODE", "I109");
        // I109 is the first diagnosis of CA001's 10000 and CA002's 21000 statements: sum 31000,
        // average 15500, average 외래횟수 (2 + 3) / 2 = 2.5.
        Assert.AreEqual(new object[] { "본태성고혈압", 2, 31000.0, 15500.0, 2.5 }, new object[] { i109["KNAME"], i109["CNTSCODE"], i109["SUMJINRYOBI"], i109["AVGJINRYOBI"], i109["AVGOPDCNT"] });
        Assert.AreEqual(1, m.Rows.Count, "J00 is only a second disease of an outpatient statement");
        CollectionAssert.AreEquivalent(new[] { "CA001", "CA002" }, Col(s, "CNO"));
        // CA002's fee includes its under-100 amount: 20000 + 1000.
        Assert.AreEqual(21000.0, Num(StatSearchTests.Row(s, "CNO", "CA002"), "JINRYOBI"));
    }

    // 기간별병명별청구통계(2) M+S: per patient then per disease; the drill lists each patient's sums.
    [Test]
    public void DiseaseClaims2_PatientsPerDiseaseThenPatientSums()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgDis2Manual, "2024-03-01", "2024-03-31");
        // With 상병 every diagnosis of a statement counts, not only the first, so J00 (CA002's
        // second diagnosis) gets a row.
        c.AddVal1 = "상병"; c.AddVal2 = "보험외래";

        DataTable m = M(c);
        // Drilling J00 finds only CA002: CA001's J00 statement is an inpatient one, outside 보험외래.
        DataTable s = S(c, "J00|급성비인두염");

        DataRow i109 = StatSearchTests.Row(m, "SCODE", "I109");
        // Same I109 statements as the first-diagnosis case, here per patient: 2 patients, 31000,
        // 2.5 visits, 15500 per patient.
        Assert.AreEqual(new object[] { 2, 31000.0, 2.5, 15500.0 }, new object[] { i109["PACNT"], i109["SUMJINRYOBI"], i109["AVGOPDCNT"], i109["AVGJRBCNT"] });
        Assert.AreEqual(1, Convert.ToInt32(StatSearchTests.Row(m, "SCODE", "J00")["PACNT"]), "all diseases: CA002's second disease counts");
        DataRow ca002 = s.Rows.Cast<DataRow>().Single();
        // CA002's sums: 진료비 21000, 청구 14000 + 700 = 14700, JSCNT 3 from OPDCNT, JINRYODAY 20 from
        // TUYAKDAY, and 21000 / 3 = 7000.
        Assert.AreEqual(new object[] { "CA002", 21000.0, 14700.0, 3, 20, 7000.0 }, new object[] { ca002["CNO"], ca002["JINRYOBI"], ca002["CHUNGGU"], ca002["JSCNT"], ca002["JINRYODAY"], ca002["AVGJRBJSCNT"] });
    }

    // 기간별병명별청구통계(2) by 달 (the preset): only the statements of StartDate's month (March), not those of April to June.
    [Test]
    public void DiseaseClaims2_MonthReadsThatMonthOnly()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgDis2Manual, "2024-03-01", "2024-03-31");
        c.AddVal1 = "상병"; c.AddVal2 = "보험외래";

        DataTable m = M(c);

        // April's E119 and May's I109 and I119 statements lie outside March, so only March's I109
        // and J00 appear.
        CollectionAssert.AreEquivalent(new[] { "I109", "J00" }, Col(m, "SCODE"));
    }

    // 진료비별청구통계 M: statements whose 진료비 lies in AddVal3 "low/high", with the 합계 row first.
    [Test]
    public void FeeRangeClaims_StatementsInTheRange()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgJinryoManual, "2024-03-01", "2024-03-31");
        // AddVal3 gives the 진료비 range as "low/high"; 5000 to 15000 holds CA001's 10000 but not
        // CA002's 21000.
        c.AddVal1 = "진료비"; c.AddVal2 = "보험외래"; c.AddVal3 = "5000/15000";

        DataTable m = M(c);

        CollectionAssert.AreEqual(new[] { "합계", "CA001" }, Col(m, "CNO"));
        // The 합계 row sums the one statement: 진료비 10000, 청구 7000, 본인 3000.
        Assert.AreEqual(new[] { 10000.0, 7000, 3000 }, new[] { Num(m.Rows[0], "JINRYOBI"), Num(m.Rows[0], "CHUNGGU"), Num(m.Rows[0], "BONGY") });
        // CA001's JJGUBUN 2 is shown as 정률 and JRSDATE in the yyyy-MM-dd form.
        Assert.AreEqual(new object[] { "정률", "CAU1", "2024-03-04" }, new object[] { m.Rows[1]["JJGUBUN"], m.Rows[1]["UCODE"], m.Rows[1]["JRSDATE"] });
    }

    // 진료비별청구통계 by 달 (the preset): only March's statements, though April's to June's lie in the range too.
    [Test]
    public void FeeRangeClaims_MonthReadsThatMonthOnly()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgJinryoManual, "2024-03-01", "2024-03-31");
        // With 5000 to 50000, CA001 (10000) and CA002 (21000) are in; CA003's 5000 is a 보호
        // statement, outside 보험외래.
        c.AddVal1 = "진료비"; c.AddVal2 = "보험외래"; c.AddVal3 = "5000/50000";

        DataTable m = M(c);

        CollectionAssert.AreEquivalent(new[] { "합계", "CA001", "CA002" }, Col(m, "CNO"));
    }

    // 처방별청구통계 M+S: 보험외래 prescriptions by claim code, then the statements of "UCODE,CGC,CGNAME".
    [Test]
    public void OrderClaims_ByCodeThenStatements()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgOrderManual, "2024-03-01", "2024-03-31");
        // AddVal1 전체 takes every prescription of the 보험외래 statements.
        c.AddVal1 = "전체"; c.AddVal2 = "보험외래";

        DataTable m = M(c);
        // The drill key has the form "UCODE,CGC,CGNAME", the name itself holding a space.
        DataTable s = S(c, "CAT1,CA1001,CA1001 혈압약A");

        DataRow bp = StatSearchTests.Row(m, "CGC", "CA1001"), total = StatSearchTests.Row(m, "CGC", "합계");
        // Three BMTR rows of CA1001 in March (two of CA001, one of CA002) at 3000 each: count 3,
        // 9000.
        Assert.AreEqual(new object[] { "CAT1", "CA1001 혈압약A", 3, 9000.0 }, new object[] { bp["UCODE"], bp["CGNAME"], bp["CNTUCODE"], bp["SUMPRICE"] });
        // The 합계 adds CA002's 이뇨제B row: 4 rows, 9000 + 1500 = 10500.
        Assert.AreEqual(new[] { 4.0, 10500 }, new[] { Num(total, "CNTUCODE"), Num(total, "SUMPRICE") });
        // CA001 is listed once per prescription (GYOBUNUM 1 and 2), so its CNO appears twice.
        CollectionAssert.AreEquivalent(new[] { "CA001", "CA001", "CA002" }, Col(s, "CNO"));
        Assert.AreEqual(21000.0, Num(StatSearchTests.Row(s, "CNO", "CA002"), "JINRYOBI"));
    }

    // 정율정액통계 M: 보험 statements by 보험구분 row; a 정률 statement of a patient who also has a 정액 one moves to 정율/정액.
    [Test]
    public void RateOrFixedClaims_CountsPerInsuranceRow()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgJungAekManual, "2024-03-01", "2024-03-31");
        // enOutIn.All takes outpatient and inpatient statements, so CA001's inpatient statement
        // joins its outpatient one.
        c.OutIn = enOutIn.All;

        DataTable m = M(c);

        DataRow work = StatSearchTests.Row(m, "UDEPT", "직장조합"), total = StatSearchTests.Row(m, "UDEPT", "합계");
        // CA001's two 직장 statements land together as one 정율/정액 count, leaving YOOL and AEK at 0.
        Assert.AreEqual(new[] { 0.0, 0, 1 }, new[] { Num(work, "YOOL"), Num(work, "AEK"), Num(work, "YOOLAEK") });
        // CA002's UDEPT 2 statement (JJGUBUN 3) is the one 국민공단 AEK count.
        Assert.AreEqual(1.0, Num(StatSearchTests.Row(m, "UDEPT", "국민공단"), "AEK"));
        Assert.AreEqual(new[] { 0.0, 1, 1 }, new[] { Num(total, "YOOL"), Num(total, "AEK"), Num(total, "YOOLAEK") });
    }

    // 병상가동률 M+S: inpatients per day over the ward count, then the inpatients of one day.
    [Test]
    public void WardRate_InpatientsPerDayThenThatDaysPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.MnWardRateManual, "2024-03-01", "2024-03-31");
        // The rate is divided by all rows of WARDINFO, not only the four CA wards, since this
        // table is not emptied; the expected value is built from the same count.
        double wards = Convert.ToDouble(TestDatabase.Sql("SELECT COUNT(*) FROM WARDINFO"));

        DataTable m = M(c);
        DataTable s = S(c, "2024-03-05");

        // JSI2024 has CA001 on 3/4 and CA001 and CA002 on 3/5; CA003's admission of 3/5 has no JSI
        // row, so it adds no day. The 합계(평균) row comes last.
        CollectionAssert.AreEqual(new[] { "2024-03-04", "2024-03-05", "합계(평균)" }, Col(m, "JSDATE"));
        Assert.AreEqual(new[] { 1.0, 2 }, new[] { Num(m.Rows[0], "JSCNT"), Num(m.Rows[1], "JSCNT") });
        // The rate is a percentage truncated to one decimal: with only the four CA wards, 2 × 1000
        // / 4 = 500, truncated and divided by 10 gives 50.0.
        Assert.AreEqual(Math.Truncate(2 * 1000 / wards) / 10, Num(m.Rows[1], "WARDRATE"), 1e-9);
        CollectionAssert.AreEquivalent(new[] { "CA001", "CA002" }, Col(s, "CNO"));
        // The ward of a drilled patient comes from its admission: CA002 is in CA2.
        Assert.AreEqual("CA2", StatSearchTests.Row(s, "CNO", "CA002")["WARD"]);
    }

    // 검진현황 M+S: checkups by year and 직역 (the 총합 row last), then the checkups of "year|직역".
    [Test]
    public void Checkups_ByYearAndAreaThenPatients()
    {
        // The range is the whole year, so both checkups (3/4 and 3/5) fall in it.
        YSRStatSearchCondi c = Condi(enSubject.Checkup, "2024-01-01", "2024-12-31");
        c.CheckupSearchOption = new CheckupSearchOption { DoctorId = "-1", WorkplaceAreaCodeId = "0", StatusCodeId = "0" };

        DataTable m = M(c);
        // The drill key has the form "year|직역".
        DataTable s = S(c, "2024|직장");

        DataRow work = StatSearchTests.Row(m, "WORKPLACEAREATYPE", "직장"), total = StatSearchTests.Row(m, "CHECKUPDATE", "총합");
        // The 직장 row is CA001's checkup: one checkup of three items (일반, 생활습관, 위암), price 50000,
        // and TOTJINRYOBI 45000 = 50000 less its 5000 BONINBUDAM.
        Assert.AreEqual(new[] { 1.0, 3, 50000, 45000 }, new[] { Num(work, "NUMBEROFCHECKUP"), Num(work, "CHECKUPTOTAL"), Num(work, "CHECKUPTOTALPRICE"), Num(work, "TOTJINRYOBI") });
        // 총합 adds CA002's one checkup of one item: 2 checkups, 3 + 1 = 4 items.
        Assert.AreEqual(new[] { 2.0, 4 }, new[] { Num(total, "NUMBEROFCHECKUP"), Num(total, "CHECKUPTOTAL") });
        // Blank CNO cells are dropped before comparing, leaving the one 직장 patient.
        CollectionAssert.AreEqual(new[] { "CA001" }, Col(s, "CNO").Where(x => x != "").ToArray());
    }

    // 기간별검진현황 M: checkups per checkup day.
    [Test]
    public void CheckupPeriod_PerDay()
    {
        YSRStatSearchCondi c = Condi(enSubject.CheckupPeriod, "2024-03-01", "2024-03-31");
        c.CheckupSearchOption = new CheckupSearchOption { DoctorId = "-1", WorkplaceAreaCodeId = "0", StatusCodeId = "0" };

        DataTable m = M(c);

        // Rows 0 and 1 are 3/4 (CA001, three items) and 3/5 (CA002, one item).
        Assert.AreEqual(new[] { 1.0, 3, 1, 1 }, new[] { Num(m.Rows[0], "NUMBEROFCHECKUP"), Num(m.Rows[0], "CHECKUPTOTAL"), Num(m.Rows[1], "NUMBEROFCHECKUP"), Num(m.Rows[1], "CHECKUPTOTAL") });
        // 50000 + 30000 = 80000 over the two days.
        Assert.AreEqual(80000.0, m.Rows.Cast<DataRow>().Take(2).Sum(r => Num(r, "CHECKUPTOTALPRICE")));
    }

    // 사용자통계 M+S+D: the user's item list (USTCODE of TagId "44&TITLEID") → item by day → patients of that day.
    [Test]
    public void UserDefined_ItemThenDaysThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.UsOrderManual, "2024-03-01", "2024-03-31");
        // The part of TagId after "&" is the TITLEID whose USTCODE items (here CAY1) are listed.
        c.TagId = "44&24044";

        DataTable m = M(c);
        // The S key has the form "YCODE|start/end|name|CGCODE"; D adds one day as the second key.
        DataTable s = S(c, "CAY1|2024-03-04/2024-03-05|혈압약A|CA1001");
        DataTable d = D(c, "CAY1|2024-03-04/2024-03-05|혈압약A|CA1001", "2024-03-05");

        DataRow item = StatSearchTests.Row(m, "YCODE", "CAY1");
        // TOTCNT multiplies dose by days: 1 × 30 for CA001 plus 2 × 10 for CA002 = 50.
        Assert.AreEqual(new object[] { "CA1001", 50.0 }, new object[] { item["CGCODE"], item["TOTCNT"] });
        // Two day rows of early March: 3/4 (CA001's visit) and 3/5 (CA002's).
        Assert.AreEqual(2, s.Rows.Cast<DataRow>().Count(r => Convert.ToString(r["JSDATE"]).StartsWith("2024-03-0")));
        // On 3/5 only CA002 visited; blank and 합계 entries are dropped first.
        CollectionAssert.AreEqual(new[] { "CA002" }, Col(d, "CNO").Where(x => x != "" && x != "합계").ToArray());
    }

    // 고혈압 적정성평가 M+S: outpatient 고혈압 (I10~I13) prescriptions of March (31 days); CA001 has two of 30 days in all.
    [Test]
    public void HypertensionEvaluation_IndexesThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.evalhyp, "2024-03-01", "2024-03-31");

        DataTable m = M(c);
        DataTable s = S(c, "처방일수율");

        DataRow days = StatSearchTests.Row(m, "INDEXNAME", "처방일수율");
        // CA001's two prescriptions of 10 and 20 days give 30; 30 / (31 × 1) = 0.9677, shown as
        // 96.77%.
        Assert.AreEqual("96.77%", Convert.ToString(days["INDEX"]).Trim());
        StringAssert.StartsWith("총처방일수(30) / (평가기간 전체일수(31) * 대상환자수 : (1))", Convert.ToString(days["DETAIL"]));
        // The single target patient reaches 30 of 31 days, so the whole group is 처방지속군: 100.00%.
        Assert.AreEqual("100.00%", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "처방지속군비율")["INDEX"]).Trim());
        // CA001's two prescriptions are counted as two, and neither counts as a 동일성분군 duplicate.
        StringAssert.StartsWith("동일성분군 내 중복처방전 건수(0) / 혈압강하제 처방전 건수(2)", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "동일성분군처방지속률")["DETAIL"]));
        DataRow ca001 = s.Rows.Cast<DataRow>().Single();
        Assert.AreEqual(new object[] { "CA001", 30, 2, 31 }, new object[] { ca001["CNO"], ca001["TRDAY"], ca001["JRDAY"], ca001["TOTDAY"] });
        CollectionAssert.AreEqual(new[] { "CA001" }, Col(S(c, "처방지속군비율"), "CNO"), "30 of 31 days is 80% or more");
    }

    // 고혈압 적정성평가 over three calendar years: the middle year 2024 is read whole, not only up to the end month (January).
    [Test]
    public void HypertensionEvaluation_MiddleYearReadWhole()
    {
        // 2023-12-01 to 2025-01-31 spans 31 + 366 + 31 = 428 days, 2024 being a leap year; 2023
        // and 2025 hold no prescriptions.
        YSRStatSearchCondi c = Condi(enSubject.evalhyp, "2023-12-01", "2025-01-31");

        DataTable m = M(c);

        // Only March 2024's 30 days of CA001 count, over 428 days and one patient.
        StringAssert.StartsWith("총처방일수(30) / (평가기간 전체일수(428) * 대상환자수 : (1))", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "처방일수율")["DETAIL"]));
    }

    // 고혈압 적정성평가 of May: CA005's prescription of two classes (알파차단제 + 이뇨제) on a statement with two 고혈압 diagnoses
    // is a 2성분군 prescription (and a not recommended pair), not a 3성분군 one, though the diagnosis join doubles its drug rows.
    [Test]
    public void HypertensionEvaluation_ClassesCountedOncePerPrescription()
    {
        // May holds only CA005's statement: one prescription of 알파차단제E and 이뇨제B with diagnoses
        // I109 and I119.
        YSRStatSearchCondi c = Condi(enSubject.evalhyp, "2024-05-01", "2024-05-31");

        DataTable m = M(c);

        // Two classes: no 3성분군 prescription, hence no 이뇨제 count either.
        StringAssert.StartsWith("이뇨제 포함 처방전 건수(0) / 3성분군이상 처방전(0)", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "심,뇌혈관질환등의 동반상병이 없는경우-이뇨제 병용투여율(권장지표)")["DETAIL"]));
        // One 2성분군 prescription, counted once although its two diagnoses give four joined drug
        // rows, and it is a not recommended pair.
        StringAssert.StartsWith("권장되지 않은 처방전 건수(1) / 2성분군 처방전(1)", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "심,뇌혈관질환등의 동반상병이 없는경우-권장되지 않는 병용요법 처방률")["DETAIL"]));
    }

    // 고혈압 지속성 M+S+D: the patients with two or more prescriptions per claim month ("총" first) → the month's diseases → its drugs.
    [Test]
    public void HypertensionMonthly_PatientsThenDiseasesThenDrugs()
    {
        YSRStatSearchCondi c = Condi(enSubject.evalhyp_month, "2024-03-01", "2024-03-31");

        DataTable m = M(c);
        DataTable s = S(c, "202403");
        // The same month key "202403" drills from month to diseases and from diseases to drugs.
        DataTable d = D(c, "202403", "202403");

        // "총" heads the months.
        CollectionAssert.AreEqual(new[] { "총", "202403" }, Col(m, "YYMM1"));
        // CA001 has two prescriptions in claim month March and CA002 only one, so one patient both
        // in 총 and in 202403.
        CollectionAssert.AreEqual(new[] { 1, 1 }, m.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PACNT"])).ToArray());
        DataRow disease = s.Rows.Cast<DataRow>().Single();
        Assert.AreEqual(new object[] { "I109", "본태성고혈압", 1 }, new object[] { disease["DISCODE"], disease["DISNAME"], disease["DISCNT"] });
        DataRow drug = d.Rows.Cast<DataRow>().Single();
        Assert.AreEqual(new object[] { "혈압약A", 1 }, new object[] { drug["TRNAME"], drug["TRCNT"] });
    }

    // 당뇨병 적정성평가 M+S: April (30 days, one quarter) for CA004, two 당뇨 prescriptions of 30 and 15 days; then the 외래방문 patients.
    [Test]
    public void DiabetesEvaluation_IndexesThenPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.evaldia, "2024-04-01", "2024-04-30");

        DataTable m = M(c);
        DataTable s = S(c, "외래방문");

        Assert.AreEqual("100.00%", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "외래방문")["INDEX"]).Trim());
        DataRow days = StatSearchTests.Row(m, "INDEXNAME", "처방지속성");
        // 30 + 15 = 45 days over 30 days × 1 patient = 150.00%; the rate can exceed 100%.
        Assert.AreEqual("150.00%", Convert.ToString(days["INDEX"]).Trim());
        StringAssert.StartsWith("총처방일수(45) / (평가기간 전체일수(30) * 대상환자수(1))", Convert.ToString(days["DETAIL"]));
        StringAssert.StartsWith("동일성분군 내 중복처방전 건수(0) / 혈당강하제 처방전 건수(2)", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "동일성분군처방지속률")["DETAIL"]));
        DataRow ca004 = s.Rows.Cast<DataRow>().Single();
        Assert.AreEqual(new object[] { "CA004", 2 }, new object[] { ca004["CNO"], Convert.ToInt32(ca004["JRDAY"]) });
        // The 처방지속성 drill shows CA004's 45 days in one row.
        Assert.AreEqual(45, Convert.ToInt32(S(c, "처방지속성").Rows.Cast<DataRow>().Single()["TRDAY"]));
    }

    // 당뇨병 적정성평가 over three calendar years: the drug lookback (from a year before the start) reads the middle years whole,
    // so CA004's 당뇨약C of April 2024 makes it a target patient.
    [Test]
    public void DiabetesEvaluation_LookbackMiddleYearsReadWhole()
    {
        // The start 2023-12-01 is followed over 428 days; the lookback of a year before it still
        // finds CA004's April 2024 drug.
        YSRStatSearchCondi c = Condi(enSubject.evaldia, "2023-12-01", "2025-01-31");

        DataTable m = M(c);

        // Only CA004 counts: 45 days over 428 and one patient.
        StringAssert.StartsWith("총처방일수(45) / (평가기간 전체일수(428) * 대상환자수(1))", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "처방지속성")["DETAIL"]));
    }

    // 당뇨병 적정성평가 of June: CA006 has one 당뇨 statement, so it is no target patient (two or more statements),
    // though the join of its two diagnoses and two drugs gives four rows.
    [Test]
    public void DiabetesEvaluation_TargetPatientsByStatements()
    {
        // June holds only CA006's single 당뇨 statement.
        YSRStatSearchCondi c = Condi(enSubject.evaldia, "2024-06-01", "2024-06-30");

        DataTable m = M(c);

        // No target patient, so both the days and the patient count are 0.
        StringAssert.StartsWith("총처방일수(0) / (평가기간 전체일수(30) * 대상환자수(0))", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "처방지속성")["DETAIL"]));
    }

    // 당뇨병 적정성평가 of June: CA006's prescription of two classes (당뇨약C, 당뇨약D) on a statement with two 당뇨 diagnoses
    // is no prescription of four classes, though the diagnosis join doubles its drug rows.
    [Test]
    public void DiabetesEvaluation_ClassesCountedOncePerPrescription()
    {
        // CA006 has two classes on one prescription; its two diagnoses double the drug rows to
        // four.
        YSRStatSearchCondi c = Condi(enSubject.evaldia, "2024-06-01", "2024-06-30");

        DataTable m = M(c);

        // Four joined rows must not read as four classes: the count stays 0.
        StringAssert.StartsWith("4성분군이상 처방전 건수(0)", Convert.ToString(StatSearchTests.Row(m, "INDEXNAME", "4성분군이상 처방율")["DETAIL"]));
    }

    // 당뇨병 지속성 M+S+D: patients per claim month ("총" first) → the month's diseases → its drugs.
    [Test]
    public void DiabetesMonthly_PatientsThenDiseasesThenDrugs()
    {
        // April holds CA004's two statements, both with diagnosis E119 and drug 당뇨약C.
        YSRStatSearchCondi c = Condi(enSubject.evaldia_month, "2024-04-01", "2024-04-30");

        DataTable m = M(c);
        DataTable s = S(c, "202404");
        DataTable d = D(c, "202404", "202404");

        CollectionAssert.AreEqual(new[] { "총", "202404" }, Col(m, "YYMM1"));
        CollectionAssert.AreEqual(new[] { 1, 1 }, m.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PACNT"])).ToArray());
        DataRow disease = s.Rows.Cast<DataRow>().Single();
        // E119 is counted once per statement: 2.
        Assert.AreEqual(new object[] { "E119", "2형당뇨병", 2 }, new object[] { disease["DISCODE"], disease["DISNAME"], disease["DISCNT"] });
        DataRow drug = d.Rows.Cast<DataRow>().Single();
        // 당뇨약C is counted once per statement's prescription: 2.
        Assert.AreEqual(new object[] { "당뇨약C", 2 }, new object[] { drug["TRNAME"], drug["TRCNT"] });
    }

    // Rule: 월별청구서 with 전체 ticked (SubCkb) counts every statement, without looking up the first diagnosis.
    [Test]
    public void Rule_MonthlyClaims_AllStatementsWhenTicked()
    {
        // Same March range as the first 월별청구서 test, now with SubCkb ticked.
        YSRStatSearchCondi c = Condi(enSubject.CgMonthManual, "2024-03-01", "2024-03-31");
        c.SubCkb = true;

        DataTable m = M(c);

        // CA003's 보호 statement now counts: BOHO 1, SUM 3 + 1 = 4.
        Assert.AreEqual(new[] { 1.0, 4 }, new[] { Num(Row(m, "건수"), "BOHO"), Num(Row(m, "건수"), "SUM") });
        // Its 5000 joins the 131000 of the 보험 statements: 136000.
        Assert.AreEqual(136000.0, Num(Row(m, "총진료비"), "SUM"));
    }

    // Graphs (table view): 월별청구서 → rows 총진료비…청구액 by 보험구분 (series 1 = 공단), 월별청구통계 → 총진료비 per month,
    // 입원환자현황 → admissions per day, 예약환자통계 → per day 예약/이행/부도 (series 2 = 부도).
    [TestCase(enSubject.CgMonthManual, "2024-03-01", "2024-03-31", "총진료비", 1, 21000.0)]
    [TestCase(enSubject.CgEachMonthManual, "2024-02-01", "2024-03-31", "3", 0, 138000.0)]
    [TestCase(enSubject.PsIwDateManual, "2024-03-01", "2024-03-31", "2024-03-05", 0, 2.0)]
    [TestCase(enSubject.PsSchedManual, "2024-03-01", "2024-03-31", "2024-03-04", 2, 2.0)]
    public void Graph_PointOfTheTable(enSubject id, string start, string end, string label, int series, double value)
    {
        // The cases: 공단 총진료비 21000 as in the main grid; March's 138000 of 월별청구통계; 3/5 admissions
        // of CA002 and CA003; 3/4 부도 of CA002 and CA004, both with SCHECK 0.
        YSRStatSearchCondi c = Condi(id, start, end);
        DataTable t = M(c);
        // A new chart for each case, so no series or labels remain from another case.
        SoftwareFX.ChartFX.Chart chart = new SoftwareFX.ChartFX.Chart();

        // sel_Table draws the graph from the same table the grid shows.
        StatGraphCom.MakeGraph(c, t, chart, enViewLarge.sel_Table);

        // Single fails if the label is missing from the X axis or appears twice.
        int point = Enumerable.Range(0, chart.AxisX.Label.Count).Single(i => chart.AxisX.Label[i] == label);
        Assert.AreEqual(value, chart.Value[series, point]);
    }

    /// <summary>
    /// Each call binds to a new grid and passes an empty last argument; the returned table is what
    /// the test reads.
    /// </summary>
    private static DataTable M(YSRStatSearchCondi c) { return StatQueryCom.MakeQuery(c, new C1FlexGrid(), ""); }

    /// <summary>
    /// S drills one row of the main result; the key is the text the form would pass for that row.
    /// </summary>
    private static DataTable S(YSRStatSearchCondi c, string key) { return StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), key, ""); }

    /// <summary>
    /// D drills one row of an S result: key1 is the S key, key2 the row chosen in S.
    /// </summary>
    private static DataTable D(YSRStatSearchCondi c, string key1, string key2) { return StatQueryCom.MakeQuerySub2(c, new C1FlexGrid(), key1, key2, ""); }

    /// <summary>
    /// 월별청구서 rows are found by their GUBUN label, such as 건수 or 총진료비.
    /// </summary>
    private static DataRow Row(DataTable t, string gubun) { return StatSearchTests.Row(t, "GUBUN", gubun); }
}
