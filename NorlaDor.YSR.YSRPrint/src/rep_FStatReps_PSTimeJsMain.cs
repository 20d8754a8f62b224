/*
 * Defines a five-section report loaded from an embedded .rpx layout, exposing its caption and
 * value controls as fields. InitializeReport reads the layout, looks up the five sections by name,
 * and then takes controls by position from the ReportHeader, PageHeader and Detail. Each lowercase
 * PageHeader label has an uppercase Detail control of the same name, in the same order. The header
 * also mixes Lines in among those labels, so the indices of the two sections do not line up one to
 * one. Any change to the .rpx control order needs a matching change here.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_PSTimeJsMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_PSTimeJsMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// In the PageHeader, the Lines sit at positions 0 and 5, between labels. The caption
		/// indices there skip those two slots.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line1;
		public DataDynamics.ActiveReports.Label jstime;
		public DataDynamics.ActiveReports.Label cho;
		public DataDynamics.ActiveReports.Label jae;
		public DataDynamics.ActiveReports.Label male;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label female;
		public DataDynamics.ActiveReports.Label sum;
		/// <summary>
		/// totjinryobi and bonngy are Labels in the header. Their Detail counterparts TOTJINRYOBI
		/// and BONNGY are TextBoxes.
		/// </summary>
		public DataDynamics.ActiveReports.Label totjinryobi;
		public DataDynamics.ActiveReports.Label bonngy;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label JSTIME;
		public DataDynamics.ActiveReports.Label CHO;
		public DataDynamics.ActiveReports.Label JAE;
		public DataDynamics.ActiveReports.Label MALE;
		public DataDynamics.ActiveReports.Label FEMALE;
		public DataDynamics.ActiveReports.Label SUM;
		public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
		public DataDynamics.ActiveReports.TextBox BONNGY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_PSTimeJsMain()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code





		public void InitializeReport()
		{
			// Loading the layout must come first, because the section and control lookups read
			// what it loads.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSTimeJsMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Line1 is taken from PageHeader index 0, so jstime starts at 1. Example: sum is at
			// header index 7, while SUM is at Detail index 5.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.jstime = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.male = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			// female follows Line2 at index 6. Swapping Line2 and female in the layout makes both
			// casts throw.
			this.female = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.JSTIME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.MALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.FEMALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.SUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			// The last two Detail positions, 6 and 7, must hold TextBoxes. Positions 0 to 5 must
			// hold Labels.
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
		}

		#endregion
	}
}
