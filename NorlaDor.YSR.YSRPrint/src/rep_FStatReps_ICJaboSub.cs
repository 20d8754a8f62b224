/*
 * Loads a report layout from an embedded .rpx resource and binds its sections and controls to
 * typed fields. The constructor runs InitializeReport, which loads the layout and then fetches
 * five sections by name. It casts four report header labels, thirteen page header controls and
 * eleven Detail controls by position. Because binding is positional, the control order saved in
 * the .rpx must match the indices used here.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Public fields give callers direct access to the bound controls. Private ones, such as the
	/// Lines and Label2, are bound but not exposed.
	/// </summary>
	public class rep_FStatReps_ICJaboSub : DataDynamics.ActiveReports.ActiveReport
	{
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSubCap;
        public Label lblSearchDate;
        public Label lblSearchCondi;
        public PageHeader PageHeader;
        public Label cno;
        public Label patient;
        public Label uname;
        public Label pregi;
        public Label address;
        private Line Line1;
        private Line Line2;
        public Label tel;
        public Label tel2;
        public Label totjinryobi1;
        public Label chunggu1;
        public Label bonngy1;
        public Label gubun;
        public Detail Detail;
        public Label CNO;
        public Label PATIENT;
        public Label PREGI;
        public Label ADDRESS;
        public Label TEL;
        public Label TEL2;
        public TextBox TOTJINRYOBI1;
        public TextBox CHUNGGU1;
        public TextBox BONNGY1;
        public Label UNAME;
        public Label GUBUN;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        /// <summary>
        /// Binding runs here, so no field is left unset after construction.
        /// </summary>
        public rep_FStatReps_ICJaboSub()
		{
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Must precede the section lookups, which read the sections this layout creates. The
            // resource string must match the embedded name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICJaboSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            // lblSubCap takes index 1, which places lblSearchDate and lblSearchCondi at indices 2
            // and 3. Removing it from the layout would shift both and misbind them.
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.uname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            // Line1 and Line2 sit at indices 5 and 6, between address and tel. The labels after
            // them start at 7.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.totjinryobi1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.chunggu1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.bonngy1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            // Detail controls are all Labels except indices 6 to 8, which must be TextBoxes for
            // these casts to succeed.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.TOTJINRYOBI1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.CHUNGGU1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.BONNGY1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            // UNAME is Detail index 9, although its page header counterpart uname is at index 2.
            // Each section keeps its own order, so indices cannot be copied across sections.
            this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
        }


	}
}
