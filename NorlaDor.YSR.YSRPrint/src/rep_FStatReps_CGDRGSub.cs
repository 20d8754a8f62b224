/*
 * Loads an embedded .rpx layout and exposes its sections and controls as fields so callers can
 * fill in the report. InitializeReport, called from the constructor, loads the layout and then
 * casts each section found by name and each control found by index. The PageHeader holds lowercase
 * labels, some of which share a name with an uppercase Detail control, such as cno with CNO. C#
 * keeps them apart only by case, so each name in one section has its own separate field.
 */
using DataDynamics.ActiveReports; 
using DataDynamics.ActiveReports.Document; 
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_CGDRGSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGDRGSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Null until InitializeReport runs; afterwards each field refers to an object owned by the
		/// loaded layout.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Here the two lines are the first PageHeader controls, at indexes 0 and 1, so the labels
		/// start at index 2.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label chunggu;
		/// <summary>
		/// Label3 and Label5 are public, unlike Label2, so callers can change their text.
		/// </summary>
		public DataDynamics.ActiveReports.Label Label3;
		public DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label Label5;
		public DataDynamics.ActiveReports.Label ucode;
		public DataDynamics.ActiveReports.Label audept;
		public DataDynamics.ActiveReports.Label jjgubun;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// The nine Detail controls: four Labels at indexes 0 to 3, then five TextBoxes at 4 to 8.
		/// </summary>
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label CARDNUM;
		public DataDynamics.ActiveReports.Label ONO;
		public DataDynamics.ActiveReports.TextBox IWDATE;
		public DataDynamics.ActiveReports.TextBox TWDATE;
		public DataDynamics.ActiveReports.TextBox PRICE;
		public DataDynamics.ActiveReports.TextBox BONIN;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Every field is ready before the constructor returns because InitializeReport runs here.
		/// </summary>
		public rep_FStatReps_CGDRGSub()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Has to come first: Sections and each section's Controls are empty of this report's
            // content until the layout is loaded from this resource.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGDRGSub.rpx");
            // A section whose name is not in the layout leaves nothing valid to cast, so these
            // keys must match the .rpx section names.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // Each index has to match the saved control order; if the layout is edited and a
            // TextBox moves to a Label slot, the cast throws InvalidCastException.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.audept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.jjgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.CARDNUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ONO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            // The switch from Label to TextBox at index 4 must match the layout, or these five
            // casts fail.
            this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.PRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.BONIN = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
        }
	}
}
