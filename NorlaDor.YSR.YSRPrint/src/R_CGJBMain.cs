/*
 * Turns a clsCGJBMain holder into an ActiveReport for the base class. The constructor runs
 * SetData, which binds the holder's table and hides the fields and header labels that the search
 * condition's permission rows deny. It then maps the data fields and writes the month into the
 * header. The finished report goes into the inherited use_ar and the position string into
 * usePosition.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
using System.Data.SqlClient;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Builds the monthly per-doctor totals report; only the month of StartDate appears in the
    /// header.
    /// </summary>
    public class R_CGJBMain : YSRGenReport
    {   
        public R_CGJBMain(object _ds, string _position)
        {
            // SetData runs before usePosition is assigned, so a failure while building leaves no
            // object at all.
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGJBMain RepDocument = new rep_FStatReps_CGJBMain();
            // Any holder type other than clsCGJBMain throws InvalidCastException here, before any
            // control is touched.
            clsCGJBMain objList = (clsCGJBMain)ads;
            RepDocument.DataSource = objList.P_Ds;
            // The empty table is discarded at once, because GetColumnAuth supplies the permission
            // rows.
            DataTable dt = new DataTable();
            // Columns whose permission row has AUTH "0" are hidden in both the detail band and the
            // page header.
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            // When P_Ds has no columns, the permission pass is skipped and every control stays
            // visible.
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail fields must match the column name exactly, while header
                            // labels match it lower-cased, so column UCODE hides field UCODE and
                            // label ucode.
                            for (int x = 0; x < RepDocument.Detail.Controls.Count; x++)
                            {
                                if (RepDocument.Detail.Controls[x].Name == dc.ColumnName)
                                {
                                    RepDocument.Detail.Controls[x].Visible = false;
                                }
                            }
                            // The header band is scanned with its own index and control count.
                            for (int x = 0; x < RepDocument.PageHeader.Controls.Count; x++)
                            {
                                if (RepDocument.PageHeader.Controls[x].Name == dc.ColumnName.ToLower())
                                {
                                    RepDocument.PageHeader.Controls[x].Visible = false;
                                }
                            }
                            // Leaving the row scan here means later permission rows for the same
                            // column are never read.
                            break;
                        }
                    }
                }
            }
            // Each field binds to the P_Ds column of the same name, and this happens whether or
            // not the permission pass hid it.
            RepDocument.SUMJINRYOBI.DataField = "SUMJINRYOBI";
            RepDocument.UCODE.DataField = "UCODE";
            RepDocument.SUMBONIN.DataField = "SUMBONIN";
            RepDocument.SUMCHUNGGU.DataField = "SUMCHUNGGU";
            RepDocument.CNT.DataField = "CNT";
            
            // Only year and month are printed, so a StartDate of 2024-03-15 shows as 2024-03.
            RepDocument.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM");
            string YSLARY = string.Empty;
            string DRINCENTIVE = string.Empty;
            YSLARY =objList.m_Condi.AddVal1;
            DRINCENTIVE = objList.m_Condi.AddVal2;

            // The constructor stores this report in use_ar.
            return RepDocument;
        }
    }
}
