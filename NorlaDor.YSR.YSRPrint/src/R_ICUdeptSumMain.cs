/*
 * Builds the summary report rep_FStatReps_ICUdeptSumMain from a clsICUdeptSumMain bundle. SetData
 * binds the bundle's table and hides the controls of columns that YSRQueryCom.GetColumnAuth flags
 * with AUTH "0". It then binds an ITEM box plus two numbered series of six boxes each, and prints
 * the StartDate~EndDate range and the out/in choice. The bundle class passes the table, the
 * condition and a caption into SetData, which the constructor calls once.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICUdeptSumMain : YSRGenReport
    {
        public R_ICUdeptSumMain(object _ds, string _position)
        {
            // The constructor is the only caller of SetData, so the report reflects the bundle as
            // it is at this moment.
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICUdeptSumMain rpt = new rep_FStatReps_ICUdeptSumMain();

            clsICUdeptSumMain clsDs = (clsICUdeptSumMain)ads;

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
                        // Suffixed columns are checked one by one, so hiding TOTJINRYOBI3 needs
                        // its own permission row. A row for TOTJINRYOBI hides neither that box nor
                        // any other suffixed box.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            // Header names are the lowercase column names.
                            for (int i = 0; i < rpt.Detail.Controls.Count; i++)
                            {
                                // Exact match: column BONNGY1 hides the Detail control BONNGY1
                                // only.
                                if (rpt.Detail.Controls[i].Name == dc.ColumnName)
                                {
                                    rpt.Detail.Controls[i].Visible = false;
                                }
                            }
                            for (int i = 0; i < rpt.PageHeader.Controls.Count; i++)
                            {
                                // Column BONNGY1 matches the header control bonngy1 here.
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

            // Thirteen bindings: ITEM and the TOTJINRYOBI and BONNGY boxes numbered 1 to 6. Each
            // DataField must equal a P_Ds column name.
            rpt.ITEM.DataField = "ITEM";
            rpt.TOTJINRYOBI1.DataField = "TOTJINRYOBI1"; rpt.TOTJINRYOBI2.DataField = "TOTJINRYOBI2";
            rpt.TOTJINRYOBI3.DataField = "TOTJINRYOBI3"; rpt.TOTJINRYOBI4.DataField = "TOTJINRYOBI4";
            rpt.TOTJINRYOBI5.DataField = "TOTJINRYOBI5"; rpt.TOTJINRYOBI6.DataField = "TOTJINRYOBI6";

            rpt.BONNGY1.DataField = "BONNGY1"; rpt.BONNGY2.DataField = "BONNGY2"; rpt.BONNGY3.DataField = "BONNGY3";
            rpt.BONNGY4.DataField = "BONNGY4"; rpt.BONNGY5.DataField = "BONNGY5"; rpt.BONNGY6.DataField = "BONNGY6";

            // The range is printed as stored, without the month formatting used by the monthly
            // reports.
            rpt.lblSearchDate.Text = "[조 회 일] " + clsDs.m_Condi.StartDate + "~" + clsDs.m_Condi.EndDate;

            // Only All, Out and In produce text; any other OutIn value blanks the condition label.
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
    /// The properties wrap the three fields with no validation, so a null table or condition set
    /// here only fails later inside SetData.
    /// </summary>
    public class clsICUdeptSumMain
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

        public clsICUdeptSumMain(DataTable _ds, YSRStatSearchCondi _Condi, String _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
