/*
 * Defines a report whose layout comes from an embedded .rpx and whose detail rows switch number
 * format by their position. InitializeReport binds section and control fields by name and index
 * and subscribes Detail_BeforePrint to the detail section. That handler reads the row counter
 * aCnt, picks a format for the five numeric text boxes and then advances the counter. Because the
 * counter lives on the instance, the format each row gets depends on the order in which rows
 * print.
 */
namespace NorlaDor.YSR.YSRPrint
{
	using System;
	using System.Windows.Forms;
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	/// <summary>
	/// rep_FStatReps_CGMonthMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_CGMonthMain : DataDynamics.ActiveReports.ActiveReport
	{
		private DataDynamics.ActiveReports.ReportHeader ReportHeader;
		private DataDynamics.ActiveReports.Label Label2;
		public DataDynamics.ActiveReports.Label lblSearchDate;
		public DataDynamics.ActiveReports.Label lblSearchCondi;
		public DataDynamics.ActiveReports.PageHeader PageHeader;
		public DataDynamics.ActiveReports.Label gubun;
		public DataDynamics.ActiveReports.Label area;
		public DataDynamics.ActiveReports.Label sum;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		public DataDynamics.ActiveReports.Label @public;
		public DataDynamics.ActiveReports.Label ap;
		public DataDynamics.ActiveReports.Label boho;
		public DataDynamics.ActiveReports.Detail Detail;
		public DataDynamics.ActiveReports.Label GUBUN;
		public DataDynamics.ActiveReports.TextBox AREA;
		public DataDynamics.ActiveReports.TextBox PUBLIC;
		public DataDynamics.ActiveReports.TextBox AP;
		public DataDynamics.ActiveReports.TextBox BOHO;
		public DataDynamics.ActiveReports.TextBox SUM;
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		private DataDynamics.ActiveReports.ReportFooter ReportFooter;
		/// <summary>
		/// Zero-based count of detail rows handled so far by this instance. It starts at zero and
		/// only ever increases, in Detail_BeforePrint.
		/// </summary>
		int aCnt;

		public rep_FStatReps_CGMonthMain()
		{
			InitializeReport();
		}

		/// <summary>
		/// Example: rows 1 to 6 (aCnt 0 to 5) print with "#,##0", the 7th row (aCnt 6) and the 11th
		/// (aCnt 10) with "##.#0", and every other row again with "#,##0". The format is set on
		/// every call, not only on the special rows, because the same text boxes serve every row
		/// and would otherwise keep the previous row's format.
		/// </summary>
		private void Detail_BeforePrint(object sender, System.EventArgs eArgs)
		{
			if(aCnt == 6)
			{
				this.AREA.OutputFormat = "##.#0";
				this.PUBLIC.OutputFormat = "##.#0";
				this.AP.OutputFormat = "##.#0";
				this.BOHO.OutputFormat = "##.#0";
				this.SUM.OutputFormat = "##.#0";
			}
			else if(aCnt == 10)
			{
				this.AREA.OutputFormat = "##.#0";
				this.PUBLIC.OutputFormat = "##.#0";
				this.AP.OutputFormat = "##.#0";
				this.BOHO.OutputFormat = "##.#0";
				this.SUM.OutputFormat = "##.#0";
			}
			else
			{
				this.AREA.OutputFormat = "#,##0";
				this.PUBLIC.OutputFormat = "#,##0";
				this.AP.OutputFormat = "#,##0";
				this.BOHO.OutputFormat = "#,##0";
				this.SUM.OutputFormat = "#,##0";
			}
			// The increment comes after the format choice, so the value tested is the index of the
			// row about to print.
			aCnt += 1;
		}

		#region ActiveReports Designer generated code

		public void InitializeReport()
		{
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.청구통계.rep_FStatReps_CGMonthMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.gubun = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.area = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.sum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[4]));
			this.@public = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.ap = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.boho = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			// GUBUN must stay at detail index 0 and the five formatted text boxes at indices 1 to
			// 5, or the handler changes the format of the wrong boxes.
			this.GUBUN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.AREA = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.PUBLIC = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.AP = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
			this.BOHO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
			this.SUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
			// Without this subscription the handler never runs and aCnt stays at zero.
			this.Detail.BeforePrint += new System.EventHandler(this.Detail_BeforePrint);
		}

		#endregion
	}
}
