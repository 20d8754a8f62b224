/*
 * Loads a report layout from an embedded .rpx resource and binds its sections and controls to
 * typed fields. It follows the same steps as the other report classes in this namespace: load the
 * layout, look up sections by name, then cast controls by index. Compared with
 * rep_FStatReps_ICYearTaxJsMain it declares fewer header and detail fields, and its indices are
 * renumbered so each section is still read without gaps. Because of that renumbering, an index
 * that is right for one of these classes is not right for the other, even where field names match.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_ICYearTaxMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_ICYearTaxMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// This runs InitializeReport so every field is bound before the instance is handed back;
		/// until then the fields are null.
		/// </summary>
		public rep_FStatReps_ICYearTaxMain()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
            InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        /// <summary>
        /// These are public so code holding the report can set these ReportHeader labels, at
        /// indices 1 and 2.
        /// </summary>
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Label Label10;
        public DataDynamics.ActiveReports.Label month;
        public DataDynamics.ActiveReports.Label gubun;
        public DataDynamics.ActiveReports.Label bohumcnt;
        public DataDynamics.ActiveReports.Label recvbohum;
        public DataDynamics.ActiveReports.Label bohocnt;
        public DataDynamics.ActiveReports.Label cntsum;
        public DataDynamics.ActiveReports.Label recvboho;
        public DataDynamics.ActiveReports.Label recvsum;
        private DataDynamics.ActiveReports.Label Label24;
        /// <summary>
        /// The Line names skip numbers (1 to 4, 8 to 12, then 16), yet they are bound to
        /// consecutive PageHeader indices 10 to 19; the number in a name says nothing about its
        /// position.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.Line Line8;
        private DataDynamics.ActiveReports.Line Line9;
        private DataDynamics.ActiveReports.Line Line10;
        private DataDynamics.ActiveReports.Line Line11;
        private DataDynamics.ActiveReports.Line Line12;
        private DataDynamics.ActiveReports.Line Line16;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label GUBUN;
        public DataDynamics.ActiveReports.Label BOHUMCNT;
        public DataDynamics.ActiveReports.Label BOHOCNT;
        /// <summary>
        /// RECVBOHUM, RECVBOHO and RECVSUM are TextBoxes and the other Detail fields are Labels;
        /// the casts in InitializeReport rely on those types.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox RECVBOHUM;
        public DataDynamics.ActiveReports.Label CNTSUM;
        public DataDynamics.ActiveReports.TextBox RECVBOHO;
        public DataDynamics.ActiveReports.TextBox RECVSUM;
        public DataDynamics.ActiveReports.Label MONTH;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        public void InitializeReport()
        {
            // The .rpx must be embedded under exactly this name, in the same folder segment as the
            // ICYearTaxJsMain layout; all later lines depend on what this call loads.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICYearTaxMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // Label10 is at PageHeader index 0 here, while in the ICYearTaxJsMain layout two
            // labels come before it; each class's indices apply only to its own .rpx.
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.recvbohum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.cntsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.recvboho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.recvsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
            // Detail is read from index 0 to 7, with MONTH last at 7, whereas month is PageHeader
            // index 1; the header and detail orders are independent.
            this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.RECVBOHUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.CNTSUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.RECVBOHO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.RECVSUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
        }

		#endregion
	}
}
