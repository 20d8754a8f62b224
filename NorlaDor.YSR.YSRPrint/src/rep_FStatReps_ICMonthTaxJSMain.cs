/*
 * Builds a fixed-layout ActiveReports report whose design lives in an embedded .rpx resource
 * rather than in code. Construction runs InitializeReport, which loads that layout, then looks up
 * the five sections by name and binds each field to a control by its position inside its section.
 * The public label and text box fields are the handles callers use to fill in or adjust the report
 * before it runs. The page header holds column captions and ruling lines, the detail section holds
 * one row of values, and the page footer holds two caption and text box pairs.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Declares no data or event logic of its own, so everything it prints comes from the loaded
	/// layout plus whatever callers assign through the public fields.
	/// </summary>
	public class rep_FStatReps_ICMonthTaxJSMain : ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		/// <summary>
		/// lblSearchDate and lblSearchCondi are public, so callers can set their text after
		/// construction and before the report runs.
		/// </summary>
		public Label lblSearchDate;
		public Label lblSearchCondi;
		public PageHeader PageHeader;
		private Label Label36;
		/// <summary>
		/// These lowercase header labels share names with the uppercase detail controls below, but
		/// they are separate objects in a different section, so changing one does not affect the
		/// other.
		/// </summary>
		public Label jaehetotjinryobi;
		private Label jaehecnt;
		public Label day;
		public Label bohumcnt;
		public Label bohumbongy;
		public Label bohumchunggu;
		private Label Label10;
		public Label bohocnt;
		public Label jabocnt;
		public Label sanjaecnt;
		public Label bohumtotjinryobi;
		public Label bohochunggu;
		public Label bohobongy;
		public Label bohototjinryobi;
		public Label sanjaetotjinryobi;
		public Label jabototjinryobi;
		public Label chunggu;
		public Label bongy;
		public Label totjinryobi;
		private Label Label30;
		private Label Label31;
		private Label Label32;
		private Label Label33;
		private Label Label35;
		/// <summary>
		/// The line numbering skips values and follows no fixed pattern, so a line's name says
		/// nothing about its index in PageHeader.Controls.
		/// </summary>
		private Line Line1;
		private Line Line2;
		private Line Line3;
		private Line Line4;
		private Line Line5;
		private Line Line6;
		private Line Line7;
		private Line Line8;
		private Line Line9;
		private Line Line11;
		private Line Line12;
		private Line Line13;
		private Line Line14;
		private Line Line15;
		private Line Line16;
		private Line Line17;
		private Line Line18;
		private Line Line19;
		private Line Line20;
		private Line Line21;
		public Detail Detail;
		/// <summary>
		/// In the detail row, the CNT fields and Day are Labels while the amount fields are
		/// TextBoxes, and InitializeReport casts each one to exactly that type.
		/// </summary>
		public Label BOHUMCNT;
		public TextBox BOHUMBONGY;
		public TextBox BOHUMCHUNGGU;
		public Label Day;
		public Label BOHOCNT;
		public Label JABOCNT;
		public Label SANJAECNT;
		public TextBox BOHUMTOTJINRYOBI;
		public TextBox BOHOCHUNGGU;
		public TextBox BOHOBONGY;
		public TextBox BOHOTOTJINRYOBI;
		public TextBox JABOTOTJINRYOBI;
		public TextBox SANJAETOTJINRYOBI;
		public TextBox CHUNGGU;
		public TextBox BONGY;
		public TextBox TOTJINRYOBI;
		public Label JAEHECNT;
		public TextBox JAEHETOTJINRYOBI;
		private PageFooter PageFooter;
		/// <summary>
		/// The page footer pairs SUMCHA and CHA text boxes with the sumcha and cha labels.
		/// </summary>
		public TextBox SUMCHA;
		public Label sumcha;
		public TextBox CHA;
		public Label cha;
		public ReportFooter ReportFooter;

		/// <summary>
		/// Every field is still null until InitializeReport has run, and the constructor does that
		/// right away, so a new instance is ready to use.
		/// </summary>
		public rep_FStatReps_ICMonthTaxJSMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Passing this.GetType() lets LoadLayout resolve the resource name inside the assembly
			// that defines this class, so renaming or moving the .rpx breaks loading at
			// construction time.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICMonthTaxJSMain.rpx");
			// The sections must be fetched before any control binding below, because each later
			// line reads Controls from them. If a section name is absent from the layout, the cast
			// yields null and the first Controls access throws NullReferenceException.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Controls are bound by index, not by name, so the order here must match the order in
			// the .rpx. If a control is reordered to a different type, the explicit cast throws
			// InvalidCastException. If it is reordered to the same type, the field silently points
			// at the wrong control.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// PageHeader must contain at least 45 controls: 25 labels at indices 0 to 24, followed
			// by 20 lines at 25 to 44.
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.jaehetotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.jaehecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.day = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bohumbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.bohumchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.jabocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.sanjaecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.bohumtotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.bohochunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.bohobongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.bohototjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.sanjaetotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.jabototjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
			this.Label32 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
			this.Label33 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[28]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[36]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[38]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[39]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[40]));
			this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[41]));
			this.Line19 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[42]));
			this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[43]));
			this.Line21 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[44]));
			// The detail section takes indices 0 to 17 with Labels and TextBoxes interleaved, so
			// inserting a control in the designer shifts every later binding.
			this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.BOHUMBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.BOHUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.Day = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.JABOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.SANJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.BOHUMTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.BOHOCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.BOHOBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.BOHOTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.JABOTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.SANJAETOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
			this.JAEHECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[16]));
			this.JAEHETOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
			// The ReportFooter section is fetched above, but none of its controls are bound, so it
			// exposes no fields.
			this.SUMCHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[0]));
			this.sumcha = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
			this.CHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[2]));
			this.cha = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
		}

		#endregion
	}
}
