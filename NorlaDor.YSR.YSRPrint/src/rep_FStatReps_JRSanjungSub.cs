/*
 * Binds a report to a layout from an embedded resource and exposes its controls through fields.
 * The constructor calls InitializeReport, which loads the layout and looks up the five sections by
 * name. It then reads two report-header labels, ten page-header controls and eight detail controls
 * by position. ReportHeader is public in this class, unlike PageFooter and ReportFooter, so code
 * outside the class can reach that section directly.
 */
using System.Runtime.CompilerServices;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_JRSanjungSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Public, so the section object is visible outside the class once InitializeReport has
		/// assigned it; before that it is null.
		/// </summary>
		public DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
		private DataDynamics.ActiveReports.Label Label2 = null;
		public DataDynamics.ActiveReports.Label lblSearchDate = null;
		public DataDynamics.ActiveReports.PageHeader PageHeader = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		public DataDynamics.ActiveReports.Label cno = null;
		public DataDynamics.ActiveReports.Label patient = null;
		public DataDynamics.ActiveReports.Label father = null;
		public DataDynamics.ActiveReports.Label pregi = null;
		public DataDynamics.ActiveReports.Label udept = null;
		public DataDynamics.ActiveReports.Label tel = null;
		public DataDynamics.ActiveReports.Label lastvisit = null;
		public DataDynamics.ActiveReports.Label kname = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		public DataDynamics.ActiveReports.Detail Detail = null;
		public DataDynamics.ActiveReports.Label CNO = null;
		public DataDynamics.ActiveReports.Label PATIENT = null;
		public DataDynamics.ActiveReports.Label FATHER = null;
		public DataDynamics.ActiveReports.Label PREGI = null;
		public DataDynamics.ActiveReports.Label UDEPT = null;
		public DataDynamics.ActiveReports.Label TEL = null;
		public DataDynamics.ActiveReports.Label KNAME = null;
		public DataDynamics.ActiveReports.TextBox LASTVISIT  = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;

		public rep_FStatReps_JRSanjungSub()
		{
			// Every field of the class is assigned inside this call.
			InitializeReport();
		}

		#region ActiveReports Designer에서 생성한 코드입니다.
		public void InitializeReport()
		{
			// Must come before the lookups, because the section names and control indices below
			// depend on the layout this resource holds.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRSanjungSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// The page header holds ten controls, indices 0 to 9: a line at each end and eight
			// labels between them at 1 to 8. Adding a control anywhere but the end shifts the
			// labels.
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.father = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lastvisit = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			// Detail indices 0 to 6 are labels and 7 is the one text box, so LASTVISIT depends on
			// the text box staying last in the layout.
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.FATHER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.LASTVISIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
		}
		#endregion
	}
}
