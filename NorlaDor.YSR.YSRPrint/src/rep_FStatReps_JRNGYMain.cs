/*
 * Defines a report that adds no logic beyond binding its layout. The constructor loads the layout
 * resource, and InitializeReport points the header labels, the column captions and the five detail
 * controls at the controls of the loaded sections. Because the fields are public, outside code can
 * set lblSearchDate and lblSearchCondi text and reach the detail controls once the report is
 * built.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    ///	<summary>
    ///	Summary description for rep_FStatReps_JRNGYMain.
    ///	</summary>
    public class rep_FStatReps_JRNGYMain : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// InitializeReport sets these fields, each by its position in a section's Controls
        /// collection.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label lbycode;
        public DataDynamics.ActiveReports.Label lbfacecode;
        public DataDynamics.ActiveReports.Label lbyname;
        public DataDynamics.ActiveReports.Label lbtotcnt;
        public DataDynamics.ActiveReports.Label lbtotamt;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label YCODE;
        public DataDynamics.ActiveReports.Label FACECODE;
        public DataDynamics.ActiveReports.Label YNAME;
        public DataDynamics.ActiveReports.Label TOTCNT;
        public DataDynamics.ActiveReports.TextBox TOTAMT;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        /// <summary>
        /// The layout is loaded in the constructor, so each instance is usable as soon as it is
        /// built.
        /// </summary>
        public rep_FStatReps_JRNGYMain()
        {
            //
            // 필수적인 디자이너 지원이 이 호출에 필요합니다.
            //
            InitializeReport();
        }

        /// <summary>
        /// Each cast assumes the control order in the layout resource. ReportHeader holds three
        /// labels; PageHeader holds two lines and then five labels; Detail holds four labels and a
        /// text box at index 4. Changing that order in the layout can throw InvalidCastException or
        /// bind a field to the wrong control. No event handler is wired here.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRNGYMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.lbycode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.lbfacecode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.lbyname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.lbtotcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.lbtotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.YCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.FACECODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.YNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.TOTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
        }
    }
}
