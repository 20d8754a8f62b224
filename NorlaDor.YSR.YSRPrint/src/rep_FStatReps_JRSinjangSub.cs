/*
 * Builds an ActiveReports report whose layout comes from an .rpx resource instead of code. The
 * constructor calls InitializeReport, which loads that layout and then copies its sections and
 * their controls into typed fields. Sections are found by name and controls by their position in
 * each section's Controls collection, so each field points at the right object only while the .rpx
 * keeps that order and those control types. Public fields such as lblSearchDate and the detail
 * controls let calling code set text or bind values after construction, before the report runs.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class rep_FStatReps_JRSinjangSub : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// These fields stay null until InitializeReport runs. The constructor calls it, so any
        /// added constructor must call it as well.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label cno;
        public DataDynamics.ActiveReports.Label patient;
        public DataDynamics.ActiveReports.Label kname;
        public DataDynamics.ActiveReports.Label pregi;
        public DataDynamics.ActiveReports.Label father;
        public DataDynamics.ActiveReports.Label udept;
        public DataDynamics.ActiveReports.Label tel;
        public DataDynamics.ActiveReports.Label lastvisit;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Label totjinryobi;
        private DataDynamics.ActiveReports.Label chunggu;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        /// <summary>
        /// Detail controls carry upper-case names that echo the lower-case page-header labels, but
        /// their positions differ. For example, kname is PageHeader.Controls[3] while KNAME is
        /// Detail.Controls[5], so the two sets cannot be paired by index.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label FATHER;
        public DataDynamics.ActiveReports.Label PREGI;
        public DataDynamics.ActiveReports.Label UDEPT;
        public DataDynamics.ActiveReports.Label KNAME;
        public DataDynamics.ActiveReports.Label TEL;
        public DataDynamics.ActiveReports.TextBox LASTVISIT;
        public DataDynamics.ActiveReports.Label TOTJINRYOBI;
        public DataDynamics.ActiveReports.Label CHUNGGU;
        public DataDynamics.ActiveReports.Label BONGY;
        public DataDynamics.ActiveReports.Label BONNGY;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public rep_FStatReps_JRSinjangSub()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }

        #region ActiveReport Designer generated code




        public void InitializeReport()
        {
            // LoadLayout must come first, because the Sections and Controls collections read below
            // are filled from this layout. The resource string has to match the embedded .rpx name
            // exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRSinjangSub.rpx");
            // Sections are looked up by name. Each explicit cast throws InvalidCastException if
            // the named section in the layout is of another kind.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // PageFooter and ReportFooter are fetched, but none of their controls are bound here.
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are bound by index, so adding, removing or reordering a control in the
            // designer shifts every later index. A Line landing where a Label is expected makes
            // the cast throw, while two swapped Labels bind silently to the wrong fields.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.father = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.lastvisit = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            // Line3 sits at index 9 between labels, so totjinryobi, chunggu, Label3 and Label4 are
            // at 10 to 13 rather than 9 to 12.
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.FATHER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            // Index 7 is the only TextBox in the detail section; every other detail control is
            // cast to Label. Changing its type in the layout means changing this cast and the
            // LASTVISIT field together.
            this.LASTVISIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.BONGY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.BONNGY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
        }

        #endregion
    }
}
