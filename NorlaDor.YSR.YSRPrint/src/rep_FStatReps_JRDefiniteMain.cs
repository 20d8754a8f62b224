/*
 * Defines a small report whose layout is loaded from an embedded resource. It has a two-label
 * report header, a page header of two lines and two labels, and a detail section of one text box
 * and one label. InitializeReport, called from the constructor, loads the layout, then ties fields
 * to sections by name and to controls by index. The field list therefore has to mirror the
 * layout's control order.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;


	/// <summary>
	/// Summary description for rep_FStatReps_JRDefiniteMain.
	/// </summary>
	public class rep_FStatReps_JRDefiniteMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line1;
		public DataDynamics.ActiveReports.Label jsdate;
		public DataDynamics.ActiveReports.Label jscnt;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox LBJSDATE;
		public DataDynamics.ActiveReports.Label LBJSCNT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		public rep_FStatReps_JRDefiniteMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}
		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// Must come before the lookups that follow, since the section and control lookups read
			// what this layout defined.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRDefiniteMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Here the two lines come first in PageHeader.Controls, at indices 0 and 1, ahead of
			// the two labels at 2 and 3. Take the indices from this layout, not from a similar
			// report class.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			// LBJSDATE is cast as TextBox and LBJSCNT as Label, so the layout's detail controls
			// must have exactly those types at indices 0 and 1.
			this.LBJSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.LBJSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
		}

		#endregion
	}
}
