/*
 * Builds the detailed disease patient list report by filling a rep_FStatReps_JRDisDetail layout
 * from data carried in a clsJRDisDetail holder. The R_JRDisDetail constructor passes its object
 * argument to SetData, which casts it and binds the holder's DataTable as the report's data
 * source. SetData then hides every column that the column authority table marks with AUTH "0",
 * binds the fields and fills the header labels from the search condition. The finished report is
 * stored in use_ar and the print position in usePosition, both inherited from YSRGenReport.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 진료과별 질병명단 (상세) 레포트
    /// </summary>
    public class R_JRDisDetail : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsJRDisDetail, or the cast in SetData throws InvalidCastException. The
        /// report is fully built before usePosition is assigned.
        /// </summary>
        public R_JRDisDetail(object _ds, string _position)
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
            rep_FStatReps_JRDisDetail ar = new rep_FStatReps_JRDisDetail();
            clsJRDisDetail ids = (clsJRDisDetail)ads;
            ar.DataSource = ids.P_Ds;

            #region 컬럼 조회권한 설정
            DataTable tbAuth = new DataTable();
            // Each authority row pairs a column name (COL) with a flag (AUTH). Only rows whose
            // AUTH is exactly "0" hide anything below.
            tbAuth = YSRQueryCom.GetColumnAuth(ids.m_Condi);

            // With a result table that has no columns, the authority pass is skipped and every
            // control stays visible.
            if (ids.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ids.P_Ds.Columns.Count; i++)
                {
                    DataColumn dr_result = ids.P_Ds.Columns[i];
                    // Column names are compared case-sensitively. The break after the first
                    // matching "0" row means a later duplicate row for the same column changes
                    // nothing.
                    for (int j = 0; j < tbAuth.Rows.Count; j++)
                    {
                        DataRow dr_col = tbAuth.Rows[j];
                        if (dr_col["AUTH"].ToString() == "0" && dr_col["COL"].ToString() == dr_result.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dr_result.ColumnName)
                                    ar.Detail.Controls[k].Visible = false;
                                // Page header labels are matched by the lower-case column name,
                                // e.g. "tel" for the TEL column.
                                if (ar.PageHeader.Controls[k].Name == dr_result.ColumnName.ToLower())
                                    ar.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            #endregion

            // Bindings are set after the hiding pass, so a hidden control is still bound but not
            // shown. DOCTOR reads UNAME and JINDATE reads LASTJINDATE, so the result table must
            // carry those column names.
            ar.CNO.DataField = "CNO";
            ar.PATIENT.DataField = "PATIENT";
            ar.PREGI.DataField = "PREGI";
            ar.TEL.DataField = "TEL";
            ar.ADDRESS.DataField = "ADDRESS";
            ar.DOCTOR.DataField = "UNAME";
            ar.JINDATE.DataField = "LASTJINDATE";
            // StartDate and EndDate are joined as they are, with "~" between them and no
            // reformatting.
            ar.lblSearchDate.Text = "[조 회 일] " + ids.m_Condi.StartDate + "~" + ids.m_Condi.EndDate;
            // m_SubCap is printed unchanged after the caption. When it is empty, only the caption
            // shows.
            ar.lblSubCap.Text = "[상병, 연령] " + ids.m_SubCap; 
            // Any OutIn value other than Out, In or All leaves the condition label blank.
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
    /// 진료과별 질병명단 (상세) 레포트에 출력할 data class
    /// </summary>
    public class clsJRDisDetail
    {
        /// <summary>
        /// Both fields hold the references the caller passed in. They stay null until the
        /// constructor or a setter assigns them.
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
        /// Defaults to an empty string. SetData prints it after the "[상병, 연령]" caption.
        /// </summary>
        private string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return this.aSubCap; }
            set { this.aSubCap = value; }
        }

        /// <summary>
        /// No argument is checked. A null _ds makes SetData throw NullReferenceException when it
        /// reads P_Ds.Columns.
        /// </summary>
        public clsJRDisDetail(DataTable _ds,
                              YSRStatSearchCondi _Condi,
                              string _SubCap)
        {            
            this.useDs      = _ds;            
            this.aCondi     = _Condi;
            this.aSubCap    = _SubCap;
        }
    }
}
