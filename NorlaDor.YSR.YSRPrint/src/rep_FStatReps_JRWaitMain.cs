/*
 * Defines a report whose detail row has one label and nine text boxes, with its layout loaded from
 * an embedded resource. The constructor calls InitializeReport. That method loads the layout and
 * fetches the five sections by name. It then binds the report-header labels, the twenty-five
 * page-header controls and the ten detail controls by index, and finally attaches a ReportStart
 * handler. Only lblSearchDate, the PageHeader and Detail section fields and the detail controls
 * are public. Outside code can therefore fill the detail row through fields, but it cannot reach
 * the header captions that way.
 */
using System;

namespace NorlaDor.YSR.YSRPrint
{
	using System;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;


	/// <summary>
	/// Summary description for rep_FStatReps_JRWaitMain.
	/// </summary>
	public class rep_FStatReps_JRWaitMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label total;
		private DataDynamics.ActiveReports.Label totavg;
		private DataDynamics.ActiveReports.Label jsdate;
		private DataDynamics.ActiveReports.Line Line;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Label totmax;
		private DataDynamics.ActiveReports.Label totmin;
		private DataDynamics.ActiveReports.Label jinmin;
		private DataDynamics.ActiveReports.Label jinmax;
		private DataDynamics.ActiveReports.Label jinavg;
		private DataDynamics.ActiveReports.Label jinwait;
		private DataDynamics.ActiveReports.Label sunabmin;
		private DataDynamics.ActiveReports.Label sunabmax;
		private DataDynamics.ActiveReports.Label sunabavg;
		private DataDynamics.ActiveReports.Label sunabwait;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.Line Line11;
		private DataDynamics.ActiveReports.Line Line12;
		/// <summary>
		/// The detail fields are declared in index order 0 to 9, with JSDATE, the only Label, at
		/// index 1 between the first and second text boxes.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox AVGTOTWAIT;
		public DataDynamics.ActiveReports.Label JSDATE;
		public DataDynamics.ActiveReports.TextBox MAXTOTWAIT;
		public DataDynamics.ActiveReports.TextBox MINTOTWAIT;
		public DataDynamics.ActiveReports.TextBox AVGJINWAIT;
		public DataDynamics.ActiveReports.TextBox MAXJINWAIT;
		public DataDynamics.ActiveReports.TextBox MINJINWAIT;
		public DataDynamics.ActiveReports.TextBox AVGSUNABWAIT;
		public DataDynamics.ActiveReports.TextBox MAXSUNABWAIT;
		public DataDynamics.ActiveReports.TextBox MINSUNABWAIT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Runs when the ReportStart event fires, because InitializeReport subscribes it; its body
		/// has no statements.
		/// </summary>
		private void rep_FStatReps_JRWaitMain_ReportStart(object sender, EventArgs eArgs)
		{

		}

		/// <summary>
		/// Calls InitializeReport so the layout is loaded, the fields are bound and the ReportStart
		/// handler is attached before the instance is returned.
		/// </summary>
		public rep_FStatReps_JRWaitMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// The path is matched against the embedded resource names as written, and every index
			// below depends on the control order of this layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FstatReps_JRWaitMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// The report header holds two labels: Label2 at 0 and the public lblSearchDate at 1.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Labels and lines are interleaved in the page header: labels at 0 to 2 and 5 to 14,
			// lines at 3 and 4 and at 15 to 24. That makes twenty-five controls, so the layout
			// needs at least that many page-header controls of exactly these types in this order.
			this.total = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.totavg = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.totmax = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.totmin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.jinmin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.jinmax = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.jinavg = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.jinwait = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.sunabmin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.sunabmax = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.sunabavg = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.sunabwait = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			// Ten lines follow in a row from index 15. Their field names are not in numeric order
			// (Line1, Line4, Line5, Line3 and so on), so a name gives no hint of its index.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
			this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
			this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
			// The detail text boxes come in three groups with the prefixes AVG, MAX and MIN, in
			// that order. The groups sit at indices 0, 2 and 3, then 4 to 6, then 7 to 9, with the
			// JSDATE label at 1.
			this.AVGTOTWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.MAXTOTWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.MINTOTWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.AVGJINWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.MAXJINWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.MINJINWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.AVGSUNABWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.MAXSUNABWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.MINSUNABWAIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			// Subscribed last, after every field is bound, so the handler finds all fields set
			// whenever the report starts.
			this.ReportStart += new System.EventHandler(this.rep_FStatReps_JRWaitMain_ReportStart);
		}

		#endregion
	}
}
