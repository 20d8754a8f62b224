/*
 * Binds a report class to a layout stored as an embedded .rpx resource and exposes that layout's
 * controls as fields. The constructor runs InitializeReport, which loads the layout, finds the
 * page header, detail and page footer sections by name, and then takes each control by its
 * position in its section's Controls collection. Other code fills in the public Label and TextBox
 * fields before the report runs. The private fields only hold references to fixed captions, lines
 * and a shape. Which control each field gets depends entirely on the control order saved in the
 * layout file.
 */
namespace NorlaDor.YSR.YSRPrint {
	using DataDynamics.ActiveReports;
	using DataDynamics.ActiveReports.Document;
	
	/// <summary>
	/// Summary description for rep_FStatReps_MNYearMain.
	/// </summary>
	public class rep_FStatReps_MNYearMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Section that holds the three heading controls taken at Controls indices 0 to 2 in
		/// InitializeReport.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label Label2;
		private DataDynamics.ActiveReports.Label Label91;
		/// <summary>
		/// Public so callers can set its text; it is the third page header control, at index 2,
		/// after Label2 and Label91.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblDay;
		/// <summary>
		/// Section that holds every other control field, at indices 0 through 114, so the layout's
		/// detail section must contain at least 115 controls in the order InitializeReport expects.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail;
		/// <summary>
		/// Label3 to Label8 and Line1 to Line8 are fixed captions and rules at detail indices 0 to
		/// 13; they are private because nothing outside sets them.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Label Label8;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Label Label9;
		private DataDynamics.ActiveReports.Label Label10;
		private DataDynamics.ActiveReports.Label Label11;
		private DataDynamics.ActiveReports.Label Label12;
		private DataDynamics.ActiveReports.Label Label13;
		private DataDynamics.ActiveReports.Label Label14;
		private DataDynamics.ActiveReports.Label Label15;
		private DataDynamics.ActiveReports.Label Label16;
		private DataDynamics.ActiveReports.Label Label17;
		/// <summary>
		/// lblCNT, tbTOT, tbTOTBON and tbBONNGY form one set of public outputs. The CHO, JAE, INMID
		/// and INTW fields below repeat the same pattern for each group: a CNT label plus TOT,
		/// TOTBON and BONNGY text boxes, with private captions placed between them in the layout.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblCNT;
		private DataDynamics.ActiveReports.Label Label19;
		/// <summary>
		/// The cast in InitializeReport requires detail control 25 to be a TextBox; if the layout
		/// holds a Label there, an InvalidCastException is thrown when the report is constructed.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox tbTOT;
		private DataDynamics.ActiveReports.Label Label20;
		public DataDynamics.ActiveReports.TextBox tbTOTBON;
		private DataDynamics.ActiveReports.Label Label22;
		public DataDynamics.ActiveReports.TextBox tbBONNGY;
		private DataDynamics.ActiveReports.Label Label23;
		private DataDynamics.ActiveReports.Label Label24;
		private DataDynamics.ActiveReports.Label Label25;
		private DataDynamics.ActiveReports.Label Label26;
		private DataDynamics.ActiveReports.Label Label27;
		/// <summary>
		/// lblOUTCNT stands alone; the OUTPER group further down has TOT, TOTBON and BONNGY text
		/// boxes but no count label of its own.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblOUTCNT;
		private DataDynamics.ActiveReports.Label Label29;
		public DataDynamics.ActiveReports.Label lblCHOCNT;
		private DataDynamics.ActiveReports.Label Label31;
		public DataDynamics.ActiveReports.TextBox tbCHOTOT;
		private DataDynamics.ActiveReports.Label Label32;
		private DataDynamics.ActiveReports.Label Label33;
		public DataDynamics.ActiveReports.Label lblJAECNT;
		public DataDynamics.ActiveReports.TextBox tbJAETOT;
		private DataDynamics.ActiveReports.Label Label35;
		private DataDynamics.ActiveReports.Label Label36;
		private DataDynamics.ActiveReports.Label Label37;
		public DataDynamics.ActiveReports.TextBox tbCHOTOTBON;
		private DataDynamics.ActiveReports.Label Label38;
		public DataDynamics.ActiveReports.TextBox tbCHOBONNGY;
		private DataDynamics.ActiveReports.Label Label39;
		private DataDynamics.ActiveReports.Label Label40;
		public DataDynamics.ActiveReports.TextBox tbJAETOTBON;
		private DataDynamics.ActiveReports.Label Label41;
		public DataDynamics.ActiveReports.TextBox tbJAEBONNGY;
		private DataDynamics.ActiveReports.Label Label42;
		private DataDynamics.ActiveReports.Label Label43;
		public DataDynamics.ActiveReports.Label lblINMIDCNT;
		private DataDynamics.ActiveReports.Label Label45;
		public DataDynamics.ActiveReports.TextBox tbINMIDTOT;
		private DataDynamics.ActiveReports.Label Label46;
		private DataDynamics.ActiveReports.Label Label47;
		public DataDynamics.ActiveReports.TextBox tbINMIDTOTBON;
		private DataDynamics.ActiveReports.Label Label48;
		public DataDynamics.ActiveReports.TextBox tbINMIDBONNGY;
		private DataDynamics.ActiveReports.Label Label49;
		private DataDynamics.ActiveReports.Label Label50;
		public DataDynamics.ActiveReports.Label lblINTWCNT;
		private DataDynamics.ActiveReports.Label Label52;
		public DataDynamics.ActiveReports.TextBox tbINTWTOT;
		private DataDynamics.ActiveReports.Label Label53;
		private DataDynamics.ActiveReports.Label Label54;
		public DataDynamics.ActiveReports.TextBox tbINTWTOTBON;
		private DataDynamics.ActiveReports.Label Label55;
		public DataDynamics.ActiveReports.TextBox tbINTWBONNGY;
		private DataDynamics.ActiveReports.Label Label56;
		public DataDynamics.ActiveReports.TextBox tbOUTPERTOT;
		private DataDynamics.ActiveReports.Label Label57;
		private DataDynamics.ActiveReports.Label Label58;
		public DataDynamics.ActiveReports.TextBox tbOUTPERTOTBON;
		private DataDynamics.ActiveReports.Label Label59;
		public DataDynamics.ActiveReports.TextBox tbOUTPERBONNGY;
		private DataDynamics.ActiveReports.Label Label60;
		/// <summary>
		/// lblNEWPA, lblRATENEWPA and lblNEWINCNT are single public labels, each preceded in the
		/// layout by a private caption (Label60, Label62 and Label64 at indices 82, 84 and 86).
		/// </summary>
		public DataDynamics.ActiveReports.Label lblNEWPA;
		private DataDynamics.ActiveReports.Label Label62;
		public DataDynamics.ActiveReports.Label lblRATENEWPA;
		private DataDynamics.ActiveReports.Label Label64;
		public DataDynamics.ActiveReports.Label lblNEWINCNT;
		private DataDynamics.ActiveReports.Label Label66;
		/// <summary>
		/// Nine public labels form a three-by-three grid: the TO, YE and BF prefixes each combine
		/// with the OUT, IN and TW suffixes, and they sit at consecutive detail indices 89 to 97.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblTOOUTCNT;
		public DataDynamics.ActiveReports.Label lblTOINCNT;
		public DataDynamics.ActiveReports.Label lblTOTWCNT;
		public DataDynamics.ActiveReports.Label lblYEOUTCNT;
		public DataDynamics.ActiveReports.Label lblYEINCNT;
		public DataDynamics.ActiveReports.Label lblYETWCNT;
		public DataDynamics.ActiveReports.Label lblBFOUTCNT;
		public DataDynamics.ActiveReports.Label lblBFINCNT;
		public DataDynamics.ActiveReports.Label lblBFTWCNT;
		/// <summary>
		/// Label79 to Label87 are nine private captions at detail indices 98 to 106, placed between
		/// the count grid and its totals.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label79;
		private DataDynamics.ActiveReports.Label Label80;
		private DataDynamics.ActiveReports.Label Label81;
		private DataDynamics.ActiveReports.Label Label82;
		private DataDynamics.ActiveReports.Label Label83;
		private DataDynamics.ActiveReports.Label Label84;
		private DataDynamics.ActiveReports.Label Label85;
		private DataDynamics.ActiveReports.Label Label86;
		private DataDynamics.ActiveReports.Label Label87;
		/// <summary>
		/// Totals for the same TO, YE and BF prefixes, at indices 107 to 109; only YE and BF have a
		/// matching rate label, so there is no TO rate field.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox tbTOTOT;
		public DataDynamics.ActiveReports.TextBox tbYETOT;
		public DataDynamics.ActiveReports.TextBox tbBFTOT;
		public DataDynamics.ActiveReports.Label lblYERATE;
		public DataDynamics.ActiveReports.Label lblBFRATE;
		private DataDynamics.ActiveReports.Label Label92;
		private DataDynamics.ActiveReports.Label Label93;
		/// <summary>
		/// Last detail control, at index 114; nothing outside the class reads it.
		/// </summary>
		private DataDynamics.ActiveReports.Shape Shape1;
		/// <summary>
		/// Looked up by name in InitializeReport, but none of its controls are bound to fields, so
		/// anything placed in it can be reached only through the Sections collection.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
	
		/// <summary>
		/// Runs InitializeReport so that every field is populated as soon as the object exists;
		/// code that sets lblDay or the other public fields can do so right after construction.
		/// </summary>
		public rep_FStatReps_MNYearMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeReport();
		}

		#region ActiveReport Designer generated code





		/// <summary>
		/// Loads the layout first, then resolves the sections, then the controls. This order is
		/// required because the section lookups read what LoadLayout placed in Sections, and every
		/// control lookup goes through a section field assigned just before it.
		/// </summary>
		public void InitializeReport()
		{
			// The resource name, including its folder segments, must match the embedded .rpx
			// exactly; the Type argument tells LoadLayout which assembly's resources to search.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.경영통계.rep_FStatReps_MNYearMain.rpx");
			// Section names are string keys and must match the names stored in the layout; the
			// explicit cast throws InvalidCastException if a section of a different kind carries
			// that name.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Controls are taken by position, not by name. Inserting, deleting or reordering a
			// control in the designer shifts every later index. A field can then point at the
			// wrong control of the same type without any error, or the cast throws when the types
			// differ.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Label91 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lblDay = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			// Detail indices run without a gap from 0 to 114 and follow the declaration order of
			// the fields above, so the two lists can be checked against each other.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.Label5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.Label8 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			// Line1 to Line8 occupy indices 6 to 13 and are the only Line controls in this report,
			// so a line added earlier in the detail section would move them and every control
			// after them.
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[6]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
			this.Label9 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[15]));
			this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[16]));
			this.Label12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[17]));
			this.Label13 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[18]));
			this.Label14 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[19]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[20]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[21]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[22]));
			// lblCNT sits at index 23, right after the private captions Label9 to Label17 at
			// indices 14 to 22.
			this.lblCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[23]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[24]));
			this.tbTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[25]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[26]));
			this.tbTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[27]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[28]));
			this.tbBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[29]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[30]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[31]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[32]));
			this.Label26 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[33]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[34]));
			this.lblOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[35]));
			this.Label29 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[36]));
			this.lblCHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[37]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[38]));
			this.tbCHOTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[39]));
			this.Label32 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[40]));
			this.Label33 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[41]));
			this.lblJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[42]));
			this.tbJAETOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[43]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[44]));
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[45]));
			this.Label37 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[46]));
			this.tbCHOTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[47]));
			this.Label38 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[48]));
			this.tbCHOBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[49]));
			this.Label39 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[50]));
			this.Label40 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[51]));
			this.tbJAETOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[52]));
			this.Label41 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[53]));
			this.tbJAEBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[54]));
			this.Label42 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[55]));
			this.Label43 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[56]));
			this.lblINMIDCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[57]));
			this.Label45 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[58]));
			this.tbINMIDTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[59]));
			this.Label46 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[60]));
			this.Label47 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[61]));
			this.tbINMIDTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[62]));
			this.Label48 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[63]));
			this.tbINMIDBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[64]));
			this.Label49 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[65]));
			this.Label50 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[66]));
			this.lblINTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[67]));
			this.Label52 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[68]));
			this.tbINTWTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[69]));
			this.Label53 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[70]));
			this.Label54 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[71]));
			this.tbINTWTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[72]));
			this.Label55 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[73]));
			this.tbINTWBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[74]));
			this.Label56 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[75]));
			this.tbOUTPERTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[76]));
			this.Label57 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[77]));
			this.Label58 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[78]));
			this.tbOUTPERTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[79]));
			this.Label59 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[80]));
			this.tbOUTPERBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[81]));
			this.Label60 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[82]));
			this.lblNEWPA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[83]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[84]));
			this.lblRATENEWPA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[85]));
			this.Label64 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[86]));
			this.lblNEWINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[87]));
			this.Label66 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[88]));
			this.lblTOOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[89]));
			this.lblTOINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[90]));
			this.lblTOTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[91]));
			this.lblYEOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[92]));
			this.lblYEINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[93]));
			this.lblYETWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[94]));
			this.lblBFOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[95]));
			this.lblBFINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[96]));
			this.lblBFTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[97]));
			this.Label79 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[98]));
			this.Label80 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[99]));
			this.Label81 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[100]));
			this.Label82 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[101]));
			this.Label83 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[102]));
			this.Label84 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[103]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[104]));
			this.Label86 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[105]));
			this.Label87 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[106]));
			this.tbTOTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[107]));
			this.tbYETOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[108]));
			this.tbBFTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[109]));
			// lblYERATE and lblBFRATE at 110 and 111 are followed by two private captions and the
			// shape, which close the detail list.
			this.lblYERATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[110]));
			this.lblBFRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[111]));
			this.Label92 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[112]));
			this.Label93 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[113]));
			// Index 114 is the highest used, so a layout with even one fewer detail control makes
			// this lookup run past the end of the collection and fail.
			this.Shape1 = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[114]));
		}

		#endregion
	}
}
