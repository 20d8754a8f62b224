/*
 * Loads a report layout from an embedded .rpx and binds typed fields to its sections and controls
 * when the report is constructed. Sections are found by name and controls by index. The report
 * header holds four labels, the page header ten labels and two lines, and the detail section seven
 * labels and three text boxes. Public fields let other code set the header text and the row
 * values, and this class attaches no event handlers.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using System.Windows.Forms;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	/// <summary>
	/// rep_FStatReps_CGOrderSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGOrderSub : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		/// <summary>
		/// lblSubCap sits at index 2, between lblSearchDate and lblSearchCondi, so in this report
		/// lblSearchCondi is at index 3. The other report classes in this namespace put it at index
		/// 2.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label jjgubun;
		public DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label audept;
		public DataDynamics.ActiveReports.Label ucode;
		public DataDynamics.ActiveReports.Label chunggu;
		public DataDynamics.ActiveReports.Label serial;
		public DataDynamics.ActiveReports.Label totserial;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		/// <summary>
		/// Label3 is private and is the only page-header control after the two lines, at index 11.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label3;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label JJGUBUN;
		public DataDynamics.ActiveReports.Label AUDEPT;
		public DataDynamics.ActiveReports.Label UCODE;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.Label SERIAL;
		public DataDynamics.ActiveReports.Label TOTSERIAL;
		/// <summary>
		/// BONGY has no lower-case caption field with the same name. It is the last detail control,
		/// at index 9.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox BONGY;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_CGOrderSub()
		{
			InitializeReport();
		}

		#region ActiveReports Designer generated code

		public void InitializeReport()
		{
			// The resource path must match the embedded .rpx name exactly, and the layout must be
			// loaded before the section lookups below.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGOrderSub.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.jjgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.audept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.serial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.totserial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			// The lines sit at indices 9 and 10, after the nine caption labels. Any control added
			// before them in the layout shifts these indices and Label3's.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			// Detail order mixes labels and text boxes, with text boxes at indices 1, 6 and 9, so
			// each cast must keep its type in step with the layout. Swapping a label and a text
			// box in the .rpx makes the matching cast here throw InvalidCastException.
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.JJGUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.AUDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
			this.SERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.TOTSERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
		}

		#endregion
	}
}
