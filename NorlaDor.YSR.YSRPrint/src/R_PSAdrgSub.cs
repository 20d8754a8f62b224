/*
 * Builds a report from a clsPSAdrgSub holder, following the same steps as R_PSAdrgMain. SetData
 * binds the layout to the holder's DataTable and hides controls for columns marked AUTH "0" in the
 * authorization table. It then binds the CNO, PATIENT and date fields and prints the month of the
 * search start date. The finished report is kept in use_ar.
 */
using System;

using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSAdrgSub에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSAdrgSub : YSRGenReport
    {
        public R_PSAdrgSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSAdrgSub r = new rep_FStatReps_PSAdrgSub();

            // The holder must be a clsPSAdrgSub; any other type throws InvalidCastException.
            clsPSAdrgSub mds = (clsPSAdrgSub)ads;

            r.DataSource = mds.P_Ds;

            DataTable dt_colauth = new DataTable();
            dt_colauth = YSRComClass.YSRQueryCom.GetColumnAuth(mds.m_Condi);
            if (mds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < mds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = mds.P_Ds.Columns[i];
                    for (int j = 0; j < dt_colauth.Rows.Count; j++)
                    {
                        DataRow dr = dt_colauth.Rows[j];
                        // Hiding is keyed by data column name, so a control is hidden only when a
                        // result column with its exact name exists and is marked AUTH "0".
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < r.Detail.Controls.Count; k++)
                            {
                                if (r.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    r.Detail.Controls[k].Visible = false;
                                }
                                if (r.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    r.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            r.CNO.DataField = "CNO";
            r.PATIENT.DataField = "PATIENT";
            r.UDEPT.DataField = "UDEPT";
            r.IWDATE.DataField = "IWDATE";
            r.TWDATE.DataField = "TWDATE";
            // The ADRGNO control is bound to the result column YHARDRGNO, the only field here
            // whose control name and column name differ.
            r.ADRGNO.DataField = "YHARDRGNO";
            r.YYYYMM.DataField = "YYYYMM";
            // Shows StartDate reduced to yyyy-MM; EndDate is not printed.
            r.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(mds.m_Condi.StartDate).ToString("yyyy-MM");

            return r;
        }
    }

    /// <summary>
    /// Carries the table, search condition and caption that R_PSAdrgSub.SetData reads; the caption
    /// is stored but not read there.
    /// </summary>
    public class clsPSAdrgSub
    {
        private DataTable useDs;
        private YSRComClass.YSRStatSearchCondi aCondi;
        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }
        public YSRComClass.YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }
        private string aSubCap = String.Empty;

        public clsPSAdrgSub(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
