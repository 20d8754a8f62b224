/*
 * Builds the report document from a clsCGJBSub. The constructor calls SetData once and stores its
 * ActiveReport and the position string in the inherited use_ar and usePosition. SetData binds the
 * DataTable and hides the detail and page header controls of columns denied in the GetColumnAuth
 * table. It then binds ten field controls to same-named columns and prints the searched month in
 * lblSearchDate.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_CGJBSub : YSRGenReport
    {   
        public R_CGJBSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        /// <summary>
        /// A wrongly typed argument fails at the cast and a null one at the first P_Ds read, before
        /// any control is touched.
        /// </summary>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGJBSub RepDocument = new rep_FStatReps_CGJBSub();
            clsCGJBSub objList = (clsCGJBSub)ads;
            RepDocument.DataSource = objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            // When the table has no columns, the rights pass is skipped and every column control
            // stays visible.
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // A column is hidden only when a rights row names it exactly, with
                        // matching case, and its AUTH text is "0"; a DBNull AUTH reads as an empty
                        // string.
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
                                // Header labels are matched by the lower-cased column name, using
                                // the header band's own index x.
                                if (RepDocument.PageHeader.Controls[x].Name == dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // Leaves the rights scan at the first matching row, so duplicate rows
                            // for one column change nothing.
                            break;
                        }
                    }
                }
            }
            RepDocument.CHUNGGU.DataField = "CHUNGGU";
            RepDocument.JINRYOBI.DataField = "JINRYOBI";
            RepDocument.CNO.DataField = "CNO";
            RepDocument.BONIN.DataField = "BONIN";
            RepDocument.PATIENT.DataField = "PATIENT";
            RepDocument.SERIAL.DataField = "SERIAL";
            RepDocument.TOTSERIAL.DataField = "TOTSERIAL";
            RepDocument.JSDATE.DataField = "JSDATE";
            RepDocument.IWDATE.DataField = "IWDATE";
            RepDocument.TWDATE.DataField = "TWDATE";

            // Only the year and month of StartDate appear, in yyyy-MM form after the caption
            // prefix.
            RepDocument.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM");
            string YSLARY = string.Empty;
            string DRINCENTIVE = string.Empty;

            return RepDocument;
        }
    }
}
