/*
 * Builds a report whose layout, with a report header, a page header and a detail band, is read
 * from an embedded resource, and stores its controls in fields. InitializeReport, called once by
 * the constructor, loads that layout, takes the five sections by their names and assigns each
 * control by its index in its section. The report-header Label2 is public here, so code outside
 * the class can reach all four report-header labels once the report exists.
 */
using System.Runtime.CompilerServices;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_JROrderDetail : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
		public DataDynamics.ActiveReports.Label Label2 = null;
		public DataDynamics.ActiveReports.Label lblSearchDate = null;
		public DataDynamics.ActiveReports.Label lblSubCap = null;
		public DataDynamics.ActiveReports.Label lblSearchCondi = null;
		public DataDynamics.ActiveReports.PageHeader PageHeader = null;
		public DataDynamics.ActiveReports.Label lbpatient = null;
		public DataDynamics.ActiveReports.Label lbcno = null;
		private DataDynamics.ActiveReports.Line Line5 = null;
		private DataDynamics.ActiveReports.Line Line6 = null;
		public DataDynamics.ActiveReports.Label lbdjsdate = null;
		public DataDynamics.ActiveReports.Label lbdusecnt = null;
		public DataDynamics.ActiveReports.Label lbduseday = null;
		public DataDynamics.ActiveReports.Label lbduseamt = null;
		public DataDynamics.ActiveReports.Detail Detail = null;
		public DataDynamics.ActiveReports.Label CNO = null;
		public DataDynamics.ActiveReports.Label PATIENT = null;
		public DataDynamics.ActiveReports.TextBox DJSDATE = null;
		public DataDynamics.ActiveReports.Label DUSECNT = null;
		public DataDynamics.ActiveReports.Label DUSEDAY = null;
		public DataDynamics.ActiveReports.Label DUSEAMT = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;

		public rep_FStatReps_JROrderDetail()
		{
			// Every field is null until this call returns, so the layout must load before anything
			// reads a control.
			InitializeReport();
		}

		#region ActiveReports Designer에서 생성한 코드입니다.
		public void InitializeReport()
		{
			// Comes before every lookup below, because the Sections and Controls collections are
			// filled only by reading this layout. A wrong resource path makes construction fail.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JROrderDetail.rpx");
			// Sections are fetched by name, so renaming a section in the layout breaks this lookup
			// even if its controls are unchanged.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			// Eight page-header controls are read by index: labels at 0, 1 and 4 to 7, and lines
			// at 2 and 3. The layout order decides which label each field gets.
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.lbdjsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbdusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbduseday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lbduseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			// There are six detail controls at indices 0 to 5, with the text box at 2. Moving a
			// control in the layout changes which field it lands in or makes a cast throw.
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.DJSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.DUSECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.DUSEDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.DUSEAMT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}
		#endregion
	}
}
