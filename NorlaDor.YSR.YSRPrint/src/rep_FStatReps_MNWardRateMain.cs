/*
 * Builds a report whose sections and controls come from a layout resource, not from code. The
 * constructor runs InitializeReport, which loads the layout, then reads each section by name and
 * each control by position into typed fields. Callers can use the public fields to fill or change
 * controls before the report runs. Every field stays null until that load finishes.
 */
namespace NorlaDor.YSR.YSRPrint
{
	#region Using Directives

	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;

	#endregion

	///<summary>
	/// rep_FStatReps_MNWardRateMain에 대한 요약 설명입니다.
	///</summary>
	public class rep_FStatReps_MNWardRateMain : DataDynamics.ActiveReports.ActiveReport
	{
		#region Controls

        private ReportHeader ReportHeader;
        private Label Label2;
        /// <summary>
        /// Public so callers can set its text. It is bound as the second report header control, so
        /// it depends on that position in the layout.
        /// </summary>
        public Label lblSearchDate;
        public PageHeader PageHeader;
		private Line Line1;
        public Label jsdate;
        public Label jscnt;
        private Line Line2;
        public Label wardrate;
        /// <summary>
        /// Declared with new, so it hides an inherited member named Detail. Code that reaches
        /// Detail through the base type gets the inherited member, not this field.
        /// </summary>
        public new Detail Detail;
        /// <summary>
        /// This is the only TextBox in the detail section. The other detail fields are Labels.
        /// </summary>
        public TextBox JSDATE;
        public Label JSCNT;
        public Label WARDRATE;
		private Label Label3;
		private PageFooter PageFooter;
        private ReportFooter ReportFooter;

		#endregion

        public rep_FStatReps_MNWardRateMain()
		{
            InitializeReport();
		}

        #region ActiveReport Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeReport()
        {
            // This must run first, because the Sections and Controls lookups below read what this
            // load creates.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.경영통계.rep_FStatReps_MNWardRateMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by index, so their order in the layout must match these lines. If
            // a different control type sits at an index, the cast throws InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.wardrate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.JSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.WARDRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
        }
        #endregion
    }
}
