/*
 * Groups a DataTable, a YSRStatSearchCondi search condition and the string m_SubCap into one
 * object. All three are filled by the constructor and can be reassigned through the properties.
 */
using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    public class clsCGMonthMain
    {
        private DataTable useDs;
        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }

        private YSRComClass.YSRStatSearchCondi aCondi;
        public YSRComClass.YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        private string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        /// <summary>
        /// Copies the three arguments into the fields unchanged, with no checks, so null arguments
        /// stay null.
        /// </summary>
        public clsCGMonthMain(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
