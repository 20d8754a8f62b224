/*
 * Turns a clsPSADMGradeMain holder into a finished report. The constructor passes the holder,
 * typed only as object, to SetData. SetData binds the report layout to the holder's DataTable and
 * hides controls for columns that the authorization table marks AUTH "0". It then binds the
 * JSDATE, UDEPT and DAYTIMEUDEPT fields and writes the period label, and the result goes to
 * use_ar. The holder must be filled before the report object is constructed.
 */
using System;

using System.Data;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_PSADMGradeMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_PSADMGradeMain : YSRGenReport
    {
        public R_PSADMGradeMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            NorlaDor.YSR.YSRPrint.rep_FStatReps_PSADMGradeMain r = new NorlaDor.YSR.YSRPrint.rep_FStatReps_PSADMGradeMain();

            // A holder of any other type throws InvalidCastException here, and a null holder fails
            // at the first P_Ds access below.
            clsPSADMGradeMain mds = (clsPSADMGradeMain)ads;

            r.DataSource = mds.P_Ds;

            DataTable dt_colauth = new DataTable();
            dt_colauth = YSRComClass.YSRQueryCom.GetColumnAuth(mds.m_Condi);
            if (mds.P_Ds.Columns.Count > 0)
            {
                // A table with no columns skips this whole step, so every control stays visible.
                for (int i = 0; i < mds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = mds.P_Ds.Columns[i];
                    for (int j = 0; j < dt_colauth.Rows.Count; j++)
                    {
                        DataRow dr = dt_colauth.Rows[j];
                        // Only the AUTH text "0" hides a column, and the name match is exact and
                        // case-sensitive. The break below stops at the first matching row, so
                        // later duplicate rows for the same column are ignored.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < r.Detail.Controls.Count; k++)
                            {
                                if (r.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    r.Detail.Controls[k].Visible = false;
                                }
                                // Header controls are matched by the lower-case name: a hidden
                                // column UDEPT5 hides detail control UDEPT5 and header control
                                // udept5.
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

            r.JSDATE.DataField = "JSDATE";
            r.UDEPT12.DataField = "UDEPT12";
            r.UDEPT34.DataField = "UDEPT34";
            r.UDEPT5.DataField = "UDEPT5";
            r.UDEPT6.DataField = "UDEPT6";
            r.UDEPT07.DataField = "UDEPT07";
            r.DAYTIMEUDEPT12.DataField = "DAYTIMEUDEPT12";
            r.DAYTIMEUDEPT34.DataField = "DAYTIMEUDEPT34";
            r.DAYTIMEUDEPT5.DataField = "DAYTIMEUDEPT5";
            r.DAYTIMEUDEPT6.DataField = "DAYTIMEUDEPT6";
            r.DAYTIMEUDEPT07.DataField = "DAYTIMEUDEPT07";
            // The raw StartDate and EndDate values are joined by "~" without any formatting.
            r.lblSearchDate.Text = "[조 회 일] " + mds.m_Condi.StartDate + "~" + mds.m_Condi.EndDate;

            return r;
        }
    }

    /// <summary>
    /// Plain carrier read by R_PSADMGradeMain.SetData; m_SubCap is stored but not read there.
    /// </summary>
    public class clsPSADMGradeMain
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

        public clsPSADMGradeMain(DataTable _ds, YSRComClass.YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            m_SubCap = _SubCap;
        }
    }
}
