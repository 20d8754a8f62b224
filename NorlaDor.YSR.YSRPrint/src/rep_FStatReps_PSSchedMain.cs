/*
 * Defines a five-section report loaded from an embedded .rpx layout. Its report header, page
 * header and Detail controls are bound to fields. InitializeReport reads the layout, looks up each
 * section by name, and then takes controls by position from three of the sections. Each field's
 * index must therefore match the control order stored in the .rpx. Each lowercase PageHeader label
 * has an uppercase Detail control of the same name, and both sections list them in the same order.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_PSSchedMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_PSSchedMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label rescnt;
		public DataDynamics.ActiveReports.Label sdate;
		public DataDynamics.ActiveReports.Label succnt;
		public DataDynamics.ActiveReports.Label failcnt;
		public DataDynamics.ActiveReports.Label sucrate;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		/// <summary>
		/// Detail and PageHeader are public sections, so code outside the class can reach the
		/// section objects as well as their controls.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label RESCNT;
		public DataDynamics.ActiveReports.Label SUCCNT;
		public DataDynamics.ActiveReports.Label FAILCNT;
		public DataDynamics.ActiveReports.Label SUCRATE;
		public DataDynamics.ActiveReports.TextBox SDATE;
		/// <summary>
		/// PageFooter and ReportFooter are fetched like the other sections, but no controls are
		/// bound from them.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_PSSchedMain()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code





		public void InitializeReport()
		{
			// Every Sections lookup and Controls index below depends on this load having run
			// first.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSSchedMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// PageHeader positions run from 0 to 6, with the two Lines last at 5 and 6.
			this.rescnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.sdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.succnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.failcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.sucrate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.RESCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.SUCCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.FAILCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.SUCRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			// SDATE is the only TextBox in Detail, at position 4, and the other four are Labels. A
			// layout that changes that control's type makes this cast throw.
			this.SDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
		}

		#endregion
	}
}
