/*
 * Builds the rep_FStatReps_MNYearMain report by binding a clsMNYearMain table to it and pointing
 * each control set here at one column. Unlike the other reports in this group, it applies no
 * column authority and sets no header labels. It reads only the table from the holder, not the
 * condition or the caption.
 */
using System.Data;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_MNYearMain : YSRGenReport
    {
        /// <summary>
        /// The report is built at construction, so the holder's table must be set before this call.
        /// </summary>
        public R_MNYearMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_MNYearMain rep = new rep_FStatReps_MNYearMain();

            clsMNYearMain ds = (clsMNYearMain)ads;

            // Each DataField is the control name without its lbl or tb prefix, e.g. lblCHOCNT
            // shows CHOCNT and tbTOTBON shows TOTBON. lblDay, which takes DAY, is the only name
            // whose case differs.
            rep.DataSource = ds.P_Ds;

            rep.lblCHOCNT.DataField     = "CHOCNT";
            rep.lblCNT.DataField        = "CNT";
            rep.lblINMIDCNT.DataField   = "INMIDCNT";
            rep.lblINTWCNT.DataField    = "INTWCNT";
            rep.lblJAECNT.DataField     = "JAECNT";

            rep.lblNEWINCNT.DataField   = "NEWINCNT";
            rep.lblNEWPA.DataField      = "NEWPA";
            rep.lblOUTCNT.DataField     = "OUTCNT";
            rep.lblRATENEWPA.DataField  = "RATENEWPA";
            rep.tbBONNGY.DataField      = "BONNGY";

            rep.tbCHOBONNGY.DataField       = "CHOBONNGY";
            rep.tbCHOTOT.DataField          = "CHOTOT";
            rep.tbCHOTOTBON.DataField       = "CHOTOTBON";
            rep.tbINMIDBONNGY.DataField     = "INMIDBONNGY";
            rep.tbINMIDTOT.DataField        = "INMIDTOT";
            rep.tbINMIDTOTBON.DataField     = "INMIDTOTBON";
            rep.tbINTWBONNGY.DataField      = "INTWBONNGY";
            rep.tbINTWTOT.DataField         = "INTWTOT";
            rep.tbINTWTOTBON.DataField      = "INTWTOTBON";
            rep.tbJAEBONNGY.DataField       = "JAEBONNGY";
            rep.tbJAETOT.DataField          = "JAETOT";
            rep.tbJAETOTBON.DataField       = "JAETOTBON";
            rep.tbOUTPERBONNGY.DataField    = "OUTPERBONNGY";
            rep.tbOUTPERTOT.DataField       = "OUTPERTOT";
            rep.tbOUTPERTOTBON.DataField    = "OUTPERTOTBON";
            rep.tbTOT.DataField             = "TOT";
            rep.tbTOTBON.DataField          = "TOTBON";

            // The TO, YE and BF groups each bind OUTCNT, INCNT, TWCNT and TOT columns under their
            // prefix. Only the YE and BF groups add a RATE column.
            rep.lblTOOUTCNT.DataField   = "TOOUTCNT";
            rep.lblTOINCNT.DataField    = "TOINCNT";
            rep.lblTOTWCNT.DataField    = "TOTWCNT";
            rep.tbTOTOT.DataField       = "TOTOT";

            rep.lblYEOUTCNT.DataField   = "YEOUTCNT";
            rep.lblYEINCNT.DataField    = "YEINCNT";
            rep.lblYETWCNT.DataField    = "YETWCNT";
            rep.tbYETOT.DataField       = "YETOT";
            rep.lblYERATE.DataField     = "YERATE";

            rep.lblBFOUTCNT.DataField   = "BFOUTCNT";
            rep.lblBFINCNT.DataField    = "BFINCNT";
            rep.lblBFTWCNT.DataField    = "BFTWCNT";
            rep.tbBFTOT.DataField       = "BFTOT";
            rep.lblBFRATE.DataField     = "BFRATE";

            rep.lblDay.DataField        = "DAY";

            return rep;
        }
    }

    /// <summary>
    /// Holder for R_MNYearMain. The constructor sets all three fields, but only P_Ds is read when
    /// the report is built.
    /// </summary>
    public class clsMNYearMain
    {
        #region ▶ Fileds
        private DataTable aDt;
        private YSRStatSearchCondi aCondi;
        private string aSubCap = string.Empty;
        #endregion

        #region ▶ Properties
        public DataTable P_Ds
        {
            get { return aDt; }
            set { aDt = value; }
        }

        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }
        #endregion

        public clsMNYearMain(DataTable _ds,YSRStatSearchCondi _Condi, string _SubCap)
        {
            aDt = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
