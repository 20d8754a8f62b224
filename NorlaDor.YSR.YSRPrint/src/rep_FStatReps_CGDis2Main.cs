/*
 * Builds one printable report whose look comes from an embedded layout resource rather than from
 * code. The constructor calls InitializeReport, which loads that layout. It then fetches the five
 * sections by name and binds each field to a control by that control's position inside its
 * section. The public fields give calling code a typed handle on the search labels, the
 * page-header captions and the detail controls. The private fields are bound the same way but can
 * be reached only from inside the class.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;


	/// <summary>
	/// Summary description for rep_FStatReps_CGDis2Main.
	/// </summary>
	public class rep_FStatReps_CGDis2Main : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// The section and control fields stay null until InitializeReport runs; the constructor is
		/// the only place shown that calls it.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label kname;
		public DataDynamics.ActiveReports.Label scode;
		private DataDynamics.ActiveReports.Label pacnt;
		public DataDynamics.ActiveReports.Label sumjinryobi;
		public DataDynamics.ActiveReports.Label avgopdcnt;
		private DataDynamics.ActiveReports.Label avgjrbcnt;
		private DataDynamics.ActiveReports.Label avgjrdcnt;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox SUMJINRYOBI;
		public DataDynamics.ActiveReports.Label KNAME;
		public DataDynamics.ActiveReports.TextBox AVGJRBCNT;
		public DataDynamics.ActiveReports.Label SCODE;
		public DataDynamics.ActiveReports.Label PACNT;
		public DataDynamics.ActiveReports.Label AVGOPDCNT;
		public DataDynamics.ActiveReports.Label AVGJRDCNT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// Calls InitializeReport so that every field is bound before the new instance reaches any
		/// caller.
		/// </summary>
		public rep_FStatReps_CGDis2Main()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}
		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Reads the layout from a manifest resource found through this type's assembly, so the
			// string must match the embedded resource name exactly. Every index below assumes the
			// control order saved in that layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGDis2Main.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Binding is positional: index 0 of ReportHeader.Controls is whatever control the
			// layout lists first. If controls are reordered or inserted in the layout, the indices
			// shift. A field then points at the wrong control or, when the types differ, the cast
			// throws InvalidCastException during construction.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Page-header controls 0 to 6 are labels and 7 and 8 are lines, nine in all, so the
			// layout must keep at least that many controls in this order.
			this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.scode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.pacnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.sumjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.avgopdcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.avgjrbcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.avgjrdcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			// Detail controls mix types: indices 0 and 2 are cast as TextBox and 1, 3, 4, 5 and 6
			// as Label. Swapping any of them in the layout breaks these casts.
			this.SUMJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.AVGJRBCNT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.SCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.AVGOPDCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.AVGJRDCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
		}

		#endregion
	}
}
