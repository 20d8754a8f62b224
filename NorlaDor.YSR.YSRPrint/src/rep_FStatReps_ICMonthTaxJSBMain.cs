/*
 * Defines an ActiveReports report whose layout, sections and controls come from an embedded .rpx
 * resource rather than from code. The constructor calls InitializeReport, which loads that layout
 * first, then looks up the five sections by name and binds each control field by its position in
 * its section's Controls collection. The public fields let code outside the class reach the bound
 * sections and controls once the constructor has returned. The field types and indices must stay
 * in step with the .rpx file, because the bindings depend only on control order and not on control
 * names.
 */
namespace NorlaDor.YSR.YSRPrint
{
	/// <summary>
	/// rep_FStatReps_ICMonthTaxJSBMain에 대한 요약 설명입니다.
	/// </summary>
	public class rep_FStatReps_ICMonthTaxJSBMain : DataDynamics.ActiveReports.ActiveReport
	{
        /// <summary>
        /// Binding happens here, so every instance has its fields set before any caller touches
        /// them; without the call every control field would stay null.
        /// </summary>
        public rep_FStatReps_ICMonthTaxJSBMain()
		{
			//
			// 디자이너 지원에 필요합니다.
			//
			InitializeReport();
		}

        #region ActiveReport Designer generated code
        /// <summary>
        /// The report header holds one private label and two public ones, at indices 0 to 2 of its
        /// Controls collection.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        private DataDynamics.ActiveReports.Label Label2_;
        /// <summary>
        /// Public, like lblSearchCondi, so code outside the class can reach this label after
        /// construction.
        /// </summary>
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        /// <summary>
        /// The page header has 56 controls in all: the labels below plus the Line fields,
        /// interleaved in layout order rather than in the order the fields are declared here.
        /// </summary>
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        public DataDynamics.ActiveReports.Label day_;
        public DataDynamics.ActiveReports.Label bohumcnt_;
        public DataDynamics.ActiveReports.Label bohocnt_;
        public DataDynamics.ActiveReports.Label jabocnt_;
        public DataDynamics.ActiveReports.Label sanjaecnt_;
        /// <summary>
        /// Unlike the other named page-header labels, this one is private, so only code inside this
        /// class can reach it.
        /// </summary>
        private DataDynamics.ActiveReports.Label jaehecnt_;
        public DataDynamics.ActiveReports.Label ilbancnt_;
        public DataDynamics.ActiveReports.Label bohumchunggu_;
        public DataDynamics.ActiveReports.Label bohumbongy_;
        public DataDynamics.ActiveReports.Label bohumtotjinryobi_;
        public DataDynamics.ActiveReports.Label bohobonngy_;
        public DataDynamics.ActiveReports.Label bohobongy_;
        public DataDynamics.ActiveReports.Label bohochunggu_;
        public DataDynamics.ActiveReports.Label bohototjinryobi_;
        public DataDynamics.ActiveReports.Label jabototjinryobi_;
        public DataDynamics.ActiveReports.Label sanjaetotjinryobi_;
        public DataDynamics.ActiveReports.Label jaehetotjinryobi_;
        public DataDynamics.ActiveReports.Label ilbanrecv_;
        public DataDynamics.ActiveReports.Label chunggu_;
        public DataDynamics.ActiveReports.Label bongy_;
        public DataDynamics.ActiveReports.Label bonngy_;
        public DataDynamics.ActiveReports.Label totjinryobi_;
        /// <summary>
        /// These numbered labels are private and have no counterpart among the public fields, so
        /// code outside the class cannot reach them.
        /// </summary>
        private DataDynamics.ActiveReports.Label Label10;
        private DataDynamics.ActiveReports.Label Label30;
        private DataDynamics.ActiveReports.Label Label31;
        private DataDynamics.ActiveReports.Label Label32;
        private DataDynamics.ActiveReports.Label Label33;
        private DataDynamics.ActiveReports.Label Label34;
        private DataDynamics.ActiveReports.Label Label35;
        /// <summary>
        /// The Line fields are bound by index like the labels; their numbers in the names do not
        /// match their positions, for example Line2 is at index 29 and Line1 at index 53.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line2;
        private DataDynamics.ActiveReports.Line Line4;
        private DataDynamics.ActiveReports.Line Line5;
        private DataDynamics.ActiveReports.Line Line6;
        private DataDynamics.ActiveReports.Line Line7;
        private DataDynamics.ActiveReports.Line Line8;
        private DataDynamics.ActiveReports.Line Line9;
        private DataDynamics.ActiveReports.Line Line10;
        private DataDynamics.ActiveReports.Line Line11;
        private DataDynamics.ActiveReports.Line Line12;
        private DataDynamics.ActiveReports.Line Line13;
        private DataDynamics.ActiveReports.Line Line14;
        private DataDynamics.ActiveReports.Line Line15;
        private DataDynamics.ActiveReports.Line Line17;
        private DataDynamics.ActiveReports.Line Line18;
        private DataDynamics.ActiveReports.Line Line19;
        private DataDynamics.ActiveReports.Line Line20;
        /// <summary>
        /// This field is named just Line and is bound to page-header index 46, the last line of the
        /// first run of lines.
        /// </summary>
        private DataDynamics.ActiveReports.Line Line;
        private DataDynamics.ActiveReports.Label Label36;
        private DataDynamics.ActiveReports.Line Line21;
        /// <summary>
        /// Declared after the lines, but what decides its binding is index 49 in InitializeReport,
        /// not where the field sits in this list.
        /// </summary>
        public DataDynamics.ActiveReports.Label bohumbonngy_;
        private DataDynamics.ActiveReports.Line Line22;
        private DataDynamics.ActiveReports.Line Line16;
        private DataDynamics.ActiveReports.Line Line3;
        private DataDynamics.ActiveReports.Line Line1;
        private DataDynamics.ActiveReports.Line Line23;
        private DataDynamics.ActiveReports.Line Line24;
        /// <summary>
        /// In ActiveReports the detail section prints once per data record; its 23 controls are
        /// bound at indices 0 to 22.
        /// </summary>
        public DataDynamics.ActiveReports.Detail Detail;
        /// <summary>
        /// In the detail section the count columns are Labels while the amount columns are
        /// TextBoxes, and each cast in InitializeReport fixes that type. Changing a control's type
        /// in the designer therefore also requires changing the matching field and cast.
        /// </summary>
        public DataDynamics.ActiveReports.Label BOHUMCNT;
        public DataDynamics.ActiveReports.TextBox BOHUMBONGY;
        public DataDynamics.ActiveReports.TextBox BOHUMCHUNGGU;
        public DataDynamics.ActiveReports.Label Day;
        public DataDynamics.ActiveReports.Label BOHOCNT;
        public DataDynamics.ActiveReports.Label JABOCNT;
        public DataDynamics.ActiveReports.Label SANJAECNT;
        public DataDynamics.ActiveReports.Label ILBANCNT;
        public DataDynamics.ActiveReports.TextBox BOHUMTOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox BOHOCHUNGGU;
        public DataDynamics.ActiveReports.TextBox BOHOBONGY;
        public DataDynamics.ActiveReports.TextBox BOHOTOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox JABOTOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox SANJAETOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox ILBANRECV;
        public DataDynamics.ActiveReports.TextBox CHUNGGU;
        public DataDynamics.ActiveReports.TextBox BONGY;
        public DataDynamics.ActiveReports.TextBox TOTJINRYOBI;
        public DataDynamics.ActiveReports.Label JAEHECNT;
        public DataDynamics.ActiveReports.TextBox JAEHETOTJINRYOBI;
        public DataDynamics.ActiveReports.TextBox BOHUMBONNGY;
        public DataDynamics.ActiveReports.TextBox BOHOBONNGY;
        public DataDynamics.ActiveReports.TextBox BONNGY;
        /// <summary>
        /// The section field is private, but the four controls inside it are public.
        /// </summary>
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        /// <summary>
        /// The page footer alternates TextBox and Label controls: SUMCHA and sumcha_ form one pair,
        /// and CHA and cha_ form the other.
        /// </summary>
        public DataDynamics.ActiveReports.TextBox SUMCHA;
        public DataDynamics.ActiveReports.Label sumcha_;
        public DataDynamics.ActiveReports.TextBox CHA;
        public DataDynamics.ActiveReports.Label cha_;
        /// <summary>
        /// Public, but InitializeReport binds no controls from this section, so only the section
        /// itself is reachable through this field.
        /// </summary>
        public DataDynamics.ActiveReports.ReportFooter ReportFooter;

        /// <summary>
        /// Public, and each step depends on the one before. The layout must be loaded before
        /// Sections is read, and a section field must be set before its Controls are indexed. For
        /// that reason the five section lookups come before all the control bindings.
        /// </summary>
        public void InitializeReport()
        {
            // GetType() identifies the assembly that holds the embedded layout. The resource name
            // must match that assembly's manifest name exactly, and it does not follow the class's
            // own namespace.
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.수입통계.rep_FStatReps_ICMonthTaxJSBMain.rpx");
            // Sections are looked up by name, so these five strings must equal the section names
            // stored in the .rpx file.
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            // Controls are taken by position, not by name. If a new control is inserted ahead of
            // one of these in a section, every later index in that section shifts by one. The
            // casts then either throw an InvalidCastException or quietly bind a field to a
            // different control of the same type.
            this.Label2_ = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[0]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            // The page header bindings run from index 0 to 55. Suppose a Label were inserted at
            // position 0: this field would get the new label, and Controls[29] would then be a
            // Label, so the cast to Line for Line2 would throw.
            this.jaehetotjinryobi_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[0]));
            this.bonngy_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.bohobonngy_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.jaehecnt_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.day_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.bohumcnt_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[5]));
            this.bohumbongy_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.bohumchunggu_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.Label10 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.bohocnt_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[9]));
            this.jabocnt_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[10]));
            this.sanjaecnt_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[11]));
            this.ilbancnt_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[12]));
            this.bohumtotjinryobi_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[13]));
            this.bohochunggu_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[14]));
            this.bohobongy_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[15]));
            this.bohototjinryobi_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[16]));
            this.ilbanrecv_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[17]));
            this.sanjaetotjinryobi_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[18]));
            this.jabototjinryobi_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[19]));
            this.chunggu_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[20]));
            this.bongy_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[21]));
            this.totjinryobi_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[22]));
            // Indices 23 to 28 are six consecutive unnamed labels, and the run of lines begins
            // right after them at 29.
            this.Label30 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[23]));
            this.Label31 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[24]));
            this.Label32 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[25]));
            this.Label33 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[26]));
            this.Label34 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[27]));
            this.Label35 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[28]));
            // Indices 29 to 46 are all Line controls, so reordering captions in the designer does
            // not disturb this block unless a caption is moved into it.
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[29]));
            this.Line4 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[30]));
            this.Line5 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[31]));
            this.Line6 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[32]));
            this.Line7 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[33]));
            this.Line8 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[34]));
            this.Line9 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[35]));
            this.Line10 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[36]));
            this.Line11 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[37]));
            this.Line12 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[38]));
            this.Line13 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[39]));
            this.Line14 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[40]));
            this.Line15 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[41]));
            this.Line17 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[42]));
            this.Line18 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[43]));
            this.Line19 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[44]));
            this.Line20 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[45]));
            this.Line = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[46]));
            // A Label sits at 47 in the middle of the lines, followed by a line at 48, a label at
            // 49, and lines again from 50 to 55.
            this.Label36 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[47]));
            this.Line21 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[48]));
            this.bohumbonngy_ = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[49]));
            this.Line22 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[50]));
            this.Line16 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[51]));
            this.Line3 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[52]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[53]));
            this.Line23 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[54]));
            this.Line24 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[55]));
            // The detail bindings start over at index 0 because each section has its own Controls
            // collection.
            this.BOHUMCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.BOHUMBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[1]));
            this.BOHUMCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[2]));
            this.Day = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.BOHOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[4]));
            this.JABOCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.SANJAECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.ILBANCNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[7]));
            this.BOHUMTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[8]));
            this.BOHOCHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[9]));
            this.BOHOBONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[10]));
            this.BOHOTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[11]));
            this.JABOTOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[12]));
            this.SANJAETOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[13]));
            this.ILBANRECV = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[14]));
            this.CHUNGGU = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[15]));
            this.BONGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[16]));
            this.TOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[17]));
            // The pair at indices 18 and 19 comes after the overall totals at 15 to 17, so the
            // detail layout order does not follow the grouping suggested by the field names.
            this.JAEHECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[18]));
            this.JAEHETOTJINRYOBI = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[19]));
            this.BOHUMBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[20]));
            this.BOHOBONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[21]));
            this.BONNGY = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[22]));
            // The page footer has four controls, at indices 0 to 3, taken in the TextBox, Label,
            // TextBox, Label order shown.
            this.SUMCHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[0]));
            this.sumcha_ = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[1]));
            this.CHA = ((DataDynamics.ActiveReports.TextBox)(this.PageFooter.Controls[2]));
            // This is the last binding; nothing is read from the report footer, so controls added
            // there need a new field and cast before code outside the class can reach them.
            this.cha_ = ((DataDynamics.ActiveReports.Label)(this.PageFooter.Controls[3]));
        }

        #endregion
    }
}
