/*
 * Builds a report by loading an embedded .rpx layout and then attaching fields to its controls by
 * section and position, the same way rep_FStatReps_ICBCGMain does. The constructor runs
 * InitializeReport, which binds the five sections by name and then the controls of the
 * ReportHeader, PageHeader and Detail by index. The PageHeader holds twelve controls and the
 * Detail band ten, so this report relies on the largest index ranges in these files. Any change to
 * control order in the .rpx has to be mirrored in these index assignments.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICBCGSub.
	/// </summary>
	public class rep_FStatReps_ICBCGSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Runs InitializeReport during construction, so callers receive an instance whose public
		/// fields already point at layout controls.
		/// </summary>
		public rep_FStatReps_ICBCGSub()
		{
			//
			// Required for Win32 ActiveReports Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// These fields start null, or unassigned, until InitializeReport runs. Several header
        /// labels are public, for example sudept, patient and scard, so code outside the class can
        /// reach them; the rest stay private.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate, lblSearchCondi;
        public DataDynamics.ActiveReports.PageHeader PageHeader = null;
        public DataDynamics.ActiveReports.Label sudept;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label patient;
        private DataDynamics.ActiveReports.Label cno;
        private DataDynamics.ActiveReports.Label Label6;
        private DataDynamics.ActiveReports.Label reginum;
        private DataDynamics.ActiveReports.Label scash;
        public DataDynamics.ActiveReports.Label scard;
        private DataDynamics.ActiveReports.Label sbill;
        private DataDynamics.ActiveReports.Label srecvmoney;
        private DataDynamics.ActiveReports.Label Label5;
        public DataDynamics.ActiveReports.Detail Detail = null;
        public DataDynamics.ActiveReports.Label UDEPT, PATIENT, CNO;
        public DataDynamics.ActiveReports.TextBox JINRYOBI, CARD, CASH, BILL, RECVMONEY, REGINUM;
        public DataDynamics.ActiveReports.TextBox JSDATE;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;
        public void InitializeReport()
        {
            // Loads the named layout resource, which must exist before any section or control
            // lookup below can succeed.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICBCGSub.rpx");
            // Sections are looked up by name, not by position, so their order in the layout does
            // not matter. Only the names and types must match, or the cast throws.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // The footer sections are kept as fields, but no controls are taken from them.
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Unlike rep_FStatReps_ICBCGMain, position 1 here is lblSearchDate and position 2 is
            // lblSearchCondi. Code that sets these labels by field name is unaffected, but the
            // layout order must match these indices.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader positions run from 0 to 11. Position 0 is a Label, 1 and 2 are Lines, and
            // 3 through 11 are Labels, so a control added to the layout before position 11 moves
            // every later binding.
            this.sudept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.reginum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.scash = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.scard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.sbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.srecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            // Detail positions 0 to 2 must be Labels and 3 to 9 TextBoxes. All ten are public, so
            // values shown per row can be set or read from outside.
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.CARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.CASH = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.BILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.REGINUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
        }

		#endregion
	}
}
