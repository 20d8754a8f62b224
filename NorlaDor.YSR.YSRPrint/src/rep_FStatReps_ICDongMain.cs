/*
 * Defines an ActiveReports report whose sections and controls all come from an embedded .rpx
 * layout, not from code. The constructor runs InitializeReport, which loads that layout and then
 * binds each field, either to a section found by name or to a control found by its position in a
 * section's Controls collection. The lowercase PageHeader labels and the uppercase Detail labels
 * form thirteen same-named pairs, each a column heading and its per-row cell. The public fields
 * are what other code can reach once construction has finished.
 */
namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICDongMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label post_num;
		public DataDynamics.ActiveReports.Label post_dong;
		public DataDynamics.ActiveReports.Label cho;
		public DataDynamics.ActiveReports.Label jae;
		public DataDynamics.ActiveReports.Label area;
		/// <summary>
		/// The @ prefix lets the C# keyword public serve as a field name; this field is distinct
		/// from the uppercase PUBLIC bound from the Detail section.
		/// </summary>
		public DataDynamics.ActiveReports.Label @public;
		public DataDynamics.ActiveReports.Label boho1;
		public DataDynamics.ActiveReports.Label boho2;
		public DataDynamics.ActiveReports.Label jabo;
		public DataDynamics.ActiveReports.Label sanjae;
		public DataDynamics.ActiveReports.Label jaehae;
		public DataDynamics.ActiveReports.Label ilban;
		public DataDynamics.ActiveReports.Label dongsum;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label POST_NUM;
		public DataDynamics.ActiveReports.Label POST_DONG;
		public DataDynamics.ActiveReports.Label CHO;
		public DataDynamics.ActiveReports.Label JAE;
		public DataDynamics.ActiveReports.Label AREA;
		public DataDynamics.ActiveReports.Label PUBLIC;
		public DataDynamics.ActiveReports.Label BOHO1;
		public DataDynamics.ActiveReports.Label BOHO2;
		public DataDynamics.ActiveReports.Label JABO;
		public DataDynamics.ActiveReports.Label SANJAE;
		public DataDynamics.ActiveReports.Label JAEHAE;
		public DataDynamics.ActiveReports.Label ILBAN;
		public DataDynamics.ActiveReports.Label DONGSUM;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Constructing the report is enough to make every field usable, because InitializeReport
		/// runs here before any caller gets the instance.
		/// </summary>
		public rep_FStatReps_ICDongMain()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

        public void InitializeReport()
        {
            // LoadLayout must come first, since every Sections and Controls lookup below reads
            // from the layout it loads; the string names the .rpx resource, resolved against
            // this.GetType(), so moving or renaming the .rpx or its folder means changing this
            // string too.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICDongMain.rpx");
            // Sections are found by name, so these five names must match the section names in the
            // .rpx.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are bound by index rather than by name, so each index must match the
            // control's place in its .rpx section and each cast must match its type; adding,
            // deleting or moving a control in the designer shifts later indexes and either fails a
            // cast or binds the wrong control.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.post_num = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.post_dong = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.cho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.jae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.area = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.@public = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.boho1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.boho2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.jabo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.sanjae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.jaehae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.ilban = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.dongsum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            // Indexes 13 and 14 in the page header are Line controls, not labels, so the cast type
            // changes here; the lines are only held in private fields.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[13]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            // Detail indexes 0 to 12 follow the same order as the headings at PageHeader indexes 0
            // to 12; for example PageHeader.Controls[4] is area and Detail.Controls[4] is AREA.
            this.POST_NUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.POST_DONG = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.CHO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.JAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.AREA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.PUBLIC = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.BOHO1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.BOHO2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.JABO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.SANJAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
            this.JAEHAE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
            this.ILBAN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
            this.DONGSUM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
        }
	}
}
