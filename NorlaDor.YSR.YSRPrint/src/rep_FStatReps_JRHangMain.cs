/*
 * Defines a small layout-backed report: the constructor runs InitializeReport, which loads an
 * embedded .rpx layout and binds fields to its sections by name and to controls by index. The
 * report header has only a title label and a search-date label. The page header has four captions
 * followed by two lines, and the detail section has three labels and one text box, HANGRATE.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRHangMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRHangMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		public  DataDynamics.ActiveReports.Label jsdate;
		public  DataDynamics.ActiveReports.Label jscnt;
		public  DataDynamics.ActiveReports.Label hangcnt;
		public  DataDynamics.ActiveReports.Label hangrate;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public  DataDynamics.ActiveReports.Detail Detail;
		public  DataDynamics.ActiveReports.Label JSDATE;
		public  DataDynamics.ActiveReports.Label JSCNT;
		public  DataDynamics.ActiveReports.Label HANGCNT;
		/// <summary>
		/// HANGRATE is the only TextBox in the detail section; its type must match the control at
		/// Detail index 3, or the cast throws InvalidCastException.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox HANGRATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_JRHangMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Loads the layout before the lookups below, which all read from it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRHangMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			// Unlike the other reports here, no lblSearchCondi is bound; only ReportHeader indices
			// 0 and 1 are read.
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.hangcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.hangrate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			// The lines follow the captions, at indices 4 and 5.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.JSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.HANGCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.HANGRATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
		}
		#endregion
	}
}
