/*
 * Builds a report whose sections and controls come from an embedded .rpx layout rather than from
 * code. The constructor calls InitializeReport, which loads that layout and then fetches each
 * section from Sections by name and each control from its section's Controls by position, casting
 * it to the field's type. The public fields let calling code set text such as lblSearchDate, or
 * bind and format the Detail values, once construction has finished.
 */
using DataDynamics.ActiveReports; 
using DataDynamics.ActiveReports.Document; 
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_CGDRGMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGDRGMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Assigned only inside InitializeReport, so every field stays null until the layout has
		/// been loaded.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// PageHeader column labels, fetched from indexes 0 to 4 of that section's Controls.
		/// </summary>
		public DataDynamics.ActiveReports.Label scode;
		public DataDynamics.ActiveReports.Label cntscode;
		public DataDynamics.ActiveReports.Label sumjinryobi;
		public DataDynamics.ActiveReports.Label avgopdcnt;
		public DataDynamics.ActiveReports.Label avgjinryobi;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Label Label3;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Detail controls, refreshed for each data row; TextBox and Label types are mixed, so each
		/// must sit at the index InitializeReport expects.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox TOTPRICE;
		public DataDynamics.ActiveReports.TextBox TOTCHUNGGU;
		public DataDynamics.ActiveReports.Label DRGNAME;
		public DataDynamics.ActiveReports.Label DRGCNT;
		public DataDynamics.ActiveReports.TextBox TOTBONIN;
		public DataDynamics.ActiveReports.Label DRGNO;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Running InitializeReport here means a new instance has every field set before any caller
		/// uses it.
		/// </summary>
		public rep_FStatReps_CGDRGMain()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Has to run before the lookups below, because the sections and controls they read are
            // defined by this layout; GetType() ties the resource lookup to this class's assembly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGDRGMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Binding is by position: each index must match the control order saved in the .rpx,
            // and a control of another kind at that index makes the cast throw
            // InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.scode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cntscode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.sumjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.avgopdcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.avgjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            // The two lines come after the five labels here, at indexes 5 and 6, with Label3 last
            // at 7.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            // Reordering Detail controls in the layout breaks these casts even when the control
            // count stays the same.
            this.TOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.TOTCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.DRGNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.DRGCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TOTBONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.DRGNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
        }
	}
}
