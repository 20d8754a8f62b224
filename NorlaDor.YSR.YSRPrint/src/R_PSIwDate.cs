/*
 * Builds a report from a clsPSIwDate holder. SetData binds the layout to the holder's DataTable
 * and hides controls for columns that the authorization table marks AUTH "0". It then binds
 * thirteen fields from CNO to UNAME, each to the result column of its own name, and prints the
 * search period. The report is stored in use_ar, and the position is set in usePosition
 * afterwards.
 */
using System;

using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSIwDate에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSIwDate : YSRGenReport
    {
        /// <summary>
        /// This constructor assigns the position only after SetData returns.
        /// </summary>
        public R_PSIwDate(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSIwDate r = new rep_FStatReps_PSIwDate();

            clsPSIwDate mds = (clsPSIwDate)ads;

            r.DataSource = mds.P_Ds;

            DataTable dt_colauth = new DataTable();
            // The authorization table comes from the same search condition that supplies the
            // period label.
            dt_colauth = YSRComClass.YSRQueryCom.GetColumnAuth(mds.m_Condi);
            if (mds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < mds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = mds.P_Ds.Columns[i];
                    for (int j = 0; j < dt_colauth.Rows.Count; j++)
                    {
                        DataRow dr = dt_colauth.Rows[j];
                        // Each data column is hidden by at most its first matching authorization
                        // row; with zero authorization rows, nothing is hidden.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < r.Detail.Controls.Count; k++)
                            {
                                if (r.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    r.Detail.Controls[k].Visible = false;
                                }
                                // Header controls use the lower-case name: a hidden column KNAME
                                // hides detail control KNAME and header control kname.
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
            r.GENDER.DataField = "GENDER";
            r.AGE.DataField = "AGE";
            r.PREGI.DataField = "PREGI";
            r.UDEPT.DataField = "UDEPT";
            r.IWDATE.DataField = "IWDATE";
            r.TWDATE.DataField = "TWDATE";
            r.IWCNT.DataField = "IWCNT";
            r.KNAME.DataField = "KNAME";
            r.WARD.DataField = "WARD";
            r.ROOMNO.DataField = "ROOMNO";
            r.UNAME.DataField = "UNAME";
            // StartDate and EndDate are printed unformatted, joined by "~".
            r.lblSearchDate.Text = "[조 회 일] " + mds.m_Condi.StartDate + "~" + mds.m_Condi.EndDate;

            return r;
        }
    }

    /// <summary>
    /// Carries the table, condition and caption for R_PSIwDate; the caption is stored but not read
    /// by its SetData.
    /// </summary>
    public class clsPSIwDate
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

        public clsPSIwDate(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
