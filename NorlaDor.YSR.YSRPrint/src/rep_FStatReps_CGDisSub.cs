/*
 * Attaches a report to an embedded .rpx layout and exposes its sections and controls as fields.
 * The constructor runs InitializeReport, which loads the layout and then looks up each section by
 * name and each control by index, casting it to the field's type. Callers set the three
 * ReportHeader captions and use the nine Detail controls, each of which has a lowercase PageHeader
 * label of the same name. Because binding is by position, the control order in the .rpx is part of
 * what the code depends on.
 */
using DataDynamics.ActiveReports; 
using DataDynamics.ActiveReports.Document; 
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_CGDisSub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGDisSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Every field is null until InitializeReport assigns it from the loaded layout.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		/// <summary>
		/// lblSubCap and lblSearchCondi are ReportHeader controls 2 and 3, so the header must hold
		/// at least four controls.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		/// <summary>
		/// Nine PageHeader labels at indexes 0 to 8, in declaration order; they pair with the
		/// uppercase Detail fields below.
		/// </summary>
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label jjgubun;
		public DataDynamics.ActiveReports.Label audept;
		public DataDynamics.ActiveReports.Label ucode;
		public DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label chunggu;
		public DataDynamics.ActiveReports.Label serial;
		public DataDynamics.ActiveReports.Label totserial;
		/// <summary>
		/// Lines come last in this PageHeader, at indexes 9 and 10.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Detail has TextBoxes at indexes 0 and 6 and Labels everywhere else; JINRYOBI and CHUNGGU
		/// are the only TextBoxes.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label JJGUBUN;
		public DataDynamics.ActiveReports.Label AUDEPT;
		public DataDynamics.ActiveReports.Label UCODE;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.Label SERIAL;
		public DataDynamics.ActiveReports.Label TOTSERIAL;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Calls InitializeReport so that every field is set before the constructor returns.
		/// </summary>
		public rep_FStatReps_CGDisSub()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Has to come before the lookups below, because the sections and controls they read
            // are defined by this layout resource.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGDisSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Moving, adding or removing a control in the layout shifts the later indexes, so a
            // field may bind to the wrong control or the cast may throw InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jjgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.audept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.serial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.totserial = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[9]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[10]));
            // The nine Detail indexes must keep the Label and TextBox pattern above, or these
            // casts fail when the report is created.
            this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.JJGUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.AUDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.UCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.SERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.TOTSERIAL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
        }
	}
}
