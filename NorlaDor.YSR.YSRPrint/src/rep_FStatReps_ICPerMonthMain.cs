/*
 * Builds a report from a layout kept as an embedded .rpx resource, then points each field at a
 * section found by name or at a control found by its position inside a section. The constructor
 * calls InitializeReport, which loads the layout before any lookup, so the fields stay null until
 * it has run. Indexes 0 to 2 of ReportHeader, 0 to 15 of PageHeader and 0 to 13 of Detail are
 * read, and each must match the order and type of the controls saved in the layout.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICPerMonthMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// All of these fields are filled in InitializeReport. The public ones let callers change
		/// texts such as lblSearchDate; the private ones are used only by the mapping.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		/// <summary>
		/// PageHeader is public, while the other sections stay private to the class.
		/// </summary>
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label lbudepthan;
		public DataDynamics.ActiveReports.Label lbtotjinryobi;
		private DataDynamics.ActiveReports.Line Line3;
		public DataDynamics.ActiveReports.Label lbchunggu;
		public DataDynamics.ActiveReports.Label lbrecvmoney;
		public DataDynamics.ActiveReports.Label lbbongy;
		public DataDynamics.ActiveReports.Label lbbonngy;
		public DataDynamics.ActiveReports.Label lbcho;
		public DataDynamics.ActiveReports.Label lbjae;
		public DataDynamics.ActiveReports.Label lbpacnt;
		public DataDynamics.ActiveReports.Label lbperjinryobi;
		public DataDynamics.ActiveReports.Label lbperchunggu;
		public DataDynamics.ActiveReports.Label lbcardamt;
		public DataDynamics.ActiveReports.Label lbbillamt;
		public DataDynamics.ActiveReports.Label lbtotprice;
		/// <summary>
		/// Detail is printed once for each record. Its controls are mostly TextBoxes, with Labels
		/// for UDEPTHAN, CHO, JAE and PACNT, and each field's type must match its control in the
		/// layout or the cast fails.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.TextBox RECVMONEY;
		public DataDynamics.ActiveReports.TextBox BONGY;
		public DataDynamics.ActiveReports.TextBox BONNGY;
		public DataDynamics.ActiveReports.TextBox PERJINRYOBI;
		public DataDynamics.ActiveReports.TextBox PERCHUNGGU;
		public DataDynamics.ActiveReports.TextBox BILLAMT;
		public DataDynamics.ActiveReports.TextBox CARDAMT;
		public DataDynamics.ActiveReports.Label UDEPTHAN;
		public DataDynamics.ActiveReports.Label CHO;
		public DataDynamics.ActiveReports.Label JAE;
		public DataDynamics.ActiveReports.Label PACNT;
		public DataDynamics.ActiveReports.TextBox TOTPRICE;
		/// <summary>
		/// The footers are looked up by section name only; none of their controls are read into
		/// fields.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Loading happens during construction, so a new instance already has its sections and
		/// controls mapped.
		/// </summary>
		public rep_FStatReps_ICPerMonthMain()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

		/// <summary>
		/// LoadLayout must run first, because every lookup that follows reads the sections and
		/// controls it creates.
		/// </summary>
		public void InitializeReport()
		{
			// The string must match the embedded resource name of the .rpx. If it does not,
			// loading fails and so does construction.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPerMonthMain.rpx");
			// These names must be the section names saved in the layout, and each cast must match
			// the kind of section stored under that name.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// ReportHeader controls are read at positions 0 to 2. The mapping relies on Label2,
			// lblSearchDate and lblSearchCondi being saved in that order.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Lines occupy PageHeader indexes 0 and 3, so the labels fall at 1, 2 and 4 to 15.
			// Deleting Line3 in the designer would, for example, move lbchunggu to index 3 and
			// leave index 15 empty.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.lbudepthan = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbtotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.lbchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbrecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lbbonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.lbcho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.lbjae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.lbpacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.lbperjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.lbperchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.lbcardamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.lbbillamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.lbtotprice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			// Detail indexes 0 to 8 must be TextBoxes, 9 to 12 Labels and 13 a TextBox. These
			// positions follow the saved layout, not the header's column order: TOTJINRYOBI is at
			// 0 here but its header label is at 2.
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.PERJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.PERCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.BILLAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.CARDAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			// UDEPTHAN comes ninth in Detail although lbudepthan is second in PageHeader, so pair
			// each field with its caption by name.
			this.UDEPTHAN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
			this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
			this.TOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
		}

		#endregion
	}
}
