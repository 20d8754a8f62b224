/*
 * Defines a layout-backed report built like the others: its constructor calls InitializeReport,
 * which loads the embedded .rpx layout, fetches the five sections by name and binds controls by
 * index. The page header carries five captions prefixed lb, followed by two lines. The detail
 * section has four labels plus the TOTAMT text box, and each detail field matches a caption by
 * name once the prefix is dropped. Only the title label, the lines and the footers are private.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRHyangJungMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRHyangJungMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		public  DataDynamics.ActiveReports.Label lblSearchCondi;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// The lb-prefixed captions take PageHeader indices 0 to 4 in declaration order, with Line1
		/// and Line2 at 5 and 6.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lbucode;
		public  DataDynamics.ActiveReports.Label lbfacecode;
		public  DataDynamics.ActiveReports.Label lbkname;
		public  DataDynamics.ActiveReports.Label lbtotcnt;
		public  DataDynamics.ActiveReports.Label lbtotamt;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public  DataDynamics.ActiveReports.Detail Detail;
		public  DataDynamics.ActiveReports.Label UCODE;
		public  DataDynamics.ActiveReports.Label FACECODE;
		public  DataDynamics.ActiveReports.Label KNAME;
		public  DataDynamics.ActiveReports.Label TOTCNT;
		/// <summary>
		/// TOTAMT is a TextBox, the one non-Label control in Detail, at index 4; its declared type
		/// and the layout's control type must agree for the cast to succeed.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox TOTAMT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_JRHyangJungMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Loading must happen first, because Sections and each section's Controls are filled
			// from this resource.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRHyangJungMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lbucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbfacecode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbkname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.lbtotcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.lbtotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.FACECODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.TOTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.TOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
		}
		#endregion
	}
}
