/*
 * Carries the inputs a report needs in one object: a DataTable in P_Ds, a search condition in
 * m_Condi and a sub caption in m_SubCap. The constructor sets all three, and each can be replaced
 * later through its property.
 */
using System.Data;

using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using DataDynamics.ActiveReports; 

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class clsJRSinjangMain
    {
        System.Data.DataTable useDs = null;
        YSRStatSearchCondi aCondi = null;
        string aSubCap = string.Empty;

        public System.Data.DataTable P_Ds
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
        /// <summary>
        /// Stores the three arguments as given, keeping the DataTable reference rather than a copy,
        /// with no checks on any of them.
        /// </summary>
        public clsJRSinjangMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
