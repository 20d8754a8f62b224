/*
 * Drives the report jobs end to end against a test database. Each test builds a ubCRpt or an
 * ActiveReports report over rows from Harness and starts it through Harness.Run. It then reacts in
 * a callback to the forms the job opens, clicking buttons and reading back labels, viewer state,
 * saved files or logged rows. The one-time setup seeds rows for user RPTUSER in group 9701 and
 * clears the masking and publication options, so each test starts with both off and turns one on
 * only inside try/finally. The scratch folder and the HttpListener field are shared by all tests.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NPOI.HSSF.UserModel;
using NUnit.Framework;
using ARViewer = DataDynamics.ActiveReports.Viewer.Viewer;

namespace YSRPrint.Tests
{
    /// <summary>The report jobs as 006 runs them: preview, print, Excel, management reports, publication number, column rights.</summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class JobTests
    {
        /// <summary>
        /// Title and report key passed to every PsTwDateManual job; the Excel test expects it back
        /// as ACCESS_WND in the download log.
        /// </summary>
        const string TwDate = "통계-퇴원환자현황";
        static readonly string Ini = CiniMgr.MapPath(@"C:\Windows\FStat_C.INI");
        /// <summary>
        /// Scratch folder for exported files and printed page images, created once in Data and
        /// never emptied, so tests delete their own targets before running.
        /// </summary>
        string dir;
        /// <summary>
        /// Null until the publication test first calls StartStandIn; closed once in StopStandIn.
        /// </summary>
        HttpListener host;

        [OneTimeSetUp]
        public void Data()
        {
            // Numeric id of the statistic, used as STATID so the seeded columns belong to the
            // PsTwDateManual report.
            int stat = UBString.ConvEnumToInt(enSubject.PsTwDateManual);
            // Each DELETE before its INSERT lets the seeding run again on a database left from an
            // earlier run. Columns 9701 (PREGI) and 9702 (CNO) are the ones the column-rights test
            // denies and grants, and RPTUSER's YOYANGNUM and the RPT1 code are read back by the
            // publication test.
            TestDatabase.Sql(
                "DELETE FROM GROUPUSER WHERE USERID = 'RPTUSER'; INSERT INTO GROUPUSER (USERID, GROUPID, ISUSE) VALUES ('RPTUSER', 9701, 1);" +
                "DELETE FROM STATAUTH WHERE GROUPID = 9701; DELETE FROM STATCOLS WHERE COLID >= 9701;" +
                $"INSERT INTO STATCOLS (COLID, STATID, GRIDORDER, COLNAME, COL) VALUES (9701, {stat}, 1, '주민등록번호', 'PREGI'), (9702, {stat}, 1, '차트번호', 'CNO');" +
                "DELETE FROM USERINFO WHERE USERID = 'RPTUSER'; INSERT INTO USERINFO (USERID, YOYANGNUM) VALUES ('RPTUSER', '41313500');" +
                "DELETE FROM SUGACODE WHERE UCODE LIKE 'RPT%'; INSERT INTO SUGACODE (UCODE, CGCODE) VALUES ('RPT1', '641900010');" +
                "DELETE FROM FOPTION WHERE SETUPSECT IN ('USE FSTAT REGI MASKING', 'USE FSTAT FORGERY PREVENTION');");
            dir = Path.Combine(Path.GetTempPath(), "ysrprint-tests");
            Directory.CreateDirectory(dir);
        }

        [OneTimeTearDown]
        public void StopStandIn()
        {
            // The listener exists only if the publication test ran, so other runs skip the close.
            if (host != null) host.Close();
        }

        /// <summary>
        /// Builds the usual job: a holder of the given rows for PsTwDateManual, main view size, the
        /// test user, and the IP and program name the download-reason log records. Every call here
        /// keeps the preview default of true.
        /// </summary>
        static ubCRpt TwDateReport(DataTable rows, bool preview = true)
        {
            return new ubCRpt(Harness.Holder(typeof(clsPSTwDate), rows, enSubject.PsTwDateManual), TwDate, string.Empty, preview,
                enSubject.PsTwDateManual, enViewLarge.Main, Harness.User, "127.0.0.1", "FStat.exe");
        }

        /// <summary>
        /// Searches the whole control tree; Single throws if the name is missing or found twice, so
        /// the test fails instead of acting on the wrong control.
        /// </summary>
        static T Child<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true).Single(); }

        /// <summary>
        /// Expected cell texts are built as R, row, C and this index, the pattern the assertions
        /// look for in the rendered output.
        /// </summary>
        static int Column(DataTable t, string name) { return t.Columns.IndexOf(name); }

        [Test]
        public void PreviewPagesZoomsAndKeepsTheWindowState()
        {
            // 80 rows so the preview spans several pages; the total label is expected to show
            // between 3 and 9.
            DataTable rows = Harness.Rows(80);
            // Values are captured inside the form callback and asserted only after Harness.Run
            // returns.
            string total = null, afterNext = null, typed = null, zoomed = null;
            float fitWidth = 0; bool multi = false; int cols = 0;
            Harness.Run(() => TwDateReport(rows).Excute(), f =>
            {
                fPrinter p = (fPrinter)f;
                ARViewer v = Harness.Viewer(p);
                total = Child<Label>(p, "lb_total").Text;
                // Moving on from page 1, so the page box should then read 2쪽.
                Child<Button>(p, "bt_after").PerformClick();
                afterNext = Child<TextBox>(p, "tb_page").Text;
                TextBox page = Child<TextBox>(p, "tb_page");
                page.Text = "3";
                // OnKeyPress is protected, so reflection raises the Enter key press that makes the
                // form act on the typed page number; the viewer should then stand on page 3.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { new KeyPressEventArgs('\r') });
                typed = page.Text + "/" + v.ReportViewer.CurrentPage;
                ComboBox size = Child<ComboBox>(p, "cb_ViewSize");
                // Fit-to-width lets the viewer pick the zoom; it is kept to check how the zoom-in
                // button then rounds it.
                size.SelectedIndex = size.Items.IndexOf("폭맞춤");
                fitWidth = v.ReportViewer.Zoom;
                Child<Button>(p, "bt_Large").PerformClick();
                zoomed = size.Text;
                ComboBox div = Child<ComboBox>(p, "cb_ViewDiv");
                // The 2X3 layout should switch the viewer to multiple-page mode with three
                // columns.
                div.SelectedIndex = div.Items.IndexOf("2X3");
                multi = v.ReportViewer.MultiplePageMode; cols = v.ReportViewer.MultiplePageCols;
                // Leaves the form un-maximised before closing, so the saved IsMax flag is FALSE
                // and the reopened preview must come back Normal.
                p.WindowState = FormWindowState.Normal;
                p.bt_Close.PerformClick();
            });
            Assert.That(total, Does.Match("^총 [3-9]쪽중 $"));
            Assert.AreEqual("2쪽", afterNext);
            Assert.AreEqual("3쪽/3", typed);
            Assert.That(fitWidth, Is.GreaterThan(0f));
            // Zoom-in adds 0.05 to the fit-width factor and shows a whole percent: a fit of 0.87
            // gives 0.92 × 100, shown as "92 %".
            Assert.AreEqual(Convert.ToInt32((fitWidth + 0.05f) * 100f) + " %", zoomed);
            Assert.IsTrue(multi); Assert.AreEqual(3, cols);

            // The state saved on closing (upper case, as it is read) is read back by the next preview.
            Assert.AreEqual("FALSE", IniValue("PrintWindowState", "IsMax"));
            // Starts at Minimized, so the assertion fails unless the reopened form reported
            // Normal.
            FormWindowState reopened = FormWindowState.Minimized;
            Harness.Run(() => TwDateReport(rows).Excute(), f => { reopened = f.WindowState; ((fPrinter)f).bt_Close.PerformClick(); });
            Assert.AreEqual(FormWindowState.Normal, reopened);
        }

        /// <summary>
        /// Reads the INI through the Win32 profile API into a 16-character buffer, enough for TRUE
        /// or FALSE; a missing key gives the empty default.
        /// </summary>
        static string IniValue(string section, string key)
        {
            StringBuilder sb = new StringBuilder(16);
            CiniMgr.GetPrivateProfileString(section, key, "", sb, 16, @"C:\Windows\FStat_C.INI");
            return sb.ToString();
        }

        [Test]
        public void PrintSendsEveryPageToThePrinter()
        {
            DataTable rows = Harness.Rows(80);
            string target = Path.Combine(dir, "print.ps");
            // Page images from earlier runs are removed so the count below covers this run only.
            foreach (string old in Directory.GetFiles(dir, "print_*.png")) File.Delete(old);
            int pages = 0;
            Harness.Run(() => TwDateReport(rows).Excute(), f =>
            {
                // Three forms can appear: the preview, whose page count is kept before printing; a
                // dialog titled Print, sent to file output; and a save dialog that gets the
                // print.ps target.
                if (f is fPrinter p) { pages = Harness.Viewer(p).Document.Pages.Count; Child<Button>(p, "bt_print").PerformClick(); p.bt_Close.PerformClick(); }
                else if (f.Text == "Print") Harness.PrintToFile(f);
                else Harness.SaveAs(f, target);
            });
            Assert.That(pages, Is.GreaterThan(1));
            // One print_*.png per printed page is expected, so the file count must equal the
            // preview's page count.
            Assert.AreEqual(pages, Directory.GetFiles(dir, "print_*.png").Length);
        }

        [Test]
        public void PreviewOfAReportGivenReadyShowsThatReport()
        {
            DataTable rows = Harness.Rows(3);
            // The report is built beforehand and passed to the short ubCRpt constructor, which
            // takes no subject, user or IP.
            DataDynamics.ActiveReports.ActiveReport ready = new R_PSTwDate(Harness.Holder(typeof(clsPSTwDate), rows, enSubject.PsTwDateManual), TwDate).use_ar;
            string text = null;
            Harness.Run(() => new ubCRpt(ready, TwDate, string.Empty, true).Excute(), f => { text = string.Join("|", Harness.Texts(Harness.Viewer((fPrinter)f).Document)); ((fPrinter)f).bt_Close.PerformClick(); });
            // Row 0's chart-number cell shows the ready report's own data is what the preview
            // renders.
            StringAssert.Contains("R0C" + Column(rows, "CNO"), text);
        }

        [Test]
        public void ExcelExportAsksTheDownloadReasonAndHoldsTheRows()
        {
            DataTable rows = Harness.Rows(5);
            string file = Path.Combine(dir, "twdate.xls");
            File.Delete(file);
            // Clears this user's earlier log rows so the single-value query below reads only this
            // export.
            TestDatabase.Sql("DELETE FROM PILOG_DOWNLOADREASON WHERE USERID = 'RPTUSER';");
            bool asked = false;
            Harness.Run(() => TwDateReport(rows).ExecuteExcel(), f =>
            {
                // The reason dialog opens because the seeded columns include PREGI and masking is
                // off; the save dialog follows it.
                if (f is frmPrivacyMemo m)
                {
                    asked = true;
                    Child<TextBox>(m, "tBPrivacyMemo").Text = "건강보험 청구 점검";
                    Child<Button>(m, "btnOK").PerformClick();
                }
                else Harness.SaveAs(f, file);
            });
            Assert.IsTrue(asked);
            // The log row joins the typed reason with the program name, report key and IP that
            // TwDateReport passed in.
            Assert.AreEqual("건강보험 청구 점검|FStat.exe|" + TwDate + "|127.0.0.1",
                TestDatabase.Sql("SELECT REASON || '|' || PROGNAME || '|' || ACCESS_WND || '|' || PCIP FROM PILOG_DOWNLOADREASON WHERE USERID = 'RPTUSER'"));
            string sheet = Harness.SheetText(file);
            foreach (int r in Enumerable.Range(0, 5))
                StringAssert.Contains("R" + r + "C" + Column(rows, "CNO"), sheet);
            StringAssert.Contains("차트번호", sheet);
        }

        [Test]
        public void ExcelExportRules()
        {
            DataTable rows = Harness.Rows(2);
            TestDatabase.Sql("DELETE FROM PILOG_DOWNLOADREASON WHERE USERID = 'RPTUSER';");
            // Cancelling the reason exports and logs nothing.
            string file = Path.Combine(dir, "cancelled.xls");
            File.Delete(file);
            Harness.Run(() => TwDateReport(rows).ExecuteExcel(), f =>
            {
                Assert.IsInstanceOf<frmPrivacyMemo>(f);
                // With the reason box still empty, OK is disabled.
                Assert.IsFalse(Child<Button>(f, "btnOK").Enabled, "OK needs a reason");
                Child<Button>(f, "btnCancel").PerformClick();
            });
            Assert.IsFalse(File.Exists(file));
            // COUNT comes back as text, so zero is compared as "0".
            Assert.AreEqual("0", TestDatabase.Sql("SELECT COUNT(*) FROM PILOG_DOWNLOADREASON WHERE USERID = 'RPTUSER'"));

            // With resident numbers masked no reason is asked.
            file = Path.Combine(dir, "masked.xls");
            File.Delete(file);
            // Turns masking on; the finally block removes it so later tests see it off even if the
            // export fails.
            TestDatabase.Sql("INSERT INTO FOPTION (SETUPSECT, SETUPVALUE) VALUES ('USE FSTAT REGI MASKING', '1');");
            try
            {
                Harness.Run(() => TwDateReport(rows).ExecuteExcel(), f => { Assert.IsNotInstanceOf<frmPrivacyMemo>(f); Harness.SaveAs(f, file); });
            }
            finally { TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'USE FSTAT REGI MASKING';"); }
            // The masked export still writes the file, only without asking for a reason.
            Assert.IsTrue(File.Exists(file));

            // A statistic without resident-number columns exports at once.
            file = Path.Combine(dir, "period.xls");
            File.Delete(file);
            Harness.Run(() => new ubCRpt(Harness.Holder(typeof(clsPSNewPuHeCen), rows, enSubject.PsNewPuHeCenManual), "통계-보건소통계", string.Empty, true,
                enSubject.PsNewPuHeCenManual, enViewLarge.Main, Harness.User, "127.0.0.1", "FStat.exe").ExecuteExcel(),
                f => { Assert.IsNotInstanceOf<frmPrivacyMemo>(f); Harness.SaveAs(f, file); });
            Assert.IsTrue(File.Exists(file));
        }

        [Test]
        public void HiddenColumnsByTheUsersColumnRights()
        {
            DataTable rows = Harness.Rows(3);
            // For group 9701, which RPTUSER belongs to, AUTH 0 denies column 9701 (PREGI) and AUTH
            // 1 allows 9702 (CNO); the rows are deleted again in finally.
            TestDatabase.Sql("DELETE FROM STATAUTH WHERE GROUPID = 9701;" +
                $"INSERT INTO STATAUTH (GROUPID, STATID, COLID, AUTH) VALUES (9701, {UBString.ConvEnumToInt(enSubject.PsTwDateManual)}, 9701, 0), (9701, {UBString.ConvEnumToInt(enSubject.PsTwDateManual)}, 9702, 1);");
            string text = null;
            try
            {
                Harness.Run(() => TwDateReport(rows).Excute(), f => { text = string.Join("|", Harness.Texts(Harness.Viewer((fPrinter)f).Document)); ((fPrinter)f).bt_Close.PerformClick(); });
            }
            finally { TestDatabase.Sql("DELETE FROM STATAUTH WHERE GROUPID = 9701;"); }
            // Appending | to both sides anchors the match at a cell boundary, so R0C1 cannot match
            // inside R0C10.
            StringAssert.Contains("R0C" + Column(rows, "CNO") + "|", text + "|");
            StringAssert.DoesNotContain("R0C" + Column(rows, "PREGI") + "|", text + "|");
            // The denied column's header label must be gone as well as its cells.
            StringAssert.DoesNotContain("주민등록번호", text);
            StringAssert.Contains("차트번호", text);
        }

        [Test]
        public void ManagementReportShowsInTheHostsViewer()
        {
            using (ARViewer viewer = new ARViewer())
            {
                // A one-day management report covering today only.
                YSRStatSearchCondi condi = Harness.Condi(enSubject.MnDayManual);
                condi.StartDate = condi.EndDate = DateTime.Today.ToString("yyyy-MM-dd");
                // Prepares the current year through dba.fstat_make_year before the report runs for
                // today.
                TestDatabase.Sql($"SELECT dba.fstat_make_year({DateTime.Today.Year});");
                string message = null;
                // Any form opened during MakeRep is taken as a message: its controls' texts are
                // gathered and it is closed, so the null check below fails showing that text.
                Harness.Run(() => StatQueryCom.MakeRep(condi, viewer), f => { message = string.Join(" ", Harness.Find<Control>(f).Select(c => c.Text)); f.Close(); });
                Assert.IsNull(message);
                // MakeRep fills the host's viewer instead of opening a preview, and today's report
                // fits on one page.
                Assert.IsNotNull(viewer.Document);
                Assert.AreEqual(1, viewer.Document.Pages.Count);
                StringAssert.Contains("일일경영보고서", string.Join("|", Harness.Texts(viewer.Document)));
            }
        }

        [Test]
        public void PublicationNumberIsRequestedWhenTheOptionIsOn()
        {
            StartStandIn();
            DataTable rows = Harness.Rows(3);
            // Row 1 gets the code pair seeded in SUGACODE, RPT1 mapped to 641900010, which pubMId
            // must carry afterwards.
            rows.Rows[1]["TRCODE"] = "RPT1";
            rows.Rows[1]["CGCODE"] = "641900010";
            object holder = Harness.Holder(typeof(clsJRMNameSubNoBarcode), rows, enSubject.JrMnameManual);
            const string key = "통계-제약사별통계-제약사별(약품별)";

            // With the option off, running the report sends no request and the result code stays
            // empty.
            rep_FStatReps_JRMNameSubNoBarcode off = (rep_FStatReps_JRMNameSubNoBarcode)new R_JRMNameSubNoBarcode(holder, key).use_ar;
            off.Run(true);
            Assert.AreEqual(string.Empty, off.requestResultCode, "no request while the option is off");

            // Turning the option on makes the next report request a number from the service
            // StartStandIn hosts.
            TestDatabase.Sql("INSERT INTO FOPTION (SETUPSECT, SETUPVALUE) VALUES ('USE FSTAT FORGERY PREVENTION', '1');");
            try
            {
                rep_FStatReps_JRMNameSubNoBarcode on = (rep_FStatReps_JRMNameSubNoBarcode)new R_JRMNameSubNoBarcode(holder, key).use_ar;
                on.Run(true);
                // If the code differs, requestResultMessage is shown as the failure text.
                Assert.AreEqual("111", on.requestResultCode, on.requestResultMessage);
                Assert.AreEqual("641900010", on.pubMId);
                // plainHosnum must equal the YOYANGNUM seeded for RPTUSER in Data.
                Assert.AreEqual("41313500", on.plainHosnum);
                // Without the watermark library (Windows only) the number is not printed.
                Assert.IsFalse(on.lblPublicationNum.Visible);
            }
            finally { TestDatabase.Sql("DELETE FROM FOPTION WHERE SETUPSECT = 'USE FSTAT FORGERY PREVENTION';"); }
        }

        /// <summary>The publication-number stand-in, in this process (unless the stand-in server already runs).</summary>
        void StartStandIn()
        {
            // Reuses an existing listener across calls; the one Host returns is kept so teardown
            // can close it.
            if (host == null) host = StandInServer.Program.Host(new StandInServer.FStatPublicationService());
        }
    }
}
