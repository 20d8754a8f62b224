/*
 * Sets up a report by loading a layout embedded as a .rpx resource, then attaching each field
 * either to a named section or to the control at a fixed position in that section.
 * InitializeReport, called from the constructor, loads first and looks up afterwards, so the
 * fields are null until then. Every lookup depends on the control order stored in the .rpx:
 * indexes 0 to 2 are read from ReportHeader, 0 to 18 from PageHeader and 0 to 16 from Detail.
 * Callers use the public fields, for example to fill lblSearchDate and lblSearchCondi before the
 * report is run.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICPerMonthIncludeTaxMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// None of these fields has an initializer. Each gets its value from the positional or
		/// named lookup in InitializeReport, and the order of the declarations here has no effect
		/// on that.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		/// <summary>
		/// PageHeader is exposed publicly, while ReportHeader, PageFooter and ReportFooter stay
		/// private.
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
		public DataDynamics.ActiveReports.Label lbtottaxjinryobi;
		public DataDynamics.ActiveReports.Label lbtaxbill;
		public DataDynamics.ActiveReports.Label lbtaxcard;
		/// <summary>
		/// ActiveReports repeats the Detail section for each record. Here it holds both TextBox and
		/// Label controls, and a field typed as one kind but placed at an index holding the other
		/// fails its cast when the report is constructed.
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
		public DataDynamics.ActiveReports.TextBox TOTTAXJINRYOBI;
		public DataDynamics.ActiveReports.TextBox TAXBILL;
		public DataDynamics.ActiveReports.TextBox TAXCARD;
		/// <summary>
		/// Both footer sections are fetched by name, but no control inside them is mapped to a
		/// field.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// After construction the layout is already loaded and every field is set, so callers can
		/// change label texts straight away.
		/// </summary>
		public rep_FStatReps_ICPerMonthIncludeTaxMain()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

		/// <summary>
		/// The steps run in a fixed order: load the layout, fetch the five sections, then read
		/// controls by index. Every lookup depends on the layout loaded in the first step.
		/// </summary>
		public void InitializeReport()
		{
			// The embedded resource is found by this exact name through the report's own type. A
			// changed name or folder for the .rpx stops the layout from loading, and the
			// constructor fails.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPerMonthIncludeTaxMain.rpx");
			// The keys must equal the section names stored in the layout, and each cast must agree
			// with that section's type.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// ReportHeader is read at indexes 0 to 2 only, so it has no subtitle label here.
			// Reordering its controls in the designer would, for example, swap lblSearchDate and
			// lblSearchCondi without any error.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// PageHeader begins with a Line at index 0 and has another Line at index 3, so
			// lbudepthan is at 1 and lbchunggu at 4. Any control inserted before index 3 shifts
			// lbchunggu through lbtaxcard along by one.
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
			// These three labels hold the last positions read, 16 to 18. A control stored ahead of
			// them in the .rpx would push each one onto the wrong control.
			this.lbtottaxjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.lbtaxbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.lbtaxcard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			// Detail holds TextBoxes at 0 to 8, Labels at 9 to 12 and TextBoxes again at 13 to 16.
			// UDEPTHAN is at index 9 while its header label lbudepthan is at 1, so indexes do not
			// pair the columns.
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.PERJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.PERCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.BILLAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.CARDAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.UDEPTHAN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
			this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
			this.TOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			// TOTTAXJINRYOBI, TAXBILL and TAXCARD take Detail positions 14 to 16, after TOTPRICE.
			// The layout must keep them in that order for the casts to land on TextBoxes.
			this.TOTTAXJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this.TAXBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
			this.TAXCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
		}

		#endregion
	}
}
