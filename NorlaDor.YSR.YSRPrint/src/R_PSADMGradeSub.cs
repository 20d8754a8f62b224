/*
 * Builds the report from a clsPSADMGradeSub holder in the same way as R_PSADMGradeMain. SetData
 * binds the layout to the holder's DataTable and hides detail and page header controls for columns
 * whose authorization row has AUTH "0". It then binds JSDATE, WARD, OLDWARD, ADMIN and ADMOUT with
 * their DAYTIME counterparts and writes the period label. The finished report is kept in use_ar
 * and the position in usePosition.
 */
using System;

using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSADMGradeSub에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSADMGradeSub : YSRGenReport
    {
        /// <summary>
        /// SetData runs once, here, so the hidden columns and the label reflect the holder as it is
        /// at construction time.
        /// </summary>
        public R_PSADMGradeSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            NorlaDor.YSR.YSRPrint.rep_FStatReps_PSADMGradeSub r = new NorlaDor.YSR.YSRPrint.rep_FStatReps_PSADMGradeSub();

            clsPSADMGradeSub mds = (clsPSADMGradeSub)ads;

            r.DataSource = mds.P_Ds;

            DataTable dt_colauth = new DataTable();
            // The search condition is used twice: for the authorization lookup here and for the
            // period label below.
            dt_colauth = YSRComClass.YSRQueryCom.GetColumnAuth(mds.m_Condi);
            if (mds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < mds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = mds.P_Ds.Columns[i];
                    for (int j = 0; j < dt_colauth.Rows.Count; j++)
                    {
                        DataRow dr = dt_colauth.Rows[j];
                        // Example: for a column WARD with an authorization row COL "WARD", AUTH
                        // "0", the detail control WARD and the header control ward are hidden, and
                        // the search moves on to the next data column.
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

            // Each control binds to the result column that has its own name.
            r.JSDATE.DataField = "JSDATE";
            r.WARD.DataField = "WARD";
            r.OLDWARD.DataField = "OLDWARD";
            r.ADMIN.DataField = "ADMIN";
            r.ADMOUT.DataField = "ADMOUT";
            r.DAYTIMEWARD.DataField = "DAYTIMEWARD";
            r.DAYTIMEADMIN.DataField = "DAYTIMEADMIN";
            r.DAYTIMEADMOUT.DataField = "DAYTIMEADMOUT";
            r.lblSearchDate.Text = "[조 회 일] " + mds.m_Condi.StartDate + "~" + mds.m_Condi.EndDate;

            return r;
        }
    }

    /// <summary>
    /// Carries the table, search condition and caption that R_PSADMGradeSub.SetData reads.
    /// </summary>
    public class clsPSADMGradeSub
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

        public clsPSADMGradeSub(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            m_SubCap = _SubCap;
        }
    }
}
