/*
 * Builds the date-range report from a clsICPaJsDateMain passed in as an object. The constructor
 * runs SetData and keeps the returned report in use_ar with the position string. SetData binds the
 * caller's table and hides each column whose first authority rule has AUTH "0". It then binds six
 * fields and writes the start and end of the search range into a caption. clsICPaJsDateMain
 * carries the table, condition and caption string into SetData.
 */
using System;
using System.Data;
using System.Diagnostics;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_ICPaJsDateMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_ICPaJsDateMain : YSRGenReport
    {
        /// <summary>
        /// SetData casts _ds to clsICPaJsDateMain, so passing another type throws
        /// InvalidCastException.
        /// </summary>
        public R_ICPaJsDateMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPaJsDateMain rpt = new rep_FStatReps_ICPaJsDateMain();

            // The assert does nothing in release builds. There a null ads fails at the first read
            // of P_Ds with NullReferenceException.
            Debug.Assert(ads != null, "환자 목록 조회 값이 없음");

            clsICPaJsDateMain rptClass = (clsICPaJsDateMain)ads;

            rpt.DataSource = rptClass.P_Ds;

            //지사 권한 추가작업
            DataTable dt = new DataTable();
            dt = YSRQueryCom.GetColumnAuth(rptClass.m_Condi);

            if (rptClass.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < rptClass.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = rptClass.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];

                        // A rule matches only when AUTH reads as "0" and COL equals the column
                        // name exactly, including case.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int t = 0; t < rpt.Detail.Controls.Count; t++)
                            {
                                if (rpt.Detail.Controls[t].Name == dc.ColumnName)
                                {
                                    rpt.Detail.Controls[t].Visible = false;
                                }
                            }
                            for (int t = 0; t < rpt.PageHeader.Controls.Count; t++)
                            {
                                // Header controls must carry the lower-cased column name. For
                                // example, a rule for PATIENT hides header control patient as well
                                // as Detail control PATIENT.
                                if (rpt.PageHeader.Controls[t].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[t].Visible = false;
                                }
                            }
                            // Leaves the rule scan after the first match, so duplicate rules for
                            // one column have no further effect.
                            break;
                        }
                    }
                }
            }

            // These names must match P_Ds columns for the controls to be filled.
            rpt.CNO.DataField = "CNO";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rpt.BONNGY.DataField = "BONNGY";
            rpt.AVGJINRYO.DataField = "AVGJINRYO";
            rpt.JSCNT.DataField = "JSCNT";

            // StartDate and EndDate are joined as they are, with "~" between them and no date
            // parsing.
            rpt.lblSearchDate.Text = "[조 회 일] " + rptClass.m_Condi.StartDate + "~" + rptClass.m_Condi.EndDate;

            return rpt;
        }
    }

    /// <summary>
    /// Holds the values SetData reads. Nothing here validates them.
    /// </summary>
    public class clsICPaJsDateMain
    {
        private
            DataTable useDs;

        private
            YSRStatSearchCondi aCondi;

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

        private string
            aSubCap = string.Empty;

        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        /// <summary>
        /// Stores each argument unchanged; a null _SubCap overwrites the empty-string default.
        /// </summary>
        public clsICPaJsDateMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
