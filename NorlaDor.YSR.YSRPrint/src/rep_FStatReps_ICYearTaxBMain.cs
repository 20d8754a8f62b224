/*
 * Binds a report class to a layout stored as an embedded .rpx resource. The constructor runs
 * InitializeReport, which loads that layout, fetches the five sections by name and fills each
 * field from its section's Controls collection by position. The casts decide which positions must
 * hold Labels, TextBoxes or Lines. The public fields are the ones other code can reach after
 * construction, such as the two search labels in the report header and the detail row controls.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Rendering comes from ActiveReport; this class only adds typed fields that point at controls
	/// the loaded layout creates.
	/// </summary>
	public class rep_FStatReps_ICYearTaxBMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Every section and control field stays null until InitializeReport has run.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		/// <summary>
		/// The page header holds 24 controls: 12 Labels at indices 0 to 11, from Label10 through
		/// Label24 in declaration order, then 12 Lines at indices 12 to 23.
		/// </summary>
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label Label10;
		/// <summary>
		/// Lower-case month and gubun are header labels. They are separate fields from the MONTH
		/// and GUBUN detail controls because C# names are case-sensitive.
		/// </summary>
		public DataDynamics.ActiveReports.Label month;
		public DataDynamics.ActiveReports.Label gubun;
		public DataDynamics.ActiveReports.Label bohumcnt;
		public DataDynamics.ActiveReports.Label recvbohum;
		public DataDynamics.ActiveReports.Label bohocnt;
		public DataDynamics.ActiveReports.Label ilbancnt;
		public DataDynamics.ActiveReports.Label cntsum;
		public DataDynamics.ActiveReports.Label recvboho;
		public DataDynamics.ActiveReports.Label recvilban;
		public DataDynamics.ActiveReports.Label recvsum;
		private DataDynamics.ActiveReports.Label Label24;
		/// <summary>
		/// The Line numbering skips 6, 7, 13 and 14. Fields are matched by index, not by name, so
		/// the skipped numbers do not shift any position.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.Line Line11;
		private DataDynamics.ActiveReports.Line Line12;
		private DataDynamics.ActiveReports.Line Line15;
		private DataDynamics.ActiveReports.Line Line16;
		/// <summary>
		/// The detail holds 10 controls at indices 0 to 9. The RECV fields are TextBoxes, while
		/// GUBUN, MONTH and the count fields are Labels, and the casts below rely on that split.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label GUBUN;
		public DataDynamics.ActiveReports.Label BOHUMCNT;
		public DataDynamics.ActiveReports.Label BOHOCNT;
		public DataDynamics.ActiveReports.TextBox RECVBOHUM;
		public DataDynamics.ActiveReports.Label ILBANCNT;
		public DataDynamics.ActiveReports.Label CNTSUM;
		public DataDynamics.ActiveReports.TextBox RECVBOHO;
		public DataDynamics.ActiveReports.TextBox RECVILBAN;
		public DataDynamics.ActiveReports.TextBox RECVSUM;
		public DataDynamics.ActiveReports.Label MONTH;
		/// <summary>
		/// Both footers are fetched by name, but no controls are taken from them.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// The layout is loaded here, so the public controls are set as soon as the constructor
		/// returns.
		/// </summary>
		public rep_FStatReps_ICYearTaxBMain()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}
		#region ActiveReport Designer generated code
		/// <summary>
		/// LoadLayout must run first, because the Sections and Controls collections read below are
		/// filled by that load. Each section is fetched before any of its controls.
		/// </summary>
		public void InitializeReport()
		{
			// The resource name must match the embedded .rpx path exactly, including every folder
			// segment, and it is resolved against this type.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICYearTaxBMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Each index must match the order of controls in that section of the .rpx. Inserting
			// or reordering a control there rebinds these fields to other controls, or makes a
			// cast throw InvalidCastException.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.recvbohum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.ilbancnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.cntsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.recvboho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.recvilban = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.recvsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			// MONTH is the last detail control at index 9, while the header puts month at 1 ahead
			// of gubun. Detail positions do not mirror header positions.
			this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			// RECVBOHUM at index 3 sits between the count Labels BOHOCNT and ILBANCNT. In the
			// header, by contrast, recvbohum at 4 comes before bohocnt at 5.
			this.RECVBOHUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.ILBANCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.CNTSUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.RECVBOHO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.RECVILBAN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.RECVSUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
		}

		#endregion
	}
}
