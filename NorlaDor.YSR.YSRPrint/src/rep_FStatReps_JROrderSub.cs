/*
 * Sets up a report from a layout held as an embedded resource and keeps references to its sections
 * and controls in fields. Construction calls InitializeReport, which loads the layout, then
 * assigns sections by name and controls by index. The fields are usable only after the constructor
 * returns.
 */
using System.Runtime.CompilerServices;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_JROrderSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		public DataDynamics.ActiveReports.Label lblSearchDate = null;
		public DataDynamics.ActiveReports.Label lblSubCap = null;
		public DataDynamics.ActiveReports.Label lblSearchCondi = null;
		public DataDynamics.ActiveReports.PageHeader PageHeader = null;
		public DataDynamics.ActiveReports.Label lbjsdate = null;
		public DataDynamics.ActiveReports.Label lbusecnt = null;
		public DataDynamics.ActiveReports.Label lbuseamt = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		public DataDynamics.ActiveReports.Label lbuseday = null;
		public DataDynamics.ActiveReports.Label lbordercnt = null;
		public DataDynamics.ActiveReports.Detail Detail = null;
		public DataDynamics.ActiveReports.Label USECNT = null;
		public DataDynamics.ActiveReports.TextBox JSDATE = null;
		public DataDynamics.ActiveReports.Label USEDAY = null;
		public DataDynamics.ActiveReports.Label USEAMT = null;
		public DataDynamics.ActiveReports.Label ORDERCNT = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;

		public rep_FStatReps_JROrderSub()
		{
			// Leaves the instance fully bound. An exception here means the resource or the control
			// layout did not match what the lookups expect.
			InitializeReport();
		}

		#region ActiveReports Designer에서 생성한 코드입니다.
		public void InitializeReport()
		{
			// Runs first because Sections and each section's Controls are only populated once this
			// layout is read.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JROrderSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Four report-header controls at indices 0 to 3, all cast as labels.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			// The page header has seven controls: labels at 0 to 2, lines at 3 and 4, and labels
			// at 5 and 6. Reordering them in the layout moves every later field onto a different
			// control.
			this.lbjsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbuseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.lbuseday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbordercnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			// There are five detail controls at 0 to 4, and only index 1 is a text box. Each cast
			// must match the control type in the layout.
			this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.USEDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.USEAMT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.ORDERCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
		}
		#endregion
	}
}
