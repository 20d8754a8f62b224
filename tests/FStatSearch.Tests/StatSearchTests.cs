// FStat statistics (006) as the FStatCtrl forms run them: StatQueryCom.MakeQuery / MakeQuerySub1 /
// MakeQuerySub2 into a C1FlexGrid, StatGraphCom.MakeGraph into a chart, StatQueryCom.MakeOutLayer,
// over seeded visits and claims whose totals the tests know.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NUnit.Framework;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

/// <summary>
/// Seeds visits with charges, claims in three claim tables, DRG names and mobile receptions for
/// patients FS1 to FS3, then runs statistics of several families through StatQueryCom into
/// C1FlexGrid controls, through StatGraphCom into a chart and through MakeOutLayer into a file,
/// checking hand-derived totals and column visibility. Condi and Row are shared with
/// PersonStatTests, which builds its searches and finds its rows through them. Windows Forms
/// controls need the STA thread, and dialogs here are answered only where AnswerDialogs wraps the
/// call. StatFamilyTests closes and records message boxes for the statistic families deriving from
/// it.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class StatSearchTests
{
    [OneTimeSetUp]
    public void Seed()
    {
        // The TSUNABO deletes must run before the JSO deletes because they find their rows through
        // the visits' WNO; in the other order the old charges would stay. TSUNABO rows get no
        // TOTJINRYOBI value here.
        TestDatabase.Sql(@"
SELECT dba.fstat_make_year(2025), dba.fstat_make_year(2026);
DELETE FROM USERINFO WHERE USERID IN ('fsdoc1', 'fsdoc2');
INSERT INTO USERINFO (USERID, UNAME, DOCTOR, YOYANGNUM) VALUES ('fsdoc1', '김의사', 1, 'FS0001'), ('fsdoc2', '이의사', 1, 'FS0001');
DELETE FROM GROUPUSER WHERE USERID = 'fsdoc1';
INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('fsdoc1', 1, 1);
DELETE FROM PATIENT WHERE CNO IN ('FS1', 'FS2', 'FS3');
DELETE FROM PATIENT1 WHERE CNO IN ('FS1', 'FS2', 'FS3');
INSERT INTO PATIENT (CNO, PATIENT, GENDER, BIRTHDAY, PREGI, TEL, ADDRESS) VALUES
  ('FS1', '홍길동', 'M', '1990-05-01', '9005011234567', '010-1111-2222', '서울'),
  ('FS2', '김영희', 'F', '1988-02-01', '8802012234567', '010-3333-4444', '부산'),
  ('FS3', '박노인', 'M', '1940-01-01', '4001011234567', '010-5555-6666', '대구');
INSERT INTO PATIENT1 (CNO, TEL2) VALUES ('FS1', '01011112222'), ('FS2', '01033334444'), ('FS3', '01055556666');
DELETE FROM TSUNABO2026 WHERE WNO IN (SELECT WNO FROM JSO2026 WHERE CNO LIKE 'FS_');
DELETE FROM TSUNABO2025 WHERE WNO IN (SELECT WNO FROM JSO2025 WHERE CNO LIKE 'FS_');
DELETE FROM JSO2026 WHERE CNO LIKE 'FS_'; DELETE FROM JSO2025 WHERE CNO LIKE 'FS_';
DELETE FROM BMNOR2026 WHERE CNO LIKE 'FS_'; DELETE FROM BHNOR2026 WHERE CNO LIKE 'FS_'; DELETE FROM JBNOR2026 WHERE CNO LIKE 'FS_';
DELETE FROM DDOCDOCRECEIPT WHERE CNO LIKE 'FS_';
-- visits: C1 (35세) 초진 3/2 room R1 and 재진 3/9 room R2, C2 (38세) 재진 3/9 R1, C3 (86세) 재진 12/30/2025 R1
INSERT INTO JSO2026 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, AGE, UDEPT) VALUES
  (9101, 'FS1', '2026-03-02', '1', 'fsdoc1', 'R1', '035세10개월', 1),
  (9102, 'FS1', '2026-03-09', '2', 'fsdoc1', 'R2', '035세10개월', 1),
  (9103, 'FS2', '2026-03-09', '2', 'fsdoc2', 'R1', '038세01개월', 1);
INSERT INTO JSO2025 (WNO, CNO, JSDATE, CHOJAE, DOCTORUID, JINRYOSIL, AGE, UDEPT) VALUES
  (9109, 'FS3', '2025-12-30', '2', 'fsdoc1', 'R1', '085세11개월', 1);
INSERT INTO TSUNABO2026 (WNO, BONGY, CHUNGGU, BONNGY) VALUES (9101, 3000, 7000, 500), (9102, 2000, 5000, 0), (9103, 1000, 4000, 1500);
INSERT INTO TSUNABO2025 (WNO, BONGY, CHUNGGU, BONNGY) VALUES (9109, 1500, 3500, 0);
-- claims: two DRG inpatient statements (D01 x2) and one protected-inpatient D02, one outpatient; car insurance by insurer
INSERT INTO BMNOR2026 (CNO, PATIENT, JRMM, UDEPT, ADMOPD, ONO, DRGNO, JINRYOBI, BONIN, CHUNGGU, JRSDATE, ADMSDATE, ADMEDATE, GRADECGAEK) VALUES
  ('FS1', '홍길동', 3, 1, 0, 11, 'D01', 100000, 20000, 80000, '2026-03-02', '2026-03-02', '2026-03-05', 0),
  ('FS2', '김영희', 3, 1, 0, 12, 'D01', 50000, 10000, 40000, '2026-03-10', '2026-03-10', '2026-03-12', 1000),
  ('FS1', '홍길동', 3, 1, 1, 13, NULL, 20000, 6000, 14000, '2026-03-09', NULL, NULL, 0);
INSERT INTO BHNOR2026 (CNO, PATIENT, JRMM, UDEPT, ADMOPD, ONO, DRGNO, JINRYOBI, BONIN, CHUNGGU, JRSDATE, ADMSDATE, ADMEDATE) VALUES
  ('FS3', '박노인', 4, 3, 0, 14, 'D02', 70000, 0, 70000, '2026-04-01', '2026-04-01', '2026-04-03');
INSERT INTO JBNOR2026 (CNO, PATIENT, JRMM, UDEPT, ADMOPD, UCODE, SERIAL, TOTSERIAL, JINRYOBI, BONIN, CHUNGGU, JRSDATE) VALUES
  ('FS1', '홍길동', 3, 5, 1, 'A1', '1', '1', 30000, 0, 30000, '2026-03-02'),
  ('FS2', '김영희', 3, 5, 1, 'A1', '2', '2', 10000, 0, 10000, '2026-03-09'),
  ('FS3', '박노인', 3, 5, 1, 'B7', '3', '3', 5000, 0, 5000, '2026-03-09');
DELETE FROM SUGACODE WHERE CGCODE IN ('D01', 'D02');
INSERT INTO SUGACODE (CGCODE, KNAME) VALUES ('D01', '수정체수술'), ('D02', '편도수술');
-- mobile reception: March 2 done (M), March 2 cancelled (F), March 9 done (F)
INSERT INTO DDOCDOCRECEIPT (CNO, NAME, GENDER, JSDATE, STATUS, BIRTHDAY, JINRYOSIL, PHONE) VALUES
  ('FS1', '홍길동', 'M', '2026-03-02', 5, '1990-05-01', 'R1', '010'), ('FS2', '김영희', 'F', '2026-03-02', -2, '1988-02-01', 'R1', '010'),
  ('FS2', '김영희', 'F', '2026-03-09', 5, '1988-02-01', 'R1', '010');
");
    }

    /// <summary>A search as frmMain's 검색 fills it for the statistic, by <paramref name="userId"/> (whose clinic's doctors it counts).</summary>
    internal static YSRStatSearchCondi Condi(enSubject id, string start, string end, string userId = "fsdoc1")
    {
        // Only the statistic, user and period come from the arguments; other fields keep their
        // defaults until a test sets them.
        YSRStatSearchCondi c = new YSRStatSearchCondi();
        c.StatId = id;
        c.UserId = userId;
        c.StartDate = start;
        c.EndDate = end;
        // The preset found for the statistic supplies Duration and the column lists of the two
        // drill levels.
        Search_Condi preset = c.FindStatId(id);
        c.Duration = preset.Duration;
        c.SubCols1 = preset.SubCol1;
        c.SubCols2 = preset.SubCol2;
        return c;
    }

    internal static DataRow Row(DataTable t, string col, string key)
    {
        // Single throws on no match or several, so every key passed, 합계 included, must name
        // exactly one row.
        return t.Rows.Cast<DataRow>().Single(r => Convert.ToString(r[col]) == key);
    }

    // M: 연령대별환자현황 — visits per age band with 초진/재진, 남/여, 진료비, in the grid as bound.
    [Test]
    public void MainGrid_AgeBands_CountsTheSeededVisits()
    {
        YSRStatSearchCondi c = Condi(enSubject.AgeJsManual, "2026-03-01", "2026-03-31");
        c.AddVal1 = "전체";
        C1FlexGrid grid = new C1FlexGrid();

        DataTable t = StatQueryCom.MakeQuery(c, grid, "");

        // The 31~40 band holds FS1 (35) twice and FS2 (38) once: 1 초진, 2 재진, 2 남, 1 여, 3 in all.
        DataRow band = Row(t, "AGE", "31~40");
        Assert.AreEqual(new object[] { 1L, 2L, 2L, 1L, 3L }, new object[] {
            Convert.ToInt64(band["CHO"]), Convert.ToInt64(band["JAE"]), Convert.ToInt64(band["MALE"]), Convert.ToInt64(band["FEMALE"]), Convert.ToInt64(band["SUM"]) });
        // 22000 equals BONGY + CHUNGGU of the three visits: 10000 + 7000 + 5000.
        Assert.AreEqual(22000m, Convert.ToDecimal(band["TOTJINRYOBI"]));
        // FS3's visit lies in the previous year, outside the period, so the total is 3.
        Assert.AreEqual(3L, Convert.ToInt64(Row(t, "AGE", "합계")["SUM"]));
        // Grid row 0 is the header, so table row i is shown on grid row 1 + i.
        Assert.AreEqual(t.Rows.Count + 1, grid.Rows.Count, "header row plus one grid row per table row");
        Assert.AreEqual("31~40", grid[1 + t.Rows.IndexOf(band), grid.Cols["AGE"].Index]);
        Assert.IsTrue(grid.Cols["CHO"].Visible);
        Assert.IsFalse(grid.Cols["CNO"].Visible, "a sub-level column stays hidden in the main grid");
    }

    // S: the double-clicked band's key drills to the patients' visits of that band.
    [Test]
    public void SubGrid_AgeBandKey_ListsThatBandsVisits()
    {
        YSRStatSearchCondi c = Condi(enSubject.AgeJsManual, "2026-03-01", "2026-03-31");
        c.AddVal1 = "전체";
        // The main query runs first, as the form does before a double-click.
        StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        C1FlexGrid sub = new C1FlexGrid();

        // The drill key is the band's AGE text; FS1 appears once per visit.
        DataTable t = StatQueryCom.MakeQuerySub1(c, sub, "31~40", "");

        CollectionAssert.AreEquivalent(new[] { "FS1", "FS1", "FS2" }, t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CNO"])).ToArray());
        Assert.IsTrue(sub.Cols["PATIENT"].Visible);
    }

    // D: 모바일접수통계 — month → day → patients of that day.
    [Test]
    public void DetailGrid_MobileReception_MonthDayPatients()
    {
        YSRStatSearchCondi c = Condi(enSubject.PSMobileJSManual, "2026-03-01", "2026-03-31");

        DataTable m = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        // The sub level takes the month number as text, the detail level the month and one day.
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "3", "");
        DataTable d = StatQueryCom.MakeQuerySub2(c, new C1FlexGrid(), "3", "2026-03-02", "");

        DataRow march = m.Rows.Cast<DataRow>().First(r => Convert.ToString(r["REALMONTH"]) == "3");
        // All three receptions of March count, the cancelled one too.
        Assert.AreEqual(3, Convert.ToInt32(march["TOTJSCNT"]));
        // Only date rows are counted, skipping blank and 합계 rows: the two reception days.
        Assert.AreEqual(2, s.Rows.Cast<DataRow>().Count(r => Convert.ToString(r["JSDATE"]).Length > 0 && Convert.ToString(r["JSDATE"]) != "합계"));
        // Both patients of the first day are listed, including the cancelled reception.
        CollectionAssert.AreEquivalent(new[] { "FS1", "FS2" }, d.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CNO"])).Where(x => x != "합계" && x != "").ToArray());
    }

    // M + S of ChungguDRGManager: DRG 통계 by DRG number, then the statements of one DRG.
    [Test]
    public void DrgClaims_ByDrgNumberThenStatements()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgDrgManual, "2026-01-01", "2026-12-31");
        C1FlexGrid grid = new C1FlexGrid();

        DataTable m = StatQueryCom.MakeQuery(c, grid, "");
        DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "D01", "");

        DataRow d01 = Row(m, "DRGNO", "D01");
        // D01's two statements give 100000 + 50000, 본인 20000 + 10000 and 청구 80000 + 40000; the
        // count is compared as int and the amounts as double.
        Assert.AreEqual(new object[] { "수정체수술", 2, 150000.0, 30000.0, 120000.0 },
            new object[] { d01["DRGNAME"], d01["DRGCNT"], d01["TOTPRICE"], d01["TOTBONIN"], d01["TOTCHUNGGU"] });
        // The total is D01's two statements plus the D02 statement from BHNOR2026.
        Assert.AreEqual(3, Row(m, "DRGNO", "합계")["DRGCNT"], "the outpatient statement without a DRG is not counted");
        CollectionAssert.AreEquivalent(new[] { "FS1", "FS2" }, s.Rows.Cast<DataRow>().Select(r => (string)r["CNO"]).ToArray());
        // IWDATE comes from the statement's admission start date, as text.
        Assert.AreEqual("2026-03-02", Row(s, "CNO", "FS1")["IWDATE"]);
        Assert.IsFalse(grid.Cols["CNO"].Visible);
    }

    // Graph: 연령대별 → StatGraphCom draws 초진/재진/남/여/남+여 per age band.
    [Test]
    public void Graph_AgeBands_ChartHoldsTheTablesSeries()
    {
        YSRStatSearchCondi c = Condi(enSubject.AgeJsManual, "2026-03-01", "2026-03-31");
        c.AddVal1 = "전체";
        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        SoftwareFX.ChartFX.Chart chart = new SoftwareFX.ChartFX.Chart();

        StatGraphCom.MakeGraph(c, t, chart, enViewLarge.sel_Table);

        int band = t.Rows.IndexOf(Row(t, "AGE", "31~40"));
        Assert.AreEqual("31~40", chart.AxisX.Label[band]);
        // Series 0 to 4 hold 초진, 재진, 남, 여 and 남+여 of the band: 1, 2, 2, 1, 3.
        Assert.AreEqual(new double[] { 1, 2, 2, 1, 3 }, Enumerable.Range(0, 5).Select(s => chart.Value[s, band]).ToArray());
        Assert.AreEqual("초진", chart.Series[0].Legend);
    }

    // OutLayer: MakeOutLayer asks, then frmProgress writes the table as a file; a second export asks to overwrite.
    [Test]
    public void OutLayer_WritesTheResultFile()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgDrgManual, "2026-01-01", "2026-12-31");
        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        // frmProgress is built only to learn the path the export writes; an old file is deleted so
        // the first export does not ask to overwrite.
        string file = new frmProgress(t, c).FileName;
        if (File.Exists(file)) File.Delete(file);

        // Yes answers each question, so both exports go ahead and the second one overwrites.
        int asked = AnswerDialogs(DialogResult.Yes, () => StatQueryCom.MakeOutLayer(t, c));
        int askedAgain = AnswerDialogs(DialogResult.Yes, () => StatQueryCom.MakeOutLayer(t, c));

        string[] lines = File.ReadAllLines(file);
        // One header line plus one line per table row.
        Assert.AreEqual(t.Rows.Count + 1, lines.Length);
        StringAssert.StartsWith("DRG번호,DRG명,건수", lines[0]);
        StringAssert.StartsWith("D01,수정체수술,2,150000", lines[1]);
        Assert.AreEqual(2, asked, "export question and done message");
        Assert.AreEqual(3, askedAgain, "overwrite question added when the file exists");
        File.Delete(file);
    }

    // Rule: a period across a year end reads both years' tables (JSO2025 and JSO2026).
    [Test]
    public void Rule_PeriodAcrossYearsReadsEachYearsTable()
    {
        YSRStatSearchCondi c = Condi(enSubject.AgeJsManual, "2025-12-01", "2026-03-31");
        c.AddVal1 = "전체";

        DataTable t = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // Three visits of 2026 plus FS3's visit in the last days of 2025, which lands in 71이상.
        Assert.AreEqual(4L, Convert.ToInt64(Row(t, "AGE", "합계")["SUM"]));
        Assert.AreEqual(1L, Convert.ToInt64(Row(t, "AGE", "71이상")["SUM"]));
    }

    // Rule: the clinic filter names of this file (PersonAgeJs: JinRyoSil, Doctor) reach the 진료실/담당의 SQL.
    [Test]
    public void Rule_ClinicFilterByRoomAndDoctor()
    {
        YSRStatSearchCondi c = Condi(enSubject.AgeJsManual, "2026-03-01", "2026-03-31");
        c.AddVal1 = "전체";
        // Room R1 holds visits 9101 and 9103, giving 2; doctor fsdoc2 has only visit 9103, giving
        // 1.
        c.Cli = enCli.진료실별; c.SubValue = "R1";
        long room = Convert.ToInt64(Row(StatQueryCom.MakeQuery(c, new C1FlexGrid(), ""), "AGE", "합계")["SUM"]);
        c.Cli = enCli.담당의별; c.SubValue = "fsdoc2";
        long doctor = Convert.ToInt64(Row(StatQueryCom.MakeQuery(c, new C1FlexGrid(), ""), "AGE", "합계")["SUM"]);

        Assert.AreEqual(new[] { 2L, 1L }, new[] { room, doctor });
    }

    // Rule: 외래/입원 in the weekly claims (ADMOPD 1 = 외래, 0 = 입원) and the week split (Monday to Sunday).
    [Test]
    public void Rule_WeeklyClaims_OutInFilterAndWeeks()
    {
        YSRStatSearchCondi c = Condi(enSubject.CgEachWeekManual, "2026-03-01", "2026-03-15");
        c.OutIn = enOutIn.All;
        DataTable all = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");
        c.OutIn = enOutIn.In;
        DataTable inpatient = StatQueryCom.MakeQuery(c, new C1FlexGrid(), "");

        // Weeks run Monday to Sunday and are labelled by their first and last day.
        CollectionAssert.AreEqual(new[] { "2026-03-02 ~ 2026-03-08", "2026-03-09 ~ 2026-03-15", "합계" },
            all.Rows.Cast<DataRow>().Select(r => (string)r["WEEK"]).ToArray());
        // The first week holds FS1's inpatient statement and one car-insurance claim; the second
        // holds the other inpatient statement, the outpatient one and two car-insurance claims;
        // the BHNOR2026 claim lies in April.
        Assert.AreEqual(new[] { 2, 4, 6 }, all.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["GUNSU"])).ToArray(), "claims of every claim table");
        // Only the two ADMOPD 0 statements are 입원: 100000 + 50000; every car-insurance row is
        // ADMOPD 1.
        Assert.AreEqual(150000.0, Convert.ToDouble(Row(inpatient, "WEEK", "합계")["JINRYOBI"]));
    }

    // Rule: a column whose STATAUTH right is 0 for the user's group stays hidden; the car-insurance drill key.
    [Test]
    public void Rule_ColumnRightHidesColumn_AndInsurerKey()
    {
        // STATAUTH rows are shared data, so the finally block restores the right even if an assert
        // fails.
        TestDatabase.Sql("UPDATE STATAUTH SET AUTH = 0 WHERE GROUPID = 1 AND COLID IN (SELECT COLID FROM STATCOLS WHERE STATID = 58 AND COL = 'SUMBONIN')");
        try
        {
            YSRStatSearchCondi c = Condi(enSubject.CgJbManual, "2026-03-01", "2026-03-31");
            C1FlexGrid grid = new C1FlexGrid();
            DataTable m = StatQueryCom.MakeQuery(c, grid, "");
            DataTable s = StatQueryCom.MakeQuerySub1(c, new C1FlexGrid(), "A1", "");

            Assert.IsFalse(grid.Cols["SUMBONIN"].Visible);
            Assert.IsTrue(grid.Cols["SUMCHUNGGU"].Visible);
            // Insurer A1 has two claims: 30000 + 10000.
            Assert.AreEqual(40000.0, Row(m, "UCODE", "A1")["SUMJINRYOBI"]);
            // The drill key is the insurer code, which lists the two A1 claims' patients.
            CollectionAssert.AreEquivalent(new[] { "FS1", "FS2" }, s.Rows.Cast<DataRow>().Select(r => (string)r["CNO"]).ToArray());
        }
        finally
        {
            TestDatabase.Sql("UPDATE STATAUTH SET AUTH = 1 WHERE GROUPID = 1 AND COLID IN (SELECT COLID FROM STATCOLS WHERE STATID = 58 AND COL = 'SUMBONIN')");
        }
    }

    /// <summary>Runs <paramref name="action"/>, answering every modal dialog it opens; returns how many opened.</summary>
    private static int AnswerDialogs(DialogResult answer, Action action)
    {
        int count = 0;
        // A Windows Forms Timer ticks through this thread's message loop, which keeps running
        // while a modal dialog is shown, so the tick can answer it.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // ToList copies the open forms first because setting DialogResult closes the modal
            // form and changes Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.Modal) { count++; f.DialogResult = answer; }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return count;
    }
}

/// <summary>
/// The statistic families' fixtures (run in the Korean culture, as FStat is started): a statistic that fails shows
/// its error in a message box (StatQueryCom), which is closed here and fails the test instead of waiting.
/// </summary>
public abstract class StatFamilyTests
{
    /// <summary>
    /// Created in every SetUp and disposed in TearDown, so each test gets its own closer.
    /// </summary>
    private Timer m_Closer;
    /// <summary>
    /// Text of each closed box; a test expecting an error must clear it before teardown asserts it
    /// is empty.
    /// </summary>
    protected readonly System.Collections.Generic.List<string> m_Shown = new System.Collections.Generic.List<string>();

    [SetUp]
    public void CloseMessageBoxes()
    {
        m_Shown.Clear();
        m_Closer = new Timer { Interval = 50 };
        m_Closer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                // msgbox_text is read when the modal form's type has such a private field;
                // otherwise the form's title is recorded.
                System.Reflection.FieldInfo text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                m_Shown.Add(text != null ? Convert.ToString(text.GetValue(f)) : f.Text);
                // Setting DialogResult closes the modal form so the statistic call returns instead
                // of waiting.
                f.DialogResult = DialogResult.OK;
            }
        };
        m_Closer.Start();
    }

    [TearDown]
    public void NoMessageBoxShown()
    {
        // Disposing stops the timer before the check, so no box closed afterwards is added to the
        // list.
        m_Closer.Dispose();
        Assert.IsEmpty(m_Shown, "error message boxes shown");
    }
}
