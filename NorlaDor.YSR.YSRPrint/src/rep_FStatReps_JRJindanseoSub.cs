/*
 * Builds a report whose sections and controls come from an embedded .rpx resource, then binds
 * typed fields to them. The constructor calls InitializeReport, which loads the layout first and
 * only then looks up sections by name and controls by their position in each section. Every field
 * therefore depends on the resource keeping that control order. The report header holds three
 * labels, the page header holds column captions framed by two lines, and the detail section holds
 * five controls for one row, one of which is a TextBox.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
   /// <summary>
   /// Summary description for rep_FStatReps_JRJindanseoSub.
   /// </summary>
   public class rep_FStatReps_JRJindanseoSub : DataDynamics.ActiveReports.ActiveReport
   {
      /// <summary>
      /// The layout is loaded here, so every field below is already bound by the time a caller
      /// first uses the instance.
      /// </summary>
      public rep_FStatReps_JRJindanseoSub()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeReport();
      }
    #region ActiveReports Designer generated code
    /// <summary>
    /// Public fields can be read and changed by code outside the class, while private ones are
    /// reachable only inside it.
    /// </summary>
    private ReportHeader ReportHeader;
    public Label Label2;
    public Label lblSearchDate;
    public Label lblSearchName;
    public PageHeader PageHeader;
    public Label patient;
    public Label cno;
    private Line Line5;
    private Line Line6;
    private Label brkdate;
    private Label jdsid;
    public Label doctor;
    public Detail Detail;
    public Label CNO;
    public Label PATIENT;
    public TextBox BRKDATE;
    public Label JDSID;
    public Label DOCTOR;
    private PageFooter PageFooter;
    private ReportFooter ReportFooter;

    public void InitializeReport()
    {
        // LoadLayout reads the named resource from the assembly that holds this type. It must run
        // before the lookups below, because the sections and controls exist only once the layout
        // is loaded.
        this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRJindanseoSub.rpx");
        this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
        this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
        this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
        this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
        this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
        // Controls are taken by index, so a reordered layout either makes a cast throw
        // InvalidCastException or binds a field to the wrong control.
        this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
        this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
        this.lblSearchName = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
        this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
        this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
        this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
        this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
        this.brkdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
        this.jdsid = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
        this.doctor = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
        this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
        this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
        this.BRKDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
        this.JDSID = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
        this.DOCTOR = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
        // Format is raised while the report header is laid out and before it renders, so the
        // handler is the point where code can change that section.
        this.ReportHeader.Format += new System.EventHandler(this.ReportHeader_Format);
    }
    #endregion



        private void ReportHeader_Format(object sender, EventArgs eArgs)
        {

        }
    }
}
