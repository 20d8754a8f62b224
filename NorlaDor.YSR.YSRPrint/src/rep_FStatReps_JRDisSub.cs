/*
 * Defines a layout-backed report whose constructor calls InitializeReport to load an embedded .rpx
 * layout and bind fields to its sections and controls. Its report header has four labels, and its
 * page header has six captions framed by lines at indices 0 and 7. Its detail section has six
 * labels named as uppercase twins of the captions. The page and report footer sections are only
 * fetched; no controls are bound in them.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRDisSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRDisSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		/// <summary>
		/// lblSubCap sits at ReportHeader index 2, between lblSearchDate and lblSearchCondi, so
		/// lblSearchCondi is at index 3 here.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblSubCap;
		public  DataDynamics.ActiveReports.Label lblSearchCondi;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line1;
		public  DataDynamics.ActiveReports.Label age;
		public  DataDynamics.ActiveReports.Label cho;
		public  DataDynamics.ActiveReports.Label jae;
		public  DataDynamics.ActiveReports.Label male;
		public  DataDynamics.ActiveReports.Label female;
		public  DataDynamics.ActiveReports.Label sum;
		private DataDynamics.ActiveReports.Line Line2;
		public  DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// The detail labels map to Detail indices 0 to 5 in declaration order; this section uses
		/// no TextBox.
		/// </summary>
		public  DataDynamics.ActiveReports.Label AGE;
		public  DataDynamics.ActiveReports.Label CHO;
		public  DataDynamics.ActiveReports.Label JAE;
		public  DataDynamics.ActiveReports.Label MALE;
		public  DataDynamics.ActiveReports.Label FEMALE;
		public  DataDynamics.ActiveReports.Label SUM;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_JRDisSub()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// The resource name passed here must name the layout embedded alongside this class's
			// type; every later lookup reads from what it loads.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRDisSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			// Line1 and Line2 bracket the captions at indices 0 and 7, so the six labels occupy 1
			// to 6. Shifting any control in the layout changes which object each cast sees, and a
			// Line at a Label index throws InvalidCastException.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.age = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.male = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.female = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.AGE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.MALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.FEMALE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.SUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}
		#endregion
	}
}
