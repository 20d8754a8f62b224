/*
 * Turns a clsICIwSumMain holder into a configured ActiveReports layout. The holder's table becomes
 * the data source, and any column that the permission table marks with AUTH "0" is hidden in both
 * the detail and page header bands. Six controls are then bound to their columns, and a date-range
 * label is filled. The constructor calls SetData first and stores the finished report in the
 * inherited use_ar, then records the position string in usePosition, which SetData never reads.
 */
using System;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICIwSumMain : YSRGenReport
    {
        public R_ICIwSumMain(Object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// The argument must be a clsICIwSumMain. Any other type throws InvalidCastException, and
        /// null passes the cast but throws NullReferenceException at the first P_Ds access.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICIwSumMain rp = new rep_FStatReps_ICIwSumMain();


            clsICIwSumMain clsAds = (clsICIwSumMain)ads;

            //DataSource
            rp.DataSource = clsAds.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRComClass.YSRQueryCom.GetColumnAuth(clsAds.m_Condi);

            if (clsAds.P_Ds.Columns.Count > 0)
            {
                // Each data column is checked against the permission rows until the first row
                // whose AUTH text is "0" and whose COL equals the column name, compared
                // case-sensitively. For example, a row COL=SUMINCOME, AUTH=0 hides detail control
                // SUMINCOME and header control sumincome, while UDEPT, with no such row, stays
                // visible.
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    System.Data.DataColumn dc = clsAds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        System.Data.DataRow dr = dt.Rows[j];
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < rp.Detail.Controls.Count; k++)
                            {
                                if (rp.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    rp.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < rp.PageHeader.Controls.Count; k++)
                            {
                                // The header band is scanned with its own index over its own controls.
                                if (rp.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    rp.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // Leaving at the first match loses nothing, because another matching
                            // row for the same column would only set Visible to false again.
                            break;
                        }
                    }
                }
            }

            rp.UDEPT.DataField = "UDEPT";
            rp.AVGIWDATE.DataField = "AVGIWDATE";
            rp.AVGPAINCOME.DataField = "AVGPAINCOME";
            rp.AVGDAYINCOME.DataField = "AVGDAYINCOME";
            rp.SUMINCOME.DataField = "SUMINCOME";
            rp.PACNT.DataField = "PACNT";

            // StartDate and EndDate are joined as they are, start~end, with no date formatting
            // applied.
            rp.lblSearchDate.Text = "[조 회 일] " + clsAds.m_Condi.StartDate + "~" + clsAds.m_Condi.EndDate;

            return rp;
        }
    }
}
