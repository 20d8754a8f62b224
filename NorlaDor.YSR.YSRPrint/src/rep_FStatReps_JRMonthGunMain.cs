/*
 * Loads a report layout from an embedded .rpx resource and binds typed fields to its sections and
 * controls in the order the layout stores them. The constructor runs InitializeReport, which calls
 * LoadLayout first and looks up the five sections by name. It then casts PageHeader controls 0 to
 * 12 and Detail controls 0 to 10 by position. Each PageHeader Label has an uppercase namesake in
 * Detail, but the two sections place GUBUN differently, so indices cannot be shared between them.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRMonthGunMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRMonthGunMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// All fields are bound by the time this constructor returns; a control whose type differs
		/// from its cast makes construction throw InvalidCastException.
		/// </summary>
		public rep_FStatReps_JRMonthGunMain()
		{
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        public DataDynamics.ActiveReports.Label gubun;
        public DataDynamics.ActiveReports.Label ilban;
        public DataDynamics.ActiveReports.Label area;
        public DataDynamics.ActiveReports.Label @public;
        public DataDynamics.ActiveReports.Label bohoone;
        public DataDynamics.ActiveReports.Label bohotwo;
        public DataDynamics.ActiveReports.Label jabo;
        public DataDynamics.ActiveReports.Label sanjae;
        public DataDynamics.ActiveReports.Label jaehae;
        public DataDynamics.ActiveReports.Label kongsang;
        public DataDynamics.ActiveReports.Label sum;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Detail Detail;
        /// <summary>
        /// All Detail fields are TextBoxes except GUBUN, which is a Label, and the casts in
        /// InitializeReport depend on exactly that split.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox ILBAN;
        public DataDynamics.ActiveReports.TextBox AREA;
        public DataDynamics.ActiveReports.TextBox PUBLIC;
        public DataDynamics.ActiveReports.TextBox BOHOONE;
        public DataDynamics.ActiveReports.TextBox BOHOTWO;
        public DataDynamics.ActiveReports.TextBox JABO;
        public DataDynamics.ActiveReports.TextBox SANJAE;
        public DataDynamics.ActiveReports.TextBox JAEHAE;
        public DataDynamics.ActiveReports.TextBox KONGSANG;
        public DataDynamics.ActiveReports.TextBox SUM;
        public DataDynamics.ActiveReports.Label GUBUN;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        public void InitializeReport()
        {
            // The layout must be embedded under exactly this resource name, and each Sections and
            // Controls lookup below only works after this call.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_JRMonthGunMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader indices 0 to 10 are Labels in declaration order, and 11 and 12 are the
            // two Lines; any other type at these positions makes its cast throw.
            this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.ilban = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.area = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.@public = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.bohoone = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bohotwo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.jabo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.sanjae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.jaehae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.kongsang = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
            // Detail starts with ILBAN at 0 rather than GUBUN, which is bound last at index 10,
            // while gubun is PageHeader index 0.
            this.ILBAN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.AREA = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.PUBLIC = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.BOHOONE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.BOHOTWO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.JABO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.SANJAE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.JAEHAE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.KONGSANG = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.SUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            // A control added after index 10 in the Detail layout still loads but has no field
            // here, and inserting one earlier shifts every binding after it.
            this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
        }

		#endregion
	}
}
