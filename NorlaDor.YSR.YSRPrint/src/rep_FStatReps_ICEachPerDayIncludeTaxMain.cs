/*
 * Defines an ActiveReports report whose layout comes from an embedded .rpx resource.
 * InitializeReport, run from the constructor, binds fields to sections by name and to controls by
 * position. The page header and the detail hold the same columns as rep_FStatReps_ICEachPerDayMain
 * at the same indexes, plus three more: heading labels at PageHeader indexes 16 to 18 and
 * TextBoxes at Detail indexes 14 to 16. The Detail values are mostly TextBoxes with four Labels
 * among them, so each cast must match the control type in the .rpx.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICEachPerDayIncludeTaxMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Line2 and Line3 sit among the heading labels, at PageHeader indexes 0 and 3, so the
		/// label indexes do not run consecutively from zero.
		/// </summary>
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
		/// <summary>
		/// LBDAY, LBCHO, LBJAE and LBPACNT are Labels, while the Detail controls around them are
		/// TextBoxes; their field types must match the controls at Detail indexes 9 to 12.
		/// </summary>
		public DataDynamics.ActiveReports.Label LBDAY;
		public DataDynamics.ActiveReports.Label LBCHO;
		public DataDynamics.ActiveReports.Label LBJAE;
		public DataDynamics.ActiveReports.Label LBPACNT;
		public DataDynamics.ActiveReports.TextBox LBTOTPRICE;
		/// <summary>
		/// These three tax heading labels are declared among the Detail fields, but they are bound
		/// from PageHeader indexes 16 to 18.
		/// </summary>
		public DataDynamics.ActiveReports.Label lbtottaxjinryobi;
		public DataDynamics.ActiveReports.Label lbtaxbill;
		public DataDynamics.ActiveReports.Label lbtaxcard;
		public DataDynamics.ActiveReports.TextBox TOTTAXJINRYOBI;
		public DataDynamics.ActiveReports.TextBox TAXBILL;
		public DataDynamics.ActiveReports.TextBox TAXCARD;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_ICEachPerDayIncludeTaxMain()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // LoadLayout runs before any lookup because every Sections and Controls access below
            // reads the layout it loads; the string must name the .rpx resource exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICEachPerDayIncludeTaxMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // ReportHeader holds three labels at indexes 0 to 2; lblSearchDate and lblSearchCondi
            // are public so other code can reach them, while Label2 stays private.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // PageHeader controls are bound by position, so adding, removing or reordering a
            // control in the .rpx shifts every later index and either fails a cast or binds the
            // wrong control.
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
            // These three bindings are what this class adds to the PageHeader bindings of
            // rep_FStatReps_ICEachPerDayMain, whose indexes 0 to 15 are the same as here.
            this.lbtottaxjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.lbtaxbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this.lbtaxcard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
            this.LBTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.LBCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.LBRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.LBBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.LBBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.LBPERJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.LBPERCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.LBBILLAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.LBCARDAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.LBDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.LBCHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.LBJAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.LBPACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
            this.LBTOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            // The tax values follow LBTOTPRICE at index 13, so they take Detail indexes 14 to 16,
            // in the same order as their headings lbtottaxjinryobi, lbtaxbill and lbtaxcard.
            this.TOTTAXJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.TAXBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.TAXCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
        }
	}
}
