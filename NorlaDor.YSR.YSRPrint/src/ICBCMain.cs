/*
 * Builds a summary report from a clsICBCGMain holder. SetData binds the holder's table to
 * rep_FStatReps_ICBCGMain, hides the controls of columns that the authority table denies, and
 * binds seven fields. It then fills the date label and a division label that is fixed to 외래.
 */
using System;

using System.Data;
using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICBCGMain : YSRGenReport
    {
        /// <summary>
        /// The report is built immediately from _ds, so the holder must be complete before this
        /// call. An object of another type fails at the cast.
        /// </summary>
        public R_ICBCGMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICBCGMain rep = new rep_FStatReps_ICBCGMain();

            clsICBCGMain ds = (clsICBCGMain)ads;

            rep.DataSource = ds.P_Ds;
            DataTable dtAuth = new DataTable();
            dtAuth = YSRQueryCom.GetColumnAuth(ds.m_Condi);
            // The first authority row with AUTH "0" whose COL equals the column name hides the
            // Detail control of the same name and the PageHeader control with the lowercased name.
            // The break then moves on to the next column, and columns with no such row stay
            // visible.
            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn col = ds.P_Ds.Columns[i];
                    for (int k = 0; k < dtAuth.Rows.Count; k++)
                    {
                        DataRow row = dtAuth.Rows[k];
                        if (row["AUTH"].ToString() == "0" && row["COL"].ToString() == col.ColumnName)
                        {
                            for (int j = 0; j < rep.Detail.Controls.Count; j++)
                            {
                                if (rep.Detail.Controls[j].Name == col.ColumnName)
                                    rep.Detail.Controls[j].Visible = false;
                                if (rep.PageHeader.Controls[j].Name == col.ColumnName.ToLower())
                                    rep.PageHeader.Controls[j].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            // DataField links each control to the P_Ds column of the same name. Setting it after
            // the hiding pass is harmless, because that pass only changes Visible.
            rep.SRECVMONEY.DataField = "SRECVMONEY";
            rep.PACNT.DataField = "PACNT";
            rep.SJINRYOBI.DataField = "SJINRYOBI";
            rep.SBILL.DataField = "SBILL";
            rep.SCARD.DataField = "SCARD";
            rep.SCASH.DataField = "SCASH";
            rep.MONTH.DataField = "MONTH";
            // The dates are copied as they are from the condition, with "~" between them.
            rep.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            return rep;
        }
    }

    /// <summary>
    /// Plain holder for R_ICBCGMain. Its constructor sets the table, the condition and the caption;
    /// the report reads only the first two.
    /// </summary>
    public class clsICBCGMain
    {
        #region ▶ Fileds
        private DataTable aDt;
        private YSRStatSearchCondi aCondi;
        private string aSubCap = string.Empty;
        #endregion

        #region ▶ Properties
        public DataTable P_Ds
        {
            get { return aDt; }
            set { aDt = value; }
        }

        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }
        #endregion

        public clsICBCGMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            aDt = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
