/*
 * Loads a stored layout for a row-level report and binds its parts: each section by name, then
 * each control by its position within that section. Unlike the other reports here, most header
 * labels are public, so callers can change column heading text as well as the search labels. The
 * Detail band mixes Labels (UDEPT, OUTIN, PATIENT, CNO, REGINUM) with TextBoxes. Every binding is
 * positional, so the field list and the order of controls in the layout resource must change
 * together.
 */
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICVATSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// As in the department summary report, the search date is report-header control 1 and the
		/// search condition is control 2.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// These public header labels have names resembling the Detail controls, such as srecvmoney
		/// and RECVMONEY. Nothing in the binding links them, though: srecvmoney is simply header
		/// control 0.
		/// </summary>
		public DataDynamics.ActiveReports.Label srecvmoney;
		public DataDynamics.ActiveReports.Label sudept;
		public DataDynamics.ActiveReports.Label outin;
		/// <summary>
		/// The two lines sit at header indices 3 and 4, between outin and patient, so the labels
		/// after them start at 5.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label sbill;
		public DataDynamics.ActiveReports.Label scard;
		public DataDynamics.ActiveReports.Label scash;
		/// <summary>
		/// Label3 to Label6 are private and bound to indices 10 to 13. reginum follows at 14 as the
		/// last header control.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label reginum;
		/// <summary>
		/// Detail has fourteen controls at indices 0 to 13. Labels and TextBoxes alternate
		/// irregularly, so each cast below must match the control type stored at that index.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.TextBox RECVMONEY;
		public DataDynamics.ActiveReports.Label OUTIN;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.TextBox BILL;
		public DataDynamics.ActiveReports.TextBox CARD;
		public DataDynamics.ActiveReports.TextBox CASH;
		public DataDynamics.ActiveReports.TextBox BANK;
		/// <summary>
		/// JSDATE, IWDATE and TWDATE are consecutive TextBoxes at indices 9 to 11, followed by
		/// JINRYOBI at 12 and the REGINUM label at 13.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox JSDATE;
		public DataDynamics.ActiveReports.TextBox IWDATE;
		public DataDynamics.ActiveReports.TextBox TWDATE;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.Label REGINUM;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
	
		/// <summary>
		/// Running InitializeReport here sets every field before the caller gets the object back.
		/// If the layout cannot be loaded or a cast fails, the constructor throws instead.
		/// </summary>
		public rep_FStatReps_ICVATSub()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
		/// <summary>
		/// The steps run in dependency order: load the layout, fetch the sections by name, then
		/// read controls from each section by index.
		/// </summary>
		public void InitializeReport() 
		{
			// This resource name differs from the other two reports only in its final report name,
			// so all three layouts must stay in the same resource folder for these strings to
			// match.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICVATSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.srecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.sudept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.outin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.sbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.scard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.scash = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.reginum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			// UDEPT, OUTIN, PATIENT and CNO are Labels at indices 0, 2, 3 and 4. RECVMONEY at
			// index 1 is the only TextBox among the first five.
			this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.RECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.OUTIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.BILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.CARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.CASH = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
			this.BANK = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this.REGINUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[13]));
		}
		#endregion
	}
}
