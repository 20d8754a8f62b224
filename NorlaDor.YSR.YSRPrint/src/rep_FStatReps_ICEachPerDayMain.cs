/*
 * Defines an ActiveReports report whose layout comes from an embedded .rpx resource. The
 * constructor runs InitializeReport, which loads that layout and binds each field either to a
 * section by name or to a control by its index in that section. The page header holds two lines
 * and fourteen column-heading labels, and the detail section holds fourteen value controls: ten
 * TextBoxes and four Labels. Heading and value fields mostly share a name, with the value one in
 * uppercase and prefixed LB, though cno has no LB counterpart and LBDAY has no heading of its own.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICEachPerDayMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label cno;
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
		public DataDynamics.ActiveReports.Label totprice;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox LBTOTJINRYOBI;
		public DataDynamics.ActiveReports.TextBox LBCHUNGGU;
		public DataDynamics.ActiveReports.TextBox LBRECVMONEY;
		public DataDynamics.ActiveReports.TextBox LBBONGY;
		public DataDynamics.ActiveReports.TextBox LBBONNGY;
		public DataDynamics.ActiveReports.TextBox LBPERJINRYOBI;
		public DataDynamics.ActiveReports.TextBox LBPERCHUNGGU;
		public DataDynamics.ActiveReports.TextBox LBBILLAMT;
		public DataDynamics.ActiveReports.TextBox LBCARDAMT;
		public DataDynamics.ActiveReports.Label LBDAY;
		public DataDynamics.ActiveReports.Label LBCHO;
		public DataDynamics.ActiveReports.Label LBJAE;
		public DataDynamics.ActiveReports.Label LBPACNT;
		public DataDynamics.ActiveReports.TextBox LBTOTPRICE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Building the report is enough to have every field bound, since InitializeReport runs
		/// before the instance is returned.
		/// </summary>
		public rep_FStatReps_ICEachPerDayMain()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Loading must come before the lookups below, which read sections and controls from
            // this layout; if the .rpx is renamed or moved, this resource name must change with
            // it.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICEachPerDayMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader binds three labels by position; Label2 stays private while
            // lblSearchDate and lblSearchCondi are public for other code to fill.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // Page header positions mix Line and Label controls, with lines at 0 and 3, so each
            // cast type is tied to its index, and reordering controls in the designer breaks these
            // bindings.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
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
            this.totprice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            // Detail order does not follow heading order: perjinryobi and perchunggu are headings
            // 11 and 12, but LBPERJINRYOBI and LBPERCHUNGGU are Detail 5 and 6, so matching
            // columns must be traced by name, not by index.
            this.LBTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.LBCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.LBRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.LBBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.LBBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.LBPERJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.LBPERCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.LBBILLAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.LBCARDAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            // Indexes 9 to 12 are Labels, unlike the TextBoxes on either side, and index 13 goes
            // back to a TextBox for LBTOTPRICE.
            this.LBDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.LBCHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.LBJAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.LBPACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            this.LBTOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
        }
	}
}
