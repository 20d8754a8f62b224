/*
 * Connects a report class to a layout stored in an .rpx resource. The constructor runs
 * InitializeReport, which loads the layout and copies its sections and their controls into fields,
 * finding sections by name and controls by index. The report header holds three labels, including
 * lblSearchDate and lblSearchName, which are public so callers can fill in the text they show.
 * Page-header captions and detail controls share names in different case, but the detail section
 * lists its controls in another order. Every binding depends on names and positions in the layout,
 * so the .rpx and this code have to be edited together.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class rep_FStatReps_JRVacNoteMain : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// These fields are null until InitializeReport runs from the constructor. Any other
        /// constructor must call it before the fields are used.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchName;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label patient;
        public DataDynamics.ActiveReports.Label father;
        public DataDynamics.ActiveReports.Label pregi;
        public DataDynamics.ActiveReports.Label tel;
        public DataDynamics.ActiveReports.Label yname;
        public DataDynamics.ActiveReports.Label vname;
        private DataDynamics.ActiveReports.Line Line4;
        public DataDynamics.ActiveReports.Label address;
        public DataDynamics.ActiveReports.Label chasu;
        public DataDynamics.ActiveReports.Label lotno;
        public DataDynamics.ActiveReports.Label site;
        public DataDynamics.ActiveReports.Label vdate;
        public DataDynamics.ActiveReports.Label tel2;
        public DataDynamics.ActiveReports.Label jinryosil;
        /// <summary>
        /// Detail has thirteen controls at indices 0 through 12, with VDATE first. The same-named
        /// lower-case vdate is the page header's control at index 12, so header and detail indices
        /// cannot be matched.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.TextBox VDATE;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label PREGI;
        public DataDynamics.ActiveReports.Label ADDRESS;
        public DataDynamics.ActiveReports.Label TEL;
        public DataDynamics.ActiveReports.Label FATHER;
        public DataDynamics.ActiveReports.Label VNAME;
        public DataDynamics.ActiveReports.Label YNAME;
        public DataDynamics.ActiveReports.Label CHASU;
        public DataDynamics.ActiveReports.Label LOTNO;
        public DataDynamics.ActiveReports.Label SITE;
        public DataDynamics.ActiveReports.Label TEL2;
        public DataDynamics.ActiveReports.Label JINRYOSIL;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public rep_FStatReps_JRVacNoteMain()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }

        #region ActiveReport Designer generated code




        public void InitializeReport()
        {
            // The layout must be loaded before any section or control lookup below, because those
            // collections are filled from it. The resource string must match the embedded .rpx
            // name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRVacNoteMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // The two footer sections are fetched but have no controls bound in this method.
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Report-header controls are bound by position 0 to 2. Moving or inserting a control
            // in the designer changes which field each label lands in.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchName = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // The page header mixes two Line controls, at indices 0 and 7, among thirteen Labels.
            // Each label's index therefore counts the lines before it, so address is at 8, not 7.
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.father = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.yname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.vname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.chasu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.lotno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.site = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.vdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.jinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            // VDATE is cast to TextBox, unlike the Label casts around it. If the layout changes
            // its type or position, this cast throws InvalidCastException.
            this.VDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.FATHER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.VNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.YNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.CHASU = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.LOTNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.SITE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            // JINRYOSIL at index 12 is the last detail control. A control added after it in the
            // layout stays unbound unless a field and a line are added here.
            this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
        }

        #endregion
    }
}
