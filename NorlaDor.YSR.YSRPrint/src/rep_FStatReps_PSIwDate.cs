/*
 * Builds a report from an embedded .rpx layout and binds its sections and controls to fields.
 * InitializeReport loads the layout and takes the five sections by name. It then casts each
 * control by its position: fifteen in the PageHeader (thirteen Labels, then two Lines) and
 * thirteen in Detail (eleven Labels, then two TextBoxes). Column headings in the PageHeader repeat
 * on each page, while Detail controls print once per row. Because binding is positional,
 * reordering or inserting controls in the .rpx changes which field each control ends up in.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSIwDate : DataDynamics.ActiveReports.ActiveReport
	{
		
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label gender;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label age;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label pregi;
		public DataDynamics.ActiveReports.Label iwdate;
		public DataDynamics.ActiveReports.Label kname;
		public DataDynamics.ActiveReports.Label iwcnt;
		public DataDynamics.ActiveReports.Label twdate;
		public DataDynamics.ActiveReports.Label ward;
		public DataDynamics.ActiveReports.Label roomno;
		public DataDynamics.ActiveReports.Label uname;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label GENDER;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label PREGI;
		public DataDynamics.ActiveReports.Label AGE;
		public DataDynamics.ActiveReports.Label IWCNT;
		public DataDynamics.ActiveReports.Label KNAME;
		public DataDynamics.ActiveReports.Label UNAME;
		public DataDynamics.ActiveReports.Label ROOMNO;
		public DataDynamics.ActiveReports.Label WARD;
		public DataDynamics.ActiveReports.TextBox IWDATE;
		public DataDynamics.ActiveReports.TextBox TWDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        /// <summary>
        /// The section and control fields hold nothing until InitializeReport runs, so the
        /// constructor calls it before returning.
        /// </summary>
        public rep_FStatReps_PSIwDate()
		{
			// Required for Windows Form Designer support
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The resource must be embedded under exactly this name. It is found through the
            // assembly of the object's runtime type.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSIwDate.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // The thirteen header labels take indexes 0 to 12 in this order, and Line1 and Line2
            // take 13 and 14. A label inserted anywhere before the Lines shifts both of their
            // indexes.
            this.gender = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.iwdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.iwcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.twdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.ward = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.roomno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.uname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            // Detail order differs from the header. AGE is at 5 while age is at 3, and udept and
            // pregi move up to 3 and 4. The date controls move to the end of Detail, so header and
            // Detail indexes cannot be derived from each other.
            this.GENDER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.AGE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.IWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.ROOMNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.WARD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            // IWDATE and TWDATE are the only TextBoxes, at 11 and 12. Their header labels, iwdate
            // and twdate, sit at 6 and 9. A control inserted earlier in Detail shifts these two
            // indexes and breaks their casts.
            this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
        }

		#endregion
	}
}
