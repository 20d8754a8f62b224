/*
 * Builds a report from an embedded .rpx layout and gives calling code typed fields for its
 * sections and controls. The constructor calls InitializeReport, which loads the layout, takes
 * each section from Sections by name, and casts each control from its section's Controls by
 * position. Six PageHeader labels pair with six same-named uppercase Detail controls, one header
 * per column, and callers can set lblSearchDate and lblSearchCondi.
 */
using DataDynamics.ActiveReports; 
using DataDynamics.ActiveReports.Document; 
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_CGEachMonthMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGEachMonthMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Assigned only by InitializeReport; until then every field here is null.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// PageHeader labels at indexes 0 to 5, in declaration order.
		/// </summary>
		public DataDynamics.ActiveReports.Label gradecgaek;
		public DataDynamics.ActiveReports.Label gunsu;
		/// <summary>
		/// jinryobi is private while the other header labels are public, so callers cannot change
		/// this one column caption.
		/// </summary>
		private DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label month;
		public DataDynamics.ActiveReports.Label chunggu;
		public DataDynamics.ActiveReports.Label bonin;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Detail mixes two Labels, GUNSU at 0 and MONTH at 4, with four TextBoxes at the other
		/// indexes.
		/// </summary>
		public DataDynamics.ActiveReports.Label GUNSU;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.TextBox BONIN;
		public DataDynamics.ActiveReports.Label MONTH;
		public DataDynamics.ActiveReports.TextBox GRADECGAEK;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Every field is bound before the object is returned, because InitializeReport runs here.
		/// </summary>
		public rep_FStatReps_CGEachMonthMain()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Must run before any lookup, because the sections and controls read below exist only
            // once this layout is loaded; GetType() ties the resource lookup to this class's
            // assembly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGEachMonthMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are found by position, so each index must match the order saved in the
            // .rpx, and the wrong control type at an index throws InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.gradecgaek = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.gunsu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bonin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            // If the Detail layout is edited, these six indexes and casts must be changed to match
            // its new order.
            this.GUNSU = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.BONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.GRADECGAEK = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
        }
	}
}
