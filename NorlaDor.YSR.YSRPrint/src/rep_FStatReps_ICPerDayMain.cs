/*
 * Binds a per-day ActiveReports report to an embedded layout and exposes its sections and controls
 * as fields. The constructor calls InitializeReport, which loads the layout, fetches the five
 * sections by name and casts every control by its position within its section. The page header
 * carries fifteen caption labels alongside two lines. Each caption is named after the Detail
 * control it matches, with the LB prefix removed and the case lowered. The Detail section holds
 * fifteen per-record controls, four Labels and eleven TextBoxes, and all of them are public so
 * they can be reached from outside the class.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICPerDayMain.
	/// </summary>
	public class rep_FStatReps_ICPerDayMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// InitializeReport is the only step here, so the report is fully bound as soon as the
		/// object exists.
		/// </summary>
		public rep_FStatReps_ICPerDayMain()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeReport();
		}


        #region ActiveReports Designer generated code

   

        /// <summary>
        /// The private fields are ReportHeader, Label2, Line2, Line3, PageFooter and ReportFooter;
        /// all the others are public.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;

  


        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;


        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        /// <summary>
        /// These captions drop the lb prefix that rep_FStatReps_ICPatientGroupMain puts on its
        /// header labels. In this report the prefix sits on the Detail controls instead, so the
        /// naming rule is reversed between the two classes.
        /// </summary>
        public DataDynamics.ActiveReports.Label udepthan;
        public DataDynamics.ActiveReports.Label totjinryobi;
        
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Label chunggu;
        public DataDynamics.ActiveReports.Label recvmoney;
        public DataDynamics.ActiveReports.Label bongy;
        public DataDynamics.ActiveReports.Label bonngy;
        public DataDynamics.ActiveReports.Label cho;
        public DataDynamics.ActiveReports.Label jae;
        public DataDynamics.ActiveReports.Label pacnt;
        public DataDynamics.ActiveReports.Label perjinryobi;
        public DataDynamics.ActiveReports.Label perchunggu;
        public DataDynamics.ActiveReports.Label cardamt;
        public DataDynamics.ActiveReports.Label billamt;
        public DataDynamics.ActiveReports.Label cashamt;
        public DataDynamics.ActiveReports.Label totprice;

       
        public DataDynamics.ActiveReports.Detail Detail;
        /// <summary>
        /// Per-record controls. LBUDEPTHAN, LBCHO, LBJAE and LBPACNT are Labels and the rest are
        /// TextBoxes, and the casts in InitializeReport depend on the layout storing the same type
        /// at each position.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox LBTOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox LBCHUNGGU;
        public DataDynamics.ActiveReports.TextBox LBRECVMONEY;
        public DataDynamics.ActiveReports.TextBox LBBONGY;
        public DataDynamics.ActiveReports.TextBox LBBONNGY;
        public DataDynamics.ActiveReports.TextBox LBPERJINRYOBI;
        public DataDynamics.ActiveReports.TextBox LBPERCHUNGGU;
        public DataDynamics.ActiveReports.TextBox LBBILLAMT;
        public DataDynamics.ActiveReports.TextBox LBCARDAMT;
        public DataDynamics.ActiveReports.Label LBUDEPTHAN;
        public DataDynamics.ActiveReports.Label LBCHO;
        public DataDynamics.ActiveReports.Label LBJAE;
        public DataDynamics.ActiveReports.Label LBPACNT;
        public DataDynamics.ActiveReports.TextBox LBCASHAMT;
        public DataDynamics.ActiveReports.TextBox LBTOTPRICE;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public void InitializeReport()
        {
            // The layout must load before the section lookups, which read the sections it defines.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPerDayMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // With lines at page-header positions 0 and 3, the fifteen captions take positions 1,
            // 2 and 4 to 16. An extra control added early in the layout would shift all later
            // indices and break these bindings.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.udepthan = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.perjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.perchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.cardamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.billamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.cashamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.totprice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            // Detail binding is positional. For example, position 9 must be a Label for LBUDEPTHAN
            // and position 13 a TextBox for LBCASHAMT. Inserting a control before them would
            // either throw at the first mismatched cast or silently bind a field to the wrong box.
            this.LBTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.LBCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.LBRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.LBBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.LBBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.LBPERJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.LBPERCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.LBBILLAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.LBCARDAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.LBUDEPTHAN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.LBCHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.LBJAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.LBPACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            this.LBCASHAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.LBTOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
        }

        #endregion
	}
}
