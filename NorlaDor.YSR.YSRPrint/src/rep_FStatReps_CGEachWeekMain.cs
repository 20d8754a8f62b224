/*
 * Builds an ActiveReports report from a layout stored as an embedded .rpx resource, then gives
 * that layout's sections and controls typed fields. The constructor calls InitializeReport, which
 * loads the layout first and then binds each field. Sections are looked up by name and controls by
 * their zero-based position inside a section. Callers use the public labels and text boxes after
 * construction, for example to put search text into lblSearchDate or lblSearchCondi. Every binding
 * depends on the control order saved in the .rpx, so the layout and this code must be edited
 * together.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_CGEachWeekMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// Public, so code outside the class can set the report header's search text once the
		/// instance exists.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label gradecgaek;
		public DataDynamics.ActiveReports.Label gunsu;
		private DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label month;
		public DataDynamics.ActiveReports.Label chunggu;
		public DataDynamics.ActiveReports.Label bonin;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label GUNSU;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.TextBox BONIN;
		public DataDynamics.ActiveReports.Label MONTH;
		public DataDynamics.ActiveReports.TextBox GRADECGAEK;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		
		/// <summary>
		/// Binding happens here, so every field is already set when the caller receives the
		/// instance.
		/// </summary>
		public rep_FStatReps_CGEachWeekMain()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

        /// <summary>
        /// LoadLayout must come first because Sections and each section's Controls are filled from
        /// the layout. An explicit cast throws InvalidCastException when the control at an index
        /// has another type. A control of the same type in the wrong slot binds silently to the
        /// wrong field.
        /// </summary>
        public void InitializeReport()
		{
			// LoadLayout looks for this name among the manifest resources of the assembly that
			// holds GetType(). The string must match the embedded resource name exactly, including
			// the non-ASCII folder segment.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGEachWeekMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Header and detail slots differ: gradecgaek is PageHeader control 0, while GRADECGAEK
			// is Detail control 5. Indices cannot be copied from one section to the other.
			this.gradecgaek = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.gunsu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.month = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bonin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			// Detail mixes Label and TextBox controls. GUNSU and MONTH are cast to Label, so
			// changing either into a text box in the layout makes its cast throw.
			this.GUNSU = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.BONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.GRADECGAEK = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
		}
	}
}
