// The prescription/chart lookup panel (1005) and legacy (DIDOS) documents in the patient's history (1021),
// run from the main window as the toolbar and the mouse reach them.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

/// <summary>
/// Checks two side panels of the main window, each with rows seeded in the database for the test
/// and removed in a finally block. The chart lookup adds a visit with two orders to the current
/// year's tables. It opens the chart slider on its prescription tab and double-clicks the drug row,
/// and the drug name should land in the field holding the caret. The history test adds a legacy
/// table and a matching TEMPLATE row, then double-clicks that row in the patient history. That
/// should make the row's data the working document and fill the form from the table's columns.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class ChartAndLegacyTests : FFormTestBase
{
    /// <summary>
    /// The visit tables carry the year in their names (JSO2024-style), so every statement below
    /// targets the current year's set.
    /// </summary>
    static readonly int Year = DateTime.Today.Year;

    /// <summary>The slider panel the last toolbar command opened, slid in by its timer's ticks and painted twice.</summary>
    static void ShowSlider(Main main)
    {
        Timer animate = Field<Timer>(main, "animateTimer");
        // Ticks the timer by hand every 20 ms until the work view stops animating, giving up after
        // 100 rounds (about two seconds), so a stuck animation cannot hang the test.
        for (int i = 0; i < 100 && Field<FormWorkView>(main, "workView").IsAnimating; i++)
        {
            System.Threading.Thread.Sleep(20);
            Call(animate, "OnTick", EventArgs.Empty);
        }
        main.Refresh();
        main.Refresh();
    }

    /// <summary>A double-click on the row of the list that over() finds under the mouse (RowAt).</summary>
    static void DoubleClick(Main main, UBControl list, Func<bool> over)
    {
        // RowAt gets the predicate so it can find the point where the wanted row is under the
        // mouse; that point becomes the double-click's coordinates.
        System.Drawing.PointF p = RowAt(main, list, over);
        Call(main, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, (int)p.X, (int)p.Y, 0));
    }

    [Test]
    public void ChartLookup_VisitsPrescriptionsAreListedAndTheDoubleClickedOneGoesIntoTheField()
    {
        string delete = $@"DELETE FROM JSO{Year} WHERE WNO = 9301; DELETE FROM TRO{Year} WHERE WNO = 9301; DELETE FROM TRETCO{Year} WHERE WNO = 9301;
DELETE FROM SUTAKCODEO{Year} WHERE WNO = 9301; DELETE FROM TRVIEWIDXO{Year} WHERE WNO = 9301;";
        TestDatabase.Sql($@"
SELECT quavalia_year_tables({Year});   -- the year's tables as QuaVaLia has them too (TRETCO with a CGCODE of its own)
{delete}
INSERT INTO JSO{Year} (WNO, CNO, JSDATE, JINTIME, CHOJAE, DOCTORUID, PHENOM) VALUES (9301, '100', current_date, '11:00', '2', 'doc1', '허리 통증');
INSERT INTO TRO{Year} (WNO, ONO, TRCODE, CGCODE, KNAME, ITEM, TRDAY, TRDOSE, FACECODE) VALUES
 (9301, 1, 'CLX', '643900710', '쎄레브렉스캡슐200mg', '0401', 5, 1, 'CLX200'), (9301, 2, 'CBC', 'B1010', '일반혈액검사', '1001', 1, 1, 'CBC');
INSERT INTO TRETCO{Year} (WNO, ONO) VALUES (9301, 1), (9301, 2);
INSERT INTO SUTAKCODEO{Year} (WNO, ONO) VALUES (9301, 1), (9301, 2);
INSERT INTO TRVIEWIDXO{Year} (WNO, ONO, VIEWIDX) VALUES (9301, 1, 1), (9301, 2, 2);");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
            Call(main.Editor, "SetCurrent", main.Editor.GetFieldIndexWithID(100, 0));   // the caret in 소견

            main.Command((int)FClient.ToolBar.chart);
            ShowSlider(main);
            UBControl chart = Slider<UBControl>(main, "chart");
            Field<UBCtrlTab>(chart, "tab").SelectedIndex = 3;                            // 처방
            // Command 10 runs with the prescription tab selected, and the refresh that follows
            // lets the report lay out its records before they are read.
            chart.Command(10, 0, Field<UBCursor>(main, "cursor"));
            main.Refresh();

            UBCtrlReport report = Field<UBCtrlReport>(chart, "report");
            FormChartReportItem visit = report.Records.Cast<FormChartReportItem>().Single(r => r.Data.wno == "9301");
            // Two orders were inserted (the drug and a blood test), but only the drug's name is
            // expected among the visit's treatment items.
            Assert.That(visit.chartItems.OfType<FormChartItemTreatment>().Select(i => i.Treatment.kname), Is.EqualTo(new[] { "쎄레브렉스캡슐200mg" }));
            FormChartItemTreatment drug = visit.chartItems.OfType<FormChartItemTreatment>().Single();
            // The predicate holds once the report's selected item is the drug, so the double-click
            // lands on that row and not on the visit header.
            DoubleClick(main, report, () => visit.SelectItem == drug);

            // Contains rather than equality, since the name is added to whatever the field already
            // holds.
            StringAssert.Contains("쎄레브렉스캡슐200mg", FieldValue(main, 100));
        }
        finally
        {
            TestDatabase.Sql(delete);
        }
    }

    // The postal number and diagnosis code columns stay out of the name and diagnosis fields.
    [Test]
    public void LegacyDocument_IsListedInThePatientsHistoryAndOpensFromThere()
    {
        // Single quotes are doubled so the file's text can sit inside the quoted SQL literal
        // written into TEMPLATE.DID below.
        string did = File.ReadAllText(Path.Combine(TestDatabase.RepoRoot, "stubs", "StandInServer", "FormLibrary", "diagnosis.ubdoc")).Replace("'", "''");
        // The table is dropped and recreated so its columns are exactly the ones listed, whatever
        // an earlier run left behind.
        TestDatabase.Sql(@"
DROP TABLE IF EXISTS JDSCLOLD;
CREATE TABLE JDSCLOLD (JDSID varchar(20), BRKDATE timestamp, CHARTNO1 varchar(20), PATIENT1 varchar(50), PATIENTPOSTNUM1 varchar(10),
  DIAG1 text, DIAGCODE1 varchar(10));
INSERT INTO JDSCLOLD VALUES ('3', '2018-05-04 10:20', '100', '홍길동', '03000', '요추 염좌', 'S33.5');
DELETE FROM TEMPLATE WHERE FILENAME = 'CLOLD';
INSERT INTO TEMPLATE (NAME, FILENAME, DID) VALUES ('옛진단서', 'CLOLD', '" + did + "');");
        try
        {
            Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");

            main.Command((int)FClient.ToolBar.patientHistory);
            ShowSlider(main);
            UBCtrlReport report = Field<UBCtrlReport>(Slider<UBControl>(main, "patientHistory"), "report");
            // SingleOrDefault gives null when the legacy row is missing, so the "listed" assertion
            // reports the failure instead of an exception.
            FormPatientHistoryReportItem row = report.Records.Cast<FormPatientHistoryReportItem>().SingleOrDefault(r => (r.Data as UBDocOldRecordData)?.tableName == "JDSCLOLD");
            Assert.That(row, Is.Not.Null, "listed");
            // The title comes from the TEMPLATE row's NAME and the date from BRKDATE, for example
            // '2018-05-04 10:20' gives "옛진단서 2018-05-04".
            Assert.That(row.Data.title + " " + row.Data.CreateDateTime.ToString("yyyy-MM-dd"), Is.EqualTo("옛진단서 2018-05-04"));
            DoubleClick(main, report, () => report.OverItem == row);

            // SameAs: the opened document must be the row's own data object, not a copy.
            Assert.That(main.Model.WorkDocument, Is.SameAs(row.Data));
            // The diagnosis text and the patient name come from DIAG1 and PATIENT1 of the legacy
            // row.
            Assert.That(FieldValue(main, 402003), Is.EqualTo("요추 염좌"));
            Assert.That(FieldValue(main, 201001), Is.EqualTo("홍길동"));
        }
        finally
        {
            TestDatabase.Sql("DROP TABLE IF EXISTS JDSCLOLD; DELETE FROM TEMPLATE WHERE FILENAME = 'CLOLD';");
        }
    }
}
