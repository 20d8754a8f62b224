/*
 * Configures the monthly ActiveReports layout for a clsICMonthTaxJsMain holder. The holder's table
 * is the data source, and data columns that the permission table marks with AUTH "0" are hidden in
 * the detail and page header bands. The bound counts and totals include the JABO, SANJAE and JAEHE
 * groups but not ILBANCNT, ILBANRECV or the BONNGY fields that R_ICMonthTaxJsBMain binds. The
 * labels show the month of StartDate and the OutIn condition. The constructor stores the result in
 * the inherited use_ar and then sets usePosition.
 */
using System;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICMonthTaxJsMain : YSRGenReport
    {
        public R_ICMonthTaxJsMain(Object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// A non-clsICMonthTaxJsMain argument throws InvalidCastException, and null throws
        /// NullReferenceException when P_Ds is first read.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICMonthTaxJSMain rp = new rep_FStatReps_ICMonthTaxJSMain();


            clsICMonthTaxJsMain clsAds = (clsICMonthTaxJsMain)ads;

            //DataSource
            rp.DataSource = clsAds.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRComClass.YSRQueryCom.GetColumnAuth(clsAds.m_Condi);

            // With no columns, or with no permission rows, no control is hidden.
            if (clsAds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    System.Data.DataColumn dc = clsAds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        System.Data.DataRow dr = dt.Rows[j];
                        // Example: COL=SANJAECNT with AUTH=0 hides detail control SANJAECNT and
                        // header control sanjaecnt. A permission row for a column absent from P_Ds
                        // is never reached, because the scan runs over the data columns.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail controls are matched by exact name and header labels by the
                            // lower-case name over the page header's own controls.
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
                            // The first matching row is enough, since duplicates would only repeat
                            // the same hiding.
                            break;
                        }
                    }
                }
            }

            // Every DataField repeats its control's name. Columns must carry these exact names to
            // fill the controls, and to be hidden by the permission step.
            rp.Day.DataField = "Day";
            rp.BOHUMCNT.DataField = "BOHUMCNT";
            rp.BOHOCNT.DataField = "BOHOCNT";
            rp.JABOCNT.DataField = "JABOCNT";       
            rp.SANJAECNT.DataField = "SANJAECNT";
            rp.JAEHECNT.DataField = "JAEHECNT";

            rp.BOHUMCHUNGGU.DataField = "BOHUMCHUNGGU";
            rp.BOHUMBONGY.DataField = "BOHUMBONGY";
            rp.BOHUMTOTJINRYOBI.DataField = "BOHUMTOTJINRYOBI";
            rp.BOHOCHUNGGU.DataField = "BOHOCHUNGGU";
            rp.BOHOBONGY.DataField = "BOHOBONGY";
            rp.BOHOTOTJINRYOBI.DataField = "BOHOTOTJINRYOBI";
            rp.JABOTOTJINRYOBI.DataField = "JABOTOTJINRYOBI";
            rp.SANJAETOTJINRYOBI.DataField = "SANJAETOTJINRYOBI";
            rp.JAEHETOTJINRYOBI.DataField = "JAEHETOTJINRYOBI";

            rp.CHUNGGU.DataField = "CHUNGGU";
            rp.BONGY.DataField = "BONGY";
            rp.TOTJINRYOBI.DataField = "TOTJINRYOBI";

            rp.CHA.DataField = "CHA";
            rp.SUMCHA.DataField = "SUMCHA";

            // Only the year and month of StartDate are printed. A start value that
            // Convert.ToDateTime cannot convert throws, so no report is built.
            rp.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsAds.m_Condi.StartDate).ToString("yyyy-MM");

            // All, Out and In each set a fixed label. Any other enOutIn value blanks
            // lblSearchCondi.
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
