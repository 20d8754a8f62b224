/*
 * Builds a report from an embedded .rpx layout and binds its sections and controls to fields.
 * InitializeReport fetches sections by name and then controls by position. The PageHeader holds
 * two Lines followed by nine Labels. The Detail section, repeated per row, holds eight Labels and
 * one TextBox, listed in a different order from the header. A maintainer editing the layout must
 * keep each section's control order and types in step with the index casts below.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSDayJsSub : DataDynamics.ActiveReports.ActiveReport
	{
		
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label jadate;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label udept;
		public DataDynamics.ActiveReports.Label jinryosil;
		public DataDynamics.ActiveReports.Label pregi;
		public DataDynamics.ActiveReports.Label tel;
		public DataDynamics.ActiveReports.Label address;
		public DataDynamics.ActiveReports.Label tel2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label TEL2;
		public DataDynamics.ActiveReports.Label ADDRESS;
		public DataDynamics.ActiveReports.Label TEL;
		public DataDynamics.ActiveReports.Label PREGI;
		public DataDynamics.ActiveReports.Label JINRYOSIL;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.TextBox JSDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Fields stay null until InitializeReport binds them, so it is called here at
		/// construction.
		/// </summary>
		public rep_FStatReps_PSDayJsSub()
		{
			// Required for Windows Form Designer support
			InitializeReport();
		}
		#region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The embedded resource is looked up through the runtime type's assembly and must
            // match this name exactly.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSDayJsSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // The two Lines lead the PageHeader, so the first label, jadate, is at 2 and the last,
            // tel2, at 10.
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.jadate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.udept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.jinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.tel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.address = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            // Detail order does not follow the header. TEL2 through CNO at 0 to 7 run in the
            // reverse of the cno to tel2 header order, so a field's index in one section says
            // nothing about the other.
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.ADDRESS = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            // JSDATE is the only TextBox in Detail and sits last at 8. Its header neighbour,
            // jadate, is a Label at the front of the header.
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
        }
		#endregion
	}
}
