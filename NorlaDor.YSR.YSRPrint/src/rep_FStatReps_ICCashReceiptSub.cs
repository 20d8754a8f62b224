/*
 * Builds a report from an embedded .rpx layout and exposes its controls as fields, using the same
 * load-then-bind pattern as the other reports here. InitializeReport, called from the constructor,
 * loads the layout, fetches the five sections by name and binds nine PageHeader controls and seven
 * Detail controls by position. Every PageHeader label and every Detail control is public. Each
 * Detail field name matches a PageHeader label name in upper case, though their positions differ
 * between the two sections.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICCashReceiptSub.
	/// </summary>
	public class rep_FStatReps_ICCashReceiptSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Calls InitializeReport so each field is bound as soon as the object exists.
		/// </summary>
		public rep_FStatReps_ICCashReceiptSub()
		{
			//
			// Required for Win32 ActiveReports Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// Apart from Label2, the two lines and the footer sections, the fields are public, which
        /// lets code outside the class set header captions and row values.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate, lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader = null;
        public DataDynamics.ActiveReports.Label cno, issuedate, issueamt;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line4;
        public DataDynamics.ActiveReports.Label patient, authnum, bongy, bonngy;
        public DataDynamics.ActiveReports.Detail Detail = null;
        public DataDynamics.ActiveReports.TextBox ISSUEDATE, ISSUEAMT;
        public DataDynamics.ActiveReports.Label CNO, PATIENT, AUTHNUM;
        public DataDynamics.ActiveReports.TextBox BONGY, BONNGY;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;
        public void InitializeReport()
        {
            // The layout resource must load successfully before the section lookups; if it does
            // not, the lookups below have nothing to return.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICCashReceiptSub.rpx");
            // Lookups use fixed section names; the casts require each section in the layout to
            // have the matching type.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader positions 0 to 2 are Labels, in the same order as
            // rep_FStatReps_ICBCGSub: Label2, then lblSearchDate, then lblSearchCondi.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader positions 0 to 2 and 5 to 8 are Labels, and 3 and 4 are Lines. The two
            // lines split the labels into two groups in the layout's control order.
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.issuedate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.issueamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.authnum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            // Detail positions: 0 and 1 are TextBoxes, 2 to 4 Labels, and 5 and 6 TextBoxes.
            // Position order does not follow the PageHeader: ISSUEDATE is at 0 here, but its
            // header label, issuedate, is at 1.
            this.ISSUEDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.ISSUEAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.AUTHNUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        }

		#endregion
	}
}
