/*
 * Defines a printable report whose layout is not built in code but read from an embedded .rpx
 * resource and then wired to typed fields. The constructor runs the initializer, which loads that
 * layout, looks up the five sections by name, and binds each control field by its position in its
 * section's control list. The fields therefore mirror the resource: if the layout gains, loses or
 * reorders controls, the index bindings shift, so a cast fails or a field points at the wrong
 * control. Public fields are the ones outside code can reach after construction.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Derives from ActiveReport, so the base class supplies LoadLayout, the Sections collection
    /// and the run and print machinery used here.
    /// </summary>
    public class rep_FStatReps_ICMonthTaxBMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Section and control fields stay null until InitializeReport has run; only the
		/// constructor calls it in this class.
		/// </summary>
		private ReportHeader ReportHeader;
		private Label Label2;
		/// <summary>
		/// Public, unlike the neighbouring Label2, so callers can reach it after construction; it
		/// is bound to index 1 of the report header.
		/// </summary>
		public Label lblSearchDate;
		public Label lblSearchCondi;
		/// <summary>
		/// The lines bound from this section are kept in fields but not used again in this class.
		/// </summary>
		public PageHeader PageHeader;
		private Label Label34;
		public Label ilbanrecv;
		private Label Label35;
		public Label chunggu;
		public Label totjinryobi;
		public Label bonngy;
		public Label bongy;
		public Label day;
		private Label Label31;
		private Label Label10;
		public Label bohumcnt;
		private Label Label30;
		public Label bohototjinryobi;
		public Label bohumtotjinryobi;
		public Label bohumbongy;
		public Label bohumchunggu;
		public Label bohocnt;
		public Label ilbancnt;
		public Label bohumbonngy;
		public Label bohochunggu;
		public Label bohobongy;
		public Label bohobonngy;
		private Line Line1;
		private Line Line2;
		private Line Line3;
		private Line Line4;
		private Line Line5;
		private Line Line6;
		private Line Line7;
		private Line Line10;
		private Line Line11;
		private Line Line12;
		private Line Line16;
		private Line Line17;
		private Line Line18;
		private Line Line19;
		private Line Line20;
		private Line Line21;
		private Line Line22;
		private Line Line23;
		private Line Line24;
		/// <summary>
		/// Every Detail control field is public.
		/// </summary>
		public Detail Detail;
		public TextBox TOTJINRYOBI;
		public TextBox BONNGY;
		public TextBox BONGY;
		public Label Day;
		public Label BOHUMCNT;
		public Label BOHOCNT;
		public Label ILBANCNT;
		public TextBox BOHUMCHUNGGU;
		public TextBox BOHUMBONGY;
		public TextBox BOHUMBONNGY;
		public TextBox BOHOCHUNGGU;
		public TextBox BOHOBONGY;
		public TextBox BOHOBONNGY;
		public TextBox ILBANRECV;
		public TextBox CHUNGGU;
		public TextBox BOHUMTOTJINRYOBI;
		public TextBox BOHOTOTJINRYOBI;
		/// <summary>
		/// Private, though its child controls below are public.
		/// </summary>
		private PageFooter PageFooter;
		public Label cha;
		public TextBox CHA;
		public Label sumcha;
		public TextBox SUMCHA;
		/// <summary>
		/// Fetched from the layout, but no controls are bound from it, so it has no child fields.
		/// </summary>
		private ReportFooter ReportFooter;

		public rep_FStatReps_ICMonthTaxBMain()
		{
			// Loading happens during construction, so a new instance is fully bound before any
			// caller touches a field.
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		/// <summary>
		/// The order matters: Sections is only filled after LoadLayout, and the control lookups
		/// read the section fields, so the three blocks must run in this sequence.
		/// </summary>
		public void InitializeReport()
		{
			// The name must match the embedded resource exactly, including its non-ASCII folder
			// segment. The type passed is the runtime type, so the lookup goes through that type
			// rather than a fixed one.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICMonthTaxBMain.rpx");
			// Sections are fetched by name, so these five lines depend on the section names in the
			// layout, not on their order.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// From here on, controls are fetched by zero-based position. A cast throws
			// InvalidCastException if the layout puts a different control type at that index.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Page header indices run 0 to 40 with no gaps: twenty-two labels at 0 to 21, then
			// nineteen lines at 22 to 40.
			this.Label34 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.ilbanrecv = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.day = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.bohumcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.bohototjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.bohumtotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.bohumbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.bohumchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.bohocnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.ilbancnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.bohumbonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.bohochunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			this.bohobongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
			this.bohobonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
			// Line field numbers skip 8 to 9 and 13 to 15, but their indices stay consecutive, so
			// a field's number says nothing about its index.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[28]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
			this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
			this.Line19 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
			this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[36]));
			this.Line21 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
			this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[38]));
			this.Line23 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[39]));
			this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[40]));
			// Detail indices run 0 to 16. Several fields here differ from page header fields only
			// by letter case, which C# treats as distinct members.
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			// Indices 3 to 6 are Labels, not TextBoxes, so changing their type in the layout means
			// changing these casts too.
			this.Day = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.ILBANCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.BOHUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.BOHUMBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.BOHUMBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.BOHOCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.BOHOBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.BOHOBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this.ILBANRECV = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this.BOHUMTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
			this.BOHOTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
			// Footer controls alternate label then text box: cha and CHA at 0 and 1, sumcha and
			// SUMCHA at 2 and 3.
			this.cha = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[0]));
			this.CHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[1]));
			this.sumcha = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[2]));
			this.SUMCHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[3]));
		}
		#endregion
	}
}
