/*
 * Builds a detail report from a clsICBCGSub holder. The constructor passes the holder to SetData,
 * which binds its table to rep_FStatReps_ICBCGSub and hides the controls of columns that the
 * authority table marks with AUTH "0". It then binds ten fields and fills the date and division
 * labels. The report reads the holder's table and condition but not its caption.
 */
using System;
using System.Data;
using DataDynamics.ActiveReports;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    public class R_ICBCGSub : YSRGenReport
    {
        /// <summary>
        /// SetData runs inside the constructor, so _ds must already hold its table and condition.
        /// An object of any other type fails at the cast.
        /// </summary>
        public R_ICBCGSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICBCGSub rep = new rep_FStatReps_ICBCGSub();

            clsICBCGSub ds = (clsICBCGSub)ads;

            rep.DataSource = ds.P_Ds;
            DataTable dtAuth = new DataTable();
            dtAuth = YSRQueryCom.GetColumnAuth(ds.m_Condi);
            // For each result column, the first authority row with AUTH "0" and a COL equal to the
            // column name (case-sensitive) hides two controls: the Detail control of that name and
            // the PageHeader control named by the lowercased column. The break then ends the scan
            // for that column. Columns with no such row stay visible, and a table with no columns
            // hides nothing.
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
                            }
                            for (int j = 0; j < rep.PageHeader.Controls.Count; j++)
                            {
                                if (rep.PageHeader.Controls[j].Name == col.ColumnName.ToLower())
                                    rep.PageHeader.Controls[j].Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
            rep.CNO.DataField = "CNO";
            rep.PATIENT.DataField = "PATIENT";
            rep.RECVMONEY.DataField = "RECVMONEY";
            rep.UDEPT.DataField = "UDEPT";
            rep.BILL.DataField = "BILL";
            rep.CARD.DataField = "CARD";
            rep.CASH.DataField = "CASH";
            rep.JSDATE.DataField = "JSDATE";
            rep.JINRYOBI.DataField = "JINRYOBI";
            rep.REGINUM.DataField = "REGINUM";
            // StartDate and EndDate are joined as they are, e.g. "2020-01-01~2020-01-31". The
            // division label is fixed to 외래 whatever OutIn holds.
            rep.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            rep.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            return rep;
        }
    }

    /// <summary>
    /// Plain holder passed as the object argument of R_ICBCGSub. Its constructor sets all three
    /// fields.
    /// </summary>
    public class clsICBCGSub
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

        public clsICBCGSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            aDt = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
