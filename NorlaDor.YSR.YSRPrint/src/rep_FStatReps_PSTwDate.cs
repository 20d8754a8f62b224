/*
 * Binds a layout kept as an embedded .rpx resource to typed fields for its sections and controls.
 * The constructor calls InitializeReport, which loads the layout, takes five sections by name and
 * reads controls by position from the report header, page header and detail sections. Unlike the
 * other reports here, the detail controls are not stored in the same order as their page header
 * counterparts, so an index must be checked section by section. Only the report header, its
 * Label2, the two lines and the footers are private.
 */
namespace NorlaDor.YSR.YSRPrint
{

	/// <summary>
	/// Summary description for rep_FStatReps_PSTwDate.
	/// </summary>
	public class rep_FStatReps_PSTwDate : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// InitializeReport is called here so every field is set before the instance is returned.
		/// </summary>
		public rep_FStatReps_PSTwDate()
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
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        /// <summary>
        /// Header fields are lower case and detail fields upper case with the same spelling; C#
        /// treats cno and CNO as two distinct fields.
        /// </summary>
        public DataDynamics.ActiveReports.Label cno;
        public DataDynamics.ActiveReports.Label patient;
        public DataDynamics.ActiveReports.Label gender;
        public DataDynamics.ActiveReports.Label age;
        public DataDynamics.ActiveReports.Label pregi;
        public DataDynamics.ActiveReports.Label udept;
        public DataDynamics.ActiveReports.Label iwdate;
        public DataDynamics.ActiveReports.Label twdate;
        public DataDynamics.ActiveReports.Label iwcnt;
        public DataDynamics.ActiveReports.Label kname;
        public DataDynamics.ActiveReports.Label ward;
        public DataDynamics.ActiveReports.Label roomno;
        public DataDynamics.ActiveReports.Label uname;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label UNAME;
        public DataDynamics.ActiveReports.Label ROOMNO;
        public DataDynamics.ActiveReports.Label WARD;
        public DataDynamics.ActiveReports.Label KNAME;
        public DataDynamics.ActiveReports.Label IWCNT;
        public DataDynamics.ActiveReports.Label UDEPT;
        public DataDynamics.ActiveReports.Label PREGI;
        public DataDynamics.ActiveReports.Label AGE;
        public DataDynamics.ActiveReports.Label GENDER;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label CNO;
        /// <summary>
        /// IWDATE and TWDATE are TextBox fields, so the .rpx must hold TextBox controls at Detail
        /// 11 and 12, while iwdate and twdate in the page header are Labels.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox IWDATE;
        public DataDynamics.ActiveReports.TextBox TWDATE;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx exactly, including its non-ASCII
			// folder segment.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSTwDate.rpx");
			// Sections are looked up by name and assigned before any control, since every control
			// read below goes through one of them.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// The page header runs cno, patient, gender, age, pregi, udept, iwdate, twdate, iwcnt,
			// kname, ward, roomno and uname at indices 0 to 12.
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.gender = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.iwdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.twdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.iwcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.ward = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.roomno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.uname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			// The lines come after all thirteen labels, at 13 and 14, so any label added before
			// them moves both.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
			// Detail order differs from the header: UNAME is at 0 while uname is at 12, and CNO at
			// 10 while cno is at 0, with the two date TextBoxes last.
			this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.ROOMNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.WARD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.IWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.AGE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.GENDER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			// The casts at 11 and 12 throw if the designer turns either of these controls into a
			// Label or places a Label at those positions.
			this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
		}

		#endregion
	}
}
