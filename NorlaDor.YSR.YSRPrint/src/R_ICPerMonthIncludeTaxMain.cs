/*
 * Builds a monthly report from a clsICPerMonthIncludeTaxMain bundle. The constructor runs SetData,
 * which binds the bundle's DataTable to a new rep_FStatReps_ICPerMonthIncludeTaxMain. It then
 * hides the controls of columns that YSRQueryCom.GetColumnAuth flags with AUTH "0", binds
 * seventeen text boxes to same-named columns and fills the two search labels from the condition.
 * The report and the position string are kept in fields inherited from YSRGenReport. The bundle
 * class only carries the table, the condition and a caption into SetData.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICPerMonthIncludeTaxMain : YSRGenReport
    {
        /// <summary>
        /// SetData runs inside the constructor, so a wrong bundle type, a null table or a null
        /// condition throws here and no report object is returned.
        /// </summary>
        public R_ICPerMonthIncludeTaxMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// Casts its argument to clsICPerMonthIncludeTaxMain, so any other type throws
        /// InvalidCastException before any data is bound.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPerMonthIncludeTaxMain rpt = new rep_FStatReps_ICPerMonthIncludeTaxMain();

            clsICPerMonthIncludeTaxMain clsDs = (clsICPerMonthIncludeTaxMain)ads;

            rpt.DataSource = clsDs.P_Ds;

            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(clsDs.m_Condi);
            if (clsDs.P_Ds.Columns.Count > 0)
            {
                for (int j = 0; j < clsDs.P_Ds.Columns.Count; j++)
                {
                    DataColumn dc = clsDs.P_Ds.Columns[j];
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        DataRow dr = dt.Rows[k];
                        // COL is matched case-sensitively to the column name, and AUTH is compared
                        // through ToString, so an integer 0 and the text "0" both hide the column.
                        // A matching row with another AUTH value leaves the column shown, and the
                        // scan goes on.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int i = 0; i < rpt.Detail.Controls.Count; i++)
                            {
                                // Every Detail control whose name equals the column name exactly
                                // is hidden, not just the first.
                                if (rpt.Detail.Controls[i].Name == dc.ColumnName)
                                {
                                    rpt.Detail.Controls[i].Visible = false;
                                }
                            }
                            for (int i = 0; i < rpt.PageHeader.Controls.Count; i++)
                            {
                                if (rpt.PageHeader.Controls[i].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[i].Visible = false;
                                }
                            }
                            // Stops at the first hiding row for this column, so duplicate
                            // permission rows cause no repeated control scans.
                            break;
                        }
                    }
                }
            }

            // Hiding only clears Visible, so hidden controls are still bound here; each DataField
            // names the P_Ds column its text box reads.
            rpt.UDEPTHAN.DataField     = "UDEPTHAN";
            rpt.TOTJINRYOBI.DataField  = "TOTJINRYOBI";
            rpt.CHUNGGU.DataField      = "CHUNGGU";
            rpt.RECVMONEY.DataField    = "RECVMONEY";
            rpt.BONGY.DataField        = "BONGY";
            rpt.BONNGY.DataField       = "BONNGY";
            rpt.CHO.DataField          = "CHO";
            rpt.JAE.DataField          = "JAE";
            rpt.PACNT.DataField        = "PACNT";
            rpt.PERJINRYOBI.DataField  = "PERJINRYOBI";
            rpt.PERCHUNGGU.DataField   = "PERCHUNGGU";
            rpt.BILLAMT.DataField      = "BILLAMT";
            rpt.CARDAMT.DataField      = "CARDAMT";
            rpt.TOTPRICE.DataField     = "TOTPRICE";
            rpt.TOTTAXJINRYOBI.DataField = "TOTTAXJINRYOBI";
            rpt.TAXBILL.DataField      = "TAXBILL";
            rpt.TAXCARD.DataField      = "TAXCARD";

            // Only the year and month of StartDate are shown, so every day of a month gives the
            // same label. A value that Convert.ToDateTime cannot convert throws here.
            rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsDs.m_Condi.StartDate).ToString("yyyy-MM");

            // All, Out and In each get their own label text; any other OutIn value blanks the
            // label.
            if (clsDs.m_Condi.OutIn == enOutIn.All)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (clsDs.m_Condi.OutIn == enOutIn.Out)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (clsDs.m_Condi.OutIn == enOutIn.In)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rpt.lblSearchCondi.Text = "";
            }
            return rpt;
        }
    }

    /// <summary>
    /// SetData reads P_Ds and m_Condi once, so replacing P_Ds after the report is built does not
    /// rebind it; the report's DataSource keeps the table passed at construction.
    /// </summary>
    public class clsICPerMonthIncludeTaxMain
    {
        DataTable useDs;
        YSRStatSearchCondi aCondi;
        String aSubCap = String.Empty;

        public DataTable P_Ds
        {
            set
            {
                useDs = value;
            }
            get
            {
                return useDs;
            }
        }

        public YSRStatSearchCondi m_Condi
        {
            set
            {
                aCondi = value;
            }
            get
            {
                return aCondi;
            }
        }

        public String m_SubCap
        {
            set
            {
                aSubCap = value;
            }
            get
            {
                return aSubCap;
            }
        }

        public clsICPerMonthIncludeTaxMain(DataTable _ds, YSRStatSearchCondi _Condi, String _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
