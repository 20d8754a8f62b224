/*
 * Builds a report whose sections and controls come from an embedded .rpx resource loaded at
 * construction. It then binds typed fields to those parts so that other code can fill in the
 * header labels and the per-row boxes through the public fields. The report header holds three
 * labels, the page header eight caption labels and two lines, and the detail section three text
 * boxes and five labels. Every field depends on InitializeReport having run, and the constructor
 * runs it.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using System.Windows.Forms;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	/// <summary>
	/// rep_FStatReps_CGMonthDetail에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGMonthDetail : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// Public so that code outside the report can set the search date and condition text shown
		/// in the report header.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label serial;
		public DataDynamics.ActiveReports.Label ucode;
		public DataDynamics.ActiveReports.Label cardnum;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label bonin;
		public DataDynamics.ActiveReports.Label chunggu;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Detail controls are bound by position, not by name: BONIN is whatever control sits first
		/// in the Detail section of the layout.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox BONIN;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label SERIAL;
		public DataDynamics.ActiveReports.Label UCODE;
		public DataDynamics.ActiveReports.Label CARDNUM;
		public DataDynamics.ActiveReports.Label PATIENT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_CGMonthDetail()
		{
			InitializeReport();
		}

		#region ActiveReports Designer generated code

		public void InitializeReport()
		{
			// The resource path must match the embedded .rpx name exactly, including its non-ASCII
			// folder segment. The layout must be loaded before the Sections lookups below, which
			// read from it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGMonthDetail.rpx");
			// Sections are looked up by name, so these names must match the section names stored
			// in the .rpx.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Each control is taken by index and cast to the expected type. If the layout reorders
			// its controls or puts another type at an index, the cast throws InvalidCastException
			// or the field binds to the wrong control.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.serial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.cardnum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.bonin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			// In the detail section the three text boxes come first, at indices 0 to 2, ahead of
			// the five labels. Their index order therefore differs from the order of the
			// page-header captions.
			this.BONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.SERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.CARDNUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
		}

		#endregion
	}
}
