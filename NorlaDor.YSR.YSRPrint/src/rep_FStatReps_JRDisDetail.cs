/*
 * Builds a printable report whose layout comes from an embedded .rpx resource rather than from
 * code. The constructor calls InitializeReport, which loads that layout and then binds each field
 * below to a section or a control inside it. Sections are looked up by name and controls by their
 * position in each section's Controls collection, so a field matches the right control only while
 * the layout keeps that order. The public fields give outside code direct access to the search
 * labels, the page-header captions and the seven detail labels. The lines, Label2 and the footers
 * stay private.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_JRDisDetail에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_JRDisDetail : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Every field here stays null until InitializeReport has run; the constructor runs it, so
		/// a constructed instance has all of them set.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public  DataDynamics.ActiveReports.Label lblSearchDate;
		public  DataDynamics.ActiveReports.Label lblSubCap;
		public  DataDynamics.ActiveReports.Label lblSearchCondi;
		public  DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line2;
		public  DataDynamics.ActiveReports.Label Hcno;
		private DataDynamics.ActiveReports.Line Line3;
		public  DataDynamics.ActiveReports.Label Hpatient;
		public  DataDynamics.ActiveReports.Label Hpregi;
		public  DataDynamics.ActiveReports.Label Htel;
		public  DataDynamics.ActiveReports.Label Haddress;
		public  DataDynamics.ActiveReports.Label Hdoctor;
		public  DataDynamics.ActiveReports.Label Hjindate;
		public  DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// The detail labels bind to Detail.Controls indices 0 through 6, in declaration order.
		/// </summary>
		public  DataDynamics.ActiveReports.Label CNO;
		public  DataDynamics.ActiveReports.Label PATIENT;
		public  DataDynamics.ActiveReports.Label PREGI;
		public  DataDynamics.ActiveReports.Label TEL;
		public  DataDynamics.ActiveReports.Label ADDRESS;
		public  DataDynamics.ActiveReports.Label DOCTOR;
		public  DataDynamics.ActiveReports.Label JINDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		public rep_FStatReps_JRDisDetail()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// LoadLayout must come first, because the Sections and Controls collections read below
			// are filled from this resource; the name has to match the embedded resource's full
			// name.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRDisDetail.rpx");
			// Sections are fetched by name and cast to their section type; the control bindings
			// below read through these fields, so these assignments have to precede them.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			// PageHeader controls mix types: indices 0 and 2 are Line objects, while 1 and 3 to 8
			// are labels. A layout edit that inserts, removes or reorders a control shifts these
			// indices, and a cast that meets a control of another type throws
			// InvalidCastException.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Hcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[2]));
			this.Hpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.Hpregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.Htel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.Haddress = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.Hdoctor = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Hjindate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.DOCTOR = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.JINDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
		}
		#endregion
	}
}
