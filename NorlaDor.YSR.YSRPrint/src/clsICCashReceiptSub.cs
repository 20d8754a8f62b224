/*
 * Holds the DataTable, search condition and caption that R_ICCashReceiptSub reads while building
 * its report, which casts its object argument to this type. The constructor stores the three
 * values without checks, and the properties read or replace them.
 */
using System.Data;
using NorlaDor.YSR.YSRComClass;
using System.Drawing.Printing;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
   public class clsICCashReceiptSub
    {
       System.Data.DataTable useDs;
       YSRStatSearchCondi aCondi;
       public System.Data.DataTable P_Ds
       {
           set { useDs = value; }
           get { return useDs; }
       }

       public YSRStatSearchCondi m_Condi
       {
           set { aCondi = value; }
           get { return aCondi; }
       }

       public string m_SubCap
       {
           set { aSubCap = value; }
           get { return aSubCap; }
       }

       private string aSubCap = string.Empty;

       public clsICCashReceiptSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
       {
           useDs = _ds;
           aCondi = _Condi;
           aSubCap = _SubCap;

       }
    }
}
