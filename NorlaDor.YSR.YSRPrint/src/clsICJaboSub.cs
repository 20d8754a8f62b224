/*
 * Passes a data table, a search condition and a caption to R_ICJaboSub. That class reads all
 * three: P_Ds as data, m_Condi for permissions and labels, and m_SubCap for the lblSubCap caption.
 */
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class clsICJaboSub
    {
        /// <summary>
        /// Stores the caller's DataTable instance itself, not a copy.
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
        /// The constructor always replaces the empty default with _SubCap. A null argument makes
        /// R_ICJaboSub print only the caption prefix.
        /// </summary>
        private string aSubCap = string.Empty;

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsICJaboSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi,string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
