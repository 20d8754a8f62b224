/*
 * Holds the inputs for R_ICMonthTaxBMain, which casts its argument to this type. It uses P_Ds as
 * the report data and m_Condi for the permission lookup, the month label and the OutIn label.
 */
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class clsICMonthTaxBMain
    {
        /// <summary>
        /// References the caller's DataTable directly; no copy is made.
        /// </summary>
        private System.Data.DataTable useDs;

        public System.Data.DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }

        private YSRStatSearchCondi aCondi;

        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        /// <summary>
        /// The empty default is overwritten by the constructor's _SubCap argument, null included.
        /// </summary>
        private string aSubCap = string.Empty;

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsICMonthTaxBMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
