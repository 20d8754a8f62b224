/*
 * Builds a report from a clsPSDayJsSub holder whose ADDRESS field can change the detail row
 * layout. SetData binds the layout to the holder's DataTable and asks the inherited
 * IsRowChangeNecessary whether ADDRESS needs a row change. It hides controls for columns marked
 * AUTH "0", binds the fields, and takes the date label either from the caption or from the search
 * period. When a row change is needed, it raises every detail control and makes ADDRESS multiline.
 */
using System;

using System.Data;
using System.Drawing;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSDayJsSub에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSDayJsSub : YSRGenReport
    {
        public R_PSDayJsSub(object _ds, string _position)
        {
            // usePosition is set before SetData runs, so it already holds the new value while the
            // report is built.
            usePosition = _position;
            use_ar = SetData(_ds);
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSDayJsSub r = new rep_FStatReps_PSDayJsSub();

            clsPSDayJsSub mds = (clsPSDayJsSub)ads;

            r.DataSource = mds.P_Ds;
            
            // The check runs after DataSource is set, so the report passed in already carries the
            // table; it also receives ADDRESS's current font size and the value 2.
            bool rowChange = IsRowChangeNecessary("ADDRESS",r.ADDRESS.Font.Size, 2, r);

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
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int k = 0; k < r.Detail.Controls.Count; k++)
                            {
                                if (r.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    r.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < r.PageHeader.Controls.Count; k++)
                            {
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
            r.JINRYOSIL.DataField = "JINRYOSIL";
            r.PREGI.DataField = "PREGI";
            r.TEL.DataField = "TEL";
            r.ADDRESS.DataField = "ADDRESS";
            r.TEL2.DataField = "TEL2";
            r.JSDATE.DataField = "JSDATE";
            // m_SubCap must hold at least ten characters or Substring throws; its first ten
            // characters are compared with the fixed literal here.
            if (mds.m_SubCap.Substring(0, 10) == "1900-01-01")
            {
                r.lblSearchDate.Text = "[조 회 일] " + mds.m_Condi.StartDate + "~" + mds.m_Condi.EndDate;
            }
            else
            {
                // Otherwise those ten characters alone are printed as a single day, instead of the
                // StartDate~EndDate range.
                r.lblSearchDate.Text = "[조 회 일] " + mds.m_SubCap.Substring(0, 10);
            }

            if (rowChange)
            {
                // Every detail control gets the same height of 0.45; only ADDRESS also gets a
                // left-aligned, 8pt, multiline style.
                for(int i = 0; i < r.Detail.Controls.Count; i++)
                {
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
    /// The caption set here decides which date label R_PSDayJsSub.SetData prints.
    /// </summary>
    public class clsPSDayJsSub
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

        public clsPSDayJsSub(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
