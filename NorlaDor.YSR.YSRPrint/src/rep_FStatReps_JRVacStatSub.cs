/*
 * Binds a report class to an .rpx layout resource. The constructor runs InitializeReport, which
 * loads the layout and then picks out sections by name and controls by index. The report header's
 * lblSearchDate and lblSubCap are public so callers can set their text. The page header pairs
 * captions with upper-case detail controls, though not in the same order. Every cast depends on
 * the layout keeping each control's position and type.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class rep_FStatReps_JRVacStatSub : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// These fields are null until InitializeReport runs. The constructor calls it, so any
        /// other constructor must call it too.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSubCap;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label cno;
        public DataDynamics.ActiveReports.Label patient;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label gender;
        public DataDynamics.ActiveReports.Label birthday;
        public DataDynamics.ActiveReports.Label pregi;
        public DataDynamics.ActiveReports.Label address;
        public DataDynamics.ActiveReports.Label tel;
        public DataDynamics.ActiveReports.Label tel2;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label GENDER;
        public DataDynamics.ActiveReports.Label PREGI;
        public DataDynamics.ActiveReports.Label ADDRESS;
        public DataDynamics.ActiveReports.Label TEL;
        public DataDynamics.ActiveReports.TextBox BIRTHDAY;
        public DataDynamics.ActiveReports.Label TEL2;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public rep_FStatReps_JRVacStatSub()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }

        #region ActiveReport Designer generated code




        public void InitializeReport()
        {
            // The layout must be loaded before the lookups below, because the sections and their
            // Controls come from it. The resource string has to match the embedded .rpx name.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRVacStatSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            // PageFooter and ReportFooter are looked up, but none of their controls are bound.
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            // Line3 at index 3 splits the header captions, so gender through tel2 sit at 4 to 9.
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.gender = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.birthday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            // Detail order differs from the header's. The header has birthday at 5 and pregi at 6,
            // while the detail has PREGI at 3 and BIRTHDAY at 6, so the two sections cannot be
            // matched by position.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.GENDER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            // BIRTHDAY is the only TextBox in the detail section. If the layout changes its type
            // or moves it, this cast throws InvalidCastException.
            this.BIRTHDAY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
        }

        #endregion
    }
}
