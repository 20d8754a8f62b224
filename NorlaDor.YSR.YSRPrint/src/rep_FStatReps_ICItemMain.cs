/*
 * Binds a report whose design is loaded from an embedded .rpx resource to typed fields, so other
 * code can reach its sections and controls by name. The constructor runs InitializeReport, which
 * loads the layout first and only then looks up five sections by name and casts controls out of
 * three of them by position. The fields are set only after that load. Each index is tied to the
 * control order saved in the .rpx file, so the layout and this code must change together.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	public class rep_FStatReps_ICItemMain : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// Held so that its Controls can be read during binding; the report header supplies three
        /// controls, at indices 0 to 2.
        /// </summary>
        private ReportHeader ReportHeader;
        private Label Label2;
        /// <summary>
        /// Public, unlike Label2, so code outside the class can reach it once the constructor has
        /// bound it to report header control 1.
        /// </summary>
        public Label lblSearchDate;
        public Label lblSearchCondi;
        /// <summary>
        /// The page header supplies 26 controls, indices 0 to 25, with Labels and Lines mixed among
        /// them.
        /// </summary>
        public PageHeader PageHeader;
        public Label Citem;
        public Label Label17;
        public Label Cb01;
        public Label Cb02;
        public Label Cb03;
        public Label Cb04;
        public Label Cb05;
        public Label Cb06;
        public Label Cb07;
        public Label Cb081;
        public Label Cb082;
        public Label Cb09;
        public Label Cb10;
        public Label Cbetc;
        private Line Line1;
        private Line Line2;
        public Label Csum;
        private Line Line3;
        private Line Line4;
        private Label Cb14;
        private Label Cb15;
        private Label Cb16;
        private Label Ctotjinryobi;
        private Label Cchunggu;
        private Label Cbongy;
        private Label Cjangae;
        /// <summary>
        /// The Detail section supplies 21 controls, indices 0 to 20. All are TextBoxes except ITEM
        /// at index 2.
        /// </summary>
        public Detail Detail;
        public TextBox B01;
        public TextBox B02;
        /// <summary>
        /// Declared as a Label, unlike its TextBox neighbours, so Detail control 2 in the layout
        /// must be a Label or the cast in InitializeReport throws.
        /// </summary>
        public Label ITEM;
        public TextBox B03;
        public TextBox B04;
        public TextBox B05;
        public TextBox B06;
        public TextBox B07;
        public TextBox B081;
        public TextBox B082;
        public TextBox B09;
        public TextBox B10;
        public TextBox Betc;
        public TextBox SUM;
        public TextBox B14;
        public TextBox B15;
        public TextBox B16;
        public TextBox TOTJINRYOBI;
        public TextBox CHUNGGU;
        public TextBox BONGY;
        public TextBox JANGAE;
        /// <summary>
        /// Both footers are fetched by name, but no controls are bound from them.
        /// </summary>
        private PageFooter PageFooter;
        private ReportFooter ReportFooter;

        /// <summary>
        /// Runs the layout load and binding during construction, so every field is assigned before
        /// a caller can use the instance.
        /// </summary>
        public rep_FStatReps_ICItemMain()
		{
			InitializeReport();
		}

        public void InitializeReport()
        {
            // Loads the design from the manifest resource in the assembly of this.GetType(). The
            // string must match the embedded resource name exactly. This call must come before the
            // section lookups below, because they read sections that the loaded layout creates.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICItemMain.rpx");
            // Each string must equal a section name stored in the .rpx; the cast also requires the
            // section to be of that kind.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by position, not by name, so index 0 is whatever control comes
            // first in the saved report header. Adding, removing or reordering controls in the
            // designer shifts these indices, and a control of the wrong type makes the explicit
            // cast throw InvalidCastException.
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.Citem = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.Label17 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.Cb01 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.Cb02 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.Cb03 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Cb04 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.Cb05 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Cb06 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Cb07 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.Cb081 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.Cb082 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.Cb09 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.Cb10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.Cbetc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            // Lines sit at indices 14, 15, 17 and 18 between the labels, so the label indices are
            // not contiguous. Inserting any control before them moves every later index.
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[14]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[15]));
            this.Csum = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[17]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[18]));
            // Labels at indices 19 to 25 are private fields, so they are bound here but not
            // exposed to callers.
            this.Cb14 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
            this.Cb15 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this.Cb16 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.Ctotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
            this.Cchunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
            this.Cbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
            this.Cjangae = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
            // Detail indices follow the Detail section's own saved order. They do not mirror the
            // page header, so each section's indices must be checked against its own layout.
            this.B01 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[0]));
            this.B02 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.ITEM = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.B03 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.B04 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.B05 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.B06 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[6]));
            this.B07 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[7]));
            this.B081 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.B082 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.B09 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.B10 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.Betc = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            // SUM is at Detail index 13, directly after Betc. Its header counterpart Csum sits at
            // page header index 16, after two Lines.
            this.SUM = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.B14 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.B15 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.B16 = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[18]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this.JANGAE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
        }


	}
}
