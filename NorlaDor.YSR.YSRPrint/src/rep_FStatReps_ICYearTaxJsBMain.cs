/*
 * Binds a second report class to its own embedded .rpx layout in the same way. The constructor
 * runs InitializeReport, which loads the layout, fetches the five sections by name and assigns
 * each field from its section's Controls collection by position. Compared with
 * rep_FStatReps_ICYearTaxBMain, the page header and detail carry extra jabo, sanjae and jaehe
 * count and amount columns, so most indices sit further along. The casts decide which positions
 * must be Labels, TextBoxes or Lines.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Rendering comes from ActiveReport; the class adds only typed fields onto the controls the
	/// layout creates.
	/// </summary>
	public class rep_FStatReps_ICYearTaxJsBMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Every section and control field stays null until InitializeReport has run.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		/// <summary>
		/// The page header holds 36 controls: 18 Labels at indices 0 to 17, then 18 Lines at
		/// indices 18 to 35.
		/// </summary>
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// recvjaehe and jaehecnt are private, unlike the other header column labels, so code
		/// outside the class cannot reach them. They also come first in the header, at indices 0
		/// and 1, ahead of Label10.
		/// </summary>
		private DataDynamics.ActiveReports.Label recvjaehe;
		private DataDynamics.ActiveReports.Label jaehecnt;
		private DataDynamics.ActiveReports.Label Label10;
		/// <summary>
		/// Lower-case month and gubun are header labels. They are separate fields from MONTH and
		/// GUBUN in the detail, since C# names are case-sensitive.
		/// </summary>
		public DataDynamics.ActiveReports.Label month;
		public DataDynamics.ActiveReports.Label gubun;
		public DataDynamics.ActiveReports.Label bohumcnt;
		public DataDynamics.ActiveReports.Label recvbohum;
		public DataDynamics.ActiveReports.Label bohocnt;
		public DataDynamics.ActiveReports.Label jabocnt;
		public DataDynamics.ActiveReports.Label sanjaecnt;
		public DataDynamics.ActiveReports.Label ilbancnt;
		public DataDynamics.ActiveReports.Label cntsum;
		public DataDynamics.ActiveReports.Label recvboho;
		public DataDynamics.ActiveReports.Label recvjabo;
		public DataDynamics.ActiveReports.Label recvsanjae;
		public DataDynamics.ActiveReports.Label recvilban;
		public DataDynamics.ActiveReports.Label recvsum;
		private DataDynamics.ActiveReports.Label Label24;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.Line Line11;
		private DataDynamics.ActiveReports.Line Line12;
		private DataDynamics.ActiveReports.Line Line13;
		private DataDynamics.ActiveReports.Line Line14;
		private DataDynamics.ActiveReports.Line Line15;
		private DataDynamics.ActiveReports.Line Line16;
		/// <summary>
		/// The field named Line shares its type's name and sits at index 34, between Line16 and
		/// Line17.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line;
		private DataDynamics.ActiveReports.Line Line17;
		/// <summary>
		/// The detail holds 16 controls at indices 0 to 15. Amounts are TextBoxes, while GUBUN,
		/// MONTH and the counts are Labels, and each cast below depends on that.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label GUBUN;
		public DataDynamics.ActiveReports.Label BOHUMCNT;
		public DataDynamics.ActiveReports.Label BOHOCNT;
		public DataDynamics.ActiveReports.TextBox RECVBOHUM;
		public DataDynamics.ActiveReports.Label JABOCNT;
		public DataDynamics.ActiveReports.Label SANJAECNT;
		public DataDynamics.ActiveReports.Label ILBANCNT;
		public DataDynamics.ActiveReports.Label CNTSUM;
		public DataDynamics.ActiveReports.TextBox RECVBOHO;
		public DataDynamics.ActiveReports.TextBox RECVJABO;
		public DataDynamics.ActiveReports.TextBox RECVSANJAE;
		public DataDynamics.ActiveReports.TextBox RECVILBAN;
		public DataDynamics.ActiveReports.TextBox RECVSUM;
		public DataDynamics.ActiveReports.Label MONTH;
		/// <summary>
		/// JAEHECNT and RECVJAEHE are public, unlike their header labels, and they come last in the
		/// detail at indices 14 and 15.
		/// </summary>
		public DataDynamics.ActiveReports.Label JAEHECNT;
		public DataDynamics.ActiveReports.TextBox RECVJAEHE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// The layout is loaded here, so the public controls are set as soon as the constructor
		/// returns.
		/// </summary>
		public rep_FStatReps_ICYearTaxJsBMain()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		/// <summary>
		/// LoadLayout must run first, because the Sections and Controls collections read below only
		/// exist after that load. Each section is then fetched before its controls are indexed.
		/// </summary>
		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx path exactly, including every folder
			// segment, and it is resolved against this type.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICYearTaxJsBMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Each index must match the control order in that section of the .rpx. A control added
			// or moved there rebinds these fields to other controls, or makes a cast throw
			// InvalidCastException.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// With recvjaehe at 0 and jaehecnt at 1, Label10 lands at 2 and month at 3, two places
			// later than in rep_FStatReps_ICYearTaxBMain, where they are at 0 and 1.
			this.recvjaehe = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.jaehecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.recvbohum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.jabocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.sanjaecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.ilbancnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.cntsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.recvboho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.recvjabo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.recvsanjae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.recvilban = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.recvsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			// Lines start at 18 because the labels fill 0 to 17. One more label anywhere before
			// this point would push every Line index up by one.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[28]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			// Line comes between Line16 and Line17 in the layout order, so its index is 34, not
			// last.
			this.Line = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
			// GUBUN is first at 0, followed by the count Labels BOHUMCNT and BOHOCNT at 1 and 2
			// and then RECVBOHUM at 3. The header orders these columns differently.
			this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.RECVBOHUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.JABOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.SANJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.ILBANCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.CNTSUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			// The remaining amount TextBoxes run from 8 to 12, after the count Labels JABOCNT to
			// CNTSUM at 4 to 7. Only RECVBOHUM, at 3, comes before them.
			this.RECVBOHO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.RECVJABO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.RECVSANJAE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.RECVILBAN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.RECVSUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			// MONTH at 13 is not the last detail control here: the two jaehe controls follow at 14
			// and 15. Code that treats MONTH as the final index would pick the wrong control.
			this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[13]));
			this.JAEHECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
			this.RECVJAEHE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
		}

		#endregion
	}
}
