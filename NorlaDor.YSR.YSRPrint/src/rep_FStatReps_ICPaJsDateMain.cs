/*
 * Builds an ActiveReports report from an embedded .rpx layout, pairing a header of column captions
 * with a detail row of values. The constructor calls InitializeReport, which loads the layout,
 * fetches the sections by name, and binds each field by its position in that section. Only
 * ReportHeader, PageHeader and Detail have bound controls.
 */
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICPaJsDateMain : ActiveReport
	{
		private ReportHeader ReportHeader;
		private Label Label2;
		public Label lblSearchDate;
		public PageHeader PageHeader;
		private Line Line2;
		public Label cno;
		public Label patient;
		private Line Line3;
		public Label totjinryobi;
		public Label bonngy;
		public Label avgjinryo;
		public Label jscnt;
		public Detail Detail;
		public TextBox AVGJINRYO;
		public TextBox BONNGY;
		public TextBox TOTJINRYOBI;
		public Label CNO;
		public Label PATIENT;
		public Label JSCNT;
		private PageFooter PageFooter;
		private ReportFooter ReportFooter;

		public rep_FStatReps_ICPaJsDateMain()
		{
			InitializeReport();
		}

		#region ActiveReport Designer generated code
		public void InitializeReport()
		{
			// The resource is found relative to this class's assembly, so the embedded name must
			// match exactly or construction fails.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPaJsDateMain.rpx");
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			// PageFooter and ReportFooter are captured, but none of their controls are bound.
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// ReportHeader must hold a Label at index 0 and the public lblSearchDate at index 1.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			// The header lines sit at indices 0 and 3, between the labels, so moving any header
			// control in the designer changes these bindings.
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
			this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[3]));
			this.totjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.bonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.avgjinryo = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.jscnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			// The three amount columns are TextBoxes at indices 0 to 2, and CNO, PATIENT and JSCNT
			// are Labels at 3 to 5.
			this.AVGJINRYO = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
			this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
			this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.JSCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
		}

		#endregion
	}
}
