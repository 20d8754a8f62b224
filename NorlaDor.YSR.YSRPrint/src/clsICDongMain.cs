/*
 * Carries a DataTable, a search condition and a caption into R_ICDongMain, which casts the object
 * argument back and builds a configured rep_FStatReps_ICDongMain. SetData binds the table, hides
 * the columns the authority table denies, and binds thirteen Detail controls to columns of the
 * same names. It then writes the period label from the condition's start and end dates. Unlike the
 * other builders in these files, it sets no outpatient/inpatient label.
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
    /// replace the private fields.
    /// </summary>
    public  class clsICDongMain
    {
        private System.Data.DataTable useDs;

        private YSRStatSearchCondi aCondi;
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
        public clsICDongMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }

    public  class R_ICDongMain : YSRGenReport
    {
       public R_ICDongMain(object _ds, string _position)
       {
           // use_ar is filled by SetData before usePosition is assigned.
           use_ar = SetData(_ds);
           usePosition = _position;
       }

       /// <summary>
       /// P_Ds and m_Condi are dereferenced without checks, so both must be non-null; a new report
       /// instance is created per call.
       /// </summary>
       ActiveReport SetData(object ads)
       {
           rep_FStatReps_ICDongMain rpt = new rep_FStatReps_ICDongMain();
           clsICDongMain OutData = (clsICDongMain)ads;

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

                       // Exact, case-sensitive match on the column name; the break keeps only the
                       // first denying row for each column.
                       if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == DtCol.ColumnName)
                       {
                           for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                           {
                               if (rpt.Detail.Controls[aContCnt].Name == DtCol.ColumnName)
                               {
                                   rpt.Detail.Controls[aContCnt].Visible = false;
                               }

                               // The header control checked is the one at the same position as the
                               // current Detail control, using the Detail counter and the Detail
                               // count as its bound; it is compared with the lower-cased column
                               // name.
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
           rpt.POST_NUM.DataField = "POST_NUM";
           rpt.POST_DONG.DataField = "POST_DONG";
           rpt.CHO.DataField = "CHO";
           rpt.JAE.DataField = "JAE";
           rpt.AREA.DataField = "AREA";
           rpt.PUBLIC.DataField = "PUBLIC";
           rpt.BOHO1.DataField = "BOHO1";
           rpt.BOHO2.DataField = "BOHO2";
           
           rpt.JABO.DataField = "JABO";
           rpt.SANJAE.DataField = "SANJAE";
           rpt.JAEHAE.DataField = "JAEHAE";
           rpt.ILBAN.DataField = "ILBAN";
           rpt.DONGSUM.DataField = "DONGSUM";


           // The dates are joined as they are stored, with no formatting.
           rpt.lblSearchDate.Text = "[조 회 일] " + OutData.m_Condi.StartDate + "~" + OutData.m_Condi.EndDate;

           return rpt;

       }
    }
}
