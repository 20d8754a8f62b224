/*
 * Builds the per-drug psychotropic prescription report, using the rep_FStatReps_JRHyangJungSub
 * layout and data from a clsJRHyangJungSub holder. SetData casts the argument, binds the DataTable
 * and hides blocked columns in the detail band and the page header, scanning each up to its own
 * control count. It then binds the patient and usage fields, writes the period and the drug
 * caption taken from m_SubCap, and sets the outpatient or inpatient label. The constructor keeps
 * the report in use_ar and the print position in usePosition.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 향정 처방현황 (의약품별) 레포트
    /// </summary>
    public class R_JRHyangJungSub : YSRGenReport
    {
        /// <summary>
        /// _ds must be a clsJRHyangJungSub, or the cast in SetData throws.
        /// </summary>
        public R_JRHyangJungSub(object _ds, string _position)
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
            rep_FStatReps_JRHyangJungSub ar = new rep_FStatReps_JRHyangJungSub();
            clsJRHyangJungSub ids = (clsJRHyangJungSub)ads;
            ar.DataSource = ids.P_Ds;

            #region 컬럼 조회권한 설정
            DataTable tbAuth = new DataTable();
            // Each authority row has COL and AUTH. AUTH "0" hides the matching column.
            tbAuth = YSRQueryCom.GetColumnAuth(ids.m_Condi);

            if (ids.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ids.P_Ds.Columns.Count; i++)
                {
                    DataColumn dr_result = ids.P_Ds.Columns[i];
                    for (int j = 0; j < tbAuth.Rows.Count; j++)
                    {
                        DataRow dr_col = tbAuth.Rows[j];
                        // The first exact, case-sensitive match ends the scan for this column
                        // through the break below.
                        if (dr_col["AUTH"].ToString() == "0" && dr_col["COL"].ToString() == dr_result.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dr_result.ColumnName)
                                    ar.Detail.Controls[k].Visible = false;
                            }
                            for (int k = 0; k < ar.PageHeader.Controls.Count; k++)
                            {
                                // Header labels here carry an "lb" prefix before the lower-case
                                // name, e.g. "lbcno" for CNO.
                                if (ar.PageHeader.Controls[k].Name == "lb" + dr_result.ColumnName.ToLower())
                                    ar.PageHeader.Controls[k].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            #endregion
            
            // The result table must supply JSDATE, CNO, PATIENT, PREGI and USECNT.
            ar.JSDATE.DataField = "JSDATE";
            ar.CNO.DataField = "CNO";
            ar.PATIENT.DataField = "PATIENT";
            ar.PREGI.DataField = "PREGI";
            ar.USECNT.DataField = "USECNT";
            // SUM reads the same USECNT column as the USECNT control. Any total is left to the
            // layout's own settings.
            ar.SUM.DataField = "USECNT";

            ar.lblSearchDate.Text = "[조 회 일] " + ids.m_Condi.StartDate + "~" + ids.m_Condi.EndDate;

            // The drug caption is set only when m_SubCap is non-empty. Otherwise lblDrug keeps its
            // layout text.
            if (ids.m_SubCap != string.Empty)
            {
                // m_SubCap must have at least three "|"-separated parts, and the third is printed.
                // For example, "a|b|c" yields "c". Fewer parts throw IndexOutOfRangeException.
                string dr_SubCap = ids.m_SubCap.Split('|')[2];
                ar.lblDrug.Text = "[약 품 명] " + dr_SubCap;
            }

            // OutIn values outside Out, In and All give an empty label.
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
    /// 향정 처방현황 (의약품별) 레포트에 출력할 data class
    /// </summary>
    public class clsJRHyangJungSub
    {
        /// <summary>
        /// Holds references only. SetData reads P_Ds, m_Condi and m_SubCap.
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
        /// Stores the arguments as given. _SubCap must follow the "|" format when it is not empty.
        /// </summary>
        public clsJRHyangJungSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            this.useDs      = _ds;
            this.aCondi = _Condi;
            this.aSubCap    = _SubCap;
        }
    }
}
