/*
 * Builds a report from a layout resource and binds its sections and controls to fields in the same
 * way as the main report. It has more columns: six labels and five TextBoxes in the detail band,
 * each paired with a lower-case header label. InitializeReport runs from the constructor, so the
 * public fields can be used as soon as an instance exists.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// rep_FStatReps_ICCSWSub에 대한 요약 설명입니다.
    /// </summary>
    public class rep_FStatReps_ICCSWSub : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// The report header has three labels. In this layout lblSearchDate sits at index 1 and
        /// lblSearchCondi at index 2, the reverse of the main report's order.
        /// </summary>
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSearchDate;
        public Label lblSearchCondi;
        /// <summary>
        /// There are fourteen page header controls at indexes 0 to 13. Header labels are made
        /// public up to tel2, while the later header labels stay private.
        /// </summary>
        public PageHeader PageHeader;
        public Label cno;
        public Label patient;
        public Label pregi;
        public Label address;
        private Line Line1;
        private Line Line2;
        public Label tel;
        public Label tel2;
        private Label totjinryobi;
        private Label chunggu;
        private Label bonngy;
        private Label bongy;
        private Label recvmoney;
        private Label outin;
        /// <summary>
        /// There are twelve detail controls at indexes 0 to 11. CNO through TEL2 and OUTIN are
        /// Labels, and the five controls in between are TextBoxes.
        /// </summary>
        public Detail Detail;
        public Label CNO;
        public Label PATIENT;
        public Label PREGI;
        public Label ADDRESS;
        public Label TEL;
        public Label TEL2;
        public TextBox TOTJINRYOBI;
        public TextBox CHUNGGU;
        public TextBox BONNGY;
        public TextBox BONGY;
        public TextBox RECVMONEY;
        public Label OUTIN;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        /// <summary>
        /// Building the report loads the layout immediately, so a missing or renamed resource makes
        /// construction itself fail.
        /// </summary>
        public rep_FStatReps_ICCSWSub()
		{
            InitializeReport();
        }
		#region ActiveReports Designer generated code









        public void InitializeReport()
        {
            // The resource name must stay in step with the embedded .rpx. Renaming or moving the
            // layout file requires changing this string.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICCSWSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            // PageFooter and ReportFooter are fetched, but no controls are bound from either one.
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // The indexes must follow the control order stored in the layout. A type mismatch
            // raises an InvalidCastException here.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            // Line1 and Line2 sit at indexes 4 and 5, between the address and tel labels. Adding
            // or removing a Line in the layout shifts every later header index.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.outin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            // Detail indexes restart at 0 because each section keeps its own Controls collection.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.OUTIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
        }

        #endregion
    }
}
