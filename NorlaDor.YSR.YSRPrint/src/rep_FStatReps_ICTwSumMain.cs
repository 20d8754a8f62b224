/*
 * Loads a report layout from an embedded .rpx resource and maps the layout's sections and controls
 * onto fields by section name and control position. The constructor calls InitializeReport, which
 * loads the layout first, then reads indexes 0 to 1 of ReportHeader, 0 to 7 of PageHeader and 0 to
 * 5 of Detail. The public fields let callers fill in texts such as lblSearchDate before the report
 * runs.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICTwSumMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Each field is assigned only in InitializeReport, by the index used there, not by its
		/// place in this list.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label avgiwdate;
		public DataDynamics.ActiveReports.Label avgpaincome;
		public DataDynamics.ActiveReports.Label avgdayincome;
		public DataDynamics.ActiveReports.Label sumincome;
		public DataDynamics.ActiveReports.Label pacnt;
		private DataDynamics.ActiveReports.Line Line1;
		/// <summary>
		/// Detail repeats for each record, and the types of its fields must match the Label or
		/// TextBox stored at each index.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.TextBox AVGPAINCOME;
		public DataDynamics.ActiveReports.TextBox AVGDAYINCOME;
		public DataDynamics.ActiveReports.TextBox SUMINCOME;
		public DataDynamics.ActiveReports.Label PACNT;
		public DataDynamics.ActiveReports.TextBox AVGIWDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// The layout is loaded during construction, so the fields are set before the instance is
		/// returned.
		/// </summary>
		public rep_FStatReps_ICTwSumMain()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

		/// <summary>
		/// Every lookup reads from the layout loaded by the first call, so that call must stay
		/// first.
		/// </summary>
		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx exactly, or loading fails when the
			// report is constructed.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICTwSumMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// ReportHeader is read only at indexes 0 and 1, so there is no search-condition label
			// in this report.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Lines sit at PageHeader indexes 0 and 7, so the column labels are at 1 to 6. Adding
			// a control before index 7 would make the Line1 cast fall on a Label and throw.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.avgiwdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.avgpaincome = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.avgdayincome = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.sumincome = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			// AVGIWDATE is last in Detail, at index 5, while its header label avgiwdate is at
			// index 2. The Detail positions follow the saved layout, not the column order.
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.AVGPAINCOME = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.AVGDAYINCOME = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.SUMINCOME = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.AVGIWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
		}

		#endregion
	}
}
