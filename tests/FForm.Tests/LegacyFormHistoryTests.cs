// The form history (1022) clicked on the toolbar while a legacy (DIDOS) document is open.
using System;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

/// <summary>
/// Opens a record from a legacy table through the patient history, then clicks the form-history
/// button and expects the history list to include that table's documents. The document opened from
/// history is read-only, which is the sign that the legacy record is showing.
/// </summary>
[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class LegacyFormHistoryTests : FFormTestBase
{
    [Test]
    public void FormHistory_ClickedWithALegacyDocumentOpen_ListsTheLegacyTablesDocuments()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        main.Command((int)FClient.ToolBar.patientHistory);
        UBControl patientHistory = Slider<UBControl>(main, "patientHistory");
        UBCtrlReport patientReport = Field<UBCtrlReport>(patientHistory, "report");
        // Single requires exactly one history record from the JDSDIAG table.
        patientReport.SelectedItem = patientReport.Records.Cast<FormPatientHistoryReportItem>().Single(r => (r.Data as UBDocOldRecordData)?.tableName == "JDSDIAG");
        patientHistory.Command(100, 1, Field<UBCursor>(main, "cursor"));   // 열기, as the double-click sends it
        Assert.That(main.Model.WorkDocument.IsReadOnly, Is.True, "the legacy document is open");

        // The button is found among the toolbar's children by its toolbar ID and is clicked at its
        // window position. This sends the click through Main's own mouse handlers.
        UBControl button = Field<UBControl>(Field<FormWorkView>(main, "workView"), "toolBar").Childs.Cast<UBControl>().Single(c => c.ID == (int)FClient.ToolBar.formHistory);
        Click(main, Center(button));

        UBCtrlReport report = Field<UBCtrlReport>(Slider<UBControl>(main, "docHistory"), "report");
        Assert.That(report.Records.Cast<FormDocHistoryReportItem>().Select(r => (r.Data as UBDocOldRecordData)?.tableName), Has.Member("JDSDIAG"));
    }
}
