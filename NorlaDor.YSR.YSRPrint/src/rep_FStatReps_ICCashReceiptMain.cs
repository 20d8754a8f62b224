/*
 * Builds a small report from an embedded .rpx layout. Its constructor runs InitializeReport, which
 * loads the layout, fetches the five sections by name and binds controls by position within the
 * ReportHeader, PageHeader and Detail sections. The PageHeader has five controls and the Detail
 * band three, and each Detail field name matches a lowercase PageHeader field name in upper case.
 * All of those header and Detail fields are public.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICCashReceiptMain.
	/// </summary>
	public class rep_FStatReps_ICCashReceiptMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Binding happens here, so no separate call is needed before the fields are used.
		/// </summary>
		public rep_FStatReps_ICCashReceiptMain()
		{
			//
			// Required for Win32 ActiveReports Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// The fields are assigned only in InitializeReport, in the order of the layout's controls.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate, lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label day, issuecnt, cashamt;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Detail Detail = null;
        public DataDynamics.ActiveReports.TextBox CASHAMT;
        public DataDynamics.ActiveReports.Label ISSUECNT;
        public DataDynamics.ActiveReports.TextBox DAY;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;
        public void InitializeReport()
        {
            // Loads the embedded layout named by this string. Everything below reads from what
            // this call creates, so it must come first.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICCashReceiptMain.rpx");
            // Each section is found by name and cast to its concrete type; a name or type mismatch
            // with the layout makes this step fail.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // The ReportHeader must hold three Labels at positions 0 to 2.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader positions 0 and 4 must be Lines and 1 to 3 Labels. The three labels sit
            // between the two lines in the layout's control order.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.day = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.issuecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.cashamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            // Detail positions follow a TextBox, Label, TextBox pattern. CASHAMT is at 0 and DAY
            // at 2, which is the reverse of the header, where day comes before cashamt.
            this.CASHAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.ISSUECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.DAY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
        }

		#endregion
	}
}
