/*
 * Builds a report from an embedded .rpx layout stored under a different resource folder from the
 * IC reports. The constructor's call to InitializeReport loads that layout, fetches the five
 * sections by name and binds the ReportHeader, PageHeader and Detail controls by position. Unlike
 * the IC reports, the first ReportHeader control is the public lblTitle, so outside code can reach
 * the title label. The PageHeader has seven controls and the Detail band five, and each Detail
 * field lines up with a PageHeader label through the "lb" prefix.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_USOrderMain.
	/// </summary>
	public class rep_FStatReps_USOrderMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Runs InitializeReport at construction so the public labels and text boxes are usable
		/// straight away.
		/// </summary>
		public rep_FStatReps_USOrderMain()
		{
			//
			// Required for Win32 ActiveReports Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// Fields are bound only by InitializeReport. Most are public; the lines and the header and
        /// footer sections are private.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        public DataDynamics.ActiveReports.Label lblTitle, lblSearchDate, lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label lbycode, lbfacecode, lbyname, lbtotcnt, lbtotamt;
        public DataDynamics.ActiveReports.Detail Detail = null;
        public DataDynamics.ActiveReports.Label YCODE, FACECODE, YNAME, TOTCNT;
        public DataDynamics.ActiveReports.TextBox TOTAMT;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;
        public void InitializeReport()
        {
            // The resource path differs from the IC reports in one folder segment. The layout must
            // exist under exactly this name, or nothing below can be bound.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.사용자통계.rep_FStatReps_USOrderMain.rpx");
            // Section lookups by name and type; the ReportHeader, PageHeader and Detail references
            // are then used for positional control access.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader positions 0 to 2 are Labels: lblTitle, lblSearchDate and
            // lblSearchCondi, in that order.
            this.lblTitle = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader positions 0 and 1 are Lines and 2 to 6 Labels, so the lines come before
            // all the captions in the layout's control order.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.lbycode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.lbfacecode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.lbyname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.lbtotcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.lbtotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            // Detail positions 0 to 3 are Labels and only position 4, TOTAMT, is a TextBox. The
            // order matches the PageHeader labels lbycode through lbtotamt.
            this.YCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.FACECODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.YNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.TOTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
        }

		#endregion
	}
}
