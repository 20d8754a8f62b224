/*
 * Defines a layout-backed report that also uses its report footer. The constructor calls
 * InitializeReport, which loads the embedded .rpx layout, fetches the sections by name and binds
 * controls by index within each. Besides the report-header labels, the five page-header captions
 * and the detail controls, it binds a SUM text box and Label3 from the report footer. These are
 * the only footer controls bound in any of these reports.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRHyangJungSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRHyangJungSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		/// <summary>
		/// lblDrug occupies ReportHeader index 2, which pushes lblSearchCondi to index 3.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblDrug;
		public  DataDynamics.ActiveReports.Label lblSearchCondi;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		public  DataDynamics.ActiveReports.Label lbcno;
		public  DataDynamics.ActiveReports.Label lbpatient;
		public  DataDynamics.ActiveReports.Label lbpregi;
		public  DataDynamics.ActiveReports.Label lbjsdate;
		public  DataDynamics.ActiveReports.Label lbusecnt;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public  DataDynamics.ActiveReports.Detail Detail;
		public  DataDynamics.ActiveReports.Label CNO;
		public  DataDynamics.ActiveReports.Label PATIENT;
		public  DataDynamics.ActiveReports.Label PREGI;
		public  DataDynamics.ActiveReports.Label USECNT;
		/// <summary>
		/// JSDATE is a TextBox declared after USECNT, matching its Detail index 4, so the field
		/// order mirrors the index order.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox JSDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// SUM and Label3 live in the report footer and are bound last, after ReportFooter has been
		/// assigned.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox SUM;
		private DataDynamics.ActiveReports.Label Label3;

		public rep_FStatReps_JRHyangJungSub()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Every lookup below depends on this load having filled Sections.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRHyangJungSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblDrug = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbpregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.lbjsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.lbusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			// ReportFooter controls are read through the field assigned a few lines above, so
			// these two bindings must stay after that assignment. Index 0 must be a TextBox and
			// index 1 a Label.
			this.SUM = ((DataDynamics.ActiveReports.TextBox)(this.ReportFooter.Controls[0]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.ReportFooter.Controls[1]));
		}
		#endregion
	}
}
