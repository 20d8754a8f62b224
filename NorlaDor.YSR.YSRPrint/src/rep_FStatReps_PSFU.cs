/*
 * Builds a report from an embedded .rpx layout and binds its sections and controls to fields by
 * position. InitializeReport loads the layout, takes the five sections by name, and then casts
 * each control by its index. Most PageHeader labels are private, so outside code can reach only
 * lblSearchDate, patient and cno among the header labels. All nine Detail controls are public. The
 * Detail controls print once per row; the header labels print on each page.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSFU : DataDynamics.ActiveReports.ActiveReport
	{
		
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label patient;
		private DataDynamics.ActiveReports.Label fudate;
		public DataDynamics.ActiveReports.Label cno;
		private DataDynamics.ActiveReports.Label birthday;
		private DataDynamics.ActiveReports.Label writeruid;
		private DataDynamics.ActiveReports.Label tel;
		private DataDynamics.ActiveReports.Label jinryosil;
		private DataDynamics.ActiveReports.Label address;
		private DataDynamics.ActiveReports.Label memo;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label WRITERUID;
		public DataDynamics.ActiveReports.Label TEL;
		public DataDynamics.ActiveReports.Label ADDRESS;
		public DataDynamics.ActiveReports.TextBox JINRYOSIL;
		public DataDynamics.ActiveReports.TextBox MEMO;
		public DataDynamics.ActiveReports.TextBox FUDATE;
		public DataDynamics.ActiveReports.TextBox BIRTHDAY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        /// <summary>
        /// Control fields are null until InitializeReport binds them, so the constructor runs it
        /// immediately.
        /// </summary>
        public rep_FStatReps_PSFU()
		{
			// Required for Windows Form Designer support
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The resource name must equal the embedded file's name. The lookup goes through the
            // runtime type's assembly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSFU.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            // fudate, birthday, writeruid, tel, jinryosil, address and memo are private. Only the
            // field modifier limits access to them; the binding here is the same for private and
            // public fields.
            this.fudate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.birthday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.writeruid = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.jinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.memo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            // The two Lines come last in the PageHeader, at 9 and 10, after all nine labels. A
            // label added at the end of the layout would therefore push past them rather than
            // shift them.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.WRITERUID = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            // Indexes 0 to 4 are Labels and 5 to 8 TextBoxes. JINRYOSIL, MEMO, FUDATE and BIRTHDAY
            // are TextBoxes, while the header labels with matching names are Labels. Control types
            // must therefore be checked per section.
            this.JINRYOSIL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.MEMO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.FUDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.BIRTHDAY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
        }

		#endregion
	}
}
