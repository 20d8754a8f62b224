/*
 * Loads a report layout from an embedded .rpx resource and binds its sections and controls to
 * typed fields. The constructor calls InitializeReport, which loads the layout, fetches five
 * sections by name, and then casts report header, page header and Detail controls by position. The
 * page header holds six labels, with Line1 before them and Line2 and Line3 after them. Detail
 * holds two Labels at its ends and four TextBoxes between them.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICIwSumMain : DataDynamics.ActiveReports.ActiveReport
	{
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSearchDate;
        public PageHeader PageHeader;
        private Line Line1;
        public Label udept;
        public Label avgiwdate;
        public Label avgpaincome;
        public Label avgdayincome;
        public Label sumincome;
        public Label pacnt;
        private Line Line2;
        private Line Line3;
        public Detail Detail;
        public Label UDEPT;
        public TextBox AVGIWDATE;
        public TextBox AVGPAINCOME;
        public TextBox AVGDAYINCOME;
        public TextBox SUMINCOME;
        public Label PACNT;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        /// <summary>
        /// Binding happens here, so the fields are usable as soon as the object exists.
        /// </summary>
        public rep_FStatReps_ICIwSumMain()
		{
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Must run before the section lookups below, which read sections from the layout it
            // loads. The resource string must match the embedded resource name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICIwSumMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Line1 takes index 0, so the labels start at index 1. A different control order in
            // the .rpx breaks these positional casts.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.avgiwdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.avgpaincome = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.avgdayincome = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.sumincome = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            // UDEPT and PACNT are cast as Label and the four controls between them as TextBox, so
            // the Detail controls must keep that type order at indices 0 to 5.
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.AVGIWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.AVGPAINCOME = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.AVGDAYINCOME = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.SUMINCOME = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
        }


	}
}
