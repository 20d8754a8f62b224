/*
 * Binds a report class to a stored ActiveReports layout and exposes its sections and controls as
 * fields. The constructor calls InitializeReport, which first loads the layout by resource name.
 * It then fetches the five sections by name and each control by its position within its section,
 * so every field is set before the constructor returns. Page-header labels such as age and cho sit
 * alongside detail controls such as AGE and CHO. The detail section supplies six labels and two
 * text boxes.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_AgeJsMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Section and control fields stay null until InitializeReport assigns them. The public
		/// ones let code outside this class reach those controls directly.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label age;
		public DataDynamics.ActiveReports.Label cho;
		public DataDynamics.ActiveReports.Label jae;
		public DataDynamics.ActiveReports.Label male;
		public DataDynamics.ActiveReports.Label female;
		public DataDynamics.ActiveReports.Label sum;
		public DataDynamics.ActiveReports.Label totjinryobi;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label bonngy;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// C# is case-sensitive, so AGE, SUM and the other upper-case detail fields are distinct
		/// members from the lower-case page-header labels. Giving a header field and a detail field
		/// the same spelling would not compile.
		/// </summary>
		public DataDynamics.ActiveReports.Label AGE;
		public DataDynamics.ActiveReports.Label SUM;
		public DataDynamics.ActiveReports.Label FEMALE;
		public DataDynamics.ActiveReports.Label MALE;
		public DataDynamics.ActiveReports.Label JAE;
		public DataDynamics.ActiveReports.Label CHO;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
		public DataDynamics.ActiveReports.TextBox BONNGY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_AgeJsMain()
		{
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The layout must load first, because the Sections lookups below read the sections it
            // creates.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_AgsJsMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by index, so these positions must match the control order in the
            // layout. Moving a control in the designer shifts the indices, and a field then either
            // binds to the wrong control or fails its cast with InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.male = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.female = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.AGE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.SUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.FEMALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.MALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            // Detail indices 6 and 7 are cast to TextBox, not Label, so those two layout controls
            // must be text boxes for the casts to succeed.
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
        }
		#endregion
	}
}
