/*
 * Builds the per-patient daily detail report from a clsICPerDaySub passed in as an object. The
 * constructor runs SetData and keeps the returned report in use_ar along with the position string.
 * SetData binds the caller's table and hides columns the authority table denies. It then binds
 * fourteen fields and writes the date range, an insurance caption built from m_SubCap and the
 * OutIn caption. GetUdeptHan returns a display text for a code from a scalar query, or "전체" when
 * that query fails. clsICPerDaySub carries the table, condition and caption string into SetData.
 */
using System;
using System.Data;
using System.Diagnostics;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_ICPerDaySub에 대한 요약 설명입니다.
    /// </summary>
    public class R_ICPerDaySub : YSRGenReport
    {
        /// <summary>
        /// SetData casts _ds to clsICPerDaySub, so any other type throws InvalidCastException.
        /// </summary>
        public R_ICPerDaySub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPerDaySub rpt = new rep_FStatReps_ICPerDaySub();

            // The assert checks only in debug builds. In release a null ads throws
            // NullReferenceException when P_Ds is read.
            Debug.Assert(ads != null, "환자 목록 조회 값이 없음");

            clsICPerDaySub rptClass = (clsICPerDaySub)ads;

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

                        // A rule applies only when AUTH reads as "0" and COL equals the column
                        // name with the same case.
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
                                // example, a rule for SCASH hides Detail control SCASH and header
                                // control scash.
                                if (rpt.PageHeader.Controls[t].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[t].Visible = false;
                                }
                            }
                            // Leaves the rule scan after the first match for this column.
                            break;
                        }
                    }
                }
            }
            // Each string must equal a P_Ds column name for its control to be filled.
            rpt.CNO.DataField = "CNO";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.STOTJINRYOBI.DataField = "STOTJINRYOBI";
            rpt.SCHUNGGU.DataField = "SCHUNGGU";
            rpt.SRECVMONEY.DataField = "SRECVMONEY";
            rpt.SBONGY.DataField = "SBONGY";
            rpt.SBONNGY.DataField = "SBONNGY";
            rpt.SUDEPT.DataField = "SUDEPT";
            rpt.OUTIN.DataField = "OUTIN";
            rpt.SBILL.DataField = "SBILL";
            rpt.SCARD.DataField = "SCARD";
            rpt.SCASH.DataField = "SCASH";
            rpt.JSDATE.DataField = "JSDATE";
            rpt.STOTPRICE.DataField = "STOTPRICE";

            // StartDate and EndDate appear as stored, joined by "~".
            rpt.lblSearchDate.Text = "[조 회 일] " + rptClass.m_Condi.StartDate + "~" + rptClass.m_Condi.EndDate;

            // An empty m_SubCap leaves lblSubCap unchanged. A null one passes this test and
            // reaches the else branch.
            if (rptClass.m_SubCap != string.Empty)
            {
                if (rptClass.m_SubCap == "합계")
                {
                    // The caption "합계" maps to the all-types text instead of being shown as is.
                    rpt.lblSubCap.Text = "보험구분 : 전체";
                }
                else
                {
                    // Any other caption is shown as given. For example, a value X produces "보험구분 :
                    // X".
                    rpt.lblSubCap.Text = "보험구분 : " + rptClass.m_SubCap;
                }
            }

            // Any OutIn value other than All, Out or In clears the caption.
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

        /// <summary>
        /// Looks up the display text for a code through the database function GetUDeptToHan.
        /// </summary>
        private string GetUdeptHan(string aUdept)
        {
            try
            {
                // Doubling single quotes keeps aUdept inside the SQL string literal, so a'b is
                // sent as 'a''b'.
                return YSRConnect.YSRExecuteScalar("select GetUDeptToHan('" + aUdept.Replace("'", "''") + "') ");
            }
            catch
            {
                // Every exception returns "전체", including the one thrown when aUdept is null.
                return "전체";
            }
        }
    }


    /// <summary>
    /// Carries the table, condition and caption string; m_SubCap here drives the insurance caption
    /// in SetData.
    /// </summary>
    public class clsICPerDaySub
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
        /// Stores the arguments unchanged; a null _SubCap replaces the empty-string default.
        /// </summary>
        public clsICPerDaySub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
