/*
 * Binds a second report class to its embedded .rpx layout in the same way: InitializeReport loads
 * the layout, finds five sections by name and takes the header and detail controls by position.
 * Public fields let calling code set the title, the search texts and the column headings, and
 * reach the detail controls.
 */
namespace NorlaDor.YSR.YSRPrint {
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	
	/// <summary>
	/// Summary description for rep_FStatReps_USOrderDetail.
	/// </summary>
	public class rep_FStatReps_USOrderDetail : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Holds lblTitle, lblSearchDate, lblSubCap and lblSearchCondi at indices 0 to 3, all
		/// public so callers can set their text.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		public DataDynamics.ActiveReports.Label lblTitle;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		/// <summary>
		/// The section field itself is public, as is Detail, so callers can work on the section
		/// objects and not only on their controls.
		/// </summary>
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label lbpatient;
		public DataDynamics.ActiveReports.Label lbcno;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line6;
		public DataDynamics.ActiveReports.Label lbdjsdate;
		public DataDynamics.ActiveReports.Label lbdusecnt;
		public DataDynamics.ActiveReports.Label lbduseday;
		public DataDynamics.ActiveReports.Label lbduseamt;
		/// <summary>
		/// lbpregi is the only private heading in the page header, at index 8, so only its layout
		/// text applies.
		/// </summary>
		private DataDynamics.ActiveReports.Label lbpregi;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// The detail controls at indices 0 to 6 are all public. DJSDATE is a TextBox while the
		/// rest are Labels, and the casts in InitializeReport require the layout to match.
		/// </summary>
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.TextBox DJSDATE;
		public DataDynamics.ActiveReports.Label DUSECNT;
		public DataDynamics.ActiveReports.Label DUSEDAY;
		public DataDynamics.ActiveReports.Label DUSEAMT;
		public DataDynamics.ActiveReports.Label PREGI;
		/// <summary>
		/// PageFooter and ReportFooter are resolved by name but have no control fields.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
	
		public rep_FStatReps_USOrderDetail()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReport Designer generated code





		public void InitializeReport()
		{
			// The resource name must match the embedded layout exactly, including its folder
			// segments.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.사용자통계.rep_FStatReps_USOrderDetail.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.lblTitle = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			// The page header order puts lbpatient before lbcno and the two lines before the
			// remaining column headings; changing the control order in the layout shifts these
			// indices.
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.lbdjsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbdusecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbduseday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lbduseamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.lbpregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.DJSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.DUSECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.DUSEDAY = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.DUSEAMT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
		}

		#endregion
	}
}
