/*
 * Holds a DataTable, a search condition and a caption in clsICCashReceiptMain, while
 * R_ICCashReceiptSub, also in this file, builds rep_FStatReps_ICCashReceiptSub. That builder's
 * SetData casts its object argument to clsICCashReceiptSub, not to clsICCashReceiptMain, so the
 * caller must pass the Sub holder or the cast throws InvalidCastException. It binds the table,
 * hides the columns the authority table denies, and maps the receipt fields. It builds the date
 * label from the caption rather than from the condition's start and end dates.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

using System.Drawing.Printing;
using DataDynamics.ActiveReports.Document;
using DataDynamics.ActiveReports;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Holder whose constructor stores the three arguments unchecked; the properties read and
    /// replace the same fields.
    /// </summary>
    public  class clsICCashReceiptMain
    {
        System.Data.DataTable useDs;
        YSRStatSearchCondi aCondi;
        public System.Data.DataTable P_Ds
        {
            set { useDs = value; }
            get { return useDs; }
        }

        public YSRStatSearchCondi m_Condi
        {
            set { aCondi = value; }
            get { return aCondi; }
        }
        public string m_SubCap
        {
            set { aSubCap = value; }
            get { return aSubCap; }
        }

        private string aSubCap = string.Empty;

        public clsICCashReceiptMain(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
        {
            useDs = _ds;
            aCondi = _Condi;
            aSubCap = _SubCap;
        }
        
    }

    public  class R_ICCashReceiptSub : YSRGenReport
    {
       /// <summary>
       /// use_ar is filled by SetData first, and usePosition is set afterwards.
       /// </summary>
       public R_ICCashReceiptSub(object _ds, string _position)
       {
           use_ar = SetData(_ds);
           usePosition = _position; 
       }
       
        /// <summary>
        /// 데이타소스와 파라미터를 세팅하고 순수 ActiveReport를 넘겨준다
        /// </summary>
        ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICCashReceiptSub rpt = new rep_FStatReps_ICCashReceiptSub();
            // Beyond the cast, P_Ds, m_Condi and m_SubCap are all dereferenced without null
            // checks, so none may be null.
            clsICCashReceiptSub OutData = (clsICCashReceiptSub)ads;

            rpt.DataSource = OutData.P_Ds;

            #region"항목별 컬럼 출력여부"
            System.Data.DataTable authDT = new System.Data.DataTable();

            authDT = YSRQueryCom.GetColumnAuth(OutData.m_Condi);

            if (OutData.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < OutData.P_Ds.Columns.Count; i++)
                {
                    DataColumn DtCol = OutData.P_Ds.Columns[i] as DataColumn;

                    for (int j = 0; j < authDT.Rows.Count; j++)
                    {
                        DataRow dr = authDT.Rows[j] as DataRow;

                        // Matching is exact and case-sensitive, and the break keeps only the first
                        // denying row for each column. Example: a row where AUTH is "0" and COL is
                        // "CNO" hides the Detail control "CNO" and the header control "cno".
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == DtCol.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                            {
                                if (rpt.Detail.Controls[aContCnt].Name == DtCol.ColumnName)
                                {
                                    rpt.Detail.Controls[aContCnt].Visible = false;
                                }
                            }
                            for (int aContCnt = 0; aContCnt < rpt.PageHeader.Controls.Count; aContCnt++)
                            {
                                // The header comparison uses the lower-cased column name, so
                                // header controls must be named in lower case to be hidden.
                                if (rpt.PageHeader.Controls[aContCnt].Name == DtCol.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[aContCnt].Visible = false;
                                }
                            }

                            break;
                        }
                    }
                }

            }

            #endregion


            rpt.AUTHNUM.DataField = "AUTHNUM";
            rpt.CNO.DataField = "CNO";
            rpt.PATIENT.DataField = "PATIENT";
            rpt.ISSUEDATE.DataField = "ISSUEDATE";
            rpt.ISSUEAMT.DataField = "ISSUEAMT";
            rpt.BONGY.DataField = "BONGY";
            rpt.BONNGY.DataField = "BONNGY";

            // The caption decides the date label. An exact match on this one caption string gives
            // the whole-range label. Any other non-empty caption shows its first ten characters.
            // An empty caption leaves lblSearchDate with the text set in the report design.
            if (OutData.m_SubCap == "합계")
            {
                rpt.lblSearchDate.Text = "[조 회 일] 전체";
            }
            else if (OutData.m_SubCap != string.Empty)
            {
                // Substring(0, 10) throws ArgumentOutOfRangeException when m_SubCap is shorter
                // than ten characters; longer captions are cut to their first ten characters.
                rpt.lblSearchDate.Text = "[조 회 일] " + OutData.m_SubCap.Substring(0, 10 );
            }

            // Only All, Out and In produce a label; any other enOutIn value leaves lblSearchCondi
            // empty.
            if (OutData.m_Condi.OutIn == enOutIn.All)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  전체 ";
            }
            else if (
                OutData.m_Condi.OutIn == enOutIn.Out)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  외래 ";
            }
            else if (
 OutData.m_Condi.OutIn == enOutIn.In)
            {
                rpt.lblSearchCondi.Text = "[외/입 구분]  입원 ";
            }
            else
            {
                rpt.lblSearchCondi.Text = "";
            }

            return rpt;

        }
    }
}
