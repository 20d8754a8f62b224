/*
 * Binds a layout kept as an embedded .rpx resource to typed fields for its sections and controls.
 * The constructor calls InitializeReport, which loads the layout, takes five sections by name and
 * reads controls by index from the report header, page header and detail sections. Field values
 * rest on the .rpx keeping its controls in the order these indices assume.
 */
namespace NorlaDor.YSR.YSRPrint
{

	/// <summary>
	/// Summary description for rep_FStatReps_PSMobileJSSub.
	/// </summary>
	public class rep_FStatReps_PSMobileJSSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// The constructor runs InitializeReport so no field is left null once the object exists.
		/// </summary>
		public rep_FStatReps_PSMobileJSSub()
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
        /// Page header names carry a SUB suffix except JSDATE, and each detail field is the same
        /// name in lower case with an lb prefix, for example MALESUB and lbmalesub.
        /// </summary>
        public DataDynamics.ActiveReports.Label JSDATE;
        public DataDynamics.ActiveReports.Label MALESUB;
        public DataDynamics.ActiveReports.Label FEMALESUB;
        public DataDynamics.ActiveReports.Label TOTJSCNTSUB;
        public DataDynamics.ActiveReports.Label JINDONESUB;
        public DataDynamics.ActiveReports.Label JSCANCELSUB;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label lbjsdate;
        public DataDynamics.ActiveReports.Label lbmalesub;
        public DataDynamics.ActiveReports.Label lbfemalesub;
        public DataDynamics.ActiveReports.Label lbtotjscntsub;
        public DataDynamics.ActiveReports.Label lbjindonesub;
        public DataDynamics.ActiveReports.Label lbjscancelsub;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public void InitializeReport()
		{
			// The name must match the embedded resource exactly, non-ASCII folder segment
			// included.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSMobileJSSub.rpx");
			// Section lookup is by name, so these strings must match the section names in the
			// .rpx; sections are set before controls because every control is read through them.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lbAgeRange = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.MALESUB = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.FEMALESUB = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.TOTJSCNTSUB = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.JINDONESUB = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.JSCANCELSUB = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			// Both lines sit after the six labels, at 6 and 7.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			// Detail labels mirror the page header by index, JSDATE and lbjsdate at 0 through
			// JSCANCELSUB and lbjscancelsub at 5.
			this.lbjsdate = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.lbmalesub = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.lbfemalesub = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.lbtotjscntsub = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.lbjindonesub = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.lbjscancelsub = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}

		#endregion
	}
}
