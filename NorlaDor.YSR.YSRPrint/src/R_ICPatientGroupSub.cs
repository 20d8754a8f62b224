/*
 * Builds the per-patient group detail report from a clsICPatientGroupSub passed in as an object.
 * The constructor runs SetData and stores the returned report in use_ar with the position string.
 * SetData binds the caller's table and hides columns denied by the authority table. It then binds
 * seventeen fields and writes the date range, a group or category caption and the OutIn caption.
 * GetUdeptHan looks up a display text for a code through a scalar query and falls back to "전체"
 * when the query fails. clsICPatientGroupSub carries the table, condition and caption string into
 * SetData.
 */
using System;
using System.Data;
using System.Diagnostics;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// R_ICPatientGroupSub에 대한 요약 설명입니다.
    /// </summary>
    public class R_ICPatientGroupSub : YSRGenReport
    {
        /// <summary>
        /// SetData casts _ds to clsICPatientGroupSub, so any other type throws
        /// InvalidCastException.
        /// </summary>
        public R_ICPatientGroupSub(object _ds, string _position)
        {
            use_ar = SetData(_ds);
            usePosition = _position;
        }

        private DataDynamics.ActiveReports.ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICPatientGroupSub rpt = new rep_FStatReps_ICPatientGroupSub();

            // The assert only fires in debug builds. In release a null ads throws
            // NullReferenceException at the first read of P_Ds.
            Debug.Assert(ads != null, "환자 목록 조회 값이 없음");

            clsICPatientGroupSub rptClass = (clsICPatientGroupSub)ads;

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

                        // A rule hides a column only if AUTH reads as "0" and COL equals the
                        // column name in exact case.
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
                                // The header control is looked up by the lower-cased column name.
                                // For example, a rule for SBILL hides Detail control SBILL and
                                // header control sbill.
                                if (rpt.PageHeader.Controls[t].Name == dc.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[t].Visible = false;
                                }
                            }
                            // Stops after the first matching rule, so later duplicates for the
                            // same column are ignored.
                            break;
                        }
                    }
                }
            }
            // The DataField strings must equal column names in P_Ds for data to appear.
            rpt.CNO.DataField = "CNO";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.PREGI.DataField = "PREGI";
            rpt.SGROUPCODE.DataField = "SGROUPCODE";
            rpt.TEL2.DataField = "TEL2";
            rpt.JSDATE.DataField = "JSDATE";
            rpt.IWDATE.DataField = "IWDATE";
            rpt.TWDATE.DataField = "TWDATE";
            rpt.STOTJINRYOBI.DataField = "STOTJINRYOBI";
            rpt.SCHUNGGU.DataField = "SCHUNGGU";
            rpt.SBONGY.DataField = "SBONGY";
            rpt.SBONNGY.DataField = "SBONNGY";
            rpt.SRECVMONEY.DataField = "SRECVMONEY";
            rpt.SBILL.DataField = "SBILL";
            rpt.SCARD.DataField = "SCARD";
            rpt.SCASH.DataField = "SCASH";
            rpt.OUTIN.DataField = "OUTIN";

            // StartDate and EndDate are shown as stored, with "~" between them.
            rpt.lblSearchDate.Text = "[조 회 일] " + rptClass.m_Condi.StartDate + "~" + rptClass.m_Condi.EndDate;

            // An empty m_SubCap leaves lblSubCap unchanged. A null m_SubCap is not equal to
            // string.Empty, so it passes this test and takes the else branch.
            if (rptClass.m_SubCap != string.Empty)
            {
                if (rptClass.m_SubCap == "합계")
                {
                    rpt.lblSubCap.Text = "그룹구분 : 전체";
                }
                else
                {
                    // Any caption other than "합계" shows the condition's AddVal1 rather than the
                    // caption text itself.
                    rpt.lblSubCap.Text = "카테고리구분 : " + rptClass.m_Condi.AddVal1;
                }
            }

            // OutIn values outside All, Out and In clear the caption.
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
        /// Gets the display text for a code from the database function GetUDeptToHan through a
        /// scalar query.
        /// </summary>
        private string GetUdeptHan(string aUdept)
        {
            try
            {
                // Single quotes in aUdept are doubled so the value stays inside the SQL string
                // literal. For example, a'b is sent as 'a''b'.
                return YSRConnect.YSRExecuteScalar("select GetUDeptToHan('" + aUdept.Replace("'", "''") + "') ");
            }
            catch
            {
                // Any exception falls back to "전체". This includes a null aUdept, whose Replace
                // call throws inside the try.
                return "전체";
            }
        }
    }


    /// <summary>
    /// Carries the table, condition and caption string that SetData reads. AddVal1 on the condition
    /// feeds the category caption.
    /// </summary>
    public class clsICPatientGroupSub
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
        public clsICPatientGroupSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
    }
}
