/*
 * Builds the summary report rep_FStatReps_ICTwSumMain from a clsICTwSumMain bundle. SetData binds
 * the bundle's table, hides the Detail and PageHeader controls of columns whose permission row has
 * AUTH "0", binds six text boxes by column name and prints the searched date range. Unlike the
 * monthly reports, it sets no out/in label and shows both StartDate and EndDate. The bundle class
 * carries the table, the condition and a caption into SetData, which runs from the constructor.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICTwSumMain : YSRGenReport
    {
        public R_ICTwSumMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICTwSumMain rpt = new rep_FStatReps_ICTwSumMain();

            clsICTwSumMain clsDs = (clsICTwSumMain)ads;

            rpt.DataSource = clsDs.P_Ds;

            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(clsDs.m_Condi);
            // The outer loop walks table columns, not report controls, so a control whose name
            // matches no table column is never hidden.
            if (clsDs.P_Ds.Columns.Count > 0)
            {
                for (int j = 0; j < clsDs.P_Ds.Columns.Count; j++)
                {
                    DataColumn dc = clsDs.P_Ds.Columns[j];
                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        DataRow dr = dt.Rows[k];
                        // A permission row for a column absent from P_Ds hides nothing, because
                        // rows are only visited while checking an existing table column.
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
                                // Column AVGIWDATE hides a header control named avgiwdate, while
                                // the Detail scan above needs AVGIWDATE.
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

            // Six bindings, each to the P_Ds column of the same name.
            rpt.UDEPT.DataField       = "UDEPT";
            rpt.AVGIWDATE.DataField   = "AVGIWDATE";
            rpt.AVGPAINCOME.DataField = "AVGPAINCOME";
            rpt.AVGDAYINCOME.DataField = "AVGDAYINCOME";
            rpt.SUMINCOME.DataField   = "SUMINCOME";
            rpt.PACNT.DataField       = "PACNT";

            // StartDate and EndDate are concatenated as stored, with no date conversion and a
            // tilde between them, so the label shows whatever form the condition holds them in.
            rpt.lblSearchDate.Text = "[조 회 일] " + clsDs.m_Condi.StartDate + "~" + clsDs.m_Condi.EndDate;
            return rpt;
        }
    }

    /// <summary>
    /// SetData reads P_Ds for binding and for the permission pass, and reads m_Condi for
    /// GetColumnAuth and the date label.
    /// </summary>
    public class clsICTwSumMain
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

        public clsICTwSumMain(DataTable _ds, YSRStatSearchCondi _Condi, String _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
