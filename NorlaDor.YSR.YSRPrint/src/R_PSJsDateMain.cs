/*
 * Builds the daily result summary report. The constructor passes its argument to SetData, which
 * casts it to clsPSJsDateMain and binds the report to that holder's DataTable. SetData then hides
 * the columns that the auth table marks with AUTH "0", binds three detail fields, and fills the
 * date-range and out/in captions from the search condition. clsPSJsDateMain only carries the
 * table, the condition and a caption from the caller to the report. The finished report is kept in
 * use_ar together with the position string.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Data;
using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 실적보고서 일별 결과 요약
    /// </summary>
    public class R_PSJsDateMain:YSRGenReport
    {
        /// <summary>
        /// SetData runs before usePosition is assigned, so usePosition still holds its earlier
        /// value while the report is built. _ds must be a clsPSJsDateMain, or the cast in SetData
        /// throws InvalidCastException.
        /// </summary>
        public R_PSJsDateMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSJsDateMain ar = new rep_FStatReps_PSJsDateMain();
            clsPSJsDateMain ds = (clsPSJsDateMain)ads;

            // The report reads its rows from P_Ds. P_Ds must not be null, because its Columns are
            // read just below.
            ar.DataSource = ds.P_Ds;
           
            DataTable dt = new DataTable();
            // Only the AUTH and COL fields of the rows that GetColumnAuth returns are read below.
            dt = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(ds.m_Condi);

            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = ds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // A column is hidden when some auth row has AUTH exactly "0" and COL equal
                        // to the column name. Both tests are case-sensitive string comparisons.
                        // For example, a row with AUTH "0" and COL "JSCNT" hides the detail
                        // control named JSCNT and the header control named jscnt.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            for (int k = 0; k < ar.Detail.Controls.Count; k++)
                            {
                                if (ar.Detail.Controls[k].Name == dc.ColumnName)
                                {
                                    ar.Detail.Controls[k].Visible = false;
                                }
                            }
                            for (int k = 0; k < ar.PageHeader.Controls.Count; k++)
                            {
                                // Header captions are matched against the lower-cased column name,
                                // so a header label must be named in lower case to be hidden with
                                // its column.
                                if (ar.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    ar.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            // One matching auth row is enough, and the scan moves on to the next
                            // column. Duplicate rules for the same column therefore have no
                            // further effect.
                            break;

                        }
                    }
                }
            }
            ar.JSDATE.DataField = "JSDATE";
            ar.JSCNT.DataField = "JSCNT";
            ar.NEWCNT.DataField = "NEWCNT";
            // StartDate and EndDate are joined with "~" exactly as they are stored in the
            // condition, without reformatting.
            ar.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            // All, Out and In each get a fixed caption. Any other OutIn value sets the caption to
            // an empty string.
            if (ds.m_Condi.OutIn == enOutIn.All)
                ar.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            else if (ds.m_Condi.OutIn == enOutIn.Out)
                ar.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            else if (ds.m_Condi.OutIn == enOutIn.In)
                ar.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            else ar.lblSearchCondi.Text = "";
            return ar;
        }

    }
    /// <summary>
    /// Holds the inputs for R_PSJsDateMain: the result table, the search condition and a caption
    /// string. The constructor stores the three arguments as given, and the properties read and
    /// replace them without checks.
    /// </summary>
    public class clsPSJsDateMain
    {
        private DataTable useDs;
        private YSRStatSearchCondi aCondi;
        public DataTable P_Ds
        {
            get { return useDs; }
            set { useDs = value; }
        }
        public YSRStatSearchCondi m_Condi
        {
            get { return aCondi; }
            set { aCondi = value; }
        }
        string aSubCap=string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsPSJsDateMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }

    }
}
