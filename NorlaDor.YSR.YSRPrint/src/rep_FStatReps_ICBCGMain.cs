/*
 * Builds a report whose layout comes from an embedded .rpx resource rather than from code. The
 * constructor calls InitializeReport, which loads that layout, looks up the five standard sections
 * by name and then binds each field to a control by its position within its section. Every binding
 * depends on the control order stored in the layout, so inserting, deleting or reordering controls
 * in the .rpx shifts the meaning of each later index here. The ReportHeader supplies three labels,
 * the PageHeader two lines and seven labels, and the Detail band seven controls.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICBCGMain.
	/// </summary>
	public class rep_FStatReps_ICBCGMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Calls InitializeReport before the instance is returned, so the section and control
		/// fields are bound as soon as construction ends; without the call they would stay null.
		/// </summary>
		public rep_FStatReps_ICBCGMain()
		{
			//
			// Required for Win32 ActiveReports Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        /// <summary>
        /// InitializeReport is the only code here that assigns these fields. Public ones can be
        /// read or changed by code outside the class; private ones are kept only for use inside it.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchCondi, lblSearchDate;
        public DataDynamics.ActiveReports.PageHeader PageHeader = null;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Label recvmoney;
        private DataDynamics.ActiveReports.Label billamt;
        private DataDynamics.ActiveReports.Label cardamt;
        private DataDynamics.ActiveReports.Label cashamt;
        private DataDynamics.ActiveReports.Label cho;
        private DataDynamics.ActiveReports.Label Label3;
        private DataDynamics.ActiveReports.Label Label4;
        public DataDynamics.ActiveReports.Detail Detail = null;
        public DataDynamics.ActiveReports.Label PACNT;
        public DataDynamics.ActiveReports.TextBox SCASH, SCARD, SBILL, SRECVMONEY;
        public DataDynamics.ActiveReports.Label MONTH;
        public DataDynamics.ActiveReports.TextBox SJINRYOBI;
        private DataDynamics.ActiveReports.PageFooter PageFooter = null;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;
        public void InitializeReport()
        {
            // The layout has to be loaded first, because the Sections lookups and Controls indexes
            // below read the structure it creates. The type argument and the string together name
            // the resource that LoadLayout reads.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICBCGMain.rpx");
            // Each section name must match one in the layout, and the explicit cast throws
            // InvalidCastException if the section found has a different type.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            // PageFooter and ReportFooter are fetched, but none of their controls are bound to
            // fields.
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Positions 0, 1 and 2 follow the ReportHeader's control order in the layout. Any
            // control at these positions that is not a Label makes the cast throw.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // In the PageHeader, positions 0 and 1 must be Line controls and positions 2 through 8
            // Labels.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.billamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.cardamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.cashamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            // Detail mixes control types by position: 0 and 5 are Labels and the rest are
            // TextBoxes. Swapping two of them in the layout breaks these casts, or binds a field
            // to the wrong column.
            this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.SCASH = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.SCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.SBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.SRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.SJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        }

		#endregion
	}
}
