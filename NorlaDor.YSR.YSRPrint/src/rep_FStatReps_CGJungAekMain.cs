/*
 * Loads the CGJungAekMain layout from an embedded resource and binds its controls to fields by
 * section name and control index. It binds two report-header labels, six page-header labels plus
 * two lines, and six detail labels. The constructor does the binding, so callers get a ready
 * instance. Only lblSearchDate is public in the report header. The detail positions run in a
 * different order from the page header, so matching header and detail fields must go by name, not
 * by index.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_CGJungAekMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label admopd;
		public DataDynamics.ActiveReports.Label sinjang;
		public DataDynamics.ActiveReports.Label yool;
		public DataDynamics.ActiveReports.Label aek;
		public DataDynamics.ActiveReports.Label yoolaek;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label YOOLAEK;
		public DataDynamics.ActiveReports.Label AEK;
		public DataDynamics.ActiveReports.Label YOOL;
		public DataDynamics.ActiveReports.Label SINJANG;
		public DataDynamics.ActiveReports.Label ADMOPD;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// The constructor's only step is InitializeReport, so layout loading and field binding
		/// both happen before the caller sees the object.
		/// </summary>
		public rep_FStatReps_CGJungAekMain()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

        /// <summary>
        /// Loads first, then binds. Every section and control lookup reads collections that
        /// LoadLayout fills.
        /// </summary>
        public void InitializeReport()
		{
			// The embedded resource must carry exactly this name. LoadLayout resolves it against
			// the assembly of GetType().
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGJungAekMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// Page-header labels take indices 0 to 5 in the order udept, admopd, sinjang, yool,
			// aek, yoolaek, with the two lines at 6 and 7.
			this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.admopd = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.sinjang = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.yool = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.aek = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.yoolaek = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			// Only UDEPT keeps index 0 like its header. Detail indices 1 to 5 run in reverse of
			// the header, so yoolaek is header control 5 while YOOLAEK is detail control 1. Every
			// detail control here is a Label, so a text box added in the layout needs a TextBox
			// cast.
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.YOOLAEK = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.AEK = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.YOOL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.SINJANG = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.ADMOPD = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}
	}
}
