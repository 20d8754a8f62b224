/*
 * Binds a small report class to its stored layout. The page header supplies three public labels
 * and two lines, and the detail section supplies three public labels. The constructor calls
 * InitializeReport, which loads the layout by resource name, fetches the five sections by name and
 * then takes each control by its index within its section.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSAdrgMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label cgc;
		public DataDynamics.ActiveReports.Label cgname;
		public DataDynamics.ActiveReports.Label cntucode;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label YHADRGNO;
		public DataDynamics.ActiveReports.Label YHADRGNAME;
		public DataDynamics.ActiveReports.Label YHADRGCNT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		public rep_FStatReps_PSAdrgMain()
		{
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The layout must load before the section lookups, because they read the sections it
            // creates.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSAdrgMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Header labels cgc, cgname and cntucode take indices 0 to 2, and the two lines take
            // indices 3 and 4. The detail labels take indices 0 to 2 in the order YHADRGNO,
            // YHADRGNAME, YHADRGCNT.
            this.cgc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cgname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.cntucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            // Detail is read through the field assigned above, so the section lookups must stay
            // ahead of the control lookups.
            this.YHADRGNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.YHADRGNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.YHADRGCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
        }
		#endregion
	}
}
