/*
 * Builds the per-day summary report from a clsICPerDayMain passed in as an object. The constructor
 * runs SetData and keeps the returned report in use_ar with the position string. SetData binds the
 * caller's table and hides columns that the authority table denies. Detail controls here carry an
 * LB prefix, so hiding and binding both map a bare column name to its LB control. It then binds
 * fifteen fields and fills the date-range and OutIn captions. clsICPerDayMain carries the table,
 * condition and caption string into SetData.
 */
using System;
using System.Data;
using System.Diagnostics;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_ICPerDayMain에 대한 요약 설명입니다.
    /// </summary>
    public class R_ICPerDayMain : YSRGenReport
    {
        /// <summary>
        /// SetData casts _ds to clsICPerDayMain, so any other type throws InvalidCastException.
        /// </summary>
        public R_ICPerDayMain(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPerDayMain rpt = new rep_FStatReps_ICPerDayMain();

            // The assert is checked only in debug builds. In release a null ads fails at P_Ds with
            // NullReferenceException.
            Debug.Assert(ads != null, "환자 목록 조회 값이 없음");

            clsICPerDayMain rptClass = (clsICPerDayMain)ads;

            rpt.DataSource = rptClass.P_Ds;

            //지사 권한 추가작업
            DataTable dt = new DataTable();
            // The rows must provide AUTH and COL, because both are read by name below.
            dt = YSRQueryCom.GetColumnAuth(rptClass.m_Condi);

            if (rptClass.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < rptClass.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = rptClass.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];

                        // AUTH is compared as text, and COL must equal the bare column name in
                        // exact case, without the LB prefix.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == dc.ColumnName)
                        {
                            // Detail and PageHeader are each scanned over their own controls.
                            for (int t = 0; t < rpt.Detail.Controls.Count; t++)
                            {
                                // Detail controls are matched by the LB-prefixed column name, so a
                                // control named LBCHUNGGU is hidden by a rule for CHUNGGU.
                                if (rpt.Detail.Controls[t].Name == "LB" + dc.ColumnName)
                                {
                                    rpt.Detail.Controls[t].Visible = false;
                                }
                            }
                            for (int t = 0; t < rpt.PageHeader.Controls.Count; t++)
                            {
                                // The header still uses the lower-cased bare name. For example, a
                                // rule for CHUNGGU hides Detail control LBCHUNGGU and header
                                // control chunggu.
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
            // Each LB control is bound to the column of the same name without the prefix. This is
            // the mapping the hiding loop relies on when it adds LB.
            rpt.LBUDEPTHAN.DataField = "UDEPTHAN";
            rpt.LBTOTJINRYOBI.DataField = "TOTJINRYOBI";
            rpt.LBCHUNGGU.DataField = "CHUNGGU";
            rpt.LBRECVMONEY.DataField = "RECVMONEY";
            rpt.LBBONGY.DataField = "BONGY";
            rpt.LBBONNGY.DataField = "BONNGY";
            rpt.LBCHO.DataField = "CHO";
            rpt.LBJAE.DataField = "JAE";
            rpt.LBPACNT.DataField = "PACNT";
            rpt.LBPERJINRYOBI.DataField = "PERJINRYOBI";
            rpt.LBPERCHUNGGU.DataField = "PERCHUNGGU";

            // The bound columns must exist in P_Ds for these controls to show values.
            rpt.LBBILLAMT.DataField = "BILLAMT";
            rpt.LBCARDAMT.DataField = "CARDAMT";
            rpt.LBCASHAMT.DataField = "CASHAMT";
            rpt.LBTOTPRICE.DataField = "TOTPRICE";
            

            // The dates are joined as stored, with "~" between them.
            rpt.lblSearchDate.Text = "[조 회 일] " + rptClass.m_Condi.StartDate + "~" + rptClass.m_Condi.EndDate;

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
    /// Carries the table, search condition and caption string from the caller to SetData.
    /// </summary>
    public class clsICPerDayMain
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
        /// Stores the arguments unchanged, with no null checks.
        /// </summary>
        public clsICPerDayMain(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
