/*
 * Builds the JRSinjangMain report from a clsJRSinjangMain holder. SetData binds the table, hides
 * detail controls and lowercase-named header controls for columns whose authority row has AUTH
 * "0", binds two fields, and sets the date label.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRSinjangMain : YSRGenReport
    {
        /// <summary>
        /// The report is built by SetData during construction and stored in the inherited use_ar.
        /// </summary>
        public R_JRSinjangMain(object _ds, string _position)
        {
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JRSinjangMain rep = new rep_FStatReps_JRSinjangMain();

            // Throws InvalidCastException for any other type; P_Ds must be non-null.
            clsJRSinjangMain cls = (clsJRSinjangMain)ads;

            rep.DataSource = cls.P_Ds;

            //----------------------------------------------------------
            // 필드 유무 처리 
            //----------------------------------------------------------
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRQueryCom.GetColumnAuth(cls.m_Condi);

            if (cls.P_Ds.Columns.Count > 0) // 필드가 1개 이상이면.
            {
                for (int i = 0; i < cls.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = cls.P_Ds.Columns[i];

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow row = dt.Rows[j];

                        // Example: data column JSCNT with auth row COL=JSCNT, AUTH=0 hides Detail
                        // control JSCNT and header control jscnt; comparison is case-sensitive.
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
                                // The header band is scanned with its own index over its own controls.
                                if (rep.PageHeader.Controls[colcnt].Name == col.ColumnName.ToLower())
                                {
                                    rep.PageHeader.Controls[colcnt].Visible = false;
                                }
                            }
                            // Later auth rows for the same column are skipped.
                            break;
                        }
                    }
                }
            }
            //----------------------------------------------------------

            rep.JSDATE.DataField = "JSDATE";
            // Only two fields are bound, and no outpatient/inpatient or caption label is set in
            // this report.
            rep.JSCNT.DataField = "JSCNT";
            //-----------------------------------------
            // 화면 조건 표시 

            rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;

            return rep;
        }
    }
}
