/*
 * Loads a small report layout from an embedded resource and holds its sections and controls in
 * fields. InitializeReport, run by the constructor, loads the layout and takes the five sections
 * by name. It then reads two report-header labels, four page-header controls and two detail
 * controls by index.
 */
using System.Runtime.CompilerServices;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_JRSanjungMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		public DataDynamics.ActiveReports.Label lblSearchDate = null;
		public DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line1 = null;
		public DataDynamics.ActiveReports.Label jsdate = null;
		public DataDynamics.ActiveReports.Label jscnt = null;
		public DataDynamics.ActiveReports.Detail Detail = null;
		public DataDynamics.ActiveReports.TextBox JSDATE = null;
		public DataDynamics.ActiveReports.Label JSCNT = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;

		public rep_FStatReps_JRSanjungMain()
		{
			// Fields stay null until this returns.
			InitializeReport();
		}

		#region ActiveReports Designer에서 생성한 코드입니다.
		public void InitializeReport()
		{
			// Needed before the lookups, which read sections created by loading this layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRSanjungMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Lines occupy page-header indices 0 and 1, so the two labels come from 2 and 3.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			// Detail index 0 is a text box and 1 a label; swapping them in the layout makes a cast
			// throw.
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.JSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
		}
		#endregion
	}
}
