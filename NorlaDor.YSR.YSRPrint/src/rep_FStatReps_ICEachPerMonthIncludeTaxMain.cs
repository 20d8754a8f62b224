/*
 * Loads a fixed ActiveReports layout from an embedded .rpx resource and exposes its sections and
 * controls as typed fields, so other code can fill and print the report. The constructor runs
 * InitializeReport. That method loads the layout first, then looks up the five sections by name
 * and each control by its position within its section. The bindings therefore depend on the
 * control order saved in the .rpx: PageHeader supplies fifteen controls and Detail fourteen.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Adds no rendering or data logic to ActiveReport; its only work is mapping controls of the
    /// loaded layout onto the fields below.
    /// </summary>
    public class rep_FStatReps_ICEachPerMonthIncludeTaxMain : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// ReportHeader prints once at the start of the report. Its three controls are Label2 and
        /// the two public labels lblSearchDate and lblSearchCondi, which callers can reach after
        /// construction.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        /// <summary>
        /// PageHeader repeats on each page. Its Label fields are column headings, and two Line
        /// controls sit among them at indexes 0 and 3.
        /// </summary>
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label month;
        public DataDynamics.ActiveReports.Label totjinryobi;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label recvmoney;
        public DataDynamics.ActiveReports.Label bongy;
        public DataDynamics.ActiveReports.Label bonngy;
        public DataDynamics.ActiveReports.Label cho;
        public DataDynamics.ActiveReports.Label jae;
        public DataDynamics.ActiveReports.Label pacnt;
        public DataDynamics.ActiveReports.Label perjinryobi;
        public DataDynamics.ActiveReports.Label totprice;
        public DataDynamics.ActiveReports.Label tottaxjinryobi;
        public DataDynamics.ActiveReports.Label taxbill;
        public DataDynamics.ActiveReports.Label taxcard;
        /// <summary>
        /// Detail is rendered once per data record, so the fields below show the current row's
        /// values. LBCHO, LBJAE, LBPACNT and LBMONTH are Labels and the rest are TextBoxes,
        /// matching the control types saved in the layout.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.TextBox LBTOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox LBRECVMONEY;
        public DataDynamics.ActiveReports.TextBox LBBONGY;
        public DataDynamics.ActiveReports.TextBox LBBONNGY;
        public DataDynamics.ActiveReports.TextBox LBPERJINRYOBI;
        public DataDynamics.ActiveReports.Label LBCHO;
        public DataDynamics.ActiveReports.Label LBJAE;
        public DataDynamics.ActiveReports.Label LBPACNT;
        public DataDynamics.ActiveReports.Label LBMONTH;
        public DataDynamics.ActiveReports.TextBox LBTOTPRICE;
        public DataDynamics.ActiveReports.TextBox LBCHUNGGU;
        public DataDynamics.ActiveReports.TextBox TOTTAXJINRYOBI;
        public DataDynamics.ActiveReports.TextBox TAXBILL;
        public DataDynamics.ActiveReports.TextBox TAXCARD;
        /// <summary>
        /// The footers are fetched from Sections, but none of their controls are bound here.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        /// <summary>
        /// Because InitializeReport runs here, every field is already bound when the constructor
        /// returns.
        /// </summary>
        public rep_FStatReps_ICEachPerMonthIncludeTaxMain()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeReport();
        }

        /// <summary>
        /// The order of steps matters: Sections and each section's Controls are read from the
        /// layout, so LoadLayout must run before any lookup.
        /// </summary>
        public void InitializeReport()
        {
            // The string is the embedded resource name of the .rpx, read from the assembly of
            // this.GetType(); it must match the embedded name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICEachPerMonthIncludeTaxMain.rpx");
            // Sections are found by the names stored in the layout, so renaming a section in the
            // designer breaks these lookups.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by index, not by name. If the controls in the .rpx are reordered,
            // a field gets the wrong control, or the cast throws InvalidCastException when the
            // type at that index changes.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.perjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.totprice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            // Indexes 12 to 14 are the three headings beyond those bound by
            // rep_FStatReps_ICEachPerMonthMain, whose PageHeader bindings stop at index 11.
            this.tottaxjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.taxbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.taxcard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            // Detail indexes follow the saved layout order, not the header order. For example, the
            // Label at Controls[8] becomes LBMONTH, while its heading month sits at PageHeader
            // index 1.
            this.LBTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.LBRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.LBBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.LBBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.LBPERJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.LBCHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.LBJAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.LBPACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.LBMONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.LBTOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.LBCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            // Indexes 11 to 13 bind the three value boxes whose names pair with the extra headings
            // tottaxjinryobi, taxbill and taxcard.
            this.TOTTAXJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.TAXBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.TAXCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
        }
    }
}
