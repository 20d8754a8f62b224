// The form history (1022) clicked on the toolbar while a legacy (DIDOS) document is open.
using System;
using System.Linq;
using System.Windows.Forms;
using FForm;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NUnit.Framework;

[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
public class LegacyFormHistoryTests : FFormTestBase
{
    static UBControl Slider(Main main, string view)
    {
        return Field<UBControl>(Field<object>(Field<object>(main, "workView"), "slider"), view);
    }

    /// <summary>A mouse click on the toolbar button with this id.</summary>
    static void ClickToolBar(Main main, int id)
    {
        UBControl button = Field<UBControl>(Field<FormWorkView>(main, "workView"), "toolBar").Childs.Cast<UBControl>().Single(c => c.ID == id);
        float left = button.width / 2, top = button.height / 2;
        for (UBControl c = button; c != null; c = c.Parent) { left += c.x; top += c.y; }
        Call(main, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, (int)left, (int)top, 0));
        Call(main, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)left, (int)top, 0));
        Call(main, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, (int)left, (int)top, 0));
    }

    [Test]
    public void FormHistory_ClickedWithALegacyDocumentOpen_ListsTheLegacyTablesDocuments()
    {
        Main main = StartMain(Doctor, DoctorPassword, "LoadCert", "1", "100");
        main.Command((int)FClient.ToolBar.patientHistory);
        UBControl patientHistory = Slider(main, "patientHistory");
        UBCtrlReport patientReport = Field<UBCtrlReport>(patientHistory, "report");
        patientReport.SelectedItem = patientReport.Records.Cast<FormPatientHistoryReportItem>().Single(r => (r.Data as UBDocOldRecordData)?.tableName == "JDSDIAG");
        patientHistory.Command(100, 1, Field<UBCursor>(main, "cursor"));   // 열기, as the double-click sends it
        Assert.That(main.Model.WorkDocument.IsReadOnly, Is.True, "the legacy document is open");

        ClickToolBar(main, (int)FClient.ToolBar.formHistory);

        UBCtrlReport report = Field<UBCtrlReport>(Slider(main, "docHistory"), "report");
        Assert.That(report.Records.Cast<FormDocHistoryReportItem>().Select(r => (r.Data as UBDocOldRecordData)?.tableName), Has.Member("JDSDIAG"));
    }
}
