/*
 * Sets up a report with a three-label report header, a page header of three captions split by two
 * lines, and a detail row of two labels and one text box. The constructor runs InitializeReport,
 * which loads the embedded layout and then binds each field by section name and control index.
 */
#region Designer generated code
#pragma warning disable CS0105

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <summary>
/// Summary description for rep_FStatReps_PSJsDateMain.
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSJsDateMain : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;	//	검색기간
		public Label lblSearchCondi;	//	검색조건
		public PageHeader PageHeader;
		public Label jsdate;	//	접수일자
		public Label jscnt;	//	내원수
		private Line Line1;
		private Line Line2;
		public Label newcnt;	//	신환수
		public Detail Detail;
		public Label JSCNT;	//	접수건수
		public TextBox JSDATE;	//	접수일자
		public Label NEWCNT;	//	신환건수
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;

		/// <summary>
		/// Runs InitializeReport so that every public field is set before a caller touches it.
		/// </summary>
		public rep_FStatReps_PSJsDateMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code

		public void InitializeReport()
		{
			// This must run before the lookups below, since the sections exist only after the
			// layout is loaded.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSJsDateMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // These bindings rely on the control order inside the .rpx; inserting a control shifts
            // every later index.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.newcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.JSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            // Detail index 1 must be a TextBox, unlike its neighbours, or this cast throws
            // InvalidCastException during construction.
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.NEWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        }

		#endregion
	}
}
#pragma warning restore CS0105

#endregion
