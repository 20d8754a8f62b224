/*
 * Loads an embedded .rpx layout for a statistics report and maps its sections and controls onto
 * typed fields that outside code can reach. The constructor calls InitializeReport, which loads
 * the layout before reading Sections by name and each control by index. PageHeader supplies twelve
 * controls (ten heading labels and two lines) and Detail eleven row controls, so the bindings hold
 * only while the .rpx keeps that order. These are the same controls found at the first twelve
 * header and eleven detail positions of rep_FStatReps_ICEachPerMonthIncludeTaxMain.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Overrides nothing from ActiveReport; its only work is mapping controls of the loaded layout
    /// to fields.
    /// </summary>
    public class rep_FStatReps_ICEachPerMonthMain : DataDynamics.ActiveReports.ActiveReport
    {
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        /// <summary>
        /// PageHeader and Detail are public, so callers can reach the sections themselves;
        /// ReportHeader and the footers stay private.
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
        /// <summary>
        /// Detail repeats once per data record, so its fields show one row's values. LBCHO, LBJAE,
        /// LBPACNT and LBMONTH are Labels and the rest are TextBoxes.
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
        /// <summary>
        /// The footers are looked up, but no controls are bound from them.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        /// <summary>
        /// Every field is bound by the time the constructor returns, so callers can set label text
        /// right after creating the report.
        /// </summary>
        public rep_FStatReps_ICEachPerMonthMain()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeReport();
        }

        /// <summary>
        /// LoadLayout has to come first, because Sections and Controls are read from the layout it
        /// loads.
        /// </summary>
        public void InitializeReport()
        {
            // The string is the embedded resource name of the .rpx. If it no longer matches, the
            // layout cannot load and none of the bindings below can succeed.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICEachPerMonthMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader controls are read by position: 0 is Label2, and 1 and 2 are the public
            // labels lblSearchDate and lblSearchCondi.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader positions 0 and 3 are Line controls and the other ten are heading Labels.
            // If the type at any index changes, that cast throws InvalidCastException.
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
            // Detail positions 0 to 10 follow the saved layout order, which differs from the
            // header order: LBMONTH is Detail index 8, while month is PageHeader index 1.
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
        }
    }
}
