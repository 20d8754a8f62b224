/*
 * Defines an ActiveReports report whose sections and controls come from an embedded .rpx layout.
 * Its constructor runs InitializeReport, which loads that layout and binds each field either to a
 * section by name or to a control by position. Five lowercase column-heading labels in the page
 * header pair with five uppercase Detail controls of the same names. The report header adds
 * lblSearchDate and lblSubCap as public labels alongside the private Label2.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICDongSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label jsdate;
		public DataDynamics.ActiveReports.Label udepthan;
		public DataDynamics.ActiveReports.Label address;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label UDEPTHAN;
		public DataDynamics.ActiveReports.Label ADDRESS;
		/// <summary>
		/// JSDATE is a TextBox while the other Detail fields are Labels, and it sits at Detail
		/// index 4 even though it is declared last here, so its cast and index must stay in step
		/// with the .rpx.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox JSDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_ICDongSub()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // The layout must load before the lookups below, which read sections and controls from
            // it; the resource name must match the .rpx path exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICDongSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader controls are bound by position, so reordering them in the designer
            // moves the label each field refers to.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.udepthan = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            // Detail order differs from heading order: jsdate is PageHeader index 2, but JSDATE is
            // Detail index 4, after ADDRESS at 3.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.UDEPTHAN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
        }
	}
}
