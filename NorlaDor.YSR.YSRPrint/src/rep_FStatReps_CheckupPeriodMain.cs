/*
 * Defines a period version of the checkup report whose layout is an embedded .rpx resource. As in
 * the per-row checkup report, the constructor calls InitializeReport, which loads the layout and
 * then fetches sections by name and controls by their position. It has no workplace-type or
 * checkup-count columns, so the page header holds 16 controls and Detail holds 14. Every index
 * after CheckupDate is two lower than in rep_FStatReps_CheckupMain. Public fields let callers set
 * labels and bindings after construction.
 */
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// All behaviour comes from the loaded layout; the class only exposes its controls.
	/// </summary>
	public class rep_FStatReps_CheckupPeriodMain : ActiveReport
	{

		/// <summary>
		/// Loads the layout at once so that the public fields are set when the constructor returns.
		/// </summary>
		public rep_FStatReps_CheckupPeriodMain( )
		{
			//
			// 디자이너에서 이 보고서를 지원하는 데 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports 설계기에서 생성한 코드
		/// <summary>
		/// Fields stay null until InitializeReport assigns them.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// Public so that callers can write the search period into the report header.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label CheckupDate;
		public DataDynamics.ActiveReports.Label CheckupTotal;
		public DataDynamics.ActiveReports.Label GenaralFirst;
		public DataDynamics.ActiveReports.Label GeneralSecond;
		public DataDynamics.ActiveReports.Label StomachCancer;
		public DataDynamics.ActiveReports.Label OccultBlood;
		public DataDynamics.ActiveReports.Label Colonoscopy;
		public DataDynamics.ActiveReports.Label LiverCancerFirst;
		public DataDynamics.ActiveReports.Label LiverCancerSecond;
		public DataDynamics.ActiveReports.Label BreastCancer;
		public DataDynamics.ActiveReports.Label CervicalCancer;
		public DataDynamics.ActiveReports.Label CheckupTotalPrice;
		public DataDynamics.ActiveReports.Label TotJinryoBi;
		public DataDynamics.ActiveReports.Label BoninBudam;
		/// <summary>
		/// Detail repeats per data row, and its controls are the De-prefixed fields below.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label DeCheckupDate;
		public DataDynamics.ActiveReports.Label DeCheckupTotal;
		public DataDynamics.ActiveReports.Label DeGenaralFirst;
		public DataDynamics.ActiveReports.Label DeGeneralSecond;
		public DataDynamics.ActiveReports.Label DeStomachCancer;
		public DataDynamics.ActiveReports.Label DeOccultBlood;
		public DataDynamics.ActiveReports.Label DeColonoscopy;
		public DataDynamics.ActiveReports.Label DeLiverCancerFirst;
		public DataDynamics.ActiveReports.Label DeLiverCancerSecond;
		public DataDynamics.ActiveReports.Label DeBreastCancer;
		public DataDynamics.ActiveReports.Label DeCervicalCancer;
		/// <summary>
		/// These three are TextBox controls, so their casts differ from those of the labels.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox DeCheckupTotalPrice;
		public DataDynamics.ActiveReports.TextBox DeTotJinryoBi;
		public DataDynamics.ActiveReports.TextBox DeBoninBudam;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		
        /// <summary>
        /// Each call loads a fresh layout and points every field at the new controls.
        /// </summary>
        public void InitializeReport()
		{
			// The resource name must match the embedded .rpx file, or the section lookups below
			// find nothing.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.검진통계.rep_FStatReps_CheckupPeriodMain.rpx");
			// Looked up by section name; renaming a section in the .rpx breaks the cast or leaves
			// the field null.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Index 0 is the report title label and index 1 the search-date label, so the .rpx
			// must keep that order.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			// Header labels begin at index 2 after the two lines. CheckupTotal sits at 3 here,
			// against 5 in the workplace version.
			this.CheckupDate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.CheckupTotal = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.GenaralFirst = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.GeneralSecond = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.StomachCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.OccultBlood = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.Colonoscopy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.LiverCancerFirst = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.LiverCancerSecond = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.BreastCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.CervicalCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.CheckupTotalPrice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.TotJinryoBi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.BoninBudam = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			// Detail order follows the layout, with the date at 0 and the total at 1. A control
			// moved in the .rpx changes which field it lands in.
			this.DeCheckupDate = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.DeCheckupTotal = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.DeGenaralFirst = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.DeGeneralSecond = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.DeStomachCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.DeOccultBlood = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.DeColonoscopy = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.DeLiverCancerFirst = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.DeLiverCancerSecond = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.DeBreastCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.DeCervicalCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			// Indices 11 to 13 are the text boxes; a Label at any of these positions would fail
			// the cast.
			this.DeCheckupTotalPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
			this.DeTotJinryoBi = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this.DeBoninBudam = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
		}

		#endregion
	}
}
