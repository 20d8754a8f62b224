/*
 * Builds the grouped summary report from a clsICPatientGroupMain passed in as an object. The
 * constructor runs SetData and keeps the returned report in use_ar together with the position
 * string. SetData binds the caller's table and hides columns that the authority table marks with
 * AUTH "0", first in the Detail section and then in the PageHeader. It then binds ten fields,
 * writes the date range and sets the OutIn caption. clsICPatientGroupMain carries the table,
 * condition and caption string into SetData.
 */
using System;
using System.Data;
using System.Diagnostics;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_ICPatientGroupMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_ICPatientGroupMain : YSRGenReport
    {
        /// <summary>
        /// SetData casts _ds to clsICPatientGroupMain, so any other type throws
        /// InvalidCastException.
        /// </summary>
        public R_ICPatientGroupMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPatientGroupMain rpt = new rep_FStatReps_ICPatientGroupMain();

            // The assert is active only in debug builds. In release a null ads fails at P_Ds with
            // NullReferenceException.
            Debug.Assert(ads != null, "환자 목록 조회 값이 없음");

            clsICPatientGroupMain rptClass = (clsICPatientGroupMain)ads;

            rpt.DataSource = rptClass.P_Ds;

            //지사 권한 추가작업
            DataTable dt = new DataTable();
            // The returned rows must expose AUTH and COL columns, because the loop below reads
            // both by name.
            dt = YSRQueryCom.GetColumnAuth(rptClass.m_Condi);

            if (rptClass.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < rptClass.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = rptClass.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];

                        // AUTH is compared after ToString, so a numeric 0 and a string "0" both
                        // hide the column. COL must match the column name exactly, including case.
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
                                // The PageHeader control must be named with the lower-cased column
                                // name. For example, a rule for CARDAMT hides header control
                                // cardamt.
                                if (rpt.PageHeader.Controls[t].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[t].Visible = false;
                                }
                            }
                            // Only the first matching rule per column is applied.
                            break;
                        }
                    }
                }
            }

            // Each string must equal a column name in P_Ds for its control to show data.
            rpt.GROUPCODE.DataField = "GROUPCODE";
            rpt.TOTJINRYOBI.DataField = "TOTJINRYOBI";
            rpt.CHUNGGU.DataField = "CHUNGGU";
            rpt.BONGY.DataField = "BONGY";
            rpt.BONNGY.DataField = "BONNGY";
            rpt.RECVMONEY.DataField = "RECVMONEY";
            rpt.BILLAMT.DataField = "BILLAMT";
            rpt.CARDAMT.DataField = "CARDAMT";
            rpt.CASHAMT.DataField = "CASHAMT";
            rpt.PACNT.DataField = "PACNT";

            // The dates are concatenated as stored, with "~" between them.
            rpt.lblSearchDate.Text = "[조 회 일] " + rptClass.m_Condi.StartDate + "~" + rptClass.m_Condi.EndDate;

            // Any OutIn value other than All, Out or In leaves the caption empty.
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
    /// Carries the table, search condition and caption string from the caller to SetData.
    /// </summary>
    public class clsICPatientGroupMain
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
        /// No checks are made; a null argument is stored as null.
        /// </summary>
        public clsICPatientGroupMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
