/*
 * Builds the weekly report document from a clsCGEachWeekMain. The constructor runs SetData once
 * and keeps the finished ActiveReport and the position string in use_ar and usePosition, which
 * come from the YSRGenReport base. SetData binds the DataTable and hides the controls of columns
 * that the YSRQueryCom.GetColumnAuth table marks with AUTH "0". It then binds each field control
 * to its column and writes the searched date range into lblSearchDate.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_CGEachWeekMain : YSRGenReport
    {   
        public R_CGEachWeekMain(object _ds,string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        /// <summary>
        /// The cast throws InvalidCastException for any other type; a null argument passes the cast
        /// and fails at the first P_Ds access.
        /// </summary>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGEachWeekMain RepDocument = new rep_FStatReps_CGEachWeekMain();
            clsCGEachWeekMain objList = (clsCGEachWeekMain)ads;
            RepDocument.DataSource=objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi); 
            if(objList.P_Ds.Columns.Count>0)
            {
                for(int i = 0; i<objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for(int j =0; j<dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // Names compare case-sensitively, and a DBNull AUTH turns into an empty
                        // string, so only an explicit "0" hides a column. Example: COL "BONIN"
                        // with AUTH "0" hides detail control BONIN and header control bonin.
                        if(dr["AUTH"].ToString() =="0" && dr["COL"].ToString() == dc.ColumnName )
                        {
                            for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                            {
                                if (RepDocument.Detail.Controls[x].Name == dc.ColumnName)
                                {
                                    RepDocument.Detail.Controls[x].Visible = false;
                                }
                            }
                            // The header band is scanned with its own index over its own controls.
                            for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                            {
                                if (RepDocument.PageHeader.Controls[x].Name == dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // The first matching rights row settles the column; later rows for the
                            // same column are not read.
                            break;
                        }
                    }
                }
            }
            RepDocument.GUNSU.DataField = "GUNSU";
            // MONTH is filled from the WEEK column.
            RepDocument.MONTH.DataField = "WEEK";
            RepDocument.BONIN.DataField = "BONIN";
            RepDocument.CHUNGGU.DataField = "CHUNGGU";
            RepDocument.JINRYOBI.DataField = "JINRYOBI";
            RepDocument.GRADECGAEK.DataField = "GRADECGAEK";
            RepDocument.lblSearchDate.Text ="[조 회 기 간] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM-dd") + "~" + System.Convert.ToDateTime(objList.m_Condi.EndDate).ToString("yyyy-MM-dd");
            return RepDocument;
        }
    }
}
