/*
 * Wraps a report layout from an embedded resource with typed fields for its sections and controls.
 * The constructor runs InitializeReport. It loads the layout and then resolves, in order, the five
 * sections by name and the report header, page header and detail controls by position. The report
 * header here has only three controls, so lblSearchCondi is read from index 2.
 */
using System.Runtime.CompilerServices;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_JROrderMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		public DataDynamics.ActiveReports.Label lblSearchDate = null;
		public DataDynamics.ActiveReports.Label lblSearchCondi = null;
		public DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Line Line2 = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		public DataDynamics.ActiveReports.Label lbycode = null;
		public DataDynamics.ActiveReports.Label lbfacecode = null;
		public DataDynamics.ActiveReports.Label lbcgcode = null;
		public DataDynamics.ActiveReports.Label lbyname = null;
		public DataDynamics.ActiveReports.Label lbtotcnt = null;
		public DataDynamics.ActiveReports.Label lbtotamt = null;
		public DataDynamics.ActiveReports.Detail Detail = null;
		public DataDynamics.ActiveReports.Label YCODE = null;
		public DataDynamics.ActiveReports.Label FACECODE = null;
		public DataDynamics.ActiveReports.Label CGCODE = null;
		public DataDynamics.ActiveReports.Label YNAME = null;
		public DataDynamics.ActiveReports.Label TOTCNT = null;
		public DataDynamics.ActiveReports.TextBox TOTAMT = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;

		public rep_FStatReps_JROrderMain()
		{
			// Without this call every section and control field would stay null.
			InitializeReport();
		}

		#region ActiveReports Designer에서 생성한 코드입니다.
		public void InitializeReport()
		{
			// The load must precede the section lookups, which read from what this call places in
			// Sections.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JROrderMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Report header indices run from 0 to 2. An extra control added ahead of these in the
			// layout would shift each later field onto the wrong control.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Here the page header starts with its two lines at 0 and 1, followed by six labels at
			// 2 to 7. The label indices depend on the lines staying first.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.lbycode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.lbfacecode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.lbcgcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbyname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbtotcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lbtotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			// Detail controls 0 to 4 are labels and 5 is a text box. A type mismatch with the
			// layout makes the cast throw during construction.
			this.YCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.FACECODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.CGCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.YNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.TOTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.TOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
		}
		#endregion
	}
}
