/*
 * Builds a printable card-approval report from one result table. clsICCreditCardSub holds the
 * table, the search condition and a sub-caption. R_ICCreditCardSub's constructor passes that
 * object to SetData, which binds the table, hides the columns the user may not see, binds each
 * field and fills the header labels. The sub-caption picks the date label: "합계" prints the full
 * range, any other non-empty value prints its first ten characters, and an empty one leaves the
 * label's designed text.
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
    /// Carries the approval-level card rows, search condition and sub-caption that
    /// R_ICCreditCardSub reads.
    /// </summary>
    public  class clsICCreditCardSub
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

        /// <summary>
        /// Stores the references as given, with no null checks; a null table or condition fails
        /// later in SetData, when Columns or StartDate is read.
        /// </summary>
        public clsICCreditCardSub(System.Data.DataTable _ds, YSRStatSearchCondi _Condi, string _SubCap)
       {
           useDs = _ds;
           aCondi = _Condi;
           aSubCap = _SubCap;
       }
    }



    public  class R_ICCreditCardSub : YSRGenReport
    {
        public R_ICCreditCardSub(object _ds, string _position)
       {
           // SetData does not read usePosition, so building use_ar first does not depend on the
           // position being set.
           use_ar = SetData(_ds);
           usePosition = _position;
       }
       
        /// <summary>
        /// 데이타소스와 파라미터를 세팅하고 순수 ActiveReport를 넘겨준다
        /// </summary>
        ActiveReport SetData(object ads)
        {
            rep_FStatReps_ICCreditCardSub rpt = new rep_FStatReps_ICCreditCardSub();
            // Throws InvalidCastException unless ads is a clsICCreditCardSub.
            clsICCreditCardSub OutData = (clsICCreditCardSub)ads;

            rpt.DataSource = OutData.P_Ds;

            #region"항목별 컬럼 출력여부"
            System.Data.DataTable authDT = new System.Data.DataTable();

            authDT = YSRQueryCom.GetColumnAuth(OutData.m_Condi);

            // Each column of P_Ds is checked against the authority rows. For a column CNO with an
            // AUTH "0" row, every Detail control named CNO and every PageHeader control named cno
            // is hidden.
            if (OutData.P_Ds.Columns.Count > 0)
            {
                for (int i = 0; i < OutData.P_Ds.Columns.Count; i++)
                {
                    DataColumn DtCol = OutData.P_Ds.Columns[i] as DataColumn;

                    for (int j = 0; j < authDT.Rows.Count; j++)
                    {
                        DataRow dr = authDT.Rows[j] as DataRow;

                        // Both tests are exact, case-sensitive string matches, so AUTH must be the
                        // string "0" and COL must match the column name exactly.
                        if (dr["AUTH"].ToString() == "0" && dr["COL"].ToString() == DtCol.ColumnName)
                        {
                            // PageHeader is scanned with its own index over its own controls.
                            for (int aContCnt = 0; aContCnt < rpt.Detail.Controls.Count; aContCnt++)
                            {
                                // Does not stop at the first match, so every Detail control with
                                // that name is hidden.
                                if (rpt.Detail.Controls[aContCnt].Name == DtCol.ColumnName)
                                {
                                    rpt.Detail.Controls[aContCnt].Visible = false;
                                }
                            }
                            for (int aContCnt = 0; aContCnt < rpt.PageHeader.Controls.Count; aContCnt++)
                            {
                                if (rpt.PageHeader.Controls[aContCnt].Name == DtCol.ColumnName.ToLower())
                                {
                                    rpt.PageHeader.Controls[aContCnt].Visible = false;
                                }
                            }

                            // Stops at the first matching AUTH "0" row for this column.
                            break;
                        }
                    }
                }

            }

            #endregion



            // DAPPNO is bound to APPRNO, not APPNO, so renaming either side breaks the binding.
            rpt.DAPPNO.DataField = "APPRNO";
            // Apart from DAPPNO, each field binds to its control name minus the leading D.
            rpt.DCARDTYPE.DataField = "CARDTYPE";
            rpt.DCNO.DataField = "CNO";
            rpt.DPATIENT.DataField = "PATIENT";
            rpt.DFATHER.DataField = "FATHER";
            rpt.DCARDSNP.DataField = "CARDSNP";
            rpt.DCARDAPPDAY.DataField = "CARDAPPDAY";
            rpt.DBONGY.DataField = "BONGY";
            rpt.DBONNGY.DataField = "BONNGY";

            // Unlike the cash-receipt report, the total row shows the full StartDate~EndDate range
            // rather than 전체.
            if (OutData.m_SubCap == "합계")
            {
                // StartDate and EndDate are joined as stored, with no reformatting.
                rpt.lblSearchDate.Text = "[조 회 일] " + OutData.m_Condi.StartDate  + "~" + OutData.m_Condi.EndDate;
            }
            else if (OutData.m_SubCap != string.Empty)
            {
                // The first ten characters must be the date. A non-empty caption shorter than ten
                // characters throws.
                rpt.lblSearchDate.Text = "[조 회 일] " + OutData.m_SubCap.Substring(0, 10);
            }

            // Any OutIn value other than All, Out or In blanks the filter label.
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

            // The constructor stores this report in use_ar.
            return rpt;
        }
    }
}
