/*
 * Builds a report from an embedded .rpx layout with four report header labels, a page header of
 * nine column captions between two lines, and a nine-control detail row. Construction loads the
 * layout. InitializeReport then takes sections by name and controls by their index within each
 * section. Each field is valid only while the layout keeps those indices and control types. USEAMT
 * is the only TextBox in the detail row; the other eight detail controls are labels.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
   /// <summary>
   /// Summary description for rep_FStatReps_JRMNameSub.
   /// </summary>
   public class rep_FStatReps_JRMNameSub : DataDynamics.ActiveReports.ActiveReport
   {
      /// <summary>
      /// All binding happens here, so the public fields can be used right after the constructor
      /// returns.
      /// </summary>
      public rep_FStatReps_JRMNameSub()
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeReport();
      }
    #region ActiveReports Designer generated code
    /// <summary>
    /// The public caption and value fields can be reached by outside code, for example to set a
    /// caption's text. The lines and the header and footer sections stay private.
    /// </summary>
    private ReportHeader ReportHeader;
    private Label Label2;
    public Label lblSearchDate;
    public Label lblSubCap;
    public Label lblSearchCondi;
    public PageHeader PageHeader;
    private Line Line2;
    public Label lbtrcode;
    public Label lbfacecode;
    public Label lbordercnt1;
    public Label lbdanga;
    public Label lbusecnt;
    public Label lbuseamt;
    private Line Line1;
    public Label lbcgcode;
    public Label lbkname;
    public Label lbsepsymbol;
    public Detail Detail;
    public Label CGCODE;
    public Label SEPSYMBOL;
    public Label KNAME;
    public Label TRCODE;
    public Label FACECODE;
    public Label ORDERCNT1;
    public TextBox USEAMT;
    public Label USECNT;
    public Label DANGA;
    private PageFooter PageFooter;
    private ReportFooter ReportFooter;

    public void InitializeReport()
    {
        // The layout must be loaded before any section or control lookup, because those lookups
        // read the structure that this call creates.
        this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRMNameSub.rpx");
        this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
        this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
        this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
        this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
        this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
        // The report header holds four labels at indices 0 to 3, one more than the sibling layout
        // without lblSubCap.
        this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
        this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
        this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
        this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
        // Line2 is at index 0 and Line1 at index 7, so line names do not match their position.
        // Binding goes strictly by index.
        this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
        this.lbtrcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
        this.lbfacecode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
        this.lbordercnt1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
        this.lbdanga = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
        this.lbusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
        this.lbuseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
        this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
        this.lbcgcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
        this.lbkname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
        this.lbsepsymbol = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
        // The detail row holds nine controls at indices 0 to 8. Removing one from the layout
        // shifts every later index, so the casts after it would fail or point at the wrong
        // control.
        this.CGCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
        this.SEPSYMBOL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
        this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        this.TRCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
        this.FACECODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
        this.ORDERCNT1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
        // USEAMT is cast to TextBox. If the layout has a Label at index 6, this line throws
        // InvalidCastException.
        this.USEAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
        this.DANGA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
    }
    #endregion



    }
}
