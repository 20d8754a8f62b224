/*
 * Ties a report class to an .rpx layout. The constructor calls InitializeReport, which loads the
 * layout and stores its sections and controls in fields, found by section name and control index.
 * The page header carries a row of captions, and the detail section has upper-case counterparts in
 * the same sequence. Two Line controls in the header shift the header indices against the detail
 * ones. Because each binding is positional, reordering controls in the designer either makes a
 * cast throw or binds a field to the wrong control.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class rep_FStatReps_JRVacStatMain : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// All of these fields are null until InitializeReport runs. The constructor calls it, and
        /// any new constructor needs to do the same.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line1;
        public DataDynamics.ActiveReports.Label vcode;
        public DataDynamics.ActiveReports.Label vname;
        public DataDynamics.ActiveReports.Label one;
        public DataDynamics.ActiveReports.Label two;
        public DataDynamics.ActiveReports.Label three;
        public DataDynamics.ActiveReports.Label four;
        public DataDynamics.ActiveReports.Label five;
        public DataDynamics.ActiveReports.Label six;
        public DataDynamics.ActiveReports.Label seven;
        public DataDynamics.ActiveReports.Label eight;
        public DataDynamics.ActiveReports.Label nine;
        public DataDynamics.ActiveReports.Label etc;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label sum;
        /// <summary>
        /// The thirteen detail controls are all Labels, cast at indices 0 through 12. A TextBox or
        /// Line placed among them in the layout would make the matching cast throw.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label VCODE;
        public DataDynamics.ActiveReports.Label VNAME;
        public DataDynamics.ActiveReports.Label ONE;
        public DataDynamics.ActiveReports.Label TWO;
        public DataDynamics.ActiveReports.Label THREE;
        public DataDynamics.ActiveReports.Label FOUR;
        public DataDynamics.ActiveReports.Label FIVE;
        public DataDynamics.ActiveReports.Label SIX;
        public DataDynamics.ActiveReports.Label SEVEN;
        public DataDynamics.ActiveReports.Label EIGHT;
        public DataDynamics.ActiveReports.Label NINE;
        public DataDynamics.ActiveReports.Label ETC;
        public DataDynamics.ActiveReports.Label SUM;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public rep_FStatReps_JRVacStatMain()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeReport();
        }


        public void InitializeReport()
        {
            // Loading comes first because Sections and each section's Controls are filled from
            // this layout. The resource string must match the embedded .rpx name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRVacStatMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // The footers are fetched by name, but none of their controls get fields here.
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Line1 occupies index 0, so each header label sits one place later than its detail
            // counterpart. For example, the header's one is at index 3 while the detail's ONE is
            // at index 2.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.vcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.vname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.one = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.two = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.three = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.four = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.five = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.six = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.seven = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.eight = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.nine = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.etc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            // Line2 at index 13 pushes sum to index 14. Its detail counterpart SUM is at index 12,
            // a gap of two rather than one.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            // Detail binding runs in the same caption order as the header: VCODE, VNAME, ONE to
            // NINE, ETC and SUM.
            this.VCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.VNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.ONE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.TWO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.THREE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.FOUR = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.FIVE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.SIX = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.SEVEN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.EIGHT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.NINE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.ETC = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.SUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
        }
    }
}
