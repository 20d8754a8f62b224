/*
 * Builds rep_FStatReps_ICVATMain from a clsICVATMain bundle. SetData binds the bundle's table,
 * hides the Detail and PageHeader controls of columns with an AUTH "0" permission row and binds
 * eight text boxes by column name. It then prints StartDate alone in the date label and sets the
 * out/in label. The steps match the other report builders apart from the bound columns and the
 * date label. clsICVATMain carries the table, the condition and a caption into SetData, which runs
 * from the constructor.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICVATMain : YSRGenReport
    {
        public R_ICVATMain(object _ds, string _position)
        {
            // Building happens here, so the bundle must be complete before this constructor is
            // called.
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICVATMain rpt = new rep_FStatReps_ICVATMain();

            clsICVATMain clsDs = (clsICVATMain)ads;

            rpt.DataSource = clsDs.P_Ds;

            DataTable dt = new DataTable();
            // The permission table depends only on m_Condi; the same condition also supplies the
            // labels below.
            dt = YSRQueryCom.GetColumnAuth(clsDs.m_Condi);
            // The pass costs table columns times permission rows, plus a scan of both sections for
            // each hidden column. With no columns, nothing is hidden.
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
                                if (rpt.PageHeader.Controls[i].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[i].Visible = false;
                                }
                            }
                            // Ends the permission search for this column once it has been hidden.
                            break;
                        }
                    }
                }
            }

            // Eight bindings, each DataField equal to a P_Ds column name; hidden controls are
            // still bound.
            rpt.SRECVMONEY.DataField  = "SRECVMONEY";
            rpt.PACNT.DataField       = "PACNT";
            rpt.SJINRYOBI.DataField   = "SJINRYOBI";
            rpt.SBILL.DataField       = "SBILL";
            rpt.SCARD.DataField       = "SCARD";
            rpt.SCASH.DataField       = "SCASH";
            rpt.MONTH.DataField       = "MONTH";
            rpt.SBANK.DataField       = "SBANK";

            // Only StartDate is printed, as stored; EndDate is not shown even if the condition
            // carries one.
            rpt.lblSearchDate.Text = "[조 회 일] " + clsDs.m_Condi.StartDate;

            // Any OutIn other than All, Out or In yields an empty label.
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
    /// Replacing P_Ds after construction does not reach the report, whose DataSource keeps the
    /// earlier table.
    /// </summary>
    public class clsICVATMain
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

        public clsICVATMain(DataTable _ds, YSRStatSearchCondi _Condi, String _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
