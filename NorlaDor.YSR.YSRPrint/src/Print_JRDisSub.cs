/*
 * Builds the age-band report for a single diagnosis, using the rep_FStatReps_JRDisSub layout and
 * data from a clsJRDisSub holder. The constructor passes its argument to SetData, which casts it,
 * binds the holder's DataTable and hides the columns the authority table blocks. In this version,
 * the detail band and the page header are each scanned in their own loop up to their own control
 * count. SetData then binds the age and count fields and writes the period, the diagnosis caption
 * and the outpatient or inpatient condition. The result is kept in the inherited use_ar together
 * with the print position.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 진료과별 질병명단 (연령별 질병명단) 레포트
    /// </summary>
    public class R_JRDisSub : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsJRDisSub, or SetData's cast throws InvalidCastException.
        /// </summary>
        public R_JRDisSub(object _ds, string _position)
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
            rep_FStatReps_JRDisSub ar = new rep_FStatReps_JRDisSub();
            clsJRDisSub ids = (clsJRDisSub)ads;
            ar.DataSource = ids.P_Ds;

            #region 컬럼 조회권한 설정
            DataTable tbAuth = new DataTable();
            // Authority rows carry COL and AUTH. Only AUTH "0" leads to hiding.
            tbAuth = YSRQueryCom.GetColumnAuth(ids.m_Condi);

            // An empty column set skips the hiding pass entirely.
            if (ids.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ids.P_Ds.Columns.Count; i++)
                {
                    DataColumn dr_result = ids.P_Ds.Columns[i];
                    for (int j = 0; j < tbAuth.Rows.Count; j++)
                    {
                        DataRow dr_col = tbAuth.Rows[j];
                        // The first row that matches the column exactly with AUTH "0" hides it,
                        // and the break then moves on to the next result column.
                        if (dr_col["AUTH"].ToString() == "0" && dr_col["COL"].ToString() == dr_result.ColumnName)
                        {
                            // Detail controls are matched by the exact column name, e.g. "MALE".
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

            // Bindings are assigned after hiding, so a hidden control keeps its binding but does
            // not print. The result table needs AGE, CHO, JAE, MALE, FEMALE and SUM columns for
            // every field to fill.
            ar.AGE.DataField = "AGE";
            ar.CHO.DataField = "CHO";
            ar.JAE.DataField = "JAE";
            ar.MALE.DataField = "MALE";
            ar.FEMALE.DataField = "FEMALE";
            ar.SUM.DataField = "SUM";

            ar.lblSearchDate.Text = "[조 회 일] " + ids.m_Condi.StartDate + "~" + ids.m_Condi.EndDate;
            // m_SubCap is printed as is after "[상병]". An empty value shows only the caption.
            ar.lblSubCap.Text = "[상병] " + ids.m_SubCap;
            // Values of OutIn other than Out, In and All give an empty label.
            if (ids.m_Condi.OutIn == enOutIn.Out)
                ar.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            else if (ids.m_Condi.OutIn == enOutIn.In)
                ar.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            else if (ids.m_Condi.OutIn == enOutIn.All)
                ar.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            else
                ar.lblSearchCondi.Text = "";

            return ar;
        }
    }

    /// <summary>
    /// 진료과별 질병명단 (연령별 질병명단) 레포트에 출력할 data class
    /// </summary>
    public class clsJRDisSub
    {
        /// <summary>
        /// Plain holders for the caller's table and condition. SetData dereferences both without
        /// null checks.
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

        private string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return this.aSubCap; }
            set { this.aSubCap = value; }
        }

        /// <summary>
        /// Stores the three arguments unchanged. _SubCap becomes the diagnosis caption text.
        /// </summary>
        public clsJRDisSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            this.useDs      = _ds;
            this.aCondi     = _Condi;
            this.aSubCap    = _SubCap;
        }
    }
}
