/*
 * Builds the monthly summary report document from a clsCGMonthSub. The constructor runs SetData
 * once and stores the finished ActiveReport and the position string in the inherited use_ar and
 * usePosition. SetData binds the DataTable and hides the detail and page header controls of
 * columns the GetColumnAuth table denies with AUTH "0". It then binds seven field controls, the
 * SUM totals, CNTUCODE, UCODE and UNAME, and prints the searched month.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_CGMonthSub : YSRGenReport
    {   
        public R_CGMonthSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        /// <summary>
        /// A wrongly typed argument throws at the cast, and a null one fails at the first P_Ds
        /// read.
        /// </summary>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGMonthSub RepDocument = new rep_FStatReps_CGMonthSub();
            clsCGMonthSub objList = (clsCGMonthSub)ads;
            RepDocument.DataSource = objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            // A table with no columns skips the rights pass, leaving every control visible.
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // Hiding needs a rights row whose COL equals the column name exactly, with
                        // matching case, and whose AUTH text is "0"; a DBNull AUTH reads as empty.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                            {
                                if (RepDocument.Detail.Controls[x].Name == dc.ColumnName)
                                {
                                    RepDocument.Detail.Controls[x].Visible = false;
                                }
                            }
                            for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (RepDocument.PageHeader.Controls[x].Name == dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // Exits the rights scan at the first match, so duplicate rows for one
                            // column change nothing.
                            break;
                        }
                    }
                }
            }
            RepDocument.SUMBONIN.DataField = "SUMBONIN";
            RepDocument.SUMCHUNGGU.DataField = "SUMCHUNGGU";
            RepDocument.SUMJANGAE.DataField = "SUMJANGAE";
            RepDocument.SUMJINRYOBI.DataField = "SUMJINRYOBI";
            RepDocument.CNTUCODE.DataField = "CNTUCODE";
            RepDocument.UCODE.DataField = "UCODE";
            RepDocument.UNAME.DataField = "UNAME";

            // Only the year and month of StartDate are shown, in yyyy-MM form.
            RepDocument.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM");
            return RepDocument;
        }
    }
}
