/*
 * Defines a five-section report loaded from an embedded .rpx layout, binding its header and Detail
 * controls to fields. InitializeReport reads the layout, finds each section by name, and then
 * assigns controls by position in the ReportHeader, PageHeader and Detail. The lowercase
 * PageHeader labels and the uppercase Detail controls form pairs of the same name. However, the
 * Detail section lists them in the reverse order of the header. Code that pairs a caption with its
 * value must go by field name, not by index.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_PSSchedSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_PSSchedSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// ReportHeader is private, and only two of its controls are bound, at positions 0 and 1.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// schek is PageHeader index 0, while its counterpart SCHEK is Detail index 8. For example,
		/// sdate at header index 8 pairs with SDATE at Detail index 0.
		/// </summary>
		public DataDynamics.ActiveReports.Label schek;
		public DataDynamics.ActiveReports.Label address;
		public DataDynamics.ActiveReports.Label tel;
		public DataDynamics.ActiveReports.Label pregi;
		public DataDynamics.ActiveReports.Label jinryosil;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label sdate;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox SDATE;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label JINRYOSIL;
		public DataDynamics.ActiveReports.Label PREGI;
		public DataDynamics.ActiveReports.Label TEL;
		public DataDynamics.ActiveReports.Label ADDRESS;
		public DataDynamics.ActiveReports.Label SCHEK;
		/// <summary>
		/// PageFooter and ReportFooter are fetched by name, but no controls are bound from them.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_PSSchedSub()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code





		public void InitializeReport()
		{
			// Sections are filled only by this load, so the lookups below must follow it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSSchedSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.schek = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.jinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.sdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			// The two Lines come last in the PageHeader, at 9 and 10. Inserting a label before
			// them shifts both indices.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			// SDATE is the only TextBox among the Detail controls. Casting a Label at index 0
			// would throw, so the .rpx must keep the TextBox first.
			this.SDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			// Detail must hold at least nine controls, or the lookup at the first missing index
			// fails.
			this.SCHEK = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
		}

		#endregion
	}
}
