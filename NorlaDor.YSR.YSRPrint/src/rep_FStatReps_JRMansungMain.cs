/*
 * Builds a report from an embedded .rpx layout with a two-label report header, a page header of
 * eight column captions and two lines, and an eight-control detail row. Construction loads the
 * layout, then InitializeReport binds sections by name and controls by position. Fields are valid
 * only while the layout keeps its current indices and control types. JSDATE is the only TextBox in
 * the detail row, and no event handlers are attached in the shown code.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
   /// <summary>
   /// Summary description for rep_FStatReps_JRMansungMain.
   /// </summary>
   public class rep_FStatReps_JRMansungMain : DataDynamics.ActiveReports.ActiveReport
   {
      /// <summary>
      /// Because the constructor both loads and binds, no separate initialization call is needed
      /// before the report is used.
      /// </summary>
      public rep_FStatReps_JRMansungMain()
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
    public Label cno;
    public Label patient;
    public Label pregi;
    private Line Line1;
    private Line Line2;
    /// <summary>
    /// The address, tel2, jsdate and scode captions are private, while cno, patient, pregi and
    /// kname are public. Only the public ones can be reached from outside the class.
    /// </summary>
    private Label address;
    private Label tel2;
    private Label jsdate;
    public Label kname;
    private Label scode;
    public Detail Detail;
    public Label PREGI;
    public Label PATIENT;
    public Label CNO;
    public Label ADDRESS;
    public Label TEL2;
    public TextBox JSDATE;
    public Label KNAME;
    public Label SCODE;
    private PageFooter PageFooter;
    private ReportFooter ReportFooter;

    public void InitializeReport()
    {
        // The section and control lookups below rely on this layout having been loaded first.
        this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRMansungMain.rpx");
        this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
        this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
        this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
        this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
        this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
        this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
        this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
        // Page header indices 0 to 2 are captions, 3 and 4 are lines, and 5 to 9 are captions
        // again. Inserting a control anywhere in the layout shifts every index after it.
        this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
        this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
        this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
        this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
        this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
        this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
        this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
        this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
        this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
        this.scode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
        // The detail order, which starts with PREGI, differs from the page header order, which
        // starts with cno. Each section has to be checked against the layout on its own.
        this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
        this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
        this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
        this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
        // JSDATE is cast to TextBox at index 5. If the layout holds a Label there, this line
        // throws InvalidCastException.
        this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
        this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
        this.SCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
    }
    #endregion



    }
}
