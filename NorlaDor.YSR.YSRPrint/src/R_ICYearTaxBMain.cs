/*
 * Builds rep_FStatReps_ICYearTaxBMain from a clsICYearTaxBMain bundle. SetData binds its table,
 * hides the Detail and PageHeader controls of columns with an AUTH "0" permission row and binds
 * ten text boxes by column name. It then prints the month of StartDate and the out/in choice. The
 * constructor runs this once and keeps the report in the inherited use_ar field.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICYearTaxBMain : YSRGenReport
    {
        public R_ICYearTaxBMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICYearTaxBMain rpt = new rep_FStatReps_ICYearTaxBMain();

            // Any object that is not a clsICYearTaxBMain throws InvalidCastException here.
            clsICYearTaxBMain clsDs = (clsICYearTaxBMain)ads;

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
                        // Only the first row with AUTH "0" for a column matters; the break below
                        // ends the search.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            // Header names are the lowercase column names.
                            for (int i = 0; i < rpt.Detail.Controls.Count; i++)
                            {
                                if (rpt.Detail.Controls[i].Name == dc.ColumnName)
                                {
                                    rpt.Detail.Controls[i].Visible = false;
                                }
                            }
                            for (int i = 0; i < rpt.PageHeader.Controls.Count; i++)
                            {
                                // Column RECVSUM matches the header control recvsum.
                                if (rpt.PageHeader.Controls[i].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[i].Visible = false;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            // Ten bindings; hidden controls are bound too, since hiding only cleared Visible.
            rpt.MONTH.DataField    = "MONTH";
            rpt.GUBUN.DataField    = "GUBUN";
            rpt.BOHUMCNT.DataField = "BOHUMCNT";
            rpt.BOHOCNT.DataField  = "BOHOCNT";
            rpt.ILBANCNT.DataField = "ILBANCNT";
            rpt.CNTSUM.DataField   = "CNTSUM";
            rpt.RECVBOHUM.DataField = "RECVBOHUM";
            rpt.RECVBOHO.DataField  = "RECVBOHO";
            rpt.RECVILBAN.DataField = "RECVILBAN";
            rpt.RECVSUM.DataField   = "RECVSUM";

            // The "yyyy-MM" format drops the day of StartDate, so the label shows the year and
            // month only; EndDate is not printed.
            rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsDs.m_Condi.StartDate).ToString("yyyy-MM");

            // Any OutIn other than All, Out or In empties the label.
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
}
