/*
 * Builds the report document from a clsCGJungAekMain: the constructor runs SetData once and keeps
 * the result and the position string in the inherited use_ar and usePosition. SetData binds the
 * DataTable and hides controls named after columns that the GetColumnAuth table denies. It then
 * binds six field controls and writes the raw start and end values into lblSearchDate.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_CGJungAekMain : YSRGenReport
    {   
        public R_CGJungAekMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGJungAekMain RepDocument = new rep_FStatReps_CGJungAekMain();
            clsCGJungAekMain objList = (clsCGJungAekMain)ads;
            RepDocument.DataSource = objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            // A table with no columns means no rights pass and no hidden controls.
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // Only an exact, case-sensitive COL match with AUTH text "0" triggers
                        // hiding; a DBNull AUTH reads as empty.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                            {
                                if (RepDocument.Detail.Controls[x].Name == dc.ColumnName)
                                {
                                    RepDocument.Detail.Controls[x].Visible = false;
                                }
                                if (RepDocument.PageHeader.Controls[x].Name == dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // Stops at the first matching rights row, so duplicate rows for a
                            // column are never read.
                            break;
                        }
                    }
                }
            }
            RepDocument.ADMOPD.DataField = "ADMOPD";
            RepDocument.UDEPT.DataField = "UDEPT";
            RepDocument.SINJANG.DataField = "SINJANG";
            RepDocument.YOOL.DataField = "YOOL";
            RepDocument.AEK.DataField = "AEK";
            RepDocument.YOOLAEK.DataField = "YOOLAEK";
            // Unlike the month reports, StartDate and EndDate are concatenated as they stand, with
            // no date conversion or reformatting.
            RepDocument.lblSearchDate.Text = "[조 회 일] " + objList.m_Condi.StartDate + "~" + objList.m_Condi.EndDate;

            return RepDocument;
        }
    }
}
