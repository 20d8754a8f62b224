/*
 * Binds a report class to its stored layout and exposes the header and detail controls as fields.
 * InitializeReport loads the layout and fetches the five sections by name. It then assigns
 * controls by position: page-header indices 0 to 25 hold labels and lines, and detail indices 0 to
 * 10 hold JSDATE followed by two groups of five labels. Each UDEPT label in the first group has a
 * DAYTIMEUDEPT counterpart with the same suffix in the second group, at an index five higher.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_PSADMGradeMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// The public members are jadate, lblSearchDate, the PageHeader and Detail sections, and
		/// the detail labels. The numbered header labels and lines are private, so only this class
		/// can reach them.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label jadate;
		private DataDynamics.ActiveReports.Line Line3;
		/// <summary>
		/// Numbered names do not follow index order. Label is index 2 and Label1 index 3, then
		/// Label3 is index 4, since the Label2 field is taken from ReportHeader rather than this
		/// section.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label;
		private DataDynamics.ActiveReports.Label Label1;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Label Label8;
		private DataDynamics.ActiveReports.Label Label9;
		private DataDynamics.ActiveReports.Label Label10;
		private DataDynamics.ActiveReports.Label Label11;
		private DataDynamics.ActiveReports.Label Label12;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.Line Line11;
		private DataDynamics.ActiveReports.Line Line12;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label JSDATE;
		public DataDynamics.ActiveReports.Label UDEPT12;
		public DataDynamics.ActiveReports.Label UDEPT34;
		public DataDynamics.ActiveReports.Label UDEPT5;
		public DataDynamics.ActiveReports.Label UDEPT6;
		public DataDynamics.ActiveReports.Label UDEPT07;
		public DataDynamics.ActiveReports.Label DAYTIMEUDEPT12;
		public DataDynamics.ActiveReports.Label DAYTIMEUDEPT34;
		public DataDynamics.ActiveReports.Label DAYTIMEUDEPT5;
		public DataDynamics.ActiveReports.Label DAYTIMEUDEPT6;
		public DataDynamics.ActiveReports.Label DAYTIMEUDEPT07;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Every field is set by InitializeReport before construction completes. If a used index
		/// holds a control of a different type, the cast there throws InvalidCastException and the
		/// constructor fails.
		/// </summary>
		public rep_FStatReps_PSADMGradeMain()
		{
			InitializeReport();
		}

        #region ActiveReports Designer generated code
        public void InitializeReport()
        {
            // The resource name is passed together with this type so the layout can be located.
            // Sections exist only after this call, so it must stay first.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSADMGradeMain.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            // PageHeader is read through the field assigned above, so all section assignments must
            // come before any control lookup.
            this.jadate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            // Lines and labels are interleaved by index. Index 1 is a Line, indices 2 to 13 are
            // Labels, and indices 14 to 25 are Lines. Changing a cast type here without matching
            // the layout raises InvalidCastException.
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
            this.Label = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Label1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Label3 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Label4 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Label5 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Label6 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label7 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Label8 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.Label9 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.Label11 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Label12 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[16]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[19]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[20]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[21]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[22]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[23]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[24]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[25]));
            // Index 0 is JSDATE, and indices 1 to 5 are UDEPT12, UDEPT34, UDEPT5, UDEPT6 and
            // UDEPT07. Indices 6 to 10 repeat the same suffixes with the DAYTIME prefix, so for
            // example UDEPT5 at index 3 pairs with DAYTIMEUDEPT5 at index 8.
            this.JSDATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.UDEPT12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.UDEPT34 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.UDEPT5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.UDEPT6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.UDEPT07 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.DAYTIMEUDEPT12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.DAYTIMEUDEPT34 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.DAYTIMEUDEPT5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.DAYTIMEUDEPT6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.DAYTIMEUDEPT07 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
        }
		#endregion
	}
}
