/*
 * Builds a report from an embedded .rpx layout whose report header carries three labels, whose
 * page header carries five column captions and two lines, and whose detail row carries four labels
 * and a TextBox. Construction loads the layout. InitializeReport then binds sections by name and
 * controls by position, so each field matches one control only as long as the layout keeps its
 * current order. Every label and section field except the lines, the report header and the footers
 * is public, so outside code can set their text before the report runs.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
   /// <summary>
   /// Summary description for rep_FStatReps_JRMNameMain.
   /// </summary>
   public class rep_FStatReps_JRMNameMain : DataDynamics.ActiveReports.ActiveReport
   {
      /// <summary>
      /// Construction both loads and binds, so a new instance is ready to run without any further
      /// setup call.
      /// </summary>
      public rep_FStatReps_JRMNameMain()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeReport();
      }
    #region ActiveReports Designer generated code
    private ReportHeader ReportHeader;
    public Label Label2;
    public Label lblSearchDate;
    public Label lblSearchCondi;
    public PageHeader PageHeader;
    public Label lbmname;
    public Label lbdrugcnt;
    public Label lbtotcnt;
    public Label lbtotamt;
    private Line Line1;
    private Line Line2;
    public Label lbordercnt;
    public Detail Detail;
    public TextBox TOTAMT;
    public Label TOTCNT;
    public Label DRUGCNT;
    public Label ORDERCNT;
    public Label MNAME;
    private PageFooter PageFooter;
    private ReportFooter ReportFooter;
        

    public void InitializeReport()
    {
        // The resource name is resolved against the assembly of this type. The sections and
        // controls fetched below come from this loaded layout.
        this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRMNameMain.rpx");
        this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
        this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
        this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
        this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
        this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
        this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
        this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
        this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
        // Page header positions do not follow the order in which the captions sit on the page. For
        // example, lbordercnt is at index 6, after the two lines at 4 and 5.
        this.lbmname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
        this.lbdrugcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
        this.lbtotcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
        this.lbtotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
        this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
        this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
        this.lbordercnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
        // The detail controls are bound in their own order, starting with TOTAMT at 0, rather than
        // in caption order. Each index must be checked against the layout whenever a control is
        // added or removed.
        this.TOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
        this.TOTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
        this.DRUGCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        this.ORDERCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
        this.MNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
    }
    #endregion



    }
}
