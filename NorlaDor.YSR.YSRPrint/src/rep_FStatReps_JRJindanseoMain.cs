/*
 * Defines a layout-backed report with the smallest detail section here. The constructor calls
 * InitializeReport, which loads the embedded .rpx layout and binds fields to sections by name and
 * to controls by index. The page header has two lines followed by three captions, and the detail
 * section has three labels.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRJindanseoMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRJindanseoMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		public  DataDynamics.ActiveReports.Label lblSearchCondi;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// The lines come first in this page header, so the captions ycode, yname and totcnt sit at
		/// indices 2 to 4.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line3;
		public  DataDynamics.ActiveReports.Label ycode;
		public  DataDynamics.ActiveReports.Label yname;
		public  DataDynamics.ActiveReports.Label totcnt;
		public  DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// The detail labels JDSCODE, JDSNAME and TOTCNT bind to indices 0 to 2; only TOTCNT shares
		/// its name with a header caption, in uppercase.
		/// </summary>
		public  DataDynamics.ActiveReports.Label JDSCODE;
		public  DataDynamics.ActiveReports.Label JDSNAME;
		public  DataDynamics.ActiveReports.Label TOTCNT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_JRJindanseoMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Must precede the section lookups, since they read from the loaded layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRJindanseoMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Each cast assumes the layout's control at that index has exactly that type; a Line
			// where a Label is expected throws InvalidCastException.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.ycode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.yname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.totcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.JDSCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.JDSNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.TOTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
		}
		#endregion
	}
}
