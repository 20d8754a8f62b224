/*
 * Sets up a report with eight detail labels and a set of page-header captions, reading its layout
 * from an embedded resource. The constructor calls InitializeReport. That method loads the layout,
 * takes the five sections by name, binds the report-header, page-header and detail controls by
 * position and finally hooks a ReportStart handler. The captions and the detail labels appear in
 * different orders, so their indices do not pair up. Only the detail labels, lblSearchDate and the
 * PageHeader and Detail section fields are public; the page-header captions are private.
 */
using System;

namespace NorlaDor.YSR.YSRPrint
{
	using System;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;


	/// <summary>
	/// Summary description for rep_FStatReps_JRWaitSub.
	/// </summary>
	public class rep_FStatReps_JRWaitSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label patient;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Label jsotime;
		private DataDynamics.ActiveReports.Label trotime;
		private DataDynamics.ActiveReports.Label jinwait;
		private DataDynamics.ActiveReports.Label totwait;
		private DataDynamics.ActiveReports.Label sunabotime;
		private DataDynamics.ActiveReports.Label sunabwait;
		private DataDynamics.ActiveReports.Line Line1;
		/// <summary>
		/// cno is the last page-header control, at index 9, while its detail counterpart CNO is
		/// first in the detail section, at index 0.
		/// </summary>
		private DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label JSOTIME;
		public DataDynamics.ActiveReports.Label TROTIME;
		public DataDynamics.ActiveReports.Label SUNABOTIME;
		public DataDynamics.ActiveReports.Label TOTWAIT;
		public DataDynamics.ActiveReports.Label JINWAIT;
		public DataDynamics.ActiveReports.Label SUNABWAIT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Attached to ReportStart at the end of InitializeReport, so it runs when the report
		/// starts; its body has no statements.
		/// </summary>
		private void rep_FStatReps_JRWaitSub_ReportStart(object sender, EventArgs eArgs)
		{

		}

		/// <summary>
		/// Binding happens here through InitializeReport, so the detail labels are set by the time
		/// a caller gets the instance.
		/// </summary>
		public rep_FStatReps_JRWaitSub()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// The name must match the embedded layout resource exactly, and the positional casts
			// below rely on that layout's control order and types.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRWaitSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// The page-header order is patient at 0, a line at 1, six captions at 2 to 7, a second
			// line at 8, then cno at 9. The casts fail if a Line and a Label trade places in the
			// layout.
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.jsotime = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.trotime = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.jinwait = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.totwait = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.sunabotime = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.sunabwait = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			// All eight detail controls are cast as Label, and their order differs from the
			// captions. For example, jinwait is header index 4 while JINWAIT is detail index 6,
			// and totwait and TOTWAIT both sit at index 5. Match a caption to its detail label by
			// name, not by index.
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.JSOTIME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.TROTIME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.SUNABOTIME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.TOTWAIT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.JINWAIT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.SUNABWAIT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			// Subscribed only after every field is bound, so the handler never sees an unassigned
			// field when the report starts.
			this.ReportStart += new System.EventHandler(this.rep_FStatReps_JRWaitSub_ReportStart);
		}

		#endregion
	}
}
