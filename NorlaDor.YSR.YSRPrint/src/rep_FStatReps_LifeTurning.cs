/*
 * Builds a printable report whose look comes from an embedded .rpx layout. The constructor calls
 * InitializeReport, which loads that layout and then pulls its sections by name and its controls
 * by position into typed fields. Report-header labels carry the title and search text, page-header
 * labels and lines form the column captions, and the nine Detail labels print once per record.
 * Public fields let outside code reach these controls once construction has finished.
 */
#region Designer generated code
#pragma warning disable CS0105

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <summary>
/// Summary description for rep_FStatReps_LifeTurning.
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Every control field below stays null until InitializeReport has run.
	/// </summary>
	public class rep_FStatReps_LifeTurning : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;	//	검색기간
		public Label lblSubCap;	//	조회 조건 넣기...
		public PageHeader PageHeader;
		public Label patient;	//	환자성명
		public Label cno;	//	등록번호
		public Label pregi;	//	예약기록
		public Label tel2;	//	다이얼로그 입력상자 01
		public Label address;	//	주소
		public Label tel;	//	전화번호
		private Line Line2;
		private Line Line3;
		private Label postnum;	//	우편번호
		private Label gumjin;	//	검진여부
		private Label ktflag;	//	+
		public Detail Detail;
		public Label CNO;	//	등록번호
		public Label PATIENT;	//	환자성명
		public Label PREGI;	//	예약기록
		public Label TEL;	//	전화번호
		public Label ADDRESS;	//	주소
		public Label TEL2;	//	다이얼로그 입력상자 01
		public Label POSTNUM;	//	우편번호
		public Label GUMJIN;	//	검진여부
		public Label KTFLAG;	//	+
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;

		/// <summary>
		/// Because InitializeReport runs here, a newly constructed report already has every field
		/// filled, so a caller can set lblSearchDate or lblSubCap text right away.
		/// </summary>
		public rep_FStatReps_LifeTurning()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code

        public void InitializeReport()
        {
            // The layout must load first, because Sections and every Controls collection read
            // below come from it. The resource string must match the embedded .rpx name exactly,
            // and it is not the same as the class name.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSLifeTurning.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are matched by index, not by name, so the order inside each section of the
            // .rpx acts as a contract. Moving a control in the layout shifts every later index,
            // which either binds the wrong field or throws InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            // Page-header indices 6 and 7 must be Line objects. If a Label sat at 6, this cast
            // would throw and the constructor would fail.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.postnum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.gumjin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.ktflag = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            // Detail indices 0 to 8 are in a different order from the page-header captions (CNO is
            // first here, but cno is second above), so one index can't serve for both.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.POSTNUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.GUMJIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.KTFLAG = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
        }

		#endregion
	}
}
#pragma warning restore CS0105

#endregion
