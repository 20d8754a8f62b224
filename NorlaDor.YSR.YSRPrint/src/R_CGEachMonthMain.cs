/*
 * Builds a monthly totals report from a clsCGEachMonthMain holder. The constructor calls SetData,
 * which binds the designed report to the holder's DataTable, hides the columns the permission
 * lookup denies, binds six controls to their columns, and prints the start and end months as a
 * range. The search condition must be set before construction, since it drives both the permission
 * lookup and the label. The report and the position string end up in the inherited use_ar and
 * usePosition fields.
 */
using System.Data;
using DataDynamics.ActiveReports;
using YSRCommon = NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    #region R_CGEachMonthMain : [구간별 월 집계 현황] - Report
    public class R_CGEachMonthMain : YSRGenReport
    {
        public R_CGEachMonthMain(object _ds, string _position)
        {
            // _ds must be a clsCGEachMonthMain, or the cast in SetData throws before use_ar is
            // set.
            use_ar = SetData(_ds);

            usePosition = _position;
        }

        /// <summary>
        /// 출력데이타를 셋팅 합니다.
        /// </summary>
        /// <param name="ads"></param>
        /// <returns></returns>
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_CGEachMonthMain r_report = new rep_FStatReps_CGEachMonthMain();
            clsCGEachMonthMain cls = (clsCGEachMonthMain)ads;

            r_report.DataSource = cls.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRCommon.YSRQueryCom.GetColumnAuth(cls.m_Condi);

            //컬럼 권한여부에 따라 보이기/숨김
            if (cls.P_Ds.Columns.Count > 0)
            {
                for (int j = 0; j < cls.P_Ds.Columns.Count; j++)
                {
                    DataColumn col = cls.P_Ds.Columns[j];

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        System.Data.DataRow row = dt.Rows[i];

                        // A column is hidden only by a row with AUTH "0" and an exact COL match.
                        // Further rows for that column are skipped by the break.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int k = 0; k < r_report.Detail.Controls.Count; k++)
                            {
                                if (r_report.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    r_report.Detail.Controls[k].Visible = false;
                                }

                                // Header controls are matched by the lowercased column name. For
                                // example, the column MONTH hides the header control month.
                                if (r_report.PageHeader.Controls[k].Name == col.ColumnName.ToLower())
                                {
                                    r_report.PageHeader.Controls[k].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }
            }

            // These strings must equal column names in P_Ds for the bound controls to fill.
            r_report.GUNSU.DataField         = "GUNSU";
            r_report.MONTH.DataField         = "MONTH";
            r_report.BONIN.DataField         = "BONIN";
            r_report.CHUNGGU.DataField       = "CHUNGGU";
            r_report.JINRYOBI.DataField      = "JINRYOBI";
            r_report.GRADECGAEK.DataField    = "GRADECGAEK";
            

            // Both ends are formatted yyyy-MM and joined by "~" with no spaces, whatever the
            // Duration is. Convert.ToDateTime throws if either date can't be converted.
            r_report.lblSearchDate.Text  = "[조 회 월] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy-MM")
                                         + "~" + System.Convert.ToDateTime(cls.m_Condi.EndDate).ToString("yyyy-MM");
            
            return r_report;
        }
    }
    #endregion

    #region clsCGEachMonthMain : 구간별 월 집계 현황
    /// <summary>
    /// Holder passed to R_CGEachMonthMain as object. It carries the result table and the condition
    /// whose StartDate and EndDate form the printed range.
    /// </summary>
    public class clsCGEachMonthMain
    {
        private System.Data.DataTable useDs;
        private YSRCommon.YSRStatSearchCondi aCondi;

        public System.Data.DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }
        
        public YSRCommon.YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        private string aSubCap = string.Empty;

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }
        
        /// <summary>
        /// Stores the three arguments unchanged. SetData later needs a non-null table and
        /// condition.
        /// </summary>
        public clsCGEachMonthMain(System.Data.DataTable _ds, YSRCommon.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }        
    }
    #endregion
}
