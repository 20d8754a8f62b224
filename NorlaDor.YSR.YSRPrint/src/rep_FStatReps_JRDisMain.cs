/*
 * Defines another layout-backed report built the same way: the constructor calls InitializeReport,
 * which loads the embedded .rpx layout and binds fields to its sections by name and to controls by
 * index. Its page header holds six caption labels followed by two lines, and its detail section
 * holds three labels followed by three text boxes. Each lowercase header field has an uppercase
 * detail field of the same name. Outside code can reach the captions, the detail controls and the
 * search labels through the public fields.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRDisMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRDisMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		public  DataDynamics.ActiveReports.Label lblSearchCondi;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		public  DataDynamics.ActiveReports.Label scode;
		public  DataDynamics.ActiveReports.Label kname;
		public  DataDynamics.ActiveReports.Label pcnt;
		public  DataDynamics.ActiveReports.Label totjinryobi;
		public  DataDynamics.ActiveReports.Label chunggu;
		public  DataDynamics.ActiveReports.Label bongy;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public  DataDynamics.ActiveReports.Detail Detail;
		public  DataDynamics.ActiveReports.Label SCODE;
		public  DataDynamics.ActiveReports.Label KNAME;
		public  DataDynamics.ActiveReports.Label PCNT;
		/// <summary>
		/// TOTJINRYOBI, CHUNGGU and BONGY are TextBox rather than Label, matching the control type
		/// stored at Detail indices 3 to 5. Changing the type here without changing the layout, or
		/// the reverse, makes the cast fail with InvalidCastException.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
		public  DataDynamics.ActiveReports.TextBox CHUNGGU;
		public  DataDynamics.ActiveReports.TextBox BONGY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_JRDisMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Must run before any Sections lookup, since those collections come from this loaded
			// layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRDisMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.scode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.pcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.SCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.PCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
		}
		#endregion
	}
}
