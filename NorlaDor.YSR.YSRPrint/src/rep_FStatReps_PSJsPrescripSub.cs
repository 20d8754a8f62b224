/*
 * Builds a report with one row per record: eight detail labels sit beneath ten page-header
 * controls, all loaded from an embedded layout by InitializeReport when the object is constructed.
 * After loading, each field is bound by section name and by control index, so the layout's control
 * order ties the .rpx to this class. Unlike the other report classes here, InitializeReport also
 * subscribes a ReportStart handler.
 */
#region Designer generated code
#pragma warning disable CS0105

using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <summary>
/// Summary description for rep_FStatReps_PSJsPrescripSub.
/// </summary>
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSJsPrescripSub : DataDynamics.ActiveReports.ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;	//	검색기간
		public Label lblSearchCondi;	//	검색조건
		public PageHeader PageHeader;
		private Label gender;	//	성별
		public Label cno;	//	등록번호
		public Label patient;	//	상병번호
		public Label udept;	//	진료과
		public Label pregi;	//	예약기록
		public Label tel;	//	전화번호
		public Label address;	//	주소
		private Line Line2;
		private Line Line3;
		private Label trday;	//	내원일자
		public Detail Detail;
		public Label CNO;	//	등록번호
		public Label PATIENT;	//	상병번호
		public Label UDEPT;	//	진료과
		public Label PREGI;	//	예약기록
		public Label TEL;	//	전화번호
		public Label ADDRESS;	//	주소
		public Label GENDER;	//	성별
		public Label TRDAY;	//	내원일자
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;

		/// <summary>
		/// The handler below is attached once per instance. Calling the public InitializeReport
		/// again would reload the layout and attach it a second time.
		/// </summary>
		public rep_FStatReps_PSJsPrescripSub()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code

        /// <summary>
        /// Runs when the report starts, through the subscription at the end of InitializeReport.
        /// Its body adds no behaviour, so any setup placed here would execute before any detail
        /// rows are rendered.
        /// </summary>
        private void rep_FStatReps_PSJsPrescripSub_ReportStart(object sender, EventArgs eArgs)
        {

        }

        public void InitializeReport()
		{
			// Loading first is required, because the casts below read sections and controls
			// created by this layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSJsPrescripSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // The page-header order is gender at 0, six labels at 1 to 6, lines at 7 and 8, and
            // trday at 9. The gender and trday caption fields are private.
            this.gender = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.trday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            // The Detail order puts GENDER at 6 and TRDAY at 7, after ADDRESS, while their
            // captions sit at 0 and 9, so captions and cells don't share indices.
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.GENDER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.TRDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.ReportStart += new System.EventHandler(this.rep_FStatReps_PSJsPrescripSub_ReportStart);
        }

		#endregion
	}
}
#pragma warning restore CS0105

#endregion
