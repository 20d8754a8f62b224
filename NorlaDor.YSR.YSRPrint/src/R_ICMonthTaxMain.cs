/*
 * Builds the monthly report from a clsICMonthTaxMain passed in as an object. The constructor hands
 * that object to SetData and stores the returned report in use_ar, along with the position string.
 * SetData binds the caller's DataTable to the report and hides every column that the
 * column-authority table marks with AUTH "0". It then binds fourteen fields by name and fills the
 * month and OutIn caption labels. clsICMonthTaxMain only carries the table, the search condition
 * and a caption string from the caller to SetData.
 */
using System;
using System.Data;
using System.Diagnostics;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_ICMonthTaxMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_ICMonthTaxMain : YSRGenReport
    {
        /// <summary>
        /// SetData casts _ds to clsICMonthTaxMain, so any other type throws InvalidCastException
        /// before use_ar is assigned.
        /// </summary>
        public R_ICMonthTaxMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICMonthTaxMain rpt = new rep_FStatReps_ICMonthTaxMain();

            // Debug.Assert checks only in debug builds. In release a null ads passes the cast as
            // null, and the first read of P_Ds throws NullReferenceException.
            Debug.Assert(ads != null, "환자 목록 조회 값이 없음");

            clsICMonthTaxMain rptClass = (clsICMonthTaxMain)ads;

            rpt.DataSource = rptClass.P_Ds;

            //지사 권한 추가작업
            DataTable dt = new DataTable();
            // Each returned row is read through its AUTH and COL columns, so the table must have
            // both or the row indexer throws.
            dt = YSRQueryCom.GetColumnAuth(rptClass.m_Condi);

            // A table with no columns skips the hiding pass entirely, but the report is still
            // bound and captioned.
            if (rptClass.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < rptClass.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = rptClass.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];

                        // AUTH is compared as text, so a stored 0 or "0" matches while DBNull
                        // (which becomes "") does not. COL must equal the column name with the
                        // same case.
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
                                // Header controls are matched on the lower-cased column name. For
                                // example, a rule for BOHUMCNT hides Detail control BOHUMCNT and
                                // header control bohumcnt.
                                if (rpt.PageHeader.Controls[t].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[t].Visible = false;
                                }
                            }
                            // Only the first matching rule row for a column is applied; later rows
                            // for the same column are not read.
                            break;
                        }
                    }
                }
            }

            // Each string must equal a column name in P_Ds for the bound control to show data.
            rpt.Day.DataField = "Day";
            rpt.BOHUMCNT.DataField = "BOHUMCNT";
            rpt.BOHOCNT.DataField = "BOHOCNT";
            rpt.BOHUMCHUNGGU.DataField = "BOHUMCHUNGGU";
            rpt.BOHUMBONGY.DataField = "BOHUMBONGY";
            rpt.BOHUMTOTJINRYOBI.DataField = "BOHUMTOTJINRYOBI";
            rpt.BOHOCHUNGGU.DataField = "BOHOCHUNGGU";
            rpt.BOHOBONGY.DataField = "BOHOBONGY";
            rpt.BOHOTOTJINRYOBI.DataField = "BOHOTOTJINRYOBI";
            rpt.CHUNGGU.DataField = "CHUNGGU";
            rpt.BONGY.DataField = "BONGY";
            rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rpt.CHA.DataField = "CHA";
            rpt.SUMCHA.DataField = "SUMCHA";

            // StartDate is converted to a DateTime and formatted as "yyyy-MM", so only year and
            // month show and the day is dropped. A value that cannot be converted throws here.
            rpt.lblSearchDate.Text = "[조 회 월] " + Convert.ToDateTime(rptClass.m_Condi.StartDate).ToString("yyyy-MM");

            // An OutIn value other than All, Out or In leaves the caption empty.
            if (rptClass.m_Condi.OutIn == enOutIn.All)
                rpt.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            else if (rptClass.m_Condi.OutIn == enOutIn.Out)
                rpt.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            else if (rptClass.m_Condi.OutIn == enOutIn.In)
                rpt.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            else
                rpt.lblSearchCondi.Text = "";

            return rpt;
        }
    }


    /// <summary>
    /// Passes the table, search condition and caption to SetData. The properties let a caller
    /// replace any of them before the report is built.
    /// </summary>
    public class clsICMonthTaxMain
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
        /// Arguments are stored as given with no null checks, so a null _SubCap replaces the
        /// empty-string default.
        /// </summary>
        public clsICMonthTaxMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
