/*
 * Builds a report labelled with a single month from a clsPSAdrgMain holder. SetData binds the
 * layout to the holder's DataTable and hides controls for columns that the authorization table
 * marks AUTH "0". It then binds the three YHADRG fields and labels the report with the month of
 * the search start date. The result is stored in use_ar.
 */
using System;

using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSAdrgMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSAdrgMain : YSRGenReport
    {
        public R_PSAdrgMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSAdrgMain r = new rep_FStatReps_PSAdrgMain();

            clsPSAdrgMain mds = (clsPSAdrgMain)ads;

            r.DataSource = mds.P_Ds;

            DataTable dt_colauth = new DataTable();
            // The authorization rows are looked up from the same search condition that supplies
            // the month label.
            dt_colauth = YSRComClass.YSRQueryCom.GetColumnAuth(mds.m_Condi);
            if (mds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < mds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = mds.P_Ds.Columns[i];
                    for (int j = 0; j < dt_colauth.Rows.Count; j++)
                    {
                        DataRow dr = dt_colauth.Rows[j];
                        // Only the first authorization row naming a column is used; an AUTH value
                        // other than "0" leaves the column shown.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < r.Detail.Controls.Count; k++)
                            {
                                if (r.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    r.Detail.Controls[k].Visible = false;
                                }
                                // Header controls carry the lower-case column name, for example
                                // yhadrgcnt for column YHADRGCNT.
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

            r.YHADRGNO.DataField = "YHADRGNO";
            r.YHADRGNAME.DataField = "YHADRGNAME";
            r.YHADRGCNT.DataField = "YHADRGCNT";
            // Only the year and month of StartDate are shown, so a start on any day of a month
            // prints that month as yyyy-MM. EndDate is not used, and a StartDate that cannot be
            // converted makes Convert.ToDateTime throw.
            r.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(mds.m_Condi.StartDate).ToString("yyyy-MM");

            return r;
        }
    }

    /// <summary>
    /// Holds the inputs for R_PSAdrgMain; its constructor writes the caption field directly.
    /// </summary>
    public class clsPSAdrgMain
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

        public clsPSAdrgMain(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
