/*
 * Binds a report to an embedded .rpx layout and exposes its controls as fields for the calling
 * code. The constructor runs InitializeReport, which loads the layout and then fetches sections by
 * name and controls by their position in each section, casting each one to the field's declared
 * type. Callers fill lblSearchDate, lblSubCap and lblSearchCondi in the ReportHeader and work with
 * the Detail controls, whose values change for each data row.
 */
using DataDynamics.ActiveReports; 
using DataDynamics.ActiveReports.Document; 
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_CGDis2Sub에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGDis2Sub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Set only by InitializeReport; none of these fields hold a value before the layout is
		/// loaded.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		/// <summary>
		/// The ReportHeader here has four controls, indexes 0 to 3, two more than the main reports
		/// that have only Label2 and lblSearchDate.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label chunggu;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		/// <summary>
		/// These three header labels are private, so callers outside the class cannot change their
		/// text, while cno through chunggu are public.
		/// </summary>
		private DataDynamics.ActiveReports.Label jscnt;
		private DataDynamics.ActiveReports.Label jinryoday;
		private DataDynamics.ActiveReports.Label avgjrbjscnt;
		public DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Detail index 0 is a TextBox, JINRYOBI, followed by two Labels and then four TextBoxes;
		/// the casts below depend on that exact order.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox JINRYOBI;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.TextBox CHUNGGU;
		public DataDynamics.ActiveReports.TextBox JSCNT;
		public DataDynamics.ActiveReports.TextBox JINRYODAY;
		public DataDynamics.ActiveReports.TextBox AVGJRBJSCNT;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Calls InitializeReport so every field is bound before the instance is handed out.
		/// </summary>
		public rep_FStatReps_CGDis2Sub()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Loading must come before any lookup below, because the sections and controls exist
            // only once this resource is read.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGDis2Sub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Position-based binding: inserting or removing a control in the .rpx shifts every
            // later index and can bind a field to the wrong control or throw InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.chunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            // The lines sit between the first four labels and the last three, at indexes 4 and 5.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.jinryoday = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.avgjrbjscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            // A layout with fewer than seven Detail controls leaves these reads past the end of
            // the collection.
            this.JINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.JSCNT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.JINRYODAY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.AVGJRBJSCNT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        }
	}
}
