/*
 * Sets up a count report with one row per department, whose layout is loaded from an embedded .rpx
 * when the object is constructed. InitializeReport binds the five sections by name and each
 * control by index. Only lblSearchDate, Detail and the Detail controls are public; the page header
 * and its captions stay private.
 */
#region Designer generated code
#pragma warning disable CS0105

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <summary>
/// Summary description for rep_FStatReps_PSNewPuHeCen.
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSNewPuHeCen : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;	//	검색기간
		private PageHeader PageHeader;
		private Label Label3;
		private Label Label4;
		private Label Label6;
		private Label Label7;
		private Line Line2;
		private Line Line1;
		public Detail Detail;
		public Label UDEPT;	//	진료과목
		public TextBox OUTCNT;	//	TextBox
		public TextBox IWCNT;	//	TextBox
		public TextBox IWDURING;	//	TextBox
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;

		/// <summary>
		/// Fields are null until this call finishes, so nothing outside can use the report before
		/// layout loading completes.
		/// </summary>
		public rep_FStatReps_PSNewPuHeCen()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code

		public void InitializeReport()
		{
			// This must come before the bindings below, which read sections created by this
			// layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSNewPuHeCen.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Four captions fill indices 0 to 3 and two lines fill 4 and 5, with Line2 before
            // Line1. Reordering them in the layout breaks these casts.
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            // UDEPT at 0 is a Label. Indices 1 to 3 must be TextBox controls, or the constructor
            // fails with InvalidCastException.
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.OUTCNT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.IWCNT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.IWDURING = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
        }

		#endregion
	}
}
#pragma warning restore CS0105

#endregion
