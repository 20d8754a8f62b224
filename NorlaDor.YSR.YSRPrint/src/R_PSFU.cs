/*
 * Builds a report from a clsPSFU holder in the same steps as R_PSDayJsSub. SetData binds the
 * layout to the holder's DataTable and checks through IsRowChangeNecessary whether ADDRESS needs a
 * row change. It hides controls for columns marked AUTH "0", binds the FUDATE, patient, MEMO and
 * ADDRESS fields and prints the search period. When a row change is needed, every detail control
 * is raised and ADDRESS becomes multiline.
 */
using System;

using System.Data;
using System.Drawing;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSFU에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSFU : YSRGenReport
    {
        public R_PSFU(object _ds, string _position)
        {
            // The position is assigned before SetData, so it is already set while the report is
            // being built.
            usePosition = _position;
            use_ar = SetData(_ds);
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSFU r = new rep_FStatReps_PSFU();

            clsPSFU mds = (clsPSFU)ads;

            r.DataSource = mds.P_Ds;
            // This is the same check as in R_PSDayJsSub, but it passes 1 instead of 2 along with
            // ADDRESS's font size; the report already has its data source at this point.
            bool rowChange = IsRowChangeNecessary("ADDRESS", r.ADDRESS.Font.Size, 1, r);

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
                        // A column whose first matching authorization row has AUTH "0" is hidden
                        // in both the detail section (exact name) and the page header (lower-case
                        // name), for example MEMO and memo.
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

            r.FUDATE.DataField = "FUDATE";
            r.CNO.DataField = "CNO";
            r.PATIENT.DataField = "PATIENT";
            r.BIRTHDAY.DataField = "BIRTHDAY";
            r.TEL.DataField = "TEL";
            r.WRITERUID.DataField = "WRITERUID";
            r.JINRYOSIL.DataField = "JINRYOSIL";
            r.MEMO.DataField = "MEMO";
            r.ADDRESS.DataField = "ADDRESS";
            // The period label here always uses StartDate~EndDate; m_SubCap is not consulted.
            r.lblSearchDate.Text = "[조 회 일] " + mds.m_Condi.StartDate + "~" + mds.m_Condi.EndDate;


            if (rowChange)
            {
                for (int i = 0; i < r.Detail.Controls.Count; i++)
                {
                    // All detail controls are set to a height of 0.45 together, and ADDRESS alone
                    // is restyled to wrap.
                    r.Detail.Controls[i].Height = 0.45f;
                    if (r.Detail.Controls[i].Name == "ADDRESS")
                    {
                        r.ADDRESS.Style = "text-align: left; font-size: 8pt; vertical-align: middle; multiline: true ";
                    }
                }
            }

            return r;
        }
    }

    /// <summary>
    /// Carries the table, condition and caption for R_PSFU.
    /// </summary>
    public class clsPSFU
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

        public clsPSFU(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
