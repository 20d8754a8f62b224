/*
 * Builds the monthly detail report document from a clsCGMonthDetail. The constructor calls SetData
 * once and keeps the returned ActiveReport and the position string in use_ar and usePosition from
 * the YSRGenReport base. SetData binds the DataTable and hides controls named after columns that
 * the GetColumnAuth table denies. It then binds eight field controls to same-named columns and
 * prints the searched month.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    public class R_CGMonthDetail : YSRGenReport
    {   
        public R_CGMonthDetail(object _ds, string _position)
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
            rep_FStatReps_CGMonthDetail RepDocument = new rep_FStatReps_CGMonthDetail();
            clsCGMonthDetail objList = (clsCGMonthDetail)ads;
            RepDocument.DataSource = objList.P_Ds;
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(objList.m_Condi);
            if (objList.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < objList.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = objList.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // Matching is exact and case-sensitive, and only AUTH text "0" counts.
                        // Example: a rights row COL "CNO", AUTH "0" hides detail control CNO,
                        // while AUTH "1" leaves it shown.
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
                            // The first matching rights row decides the column; later duplicates
                            // are not read.
                            break;
                        }
                    }
                }
            }
            RepDocument.BONIN.DataField = "BONIN";
            RepDocument.CHUNGGU.DataField = "CHUNGGU";
            RepDocument.JINRYOBI.DataField = "JINRYOBI";
            RepDocument.CARDNUM.DataField = "CARDNUM";
            RepDocument.CNO.DataField = "CNO";
            RepDocument.PATIENT.DataField = "PATIENT";
            RepDocument.UCODE.DataField = "UCODE";
            RepDocument.SERIAL.DataField = "SERIAL";
            
            // Only the year and month of StartDate appear, as yyyy-MM.
            RepDocument.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(objList.m_Condi.StartDate).ToString("yyyy-MM");
            return RepDocument;
        }
    }
}
