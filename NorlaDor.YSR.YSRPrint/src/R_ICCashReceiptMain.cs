/*
 * Builds the monthly cash receipt report from a clsICCashReceiptMain. The constructor calls
 * SetData, which binds P_Ds to a new layout, hides the controls of columns the permission table
 * marks with AUTH "0", binds the three data fields and fills the two search labels. The finished
 * layout goes into use_ar and the position into usePosition.
 */
using System;

using System.Data;
using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Daily cash receipt issuance report for one month. It hides unauthorized columns and prints
    /// the month and visit type.
    /// </summary>
    public class R_ICCashReceiptMain : YSRGenReport
    {
        public R_ICCashReceiptMain(object _ds, string _position)
        {
            // SetData runs first, so a _ds of any other type throws InvalidCastException before
            // usePosition is set.
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICCashReceiptMain rep = new rep_FStatReps_ICCashReceiptMain();

            clsICCashReceiptMain ds = (clsICCashReceiptMain)ads;

            rep.DataSource = ds.P_Ds;
            DataTable dtAuth = new DataTable();
            // Each permission row carries COL and AUTH and is checked against every column of
            // P_Ds.
            dtAuth = YSRQueryCom.GetColumnAuth(ds.m_Condi);
            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = ds.P_Ds.Columns[i];
                    for (int k = 0; k < dtAuth.Rows.Count; k++)
                    {
                        DataRow row = dtAuth.Rows[k];
                        // The comparison is exact and case-sensitive, so a COL of "cashamt" does
                        // not hide the column CASHAMT.
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int j = 0; j < rep.Detail.Controls.Count; j++)
                            {
                                if (rep.Detail.Controls[j].Name == col.ColumnName)
                                    rep.Detail.Controls[j].Visible = false;
                            }
                            for (int j = 0; j < rep.PageHeader.Controls.Count; j++)
                            {
                                // Header titles are named by the lowercased column name, so hiding
                                // column ISSUECNT also hides the header control "issuecnt".
                                if (rep.PageHeader.Controls[j].Name == col.ColumnName.ToLower())
                                    rep.PageHeader.Controls[j].Visible = false;
                            }
                            // Only the first matching row is used for each column.
                            break;
                        }
                    }
                }
            }
            // Each field is bound to the column of the same name in P_Ds.
            rep.ISSUECNT.DataField = "ISSUECNT";
            rep.CASHAMT.DataField = "CASHAMT";
            rep.DAY.DataField = "DAY";
            // Only the month of StartDate is printed, e.g. "2024-03-15" becomes "2024-03"; EndDate
            // is not shown. A StartDate that cannot be parsed makes Convert.ToDateTime throw
            // FormatException.
            rep.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(ds.m_Condi.StartDate).ToString("yyyy-MM");
            // Any OutIn value other than the three listed leaves the condition line empty.
            if (ds.m_Condi.OutIn == YSRComClass.enOutIn.All)
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (ds.m_Condi.OutIn == YSRComClass.enOutIn.Out)
            {
                rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (ds.m_Condi.OutIn == YSRComClass.enOutIn.In)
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
}
