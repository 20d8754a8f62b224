/*
 * Loads a stored report layout and binds its parts to fields: each section by name, then each
 * control by its index within that section. Only the search labels, the PageHeader and Detail
 * sections, and the Detail controls are public. The header column labels are private, so their
 * text is fixed by the layout. The Detail band holds the PACNT and MONTH labels and six S-prefixed
 * text boxes.
 */
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICVATMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// Here the search condition is header control 1 and the search date is control 2. This is
		/// the reverse of the other two reports, so code shared across them must go by field, not
		/// by index.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line1;
		/// <summary>
		/// The header labels' declaration order differs from their index order. For example,
		/// bankamt is declared fifth among them but bound at index 9, after Label3 and Label4.
		/// </summary>
		private DataDynamics.ActiveReports.Label recvmoney;
		private DataDynamics.ActiveReports.Label billamt;
		private DataDynamics.ActiveReports.Label cardamt;
		private DataDynamics.ActiveReports.Label cashamt;
		private DataDynamics.ActiveReports.Label bankamt;
		private DataDynamics.ActiveReports.Label cho;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// PACNT and MONTH are Labels at Detail indices 0 and 5; the six text boxes take the other
		/// positions.
		/// </summary>
		public DataDynamics.ActiveReports.Label PACNT;
		public DataDynamics.ActiveReports.TextBox SCASH;
		public DataDynamics.ActiveReports.TextBox SCARD;
		public DataDynamics.ActiveReports.TextBox SBILL;
		public DataDynamics.ActiveReports.TextBox SRECVMONEY;
		public DataDynamics.ActiveReports.Label MONTH;
		public DataDynamics.ActiveReports.TextBox SBANK;
		public DataDynamics.ActiveReports.TextBox SJINRYOBI;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
	
		public rep_FStatReps_ICVATMain()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
		/// <summary>
		/// Sections must be fetched before their Controls, and each cast is checked. A layout whose
		/// control types or count do not match the indices below makes construction fail.
		/// </summary>
		public void InitializeReport() 
		{
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICVATMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			// The two lines occupy the first header positions here, so the column labels start at
			// index 2.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			this.recvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.billamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.cardamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.cashamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.bankamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.PACNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.SCASH = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.SCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.SBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.SRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.MONTH = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			// SJINRYOBI is bound at index 6 and SBANK at 7, the opposite of their declaration
			// order; only the index decides which control each field gets.
			this.SJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.SBANK = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
		}
		#endregion


	}
}
