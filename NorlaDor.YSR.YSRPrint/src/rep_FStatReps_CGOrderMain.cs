/*
 * Loads a report layout from an embedded .rpx and binds fields to its parts, so that other code
 * can fill them through the public fields. The constructor calls InitializeReport, which finds
 * five sections by name and then each control by its index. The report header holds three labels,
 * the page header six labels and two lines, and the detail section five labels followed by one
 * text box.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using System.Windows.Forms;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	/// <summary>
	/// rep_FStatReps_CGOrderMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGOrderMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Page-header captions and detail controls use the same index order 0 to 5 (cgc, facecode,
		/// trcode, cgname, cntucode, sumprice). A column's caption and its value therefore sit at
		/// the same position in their two sections.
		/// </summary>
		public DataDynamics.ActiveReports.Label lbcgc;
		public DataDynamics.ActiveReports.Label lbfacecode;
		public DataDynamics.ActiveReports.Label lbtrcode;
		public DataDynamics.ActiveReports.Label lbcgname;
		public DataDynamics.ActiveReports.Label lbcntucode;
		public DataDynamics.ActiveReports.Label lbsumprice;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CGC;
		public DataDynamics.ActiveReports.Label FACECODE;
		public DataDynamics.ActiveReports.Label TRCODE;
		public DataDynamics.ActiveReports.Label CGNAME;
		public DataDynamics.ActiveReports.Label CNTUCODE;
		public DataDynamics.ActiveReports.TextBox SUMPRICE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_CGOrderMain()
		{
			InitializeReport();
		}

		#region ActiveReports Designer generated code

		public void InitializeReport()
		{
			// The resource path must match the embedded .rpx name exactly, and the layout must be
			// loaded before any section lookup.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGOrderMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lbcgc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbfacecode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbtrcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.lbcgname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.lbcntucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbsumprice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			// The lines come after all six captions, at indices 6 and 7, so adding a caption in
			// the layout moves them.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.CGC = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.FACECODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.TRCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.CGNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.CNTUCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			// SUMPRICE is the only text box in the detail section, at the last index, 5. Casting a
			// label there instead throws InvalidCastException.
			this.SUMPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
		}

		#endregion
	}
}
