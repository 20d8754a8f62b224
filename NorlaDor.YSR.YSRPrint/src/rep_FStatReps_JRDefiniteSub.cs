/*
 * Describes a report that prints a detail row of nine columns under a page header of matching
 * captions, with its layout loaded from an embedded resource. The constructor runs
 * InitializeReport, which loads the layout and reads the five sections by name. It then binds the
 * report-header, page-header and detail controls by index. The page header starts with a line, so
 * each detail control sits one index below its caption. In this report ReportHeader is a public
 * field, so callers can reach the section object itself as well as lblSearchDate.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;


	/// <summary>
	/// Summary description for rep_FStatReps_JRDefiniteSub.
	/// </summary>
	public class rep_FStatReps_JRDefiniteSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Assigned from Sections["ReportHeader"] in InitializeReport and null before that call.
		/// </summary>
		public DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line3;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label father;
		public DataDynamics.ActiveReports.Label pregi;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label jsdate;
		public DataDynamics.ActiveReports.Label tel;
		public DataDynamics.ActiveReports.Label lastvisit;
		public DataDynamics.ActiveReports.Label kname;
		private DataDynamics.ActiveReports.Line Line4;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label LBCNO;
		public DataDynamics.ActiveReports.Label LBPATIENT;
		public DataDynamics.ActiveReports.Label LBFATHER;
		public DataDynamics.ActiveReports.Label LBPREGI;
		public DataDynamics.ActiveReports.Label LBUDEPT;
		public DataDynamics.ActiveReports.Label LBJSDATE;
		public DataDynamics.ActiveReports.Label LBTEL;
		public DataDynamics.ActiveReports.Label LBKNAME;
		public DataDynamics.ActiveReports.TextBox LBLASTVISIT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// Binds every field through InitializeReport before the instance is returned, so public
		/// fields such as LBCNO are usable right after construction.
		/// </summary>
		public rep_FStatReps_JRDefiniteSub()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}
		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// The resource name must match the embedded layout exactly, and the section names and
			// control indices used below must agree with that layout.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRDefiniteSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// The page header opens with Line3 at index 0 and closes with Line4 at index 10, so
			// the nine column captions take indices 1 to 9.
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.father = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.lastvisit = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			// Each detail control sits one index below its page-header caption: cno is header
			// index 1 and LBCNO is detail index 0, and tel is header index 7 and LBTEL is detail
			// index 6.
			this.LBCNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.LBPATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.LBFATHER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.LBPREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.LBUDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.LBJSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.LBTEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			// LBLASTVISIT is the only TextBox in this section, at index 7. It is declared after
			// LBKNAME but bound before it, because the index decides which control a field gets,
			// not the order of declaration.
			this.LBLASTVISIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.LBKNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
		}

		#endregion
	}
}
