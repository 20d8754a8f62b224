/*
 * Builds a row-level detail report from a clsCGDRGSub holder. The constructor passes the holder to
 * SetData, which binds the designed report to the holder's DataTable, hides the columns the
 * permission lookup marks with AUTH "0" in both the detail band and the page header, binds nine
 * text controls to their columns, and prints the start month. The condition must already be set,
 * because GetColumnAuth and the date label both read it. The built report and the position string
 * are stored in the inherited use_ar and usePosition fields.
 */
using System.Data;
using DataDynamics.ActiveReports;
using YSRCommon = NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    #region R_CGDRGSub : [질병상병급여 본인부담금 요양개시 3일] - Report
    public class R_CGDRGSub : YSRGenReport
    {
        public R_CGDRGSub(object _ds, string _position)
        {
            // The cast in SetData accepts only a clsCGDRGSub. Any other object throws before any
            // field is assigned.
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
            rep_FStatReps_CGDRGSub r_report = new rep_FStatReps_CGDRGSub();
            clsCGDRGSub cls = (clsCGDRGSub)ads;

            r_report.DataSource = cls.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            // The permission rows depend on the search condition, so two holders with different
            // conditions can hide different columns of the same table.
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

                        // The break stops at the first AUTH "0" row for this column, so later
                        // duplicate rows are never checked. Rows with any other AUTH value leave
                        // the column visible.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int k = 0; k < r_report.Detail.Controls.Count; k++)
                            {
                                if (r_report.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    r_report.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < r_report.PageHeader.Controls.Count; k++)
                            {
                                // The header control is found by the lowercased name. For example,
                                // the column PATIENT hides the header control named patient, while
                                // the detail band looks for PATIENT.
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

            // These strings must match column names returned in P_Ds exactly, since each control
            // pulls its value from the column named here.
            r_report.CNO.DataField             = "CNO";
            r_report.ONO.DataField             = "ONO";
            r_report.CARDNUM.DataField         = "CARDNUM";
            r_report.PATIENT.DataField         = "PATIENT";
            r_report.IWDATE.DataField          = "IWDATE";
            r_report.PRICE.DataField           = "PRICE";
            r_report.TWDATE.DataField          = "TWDATE";
            r_report.BONIN.DataField           = "BONIN";
            r_report.CHUNGGU.DataField         = "CHUNGGU";
            

            // Only the month of StartDate is shown, whatever the Duration or EndDate is.
            // Convert.ToDateTime throws if StartDate can't be converted.
            r_report.lblSearchDate.Text  = "[조 회 월] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy-MM");

            return r_report;
        }

        #region 질병코드명을 리턴한다.
        private string GetKNAME(string aDisCode)
        {
            string[] array = YSRCommon.UBString.SplitterByChar(aDisCode, '|');
            
            if(array.Length > 0) 
            {
                aDisCode = array[0];
            }

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            strSql.Append("SELECT KNAME FROM DISEACODE ");
            strSql.Append("WHERE DISCODE = " + YSRCommon.UBString.QuotedStr(aDisCode) + " ");

            return YSRCommon.YSRConnect.YSRExecuteScalar(strSql.ToString());
        }
        #endregion
    }
    #endregion

    #region clsCGDRGSub : [질병상병급여 본인부담금 요양개시 3일] - Report
    /// <summary>
    /// Holder passed to R_CGDRGSub as object. It keeps the result table, the search condition and a
    /// sub-caption, each settable after construction.
    /// </summary>
    public class clsCGDRGSub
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
        /// The values are stored without checks. SetData later needs a non-null table and
        /// condition.
        /// </summary>
        public clsCGDRGSub(System.Data.DataTable _ds, YSRCommon.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }        
    }
    #endregion
}
