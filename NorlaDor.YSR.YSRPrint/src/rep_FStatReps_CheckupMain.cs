/*
 * Defines an ActiveReports report whose layout comes from an embedded .rpx resource, not from
 * code. The constructor calls InitializeReport, which loads the layout and then takes each section
 * by name and each control by its index within its section. It keeps them in fields, many of them
 * public, so other code can set text, bindings or visibility. The layout has an 18-control page
 * header, two lines followed by sixteen labels. Its Detail section has sixteen controls, thirteen
 * labels and then three text boxes.
 */
using System.Windows.Forms;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Has no data logic of its own; callers fill it through the public fields after construction.
	/// </summary>
	public class rep_FStatReps_CheckupMain : ActiveReport
	{

		/// <summary>
		/// The fields are usable only after InitializeReport has run, so the constructor calls it
		/// first.
		/// </summary>
		public rep_FStatReps_CheckupMain( )
		{
			//
			// 디자이너에서 이 보고서를 지원하는 데 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports 설계기에서 생성한 코드
		/// <summary>
		/// Each field is assigned in InitializeReport from the loaded layout; before that call they
		/// are null.
		/// </summary>
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		/// <summary>
		/// Public so that callers can write the search-date text into the report header.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label CheckupDate;
		public DataDynamics.ActiveReports.Label WorkPlaceAreaType;
		public DataDynamics.ActiveReports.Label NumberOfCheckup;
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
		/// The Detail section repeats once per data row, and its controls are the De-prefixed
		/// fields.
		/// </summary>
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label DeWorkPlaceAreaType;
		public DataDynamics.ActiveReports.Label DeNumberOfCheckup;
		public DataDynamics.ActiveReports.Label DeCheckupTotal;
		public DataDynamics.ActiveReports.Label DeCheckupDate;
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
		/// The last three Detail controls are TextBox, not Label, and must be cast as such.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox DeCheckupTotalPrice;
		public DataDynamics.ActiveReports.TextBox DeTotJinryoBi;
		public DataDynamics.ActiveReports.TextBox DeBoninBudam;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		
        /// <summary>
        /// Calling this again reloads the layout and reassigns every field to the new controls.
        /// </summary>
        public void InitializeReport()
		{
			// The resource name must match the embedded .rpx exactly, or no layout is loaded for
			// the sections below.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.검진통계.rep_FStatReps_CheckupMain.rpx");
			// Sections are looked up by name, so the names in the .rpx must be exactly these five.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Controls are taken by position, not by name. Reordering controls in the .rpx shifts
			// every index, and a cast fails when a Line or TextBox lands where a Label is
			// expected.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[1]));
			// Header labels start at index 2 because indices 0 and 1 are the two lines.
			this.CheckupDate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.WorkPlaceAreaType = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.NumberOfCheckup = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.CheckupTotal = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.GenaralFirst = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.GeneralSecond = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.StomachCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.OccultBlood = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.Colonoscopy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.LiverCancerFirst = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
			this.LiverCancerSecond = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
			this.BreastCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
			this.CervicalCancer = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
			this.CheckupTotalPrice = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
			this.TotJinryoBi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
			this.BoninBudam = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
			// Detail index 0 is DeCheckupDate, although its field is declared after three others;
			// order follows the layout, not the declarations.
			this.DeCheckupDate = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.DeWorkPlaceAreaType = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.DeNumberOfCheckup = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.DeCheckupTotal = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.DeGenaralFirst = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.DeGeneralSecond = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.DeStomachCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.DeOccultBlood = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.DeColonoscopy = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.DeLiverCancerFirst = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.DeLiverCancerSecond = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			this.DeBreastCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
			this.DeCervicalCancer = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[12]));
			// Indices 13 to 15 hold the three text boxes, which are the last controls in Detail.
			this.DeCheckupTotalPrice = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
			this.DeTotJinryoBi = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
			this.DeBoninBudam = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
		}

		#endregion
	}
}
