/*
 * Builds a report from an embedded .rpx layout that has a two-label report header, a page header
 * with four column captions between two lines, and a detail row of three labels and one TextBox.
 * The constructor loads the layout, then InitializeReport binds sections by name and controls by
 * position. The shown code attaches no event handlers, so everything printed comes from the layout
 * and from whatever data or field values a caller supplies.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
   /// <summary>
   /// Summary description for rep_FStatReps_JRJusaMain.
   /// </summary>
   public class rep_FStatReps_JRJusaMain : DataDynamics.ActiveReports.ActiveReport
   {
      /// <summary>
      /// All fields are bound during construction, so none of them is null afterward, provided the
      /// layout holds the expected controls.
      /// </summary>
      public rep_FStatReps_JRJusaMain()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeReport();
      }
    #region ActiveReports Designer generated code
    private ReportHeader ReportHeader;
    private Label Label2;
    public Label lblSearchDate;
    public PageHeader PageHeader;
    public Label jsdate;
    public Label jscnt;
    public Label jusacnt;
    public Label jusarate;
    private Line Line1;
    private Line Line2;
    public Detail Detail;
    public Label JSDATE;
    public Label JSCNT;
    public Label JUSACNT;
    public TextBox JUSARATE;
    private PageFooter PageFooter;
    private ReportFooter ReportFooter;

    public void InitializeReport()
    {
        // The lookups that follow rely on this layout having been loaded first. Calling them
        // before LoadLayout would find no sections.
        this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRJusaMain.rpx");
        this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
        this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
        this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
        this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
        this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
        this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
        this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
        // Caption indices 0 to 3 come before the two lines at 4 and 5. Moving a line inside the
        // layout shifts these indices and breaks the casts.
        this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
        this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
        this.jusacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
        this.jusarate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
        this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
        this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
        this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
        this.JSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
        this.JUSACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        // JUSARATE is the only TextBox in the detail row. If the layout puts another control type
        // at index 3, the cast throws InvalidCastException.
        this.JUSARATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
    }
    #endregion



    }
}
