/*
 * Loads the CGJinryoMain layout from an embedded resource and binds its controls to typed fields.
 * It binds three report-header labels, fifteen page-header controls and thirteen detail controls.
 * InitializeReport is called from the constructor. It loads the layout first, then casts sections
 * found by name and controls found by zero-based index. Declaration order differs from index order
 * in places, so the bindings in InitializeReport, not the field list, show which slot each field
 * takes.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_CGJinryoMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label lbcno;
		public DataDynamics.ActiveReports.Label lbchunggu;
		public DataDynamics.ActiveReports.Label lbjinryobi;
		/// <summary>
		/// Line2 is declared before Line1 and is also bound first, at page-header index 3, with
		/// Line1 at index 4.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line1;
		public DataDynamics.ActiveReports.Label lbpatient;
		public DataDynamics.ActiveReports.Label lbjjgubun;
		public DataDynamics.ActiveReports.Label lbuname;
		public DataDynamics.ActiveReports.Label lbucode;
		public DataDynamics.ActiveReports.Label lbserial;
		public DataDynamics.ActiveReports.Label lbtotserial;
		/// <summary>
		/// These three date headers are declared before lbbongy but come after it in the layout:
		/// lbbongy is index 11 and they are 12 to 14.
		/// </summary>
		public DataDynamics.ActiveReports.Label lbjrsdate;
		public DataDynamics.ActiveReports.Label lbadmsdate;
		public DataDynamics.ActiveReports.Label lbadmedate;
		public DataDynamics.ActiveReports.Label lbbongy;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label JJGUBUN;
		public DataDynamics.ActiveReports.Label UCODE;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.Label SERIAL;
		public DataDynamics.ActiveReports.Label TOTSERIAL;
		public DataDynamics.ActiveReports.Label UNAME;
		public DataDynamics.ActiveReports.TextBox BONGY;
		public DataDynamics.ActiveReports.Label JRSDATE;
		public DataDynamics.ActiveReports.Label ADMSDATE;
		public DataDynamics.ActiveReports.Label ADMEDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// Construction loads and binds the whole layout, so the embedded resource has to be
		/// present for the constructor to succeed.
		/// </summary>
		public rep_FStatReps_CGJinryoMain()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

        /// <summary>
        /// Sections and each section's Controls come from LoadLayout, so the load must run before
        /// any of the casts below.
        /// </summary>
        public void InitializeReport()
		{
			// This exact string must name the embedded .rpx. It is looked up in the assembly that
			// holds GetType(), so renaming the file or its folder breaks the load.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGJinryoMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			// The two lines sit in the middle of the page-header labels, at indices 3 and 4.
			// Labels resume at index 5, so lbpatient is control 5, not 3.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbjjgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lbuname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.lbucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.lbserial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.lbtotserial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			// lbbongy is bound at index 11, ahead of the three date labels at 12 to 14, following
			// the layout's order.
			this.lbbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.lbjrsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.lbadmsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.lbadmedate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			// Detail has thirteen controls, indices 0 to 12. Text boxes sit at 4, 5 and 9
			// (JINRYOBI, CHUNGGU, BONGY) and all the others are labels. A cast type that does not
			// match the layout throws InvalidCastException.
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.JJGUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.SERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.TOTSERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			// The three detail date fields are labels, unlike the text boxes used for them in
			// CGJBSub.
			this.JRSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			this.ADMSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
			this.ADMEDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
		}
	}
}
