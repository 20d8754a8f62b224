/*
 * Defines a report with one row per record: nine detail labels sit under nine page-header caption
 * labels, and a report header holds a label and two public search-text labels. InitializeReport,
 * called from the constructor, loads the embedded layout. It then fetches the five sections by
 * name and each control by its index within its section, casting each one to Label or Line. Any
 * mismatch between the layout and these indices surfaces as an exception in the constructor.
 */
#region Designer generated code
#pragma warning disable CS0105

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <summary>
/// Summary description for rep_FStatReps_PSJsDateSub.
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSJsDateSub : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;	//	검색기간
		public Label lblSearchCondi;	//	검색조건
		public PageHeader PageHeader;
		public Label cno;	//	등록번호
		public Label patient;	//	환자성명
		public Label udept;	//	진료과
		public Label jinryosil;	//	진료실
		public Label pregi;	//	예약기록
		public Label tel;	//	전화번호
		public Label address;	//	주소
		public Label tel2;	//	접수시간
		private Line Line2;
		private Line Line3;
		public Label isnew;	//	신환
		public Detail Detail;
		public Label CNO;	//	등록번호
		public Label PATIENT;	//	환자성명
		public Label UDEPT;	//	진료과
		public Label JINRYOSIL;	//	진료실
		public Label PREGI;	//	예약기록
		public Label TEL;	//	전화번호
		public Label ADDRESS;	//	주소
		public Label TEL2;	//	접수시간
		public Label ISNEW;	//	신환
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;


		/// <summary>
		/// Construction and layout loading are tied together, so a new instance is ready to fill
		/// without any further call.
		/// </summary>
		public rep_FStatReps_PSJsDateSub()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code

		public void InitializeReport()
		{
			// Loading comes first because Sections and Controls are populated from the .rpx; the
			// lookups below depend on it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSJsDateSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // The page header holds eleven controls: eight labels at 0 to 7, lines at 8 and 9, and
            // the isnew label at 10.
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.jinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            // Swapping a label and a line in the layout would make these casts throw, since Line
            // and Label are different control types.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.isnew = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            // Detail indices 0 to 7 follow the same order as caption indices 0 to 7. The last pair
            // is offset by the two lines, so isnew at caption index 10 pairs with ISNEW at detail
            // index 8.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.ISNEW = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
        }

		#endregion
	}
}
#pragma warning restore CS0105

#endregion
