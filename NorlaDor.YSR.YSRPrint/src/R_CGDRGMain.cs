/*
 * Builds a printable summary report from a clsCGDRGMain holder. The constructor passes the holder
 * to SetData, which creates the designed report, binds it to the holder's DataTable, hides columns
 * that the permission lookup marks with AUTH "0", binds each text control to its column, and
 * writes the search-period label. SetData reads both the table and the search condition, so both
 * must be set before the report object is constructed. The finished report and the position string
 * go into the inherited use_ar and usePosition fields.
 */
using System.Data;
using DataDynamics.ActiveReports;
using YSRCommon = NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    #region R_CGDRGMain : [질병상병급여 본인부담금 요양개시 3일] - Report
    public class R_CGDRGMain : YSRGenReport
    {
        public R_CGDRGMain(object _ds, string _position)
        {
            // The report is built only from _ds, before usePosition is set. _ds must be a
            // clsCGDRGMain, or the cast in SetData throws InvalidCastException.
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
            rep_FStatReps_CGDRGMain r_report = new rep_FStatReps_CGDRGMain();
            clsCGDRGMain cls = (clsCGDRGMain)ads;

            r_report.DataSource = cls.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            // GetColumnAuth returns the permission rows for this search condition. Each row must
            // have COL and AUTH columns, or the row indexers below throw.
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

                        // The name match is exact and case-sensitive. The break after the first
                        // matching AUTH "0" row means duplicate permission rows for one column
                        // change nothing. An AUTH value of DBNull becomes an empty string, so that
                        // column stays visible.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int k = 0; k < r_report.Detail.Controls.Count; k++)
                            {
                                if (r_report.Detail.Controls[k].Name == col.ColumnName)
                                {
                                    r_report.Detail.Controls[k].Visible = false;
                                }

                                // Header captions are matched on the lowercased column name, while
                                // detail fields use the name unchanged. For example, a hidden
                                // TOTPRICE column hides the detail control TOTPRICE and the header
                                // control totprice.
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

            // Each DataField string must equal a column name in P_Ds so the control can draw its
            // value from that column.
            r_report.DRGNO.DataField           = "DRGNO";
            r_report.DRGNAME.DataField         = "DRGNAME";
            r_report.DRGCNT.DataField          = "DRGCNT";
            r_report.TOTPRICE.DataField        = "TOTPRICE";
            r_report.TOTBONIN.DataField        = "TOTBONIN";
            r_report.TOTCHUNGGU.DataField      = "TOTCHUNGGU";
            

            // In year mode only the start year is printed; any other Duration prints the start as
            // year and month.
            if (cls.m_Condi.Duration == YSRCommon.enDuration.년)
            {
                r_report.lblSearchDate.Text = "[조 회 년] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy");
            }
            else
            {
                r_report.lblSearchDate.Text = "[조 회 월] " + System.Convert.ToDateTime(cls.m_Condi.StartDate).ToString("yyyy-MM");
            }

            // The end date is always appended as yyyy-MM after " - ". In year mode the label
            // therefore reads like "[조 회 년] Y - Y-MM". Convert.ToDateTime throws if either date
            // can't be converted.
            r_report.lblSearchDate.Text += " - " + System.Convert.ToDateTime(cls.m_Condi.EndDate).ToString("yyyy-MM");

            return r_report;
        }
    }
    #endregion

    #region clsCGDRGMain : [질병상병급여 본인부담금 요양개시 3일] - Report
    /// <summary>
    /// Holder that callers build and pass to R_CGDRGMain as object. It pairs the query result with
    /// the search condition that produced it, and it also stores a sub-caption.
    /// </summary>
    public class clsCGDRGMain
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
        /// Stores all three values as given, with no checks or copies. A null table or condition is
        /// only found later, when SetData dereferences it.
        /// </summary>
        public clsCGDRGMain(System.Data.DataTable _ds, YSRCommon.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }        
    }
    #endregion
}
