/*
 * Builds a printable report whose layout comes from an embedded .rpx resource rather than from
 * code, then binds named fields to the controls that layout created. The constructor runs
 * InitializeReport. That method loads the layout, looks up the PageHeader, Detail and PageFooter
 * sections by name, and takes controls out of each section's Controls collection by position. The
 * fields therefore depend on the .rpx keeping the same sections, control order and control types:
 * a reordering in the designer moves a field onto a different control of the same type, or throws
 * on a type mismatch. Public fields give code outside the class direct access to their controls,
 * while the remaining labels, the lines and the shape stay private.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{	
	/// <summary>
	/// Inherits LoadLayout and the Sections collection from ActiveReport; this class adds only the
	/// layout load and the field bindings, with no event handlers or data logic of its own.
	/// </summary>
	public class rep_FStatReps_MNWeekMain : DataDynamics.ActiveReports.ActiveReport
	{
		/// <summary>
		/// Section and control fields stay null until InitializeReport assigns them; because the
		/// constructor calls it, they are set once a new instance exists, provided every cast
		/// succeeded.
		/// </summary>
		private DataDynamics.ActiveReports.PageHeader PageHeader;
		private DataDynamics.ActiveReports.Label Label2;
		private DataDynamics.ActiveReports.Label Label91;
		/// <summary>
		/// lblDay is the only public control in the page header, bound to PageHeader.Controls[2],
		/// after the two private labels at positions 0 and 1.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblDay;
		/// <summary>
		/// Detail holds every control from Label3 through Label25, positions 0 to 125, so its
		/// Controls collection must contain at least 126 controls in this exact order for
		/// InitializeReport to complete.
		/// </summary>
		private DataDynamics.ActiveReports.Detail Detail;
		private DataDynamics.ActiveReports.Label Label3;
		private DataDynamics.ActiveReports.Label Label4;
		private DataDynamics.ActiveReports.Label Label5;
		private DataDynamics.ActiveReports.Label Label6;
		private DataDynamics.ActiveReports.Label Label7;
		private DataDynamics.ActiveReports.Label Label8;
		/// <summary>
		/// Shape1 and Line1 to Line9 occupy Detail positions 6 to 15, a contiguous block between
		/// Label8 and Label9, so inserting a control before them in the layout shifts every later
		/// binding.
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
		/// Field names do not follow Detail positions: lblCNT sits at position 26 and Label19 at
		/// 27, while numbers such as Label21 and Label28 have no field at all, so the index in
		/// InitializeReport, not the name, decides which control a field reaches.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblCNT;
		private DataDynamics.ActiveReports.Label Label19;
		/// <summary>
		/// tbTOT, tbTOTBON and tbBONNGY are TextBox rather than Label, so the layout must hold
		/// TextBox controls at positions 28, 30 and 32; a Label there makes the explicit cast in
		/// InitializeReport throw InvalidCastException.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox tbTOT;		
		private DataDynamics.ActiveReports.Label Label20;
		public  DataDynamics.ActiveReports.TextBox tbTOTBON;	
		private DataDynamics.ActiveReports.Label Label22;
		public  DataDynamics.ActiveReports.TextBox tbBONNGY;
		private DataDynamics.ActiveReports.Label Label23;
		private DataDynamics.ActiveReports.Label Label24;
		private DataDynamics.ActiveReports.Label Label26;
		private DataDynamics.ActiveReports.Label Label27;
		public  DataDynamics.ActiveReports.Label lblOUTCNT;
		private DataDynamics.ActiveReports.Label Label29;
		public  DataDynamics.ActiveReports.Label lblCHOCNT;
		private DataDynamics.ActiveReports.Label Label31;
		/// <summary>
		/// The CHO, JAE, INMID, INTW and OUTPER groups each repeat the TOT, TOTBON and BONNGY
		/// TextBox pattern, but their positions are not evenly spaced, for example tbCHOTOT at 41,
		/// tbCHOTOTBON at 49 and tbCHOBONNGY at 51 against tbJAETOT at 45, so each binding has to
		/// be checked on its own when the layout changes.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox tbCHOTOT;		
		private DataDynamics.ActiveReports.Label Label32;
		private DataDynamics.ActiveReports.Label Label33;
		public  DataDynamics.ActiveReports.Label lblJAECNT;
		public  DataDynamics.ActiveReports.TextBox tbJAETOT;		
		private DataDynamics.ActiveReports.Label Label35;
		private DataDynamics.ActiveReports.Label Label36;
		private DataDynamics.ActiveReports.Label Label37;
		public  DataDynamics.ActiveReports.TextBox tbCHOTOTBON;	
		private DataDynamics.ActiveReports.Label Label38;
		public  DataDynamics.ActiveReports.TextBox tbCHOBONNGY;
		private DataDynamics.ActiveReports.Label Label39;
		private DataDynamics.ActiveReports.Label Label40;
		public  DataDynamics.ActiveReports.TextBox tbJAETOTBON;
		private DataDynamics.ActiveReports.Label Label41;
		public  DataDynamics.ActiveReports.TextBox tbJAEBONNGY;
		private DataDynamics.ActiveReports.Label Label42;
		private DataDynamics.ActiveReports.Label Label43;
		public  DataDynamics.ActiveReports.Label lblINMIDCNT;
		private DataDynamics.ActiveReports.Label Label45;
		public  DataDynamics.ActiveReports.TextBox tbINMIDTOT;		
		private DataDynamics.ActiveReports.Label Label46;
		private DataDynamics.ActiveReports.Label Label47;
		public  DataDynamics.ActiveReports.TextBox tbINMIDTOTBON;	
		private DataDynamics.ActiveReports.Label Label48;
		public  DataDynamics.ActiveReports.TextBox tbINMIDBONNGY;
		private DataDynamics.ActiveReports.Label Label49;
		private DataDynamics.ActiveReports.Label Label50;
		public  DataDynamics.ActiveReports.Label lblINTWCNT;
		private DataDynamics.ActiveReports.Label Label52;
		public  DataDynamics.ActiveReports.TextBox tbINTWTOT;		
		private DataDynamics.ActiveReports.Label Label53;
		private DataDynamics.ActiveReports.Label Label54;
		public  DataDynamics.ActiveReports.TextBox tbINTWTOTBON;	
		private DataDynamics.ActiveReports.Label Label55;
		public  DataDynamics.ActiveReports.TextBox tbINTWBONNGY;
		private DataDynamics.ActiveReports.Label Label56;
		public  DataDynamics.ActiveReports.TextBox tbOUTPERTOT;		
		private DataDynamics.ActiveReports.Label Label57;
		private DataDynamics.ActiveReports.Label Label58;
		public  DataDynamics.ActiveReports.TextBox tbOUTPERTOTBON;	
		private DataDynamics.ActiveReports.Label Label59;
		public  DataDynamics.ActiveReports.TextBox tbOUTPERBONNGY;
		private DataDynamics.ActiveReports.Label Label60;
		/// <summary>
		/// lblNEWPA, lblRATENEWPA and lblNEWINCNT are bound to alternate positions 85, 87 and 89,
		/// with Label62, Label64 and Label66 between them at 86, 88 and 90.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblNEWPA;
		private DataDynamics.ActiveReports.Label Label62;
		public  DataDynamics.ActiveReports.Label lblRATENEWPA;
		private DataDynamics.ActiveReports.Label Label64;
		public  DataDynamics.ActiveReports.Label lblNEWINCNT;
		private DataDynamics.ActiveReports.Label Label66;
		/// <summary>
		/// These twelve Labels form a grid of four prefixes, TO, YE, BF and TM, by three suffixes,
		/// OUTCNT, INCNT and TWCNT. InitializeReport binds them to the consecutive positions 91 to
		/// 102, prefix by prefix and in OUT, IN, TW order within each prefix. For example,
		/// lblBFINCNT is the second entry of the third prefix: 91 + 3 × 2 + 1 = 98.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblTOOUTCNT;
		public  DataDynamics.ActiveReports.Label lblTOINCNT;
		public  DataDynamics.ActiveReports.Label lblTOTWCNT;
		public  DataDynamics.ActiveReports.Label lblYEOUTCNT;
		public  DataDynamics.ActiveReports.Label lblYEINCNT;
		public  DataDynamics.ActiveReports.Label lblYETWCNT;
		public  DataDynamics.ActiveReports.Label lblBFOUTCNT;
		public  DataDynamics.ActiveReports.Label lblBFINCNT;
		public  DataDynamics.ActiveReports.Label lblBFTWCNT;
		public  DataDynamics.ActiveReports.Label lblTMOUTCNT;
		public  DataDynamics.ActiveReports.Label lblTMINCNT;
		public  DataDynamics.ActiveReports.Label lblTMTWCNT;
		/// <summary>
		/// Label79 to Label90, twelve private labels, take positions 103 to 114, directly after the
		/// grid.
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
		private DataDynamics.ActiveReports.Label Label88;
		private DataDynamics.ActiveReports.Label Label89;
		private DataDynamics.ActiveReports.Label Label90;
		/// <summary>
		/// The four TextBoxes tbTOTOT, tbYETOT, tbBFTOT and tbTMTOT sit at positions 115 to 118 in
		/// the same TO, YE, BF, TM order as the grid rows above.
		/// </summary>
		public  DataDynamics.ActiveReports.TextBox tbTOTOT;		
		public  DataDynamics.ActiveReports.TextBox tbYETOT;		
		public  DataDynamics.ActiveReports.TextBox tbBFTOT;		
		public  DataDynamics.ActiveReports.TextBox tbTMTOT;		
		/// <summary>
		/// The RATE labels cover only YE, BF and TM, at positions 119 to 121; TO has no matching
		/// RATE field.
		/// </summary>
		public  DataDynamics.ActiveReports.Label lblYERATE;
		public  DataDynamics.ActiveReports.Label lblBFRATE;
		public  DataDynamics.ActiveReports.Label lblTMRATE;
		private DataDynamics.ActiveReports.Label Label92;
		private DataDynamics.ActiveReports.Label Label93;
		private DataDynamics.ActiveReports.Label Label94;
		/// <summary>
		/// Label25 is declared and bound last, at Detail position 125, even though its number falls
		/// between Label24 and Label26, which sit at 34 and 35.
		/// </summary>
		private DataDynamics.ActiveReports.Label Label25;
		/// <summary>
		/// PageFooter is looked up and stored, but none of its controls are bound to fields.
		/// </summary>
		private DataDynamics.ActiveReports.PageFooter PageFooter;

		/// <summary>
		/// Construction does the whole setup; an exception from LoadLayout or from any cast in
		/// InitializeReport propagates out of the constructor, so no instance is returned.
		/// </summary>
		public rep_FStatReps_MNWeekMain()
		{
			InitializeReport();
		}

		#region ActiveReports 디자이너에서 생성한 코드

		/// <summary>
		/// The order inside is fixed: the layout must be loaded before Sections has anything to
		/// look up, and each section field must be set before its Controls are read, since the
		/// control bindings go through PageHeader and Detail.
		/// </summary>
		public void InitializeReport()
		{
			// GetType() returns the runtime type, so the resource is located relative to that type
			// rather than a fixed one. The string must equal the embedded resource's manifest name
			// exactly, including its folder path. Renaming or moving the .rpx, or changing the
			// project's default namespace, changes that manifest name.
			this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.경영통계.rep_FStatReps_MNWeekMain.rpx");
			// Sections are looked up by name, so the section names in the .rpx must be PageHeader,
			// Detail and PageFooter; the explicit casts also require each to be of the matching
			// section type.
			this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
			this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
			this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
			// Control positions count from zero within each section separately, so PageHeader and
			// Detail both start at 0, and a change in one section's order leaves the other's
			// bindings intact.
			this.Label2 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
			this.Label91 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
			this.lblDay = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
			// From here every binding is into Detail; positions run without gaps from 0 to 125,
			// one field per position, so adding a control in the designer before an existing one
			// shifts every later field onto its neighbour.
			this.Label3 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
			this.Label4 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
			this.Label5 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
			this.Label6 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
			this.Label7 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
			this.Label8 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
			this.Shape1 = ((DataDynamics.ActiveReports.Shape)(this.Detail.Controls[6]));
			this.Line1 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[7]));
			this.Line2 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[8]));
			this.Line3 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[9]));
			this.Line4 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[10]));
			this.Line5 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[11]));
			this.Line6 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[12]));
			this.Line7 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[13]));
			this.Line8 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[14]));
			this.Line9 = ((DataDynamics.ActiveReports.Line)(this.Detail.Controls[15]));
			this.Label9 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[16]));
			this.Label10 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[17]));
			this.Label11 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[18]));
			this.Label12 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[19]));
			this.Label13 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[20]));
			this.Label14 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[21]));
			this.Label15 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[22]));
			this.Label16 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[23]));
			this.Label17 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[24]));
			this.Label18 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[25]));
			// lblCNT is the first public control in Detail, at position 26; all controls before it
			// are private labels, the shape and the lines.
			this.lblCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[26]));
			this.Label19 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[27]));
			this.tbTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[28]));
			this.Label20 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[29]));
			this.tbTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[30]));
			this.Label22 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[31]));
			this.tbBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[32]));
			this.Label23 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[33]));
			this.Label24 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[34]));
			this.Label26 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[35]));
			this.Label27 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[36]));
			this.lblOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[37]));
			this.Label29 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[38]));
			this.lblCHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[39]));
			this.Label31 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[40]));
			this.tbCHOTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[41]));
			this.Label32 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[42]));
			this.Label33 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[43]));
			this.lblJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[44]));
			this.tbJAETOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[45]));
			this.Label35 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[46]));
			this.Label36 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[47]));
			this.Label37 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[48]));
			this.tbCHOTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[49]));
			this.Label38 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[50]));
			this.tbCHOBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[51]));
			this.Label39 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[52]));
			this.Label40 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[53]));
			this.tbJAETOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[54]));
			this.Label41 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[55]));
			this.tbJAEBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[56]));
			this.Label42 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[57]));
			this.Label43 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[58]));
			this.lblINMIDCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[59]));
			this.Label45 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[60]));
			this.tbINMIDTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[61]));
			this.Label46 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[62]));
			this.Label47 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[63]));
			this.tbINMIDTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[64]));
			this.Label48 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[65]));
			this.tbINMIDBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[66]));
			this.Label49 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[67]));
			this.Label50 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[68]));
			this.lblINTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[69]));
			this.Label52 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[70]));
			this.tbINTWTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[71]));
			this.Label53 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[72]));
			this.Label54 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[73]));
			this.tbINTWTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[74]));
			this.Label55 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[75]));
			this.tbINTWBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[76]));
			this.Label56 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[77]));
			this.tbOUTPERTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[78]));
			this.Label57 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[79]));
			this.Label58 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[80]));
			this.tbOUTPERTOTBON = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[81]));
			this.Label59 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[82]));
			this.tbOUTPERBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[83]));
			this.Label60 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[84]));
			this.lblNEWPA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[85]));
			this.Label62 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[86]));
			this.lblRATENEWPA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[87]));
			this.Label64 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[88]));
			this.lblNEWINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[89]));
			this.Label66 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[90]));
			this.lblTOOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[91]));
			this.lblTOINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[92]));
			this.lblTOTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[93]));
			this.lblYEOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[94]));
			this.lblYEINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[95]));
			this.lblYETWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[96]));
			this.lblBFOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[97]));
			this.lblBFINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[98]));
			this.lblBFTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[99]));
			this.lblTMOUTCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[100]));
			this.lblTMINCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[101]));
			this.lblTMTWCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[102]));
			this.Label79 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[103]));
			this.Label80 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[104]));
			this.Label81 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[105]));
			this.Label82 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[106]));
			this.Label83 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[107]));
			this.Label84 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[108]));
			this.Label85 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[109]));
			this.Label86 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[110]));
			this.Label87 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[111]));
			this.Label88 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[112]));
			this.Label89 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[113]));
			this.Label90 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[114]));
			// These casts are to TextBox while the neighbouring positions 103 to 114 and 119 to
			// 121 are cast to Label, so swapping the control kinds in the layout makes
			// construction throw InvalidCastException.
			this.tbTOTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[115]));
			this.tbYETOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[116]));
			this.tbBFTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[117]));
			this.tbTMTOT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[118]));
			this.lblYERATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[119]));
			this.lblBFRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[120]));
			this.lblTMRATE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[121]));
			this.Label92 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[122]));
			this.Label93 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[123]));
			this.Label94 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[124]));
			// Any controls the layout holds beyond position 125 get no field here and can be
			// reached only through Detail.Controls.
			this.Label25 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[125]));
		}

		#endregion
	}

}
