/*
 * Builds an ActiveReports report from an embedded .rpx layout, with per-row amount columns in a
 * Detail section under a captioned PageHeader. The constructor calls InitializeReport, which loads
 * the layout, picks up the five sections by name, and binds each field to a control by its
 * position in that section's Controls collection. The public fields let callers change header text
 * or row values before the report runs.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Adds no data binding or section events, so the output depends only on the layout resource
	/// and on what callers set through the public fields.
	/// </summary>
	public class rep_FStatReps_ICMonthTaxMain : ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;
		public Label lblSearchCondi;
		/// <summary>
		/// The lowercase header labels and the uppercase Detail controls are distinct objects that
		/// only share names.
		/// </summary>
		public PageHeader PageHeader;
		public Label day;
		public Label bohumcnt;
		public Label bohumbongy;
		public Label bohumchunggu;
		private Label Label10;
		public Label bohocnt;
		public Label bohumtotjinryobi;
		public Label bohochunggu;
		public Label bohobongy;
		public Label bohototjinryobi;
		public Label chunggu;
		public Label bongy;
		public Label totjinryobi;
		private Label Label30;
		private Label Label31;
		private Label Label35;
		private Line Line1;
		private Line Line2;
		private Line Line3;
		private Line Line4;
		private Line Line5;
		private Line Line6;
		private Line Line7;
		private Line Line11;
		private Line Line12;
		private Line Line16;
		private Line Line17;
		private Line Line18;
		private Line Line19;
		private Line Line20;
		/// <summary>
		/// Day, BOHUMCNT and BOHOCNT are Labels, while the amount fields are TextBoxes, and the
		/// casts in InitializeReport depend on those types.
		/// </summary>
		public Detail Detail;
		public Label Day;
		public Label BOHUMCNT;
		public Label BOHOCNT;
		public TextBox BOHUMCHUNGGU;
		public TextBox BOHUMBONGY;
		public TextBox BOHUMTOTJINRYOBI;
		public TextBox BOHOCHUNGGU;
		public TextBox BOHOBONGY;
		public TextBox BOHOTOTJINRYOBI;
		public TextBox CHUNGGU;
		public TextBox BONGY;
		public TextBox TOTJINRYOBI;
		private PageFooter PageFooter;
		public Label cha;
		public TextBox CHA;
		public Label sumcha;
		public TextBox SUMCHA;
		/// <summary>
		/// ReportFooter is private here and no controls are taken from it, so callers cannot reach
		/// that section through this class.
		/// </summary>
		private ReportFooter ReportFooter;

		/// <summary>
		/// The layout must load during construction so that every field is non-null before a caller
		/// touches it.
		/// </summary>
		public rep_FStatReps_ICMonthTaxMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// The type argument makes LoadLayout look up the resource name in this class's
			// assembly, so the .rpx must be embedded under exactly this name.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICMonthTaxMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// This runs only after the sections are assigned. A section missing from the layout
			// would leave its field null, and this line would then throw.
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// PageHeader needs 30 controls in this exact order: 16 labels at indices 0 to 15, then
			// 14 lines at 16 to 29. A type mismatch at any index throws InvalidCastException.
			this.day = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.bohumbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.bohumchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.bohumtotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.bohochunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.bohobongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.bohototjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Line19 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[28]));
			this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
			// The Detail indices run from 0 to 11 and must follow the designer's order. Reordering
			// controls of the same type would silently swap which column each field drives.
			this.Day = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.BOHUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.BOHUMBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.BOHUMTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.BOHOCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.BOHOBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.BOHOTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			// The footer alternates between a Label and a TextBox, starting with the cha label at
			// index 0.
			this.cha = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this.CHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[1]));
			this.sumcha = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this.SUMCHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[3]));
		}

		#endregion
	}
}
