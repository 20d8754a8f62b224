/*
 * Binds an ActiveReports layout, kept as an embedded .rpx resource, to typed fields so other code
 * can reach its sections and controls by name. The constructor calls InitializeReport, which loads
 * the layout, takes five sections by their names and then takes each control by its position in
 * its section's Controls list. Every field is only as correct as the control order saved in the
 * .rpx: adding, removing or moving a control in the designer shifts the indices read here. The
 * class itself sets no text and binds no data; it only maps the layout onto fields.
 */
namespace NorlaDor.YSR.YSRPrint
{

	/// <summary>
	/// Summary description for rep_FStatReps_PSDeliverySCHE.
	/// </summary>
	public class rep_FStatReps_PSDeliverySCHE : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// InitializeReport runs here so every field is assigned before the instance is handed
		/// back; without it each section and control field would stay null.
		/// </summary>
		public rep_FStatReps_PSDeliverySCHE()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReports Designer generated code
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2;
        /// <summary>
        /// The report header labels come in pairs, each lb...Txt field followed by its lb...
        /// partner, at indices 1 and 2, 3 and 4, 5 and 6, and 7 and 8.
        /// </summary>
        public DataDynamics.ActiveReports.Label lbPregDateTxt;
        public DataDynamics.ActiveReports.Label lbPregDate;
        public DataDynamics.ActiveReports.Label lbStandardDateTxt;
        public DataDynamics.ActiveReports.Label lbStandardDate;
        public DataDynamics.ActiveReports.Label lbUdeptTxt;
        public DataDynamics.ActiveReports.Label lbUdept;
        public DataDynamics.ActiveReports.Label lbJinryosilGubunTxt;
        public DataDynamics.ActiveReports.Label lbJinryosilGubun;
        /// <summary>
        /// Only ReportHeader, Label2, the two lines and the footers are private; PageFooter and
        /// ReportFooter are fetched in InitializeReport but none of their controls are.
        /// </summary>
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        public DataDynamics.ActiveReports.Label lbcno;
        public DataDynamics.ActiveReports.Label lbuname;
        public DataDynamics.ActiveReports.Label lbjinryosil;
        public DataDynamics.ActiveReports.Label lbpgweek;
        public DataDynamics.ActiveReports.Label lbpatient;
        public DataDynamics.ActiveReports.Label lbfather;
        public DataDynamics.ActiveReports.Label lbpregi;
        public DataDynamics.ActiveReports.Label lbtel;
        public DataDynamics.ActiveReports.Label lblastvisit;
        public DataDynamics.ActiveReports.Label lblmp;
        public DataDynamics.ActiveReports.Label lbedc;
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line3;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label CNO;
        public DataDynamics.ActiveReports.Label UNAME;
        public DataDynamics.ActiveReports.Label JINRYOSIL;
        public DataDynamics.ActiveReports.Label PGWEEK;
        public DataDynamics.ActiveReports.Label PATIENT;
        public DataDynamics.ActiveReports.Label FATHER;
        public DataDynamics.ActiveReports.Label PREGI;
        public DataDynamics.ActiveReports.Label TEL;
        /// <summary>
        /// LASTVISIT, LMP and EDC are declared as TextBox, not Label, so the .rpx must hold TextBox
        /// controls at Detail indices 8, 9 and 10.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox LASTVISIT;
        public DataDynamics.ActiveReports.TextBox LMP;
        public DataDynamics.ActiveReports.TextBox EDC;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

		/// <summary>
		/// Sections are assigned first because every control lookup below reads through a section
		/// field, which would still be null if the order were reversed.
		/// </summary>
		public void InitializeReport()
		{
			// The resource name, non-ASCII folder segment included, must match the embedded
			// resource name exactly, and the type passed in is used to locate it.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.인원통계.rep_FStatReps_PSDeliverySCHE.rpx");
			// Sections are found by name, so these five strings must match the section names saved
			// in the .rpx.
			this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
			// Each cast is explicit, so a control of another kind at that index throws
			// InvalidCastException, and a shorter Controls list fails on the missing index.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
			this.lbPregDateTxt = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
			this.lbPregDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
			this.lbStandardDateTxt = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
			this.lbStandardDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[4]));
			this.lbUdeptTxt = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[5]));
			this.lbUdept = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[6]));
			this.lbJinryosilGubunTxt = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[7]));
			this.lbJinryosilGubun = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[8]));
			// The page header holds lb-prefixed labels at 0 to 10 and two lines at 11 and 12;
			// Detail uses the same names in upper case at the same indices, so lbcno and CNO are
			// both at 0 and lbedc and EDC both at 10.
			this.lbcno = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.lbuname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lbjinryosil = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			this.lbpgweek = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
			this.lbpatient = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
			this.lbfather = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
			this.lbpregi = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
			this.lbtel = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
			this.lblastvisit = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
			this.lblmp = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
			this.lbedc = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[11]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[12]));
			this.CNO = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.UNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.JINRYOSIL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.PGWEEK = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.PATIENT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.FATHER = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.PREGI = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.TEL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			this.LASTVISIT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.LMP = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
			this.EDC = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
		}

		#endregion
	}
}
