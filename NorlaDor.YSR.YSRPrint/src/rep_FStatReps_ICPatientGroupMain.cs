/*
 * Binds an ActiveReports report to a layout loaded from an embedded resource and exposes that
 * layout's sections and controls as fields. The constructor calls InitializeReport, which loads
 * the layout first, then fetches each section by name and each control by its position in that
 * section's Controls collection. The report header holds three labels, the page header ten caption
 * labels and two lines, and the Detail section one label and nine text boxes. Most of these fields
 * are public, so code outside the class can set captions or values on them once the report object
 * exists.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICPatientGroupMain.
	/// </summary>
	public class rep_FStatReps_ICPatientGroupMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Construction and layout loading happen together: every field stays null until
		/// InitializeReport has run, so field access works only after this constructor returns.
		/// </summary>
		public rep_FStatReps_ICPatientGroupMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code




        /// <summary>
        /// Sections and controls are declared without initializers; InitializeReport assigns each
        /// of them from the loaded layout.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;

  


        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;


        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        /// <summary>
        /// Page-header captions. Apart from lbudepthan, each carries the lowercase, lb-prefixed
        /// name of a Detail control (lbtotjinryobi over TOTJINRYOBI). Line2 and Line3 sit among
        /// them at header positions 0 and 3.
        /// </summary>
        public DataDynamics.ActiveReports.Label lbudepthan;
        public DataDynamics.ActiveReports.Label lbtotjinryobi;

        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label lbchunggu;
        public DataDynamics.ActiveReports.Label lbrecvmoney;
        public DataDynamics.ActiveReports.Label lbbongy;
        public DataDynamics.ActiveReports.Label lbbonngy;
        public DataDynamics.ActiveReports.Label lbcardamt;
        public DataDynamics.ActiveReports.Label lbbillamt;
        public DataDynamics.ActiveReports.Label lbcashamt;
        public DataDynamics.ActiveReports.Label lbpacnt;


        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox CHUNGGU;
        public DataDynamics.ActiveReports.TextBox RECVMONEY;
        public DataDynamics.ActiveReports.TextBox BONGY;
        public DataDynamics.ActiveReports.TextBox BONNGY;
        public DataDynamics.ActiveReports.TextBox BILLAMT;
        public DataDynamics.ActiveReports.TextBox CARDAMT;
        /// <summary>
        /// Unlike its neighbours, GROUPCODE is a Label, so the Detail control at position 7 in the
        /// layout must be a Label, or the cast in InitializeReport throws InvalidCastException.
        /// </summary>
        public DataDynamics.ActiveReports.Label GROUPCODE;
        public DataDynamics.ActiveReports.TextBox CASHAMT;
        public DataDynamics.ActiveReports.TextBox PACNT;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public void InitializeReport()
        {
            // The layout must be loaded before anything else, since the Sections lookups below
            // read the sections it defines; the resource is located through the type passed in and
            // the name given.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPatientGroupMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by position, not by name: index n must be the n-th control of
            // that section in the layout. If Detail positions 1 and 2 were swapped, CHUNGGU would
            // silently point at the control meant for RECVMONEY. A type mismatch at a position
            // makes the cast throw instead.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.lbudepthan = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.lbtotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.lbchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.lbrecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.lbbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.lbbonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.lbcardamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.lbbillamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.lbcashamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.lbpacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            // Detail positions 0 to 9 hold the per-record fields, which ActiveReports repeats once
            // for each row of the data source.
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.BILLAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.CARDAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.GROUPCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.CASHAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.PACNT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
        }

        #endregion
	}
}
