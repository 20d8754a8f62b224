/*
 * Binds a report class with five named sections to its stored layout and exposes the controls as
 * fields. InitializeReport loads the layout, looks up each section by name and then picks controls
 * by position. The page header yields seven labels and two lines, and the detail section yields
 * seven labels. The header column labels are private, while the detail labels and lblSearchDate
 * are public so code outside the class can reach them.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSADMGradeDetail : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// These header labels are private, so only code inside this class can change them after
		/// InitializeReport binds them.
		/// </summary>
		private DataDynamics.ActiveReports.Label cno;
		private DataDynamics.ActiveReports.Label name;
		private DataDynamics.ActiveReports.Label gender;
		public DataDynamics.ActiveReports.Label age;
		private DataDynamics.ActiveReports.Label udept;
		private DataDynamics.ActiveReports.Label wardno;
		private DataDynamics.ActiveReports.Label roomno;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label WARDNO;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label AGE;
		public DataDynamics.ActiveReports.Label GENDER;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label ROOMNO;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Construction runs InitializeReport, so an instance exists only after the layout has
		/// loaded and every cast has succeeded; otherwise the constructor throws.
		/// </summary>
		public rep_FStatReps_PSADMGradeDetail()
		{
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSADMGradeDetail.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Each section field must already be assigned above, because these lines read Controls
            // through those fields.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.name = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.gender = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.wardno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.roomno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            // Detail order differs from header order. CNO is index 0 and WARDNO index 1 here,
            // while the header has wardno at index 5. The indices follow the layout, not the
            // column names.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.WARDNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.AGE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.GENDER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.ROOMNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
        }
		#endregion
	}
}
