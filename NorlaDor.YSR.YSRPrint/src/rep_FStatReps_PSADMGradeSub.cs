/*
 * Binds a report class to its stored layout and exposes its controls as fields. InitializeReport
 * loads the layout, fetches the five sections by name and takes controls by position. Page-header
 * indices 0 to 19 hold ten labels and ten lines, and detail indices 0 to 7 hold eight labels
 * starting with JSDATE. Only lblSearchDate, age, the PageHeader and Detail sections and the detail
 * labels are public, so those are the members other code can reach.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSADMGradeSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Numbered names are not in index order: Label9 is index 0 and Label8 is index 1. When
		/// editing the layout, match controls by index, not by name.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label9;
		private DataDynamics.ActiveReports.Label Label8;
		private DataDynamics.ActiveReports.Label Label;
		public DataDynamics.ActiveReports.Label age;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Label Label1;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// JSDATE, like the other detail labels, is public and stays null until InitializeReport
		/// binds it.
		/// </summary>
		public DataDynamics.ActiveReports.Label JSDATE;
		public DataDynamics.ActiveReports.Label WARD;
		public DataDynamics.ActiveReports.Label ADMIN;
		public DataDynamics.ActiveReports.Label ADMOUT;
		public DataDynamics.ActiveReports.Label DAYTIMEWARD;
		public DataDynamics.ActiveReports.Label DAYTIMEADMIN;
		public DataDynamics.ActiveReports.Label DAYTIMEADMOUT;
		public DataDynamics.ActiveReports.Label OLDWARD;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// The constructor is the only call to InitializeReport in this class, so every section and
		/// control field is set before the instance is returned, unless a lookup or cast throws.
		/// </summary>
		public rep_FStatReps_PSADMGradeSub()
		{
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // Sections do not exist until the layout loads, so this call must come before the
            // Sections lookups.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSADMGradeSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Each index must hold a control of the cast type: indices 0 to 3 must be Labels and
            // index 4 a Line. If the designer reorders them, the casts throw InvalidCastException
            // or bind a field to the wrong column.
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
            // The detail order is JSDATE 0, WARD 1, ADMIN 2 and ADMOUT 3, then DAYTIMEWARD 4,
            // DAYTIMEADMIN 5 and DAYTIMEADMOUT 6. Each DAYTIME label therefore sits three indices
            // after its plain counterpart, and OLDWARD is last at index 7.
            this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.WARD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.ADMIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ADMOUT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.DAYTIMEWARD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.DAYTIMEADMIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.DAYTIMEADMOUT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.OLDWARD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
        }
		#endregion
	}
}
