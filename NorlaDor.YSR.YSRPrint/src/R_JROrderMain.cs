/*
 * Builds the JROrderMain report from a clsJROrderMain holder. SetData binds the table and hides
 * each data column whose authority row has AUTH "0", together with its "lb"-prefixed header label.
 * When the flag from YSRTrTable.IsExistFACECodeInBASECODE is set, YCODE is hidden for any YCODE
 * auth row. SetData then binds six fields, including CGCODE, and fills the date and
 * outpatient/inpatient labels.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_JROrderMain : YSRGenReport
    {
        /// <summary>
        /// Construction builds the whole report through SetData and stores it in the inherited
        /// use_ar, with _position kept in usePosition.
        /// </summary>
        public R_JROrderMain(object _ds, string _position)
        {
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JROrderMain rep = new rep_FStatReps_JROrderMain();

            // Evaluated once per report; when false, YCODE follows the normal AUTH rule like any
            // other column.
            bool IsExiteSANKEY = YSRTrTable.IsExistFACECodeInBASECODE();

            // Requires a clsJROrderMain, or the cast throws; P_Ds must be non-null for the column
            // loop.
            clsJROrderMain cls = (clsJROrderMain)ads;

            rep.DataSource = cls.P_Ds;

            //----------------------------------------------------------
            // 필드 유무 처리 
            //----------------------------------------------------------
            System.Data.DataTable dt = new System.Data.DataTable();
            // The AUTH and COL values of each row are compared as strings against "0" and the data
            // column name.
            dt = YSRQueryCom.GetColumnAuth(cls.m_Condi);

            if (cls.P_Ds.Columns.Count > 0) // 필드가 1개 이상이면.
            {
                for (int i = 0; i < cls.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = cls.P_Ds.Columns[i];

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow row = dt.Rows[j];

                        // With the flag set, an auth row for YCODE hides YCODE and its lbycode
                        // header regardless of AUTH, and the scan moves on to the next auth row
                        // for the current data column.
                        if (IsExiteSANKEY == true && row["COL"].ToString().Equals("YCODE"))
                        {
                            // This block repeats for every data column while a YCODE auth row
                            // exists, even if P_Ds lacks a YCODE column; repeated hiding changes
                            // nothing.
                            for (int colcnt = 0; colcnt < rep.Detail.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                if (rep.Detail.Controls[colcnt].Name == "YCODE")
                                {
                                    rep.Detail.Controls[colcnt].Visible = false;
                                }
                                if (rep.PageHeader.Controls[colcnt].Name == "lbycode")
                                {
                                    rep.PageHeader.Controls[colcnt].Visible = false;
                                }
                            }
                            continue;
                        }

                        // Example: data column CGCODE with auth row COL=CGCODE, AUTH=0 hides
                        // Detail control CGCODE and header control lbcgcode; names must match in
                        // case.
                        if ((row["AUTH"].ToString().Equals("0")) && (row["COL"].ToString().Equals(col.ColumnName)))
                        {
                            for (int colcnt = 0; colcnt < rep.Detail.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                if (rep.Detail.Controls[colcnt].Name == col.ColumnName)
                                {
                                    rep.Detail.Controls[colcnt].Visible = false;
                                }
                            }
                            for (int colcnt = 0; colcnt < rep.PageHeader.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                if (rep.PageHeader.Controls[colcnt].Name == "lb" + col.ColumnName.ToLower())
                                {
                                    rep.PageHeader.Controls[colcnt].Visible = false;
                                }
                            }
                            // Only the first matching auth row per column is applied.
                            break;
                        }
                    }
                }
            }
            //----------------------------------------------------------

            rep.YNAME.DataField    = "YNAME";
            // All six fields are bound here, including those whose controls were hidden, since
            // hiding leaves DataField untouched.
            rep.TOTCNT.DataField   = "TOTCNT";
            rep.YCODE.DataField    = "YCODE";
            rep.FACECODE.DataField = "FACECODE";
            rep.TOTAMT.DataField   = "TOTAMT";
            rep.CGCODE.DataField   = "CGCODE";
            //-----------------------------------------
            // 화면 조건 표시 

            rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;
            // Other OutIn values give an empty condition label.
            if (cls.m_Condi.OutIn == enOutIn.All)
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (cls.m_Condi.OutIn == enOutIn.Out)
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (cls.m_Condi.OutIn == enOutIn.In)
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rep.lblSearchCondi.Text = "";
            }

            return rep;
        }
    }

    /// <summary>
    /// Holder handed to R_JROrderMain as object; SetData reads P_Ds and m_Condi from it.
    /// </summary>
    public class clsJROrderMain
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        private string aSubCap = string.Empty;

        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }

        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        /// <summary>
        /// Stores the arguments unchanged; a null table fails later in SetData.
        /// </summary>
        public clsJROrderMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
