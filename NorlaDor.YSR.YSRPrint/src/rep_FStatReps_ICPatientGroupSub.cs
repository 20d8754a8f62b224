/*
 * Binds a second ActiveReports report to its own embedded layout and exposes its sections and
 * controls as fields, in the same way as rep_FStatReps_ICPatientGroupMain but with a wider row.
 * The constructor calls InitializeReport, which loads the layout, looks up the five sections by
 * name, then casts each control by its position within its section. The report header holds four
 * labels, the page header seventeen labels and two lines, and the Detail section seventeen
 * controls, a mix of labels and text boxes. The last step of initialization attaches a Format
 * handler to the Detail section, so that handler runs for each detail row when the report is
 * processed.
 */
using System;
using System.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// Summary description for rep_FStatReps_ICPatientGroupSub.
	/// </summary>
	public class rep_FStatReps_ICPatientGroupSub : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// All fields are null until InitializeReport runs here, so callers can use them only after
		/// construction.
		/// </summary>
		public rep_FStatReps_ICPatientGroupSub()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}


        #region ActiveReports Designer generated code

        /// <summary>
        /// Attached to Detail.Format at the end of InitializeReport. ActiveReports raises Format
        /// for each detail record after the record's values are placed in the section's controls
        /// and before the section is rendered, which makes it the point for per-row changes.
        /// </summary>
        private void Detail_Format(object sender, System.EventArgs eArgs)
        {

        }



        /// <summary>
        /// Report-header controls: Label2 is private, while lblSearchDate, lblSubCap and
        /// lblSearchCondi are public so code outside the class can set their text.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSubCap;
        public DataDynamics.ActiveReports.Label lblSearchCondi;


        public DataDynamics.ActiveReports.PageHeader PageHeader;
        /// <summary>
        /// Page-header captions. Their lowercase names mirror the uppercase Detail controls below
        /// (stotjinryobi over STOTJINRYOBI, and so on). The sgroupcode, pregi, tel2, iwdate and
        /// twdate captions are private, so only the other captions can be changed from outside.
        /// </summary>
        public DataDynamics.ActiveReports.Label stotjinryobi;
        public DataDynamics.ActiveReports.Label schunggu;
        public DataDynamics.ActiveReports.Label srecvmoney;
        public DataDynamics.ActiveReports.Label sbongy;
        public DataDynamics.ActiveReports.Label sbonngy;
        private DataDynamics.ActiveReports.Label sgroupcode;
        public DataDynamics.ActiveReports.Label outin;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label patient;
        public DataDynamics.ActiveReports.Label cno;
        public DataDynamics.ActiveReports.Label sbill;
        public DataDynamics.ActiveReports.Label scard;
        public DataDynamics.ActiveReports.Label scash;
        public DataDynamics.ActiveReports.Label jsdate;
        private DataDynamics.ActiveReports.Label pregi;
        private DataDynamics.ActiveReports.Label tel2;
        private DataDynamics.ActiveReports.Label iwdate;
        private DataDynamics.ActiveReports.Label twdate;


        public DataDynamics.ActiveReports.Detail Detail;
        /// <summary>
        /// Per-record controls. Some are Labels and some TextBoxes, and each cast in
        /// InitializeReport must match the control type stored at that position; for example,
        /// position 14 must be a Label for TEL2.
        /// </summary>
        public DataDynamics.ActiveReports.Label SGROUPCODE;
        public DataDynamics.ActiveReports.TextBox STOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox SCHUNGGU;
        public DataDynamics.ActiveReports.TextBox SRECVMONEY;
        public DataDynamics.ActiveReports.TextBox SBONGY;
        public DataDynamics.ActiveReports.TextBox SBONNGY;
        public DataDynamics.ActiveReports.Label OUTIN;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.TextBox SBILL;
        public DataDynamics.ActiveReports.TextBox SCARD;
        public DataDynamics.ActiveReports.TextBox SCASH;
        public DataDynamics.ActiveReports.TextBox JSDATE;
        public DataDynamics.ActiveReports.TextBox PREGI;
        public DataDynamics.ActiveReports.Label TEL2;
        public DataDynamics.ActiveReports.TextBox IWDATE;
        public DataDynamics.ActiveReports.TextBox TWDATE;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        public void InitializeReport()
        {
            // Loading has to come first, because every section and control fetched below comes
            // from this layout.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICPatientGroupSub.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            // Page-header positions 7 and 8 are the two lines, so the labels sit at positions 0 to
            // 6 and 9 to 18. Inserting a control before position 7 in the layout would shift every
            // later index and either break these casts or bind fields to the wrong captions.
            this.stotjinryobi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.schunggu = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.srecvmoney = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.sbongy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.sbonngy = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.sgroupcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.outin = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[7]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[8]));
            this.patient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.cno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.sbill = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.scard = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.scash = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.jsdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.pregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.tel2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.iwdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this.twdate = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
            // Detail positions 0 to 16 map one-to-one onto the fields. Because binding is by
            // index, reordering two controls of the same type in the layout would swap which field
            // refers to which box without any error.
            this.SGROUPCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.STOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.SCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.SRECVMONEY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[3]));
            this.SBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.SBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[5]));
            this.OUTIN = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[8]));
            this.SBILL = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.SCARD = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.SCASH = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.JSDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.PREGI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.TEL2 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
            this.IWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.TWDATE = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            // Subscribing after every field is assigned means code in Detail_Format can rely on
            // all the section and control fields being set.
            this.Detail.Format += new System.EventHandler(this.Detail_Format);
        }

        #endregion
	}
}
