/*
 * Defines a report with a single Detail section. Its layout is loaded from an embedded .rpx
 * resource, and each Detail control is exposed as a field. The constructor calls InitializeReport,
 * which reads the layout first, then finds the Detail section by name and picks up every control
 * by its position. For that reason, the field declarations and the .rpx must list the controls in
 * the same order. The public lbl fields let code outside the class reach the layout's value
 * labels. The private Label and Line fields are bound but not used again in this class.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_PSPuHeCen에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_PSPuHeCen : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Detail is the only section this report binds. It is looked up by the name "Detail", so
		/// renaming that section in the layout makes InitializeReport fail.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Label Label2;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Label Label8;
		private DataDynamics.ActiveReports.Label Label9;
		private DataDynamics.ActiveReports.Label Label10;
		private DataDynamics.ActiveReports.Label Label11;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		/// <summary>
		/// These public labels are bound to Detail positions 14 to 21, right after Line4 at 13.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblLastIwCnt;
		public DataDynamics.ActiveReports.Label lblNowIwCnt;
		public DataDynamics.ActiveReports.Label lblNowTwCnt;
		public DataDynamics.ActiveReports.Label lblFuNowIwCnt;
		public DataDynamics.ActiveReports.Label lblNowIwYearCnt;
		public DataDynamics.ActiveReports.Label lblNowOutCnt;
		public DataDynamics.ActiveReports.Label lblNowOutYearCnt;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public rep_FStatReps_PSPuHeCen()
		{
			//
			// 필수적인 디자이너 지원이 필요합니다.
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code





		public void InitializeReport()
		{
			// The layout must be read before the section lookup below, because the Sections
			// collection only holds what this call has loaded.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSPuHeCen.rpx");
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			// Controls are taken by index, not by name. If the .rpx moves a Line into slot 0, this
			// cast throws InvalidCastException. If two Labels swap places, each field silently
			// points at the other's control.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[3]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[4]));
			this.Label5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.Label8 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
			this.Label9 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[10]));
			this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
			// A layout with fewer than 22 Detail controls fails at the first index past the end,
			// so removing a control means renumbering every later index.
			this.lblLastIwCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
			this.lblNowIwCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[15]));
			this.lblNowTwCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[16]));
			this.lblFuNowIwCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[17]));
			this.lblNowIwYearCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[18]));
			this.lblNowOutCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[19]));
			this.lblNowOutYearCnt = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[20]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[21]));
		}

		#endregion
	}
}
