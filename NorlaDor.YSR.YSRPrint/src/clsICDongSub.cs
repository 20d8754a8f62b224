/*
 * Carries a DataTable, a search condition and a caption into R_ICDongSub, which casts the object
 * argument back and builds a configured rep_FStatReps_ICDongSub. SetData binds the table, hides
 * the columns the authority table denies, binds five Detail controls, and writes the period label.
 * When a caption is present, SetData treats it as a post number. It passes the caption to
 * GetDongName, which runs one database lookup, and shows the returned POST_DONG value in
 * lblSubCap.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

using System.Drawing.Printing;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Holder whose constructor stores the three arguments unchecked; the properties read and
    /// replace the same fields.
    /// </summary>
    public  class clsICDongSub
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

        public clsICDongSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
       {
           useDs = _ds;
           aCondi = _Condi;
           aSubCap = _SubCap;
       }
    }
    public  class R_ICDongSub : YSRGenReport
    {
        public R_ICDongSub(object _ds, string _position)
       {
           // SetData runs before usePosition is assigned.
           use_ar = SetData(_ds);
           usePosition = _position;
       }

       /// <summary>
       /// P_Ds and m_Condi are dereferenced without checks, so both must be non-null; each call
       /// builds a new report instance.
       /// </summary>
       ActiveReport SetData(object ads)
       {
           rep_FStatReps_ICDongSub rpt = new rep_FStatReps_ICDongSub();
           clsICDongSub OutData = (clsICDongSub)ads;

           rpt.DataSource = OutData.P_Ds;

           #region"항목별 컬럼 출력여부"
           System.Data.DataTable authDT = new System.Data.DataTable();

           authDT = YSRQueryCom.GetColumnAuth(OutData.m_Condi);

           if (OutData.P_Ds.Columns.Count > 0)
           {
               for (int i = 0; i < OutData.P_Ds.Columns.Count; i++)
               {
                   DataColumn DtCol = OutData.P_Ds.Columns[i] as DataColumn;

                   for (int j = 0; j < authDT.Rows.Count; j++)
                   {
                       DataRow dr = authDT.Rows[j] as DataRow;

                       // Exact, case-sensitive match on the column name; only the first denying
                       // row for each column acts before the break.
                       if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == DtCol.ColumnName)
                       {
                           for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                           {
                               if (rpt.Detail.Controls[aContCnt].Name == DtCol.ColumnName)
                               {
                                   rpt.Detail.Controls[aContCnt].Visible = false;
                               }

                               // The header control examined sits at the same position as the
                               // current Detail control and is indexed with the Detail counter; it
                               // is hidden when its name equals the lower-cased column name.
                               if (rpt.PageHeader.Controls[aContCnt].Name == DtCol.ColumnName.ToLower())
                               {
                                   rpt.PageHeader.Controls[aContCnt].Visible = false;
                               }
                           }

                           break;
                       }
                   }
               }

           }

           #endregion


           // Each control is bound to the P_Ds column with the same name.
           rpt.CNO.DataField = "CNO";
           rpt.PATIENT.DataField = "PATIENT";
           rpt.JSDATE.DataField = "JSDATE";
           rpt.UDEPTHAN.DataField = "UDEPTHAN";
           rpt.ADDRESS.DataField = "ADDRESS";


           rpt.lblSearchDate.Text = "[조 회 일] " + OutData.m_Condi.StartDate + "~" + OutData.m_Condi.EndDate;

           // An empty caption skips the database query and leaves lblSubCap with the text set in
           // the report design.
           if (OutData.m_SubCap != string.Empty)
           {
               rpt.lblSubCap.Text = "동 이 름 : " + GetDongName(OutData.m_SubCap);
           }

           return rpt;

       }

       /// <summary>
       /// Runs one single-value query on POSTNUM for the row whose POST_NUM equals the argument
       /// quoted through UBString.QuotedStr, and returns POST_DONG as YSRExecuteScalar hands it
       /// back; each call issues its own query.
       /// </summary>
       private string GetDongName(string aPostNum)    
       {
           return YSRConnect.YSRExecuteScalar("SELECT POST_DONG FROM POSTNUM " +
                                              "WHERE POST_NUM = " + UBString.QuotedStr(aPostNum));      
       }
	
    }
}
