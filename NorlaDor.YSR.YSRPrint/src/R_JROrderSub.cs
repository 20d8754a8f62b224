/*
 * Builds the per-period usage report for one prescription from a clsJROrderSub holder. The
 * constructor calls SetData, which binds the holder's table to a new layout and hides each column
 * whose authority row has AUTH "0", along with its "lb"-prefixed header label. It then binds five
 * fields and writes the date range, the prescription caption and the outpatient/inpatient label.
 * The caption is printed whole when it is "합계"; otherwise the fourth "¿"-separated part is
 * printed.
 */
using System;
using System.Data;

using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Per-period usage for a prescription chosen on the main report.
    /// </summary>
    public class R_JROrderSub : YSRGenReport
    {
        /// <summary>
        /// SetData runs first, so use_ar holds a finished report before usePosition is set; passing
        /// anything other than clsJROrderSub throws on the cast.
        /// </summary>
        public R_JROrderSub(object _ds, string _position)
        {
            use_ar = this.SetData(_ds);
            this.usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_JROrderSub rep = new rep_FStatReps_JROrderSub();

            clsJROrderSub cls = (clsJROrderSub)ads;

            rep.DataSource = cls.P_Ds;

            //----------------------------------------------------------
            // 필드 유무 처리 
            //----------------------------------------------------------
            System.Data.DataTable dt = new System.Data.DataTable();
            // Replaces the empty table created above with the authority rows for this condition.
            dt = YSRQueryCom.GetColumnAuth(cls.m_Condi);

            // P_Ds must be non-null here; a table with zero columns leaves every control visible.
            if (cls.P_Ds.Columns.Count > 0) // 필드가 1개 이상이면.
            {
                for (int i = 0; i < cls.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = cls.P_Ds.Columns[i];

                    // Rows with an AUTH value other than "0" don't stop the scan, so a later AUTH
                    // "0" row for the same column still hides it.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow row = dt.Rows[j];

                        // AUTH "0" hides the column and its header label "lb" plus the lower-cased
                        // name.
                        if ((row["AUTH"].ToString().Equals("0")) && (row["COL"].ToString().Equals(col.ColumnName)))
                        {
                            for (int colcnt = 0; colcnt < rep.Detail.Controls.Count; colcnt++) // 보고서의 컨트롤을 쫙 돌면서
                            {
                                // Names are compared exactly and case-sensitively against the
                                // column name.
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
                            // Stops scanning authority rows for this column once it has been
                            // hidden.
                            break;
                        }
                    }
                }
            }

            //----------------------------------------------------------

            rep.JSDATE.DataField = "JSDATE";
            rep.USECNT.DataField = "USECNT";
            rep.USEDAY.DataField = "USEDAY";
            rep.USEAMT.DataField = "USEAMT";
            rep.ORDERCNT.DataField = "ORDERCNT";
            //-----------------------------------------
            // 화면 조건 표시 

            rep.lblSearchDate.Text = "[조 회 일] " + cls.m_Condi.StartDate + "~" + cls.m_Condi.EndDate;

            // Empty sub-caption leaves lblSubCap unchanged.
            if( cls.m_SubCap != string.Empty )
            {
                // A null caption passes the empty check above, fails this equality and then throws
                // inside Split.
                if( cls.m_SubCap == "합계" )
                {
                    rep.lblSubCap.Text = "[처방] " + cls.m_SubCap;
                }
                else
                {
                    // Unlike R_JRNGYSub, this caption is "¿"-separated and the fourth part is
                    // shown; fewer than four parts throws.
                    string[] a = cls.m_SubCap.Split(new string[]{ "¿" }, System.StringSplitOptions.None );

                    // Only the fourth part is printed; e.g. "a¿b¿c¿D¿E" shows "[처방] D", and any
                    // text after the fourth separator is dropped.
                    rep.lblSubCap.Text = "[처방] " + a[3];
                }
            }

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
                // OutIn values outside the three handled leave this label blank.
                rep.lblSearchCondi.Text = "";
            }

            return rep;
        }
    }

    /// <summary>
    /// Input holder for R_JROrderSub; values are stored as passed, and only those set before the
    /// report is constructed reach it, since the constructor reads them once.
    /// </summary>
    public class clsJROrderSub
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

        public clsJROrderSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
