/*
 * Binds a report layout loaded from an embedded .rpx resource to typed fields. Construction runs
 * InitializeReport, which loads the layout and then takes five sections by name and controls by
 * index. The report header supplies three labels. The page header supplies five labels around
 * Lines at indices 0 and 3. Detail supplies three TextBoxes followed by two Labels.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICJaboMain : DataDynamics.ActiveReports.ActiveReport
	{
        private ReportHeader ReportHeader;
        private Label Label2;
        public Label lblSearchDate;
        public Label lblSearchCondi;
        public PageHeader PageHeader;
        private Line Line2;
        public Label u_name;
        public Label pacnt;
        private Line Line3;
        public Label totjinryobi;
        public Label bonngy;
        public Label chunggu;
        public Detail Detail;
        public TextBox CHUNGGU;
        public TextBox BONNGY;
        public TextBox TOTJINRYOBI;
        public Label U_NAME;
        public Label PACNT;
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        /// <summary>
        /// Loads and binds at construction, so every field is assigned before the report is used.
        /// </summary>
        public rep_FStatReps_ICJaboMain()
		{
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Has to come first, because the sections read below exist only once the layout is
            // loaded. The resource string must match the embedded name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICJaboMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // The Lines at indices 0 and 3 split the page header labels into index groups 1 to 2
            // and 4 to 6. Moving a Line in the designer shifts the labels after it.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.u_name = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            // Detail order differs from the page header: CHUNGGU is first here, while its header
            // label chunggu is last at index 6. Indices follow each section's own saved order.
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            // Cast as Labels, so Detail controls 3 and 4 in the layout must be Labels.
            this.U_NAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
        }


	}
}
