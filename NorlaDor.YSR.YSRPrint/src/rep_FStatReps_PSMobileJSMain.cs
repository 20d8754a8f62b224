/*
 * Binds a layout kept as an embedded .rpx resource to typed fields for its sections and controls.
 * The constructor calls InitializeReport, which loads the layout, takes five sections by name and
 * reads controls by position from the report header, page header and detail sections. Its report
 * header fields match those of rep_FStatReps_PSMobileJSDetail and rep_FStatReps_PSMobileJSSub,
 * while the page header and detail columns differ.
 */
namespace NorlaDor.YSR.YSRPrint
{

	/// <summary>
	/// Summary description for rep_FStatReps_PSMobileJSMain.
	/// </summary>
	public class rep_FStatReps_PSMobileJSMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Running InitializeReport in the constructor guarantees the fields are assigned before
		/// any caller touches them.
		/// </summary>
		public rep_FStatReps_PSMobileJSMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lbAgeRange;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        /// <summary>
        /// Upper-case labels sit in the page header and lb-prefixed ones in Detail, as in
        /// rep_FStatReps_PSMobileJSDetail.
        /// </summary>
        public DataDynamics.ActiveReports.Label MONTH;
        public DataDynamics.ActiveReports.Label MALE;
        public DataDynamics.ActiveReports.Label FEMALE;
        public DataDynamics.ActiveReports.Label TOTJSCNT;
        public DataDynamics.ActiveReports.Label JINDONE;
        public DataDynamics.ActiveReports.Label JINCANCEL;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label lbmonth;
        public DataDynamics.ActiveReports.Label lbmale;
        public DataDynamics.ActiveReports.Label lbfemale;
        public DataDynamics.ActiveReports.Label lbtotjscnt;
        public DataDynamics.ActiveReports.Label lbjindone;
        public DataDynamics.ActiveReports.Label lbjincancel;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx name exactly, including its non-ASCII
			// folder segment.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSMobileJSMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Label2, lblSearchDate and lbAgeRange are read at 0, 1 and 2; a control of another
			// type at any of these indices makes the cast throw.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lbAgeRange = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.MONTH = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.MALE = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.FEMALE = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.TOTJSCNT = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.JINDONE = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.JINCANCEL = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			// The lines follow the six labels at indices 6 and 7, so a label inserted before them
			// in the designer shifts both.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			// Detail labels share their page header partner's index: MONTH and lbmonth at 0
			// through JINCANCEL and lbjincancel at 5.
			this.lbmonth = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.lbmale = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.lbfemale = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.lbtotjscnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.lbjindone = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.lbjincancel = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}

		#endregion
	}
}
