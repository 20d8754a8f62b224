/*
 * Builds a report whose layout is loaded from an embedded .rpx resource and then ties each class
 * field to a section or control of that loaded layout. The constructor runs InitializeReport,
 * which calls LoadLayout first and only then reads Sections by name and each section's Controls by
 * position, so every field stays null until that load has run. Callers use the public fields, for
 * example to set lblSearchDate or lblSearchCondi before the report runs. The private ones, such as
 * the two lines and Label2, are kept only so that the mapping is complete.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICPerDaySub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Every field below is assigned only inside InitializeReport. Its place in this list does
		/// not decide which control it gets; the index used there does.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSubCap;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		/// <summary>
		/// Unlike ReportHeader above, PageHeader is public, so callers can reach the section itself
		/// as well as its labels.
		/// </summary>
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label lbstotjinryobi;
		public DataDynamics.ActiveReports.Label lbschunggu;
		public DataDynamics.ActiveReports.Label lbsrecvmoney;
		public DataDynamics.ActiveReports.Label lbsbongy;
		public DataDynamics.ActiveReports.Label lbsbonngy;
		public DataDynamics.ActiveReports.Label lbsudept;
		public DataDynamics.ActiveReports.Label lboutin;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label lbpatient;
		public DataDynamics.ActiveReports.Label lbcno;
		public DataDynamics.ActiveReports.Label lbsbill;
		public DataDynamics.ActiveReports.Label lbscard;
		public DataDynamics.ActiveReports.Label lbscash;
		public DataDynamics.ActiveReports.Label lbjsdate;
		public DataDynamics.ActiveReports.Label lbstotprice;
		/// <summary>
		/// Detail is the section ActiveReports repeats for each data record. Its controls are a mix
		/// of Label and TextBox, and each field's type must match the control stored at its index
		/// in the layout, or the cast throws InvalidCastException.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label SUDEPT;
		public DataDynamics.ActiveReports.TextBox STOTJINRYOBI;
		public DataDynamics.ActiveReports.TextBox SCHUNGGU;
		public DataDynamics.ActiveReports.TextBox SRECVMONEY;
		public DataDynamics.ActiveReports.TextBox SBONGY;
		public DataDynamics.ActiveReports.TextBox SBONNGY;
		public DataDynamics.ActiveReports.Label OUTIN;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.TextBox SBILL;
		public DataDynamics.ActiveReports.TextBox SCARD;
		public DataDynamics.ActiveReports.TextBox SCASH;
		public DataDynamics.ActiveReports.TextBox JSDATE;
		public DataDynamics.ActiveReports.TextBox STOTPRICE;
		/// <summary>
		/// PageFooter and ReportFooter are looked up from the layout, but none of their controls
		/// are read into fields.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Once the constructor returns, the fields are set, because the layout is loaded here and
		/// not when the report first runs.
		/// </summary>
		public rep_FStatReps_ICPerDaySub()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReport 디자이너에서 생성한 코드

		/// <summary>
		/// The later steps all read from the layout that LoadLayout produces, so they must stay
		/// after that call.
		/// </summary>
		public void InitializeReport()
		{
			// This name must match the embedded .rpx resource exactly, and LoadLayout finds it
			// through the given type. Renaming the file or moving its folder therefore breaks the
			// load when the report is constructed.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPerDaySub.rpx");
			// Each string key must match a section name saved in the .rpx, and each cast must
			// match that section's kind.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Controls are taken by position, so these indexes mirror the control order saved in
			// the .rpx; ReportHeader supplies indexes 0 to 3. Adding, deleting or reordering a
			// control in the designer shifts those positions, so a field ends up on the wrong
			// control or its cast fails.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			this.lbstotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbschunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbsrecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.lbsbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.lbsbonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbsudept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lboutin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			// Line1 and Line2 sit at indexes 7 and 8, between the header labels, so the labels
			// after them start at 9. Inserting one control before index 7 would move lbpatient
			// from 9 to 10 and put every later lookup one off.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.lbsbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.lbscard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.lbscash = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.lbjsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.lbstotprice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			// Detail positions run from 0 to 13 and do not follow the header's column order.
			// SUDEPT is first here, while its header label lbsudept is at index 5, so match fields
			// to captions by name, not by index.
			this.SUDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.STOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.SCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.SRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.SBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.SBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			this.OUTIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.SBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.SCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.SCASH = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this.STOTPRICE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
		}

		#endregion
	}
}
