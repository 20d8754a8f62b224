/*
 * Builds a monthly report from a clsICPerMonthMain bundle in the same sequence as
 * R_ICPerMonthIncludeTaxMain. SetData binds the table to a new rep_FStatReps_ICPerMonthMain, hides
 * the controls of columns with an AUTH "0" permission row, binds fourteen text boxes and sets the
 * month and out/in labels. It differs only in lacking the TOTTAXJINRYOBI, TAXBILL and TAXCARD
 * bindings. clsICPerMonthMain carries the table, the search condition and a caption into SetData,
 * which reads them once during construction.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICPerMonthMain : YSRGenReport
    {
        public R_ICPerMonthMain(object _ds, string _position)
        {
            // The report is built eagerly here, so every value SetData reads must already be set
            // on the bundle.
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPerMonthMain rpt = new rep_FStatReps_ICPerMonthMain();

            clsICPerMonthMain clsDs = (clsICPerMonthMain)ads;

            rpt.DataSource = clsDs.P_Ds;

            DataTable dt = new DataTable();
            // The permission rows come from the same search condition that fills the labels, so
            // the hidden columns follow m_Condi. The nested scan checks every table column against
            // the permission rows until a hiding match is found.
            dt = YSRQueryCom.GetColumnAuth(clsDs.m_Condi);
            // A table with no columns skips the permission pass and hides nothing; a null table
            // throws at this Columns access.
            if (clsDs.P_Ds.Columns.Count > 0)
            {
                for (int j = 0; j < clsDs.P_Ds.Columns.Count; j++)
                {
                    DataColumn dc = clsDs.P_Ds.Columns[j];
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        DataRow dr = dt.Rows[k];
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            // Header controls carry lowercase names.
                            for (int i = 0; i < rpt.Detail.Controls.Count; i++)
                            {
                                if (rpt.Detail.Controls[i].Name == dc.ColumnName)
                                {
                                    rpt.Detail.Controls[i].Visible = false;
                                }
                            }
                            for (int i = 0; i < rpt.PageHeader.Controls.Count; i++)
                            {
                                // For column PACNT this finds pacnt. The comparison is exact after
                                // lowering, so a header control named Pacnt stays visible.
                                if (rpt.PageHeader.Controls[i].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[i].Visible = false;
                                }
                            }
                            // Only the inner AUTH loop ends here; the outer loop moves on to the
                            // next table column.
                            break;
                        }
                    }
                }
            }

            // These fourteen bindings run after the hiding pass; hidden controls are bound too but
            // not displayed.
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

            // Convert.ToDateTime followed by the "yyyy-MM" format drops the day, so the label
            // shows only the year and month of StartDate; EndDate is not printed.
            rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsDs.m_Condi.StartDate).ToString("yyyy-MM");

            // OutIn values other than All, Out and In fall through to the final branch and print
            // an empty condition label.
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
    /// Carries the query table, the search condition and a caption into R_ICPerMonthMain.SetData.
    /// Its properties only wrap the three fields with no checks, so null values pass straight
    /// through to SetData.
    /// </summary>
    public class clsICPerMonthMain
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

        public clsICPerMonthMain(DataTable _ds, YSRStatSearchCondi _Condi, String _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
