/*
 * Builds a second report the same way: it loads its layout from an embedded resource, then binds
 * the sections and controls to typed fields. The constructor calls InitializeReport, so the fields
 * are set once construction returns. Each lowercase label in the page header has a matching
 * uppercase field in the detail section, in the same order. The two lines appear only in the
 * header.
 */
namespace NorlaDor.YSR.YSRPrint
{
	#region Using Directives

	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;

	#endregion

	///<summary>
    /// rep_FStatReps_MNWardRateSub에 대한 요약 설명입니다.
	///</summary>
    public class rep_FStatReps_MNWardRateSub : DataDynamics.ActiveReports.ActiveReport
	{
		#region Controls

        private ReportHeader ReportHeader;
        /// <summary>
        /// In this layout lblSearchDate is the first report header control and Label2 the second,
        /// the reverse of the main report. The two layouts therefore can't be swapped.
        /// </summary>
        public Label lblSearchDate;
		private Label Label2;
        public PageHeader PageHeader;
		public Label iwdate;
        public Label cno;
		public Label patient;
        public Label udept;
        public Label pregi;
		private Line Line3;
		private Line Line4;
        public Label gender;
        public Label age;
        public Label kname;
        public Label ward;
        public Label roomno;
        public Label uname;
        /// <summary>
        /// Declared with new, so it hides an inherited member named Detail. Access through the base
        /// type reaches that member instead of this field.
        /// </summary>
        public new Detail Detail;
		/// <summary>
		/// This is the only TextBox in the detail section. The other ten detail fields are Labels.
		/// </summary>
		public TextBox IWDATE;
		public Label CNO;
		public Label PATIENT;
		public Label UDEPT;
		public Label PREGI;
        public Label GENDER;
        public Label AGE;
        public Label KNAME;
        public Label WARD;
        public Label ROOMNO;
        public Label UNAME;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;
		#endregion

        public rep_FStatReps_MNWardRateSub()
		{
            InitializeReport();
		}

        #region ActiveReport Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeReport()
        {
            // The resource name must match the embedded layout exactly. Every lookup after this
            // reads sections and controls that this call creates.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.경영통계.rep_FStatReps_MNWardRateSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Page header controls are read at indexes 0 to 12, with the two lines at 5 and 6
            // between the label groups. Adding a control to the layout shifts every later index,
            // and a type mismatch makes the cast throw.
            this.iwdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.gender = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.ward = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.roomno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.uname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            // Detail indexes run from 0 to 10 with no gaps. They follow the same order as the page
            // header labels once the two lines are skipped, so the header and detail layouts have
            // to change together.
            this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.GENDER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.AGE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.WARD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.ROOMNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
        }
        #endregion
    }
}
