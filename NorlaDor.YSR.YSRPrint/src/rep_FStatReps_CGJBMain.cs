/*
 * Loads the CGJBMain layout from an embedded resource in the constructor and binds it to fields by
 * section name and control index. There are two report-header labels, five page-header labels plus
 * two lines, and five detail controls. The report header exposes only lblSearchDate for search
 * text. The fields stay null until InitializeReport has run.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_CGJBMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label scode;
		public DataDynamics.ActiveReports.Label cntscode;
		public DataDynamics.ActiveReports.Label hsumjinryobi;
		public DataDynamics.ActiveReports.Label avgopdcnt;
		public DataDynamics.ActiveReports.Label avgjinryobi;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox SUMJINRYOBI;
		public DataDynamics.ActiveReports.TextBox SUMCHUNGGU;
		public DataDynamics.ActiveReports.Label UCODE;
		public DataDynamics.ActiveReports.Label CNT;
		public DataDynamics.ActiveReports.TextBox SUMBONIN;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		
		/// <summary>
		/// The constructor only calls InitializeReport, so a new instance comes back with its
		/// layout loaded and its fields bound.
		/// </summary>
		public rep_FStatReps_CGJBMain()
		{
			InitializeReport();
		}
        /// <summary>
        /// The order matters. LoadLayout fills Sections, and every cast below reads from it; a
        /// binding placed above the load would run before the sections exist.
        /// </summary>
        public void InitializeReport()
		{
			// The name must match the embedded .rpx resource exactly. It is resolved against the
			// assembly that contains this type.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGJBMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Page-header controls 0 to 4 are labels and 5 and 6 are lines. Inserting a control
			// into the layout shifts every later index, so every binding after it has to move too.
			this.scode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.cntscode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.hsumjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.avgopdcnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.avgjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			// Detail holds text boxes at 0, 1 and 4 (SUMJINRYOBI, SUMCHUNGGU, SUMBONIN) and labels
			// at 2 and 3 (UCODE, CNT). Each cast must match the layout's control type at that
			// index, or it throws InvalidCastException.
			this.SUMJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.SUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.CNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.SUMBONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
		}
	}
}
