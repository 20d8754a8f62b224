/*
 * Builds a report with a wide page header and a fifteen-column detail band, loaded from an
 * embedded layout. InitializeReport, called by the constructor, loads the layout, fetches the five
 * sections by name and then binds each control by index within its section. Most header labels and
 * all detail controls are public, so other code can set or read them directly. The field names do
 * not guarantee pairing with columns; the layout's control order decides which control each field
 * receives.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// rep_FStatReps_ICCreditCardMain에 대한 요약 설명입니다.
    /// </summary>
    public class rep_FStatReps_ICCreditCardMain : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// The report header has three labels, with lblSearchDate before lblSearchCondi at indexes
        /// 1 and 2.
        /// </summary>
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSearchDate;
        public Label lblSearchCondi;
        /// <summary>
        /// There are seventeen page header controls at indexes 0 to 16, with two Lines mixed in
        /// among the labels.
        /// </summary>
        public PageHeader PageHeader;
        private Line Line3;
        public Label day;
        public Label bc;
        public Label kookmin;
        public Label lg;
        public Label samsung;
        public Label amex;
        private Line Line4;
        public Label shinhan;
        public Label keb;
        public Label dongyang;
        public Label hyundai;
        public Label daysum;
        public Label lotte;
        public Label etc;
        private Label Label3;
        private Label Label4;
        /// <summary>
        /// There are fifteen detail controls at indexes 0 to 14. DDAY is the only Label and the
        /// rest are TextBoxes.
        /// </summary>
        public Detail Detail;
        public TextBox DBC;
        public TextBox DKOOKMIN;
        public TextBox DLG;
        public TextBox DSAMSUNG;
        public TextBox DAMEX;
        public TextBox DSHINHAN;
        public TextBox DKEB;
        public TextBox DDONGYANG;
        public TextBox DETC;
        public TextBox DDAYSUM;
        public Label DDAY;
        public TextBox DHYUNDAI;
        public TextBox DLOTTE;
        public TextBox DBonin;
        public TextBox DBigeub;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        /// <summary>
        /// The constructor's only job is to run InitializeReport, so fields are null only if that
        /// call throws.
        /// </summary>
        public rep_FStatReps_ICCreditCardMain()
		{
            InitializeReport();
        }
		#region ActiveReports Designer generated code







        public void InitializeReport()
        {
            // The layout is read from the embedded resource named here, within this type's
            // assembly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICCreditCardMain.rpx");
            // Section names are looked up as strings, so they must match the names saved in the
            // layout.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // These assignments only reuse the header section fetched above, which is why the
            // sections are bound first.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // Line3 takes index 0, so the day label is at 1 rather than 0.
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.day = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.bc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.kookmin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.lg = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.samsung = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.amex = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            // Line4 takes index 7 between amex and shinhan, so each header label after it is one
            // index higher than its position among labels.
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.shinhan = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.keb = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.dongyang = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.hyundai = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.daysum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.lotte = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.etc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            // Label3 and Label4 are the last two header controls and are kept private.
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            // The detail order differs from the header order. DETC and DDAYSUM come before DDAY,
            // and DHYUNDAI and DLOTTE follow it, so each index must be checked against the layout
            // rather than the header.
            this.DBC = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.DKOOKMIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.DLG = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.DSAMSUNG = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.DAMEX = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.DSHINHAN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.DKEB = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.DDONGYANG = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.DETC = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.DDAYSUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            // DDAY is cast to Label while its neighbours are TextBoxes. If the layout's type at
            // index 10 changes, this cast fails.
            this.DDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.DHYUNDAI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.DLOTTE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            // DBonin and DBigeub sit at the end of the Detail collection and have no same-named
            // header label.
            this.DBonin = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.DBigeub = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
        }

        #endregion
    }
}
