/*
 * Builds a per-date count report from a clsJRSanjungMain holder. SetData binds the holder's table
 * and hides each column whose authority row has AUTH "0", together with a header control named by
 * the bare lower-cased column name. It then binds the date and count fields and prints the date
 * range. It sets no outpatient/inpatient label and never reads the caption.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Prenatal count per date; no outpatient/inpatient line is printed.
    /// </summary>
    public class R_JRSanjungMain : YSRGenReport
    {
        public R_JRSanjungMain(object _ds, string _position)
        {
            // SetData finishes the report before usePosition is set; any data object that isn't
            // clsJRSanjungMain throws on the cast.
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JRSanjungMain rep = new rep_FStatReps_JRSanjungMain();

            clsJRSanjungMain cls = (clsJRSanjungMain)ads;

            rep.DataSource = cls.P_Ds;

            //----------------------------------------------------------
            // 필드 유무 처리 
            //----------------------------------------------------------
            System.Data.DataTable dt = new System.Data.DataTable();
            // The authority table for this condition replaces the empty one allocated above.
            dt = YSRQueryCom.GetColumnAuth(cls.m_Condi);

            // P_Ds has to be non-null, since its Columns are read; with zero columns nothing is
            // hidden.
            if (cls.P_Ds.Columns.Count > 0) // 필드가 1개 이상이면.
            {
                for (int i = 0; i < cls.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = cls.P_Ds.Columns[i];

                    // Any authority row naming the column with AUTH "0" hides it; other AUTH
                    // values let the scan continue to later rows.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow row = dt.Rows[j];

                        // AUTH "0" hides the column; its header label must be named the bare
                        // lower-cased column name, e.g. jscnt.
                        if ((row["AUTH"].ToString().Equals("0")) && (row["COL"].ToString().Equals(col.ColumnName)))
                        {
                            for (int colcnt = 0; colcnt < rep.Detail.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                // A detail control is hidden only if its name equals the column
                                // name exactly, including case.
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
                            // Ends the scan for this column once it is hidden.
                            break;
                        }
                    }
                }
            }
            //----------------------------------------------------------

            rep.JSDATE.DataField = "JSDATE";
            rep.JSCNT.DataField = "JSCNT";
            //-----------------------------------------
            // 화면 조건 표시 

            rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;

            // No label other than the date range is written, so the rest keep their designed text.
            return rep;
        }
    }

    /// <summary>
    /// Holds the table, condition and caption as passed; m_SubCap is carried but R_JRSanjungMain
    /// does not read it.
    /// </summary>
    public class clsJRSanjungMain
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

        public clsJRSanjungMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
