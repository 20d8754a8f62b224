/*
 * Builds a report whose layout comes from an embedded .rpx resource rather than from code.
 * InitializeReport loads that layout, looks up the five sections by name, then takes each control
 * by its position within its section and casts it to the field's type. The ReportHeader prints
 * once per report, the PageHeader on each page, and the Detail section once per data row. The
 * public fields let other code reach those controls once the object is built.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSAdrgSub : DataDynamics.ActiveReports.ActiveReport
	{
		
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label cno;
		public DataDynamics.ActiveReports.Label patient;
		public DataDynamics.ActiveReports.Label jjgubun;
		public DataDynamics.ActiveReports.Label jinryobi;
		public DataDynamics.ActiveReports.Label audept;
		public DataDynamics.ActiveReports.Label ucode;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Label Label3;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label CNO;
		public DataDynamics.ActiveReports.TextBox YYYYMM;
		public DataDynamics.ActiveReports.Label PATIENT;
		public DataDynamics.ActiveReports.Label UDEPT;
		public DataDynamics.ActiveReports.Label ADRGNO;
		public DataDynamics.ActiveReports.TextBox IWDATE;
		public DataDynamics.ActiveReports.TextBox TWDATE;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
        /// <summary>
        /// Every section and control field is null until InitializeReport runs, so the constructor
        /// calls it before other code can use the fields.
        /// </summary>
        public rep_FStatReps_PSAdrgSub()
		{
			// Required for Windows Form Designer support
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The resource name has to match the embedded .rpx name exactly, folder part included.
            // The lookup uses this.GetType(), so it depends on the runtime type of the object.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSAdrgSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are bound by index, not by name, so the layout's control order is a hidden
            // contract. If controls are reordered in the .rpx, a cast throws, or two fields of the
            // same type silently swap.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.jjgubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.jinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.audept = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.ucode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            // Indexes 6 and 7 hold Lines, so Label3 comes after them at 8. A wrong control type at
            // any index throws InvalidCastException while the report is being built.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[6]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            // Detail mixes control types: YYYYMM at 1 and IWDATE and TWDATE at 5 and 6 are
            // TextBoxes, and the rest are Labels.
            this.YYYYMM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.UDEPT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.ADRGNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
        }

		#endregion
	}
}
