/*
 * Creates a report from an embedded .rpx layout and gives calling code typed access to its parts.
 * The constructor calls InitializeReport, which loads the layout and then takes each section from
 * Sections by name and each control by index, casting it to the matching field's type. Every
 * PageHeader label has a Detail field with the same name in capitals, such as kname and KNAME, so
 * each column has one header field and one row field.
 */
using DataDynamics.ActiveReports; 
using DataDynamics.ActiveReports.Document; 
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_CGDisMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGDisMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Remains null until InitializeReport assigns it; nothing else in the class sets these
		/// fields.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Seven PageHeader labels at indexes 0 to 6, in the same order as declared here.
		/// </summary>
		public DataDynamics.ActiveReports.Label kname;
		public DataDynamics.ActiveReports.Label scode;
		public DataDynamics.ActiveReports.Label cntscode;
		public DataDynamics.ActiveReports.Label sumjinryobi;
		public DataDynamics.ActiveReports.Label avgopdcnt;
		public DataDynamics.ActiveReports.Label avgjinryobi;
		public DataDynamics.ActiveReports.Label avgtuyakday;
		/// <summary>
		/// Private, so callers cannot reach the divider lines at PageHeader indexes 7 and 8.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Detail indexes 0 and 2 are TextBoxes and the other five are Labels, so SUMJINRYOBI and
		/// AVGJINRYOBI have a different control type from their neighbours.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox SUMJINRYOBI;
		public DataDynamics.ActiveReports.Label KNAME;
		public DataDynamics.ActiveReports.TextBox AVGJINRYOBI;
		public DataDynamics.ActiveReports.Label SCODE;
		public DataDynamics.ActiveReports.Label CNTSCODE;
		public DataDynamics.ActiveReports.Label AVGOPDCNT;
		public DataDynamics.ActiveReports.Label AVGTUYAKDAY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// With InitializeReport run here, a caller never sees a half-bound instance.
		/// </summary>
		public rep_FStatReps_CGDisMain()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Must run first: the lookups below read sections and controls defined by this layout,
            // and GetType() makes the resource lookup use this class's assembly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGDisMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Each index must agree with the control order saved in the .rpx; if a Label sits
            // where a TextBox is expected, the cast throws InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.scode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.cntscode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.sumjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.avgopdcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.avgjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.avgtuyakday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            // A change to the Detail layout means these seven indexes and casts must be updated to
            // match.
            this.SUMJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.AVGJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.SCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.CNTSCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.AVGOPDCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.AVGTUYAKDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
        }
	}
}
