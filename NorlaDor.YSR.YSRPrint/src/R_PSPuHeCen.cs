/*
 * Builds the inpatient room usage report from a single summary row. SetData casts the argument to
 * clsPSPuHeCen, copies seven counts from the first row of P_Ds into labels, and writes the year of
 * StartDate as the caption. No data source is bound and no column hiding is applied, so the report
 * shows only these label values.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Data;
using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 실적보고서 입원실 가동율 보고서
    /// </summary>
    public class R_PSPuHeCen : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsPSPuHeCen, or the cast in SetData throws InvalidCastException.
        /// usePosition is stored after the report is built.
        /// </summary>
        public R_PSPuHeCen(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSPuHeCen ar = new rep_FStatReps_PSPuHeCen();
            clsPSPuHeCen ds = (clsPSPuHeCen)ads;
            // P_Ds must contain at least one row, or Rows[0] throws IndexOutOfRangeException. Rows
            // after the first are ignored.
            DataRow dr = ds.P_Ds.Rows[0];
            // Each label shows its column value as text. A DBNull value becomes an empty string.
            ar.lblFuNowIwCnt.Text = dr["FuNowIwCnt"].ToString();
            ar.lblLastIwCnt.Text = dr["LastIwCnt"].ToString();
            ar.lblNowIwCnt.Text = dr["NowIwCnt"].ToString();
            ar.lblNowIwYearCnt.Text = dr["NowIwYearCnt"].ToString();
            ar.lblNowOutCnt.Text = dr["NowOutCnt"].ToString();
            ar.lblNowOutYearCnt.Text = dr["NowOutYearCnt"].ToString();
            ar.lblNowTwCnt.Text = dr["NowTwCnt"].ToString();
            // Only the year is printed. StartDate must parse with Convert.ToDateTime.
            ar.lblSearchDate.Text = "조회년도 : " + System.Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy");
                
            return ar;
        }

    }
    /// <summary>
    /// Holds the table, search condition and caption for R_PSPuHeCen. The constructor stores them
    /// as given.
    /// </summary>
    public class clsPSPuHeCen
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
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
        string aSubCap=string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsPSPuHeCen(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }

    }
}
