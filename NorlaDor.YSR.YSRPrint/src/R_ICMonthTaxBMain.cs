/*
 * Prepares the monthly ActiveReports layout for a clsICMonthTaxBMain holder. The holder's table is
 * set as the data source first. Permission rows whose AUTH text is "0" then hide the matching
 * detail controls (same name) and page header controls (lower-case name). Nineteen controls are
 * bound to same-named columns. The labels show the month taken from m_Condi.StartDate and the
 * OutIn condition. The constructor assigns the built report to the inherited use_ar and only
 * afterwards stores usePosition.
 */
using System;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICMonthTaxBMain : YSRGenReport
    {
        public R_ICMonthTaxBMain(Object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// The argument has to be a clsICMonthTaxBMain. Other types throw InvalidCastException, and
        /// null throws NullReferenceException when P_Ds is read.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICMonthTaxBMain rp = new rep_FStatReps_ICMonthTaxBMain();


            clsICMonthTaxBMain clsAds = (clsICMonthTaxBMain)ads;

            //DataSource
            rp.DataSource = clsAds.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRComClass.YSRQueryCom.GetColumnAuth(clsAds.m_Condi);

            // With no data columns, or a permission table with no rows, nothing is hidden and
            // every control keeps its designed visibility.
            if (clsAds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    System.Data.DataColumn dc = clsAds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        System.Data.DataRow dr = dt.Rows[j];
                        // Example: COL=BONNGY with AUTH=0 hides detail control BONNGY and header
                        // control bonngy. ToLower follows the current culture, so header names
                        // must match that lower-case form. A DBNull AUTH or COL reads as an empty
                        // string and never matches.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail controls are matched by exact name, headers by the lower-case
                            // name over the page header's own controls.
                            for (int k = 0; k < rp.Detail.Controls.Count; k++)
                            {
                                if (rp.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    rp.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < rp.PageHeader.Controls.Count; k++)
                            {
                                if (rp.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    rp.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // The first matching row is enough, because a duplicate would only
                            // repeat the same hiding.
                            break;
                        }
                    }
                }
            }

            // Each control is bound to the column of the same name. Renaming a column means
            // changing this string and, for hiding to keep working, the detail control name and
            // the lower-case header name too.
            rp.Day.DataField = "Day";
            rp.BOHUMCNT.DataField = "BOHUMCNT";
            rp.BOHOCNT.DataField = "BOHOCNT";
            rp.ILBANCNT.DataField = "ILBANCNT";
            rp.BOHUMCHUNGGU.DataField = "BOHUMCHUNGGU";
            rp.BOHUMBONGY.DataField = "BOHUMBONGY";
            rp.BOHUMTOTJINRYOBI.DataField = "BOHUMTOTJINRYOBI";
            rp.BOHOCHUNGGU.DataField = "BOHOCHUNGGU";
            rp.BOHOBONGY.DataField = "BOHOBONGY";
            rp.BOHOTOTJINRYOBI.DataField = "BOHOTOTJINRYOBI";
            rp.ILBANRECV.DataField = "ILBANRECV";
            rp.CHUNGGU.DataField = "CHUNGGU";
            rp.BONGY.DataField = "BONGY";
            rp.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rp.CHA.DataField = "CHA";
            rp.SUMCHA.DataField = "SUMCHA";
            rp.BOHUMBONNGY.DataField = "BOHUMBONNGY";
            rp.BOHOBONNGY.DataField = "BOHOBONNGY";
            rp.BONNGY.DataField = "BONNGY";

            // Only the year and month of StartDate are printed; EndDate is not used here. A start
            // value that Convert.ToDateTime cannot convert throws, so no report is built. For
            // example, any day in month 07 prints as the year followed by -07.
            rp.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsAds.m_Condi.StartDate).ToString("yyyy-MM");

            // All, Out and In each select a fixed label. Any other enOutIn value leaves
            // lblSearchCondi empty.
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
