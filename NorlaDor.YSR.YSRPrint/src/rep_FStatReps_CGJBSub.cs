/*
 * Loads the CGJBSub layout from an embedded resource and binds its controls to fields. The report
 * header has three controls, the page header twelve and the detail section ten. The constructor
 * runs InitializeReport, so the fields are usable as soon as the object exists. Sections are found
 * by name and controls by position, so any reordering inside the .rpx must be repeated in the
 * index bindings. Public fields let outside code fill the header's search labels.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_CGJBSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// Both search labels are public, so a caller can write the date range and the condition
		/// text into the report header.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label hcno;
		public DataDynamics.ActiveReports.Label hpatient;
		public DataDynamics.ActiveReports.Label jjgubun;
		public DataDynamics.ActiveReports.Label audept;
		public DataDynamics.ActiveReports.Label ucode;
		public DataDynamics.ActiveReports.Label hjinryobi;
		public DataDynamics.ActiveReports.Label hchunggu;
		public DataDynamics.ActiveReports.Label hserial;
		public DataDynamics.ActiveReports.Label htotserial;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		/// <summary>
		/// Private, and bound after the two lines, at page-header index 11. Its position follows
		/// the layout's control order, not the declaration order.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label3;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.Label SERIAL;
		public DataDynamics.ActiveReports.Label TOTSERIAL;
		public DataDynamics.ActiveReports.TextBox BONIN;
		public DataDynamics.ActiveReports.TextBox JSDATE;
		public DataDynamics.ActiveReports.TextBox IWDATE;
		public DataDynamics.ActiveReports.TextBox TWDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// Building the report means loading the layout, which needs the embedded .rpx at run time.
		/// </summary>
		public rep_FStatReps_CGJBSub()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

        /// <summary>
        /// The layout is loaded before any section lookup, because the Sections collection is
        /// filled from it. The bindings that follow use name lookups for sections and zero-based
        /// indices for controls.
        /// </summary>
        public void InitializeReport()
		{
			// This resource name has to match the embedded .rpx exactly. LoadLayout searches the
			// assembly that contains GetType().
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGJBSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// Page-header indices 0 to 8 are labels, 9 and 10 are lines, and 11 is Label3. A
			// layout edit that inserts a control before index 11 moves Label3 and both lines.
			this.hcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.hpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.jjgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.audept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.hjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.hchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.hserial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.htotserial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			// Detail indices 0 to 9 mix the two control types. Text boxes sit at 0, 3, 6, 7, 8 and
			// 9, and labels at 1, 2, 4 and 5. A wrong cast type at any index throws
			// InvalidCastException.
			this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.SERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.TOTSERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.BONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			// The last three detail slots, 7 to 9, are all text boxes. Appending a control to the
			// layout does not disturb them, but inserting one before them does.
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
		}
	}
}
