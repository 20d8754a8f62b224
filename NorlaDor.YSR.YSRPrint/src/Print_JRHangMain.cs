/*
 * Builds the antibiotic prescription rate report, using the rep_FStatReps_JRHangMain layout and
 * data from a clsJRHangMain holder. The constructor calls SetData, which casts the argument, binds
 * its DataTable and hides the columns that the authority table marks with AUTH "0". It then binds
 * the date, count and rate fields and writes only the search period. Unlike the other reports, no
 * outpatient or inpatient label is set here. The report is stored in use_ar and the print position
 * in usePosition.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 항생제 처방율 레포트
    /// </summary>
    public class R_JRHangMain : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsJRHangMain, or the cast in SetData throws.
        /// </summary>
        public R_JRHangMain(object _ds, string _position)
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
            rep_FStatReps_JRHangMain ar = new rep_FStatReps_JRHangMain();
            clsJRHangMain ids = (clsJRHangMain)ads;
            ar.DataSource = ids.P_Ds;

            #region 컬럼 조회권한 설정
            DataTable tbAuth = new DataTable();
            // The authority rows come from the current search condition. COL names a result column
            // and AUTH "0" hides it.
            tbAuth = YSRQueryCom.GetColumnAuth(ids.m_Condi);

            if (ids.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ids.P_Ds.Columns.Count; i++)
                {
                    DataColumn dr_result = ids.P_Ds.Columns[i];
                    for (int j = 0; j < tbAuth.Rows.Count; j++)
                    {
                        DataRow dr_col = tbAuth.Rows[j];
                        // The comparison is exact and case-sensitive. The break stops at the first
                        // hiding row for the current column.
                        if (dr_col["AUTH"].ToString() == "0" && dr_col["COL"].ToString() == dr_result.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dr_result.ColumnName)
                                    ar.Detail.Controls[k].Visible = false;
                                // Header labels use the lower-case column name, e.g. "hangrate"
                                // for HANGRATE.
                                if (ar.PageHeader.Controls[k].Name == dr_result.ColumnName.ToLower())
                                    ar.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            #endregion

            // HANGRATE is bound as delivered by the result table. Nothing in this method computes
            // it from HANGCNT and JSCNT.
            ar.JSDATE.DataField = "JSDATE";
            ar.JSCNT.DataField = "JSCNT";
            ar.HANGCNT.DataField = "HANGCNT";
            ar.HANGRATE.DataField = "HANGRATE";

            // Only the period label is filled. StartDate and EndDate are joined with "~" and not
            // reformatted.
            ar.lblSearchDate.Text = "[조 회 일] " + ids.m_Condi.StartDate + "~" + ids.m_Condi.EndDate;

            return ar;
        }
    }

    /// <summary>
    /// 항생제 처방율 레포트에 출력할 data class
    /// </summary>
    public class clsJRHangMain
    {
        /// <summary>
        /// Reference fields that SetData reads directly. A null table throws NullReferenceException
        /// at P_Ds.Columns.
        /// </summary>
        private DataTable useDs = null;
        private YSRStatSearchCondi aCondi = null;

        public DataTable P_Ds
        {
            get { return this.useDs; }
            set { this.useDs = value; }
        }

        public YSRStatSearchCondi m_Condi
        {
            get { return this.aCondi; }
            set { this.aCondi = value; }
        }

        /// <summary>
        /// Defaults to an empty string. SetData never reads it for this report.
        /// </summary>
        private string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return this.aSubCap; }
            set { this.aSubCap = value; }
        }

        /// <summary>
        /// Stores the arguments as given, without validation.
        /// </summary>
        public clsJRHangMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            this.useDs      = _ds;
            this.aCondi     = _Condi;
            this.aSubCap    = _SubCap;
        }
    }
}
