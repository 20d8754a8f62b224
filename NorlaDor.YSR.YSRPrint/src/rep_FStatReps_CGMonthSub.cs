/*
 * Defines a report that loads its sections and controls from an embedded .rpx and exposes them as
 * fields. InitializeReport, run by the constructor, looks up five sections by name and then casts
 * each control by its position within its section. The report header holds three labels, the page
 * header seven labels and two lines, and the detail section four text boxes and three labels. This
 * class attaches no event handlers.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using System.Windows.Forms;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	/// <summary>
	/// rep_FStatReps_CGMonthSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGMonthSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label ucode;
		public DataDynamics.ActiveReports.Label uname;
		public DataDynamics.ActiveReports.Label cntucode;
		public DataDynamics.ActiveReports.Label sumjinryobi;
		public DataDynamics.ActiveReports.Label sumbonin;
		public DataDynamics.ActiveReports.Label sumjangae;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label sumchunggu;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox SUMJINRYOBI;
		public DataDynamics.ActiveReports.TextBox SUMBONIN;
		public DataDynamics.ActiveReports.TextBox SUMJANGAE;
		public DataDynamics.ActiveReports.TextBox SUMCHUNGGU;
		public DataDynamics.ActiveReports.Label UCODE;
		public DataDynamics.ActiveReports.Label UNAME;
		public DataDynamics.ActiveReports.Label CNTUCODE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_CGMonthSub()
		{
			InitializeReport();
		}

		#region ActiveReports Designer generated code

		public void InitializeReport()
		{
			// The resource path must match the embedded .rpx name exactly, and the layout must be
			// loaded before the Sections lookups below read from it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGMonthSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Casting by index means any control inserted earlier in a section of the layout
			// shifts every later index in that section.
			this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.uname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.cntucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.sumjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.sumbonin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.sumjangae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			// The two lines sit at indices 6 and 7, between the caption labels, and sumchunggu
			// comes after them at index 8. Its position therefore differs from the order of its
			// detail counterpart.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.sumchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			// The four detail text boxes occupy indices 0 to 3 and the three labels indices 4 to
			// 6. If the layout does not match, construction throws InvalidCastException or a field
			// binds to the wrong control.
			this.SUMJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.SUMBONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.SUMJANGAE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.SUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.CNTUCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
		}

		#endregion
	}
}
