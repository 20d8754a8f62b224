/*
 * Builds a case-level detail report from a clsCGDisSub holder. SetData binds the designed report
 * to the holder's DataTable, hides denied columns, binds nine controls, and prints the start
 * month. When m_SubCap is non-empty, it also fetches a name through GetKNAME, which runs a
 * database query. The AddVal1 and AddVal2 codes of the condition are decoded into a combined
 * condition label. The built report and the position string are stored in the inherited use_ar and
 * usePosition fields.
 */
using System.Data;
using DataDynamics.ActiveReports;
using YSRCommon = NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    #region R_CGDisSub : [질병상병급여 본인부담금 요양개시 3일] - Report
    public class R_CGDisSub : YSRGenReport
    {
        public R_CGDisSub(object _ds, string _position)
        {
            // SetData runs before usePosition is assigned. The object must be a clsCGDisSub, or
            // the cast throws InvalidCastException.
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
            rep_FStatReps_CGDisSub r_report = new rep_FStatReps_CGDisSub();
            clsCGDisSub cls = (clsCGDisSub)ads;

            r_report.DataSource = cls.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            // The permission lookup is keyed by the search condition. Its COL and AUTH columns are
            // read for every row.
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

                        // Only AUTH "0" together with an exact, case-sensitive COL match hides a
                        // column. The break ends the row scan at the first such row.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int k = 0; k < r_report.Detail.Controls.Count; k++)
                            {
                                if (r_report.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    r_report.Detail.Controls[k].Visible = false;
                                }

                                // The header control to hide carries the lowercased column name.
                                // For example, the column UCODE hides the header control ucode.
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

            // Each DataField string must be a column name in P_Ds, or the control has no source
            // column.
            r_report.CHUNGGU.DataField        = "CHUNGGU";
            r_report.JINRYOBI.DataField       = "JINRYOBI";
            r_report.AUDEPT.DataField         = "AUDEPT";
            r_report.CNO.DataField            = "CNO";
            r_report.JJGUBUN.DataField        = "JJGUBUN";
            r_report.PATIENT.DataField        = "PATIENT";
            r_report.SERIAL.DataField         = "SERIAL";
            r_report.TOTSERIAL.DataField      = "TOTSERIAL";
            r_report.UCODE.DataField          = "UCODE";
            


            // This report always shows the StartDate month, whatever the Duration or EndDate. The
            // conversion throws if StartDate can't be converted.
            r_report.lblSearchDate.Text  = "[조 회 월] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy-MM");
            

            // An empty sub-caption skips the database lookup and leaves the label as designed.
            if (cls.m_SubCap != string.Empty)
            {
                r_report.lblSubCap.Text  = "[병명] " + GetKNAME(cls.m_SubCap);
            }

            string lv1;
            string lv2;
            lv1 = string.Empty;
            lv2 = string.Empty;

            // AddVal1 "0" or "1" chooses one diagnosis label; any other value, including null,
            // becomes empty.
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

            // Codes "0" to "7" each yield a coverage label. Default covers unknown codes and null,
            // giving an empty string.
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
            
            // " / " is inserted only when both parts exist. For example, AddVal1 "0" and AddVal2
            // "6" give "[조회조건] 주상병 / 산재입원", and two unknown codes leave just "[조회조건] ".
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

        #region 질병코드명을 리턴한다.
        /// <summary>
        /// Looks up KNAME in DISEACODE for the given code and returns YSRExecuteScalar's result as
        /// the label text.
        /// </summary>
        private string GetKNAME(string aDisCode)
        {
            string[] array = YSRCommon.UBString.SplitterByChar(aDisCode, '|');
            
            // The code is the first piece of the split on '|'. With no pieces returned, the whole
            // input string stays as the code.
            if(array.Length > 0) 
            {
                aDisCode = array[0];
            }

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            strSql.Append("SELECT KNAME FROM DISEACODE ");
            // QuotedStr wraps the code before it is concatenated into the WHERE clause, so one
            // DISCODE value is compared.
            strSql.Append("WHERE DISCODE = " + YSRCommon.UBString.QuotedStr(aDisCode) + " ");

            return YSRCommon.YSRConnect.YSRExecuteScalar(strSql.ToString());
        }
        #endregion
    }
    #endregion

    #region clsCGDisSub : 질병상병급여 본인부담금 요양개시 3일
    /// <summary>
    /// Holder passed to R_CGDisSub as object. Its m_SubCap is the code text that is resolved to a
    /// name for the sub-caption label.
    /// </summary>
    public class clsCGDisSub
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
        /// The arguments are kept as given. Only a non-empty _SubCap later leads to a name lookup.
        /// </summary>
        public clsCGDisSub(System.Data.DataTable _ds, YSRCommon.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }        
    }
    #endregion
}
