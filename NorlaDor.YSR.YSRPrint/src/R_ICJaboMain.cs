/*
 * Builds the ActiveReports layout for a clsICJaboMain holder. The holder's table becomes the data
 * source, and columns that the permission table marks with AUTH "0" are hidden in the detail and
 * page header bands. Five controls are bound to same-named columns, and two labels are set: one
 * with the date range and one with a condition chosen from m_Condi.OutIn. The constructor runs
 * SetData and stores the result in the inherited use_ar before it records usePosition.
 */
using System;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICJaboMain : YSRGenReport
    {
        public R_ICJaboMain(Object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// The argument must be a clsICJaboMain. Another type throws InvalidCastException, and null
        /// throws NullReferenceException on the first P_Ds access.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICJaboMain rp = new rep_FStatReps_ICJaboMain();

            clsICJaboMain clsAds = (clsICJaboMain)ads;

            //DataSource
            rp.DataSource = clsAds.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRComClass.YSRQueryCom.GetColumnAuth(clsAds.m_Condi);

            if (clsAds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    System.Data.DataColumn dc = clsAds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        System.Data.DataRow dr = dt.Rows[j];
                        // AUTH and COL are compared as text. A DBNull value becomes an empty
                        // string and never matches, and rows naming columns absent from P_Ds have
                        // no effect. Example: COL=PACNT, AUTH=0 hides detail control PACNT and
                        // header control pacnt.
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
                                // Header controls are scanned with their own index and must carry
                                // the lower-case column name.
                                if (rp.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    rp.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // Only the first matching row counts, since further rows for the same
                            // column would repeat the same hiding.
                            break;
                        }
                    }
                }
            }

            rp.U_NAME.DataField = "U_NAME";
            rp.PACNT.DataField = "PACNT";
            rp.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rp.CHUNGGU.DataField = "CHUNGGU";
            rp.BONNGY.DataField = "BONNGY";

            // The start and end values are concatenated unformatted around a tilde.
            rp.lblSearchDate.Text = "[조 회 기 간] " + clsAds.m_Condi.StartDate + "~" + clsAds.m_Condi.EndDate;

            // Each of All, Out and In selects its own fixed label. Any other enOutIn value sets
            // lblSearchCondi to an empty string, so the label always ends up assigned.
            if (clsAds.m_Condi.OutIn == enOutIn.All)
            {
                rp.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (clsAds.m_Condi.OutIn == enOutIn.Out)
            {
                rp.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (clsAds.m_Condi.OutIn == enOutIn.In)
            {
                rp.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rp.lblSearchCondi.Text = "";
            }

            return rp;
        }
    }
}
