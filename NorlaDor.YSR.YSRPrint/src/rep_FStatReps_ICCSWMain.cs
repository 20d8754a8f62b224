/*
 * Builds a report whose sections and controls come from a layout resource rather than from code.
 * The constructor runs InitializeReport, which loads that layout and then binds each field to a
 * section by name and to a control by its position within that section. Every field is therefore
 * set once construction returns. Public fields let code outside the class reach the search labels
 * and the detail controls.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// rep_FStatReps_ICCSWMain에 대한 요약 설명입니다.
    /// </summary>
    public class rep_FStatReps_ICCSWMain : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// The report header holds three labels at indexes 0 to 2: the private Label2 followed by
        /// the two public search labels.
        /// </summary>
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSearchCondi;
        public Label lblSearchDate;
        /// <summary>
        /// Page header fields. The lower-case labels here are separate fields from the upper-case
        /// detail fields of the same spelling, because C# names are case-sensitive.
        /// </summary>
        public PageHeader PageHeader;
        private Line Line2;
        private Line Line1;
        private Label sumchunggu;
        private Label sumbonngy;
        private Label sumbongy;
        private Label sumrecvmoney;
        private Label pacnt;
        private Label cswgubun;
        private Label sumtotjinryobi;
        /// <summary>
        /// These are the detail controls at indexes 0 to 6. PACNT and CSWGUBUN are Labels and the
        /// other five are TextBoxes, matching the control types stored in the layout.
        /// </summary>
        public Detail Detail;
        public Label PACNT;
        public TextBox SUMRECVMONEY;
        public TextBox SUMBONGY;
        public TextBox SUMBONNGY;
        public TextBox SUMCHUNGGU;
        public Label CSWGUBUN;
        public TextBox SUMTOTJINRYOBI;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        public rep_FStatReps_ICCSWMain()
		{
            InitializeReport();
        }
		#region ActiveReports Designer generated code








        public void InitializeReport()
        {
            // The resource name must match the embedded .rpx name exactly, since every section and
            // control lookup below reads from the layout it loads.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICCSWMain.rpx");
            // Sections are assigned before any control, because the lines that follow read their
            // controls through these fields.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by index, so this order mirrors the layout. Reordering controls
            // there breaks a cast when the type changes. When the type stays the same, the wrong
            // control is bound without any error.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // Lines count as indexed controls. The two Lines take 0 and 1, so the header labels
            // start at index 2.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.sumchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.sumbonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.sumbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.sumrecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.cswgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.sumtotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.SUMRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.SUMBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.SUMBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.SUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.CSWGUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.SUMTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        }

        #endregion
    }
}
