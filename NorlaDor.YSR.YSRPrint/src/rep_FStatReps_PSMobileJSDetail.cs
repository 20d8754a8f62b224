/*
 * Binds a layout kept as an embedded .rpx resource to typed fields for its sections and controls.
 * The constructor calls InitializeReport, which loads the layout, takes five sections by name and
 * then picks controls from the report header, page header and detail sections by position. Each
 * field therefore depends on the control order saved in the .rpx, and the footers are fetched but
 * none of their controls.
 */
namespace NorlaDor.YSR.YSRPrint
{

	/// <summary>
	/// Summary description for rep_FStatReps_PSMobileJSDetail.
	/// </summary>
	public class rep_FStatReps_PSMobileJSDetail : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Calling InitializeReport here means the fields are set as soon as the object exists.
		/// </summary>
		public rep_FStatReps_PSMobileJSDetail()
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
        /// Here the upper-case names sit in the page header and the lb-prefixed names in Detail,
        /// the reverse of rep_FStatReps_PSDeliverySCHE, so a field's section, not its prefix, tells
        /// where it belongs.
        /// </summary>
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label BIRTHDAY;
        public DataDynamics.ActiveReports.Label JINRYOSIL;
        public DataDynamics.ActiveReports.Label PHONE;
        public DataDynamics.ActiveReports.Label STATUS;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label lbcno;
        public DataDynamics.ActiveReports.Label lbpatient;
        public DataDynamics.ActiveReports.Label lbbirthday;
        public DataDynamics.ActiveReports.Label lbjinryosil;
        public DataDynamics.ActiveReports.Label lbphone;
        public DataDynamics.ActiveReports.Label lbstatus;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public void InitializeReport()
		{
			// The string must match the embedded resource name exactly, non-ASCII folder segment
			// included, or the layout cannot be loaded.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSMobileJSDetail.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// The report header has three controls read here: Label2 at 0, lblSearchDate at 1 and
			// lbAgeRange at 2.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lbAgeRange = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.BIRTHDAY = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.PHONE = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.STATUS = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			// The two lines come after the six labels, at 6 and 7, so adding a label ahead of them
			// in the designer moves both indices.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			// Each detail label sits at the same index as its page header counterpart, from lbcno
			// with CNO at 0 to lbstatus with STATUS at 5.
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.lbbirthday = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.lbjinryosil = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.lbphone = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.lbstatus = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}

		#endregion
	}
}
