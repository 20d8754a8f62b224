/*
 * Builds a per-prescription detail report that lists patient rows for one prescription. The
 * constructor runs SetData at once, and SetData does the following in order: it casts the data
 * object to clsJROrderDetail, binds the object's table to a new layout, and hides detail and
 * header controls for columns whose column-authority row has AUTH "0". It then binds the six
 * fields and fills the caption, date and outpatient/inpatient labels from the condition.
 * clsJROrderDetail only carries the table, condition and caption, so all three must be set before
 * the report is constructed.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 처방명별 상번+환자
    /// </summary>
    public class R_JROrderDetail : YSRGenReport
    {
        /// <summary>
        /// use_ar is assigned from SetData before usePosition is set, so the report is fully built
        /// once construction returns; a data object of any other type throws InvalidCastException
        /// from the cast in SetData.
        /// </summary>
        public R_JROrderDetail(object _ds, string _position)
        {
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JROrderDetail rep = new rep_FStatReps_JROrderDetail();

            clsJROrderDetail cls = (clsJROrderDetail)ads;

            rep.DataSource = cls.P_Ds;

            //----------------------------------------------------------
            // 필드 유무 처리 
            //----------------------------------------------------------
            System.Data.DataTable dt = new System.Data.DataTable();
            // The empty table allocated above is discarded; the authority rows for the current
            // condition replace it, and each is read through its COL and AUTH fields.
            dt = YSRQueryCom.GetColumnAuth(cls.m_Condi);

            // P_Ds must not be null, since its Columns are read here; with no columns nothing is
            // hidden.
            if (cls.P_Ds.Columns.Count > 0) // 필드가 1개 이상이면.
            {
                for (int i = 0; i < cls.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = cls.P_Ds.Columns[i];

                    // A column is hidden if any authority row names it with AUTH "0"; rows with
                    // another AUTH value are passed over and the scan goes on.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow row = dt.Rows[j];

                        // AUTH "0" hides the column, with the header label named "lb" plus the
                        // lower-cased column name, e.g. lbdjsdate for DJSDATE.
                        if ((row["AUTH"].ToString().Equals("0")) && (row["COL"].ToString().Equals(col.ColumnName)))
                        {
                            for (int colcnt = 0; colcnt < rep.Detail.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                // Detail controls are matched by exact, case-sensitive name, so a
                                // control named Cno would not be hidden for column CNO.
                                if (rep.Detail.Controls[colcnt].Name == col.ColumnName)
                                {
                                    rep.Detail.Controls[colcnt].Visible = false;
                                }
                            }
                            for (int colcnt = 0; colcnt < rep.PageHeader.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rep.PageHeader.Controls[colcnt].Name == "lb" + col.ColumnName.ToLower())
                                {
                                    rep.PageHeader.Controls[colcnt].Visible = false;
                                }
                            }
                            // Once the column is hidden, the remaining authority rows for it are
                            // skipped.
                            break;
                        }
                    }
                }
            }
            //----------------------------------------------------------

            rep.PATIENT.DataField = "PATIENT";
            rep.CNO.DataField = "CNO";
            rep.DJSDATE.DataField = "DJSDATE";
            rep.DUSECNT.DataField = "DUSECNT";
            rep.DUSEDAY.DataField = "DUSEDAY";
            rep.DUSEAMT.DataField = "DUSEAMT";
            //-----------------------------------------
            // 화면 조건 표시 
            if (cls.m_SubCap != "¿¿¿, 합계")
            {
                // Reached only when the caption differs from the exact total string; for that
                // string this whole block is skipped, so the caption, date and filter labels all
                // keep their designed text. A null caption reaches here and throws inside Split.
                string sLabel = "[처방] ";

                // Splits on "¿" and reads the fourth part, so any other caption needs at least
                // three separators or this throws; e.g. "a¿b¿c¿X, 합계" shows "[처방] X".
                string[] ar = cls.m_SubCap.Split( new string[]{ "¿" }, System.StringSplitOptions.None );
                // ar[3] holds only the text between the third and fourth separators, e.g.
                // "a¿b¿c¿X¿Y" shows X; Replace strips the ", 합계" suffix wherever it appears in
                // that part.
                string ar_new = ar[3].Replace(", 합계","");
                rep.lblSubCap.Text = sLabel + ar_new;


                //----------------------------------------------------------

                rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;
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
                    // Any OutIn value other than the three handled blanks the filter label.
                    rep.lblSearchCondi.Text = "";
                }
            }

            return rep;
        }
    }

    /// <summary>
    /// Plain holder for the report's input; each value passed to the constructor is stored as
    /// given, with no checks.
    /// </summary>
    public class clsJROrderDetail
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        /// <summary>
        /// The empty default is overwritten by the constructor, so a null caption passed in stays
        /// null.
        /// </summary>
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

        public clsJROrderDetail(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
