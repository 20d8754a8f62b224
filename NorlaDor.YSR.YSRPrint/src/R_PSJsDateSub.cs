/*
 * Builds the detailed daily result report, one detail row per record. SetData casts the argument
 * to clsPSJsDateSub, binds its table, asks IsRowChangeNecessary about the ADDRESS field, hides the
 * columns the auth table marks with AUTH "0", binds nine detail fields and sets the captions.
 * Unlike the summary report, the date caption depends on m_SubCap. The detail band can also be
 * switched to taller rows with a multi-line address. clsPSJsDateSub carries the table, condition
 * and caption into the report.
 */
using System;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System.Data;
using NorlaDor.YSR.YSRComClass;
namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// 실적보고서 일별 결과 요약(세부)
    /// </summary>
    public class R_PSJsDateSub : YSRGenReport
    {
        /// <summary>
        /// usePosition is set before SetData runs, so it already holds the caller's value while the
        /// report is built.
        /// </summary>
        public R_PSJsDateSub(object _ds, string _position)
        {
            usePosition = _position;
            use_ar = SetData(_ds);
        }
        private ActiveReport SetData(object ads)
        {
            rep_FStatReps_PSJsDateSub ar = new rep_FStatReps_PSJsDateSub();
            clsPSJsDateSub ds = (clsPSJsDateSub)ads;

            ar.DataSource = ds.P_Ds;
            // chgrow is computed once, right after the data source is attached, from the ADDRESS
            // control's current font size and the value 2. It is acted on only at the end of
            // SetData.
            bool chgrow = IsRowChangeNecessary("ADDRESS",ar.ADDRESS.Font.Size,2,ar);
            DataTable dt = new DataTable();
            // Only the AUTH and COL fields of the returned rows are read below.
            dt = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(ds.m_Condi);

            if (ds.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < ds.P_Ds.Columns.Count; i++)
                {
                    DataColumn dc = ds.P_Ds.Columns[i];
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        DataRow dr = dt.Rows[j];
                        // An auth row with AUTH "0" and COL equal to the column name hides the
                        // detail control with that exact name and the header control with the
                        // lower-cased name. For example, COL "TEL" hides detail TEL and header
                        // tel. The scan then stops for that column.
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
                                if (ar.PageHeader.Controls[k].Name == dc.ColumnName.ToLower())
                                {
                                    ar.PageHeader.Controls[k].Visible = false;
                                }
                            }
                            break;

                        }
                    }
                }
            }
            ar.CNO.DataField = "CNO";
            ar.PATIENT.DataField = "PATIENT";
            ar.UDEPT.DataField = "UDEPT";
            ar.JINRYOSIL.DataField = "JINRYOSIL";
            ar.PREGI.DataField = "PREGI";
            ar.TEL.DataField = "TEL";
            ar.ADDRESS.DataField = "ADDRESS";
            ar.TEL2.DataField = "TEL2";
            ar.ISNEW.DataField = "ISNEW";
            // m_SubCap chooses the date caption. The marker value "합계" keeps the full
            // StartDate~EndDate range. Any other non-empty value is cut to its first ten
            // characters. An empty value leaves the designed caption unchanged.
            if (ds.m_SubCap == "합계")
            {
                ar.lblSearchDate.Text = "[조 회 일] " + ds.m_Condi.StartDate + "~" + ds.m_Condi.EndDate;
            }
            else if (ds.m_SubCap != string.Empty)
            {
                // At this point m_SubCap must be non-null and at least ten characters long, or
                // Substring throws. Characters after the tenth are dropped.
                ar.lblSearchDate.Text = "[조 회 일] " + ds.m_SubCap.Substring(0,10);
            }
            // Any OutIn value other than All, Out or In sets the caption to an empty string.
            if (ds.m_Condi.OutIn == enOutIn.All)
                ar.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            else if(ds.m_Condi.OutIn == enOutIn.Out)
                ar.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            else if (ds.m_Condi.OutIn == enOutIn.In)
                ar.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            else ar.lblSearchCondi.Text = "";
            // When chgrow is true, every detail control, not only ADDRESS, gets the same height of
            // 0.45 in the report's units.
            if (chgrow)
            {
                for (int k = 0; k < ar.Detail.Controls.Count; k++)
                {
                    ar.Detail.Controls[k].Height = Convert.ToSingle(0.45);
                    if (ar.Detail.Controls[k].Name == "ADDRESS")
                    {
                        // This assigns the complete style string for ADDRESS: left alignment, 8pt
                        // font, middle vertical alignment and multi-line text.
                        ar.ADDRESS.Style = "text-align: left; font-size: 8pt; vertical-align: middle; multiline: true ";
                    }
                }
            }
            return ar;
        }
    }
    /// <summary>
    /// Holds the inputs for R_PSJsDateSub. m_SubCap matters here, because it selects the date
    /// caption. The constructor stores all three arguments as given.
    /// </summary>
    public class clsPSJsDateSub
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
        string aSubCap = string.Empty;
        public string m_SubCap
        {
            get { return aSubCap; }
            set { aSubCap = value; }
        }

        public clsPSJsDateSub(DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }

    }
}
