/*
 * Holds one report's inputs: a data table, a statistics search condition and a subtitle string.
 * The constructor sets all three, and the read-write properties expose them.
 */
using System.Windows.Forms;
using System.Data;
using DataDynamics.ActiveReports ;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class clsCGMonthSub
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        private string aSubCap = string.Empty;

        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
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

        public clsCGMonthSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
