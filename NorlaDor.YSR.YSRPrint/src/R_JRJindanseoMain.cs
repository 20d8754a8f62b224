/*
 * Builds the medical certificate issue report, using the rep_FStatReps_JRJindanseoMain layout and
 * data from a clsJRJindanseoMain holder. SetData casts the argument, binds its DataTable and hides
 * every column that the authority table marks with AUTH "0", in both the detail band and the page
 * header. It then binds the code, name and count fields and writes the period with a fixed
 * condition label. The constructor stores the report in use_ar and the print position in
 * usePosition.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 진단서 발급현황 레포트
    /// </summary>
    public class R_JRJindanseoMain : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsJRJindanseoMain, or SetData's cast throws InvalidCastException.
        /// </summary>
        public R_JRJindanseoMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// 레포트 출력할 data를 view와 매칭 시키는 method
        /// </summary>
        /// <param name="ds">orginal ds</param>
        /// <returns>ActiveReport</returns>  
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JRJindanseoMain ar = new rep_FStatReps_JRJindanseoMain();
            clsJRJindanseoMain ids = (clsJRJindanseoMain)ads;
            ar.DataSource = ids.P_Ds; 
            
            #region 컬럼 조회권한 설정
            DataTable tbAuth = new DataTable();
            // The authority rows depend on the search condition. COL is compared with each result
            // column name.
            tbAuth = YSRQueryCom.GetColumnAuth(ids.m_Condi);

            if (ids.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ids.P_Ds.Columns.Count; i++)
                {
                    DataColumn dr_result = ids.P_Ds.Columns[i];
                    for (int j = 0; j < tbAuth.Rows.Count; j++)
                    {
                        DataRow dr_col = tbAuth.Rows[j];
                        // A column is hidden only by an exact, case-sensitive COL match with AUTH
                        // "0". The first match ends the scan.
                        if (dr_col["AUTH"].ToString() == "0" && dr_col["COL"].ToString() == dr_result.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dr_result.ColumnName)
                                    ar.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < ar.PageHeader.Controls.Count; k++)
                            {
                                // Header labels use the lower-case column name and are looked up
                                // among the page header's own controls.
                                if (ar.PageHeader.Controls[k].Name == dr_result.ColumnName.ToLower())
                                    ar.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            #endregion

            // The result table must carry JDSCODE, JDSNAME and TOTCNT.
            ar.JDSCODE.DataField = "JDSCODE";
            ar.JDSNAME.DataField = "JDSNAME";
            ar.TOTCNT.DataField = "TOTCNT";

            ar.lblSearchDate.Text = "[조 회 일] " + ids.m_Condi.StartDate + "~" + ids.m_Condi.EndDate;
            // OutIn is not consulted here. The condition label always reads 전체.
            ar.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            return ar;
        }
    }
}
