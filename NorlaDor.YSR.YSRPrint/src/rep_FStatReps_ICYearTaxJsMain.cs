/*
 * Loads a report layout from an embedded .rpx resource and binds fields to its sections and
 * controls, so other code can work with the report through typed members. InitializeReport, run by
 * the constructor, first calls LoadLayout, then looks up the five sections by name, then casts
 * each control by its numeric position in its section. The PageHeader holds only Labels and Lines,
 * while the Detail section mixes Labels and TextBoxes. Both the order and the control type at
 * every index are therefore fixed by this class, and editing the layout file means revisiting the
 * matching index lines here.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_ICYearTaxJsMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_ICYearTaxJsMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Fields are usable once this constructor returns and are null before InitializeReport has
		/// run; a control whose type differs from its cast makes the constructor throw
		/// InvalidCastException.
		/// </summary>
		public rep_FStatReps_ICYearTaxJsMain()
		{
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

        /// <summary>
        /// ReportHeader, PageFooter and ReportFooter are private, whereas PageHeader and Detail are
        /// public, so outside code can reach those two sections directly but not the others.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        /// <summary>
        /// These are public, unlike Label2, so code holding the report can set their text; they are
        /// bound to ReportHeader indices 1 and 2.
        /// </summary>
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        /// <summary>
        /// recvjaehe and jaehecnt are the first two PageHeader controls, at indices 0 and 1, while
        /// their uppercase namesakes JAEHECNT and RECVJAEHE are the last two Detail controls, at 12
        /// and 13; the two sections follow separate orderings.
        /// </summary>
        private DataDynamics.ActiveReports.Label recvjaehe;
        private DataDynamics.ActiveReports.Label jaehecnt;
        private DataDynamics.ActiveReports.Label Label10;
        public DataDynamics.ActiveReports.Label month;
        public DataDynamics.ActiveReports.Label gubun;
        public DataDynamics.ActiveReports.Label bohumcnt;
        public DataDynamics.ActiveReports.Label recvbohum;
        public DataDynamics.ActiveReports.Label bohocnt;
        public DataDynamics.ActiveReports.Label jabocnt;
        public DataDynamics.ActiveReports.Label sanjaecnt;
        public DataDynamics.ActiveReports.Label cntsum;
        public DataDynamics.ActiveReports.Label recvboho;
        public DataDynamics.ActiveReports.Label recvjabo;
        public DataDynamics.ActiveReports.Label recvsanjae;
        public DataDynamics.ActiveReports.Label recvsum;
        private DataDynamics.ActiveReports.Label Label24;
        /// <summary>
        /// Line1 to Line16 map in numeric order onto PageHeader indices 16 to 31, and each of those
        /// positions must hold a Line or its cast throws.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.Line Line5;
        private DataDynamics.ActiveReports.Line Line6;
        private DataDynamics.ActiveReports.Line Line7;
        private DataDynamics.ActiveReports.Line Line8;
        private DataDynamics.ActiveReports.Line Line9;
        private DataDynamics.ActiveReports.Line Line10;
        private DataDynamics.ActiveReports.Line Line11;
        private DataDynamics.ActiveReports.Line Line12;
        private DataDynamics.ActiveReports.Line Line13;
        private DataDynamics.ActiveReports.Line Line14;
        private DataDynamics.ActiveReports.Line Line15;
        private DataDynamics.ActiveReports.Line Line16;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label GUBUN;
        public DataDynamics.ActiveReports.Label BOHUMCNT;
        public DataDynamics.ActiveReports.Label BOHOCNT;
        /// <summary>
        /// Every RECV field in Detail is a TextBox and every count field is a Label; changing a
        /// control's type in the layout without changing its cast here makes InitializeReport throw
        /// InvalidCastException.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox RECVBOHUM;
        public DataDynamics.ActiveReports.Label JABOCNT;
        public DataDynamics.ActiveReports.Label SANJAECNT;
        public DataDynamics.ActiveReports.Label CNTSUM;
        public DataDynamics.ActiveReports.TextBox RECVBOHO;
        public DataDynamics.ActiveReports.TextBox RECVJABO;
        public DataDynamics.ActiveReports.TextBox RECVSANJAE;
        public DataDynamics.ActiveReports.TextBox RECVSUM;
        public DataDynamics.ActiveReports.Label MONTH;
        public DataDynamics.ActiveReports.Label JAEHECNT;
        public DataDynamics.ActiveReports.TextBox RECVJAEHE;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public void InitializeReport()
        {
            // The resource name must match the embedded .rpx exactly, including its folder
            // segments; moving or renaming the file in the project changes the name it is embedded
            // under.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICYearTaxJsMain.rpx");
            // Section lookups go by name, so their order among themselves does not matter, but all
            // of them must follow LoadLayout.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader is read from index 0 through 31 with no gaps; inserting a control before
            // any of these positions in the .rpx shifts every later binding by one.
            this.recvjaehe = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.jaehecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.recvbohum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.jabocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.sanjaecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.cntsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.recvboho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.recvjabo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.recvsanjae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.recvsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[28]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
            this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
            // Detail indices 0 to 13 follow the layout, not the header: MONTH sits at 11 after the
            // totals, while month is PageHeader index 3.
            this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.RECVBOHUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.JABOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.SANJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.CNTSUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.RECVBOHO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.RECVJABO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.RECVSANJAE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.RECVSUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.JAEHECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            // RECVJAEHE at 13 is the last bound Detail control; a control placed after it in the
            // layout still loads but gets no field here.
            this.RECVJAEHE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
        }

		#endregion
	}
}
