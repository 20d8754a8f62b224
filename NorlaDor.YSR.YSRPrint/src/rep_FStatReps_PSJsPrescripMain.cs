/*
 * Lays out a report that prints one summary row per date. It has a report header with a label and
 * two public search labels, a page header of six captions and seven lines, and a detail row of one
 * label and five text boxes. The constructor calls InitializeReport, which loads the embedded
 * layout and binds every field by section name and control index. Most page-header captions are
 * private, so outside code can change header text only through lblSearchDate, lblSearchCondi and
 * jsdate.
 */
#region Designer generated code
#pragma warning disable CS0105

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <summary>
/// Summary description for rep_FStatReps_PSJsPrescripMain.
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSJsPrescripMain : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;	//	검색기간
		public Label lblSearchCondi;	//	검색조건
		public PageHeader PageHeader;
		private Label chunggu;	//	청구금액
		private Label bonngy;	//	본인-현금
		private Label bongy;	//	본인-카드
		private Label totjinryobi;	//	총진료비
		private Label cnt;	//	건수
		public Label jsdate;	//	일자
		private Line Line1;
		private Line Line2;
		private Line Line;
		private Line Line3;
		private Line Line4;
		private Line Line5;
		private Line Line6;
		public Detail Detail;
		public Label CNT;	//	접수건수
		public TextBox JSDATE;	//	접수일자
		public TextBox TOTJINRYOBI;	//	총진료비
		public TextBox BONGY;	//	본인-카드
		public TextBox BONNGY;	//	본인-현금
		public TextBox CHUNGGU;	//	청구금액
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;

		/// <summary>
		/// Once this returns, every field is non-null, provided the layout matched the expected
		/// sections and indices.
		/// </summary>
		public rep_FStatReps_PSJsPrescripMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code

		public void InitializeReport()
		{
			// This must come before the lookups, since the section and control collections come
			// from this layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSJsPrescripMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // Captions follow a different order from the detail cells. chunggu is caption 0 but
            // CHUNGGU is detail 5, and jsdate is caption 5 while JSDATE is detail 1, so the two
            // sections can't share indices.
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.bongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.cnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            // Indices 6 to 12 are seven lines, each cast to Line. The field named Line sits
            // between Line2 and Line3, so the field names don't follow index order.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
            // Only detail index 0 is a Label. Indices 1 to 5 must be TextBox controls, or the cast
            // throws InvalidCastException.
            this.CNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
        }

		#endregion
	}
}
#pragma warning restore CS0105

#endregion
