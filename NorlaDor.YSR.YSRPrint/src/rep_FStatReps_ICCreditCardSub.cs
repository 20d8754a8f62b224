/*
 * Builds a report with eleven page header controls and nine detail controls, loaded from an
 * embedded layout. The constructor runs InitializeReport, which loads the layout, takes the five
 * sections by name and binds each field by its index within its section. Public labels and
 * TextBoxes are exposed for use outside the class.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// rep_FStatReps_ICCreditCardSub에 대한 요약 설명입니다.
    /// </summary>
    public class rep_FStatReps_ICCreditCardSub : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// The report header holds Label2, lblSearchDate and lblSearchCondi at indexes 0, 1 and 2.
        /// </summary>
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSearchDate;
        public Label lblSearchCondi;
        /// <summary>
        /// The page header has two Lines at indexes 0 and 5, with labels filling the other nine
        /// slots.
        /// </summary>
        public PageHeader PageHeader;
        private Line Line1;
        public Label cno;
        public Label patient;
        public Label cardappday;
        public Label cardtype;
        private Line Line2;
        public Label cardsnp;
        public Label appno;
        public Label bongy;
        public Label bonngy;
        public Label father;
        /// <summary>
        /// Detail fields are declared in layout order. DCARDSNP, DCARDAPPDAY, DBONGY and DBONNGY
        /// are TextBoxes, and the rest are Labels.
        /// </summary>
        public Detail Detail;
        public Label DCNO;
        public TextBox DCARDSNP;
        public Label DPATIENT;
        public Label DCARDTYPE;
        public Label DAPPNO;
        public TextBox DCARDAPPDAY;
        public TextBox DBONGY;
        public TextBox DBONNGY;
        public Label DFATHER;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        public rep_FStatReps_ICCreditCardSub()
		{
            InitializeReport();
        }

		#region ActiveReports Designer generated code


        public void InitializeReport()
        {
            // The whole binding below depends on this layout. Changing the control order in the
            // .rpx without updating these indexes breaks the binding.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICCreditCardSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // Because Line1 is at index 0, cno starts the header labels at index 1.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.cardappday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.cardtype = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            // Line2 at index 5 shifts cardsnp and every later header label up by one.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.cardsnp = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.appno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.father = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            // In the detail band DCARDSNP sits at index 1, right after DCNO, which is not its
            // header position. Each detail index is matched to the layout, not to the header.
            this.DCNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.DCARDSNP = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.DPATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.DCARDTYPE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.DAPPNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            // Indexes 5 to 7 are TextBoxes, and index 8 returns to a Label. A swap in the layout's
            // types at these slots makes the casts throw.
            this.DCARDAPPDAY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.DBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.DBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.DFATHER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
        }

        #endregion
    }
}
