/*
 * Builds a report from an embedded .rpx layout and exposes its header and row controls as fields.
 * InitializeReport loads the layout and fetches the five sections by name. It then binds every
 * control by its index in its section, so field order here carries no meaning and only the
 * layout's order counts. Lowercase fields are PageHeader labels, printed on each page. Uppercase
 * fields are Detail controls, printed once per data row. The two Lines and Label2 are private,
 * while the other controls can be reached from outside the class.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSDayJsMain : DataDynamics.ActiveReports.ActiveReport
	{
		
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line1;
		public DataDynamics.ActiveReports.Label day;
		public DataDynamics.ActiveReports.Label cho;
		public DataDynamics.ActiveReports.Label jae;
		public DataDynamics.ActiveReports.Label male;
		public DataDynamics.ActiveReports.Label female;
		public DataDynamics.ActiveReports.Label sum;
		public DataDynamics.ActiveReports.Label totjinryobi;
		public DataDynamics.ActiveReports.Label avgdayvisit;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label bonngy;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label DAY;
		public DataDynamics.ActiveReports.Label CHO;
		public DataDynamics.ActiveReports.Label JAE;
		public DataDynamics.ActiveReports.Label MALE;
		public DataDynamics.ActiveReports.Label FEMALE;
		public DataDynamics.ActiveReports.Label SUM;
		public DataDynamics.ActiveReports.Label AVGDAYVISIT;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
		public DataDynamics.ActiveReports.TextBox BONNGY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        /// <summary>
        /// The fields hold no controls until InitializeReport runs, so the constructor calls it
        /// first.
        /// </summary>
        public rep_FStatReps_PSDayJsMain()
		{
			// Required for Windows Form Designer support
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The resource is resolved against the assembly of the runtime type, and the name must
            // match the embedded file exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSDayJsMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Line1 is the first PageHeader control, so the first header label, day, sits at index
            // 1 rather than 0.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.day = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.male = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.female = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            // Line2 sits at 8 between totjinryobi and bonngy, and avgdayvisit is last at 10. The
            // fields are declared in a different order, which has no effect on binding.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.avgdayvisit = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            // Detail has no Line, so DAY starts at 0 while day is at 1 in the header. Indexes
            // differ by one up to totjinryobi and by two after Line2; for example, bonngy at 9
            // pairs in position with BONNGY at 7.
            this.DAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.MALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.FEMALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.SUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            // TOTJINRYOBI and BONNGY are TextBoxes between Labels at 5 and 8. If the layout puts
            // another control type at 6 or 7, these casts throw.
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.AVGDAYVISIT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
        }

		#endregion
	}
}
