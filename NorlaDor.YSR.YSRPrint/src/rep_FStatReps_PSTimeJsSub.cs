/*
 * Defines a five-section report loaded from an embedded .rpx layout, binding its header and Detail
 * controls to fields. InitializeReport loads the layout, finds the sections by name, and assigns
 * controls by position from the ReportHeader, PageHeader and Detail. Each lowercase PageHeader
 * label has an uppercase Detail control of the same name. The Detail order, however, is neither
 * the header order nor its exact reverse. The .rpx control order and the indices here must change
 * together.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_PSTimeJsSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_PSTimeJsSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		/// <summary>
		/// lblSubCap is a third ReportHeader control at index 2. Among the reports here, only this
		/// one binds it, and its layout must provide it.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// tel2 is PageHeader index 0, while TEL2 is Detail index 8. Both are Labels, so a mix-up
		/// in the layout would not throw.
		/// </summary>
		public DataDynamics.ActiveReports.Label tel2;
		public DataDynamics.ActiveReports.Label address;
		public DataDynamics.ActiveReports.Label tel;
		public DataDynamics.ActiveReports.Label pregi;
		public DataDynamics.ActiveReports.Label jinryosil;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label jsdate;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox JSDATE;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label JINRYOSIL;
		public DataDynamics.ActiveReports.Label PREGI;
		public DataDynamics.ActiveReports.Label ADDRESS;
		public DataDynamics.ActiveReports.Label TEL;
		public DataDynamics.ActiveReports.Label TEL2;
		/// <summary>
		/// PageFooter and ReportFooter are looked up by name, but none of their controls are bound.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_PSTimeJsSub()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code





		public void InitializeReport()
		{
			// The layout is read before any Sections lookup, since the sections come from it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSTimeJsSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.jinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			// The two PageHeader Lines sit last, at 9 and 10, after the nine caption labels.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			// JSDATE is the only TextBox in Detail and must stay at index 0 for this cast to
			// succeed.
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			// Detail mostly reverses the header order, but ADDRESS at 6 comes before TEL at 7,
			// just as address comes before tel in the header. Neither index nor reversal maps one
			// section onto the other.
			this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
		}

		#endregion
	}
}
