/*
 * Builds a report from an embedded .rpx layout in the same resource folder as
 * rep_FStatReps_USOrderMain, binding controls by section and position. InitializeReport, run by
 * the constructor, loads the layout, fetches the five sections by name and binds four ReportHeader
 * labels, seven PageHeader controls and five Detail controls. The extra lblSubCap at ReportHeader
 * position 2 moves lblSearchCondi to position 3, which is not where that label sits in the other
 * reports. The footer sections are fetched, but no controls are taken from them.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_USOrderSub.
	/// </summary>
	public class rep_FStatReps_USOrderSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Constructing the report binds every field, because the constructor calls
		/// InitializeReport.
		/// </summary>
		public rep_FStatReps_USOrderSub()
		{
			//
			// Required for Win32 ActiveReports Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// Fields stay null, or unassigned, until InitializeReport runs. All labels and text boxes
        /// are public; the lines and several section references are private.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        public DataDynamics.ActiveReports.Label lblTitle, lblSearchDate, lblSubCap, lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader = null;
        public DataDynamics.ActiveReports.Label lbjsdate, lbusecnt, lbuseamt;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line4;
        public DataDynamics.ActiveReports.Label lbuseday, lbordercnt;
        public DataDynamics.ActiveReports.Detail Detail = null;
        public DataDynamics.ActiveReports.Label USECNT;
        public DataDynamics.ActiveReports.TextBox JSDATE;
        public DataDynamics.ActiveReports.Label USEDAY, USEAMT, ORDERCNT;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;
        public void InitializeReport()
        {
            // Loads the named layout first; the section and control lookups that follow depend on
            // it.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.사용자통계.rep_FStatReps_USOrderSub.rpx");
            // Each section is looked up by name and cast to its concrete type; a mismatch in name
            // or type with the layout stops the binding.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // The ReportHeader has four Labels at positions 0 to 3. Because lblSubCap is at 2,
            // lblSearchCondi is at 3 here, while it is at 2 in rep_FStatReps_USOrderMain.
            this.lblTitle = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            // PageHeader positions 0 to 2 and 5 to 6 are Labels, and 3 and 4 are Lines. So
            // lbuseday and lbordercnt come after the lines in control order.
            this.lbjsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.lbusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.lbuseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.lbuseday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.lbordercnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            // Detail positions: 0 is a Label, 1 a TextBox, and 2 to 4 Labels. Only JSDATE is a
            // TextBox, so a layout edit that changes its type or position breaks the cast at 1.
            this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.USEDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.USEAMT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.ORDERCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
        }

		#endregion
	}
}
