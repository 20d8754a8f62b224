/*
 * Loads a report layout from an embedded .rpx resource and binds each declared section and control
 * field to the object that layout creates. The constructor calls InitializeReport, whose first
 * step, LoadLayout, has to come first because every later line reads Sections or a section's
 * Controls, and those exist only once the layout is loaded. Sections are matched by name, but
 * controls are matched by position, so the field list and the control order saved in the .rpx must
 * stay in step. Public fields let code holding an instance set or read those controls directly.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_AgeJsSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_AgeJsSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// All section and control fields are null until InitializeReport runs, and this
		/// constructor is where that happens; if a control in the layout is not of the type its
		/// cast expects, construction itself throws InvalidCastException.
		/// </summary>
		public rep_FStatReps_AgeJsSub()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
            InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

        /// <summary>
        /// Each section field is filled by a name lookup in Sections, so the strings used in
        /// InitializeReport have to match the section names stored in the layout.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSubCap;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        public DataDynamics.ActiveReports.Label hjadate;
        public DataDynamics.ActiveReports.Label hjinryosil;
        public DataDynamics.ActiveReports.Label hudept;
        public DataDynamics.ActiveReports.Label hpatient;
        public DataDynamics.ActiveReports.Label hcno;
        public DataDynamics.ActiveReports.Label hpregi;
        public DataDynamics.ActiveReports.Label htel2;
        public DataDynamics.ActiveReports.Label haddress;
        public DataDynamics.ActiveReports.Label htel;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Label hbirth;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label UDEPT;
        public DataDynamics.ActiveReports.Label JINRYOSIL;
        public DataDynamics.ActiveReports.Label PREGI;
        public DataDynamics.ActiveReports.Label TEL;
        public DataDynamics.ActiveReports.Label ADDRESS;
        public DataDynamics.ActiveReports.Label TEL2;
        /// <summary>
        /// JSDATE is the only TextBox among this report's detail fields, so Detail index 8 must
        /// hold a TextBox, while indices 0 to 7 and 9 must hold Labels.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox JSDATE;
        public DataDynamics.ActiveReports.Label BIRTH;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public void InitializeReport()
        {
            // The layout is looked up as a resource through this report's own type, so the .rpx
            // has to be embedded under exactly this name; every line after this one depends on
            // what it loads.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_AgeJsSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader controls are taken by index; if the .rpx adds or reorders controls, a
            // field silently picks up a different Label, or the cast throws InvalidCastException
            // when the types differ.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.hjadate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.hjinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.hudept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.hpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            // Header and detail orders are independent: hcno is PageHeader index 4 while CNO is
            // Detail index 0, so reordering one section calls for no change to the other section's
            // indices.
            this.hcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.hpregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.htel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.haddress = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.htel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            // Indices 9 and 10 must be Line controls, and hbirth follows them at 11.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            this.hbirth = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.BIRTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
        }

		#endregion
	}
}
