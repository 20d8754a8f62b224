/*
 * Builds an ActiveReports report whose layout comes from an embedded .rpx resource rather than
 * from designer code. The constructor calls InitializeReport, which loads that layout, finds the
 * five sections by name, then casts each control to a field by its position within its section.
 * The public fields let other code set the header captions and reach the page-header and detail
 * controls after construction.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    ///	<summary>
    ///	Summary description for rep_FStatReps_JRNGYDetail.
    ///	</summary>
    public class rep_FStatReps_JRNGYDetail : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// Header printed once at the start of the report; its four labels sit at control indexes 0
        /// to 3.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        public DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSubCap;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        /// <summary>
        /// Column headings; each lowercase label here has an uppercase detail control with the same
        /// name.
        /// </summary>
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        public DataDynamics.ActiveReports.Label patient;
        public DataDynamics.ActiveReports.Label cno;
        /// <summary>
        /// Line5 and Line6 take page-header indexes 2 and 3, so the remaining heading labels start
        /// at index 4.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line5;
        private DataDynamics.ActiveReports.Line Line6;
        public DataDynamics.ActiveReports.Label djsdate;
        public DataDynamics.ActiveReports.Label dusecnt;
        public DataDynamics.ActiveReports.Label duseday;
        public DataDynamics.ActiveReports.Label duseamt;
        public DataDynamics.ActiveReports.Label dusetotamt;
        /// <summary>
        /// Section printed once for each data row; its seven controls are bound at indexes 0 to 6.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.TextBox DJSDATE;
        public DataDynamics.ActiveReports.Label DUSECNT;
        public DataDynamics.ActiveReports.Label DUSEDAY;
        public DataDynamics.ActiveReports.Label DUSEAMT;
        public DataDynamics.ActiveReports.TextBox DUSETOTAMT;
        /// <summary>
        /// Both footers are taken from Sections, but no controls are bound from them.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        /// <summary>
        /// Loads the per-patient detail layout. This report has no code-behind events, so the
        /// caller fills the labels and the data source.
        /// </summary>
        public rep_FStatReps_JRNGYDetail()
        {
            //
            // 필수적인 디자이너 지원이 이 호출에 필요합니다.
            //
            InitializeReport();
        }

        /// <summary>
        /// Binds fields by section and by index within it; the order must follow the control order
        /// in the embedded .rpx.
        /// </summary>
        public void InitializeReport()
        {
            // The resource name must match the embedded .rpx exactly, because the layout is
            // resolved from this assembly through GetType. Every later lookup reads the loaded
            // layout, so this call must come first.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRNGYDetail.rpx");
            // Sections are looked up by name, and these lookups must come before the control casts
            // below, which read each section's Controls collection.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Adding or removing a control in a section of the .rpx shifts every later index, so
            // these bindings must change together with the layout.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            // The header order is patient then cno, the reverse of the detail order CNO then
            // PATIENT, so these pairs sit at swapped indexes.
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.djsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.dusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.duseday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.duseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            // duseamt is bound to PageHeader.Controls[7] and dusetotamt to PageHeader.Controls[8],
            // following the declaration order of the header labels.
            this.dusetotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            // DJSDATE and DUSETOTAMT are TextBoxes, not Labels, and the casts must keep those
            // types or loading throws.
            this.DJSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.DUSECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.DUSEDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.DUSEAMT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.DUSETOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        }
    }
}
