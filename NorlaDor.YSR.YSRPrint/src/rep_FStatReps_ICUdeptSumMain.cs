/*
 * Builds the summary report's layout at run time. The constructor loads a stored .rpx layout, and
 * InitializeReport then takes each section by name and each control by its position within that
 * section, storing them in typed fields. The public fields are the points other code works with:
 * the two search labels in the report header, the page-header column labels, the twelve Detail
 * text boxes and the ITEM label. The private fields only give the remaining controls a typed
 * handle. Because the binding is purely positional, the field list and the order of controls in
 * the layout resource must stay in step. Adding, removing or reordering a control in the layout
 * shifts every later index in that section.
 */
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// 진료과별수입[Summary]
	/// </summary>
	public class rep_FStatReps_ICUdeptSumMain : ActiveReport
	{
		/// <summary>
		/// The five section fields are taken by name from the loaded layout, and every control
		/// field below is read from one of them, so the sections must be assigned before any
		/// control.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// These are public so the caller can set the search period and condition text shown at the
		/// top of the report. They are report-header controls 1 and 2; the private title label is
		/// control 0.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Column heading labels come in totjinryobi/bonngy pairs. Pairs 1 to 5 sit at header
		/// indices 2n-2 and 2n-1, so pair 3 is at 4 and 5.
		/// </summary>
		public DataDynamics.ActiveReports.Label totjinryobi1;
		public DataDynamics.ActiveReports.Label bonngy1;
		public DataDynamics.ActiveReports.Label totjinryobi2;
		public DataDynamics.ActiveReports.Label bonngy2;
		public DataDynamics.ActiveReports.Label totjinryobi3;
		public DataDynamics.ActiveReports.Label bonngy3;
		public DataDynamics.ActiveReports.Label totjinryobi4;
		public DataDynamics.ActiveReports.Label bonngy4;
		public DataDynamics.ActiveReports.Label totjinryobi5;
		public DataDynamics.ActiveReports.Label bonngy5;
		/// <summary>
		/// The private header labels have no outside access, so their text comes only from the
		/// layout.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label16;
		private DataDynamics.ActiveReports.Label Label17;
		private DataDynamics.ActiveReports.Label Label18;
		private DataDynamics.ActiveReports.Label Label19;
		private DataDynamics.ActiveReports.Label Label20;
		/// <summary>
		/// Pair 6 breaks the 2n-2 pattern of pairs 1 to 5: it is taken at header indices 15 and 16,
		/// after Label16 to Label20 at 10 to 14.
		/// </summary>
		public DataDynamics.ActiveReports.Label totjinryobi6;
		public DataDynamics.ActiveReports.Label bonngy6;
		private DataDynamics.ActiveReports.Label Label23;
		private DataDynamics.ActiveReports.Label Label24;
		private DataDynamics.ActiveReports.Label Label25;
		/// <summary>
		/// The sixteen lines are the last header controls, with Line k at index 19+k, so Line1 is
		/// at 20 and Line16 at 35.
		/// </summary>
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
		/// Detail holds twelve text boxes in TOTJINRYOBI/BONNGY pairs numbered like the header
		/// labels. Here the pairs are contiguous: pair n is at 2n-2 and 2n-1, so pair 6 is at 10
		/// and 11.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI1;
		public DataDynamics.ActiveReports.TextBox BONNGY1;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI2;
		public DataDynamics.ActiveReports.TextBox BONNGY2;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI3;
		public DataDynamics.ActiveReports.TextBox BONNGY3;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI4;
		public DataDynamics.ActiveReports.TextBox BONNGY4;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI5;
		public DataDynamics.ActiveReports.TextBox BONNGY5;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI6;
		public DataDynamics.ActiveReports.TextBox BONNGY6;
		/// <summary>
		/// Unlike the other Detail controls, ITEM is declared and cast as a Label. The cast at
		/// index 12 throws if the layout places a different control type there.
		/// </summary>
		public DataDynamics.ActiveReports.Label ITEM;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Running InitializeReport here means every field is populated once construction returns.
		/// Code that builds the report can therefore set lblSearchDate and the other public
		/// controls right after creating the object. If the layout or a cast fails, the constructor
		/// throws instead.
		/// </summary>
		public rep_FStatReps_ICUdeptSumMain()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
		/// <summary>
		/// Order matters here. LoadLayout must run before the section lookups, and each section
		/// must be assigned before its Controls are read. Every cast is explicit, so a layout whose
		/// control at some index has another type, or that has too few controls, makes this method
		/// fail at construction time rather than when the report prints.
		/// </summary>
		public void InitializeReport() 
		{
			// The layout is read from a resource identified by this name, with GetType() supplying
			// the type used to locate it. Renaming the .rpx file or moving it to another folder
			// requires changing this string.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICUdeptSumMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// In the report header, index 0 is the private title label, followed by the search
			// date at 1 and the search condition at 2.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.totjinryobi1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.bonngy1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.totjinryobi2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.bonngy2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.totjinryobi3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bonngy3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.totjinryobi4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.bonngy4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.totjinryobi5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.bonngy5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.totjinryobi6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.bonngy6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
			// Line fields are bound last in the header; inserting a label anywhere earlier in the
			// layout would push every line index up by one.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[26]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[27]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[28]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
			this.Line13 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
			this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
			this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
			this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
			// Detail indices restart at 0 because each section has its own Controls collection.
			this.TOTJINRYOBI1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.BONNGY1 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.TOTJINRYOBI2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.BONNGY2 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.TOTJINRYOBI3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.BONNGY3 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.TOTJINRYOBI4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.BONNGY4 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.TOTJINRYOBI5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.BONNGY5 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.TOTJINRYOBI6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.BONNGY6 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			// ITEM is the final Detail control, so a control added at the end of the Detail band
			// would not disturb the indices above.
			this.ITEM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
		}
		#endregion
	}
}
