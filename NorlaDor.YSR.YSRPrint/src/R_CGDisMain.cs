/*
 * Builds a disease summary report from a clsCGDisMain holder. SetData binds the designed report to
 * the holder's DataTable, hides the columns that the permission lookup denies, and binds seven
 * controls to their columns. It then writes the period label and a condition label decoded from
 * AddVal1 and AddVal2. The same condition object drives the permission lookup and both labels, so
 * it must be complete when the report is constructed. The report goes into the inherited use_ar
 * field, and the position string into usePosition.
 */
using System.Data;
using DataDynamics.ActiveReports;
using YSRCommon = NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    #region R_CGDisMain : [질병상병급여 본인부담금 요양개시 3일] - Report
    public class R_CGDisMain : YSRGenReport
    {
        public R_CGDisMain(object _ds, string _position)
        {
            // All report construction happens here. _ds must be a clsCGDisMain, or the cast throws
            // InvalidCastException.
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
            rep_FStatReps_CGDisMain r_report = new rep_FStatReps_CGDisMain();
            clsCGDisMain cls = (clsCGDisMain)ads;

            r_report.DataSource = cls.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            // The permission table returned for this condition decides which dataset columns are
            // hidden.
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

                        // The first row with AUTH "0" whose COL exactly equals the column name
                        // hides that column. The break means later rows for the same column are
                        // ignored.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int k = 0; k < r_report.Detail.Controls.Count; k++)
                            {
                                if (r_report.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    r_report.Detail.Controls[k].Visible = false;
                                }

                                // Page header controls are matched by the lowercased name. For
                                // example, the column SCODE hides the header control scode.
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

            // The order of these bindings does not matter. Each string just has to name an
            // existing column in P_Ds.
            r_report.AVGJINRYOBI.DataField    = "AVGJINRYOBI";
            r_report.SUMJINRYOBI.DataField    = "SUMJINRYOBI";
            r_report.AVGOPDCNT.DataField      = "AVGOPDCNT";
            r_report.AVGTUYAKDAY.DataField    = "AVGTUYAKDAY";
            r_report.CNTSCODE.DataField       = "CNTSCODE";
            r_report.KNAME.DataField          = "KNAME";
            r_report.SCODE.DataField          = "SCODE";

            // Year mode prints only the start year; otherwise the start year and month. EndDate is
            // not printed here.
            if (cls.m_Condi.Duration == YSRCommon.enDuration.년)
            {
                r_report.lblSearchDate.Text  = "[조 회 년] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy");
            }
            else
            {
                r_report.lblSearchDate.Text  = "[조 회 월] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy-MM");
            }

            string lv1;
            string lv2;
            lv1 = string.Empty;
            lv2 = string.Empty;

            // The code in AddVal1 is replaced by its label: "0" and "1" each give one diagnosis
            // label, and anything else, including null, gives an empty string.
            lv1 = cls.m_Condi.AddVal1;

            if (lv1 == "0") 
            {
                lv1 = "주상병";
            }
            else if (lv1 == "1") 
            {
                lv1 = "상병";
            }
            else 
            {
                lv1 = "";
            }

            lv2 = cls.m_Condi.AddVal2;

            // Each of the codes "0" to "7" maps to one coverage label. Unknown codes and null hit
            // default and give an empty string.
            switch (lv2)
            {
                case "0":
                    lv2 = "보험외래";
                    break;
                case "1":
                    lv2 = "보호외래";
                    break;
                case "2":
                    lv2 = "보험입원";
                    break;
                case "3":
                    lv2 = "보호입원";
                    break;
                case "4":
                    lv2 = "산재전채";
                    break;
                case "5":
                    lv2 = "산재외래";
                    break;
                case "6":
                    lv2 = "산재입원";
                    break;
                case "7":
                    lv2 = "자동차보험";
                    break;
                default:
                    lv2 = "";
                    break;
            }
            
            // Two non-empty parts are joined with " / "; otherwise the parts are just
            // concatenated. For example, AddVal1 "0" and AddVal2 "5" give "[조회조건] 주상병 / 산재외래",
            // while an unknown AddVal1 with AddVal2 "3" gives "[조회조건] 보호입원".
            if (lv1.Length > 0 && lv2.Length > 0)
            {
                r_report.lblSearchCondi.Text = "[조회조건] " + lv1 + " / " + lv2;
            }
            else
            {
                r_report.lblSearchCondi.Text = "[조회조건] " + lv1 + lv2;
            }

            return r_report;
        }
    }
    #endregion

    #region clsCGDisMain : 질병상병급여 본인부담금 요양개시 3일
    /// <summary>
    /// Holder passed to R_CGDisMain as object. It groups the result table, the search condition and
    /// a sub-caption.
    /// </summary>
    public class clsCGDisMain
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
        /// Stores the arguments with no validation. SetData dereferences the table and condition
        /// later.
        /// </summary>
        public clsCGDisMain(System.Data.DataTable _ds, YSRCommon.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }        
    }
    #endregion
}
