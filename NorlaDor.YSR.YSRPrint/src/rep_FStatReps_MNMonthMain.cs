/*
 * A printable report whose whole visual layout comes from an embedded .rpx resource rather than
 * from code. The constructor calls InitializeReport, which loads that layout and then fetches the
 * three sections by name and each control by its position within its section. Each control is
 * stored in a typed field. The public fields are the ones outside code can reach to put values on
 * the page, while the private ones hold fixed captions, lines and a shape that are only bound.
 * Every binding depends on the control order inside the .rpx file, so the layout and the indexes
 * here must be changed together.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint{
	/// <summary>
	/// The report's controls are created by LoadLayout from the resource, not by this class, so the
	/// fields start out null and only point at real controls once InitializeReport has run. The
	/// field order broadly follows the control order in the layout, which helps when matching a
	/// field to its index below.
	/// </summary>
	public class rep_FStatReps_MNMonthMain : DataDynamics.ActiveReports.ActiveReport{
		/// <summary>
		/// Set from Sections["PageHeader"] after the layout loads. The header holds only three
		/// controls, at indexes 0 to 2, so any further header control in the .rpx stays unbound
		/// here.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label Label2;
		private DataDynamics.ActiveReports.Label Label91;
		/// <summary>
		/// Public so that callers can write to it. It is the third header control (index 2), after
		/// two fixed captions.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblDay;
		/// <summary>
		/// Holds the bulk of the page. Its controls are bound by indexes 0 through 136, so the
		/// detail section must contain at least 137 controls in this exact order.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Label Label8;
		/// <summary>
		/// The public Label and TextBox fields are value slots that code outside the report can
		/// reach. They are interleaved with private caption labels, so their indexes are not
		/// consecutive. For example, lblCNT is at 6 and tbTOT at 8, with Label19 at 7 between them.
		/// </summary>
		public DataDynamics.ActiveReports.Label lblCNT;
		private DataDynamics.ActiveReports.Label Label19;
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
		public DataDynamics.ActiveReports.Label lblNEWPA;
		private DataDynamics.ActiveReports.Label Label62;
		public DataDynamics.ActiveReports.Label lblRATENEWPA;
		private DataDynamics.ActiveReports.Label Label64;
		public DataDynamics.ActiveReports.Label lblNEWINCNT;
		private DataDynamics.ActiveReports.Label Label66;
		/// <summary>
		/// Shape1 and Line1 to Line9 are drawing elements taken from detail indexes 72 to 81. They
		/// are kept in fields only because every detail control up to index 136 is bound in order,
		/// and nothing else here reads them.
		/// </summary>
		private DataDynamics.ActiveReports.Shape Shape1;
		private DataDynamics.ActiveReports.Line Line1;
		private DataDynamics.ActiveReports.Line Line2;
		private DataDynamics.ActiveReports.Line Line3;
		private DataDynamics.ActiveReports.Line Line4;
		private DataDynamics.ActiveReports.Line Line5;
		private DataDynamics.ActiveReports.Line Line6;
		private DataDynamics.ActiveReports.Line Line7;
		private DataDynamics.ActiveReports.Line Line8;
		private DataDynamics.ActiveReports.Line Line9;
		private DataDynamics.ActiveReports.Label Label9;
		private DataDynamics.ActiveReports.Label Label10;
		private DataDynamics.ActiveReports.Label Label11;
		private DataDynamics.ActiveReports.Label Label12;
		private DataDynamics.ActiveReports.Label Label13;
		private DataDynamics.ActiveReports.Label Label14;
		private DataDynamics.ActiveReports.Label Label15;
		private DataDynamics.ActiveReports.Label Label16;
		private DataDynamics.ActiveReports.Label Label17;
		private DataDynamics.ActiveReports.Label Label18;
		/// <summary>
		/// These twelve labels form a three-per-row block: OUT, IN and TW counts for the TO, YE, BF
		/// and TM prefixes in that order. They are bound to consecutive detail indexes 92 to 103,
		/// so reordering the rows in the layout means shifting all twelve casts.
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
		public DataDynamics.ActiveReports.Label lblTMOUTCNT;
		public DataDynamics.ActiveReports.Label lblTMINCNT;
		public DataDynamics.ActiveReports.Label lblTMTWCNT;
		private DataDynamics.ActiveReports.Label Label79;
		private DataDynamics.ActiveReports.Label Label80;
		private DataDynamics.ActiveReports.Label Label81;
		private DataDynamics.ActiveReports.Label Label82;
		private DataDynamics.ActiveReports.Label Label83;
		private DataDynamics.ActiveReports.Label Label84;
		private DataDynamics.ActiveReports.Label Label85;
		private DataDynamics.ActiveReports.Label Label86;
		private DataDynamics.ActiveReports.Label Label87;
		private DataDynamics.ActiveReports.Label Label88;
		private DataDynamics.ActiveReports.Label Label89;
		private DataDynamics.ActiveReports.Label Label90;
		/// <summary>
		/// The four TOT text boxes follow the same TO, YE, BF, TM order as the count block above,
		/// at indexes 116 to 119. The three RATE labels after them, at 120 to 122, have no TO
		/// entry, so only YE, BF and TM get a rate slot.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox tbTOTOT;
		public DataDynamics.ActiveReports.TextBox tbYETOT;
		public DataDynamics.ActiveReports.TextBox tbBFTOT;
		public DataDynamics.ActiveReports.TextBox tbTMTOT;
		public DataDynamics.ActiveReports.Label lblYERATE;
		public DataDynamics.ActiveReports.Label lblBFRATE;
		public DataDynamics.ActiveReports.Label lblTMRATE;
		private DataDynamics.ActiveReports.Label Label92;
		private DataDynamics.ActiveReports.Label Label93;
		private DataDynamics.ActiveReports.Label Label94;
		/// <summary>
		/// Line10 sits at index 126, between the caption labels and the L-prefixed row. That row
		/// adds one more count-and-total line with its own rate.
		/// </summary>
		private DataDynamics.ActiveReports.Line Line10;
		private DataDynamics.ActiveReports.Label Label95;
		public DataDynamics.ActiveReports.Label lblLOUTCNT;
		public DataDynamics.ActiveReports.Label lblLINCNT;
		public DataDynamics.ActiveReports.Label lblLTCNT;
		/// <summary>
		/// Declared as a TextBox even though its name begins with lbl, and the cast at index 131
		/// uses TextBox as well. The field type, the cast and the control type in the layout must
		/// all agree, or the cast throws InvalidCastException at load time.
		/// </summary>
		public DataDynamics.ActiveReports.TextBox lblLTOT;
		public DataDynamics.ActiveReports.Label lblLRATE;
		private DataDynamics.ActiveReports.Label Label100;
		private DataDynamics.ActiveReports.Label Label101;
		private DataDynamics.ActiveReports.Label Label102;
		private DataDynamics.ActiveReports.Label Label103;
		/// <summary>
		/// Fetched from Sections["PageFooter"], but none of its controls are bound to fields, so
		/// anything in the footer is fixed by the layout alone.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;
		/// <summary>
		/// Binding in the constructor means a new instance already has every field pointing at a
		/// live control. Callers can set the public fields right after construction, without a
		/// separate setup call.
		/// </summary>
		public rep_FStatReps_MNMonthMain(){
			InitializeReport();
		}
		
		/// <summary>
		/// It must run after the base ActiveReport is constructed and before any public field is
		/// used. The order of steps matters: first the layout is loaded, then the sections are
		/// looked up by name, then controls are read from each section by index. A failed step
		/// stops the whole method with an exception, so later fields remain null.
		/// </summary>
		public void InitializeReport(){
			// The second argument is the manifest resource name of the .rpx layout in this
			// assembly, combined with this.GetType(). The string must match the embedded resource
			// exactly, including its folder segments, or the layout cannot be found. Everything
			// after this line relies on the sections and controls this call creates.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.경영통계.rep_FStatReps_MNMonthMain.rpx");
			// Sections are looked up by name, so the section names in the .rpx must be exactly
			// PageHeader, Detail and PageFooter. The explicit cast then checks that each has the
			// expected section type.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			// Fetched even though no footer control is bound, so the field refers to the loaded
			// footer section like the other two.
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// The header controls are taken by position, not by name. Indexes 0, 1 and 2 map to
			// Label2, Label91 and lblDay, so inserting a control before them in the layout would
			// shift every binding.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Label91 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lblDay = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			// The detail bindings start here and run contiguously from index 0 to 136. Each cast
			// asserts the control type at that position. A Label found where a TextBox is
			// expected, or the reverse, throws InvalidCastException instead of binding silently to
			// the wrong kind of control.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.Label5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.Label8 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.lblCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
			// The first TextBox in the detail section. From here on, the TOT, TOTBON and BONNGY
			// slots of each group are TextBoxes, while the CNT slots are Labels, and the casts
			// follow that pattern.
			this.tbTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[9]));
			this.tbTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[11]));
			this.tbBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[13]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[14]));
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[15]));
			this.Label26 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[16]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[17]));
			this.lblOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[18]));
			this.Label29 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[19]));
			this.lblCHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[20]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[21]));
			this.tbCHOTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
			this.Label32 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[23]));
			this.Label33 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[24]));
			this.lblJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[25]));
			this.tbJAETOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[26]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[27]));
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[28]));
			this.Label37 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[29]));
			this.tbCHOTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[30]));
			this.Label38 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[31]));
			this.tbCHOBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[32]));
			this.Label39 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[33]));
			this.Label40 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[34]));
			this.tbJAETOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[35]));
			this.Label41 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[36]));
			this.tbJAEBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[37]));
			this.Label42 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[38]));
			this.Label43 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[39]));
			this.lblINMIDCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[40]));
			this.Label45 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[41]));
			this.tbINMIDTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[42]));
			this.Label46 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[43]));
			this.Label47 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[44]));
			this.tbINMIDTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[45]));
			this.Label48 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[46]));
			this.tbINMIDBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[47]));
			this.Label49 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[48]));
			this.Label50 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[49]));
			this.lblINTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[50]));
			this.Label52 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[51]));
			this.tbINTWTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[52]));
			this.Label53 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[53]));
			this.Label54 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[54]));
			this.tbINTWTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[55]));
			this.Label55 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[56]));
			this.tbINTWBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[57]));
			this.Label56 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[58]));
			this.tbOUTPERTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[59]));
			this.Label57 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[60]));
			this.Label58 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[61]));
			this.tbOUTPERTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[62]));
			this.Label59 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[63]));
			this.tbOUTPERBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[64]));
			this.Label60 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[65]));
			this.lblNEWPA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[66]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[67]));
			this.lblRATENEWPA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[68]));
			this.Label64 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[69]));
			this.lblNEWINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[70]));
			this.Label66 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[71]));
			// The only Shape cast. Index 72 must hold a shape control in the layout, and indexes
			// 73 to 81 must hold lines.
			this.Shape1 = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[72]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[73]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[74]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[75]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[76]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[77]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[78]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[79]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[80]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[81]));
			this.Label9 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[82]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[83]));
			this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[84]));
			this.Label12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[85]));
			this.Label13 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[86]));
			this.Label14 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[87]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[88]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[89]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[90]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[91]));
			// The twelve grid counts bound in order, worked from the index. For example, index 92
			// is TO-OUT, 93 is TO-IN, 94 is TO-TW and 95 starts the YE row, so each row occupies
			// three indexes.
			this.lblTOOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[92]));
			this.lblTOINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[93]));
			this.lblTOTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[94]));
			this.lblYEOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[95]));
			this.lblYEINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[96]));
			this.lblYETWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[97]));
			this.lblBFOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[98]));
			this.lblBFINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[99]));
			this.lblBFTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[100]));
			this.lblTMOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[101]));
			this.lblTMINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[102]));
			this.lblTMTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[103]));
			this.Label79 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[104]));
			this.Label80 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[105]));
			this.Label81 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[106]));
			this.Label82 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[107]));
			this.Label83 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[108]));
			this.Label84 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[109]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[110]));
			this.Label86 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[111]));
			this.Label87 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[112]));
			this.Label88 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[113]));
			this.Label89 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[114]));
			this.Label90 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[115]));
			// The TOT text boxes pair with the grid rows above: 116 is TO, 117 is YE, 118 is BF
			// and 119 is TM. A new row would need its text box inserted here and every later index
			// moved up by one.
			this.tbTOTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[116]));
			this.tbYETOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[117]));
			this.tbBFTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[118]));
			this.tbTMTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[119]));
			// Three rate labels at 120 to 122 for the YE, BF and TM rows only. The TO row has no
			// matching rate control.
			this.lblYERATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[120]));
			this.lblBFRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[121]));
			this.lblTMRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[122]));
			this.Label92 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[123]));
			this.Label93 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[124]));
			this.Label94 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[125]));
			// Index 126 is a Line, so the cast type changes from Label here. Mislabelling it as
			// Label would fail at load.
			this.Line10 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[126]));
			this.Label95 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[127]));
			this.lblLOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[128]));
			this.lblLINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[129]));
			this.lblLTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[130]));
			// Cast to TextBox to match the declared field type, even though its neighbours at 130
			// and 132 are Labels.
			this.lblLTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[131]));
			this.lblLRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[132]));
			this.Label100 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[133]));
			this.Label101 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[134]));
			this.Label102 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[135]));
			// The last detail binding, at index 136. Controls beyond it in the layout would still
			// be rendered, but no field could reach them.
			this.Label103 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[136]));
		}
	}
}
