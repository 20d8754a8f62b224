/*
 * Configures the monthly ActiveReports layout for a clsICMonthTaxJsBMain holder. P_Ds becomes the
 * data source. Columns that GetColumnAuth returns with AUTH "0" are hidden in the detail band by
 * exact name and in the page header by lower-case name. Controls are bound to same-named columns:
 * the counts and totals that R_ICMonthTaxBMain binds, plus the JABO, SANJAE and JAEHE counts and
 * totals. The month label comes from StartDate and the condition label from OutIn. The constructor
 * fills the inherited use_ar before it records usePosition.
 */
using System;

using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICMonthTaxJsBMain : YSRGenReport
    {
        public R_ICMonthTaxJsBMain(Object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        /// <summary>
        /// The argument must be a clsICMonthTaxJsBMain. Any other type throws InvalidCastException,
        /// and null throws NullReferenceException on P_Ds.
        /// </summary>
        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICMonthTaxJSBMain rp = new rep_FStatReps_ICMonthTaxJSBMain();


            clsICMonthTaxJsBMain clsAds = (clsICMonthTaxJsBMain)ads;

            //DataSource
            rp.DataSource = clsAds.P_Ds;

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = YSRComClass.YSRQueryCom.GetColumnAuth(clsAds.m_Condi);

            // An empty column set, or an empty permission table, leaves every control visible as
            // designed.
            if (clsAds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < clsAds.P_Ds.Columns.Count; i++)
                {
                    System.Data.DataColumn dc = clsAds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        System.Data.DataRow dr = dt.Rows[j];
                        // Example: COL=JABOCNT with AUTH=0 hides detail control JABOCNT and header
                        // control jabocnt. COL is compared case-sensitively, so COL=jabocnt would
                        // match nothing.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail controls are matched by exact name and headers by the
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
                            // One match settles a column, since further matching rows would set
                            // the same controls invisible again.
                            break;
                        }
                    }
                }
            }

            // Each DataField equals its control's name. Renaming a column means changing this
            // string as well as the control names used for hiding.
            rp.Day.DataField = "Day";
            rp.BOHUMCNT.DataField = "BOHUMCNT";
            rp.BOHOCNT.DataField = "BOHOCNT";
            rp.JABOCNT.DataField = "JABOCNT";
            rp.SANJAECNT.DataField = "SANJAECNT";
            rp.JAEHECNT.DataField = "JAEHECNT";

            // ILBANCNT, ILBANRECV and the three BONNGY fields are bound in this layout but not in
            // R_ICMonthTaxJsMain.
            rp.ILBANCNT.DataField = "ILBANCNT";

            rp.BOHUMCHUNGGU.DataField = "BOHUMCHUNGGU";
            rp.BOHUMBONGY.DataField = "BOHUMBONGY";
            rp.BOHUMTOTJINRYOBI.DataField = "BOHUMTOTJINRYOBI";
            rp.BOHOCHUNGGU.DataField = "BOHOCHUNGGU";
            rp.BOHOBONGY.DataField = "BOHOBONGY";
            rp.BOHOTOTJINRYOBI.DataField = "BOHOTOTJINRYOBI";
            rp.JABOTOTJINRYOBI.DataField = "JABOTOTJINRYOBI";
            rp.SANJAETOTJINRYOBI.DataField = "SANJAETOTJINRYOBI";
            rp.JAEHETOTJINRYOBI.DataField = "JAEHETOTJINRYOBI";

            rp.ILBANRECV.DataField = "ILBANRECV";
            rp.CHUNGGU.DataField = "CHUNGGU";
            rp.BONGY.DataField = "BONGY";
            rp.TOTJINRYOBI.DataField = "TOTJINRYOBI";

            rp.CHA.DataField = "CHA";
            rp.SUMCHA.DataField = "SUMCHA";

            rp.BOHUMBONNGY.DataField = "BOHUMBONNGY";
            rp.BOHOBONNGY.DataField = "BOHOBONNGY";
            rp.BONNGY.DataField = "BONNGY";

            // Only the year and month of StartDate are shown, with day and time dropped. A start
            // value that Convert.ToDateTime cannot convert throws before the report is returned.
            rp.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(clsAds.m_Condi.StartDate).ToString("yyyy-MM");

            // All, Out and In map to fixed labels. Any other enOutIn value sets an empty string.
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
