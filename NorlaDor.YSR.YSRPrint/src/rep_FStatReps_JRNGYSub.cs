/*
 * Ties the report class to a layout kept as an embedded resource and exposes its sections and
 * controls as typed fields. The constructor calls InitializeReport. That method loads the layout,
 * fetches the five sections by name, then casts each header and detail control by its position
 * within its section. Every field stays null until that method has finished, so no field can be
 * used before construction completes.
 */
using System.Runtime.CompilerServices;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_JRNGYSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader = null;
        private DataDynamics.ActiveReports.Label Label2 = null;
		public DataDynamics.ActiveReports.Label lblSearchDate = null;
		public DataDynamics.ActiveReports.Label lblSubCap = null;
		public DataDynamics.ActiveReports.Label lblSearchCondi = null;
		public DataDynamics.ActiveReports.PageHeader PageHeader = null;
		public DataDynamics.ActiveReports.Label jsdate = null;
		public DataDynamics.ActiveReports.Label usecnt = null;
		public DataDynamics.ActiveReports.Label useamt = null;
		private DataDynamics.ActiveReports.Line Line3 = null;
		private DataDynamics.ActiveReports.Line Line4 = null;
		public DataDynamics.ActiveReports.Label useday = null;
		public DataDynamics.ActiveReports.Label ordercnt = null;
		public DataDynamics.ActiveReports.Label usetotamt = null;
		public DataDynamics.ActiveReports.Detail Detail = null;
		public DataDynamics.ActiveReports.Label USECNT = null;
		public DataDynamics.ActiveReports.TextBox JSDATE = null;
		public DataDynamics.ActiveReports.Label USEDAY = null;
		public DataDynamics.ActiveReports.Label USEAMT = null;
		public DataDynamics.ActiveReports.Label ORDERCNT = null;
		public DataDynamics.ActiveReports.TextBox USETOTAMT = null;
		private DataDynamics.ActiveReports.PageFooter PageFooter = null;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter = null;

		public rep_FStatReps_JRNGYSub()
		{
			// Loading here means a new instance is ready to fill once the constructor returns, and
			// a bad resource name or control order fails during construction.
			InitializeReport();
		}

		#region ActiveReports Designer에서 생성한 코드입니다.
		public void InitializeReport()
		{
			// Has to run before the lookups below, since the sections and their controls exist
			// only once this layout has been read from the resource found through this type's
			// assembly.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRNGYSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			// The page header holds eight controls at indices 0 to 7, with the two lines at 3 and
			// 4. Inserting or moving a control in the layout shifts the later indices, so a cast
			// fails or a field binds the wrong control.
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.usecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.useamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.useday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.ordercnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.usetotamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			// Of the six detail controls, indices 1 and 5 are text boxes and the rest are labels.
			// Each cast here must match the layout's control type or construction throws.
			this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.USEDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.USEAMT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.ORDERCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.USETOTAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
		}
		#endregion
	}
}
