/*
 * Builds the JRNGYSub detail report from a clsJRNGYSub holder. SetData binds the holder's table
 * and hides each column that the authority table marks with AUTH "0". It then binds six fields and
 * sets the date label, a prescription caption taken from m_SubCap, and the outpatient/inpatient
 * label. No YCODE flag is checked here.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_JRNGYSub : YSRGenReport
    {
        /// <summary>
        /// SetData runs inside the constructor and its result goes to the inherited use_ar;
        /// _position is only stored.
        /// </summary>
        public R_JRNGYSub(object _ds, string _position)
        {
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JRNGYSub rep = new rep_FStatReps_JRNGYSub();

            // Throws InvalidCastException for any other holder type; P_Ds must be non-null.
            clsJRNGYSub cls = (clsJRNGYSub)ads;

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

                        // Here the header control to hide carries the lowercase column name with
                        // no prefix, e.g. column USEAMT hides header control useamt.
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
                            // Stops at the first matching auth row for this column, so later
                            // duplicates have no effect.
                            break;
                        }
                    }
                }
            }

            //----------------------------------------------------------

            rep.JSDATE.DataField = "JSDATE";
            // These six fields are bound whether or not their controls were hidden above.
            rep.USECNT.DataField = "USECNT";
            rep.USEDAY.DataField = "USEDAY";
            rep.USEAMT.DataField = "USEAMT";
            rep.ORDERCNT.DataField = "ORDERCNT";
            rep.USETOTAMT.DataField = "USETOTAMT";
            //-----------------------------------------
            // 화면 조건 표시 

            rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;

            // An empty caption leaves lblSubCap unchanged.
            if( cls.m_SubCap != string.Empty )
            {
                if( cls.m_SubCap == "합계" )
                {
                    rep.lblSubCap.Text = "[처방] " + cls.m_SubCap;
                }
                else
                {
                    // Any other caption is split on '|' and its third piece is shown, so it needs
                    // at least two separators: "x|y|z" becomes "[처방] z", while fewer pieces throw
                    // IndexOutOfRangeException.
                    string[] a = cls.m_SubCap.Split(new char[] { '|' } );

                    rep.lblSubCap.Text = "[처방] " + a[2];
                }
            }


            // A value outside All, Out and In leaves the label blank.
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
    /// Holder passed as object to R_JRNGYSub; m_SubCap drives the prescription caption, and P_Ds
    /// and m_Condi feed binding and the date label.
    /// </summary>
    public class clsJRNGYSub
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

        public clsJRNGYSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
