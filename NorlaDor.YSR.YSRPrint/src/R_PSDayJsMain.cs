/*
 * Builds a report from a clsPSDayJsMain holder. SetData binds the layout to the holder's DataTable
 * and hides controls for columns that the authorization table marks AUTH "0". It then binds DAY,
 * CHO, JAE, MALE, FEMALE, SUM and the related fields and writes the search period label; the
 * result goes to use_ar. Unlike most of these reports, the page header controls here are named
 * with an lb prefix.
 */
using System;

using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSDayJsMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSDayJsMain : YSRGenReport
    {
        public R_PSDayJsMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSDayJsMain r = new rep_FStatReps_PSDayJsMain();

            clsPSDayJsMain mds = (clsPSDayJsMain)ads;

            r.DataSource = mds.P_Ds;

            DataTable dt_colauth = new DataTable();
            dt_colauth = YSRComClass.YSRQueryCom.GetColumnAuth(mds.m_Condi);
            // With no data columns, the authorization step is skipped entirely.
            if (mds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < mds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = mds.P_Ds.Columns[i];
                    for (int j = 0; j < dt_colauth.Rows.Count; j++)
                    {
                        DataRow dr = dt_colauth.Rows[j];
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < r.Detail.Controls.Count; k++)
                            {
                                if (r.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    r.Detail.Controls[k].Visible = false;
                                }
                            }
                            // The header is scanned with its own loop and index, looking for "lb"
                            // plus the lower-case column name. For example, a hidden column SUM
                            // hides detail control SUM and header control lbsum.
                            for (int k = 0; k < r.PageHeader.Controls.Count; k++)
                            {
                                if (r.PageHeader.Controls[k].Name == "lb" + dc.ColumnName.ToLower())
                                {
                                    r.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // Only the first authorization row naming the column is acted on.
                            break;
                        }
                    }
                }
            }

            // Each control binds to the result column that has its own name.
            r.DAY.DataField = "DAY";
            r.CHO.DataField = "CHO";
            r.JAE.DataField = "JAE";
            r.MALE.DataField = "MALE";
            r.FEMALE.DataField = "FEMALE";
            r.SUM.DataField = "SUM";
            r.AVGDAYVISIT.DataField = "AVGDAYVISIT";
            r.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            r.BONNGY.DataField = "BONNGY";
            // StartDate and EndDate are printed as given, joined by "~".
            r.lblSearchDate.Text = "[조 회 일] " + mds.m_Condi.StartDate + "~" + mds.m_Condi.EndDate;

            return r;
        }
    }

    /// <summary>
    /// Carries the table, condition and caption for R_PSDayJsMain; the caption is not read by its
    /// SetData.
    /// </summary>
    public class clsPSDayJsMain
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

        public clsPSDayJsMain(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
