/*
 * Builds a printable report for the JRNGYMain statistics from a clsJRNGYMain holder. The
 * constructor calls SetData, which binds the holder's table to the report and hides detail
 * controls and their header labels for columns that the column-authority table marks with AUTH
 * "0". When the flag from YSRTrTable.IsExistFACECodeInBASECODE is set, the YCODE column and its
 * label are hidden as well. SetData then binds the fields and fills the date and
 * outpatient/inpatient condition labels.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRNGYMain : YSRGenReport
    {
        /// <summary>
        /// The report is built inside the constructor and stored in the inherited use_ar, so it is
        /// already bound, filtered and captioned when construction ends; _position is only stored
        /// in usePosition.
        /// </summary>
        public R_JRNGYMain(object _ds, string _position)
        {
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JRNGYMain rep = new rep_FStatReps_JRNGYMain();

            // Read once, before any loop; its value decides for the whole report whether YCODE
            // auth rows hide the YCODE column.
            bool IsExiteSANKEY = YSRTrTable.IsExistFACECodeInBASECODE();

            // The cast throws InvalidCastException unless ads is a clsJRNGYMain, and P_Ds must be
            // non-null because its Columns are read below.
            clsJRNGYMain cls = (clsJRNGYMain)ads;

            rep.DataSource = cls.P_Ds;

            //----------------------------------------------------------
            // 필드 유무 처리 
            //----------------------------------------------------------
            System.Data.DataTable dt = new System.Data.DataTable();
            // Each returned row names a column in COL and a permission in AUTH; both are compared
            // as strings, so a column is hidden only when AUTH formats to exactly "0".
            dt = YSRQueryCom.GetColumnAuth(cls.m_Condi);

            if (cls.P_Ds.Columns.Count > 0) // 필드가 1개 이상이면.
            {
                // Example: data column TOTAMT with an auth row COL=TOTAMT, AUTH=0 hides the Detail
                // control named TOTAMT and the header control named lbtotamt; the name match is
                // case-sensitive, so a control named Totamt would stay visible.
                for (int i = 0; i < cls.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = cls.P_Ds.Columns[i];

                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow row = dt.Rows[j];

                        // When the flag is set, an auth row for YCODE hides the YCODE column
                        // whatever its AUTH value, then moves on to the next auth row for this
                        // data column; an auth row earlier in the table can still hide the column
                        // first.
                        if (IsExiteSANKEY == true && row["COL"].ToString().Equals("YCODE"))
                        {
                            // This branch runs once per data column for each YCODE auth row, even
                            // when P_Ds has no YCODE column; hiding an already hidden control
                            // changes nothing.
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
                            // The YCODE row is not checked against AUTH; scanning continues with
                            // the remaining auth rows.
                            continue;
                        }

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
                            // Only the first matching auth row for a data column is acted on;
                            // later duplicates for that column are never read.
                            break;
                        }
                    }
                }
            }
            //----------------------------------------------------------

            rep.YCODE.DataField = "YCODE";
            // Binding does not depend on visibility, so a control hidden above still gets its
            // DataField here.
            rep.YNAME.DataField = "YNAME";
            rep.TOTCNT.DataField = "TOTCNT";
            rep.FACECODE.DataField = "FACECODE";
            rep.TOTAMT.DataField = "TOTAMT";
            //-----------------------------------------
            // 화면 조건 표시 

            rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;
            // An OutIn value other than All, Out or In leaves the condition label empty.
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
    /// Carries the result table, the search condition and a caption from the caller into SetData,
    /// which reads only P_Ds and m_Condi.
    /// </summary>
    public class clsJRNGYMain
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
        /// Stores the three arguments as given; a null _ds later fails in SetData when its Columns
        /// are read.
        /// </summary>
        public clsJRNGYMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
