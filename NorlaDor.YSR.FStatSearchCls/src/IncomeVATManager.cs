/*
 * Builds year-by-year SQL over VAT-flagged income and binds the result to a C1FlexGrid, either as
 * a per-month summary or as a per-patient detail list. The constructors, through InitDataValue,
 * turn the search conditions into reusable WHERE fragments, the year span and, for a detail
 * request, a one-month date clause. ExecuteLoad or ExecuteLoadSub calls LoadData, which picks the
 * query shape from the OutIn setting and from whether a sub query was given, then fills the shared
 * IncomeVATInfoList table. The summary goes through CombineQuery, which relabels months and
 * appends a total row. The Execute methods then set captions, formats, authorised visibility and
 * widths read from an INI file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// One instance serves one search. The date, department and clinic fragments are fixed at
    /// construction, while LoadData still reads m_Condi's dates, OutIn and UserId directly on every
    /// call. Build it without a sub query for ExecuteLoad, whose formatting expects the summary
    /// columns. Build it with a sub query for ExecuteLoadSub, whose formatting expects the detail
    /// columns. LoadData picks the query from m_SubQuery, not from which Execute method is called.
    /// </summary>
    public class IncomeVATManager
    {
        /// <summary>
        /// An empty value selects the monthly summary. Otherwise it holds the month label or "합계"
        /// passed to the constructor, and InitDataValue rewrites a month label into a JSDATE range
        /// clause. LoadData tests it both for emptiness and for the literal "합계".
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Caller-supplied text appended verbatim after the other AND conditions of every SELECT in
        /// the union. It must therefore be empty, or text that can continue a WHERE clause and
        /// still leave room for the GROUP BY or UNION ALL that follows.
        /// </summary>
        private string m_Filter = string.Empty;
        /// <summary>
        /// Static, so every instance names its DataSet the same.
        /// </summary>
        private static string m_DataSetName = "PerDayInfoSet";

        /// <summary>
        /// Owns the result table that the grid binds to, plus the column descriptors (MONTH, SBILL,
        /// CNO and so on). The Execute methods compare against these descriptors, and CombineQuery
        /// writes through them.
        /// </summary>
        private IncomeVATInfoList m_IncomeVATInfoList;
        private DataSet m_DataSet;

        /// <summary>
        /// The Execute methods address grid columns by the same index as the DataTable columns, and
        /// the MONTH column by name.
        /// </summary>
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Calendar years of StartDate and EndDate. The query loops visit one set of year-suffixed
        /// tables for each year in this inclusive range.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Clinic-scope fragment chosen from m_Condi.Cli and written against the JS alias. The
        /// inpatient blocks replace "JS" with "A" before appending it.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// Year text where the detail loops start: the year prefix of the month label, or the start
        /// year for "합계". It is never set when m_SubQuery is empty, and only the detail branches
        /// read it.
        /// </summary>
        private string aSubYear;
        /// <summary>
        /// Whole-range JSDATE clause, used when the range lies within one year. The inpatient
        /// blocks rename the column to T.PAYDATE.
        /// </summary>
        private string aDurationMain;
        /// <summary>
        /// Department fragment, or empty when all departments are selected.
        /// </summary>
        private string aUDept;

        /// <summary>
        /// Set once in InitDataValue, handed to IncomeVATInfoList, and read again by both Execute
        /// methods for column widths.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Summary form: m_SubQuery stays empty, so LoadData builds the GROUP BY MONTH query and
        /// routes it through CombineQuery.
        /// </summary>
        public IncomeVATManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Detail form. aSubQuery is either "합계" or a month label in the "yyyy년 MM월" shape that
        /// CombineQuery writes. A label shorter than nine characters throws in Remove, and
        /// non-digit month text throws in int.Parse.
        /// </summary>
        public IncomeVATManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            InitDataValue();
        }

        /// <summary>
        /// Lets callers read the filled table and its descriptors after an Execute call.
        /// </summary>
        public IncomeVATInfoList IncomeVATInfoList
        {
            get { return m_IncomeVATInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Called once from each constructor, after m_Condi, m_SubQuery and m_Filter are assigned;
        /// every value it sets is reused by later LoadData calls. It overwrites m_SubQuery, so the
        /// original month label is gone afterwards and only "합계" survives unchanged.
        /// </summary>
        private void InitDataValue()
        {
            // Drops the last folder of the startup path and points at a sibling "windows" folder.
            // For "C:\App\bin" the last backslash is at index 6, so Remove keeps "C:\App\". The
            // INI path then becomes "C:\App\windows\FStat_C.ini".
            int Index = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(Index + 1, Application.StartupPath.Length - Index - 1);
            m_IniFile += @"windows\FStat_C.ini";

            // The list receives this DataSet, and the Execute methods later bind the grid to it
            // with the list table's name as DataMember.
            m_DataSet = new DataSet(m_DataSetName);

            m_IncomeVATInfoList = new IncomeVATInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws FormatException for unparsable dates, so construction
            // fails before any SQL exists. For example, "2022-11-15" and "2024-02-10" give 2022
            // and 2024, which means three iterations in each year loop.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Inclusive quoted bounds. Each fragment starts with AND and ends with a space, so
            // fragments can be concatenated in any order.
            aDurationMain = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDurationMain += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            if (m_Condi.UDept != enUDept.All)
            {
                // The enum is converted through UBString.ConvEnumToInt and one is subtracted, so a
                // converted value of 3 filters on UDEPT = 2.
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // Only the three listed Cli values add a clinic filter; any other value leaves
            // aSubCondi empty. This branch keeps JINRYOSIL values that are PCIDs of PCINFO rows
            // whose YOYANGNUM matches the USERINFO row with m_Condi.UserId and SUBJECT equal to
            // SubValue.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                // Exact match of JINRYOSIL against SubValue.
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                // Exact match of DOCTORUID against SubValue.
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
            
            // For "합계", m_SubQuery is left as the literal itself. LoadData then applies the
            // per-year date split over the whole range, and the detail loops start at the start
            // year.
            if (m_SubQuery == "합계")
            {
                aSubYear = aStartYear.ToString();
            }
            else if (m_SubQuery != string.Empty)
            {
                // Traced for "2023년 05월" (nine characters): Remove(4, 5) leaves "2023". The two
                // Replace calls turn m_SubQuery into "202305", Substring(4, 2) gives "05", and
                // DaysInMonth(2023, 5) gives 31.
                aSubYear = m_SubQuery.Remove(4, 5);
                m_SubQuery = m_SubQuery.Replace("년 ", "");
                m_SubQuery = m_SubQuery.Replace("월", "");

                int aMonth = int.Parse(m_SubQuery.Substring(4, 2));
                // DaysInMonth accounts for leap years, so "2024년 02월" yields 29 and the clause
                // ends on 2024-02-29.
                int aMonthDays = DateTime.DaysInMonth(int.Parse(aSubYear), aMonth);

                if (aMonth == 2)
                {
                    // Insert returns a new string, so m_SubQuery is still "202305" for both Insert
                    // calls. The result is "AND JS.JSDATE >= '2023-05-01' AND JS.JSDATE <=
                    // '2023-05-31' ", quoted inline rather than through QuotedStr.
                    m_SubQuery = "AND JS.JSDATE >= '" + m_SubQuery.Insert(4, "-") + "-01' AND JS.JSDATE <= '" 
                        + m_SubQuery.Insert(4, "-") + "-" + aMonthDays.ToString() + "' ";
                }
                else
                {
                    m_SubQuery = "AND JS.JSDATE >= '" + m_SubQuery.Insert(4, "-") + "-01' AND JS.JSDATE <= '"
                        + m_SubQuery.Insert(4, "-") + "-" + aMonthDays.ToString() + "' ";
                }
            }
        }

        /// <summary>
        /// Loads the monthly summary and prepares the grid for it. It returns the list's own table,
        /// or an empty new DataTable when LoadData returns false. Width and MONTH styling run in
        /// either case.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDataTable = new DataTable();

            if (LoadData())
            {
                // The grid is bound before m_Grid.Cols is touched, so its columns exist when the
                // loop indexes them. DataMember selects the list's table inside the DataSet.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomeVATInfoList.DataTable.TableName;
                aDataTable = this.IncomeVATInfoList.DataTable;

                // Column authority rows for these conditions. A listed column becomes visible only
                // if some row has AUTH "1" and COL equal to that column's name.
                DataTable aDataTableAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aDataTable.Columns[i];

                        // Every column starts read-only and hidden; the whitelist check below is
                        // the only place one is shown again.
                        m_Grid.Cols[i].AllowEditing = false;

                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // The money totals are right-aligned with a thousands separator and no
                        // decimals, so 1234567 shows as "1,234,567". The non-short-circuit |
                        // evaluates every comparison but gives the same result as ||.
                        if (aDataColumn.ColumnName == IncomeVATInfoList.SBILL.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SCARD.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SRECVMONEY.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SCASH.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SBANK.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SJINRYOBI.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Summary columns eligible for display. Any column not named here stays
                        // hidden whatever the authority rows say.
                        if (aDataColumn.ColumnName == IncomeVATInfoList.MONTH.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.PACNT.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SBILL.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SRECVMONEY.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SCASH.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SCARD.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SBANK.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.SJINRYOBI.ColumnName)
                        {
                            for (int j = 0; j < aDataTableAuth.Rows.Count; j++)
                            {
                                DataRow aDataRow = aDataTableAuth.Rows[j];

                                // The first matching authority row ends the search, so duplicate
                                // rows change nothing.
                                if (aDataRow["AUTH"].ToString() == "1" && aDataRow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //그리드 넓이를 재지정
            string sLineData = string.Empty;
            // Widths come from the INI section "TwoGrid", under the key StatId followed by
            // "_WIDTH", as space-separated integers in column order. "NoData" is the default
            // passed in for a missing key.
            int aColWidthInt = 0;
            System.Text.StringBuilder sbTemp = new StringBuilder(512);
            // The 512-character buffer bounds how long the width list can be.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", sbTemp, 512, m_IniFile);
            sLineData = sbTemp.ToString();

            // Runs even when LoadData failed. In that case aDataTable is the empty new table with
            // no columns, so the loop does nothing.
            if (sLineData != "NoData" && sLineData.Trim() != "")
            {
                for (int i = 0; i < aDataTable.Columns.Count; i++)
                {
                    // Consumes one number per column. "60 120 80" gives 60 and leaves "120 80",
                    // then 120 leaving "80", then 80 with no space left. With fewer numbers than
                    // columns the last number is reused for the rest, extra numbers are ignored,
                    // and a non-numeric token makes Convert.ToInt32 throw.
                    int Index = sLineData.IndexOf(" ", 0, sLineData.Length);
                    if (Index != -1)
                    {
                        aColWidthInt = Convert.ToInt32(sLineData.Substring(0, Index));
                        sLineData = sLineData.Remove(0, Index).Trim();
                    }
                    else
                    {
                        aColWidthInt = Convert.ToInt32(sLineData);
                    }

                    m_Grid.Cols[i].Width = aColWidthInt;
                }
            }

            //월 컬럼 음영처리
            m_Grid.Cols[IncomeVATInfoList.MONTH.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            // Shades and centres MONTH outside the LoadData check, so it happens on every call.
            // The lookup by name expects the grid to have a column called MONTH.
            m_Grid.Cols[IncomeVATInfoList.MONTH.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            // This is the list's table itself, which the next load clears and refills.
            return aDataTable;
        }

        /// <summary>
        /// Detail counterpart of ExecuteLoad for instances built with a sub query. It uses the same
        /// binding, hiding and authority steps over the per-patient columns. Unlike ExecuteLoad, it
        /// applies widths only after a successful load and does no MONTH shading.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aDataTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomeVATInfoList.DataTable.TableName;
                aDataTable = this.IncomeVATInfoList.DataTable;

                DataTable aDataTableAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aDataTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;

                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Detail amount columns are formatted as whole numbers with thousands
                        // separators.
                        if (aDataColumn.ColumnName == IncomeVATInfoList.RECVMONEY.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.BILL.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.CASH.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.CARD.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.BANK.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.JINRYOBI.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Fourteen detail columns are eligible for display. WNO is not among them,
                        // so it stays hidden even with authority.
                        if (aDataColumn.ColumnName == IncomeVATInfoList.CNO.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.PATIENT.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.OUTIN.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.RECVMONEY.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.UDEPT.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.BILL.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.CASH.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.CARD.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.JINRYOBI.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.JSDATE.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.IWDATE.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.TWDATE.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.BANK.ColumnName
                            | aDataColumn.ColumnName == IncomeVATInfoList.REGINUM.ColumnName)
                        {
                            for (int j = 0; j < aDataTableAuth.Rows.Count; j++)
                            {
                                DataRow aDataRow = aDataTableAuth.Rows[j];

                                if (aDataRow["AUTH"].ToString() == "1" && aDataRow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //그리드 넓이를 재지정
                string sLineData = string.Empty;
                int aColWidthInt = 0;
                System.Text.StringBuilder sbTemp = new StringBuilder(512);
                // Reads the same key as ExecuteLoad, so the summary and detail grids of one StatId
                // share a single width list.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", sbTemp, 512, m_IniFile);
                sLineData = sbTemp.ToString();

                if (sLineData != "NoData" && sLineData.Trim() != "")
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        int Index = sLineData.IndexOf(" ", 0, sLineData.Length);
                        if (Index != -1)
                        {
                            aColWidthInt = Convert.ToInt32(sLineData.Substring(0, Index));
                            sLineData = sLineData.Remove(0, Index).Trim();
                        }
                        else
                        {
                            aColWidthInt = Convert.ToInt32(sLineData);
                        }

                        m_Grid.Cols[i].Width = aColWidthInt;
                    }
                }
            }

            return aDataTable;
        }

        /// <summary>
        /// Assembles one SQL string by branching on m_Condi.OutIn (All, In, or anything else) and
        /// on whether m_SubQuery is empty. It then runs the string and fills the list's table. It
        /// returns false when m_DataSet is null, and query errors are not caught here.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null; C# treats null as empty in string concatenation, so the first +=
            // yields plain text.
            string SQLStatement = null;
            int Index = 0;

            if (m_DataSet != null)
            {
                // All: outpatient year blocks, then inpatient year blocks, joined by UNION ALL.
                // With a sub query the rows are per-patient detail; without one they are wrapped
                // in a monthly aggregate.
                if (m_Condi.OutIn == enOutIn.All)
                {
                    if (m_SubQuery != string.Empty)
                    {
                        // Starts at aSubYear, so for a month label only years from that month's
                        // year onward are queried, each with the same one-month clause. For
                        // aSubYear "2023" and aEndYear 2024, blocks are built for 2023 and 2024.
                        // Each year contributes two outpatient SELECTs over JSO and CASHRECEIPT
                        // tables suffixed with that year.
                        for(Index = Convert.ToInt32(aSubYear); Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            SQLStatement += "JS.CNO, JS.WNO, cast(null as date) AS IWDATE, cast(null as date) AS TWDATE, JS.JSDATE, ";
                            SQLStatement += "GetUDeptToHan(JS.UDEPT) AS UDEPT, ";
                            SQLStatement += "P.PATIENT, ";
                            // REGINUM is either passed through the database function
                            // GetRegiMasking or taken as-is, decided by
                            // YSRQueryCom.UsingRegiMasking for each block.
                            SQLStatement += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, " : "P.PREGI AS REGINUM, ";
                            // JINRYOBI adds CHUNGGU, BONGY and BONNGY from the bill subquery,
                            // where BONNGY already includes TAXJINRYOBI.
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS RECVMONEY, ";
                            SQLStatement += "(T.BILL) AS BILL, ";
                            SQLStatement += "(T.CARD) AS CARD, ";
                            SQLStatement += "(T.BANK) AS BANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT,0)) AS CASH, ";
                            SQLStatement += "'외래' as OUTIN ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += "INNER JOIN PATIENT P ";
                            SQLStatement += "ON JS.CNO = P.CNO ";
                            SQLStatement += " INNER JOIN ( ";
                            // Bill summary for one year: BILLO rows of that ATTACHEDYEAR joined to
                            // INCOMEO and grouped by WNO and the bill amounts. RECVMONEY adds
                            // RECVAMOUNT and RECVTAXAMOUNT, and coalesce turns a missing tax
                            // amount into 0 so the additions do not become null.
                            SQLStatement += "             SELECT BI.WNO, BI.CHUNGGU AS CHUNGGU, BI.BONGY AS BONGY, (BI.BONNGY + coalesce(BI.TAXJINRYOBI,0)) AS BONNGY, (BI.RECVAMOUNT + coalesce(BI.RECVTAXAMOUNT,0)) AS RECVMONEY,";
                            // PAYMETHOD codes 1 and 6 go to BILL, 2 and 7 to CARD, and 5 and 8 to
                            // BANK. Any other code lands in none of the three.
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('1', '6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('2', '7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('5', '8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            // The year is compared as a number against ATTACHEDYEAR in the shared
                            // BILLO table, while the JSO and CASHRECEIPT tables are chosen by name
                            // suffix.
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.CHUNGGU, BI.BONGY, BI.BONNGY, BI.TAXJINRYOBI, BI.RECVTAXAMOUNT, BI.RECVAMOUNT ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            // The LEFT OUTER JOIN keeps visits that have no cash receipt, and the
                            // coalesce above gives them a CASH of 0.
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            // Restricts to doctors whose USERINFO row shares the YOYANGNUM of the
                            // row with USERID m_Condi.UserId. The inner subquery is compared with
                            // =, so it must return at most one row.
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            // First half of the outpatient union: visits with ISVAT = 1, with full
                            // amounts and no further aggregation.
                            SQLStatement += "AND JS.ISVAT = 1 ";
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            // "합계" splits the range per year table. For 2022-11-15 to 2024-02-10,
                            // JSO2022 gets 2022-11-15 to 2022-12-31, JSO2023 the whole year, and
                            // JSO2024 2024-01-01 to 2024-02-10. When both dates fall in one year,
                            // aDurationMain is used instead.
                            if (m_SubQuery == "합계")
                            {
                                if (aStartYear != aEndYear)
                                {
                                    if (Convert.ToInt32(Index) == aStartYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                    else if (Convert.ToInt32(Index) == aEndYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                    }
                                    else
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                }
                                else
                                {
                                    SQLStatement += aDurationMain;
                                }
                            }
                            else
                            {
                                // For a month label, the one-month clause built in InitDataValue.
                                SQLStatement += m_SubQuery;
                            }
                            SQLStatement += m_Filter;
                            // Second half: visits with ISVAT <> 1 whose computed BONNGY is
                            // nonzero. CHUNGGU and BONGY are forced to 0 in its subquery, so
                            // JINRYOBI equals that BONNGY.
                            SQLStatement += "UNION ALL ";
                            SQLStatement += "SELECT ";
                            // Unlike the first half, these amounts are summed, with a GROUP BY
                            // appended after the filter that collapses joined rows per visit.
                            SQLStatement += "JS.CNO AS CNO, JS.WNO AS WNO, cast(null as date) AS IWDATE, cast(null as date) AS TWDATE, JS.JSDATE AS JSDATE, ";
                            SQLStatement += "GetUDeptToHan(JS.UDEPT) AS UDEPT, ";
                            SQLStatement += "P.PATIENT AS PATIENT, ";
                            SQLStatement += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, " : "P.PREGI AS REGINUM, ";
                            SQLStatement += "SUM(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                            SQLStatement += "SUM(T.RECVMONEY) AS RECVMONEY, ";
                            SQLStatement += "SUM(T.BILL) AS BILL, ";
                            SQLStatement += "SUM(T.CARD) AS CARD, ";
                            SQLStatement += "SUM(T.BANK) AS BANK, ";
                            SQLStatement += "SUM(coalesce(H.CASHAMT,0)) AS CASH, ";
                            SQLStatement += "'외래' as OUTIN ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += "INNER JOIN PATIENT P ";
                            SQLStatement += "ON JS.CNO = P.CNO ";
                            SQLStatement += " INNER JOIN ( ";
                            // BONNGY is RECVTAXAMOUNT when PREPROCTAXPRI is nonzero, and
                            // TAXJINRYOBI otherwise. For example, PREPROCTAXPRI 500, RECVTAXAMOUNT
                            // 1100 and TAXJINRYOBI 1000 give 1100. RECVMONEY is RECVTAXAMOUNT
                            // alone.
                            SQLStatement += "             SELECT BI.WNO, 0 AS CHUNGGU, 0 AS BONGY, (CASE WHEN BI.PREPROCTAXPRI <> 0 THEN coalesce(BI.RECVTAXAMOUNT,0) ELSE coalesce(BI.TAXJINRYOBI,0) END) AS BONNGY, coalesce(BI.RECVTAXAMOUNT, 0) AS RECVMONEY,";
                            // Only codes 6, 7 and 8 are split here, against the pairs 1/6, 2/7 and
                            // 5/8 in the first half.
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.RECVTAXAMOUNT, BI.TAXJINRYOBI, BI.PREPROCTAXPRI ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            // This half also requires H.ISTAX = 1 on the receipt join, so other
                            // receipts leave CASH at 0.
                            SQLStatement += "AND H.ISTAX = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT <> 1 ";
                            // Rows whose computed BONNGY is 0 are dropped from this half.
                            SQLStatement += "AND T.BONNGY <> 0 ";
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            if (m_SubQuery == "합계")
                            {
                                if (aStartYear != aEndYear)
                                {
                                    if (Convert.ToInt32(Index) == aStartYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                    else if (Convert.ToInt32(Index) == aEndYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                    }
                                    else
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                }
                                else
                                {
                                    SQLStatement += aDurationMain;
                                }
                            }
                            else
                            {
                                SQLStatement += m_SubQuery;
                            }
                            SQLStatement += m_Filter;
                            // On PostgreSQL it groups by the underlying columns, including P.PREGI
                            // and P.PREGI_SEARCH. The other branch groups by the select aliases.
                            if (YSRConnect.UsingPostgreSql)
                            {
                                SQLStatement += " GROUP BY JS.CNO, JS.WNO, JS.UDEPT, JS.JSDATE, P.PATIENT, P.PREGI, P.PREGI_SEARCH ";
                            }
                            else
                            {
                                SQLStatement += " GROUP BY CNO, WNO, UDEPT, JSDATE, PATIENT, REGINUM ";
                            }

                            // UNION ALL is added only between years, so the last block ends
                            // without a dangling keyword.
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }

                        // Joins the outpatient union to the inpatient union. Both loops emit at
                        // least one block as long as aSubYear is not after aEndYear.
                        SQLStatement += "UNION ALL ";

                        for (Index = Convert.ToInt32(aSubYear); Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            // Inpatient rows reuse the outpatient column layout: ADMNO is returned
                            // as WNO, IWDATE and TWDATE come from ADM, JSDATE is null, and OUTIN
                            // is '입원'. UNION ALL matches columns by position, so this order must
                            // stay identical to the outpatient SELECTs.
                            SQLStatement += "A.CNO, A.ADMNO AS WNO, A.IWDATE, A.TWDATE, cast(null as date) AS JSDATE, ";
                            SQLStatement += "GetUDeptToHan(A.UDEPT) AS UDEPT, ";
                            SQLStatement += "P.PATIENT, ";
                            SQLStatement += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, " : "P.PREGI AS REGINUM, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS RECVMONEY, ";
                            // BILL and CARD come from BILLSNP and CARDSNP, and BANK is fixed at 0
                            // for inpatient rows.
                            SQLStatement += "(coalesce(C.BILLSNP,0)) AS BILL, ";
                            SQLStatement += "(coalesce(C.CARDSNP,0)) AS CARD, ";
                            SQLStatement += " 0 AS BANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS CASH, ";
                            SQLStatement += "'입원' as OUTIN ";
                            SQLStatement += "FROM ";
                            SQLStatement += "ADM A ";
                            SQLStatement += "INNER JOIN PATIENT P ";
                            SQLStatement += "ON A.CNO = P.CNO ";
                            // The INNER JOIN on TSUNABI for the year drops admissions with no
                            // payment row in that year's table.
                            SQLStatement += "INNER JOIN TSUNABI" + Index.ToString() + " T ";
                            SQLStatement += "ON A.ADMNO = T.ADMNO ";
                            // Card and receipt rows are matched to the payment row by date
                            // (C.PAYDATE, H.ISSUEDATE), so each payment row picks up only amounts
                            // from the same date.
                            SQLStatement += "LEFT OUTER JOIN CARDSUNABI" + Index.ToString() + " C ";
                            SQLStatement += "ON T.ADMNO = C.ADMNO ";
                            SQLStatement += "AND C.PAYDATE = T.PAYDATE ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.ADMNO = H.ADMNO ";
                            SQLStatement += "AND T.PAYDATE = H.ISSUEDATE ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "A.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            // Only ADM rows with ISVAT = 1; there is no non-VAT inpatient half.
                            SQLStatement += "AND A.ISVAT = 1 ";
                            // Retargets the JS-based fragments to the A alias, so "AND JS.UDEPT =
                            // 1 " becomes "AND A.UDEPT = 1 ".
                            SQLStatement += aSubCondi.Replace("JS", "A");
                            SQLStatement += aUDept.Replace("JS", "A");
                            if (m_SubQuery == "합계")
                            {
                                if (aStartYear != aEndYear)
                                {
                                    if (Convert.ToInt32(Index) == aStartYear)
                                    {
                                        // Same per-year split as the outpatient blocks, but on
                                        // T.PAYDATE, so inpatient rows are dated by payment date.
                                        SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                        SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                    else if (Convert.ToInt32(Index) == aEndYear)
                                    {
                                        SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                    }
                                    else
                                    {
                                        SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                }
                                else
                                {
                                    // Single-year case: aDurationMain with JSDATE renamed to
                                    // PAYDATE.
                                    SQLStatement += aDurationMain.Replace("JS.JSDATE", "T.PAYDATE");
                                }
                            }
                            else
                            {
                                // Month-label case with the same rename, giving "AND T.PAYDATE >=
                                // '2023-05-01' AND T.PAYDATE <= '2023-05-31' ".
                                SQLStatement += m_SubQuery.Replace("JS.JSDATE", "T.PAYDATE");
                            }
                            SQLStatement += m_Filter;
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }
                    }
                    else
                    {
                        // Summary mode wraps every per-year SELECT in the derived table VATTABLE
                        // and aggregates by MONTH. PACNT counts distinct WNO values per month, and
                        // the S columns are summed. For example, two May rows for WNO 10 and one
                        // for WNO 11 give PACNT 2.
                        SQLStatement += "SELECT MONTH, COUNT(DISTINCT WNO) AS PACNT, SUM(SJINRYOBI) AS SJINRYOBI, SUM(SRECVMONEY) AS SRECVMONEY, SUM(SBILL) AS SBILL, SUM(SCARD) AS SCARD, SUM(SCASH) AS SCASH, SUM(SBANK) AS SBANK FROM ( ";
                        // Starts at aStartYear because summary mode never sets aSubYear.
                        for (Index = aStartYear; Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            SQLStatement += "T.WNO AS WNO, ";
                            // Both expressions yield a six-character yyyyMM key: to_char on
                            // PostgreSQL, or style 112 (yyyymmdd) cut to six characters otherwise.
                            // CombineQuery depends on this shape when it inserts text at position
                            // 4.
                            SQLStatement += YSRConnect.UsingPostgreSql ? "to_char(JS.JSDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), JS.JSDATE, 112), 1, 6) AS MONTH, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS SRECVMONEY, ";
                            SQLStatement += "(coalesce(T.BILL, 0)) AS SBILL, ";
                            SQLStatement += "(coalesce(T.CARD, 0)) AS SCARD, ";
                            SQLStatement += "(coalesce(T.BANK, 0)) AS SBANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS SCASH  ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += " INNER JOIN ( ";
                            SQLStatement += "             SELECT BI.WNO, BI.CHUNGGU AS CHUNGGU, BI.BONGY AS BONGY, (BI.BONNGY + coalesce(BI.TAXJINRYOBI,0)) AS BONNGY, (BI.RECVAMOUNT + coalesce(BI.RECVTAXAMOUNT,0)) AS RECVMONEY,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('1', '6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('2', '7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('5', '8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.CHUNGGU, BI.BONGY, BI.BONNGY, BI.TAXJINRYOBI, BI.RECVTAXAMOUNT, BI.RECVAMOUNT ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT = 1 ";
                            // Per-year date bounds as in the detail "합계" case, applied
                            // unconditionally because summary mode has no month label.
                            if (aStartYear != aEndYear)
                            {
                                if (Convert.ToInt32(Index) == aStartYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                                else if (Convert.ToInt32(Index) == aEndYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                }
                                else
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                            }
                            else
                            {
                                SQLStatement += aDurationMain;
                            }
                            // The clinic and department fragments follow the date clause here;
                            // since all are AND-chained, their order does not change the rows.
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            SQLStatement += m_Filter;
                            // Non-VAT half with nonzero BONNGY. It mirrors the detail second half
                            // but has no SUM or GROUP BY, because the outer query aggregates.
                            SQLStatement += "UNION ALL ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "T.WNO AS WNO, ";
                            SQLStatement += YSRConnect.UsingPostgreSql ? "to_char(JS.JSDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), JS.JSDATE, 112), 1, 6) AS MONTH, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS SRECVMONEY, ";
                            SQLStatement += "(coalesce(T.BILL, 0)) AS SBILL, ";
                            SQLStatement += "(coalesce(T.CARD, 0)) AS SCARD, ";
                            SQLStatement += "(coalesce(T.BANK, 0)) AS SBANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS SCASH  ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += " INNER JOIN ( ";
                            SQLStatement += "             SELECT BI.WNO, 0 AS CHUNGGU, 0 AS BONGY, (CASE WHEN BI.PREPROCTAXPRI <> 0 THEN coalesce(BI.RECVTAXAMOUNT,0) ELSE coalesce(BI.TAXJINRYOBI,0) END) AS BONNGY, coalesce(BI.RECVTAXAMOUNT, 0) AS RECVMONEY,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.RECVTAXAMOUNT, BI.TAXJINRYOBI, BI.PREPROCTAXPRI ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "AND H.ISTAX = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT <> 1 ";
                            SQLStatement += "AND T.BONNGY <> 0 ";
                            if (aStartYear != aEndYear)
                            {
                                if (Convert.ToInt32(Index) == aStartYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                                else if (Convert.ToInt32(Index) == aEndYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                }
                                else
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                            }
                            else
                            {
                                SQLStatement += aDurationMain;
                            }
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            SQLStatement += m_Filter;
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }

                        // Joins the outpatient and inpatient halves inside VATTABLE.
                        SQLStatement += "UNION ALL ";

                        for (Index = aStartYear; Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            // Inpatient months are keyed by T.PAYDATE, and ADMNO feeds the
                            // distinct count under the name WNO.
                            SQLStatement += "T.ADMNO AS WNO, ";
                            SQLStatement += YSRConnect.UsingPostgreSql ? "to_char(T.PAYDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), T.PAYDATE, 112), 1, 6) AS MONTH, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS SRECVMONEY, ";
                            SQLStatement += "(coalesce(C.BILLSNP, 0)) AS SBILL, ";
                            SQLStatement += "(coalesce(C.CARDSNP, 0)) AS SCARD, ";
                            SQLStatement += " 0 AS SBANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS SCASH ";
                            SQLStatement += "FROM ";
                            SQLStatement += "ADM A ";
                            SQLStatement += "INNER JOIN TSUNABI" + Index.ToString() + " T ";
                            SQLStatement += "ON A.ADMNO = T.ADMNO ";
                            SQLStatement += "LEFT OUTER JOIN CARDSUNABI" + Index.ToString() + " C ";
                            SQLStatement += "ON T.ADMNO = C.ADMNO ";
                            SQLStatement += "AND T.PAYDATE = C.PAYDATE ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.ADMNO = H.ADMNO ";
                            SQLStatement += "AND T.PAYDATE = H.ISSUEDATE ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "A.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND A.ISVAT = 1 ";
                            if (aStartYear != aEndYear)
                            {
                                if (Convert.ToInt32(Index) == aStartYear)
                                {
                                    SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                    SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                                else if (Convert.ToInt32(Index) == aEndYear)
                                {
                                    SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                }
                                else
                                {
                                    SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                            }
                            else
                            {
                                SQLStatement += aDurationMain.Replace("JS.JSDATE", "T.PAYDATE");
                            }
                            SQLStatement += aSubCondi.Replace("JS", "A");
                            SQLStatement += aUDept.Replace("JS", "A");
                            SQLStatement += m_Filter;
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }
                        // The derived table needs an alias. MONTH is the only grouping key, so
                        // outpatient and inpatient rows of the same month merge into one row.
                        SQLStatement += ") AS VATTABLE ";
                        SQLStatement += "GROUP BY MONTH ";
                    }
                }
                else if (m_Condi.OutIn == enOutIn.In)
                {
                    // In: inpatient-only versions of the All blocks, with no outpatient SELECTs.
                    if (m_SubQuery != string.Empty)
                    {
                        for (Index = Convert.ToInt32(aSubYear); Index <= aEndYear; Index++)
                        {
                            // Same column order as the All inpatient SELECT, dated by T.PAYDATE
                            // and filtered to ISVAT = 1 admissions.
                            SQLStatement += "SELECT ";
                            SQLStatement += "A.CNO, A.ADMNO AS WNO, A.IWDATE, A.TWDATE, cast(null as date) AS JSDATE, ";
                            SQLStatement += "GetUDeptToHan(A.UDEPT) AS UDEPT, ";
                            SQLStatement += "P.PATIENT, ";
                            SQLStatement += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, " : "P.PREGI AS REGINUM, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS RECVMONEY, ";
                            SQLStatement += "(coalesce(C.BILLSNP,0)) AS BILL, ";
                            SQLStatement += "(coalesce(C.CARDSNP,0)) AS CARD, ";
                            SQLStatement += " 0 AS BANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS CASH, ";
                            SQLStatement += "'입원' as OUTIN ";
                            SQLStatement += "FROM ";
                            SQLStatement += "ADM A ";
                            SQLStatement += "INNER JOIN PATIENT P ";
                            SQLStatement += "ON A.CNO = P.CNO ";
                            SQLStatement += "INNER JOIN TSUNABI" + Index.ToString() + " T ";
                            SQLStatement += "ON A.ADMNO = T.ADMNO ";
                            SQLStatement += "LEFT OUTER JOIN CARDSUNABI" + Index.ToString() + " C ";
                            SQLStatement += "ON T.ADMNO = C.ADMNO ";
                            SQLStatement += "AND C.PAYDATE = T.PAYDATE ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.ADMNO = H.ADMNO ";
                            SQLStatement += "AND T.PAYDATE = H.ISSUEDATE ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "A.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND A.ISVAT = 1 ";
                            SQLStatement += aSubCondi.Replace("JS", "A");
                            SQLStatement += aUDept.Replace("JS", "A");
                            // "합계" splits per year on PAYDATE; a month label uses its clause
                            // renamed to T.PAYDATE.
                            if (m_SubQuery == "합계")
                            {
                                if (aStartYear != aEndYear)
                                {
                                    if (Convert.ToInt32(Index) == aStartYear)
                                    {
                                        SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                        SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                    else if (Convert.ToInt32(Index) == aEndYear)
                                    {
                                        SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                    }
                                    else
                                    {
                                        SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                }
                                else
                                {
                                    SQLStatement += aDurationMain.Replace("JS.JSDATE", "T.PAYDATE");
                                }
                            }
                            else
                            {
                                SQLStatement += m_SubQuery.Replace("JS.JSDATE", "T.PAYDATE");
                            }
                            SQLStatement += m_Filter;
                            // UNION ALL goes only between years; no trailing separator follows the
                            // last block.
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }
                    }
                    else
                    {
                        // The same monthly wrapper as in the All branch, here over inpatient rows
                        // only.
                        SQLStatement += "SELECT MONTH, COUNT(DISTINCT WNO) AS PACNT, SUM(SJINRYOBI) AS SJINRYOBI, SUM(SRECVMONEY) AS SRECVMONEY, SUM(SBILL) AS SBILL, SUM(SCARD) AS SCARD, SUM(SCASH) AS SCASH, SUM(SBANK) AS SBANK  FROM ( ";
                        for (Index = aStartYear; Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            SQLStatement += "T.ADMNO AS WNO, ";
                            SQLStatement += YSRConnect.UsingPostgreSql ? "to_char(T.PAYDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), T.PAYDATE, 112), 1, 6) AS MONTH, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS SRECVMONEY, ";
                            SQLStatement += "(coalesce(C.BILLSNP, 0)) AS SBILL, ";
                            SQLStatement += "(coalesce(C.CARDSNP, 0)) AS SCARD, ";
                            SQLStatement += " 0 AS SBANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS SCASH ";
                            SQLStatement += "FROM ";
                            SQLStatement += "ADM A ";
                            SQLStatement += "INNER JOIN TSUNABI" + Index.ToString() + " T ";
                            SQLStatement += "ON A.ADMNO = T.ADMNO ";
                            SQLStatement += "LEFT OUTER JOIN CARDSUNABI" + Index.ToString() + " C ";
                            SQLStatement += "ON T.ADMNO = C.ADMNO ";
                            SQLStatement += "AND T.PAYDATE = C.PAYDATE ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.ADMNO = H.ADMNO ";
                            SQLStatement += "AND T.PAYDATE = H.ISSUEDATE ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "A.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            // Per-year PAYDATE bounds, or aDurationMain renamed when the range
                            // lies in one year.
                            SQLStatement += "AND A.ISVAT = 1 ";
                            if (aStartYear != aEndYear)
                            {
                                if (Convert.ToInt32(Index) == aStartYear)
                                {
                                    SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                    SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                                else if (Convert.ToInt32(Index) == aEndYear)
                                {
                                    SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                }
                                else
                                {
                                    SQLStatement += "AND T.PAYDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND T.PAYDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                            }
                            else
                            {
                                SQLStatement += aDurationMain.Replace("JS.JSDATE", "T.PAYDATE");
                            }
                            SQLStatement += aSubCondi.Replace("JS", "A");
                            SQLStatement += aUDept.Replace("JS", "A");
                            SQLStatement += m_Filter;
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }
                        SQLStatement += ") AS VATTABLE ";
                        SQLStatement += "GROUP BY MONTH ";
                    }
                }
                else
                {
                    // Any other OutIn value builds outpatient-only versions of the All blocks,
                    // with no inpatient SELECTs.
                    if (m_SubQuery != string.Empty)
                    {
                        for (Index = Convert.ToInt32(aSubYear); Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            SQLStatement += "JS.CNO, JS.WNO, ";
                            // Here UDEPT comes right after WNO and before IWDATE, so these detail
                            // rows have a different column order from the All branch.
                            SQLStatement += "GetUDeptToHan(JS.UDEPT) AS UDEPT, cast(null as date) AS IWDATE, cast(null as date) AS TWDATE, JS.JSDATE, ";
                            SQLStatement += "P.PATIENT, ";
                            SQLStatement += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, " : "P.PREGI AS REGINUM, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS RECVMONEY, ";
                            SQLStatement += "(T.BILL) AS BILL, ";
                            SQLStatement += "(T.CARD) AS CARD, ";
                            SQLStatement += "(T.BANK) AS BANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT,0)) AS CASH, ";
                            SQLStatement += "'외래' as OUTIN ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += "INNER JOIN PATIENT P ";
                            SQLStatement += "ON JS.CNO = P.CNO ";
                            // Same bill subquery as the first outpatient half in All: full amounts
                            // and the paired PAYMETHOD codes.
                            SQLStatement += " INNER JOIN ( ";
                            SQLStatement += "             SELECT BI.WNO, BI.CHUNGGU AS CHUNGGU, BI.BONGY AS BONGY, (BI.BONNGY + coalesce(BI.TAXJINRYOBI,0)) AS BONNGY, (BI.RECVAMOUNT + coalesce(BI.RECVTAXAMOUNT,0)) AS RECVMONEY,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('1', '6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('2', '7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('5', '8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.CHUNGGU, BI.BONGY, BI.BONNGY, BI.TAXJINRYOBI, BI.RECVTAXAMOUNT, BI.RECVAMOUNT ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT = 1 ";
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            if (m_SubQuery == "합계")
                            {
                                if (aStartYear != aEndYear)
                                {
                                    if (Convert.ToInt32(Index) == aStartYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                    else if (Convert.ToInt32(Index) == aEndYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                    }
                                    else
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                }
                                else
                                {
                                    SQLStatement += aDurationMain;
                                }
                            }
                            else
                            {
                                SQLStatement += m_SubQuery;
                            }
                            SQLStatement += m_Filter;
                            SQLStatement += "UNION ALL ";
                            // Summed non-VAT half with the ISTAX receipt condition; it keeps the
                            // UDEPT-before-IWDATE order so the union columns line up.
                            SQLStatement += "SELECT ";
                            SQLStatement += "JS.CNO AS CNO, JS.WNO AS WNO, ";
                            SQLStatement += "GetUDeptToHan(JS.UDEPT) AS UDEPT, cast(null as date) AS IWDATE, cast(null as date) AS TWDATE, JS.JSDATE AS JSDATE, ";
                            SQLStatement += "P.PATIENT AS PATIENT, ";
                            SQLStatement += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, " : "P.PREGI AS REGINUM, ";
                            SQLStatement += "SUM(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                            SQLStatement += "SUM(T.RECVMONEY) AS RECVMONEY, ";
                            SQLStatement += "SUM(T.BILL) AS BILL, ";
                            SQLStatement += "SUM(T.CARD) AS CARD, ";
                            SQLStatement += "SUM(T.BANK) AS BANK, ";
                            SQLStatement += "SUM(coalesce(H.CASHAMT,0)) AS CASH, ";
                            SQLStatement += "'외래' as OUTIN ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += "INNER JOIN PATIENT P ";
                            SQLStatement += "ON JS.CNO = P.CNO ";
                            SQLStatement += " INNER JOIN ( ";
                            SQLStatement += "             SELECT BI.WNO, 0 AS CHUNGGU, 0 AS BONGY, (CASE WHEN BI.PREPROCTAXPRI <> 0 THEN coalesce(BI.RECVTAXAMOUNT,0) ELSE coalesce(BI.TAXJINRYOBI,0) END) AS BONNGY, coalesce(BI.RECVTAXAMOUNT, 0) AS RECVMONEY,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.RECVTAXAMOUNT, BI.TAXJINRYOBI, BI.PREPROCTAXPRI ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "AND H.ISTAX = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT <> 1 ";
                            SQLStatement += "AND T.BONNGY <> 0 ";
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            if (m_SubQuery == "합계")
                            {
                                if (aStartYear != aEndYear)
                                {
                                    if (Convert.ToInt32(Index) == aStartYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                    else if (Convert.ToInt32(Index) == aEndYear)
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                    }
                                    else
                                    {
                                        SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                        SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                    }
                                }
                                else
                                {
                                    SQLStatement += aDurationMain;
                                }
                            }
                            else
                            {
                                SQLStatement += m_SubQuery;
                            }
                            SQLStatement += m_Filter;
                            // Same database-specific grouping as the All branch.
                            if (YSRConnect.UsingPostgreSql)
                            {
                                SQLStatement += " GROUP BY JS.CNO, JS.WNO, JS.UDEPT, JS.JSDATE, P.PATIENT, P.PREGI, P.PREGI_SEARCH ";
                            }
                            else
                            {
                                SQLStatement += " GROUP BY CNO, WNO, UDEPT, JSDATE, PATIENT, REGINUM ";
                            }
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }
                    }
                    else
                    {
                        // Monthly wrapper over outpatient rows only, with the same two halves per
                        // year as in All.
                        SQLStatement += "SELECT MONTH, COUNT(DISTINCT WNO) AS PACNT, SUM(SJINRYOBI) AS SJINRYOBI, SUM(SRECVMONEY) AS SRECVMONEY, SUM(SBILL) AS SBILL, SUM(SCARD) AS SCARD, SUM(SCASH) AS SCASH, SUM(SBANK) AS SBANK FROM ( ";
                        for (Index = aStartYear; Index <= aEndYear; Index++)
                        {
                            SQLStatement += "SELECT ";
                            SQLStatement += "T.WNO AS WNO, ";
                            SQLStatement += YSRConnect.UsingPostgreSql ? "to_char(JS.JSDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), JS.JSDATE, 112), 1, 6) AS MONTH, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS SRECVMONEY, ";
                            SQLStatement += "(coalesce(T.BILL, 0)) AS SBILL, ";
                            SQLStatement += "(coalesce(T.CARD, 0)) AS SCARD, ";
                            SQLStatement += "(coalesce(T.BANK, 0)) AS SBANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS SCASH  ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += " INNER JOIN ( ";
                            SQLStatement += "             SELECT BI.WNO, BI.CHUNGGU AS CHUNGGU, BI.BONGY AS BONGY, (BI.BONNGY + coalesce(BI.TAXJINRYOBI,0)) AS BONNGY, (BI.RECVAMOUNT + coalesce(BI.RECVTAXAMOUNT,0)) AS RECVMONEY,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('1', '6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('2', '7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('5', '8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.CHUNGGU, BI.BONGY, BI.BONNGY, BI.TAXJINRYOBI, BI.RECVTAXAMOUNT, BI.RECVAMOUNT ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT = 1 ";
                            if (aStartYear != aEndYear)
                            {
                                if (Convert.ToInt32(Index) == aStartYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                                else if (Convert.ToInt32(Index) == aEndYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                }
                                else
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                            }
                            else
                            {
                                SQLStatement += aDurationMain;
                            }
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            SQLStatement += m_Filter;
                            // Second half of each year: non-VAT visits with nonzero BONNGY and the
                            // narrower PAYMETHOD codes.
                            SQLStatement += "UNION ALL ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "T.WNO AS WNO, ";
                            SQLStatement += YSRConnect.UsingPostgreSql ? "to_char(JS.JSDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), JS.JSDATE, 112), 1, 6) AS MONTH, ";
                            SQLStatement += "(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                            SQLStatement += "(T.RECVMONEY) AS SRECVMONEY, ";
                            SQLStatement += "(coalesce(T.BILL, 0)) AS SBILL, ";
                            SQLStatement += "(coalesce(T.CARD, 0)) AS SCARD, ";
                            SQLStatement += "(coalesce(T.BANK, 0)) AS SBANK, ";
                            SQLStatement += "(coalesce(H.CASHAMT, 0)) AS SCASH  ";
                            SQLStatement += "FROM ";
                            SQLStatement += "JSO" + Index.ToString() + " JS ";
                            SQLStatement += " INNER JOIN ( ";
                            SQLStatement += "             SELECT BI.WNO, 0 AS CHUNGGU, 0 AS BONGY, (CASE WHEN BI.PREPROCTAXPRI <> 0 THEN coalesce(BI.RECVTAXAMOUNT,0) ELSE coalesce(BI.TAXJINRYOBI,0) END) AS BONNGY, coalesce(BI.RECVTAXAMOUNT, 0) AS RECVMONEY,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('6') THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('7') THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            SQLStatement += "                     SUM(CASE WHEN IO.PAYMETHOD in ('8') THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            SQLStatement += "             FROM DBA.BILLO BI ";
                            SQLStatement += "                     LEFT JOIN DBA.INCOMEO IO ";
                            SQLStatement += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            SQLStatement += "             WHERE BI.ATTACHEDYEAR = " + Index.ToString();
                            SQLStatement += "                 AND IO.ACTIVE = 1 ";
                            SQLStatement += "             GROUP BY BI.WNO, BI.RECVTAXAMOUNT, BI.TAXJINRYOBI, BI.PREPROCTAXPRI ";
                            SQLStatement += "             ) T ON JS.WNO = T.WNO ";
                            SQLStatement += "LEFT OUTER JOIN CASHRECEIPT" + Index.ToString() + " H ";
                            SQLStatement += "ON T.WNO = H.WNO ";
                            SQLStatement += "AND GUBUN = 1 ";
                            SQLStatement += "AND H.ISTAX = 1 ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "JS.DOCTORUID IN ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "USERID ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "YOYANGNUM = ( ";
                            SQLStatement += "SELECT ";
                            SQLStatement += "YOYANGNUM ";
                            SQLStatement += "FROM ";
                            SQLStatement += "USERINFO ";
                            SQLStatement += "WHERE ";
                            SQLStatement += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                            SQLStatement += ") ";
                            SQLStatement += ") ";
                            SQLStatement += "AND JS.ISVAT <> 1 ";
                            SQLStatement += "AND T.BONNGY <> 0 ";
                            if (aStartYear != aEndYear)
                            {
                                if (Convert.ToInt32(Index) == aStartYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                                else if (Convert.ToInt32(Index) == aEndYear)
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                                }
                                else
                                {
                                    SQLStatement += "AND JS.JSDATE >= " + UBString.QuotedStr(Index.ToString() + "-01-01") + " ";
                                    SQLStatement += "AND JS.JSDATE <= " + UBString.QuotedStr(Index.ToString() + "-12-31") + " ";
                                }
                            }
                            else
                            {
                                SQLStatement += aDurationMain;
                            }
                            SQLStatement += aSubCondi;
                            SQLStatement += aUDept;
                            SQLStatement += m_Filter;
                            // The closing parenthesis and GROUP BY follow the last year, so no
                            // UNION ALL is added after it.
                            if (Index < aEndYear)
                            {
                                SQLStatement += "UNION ALL ";
                            }
                        }
                        SQLStatement += ") AS VATTABLE ";
                        SQLStatement += "GROUP BY MONTH ";
                    }
                }

                // Orders by the first output column. That is MONTH in summary mode, where yyyyMM
                // text sorts chronologically, and CNO in detail mode.
                SQLStatement += "ORDER BY 1 ";

                // Clears earlier rows so that repeated loads replace the results instead of
                // appending to them.
                m_DataSet.Clear();
                this.IncomeVATInfoList.DataTable.Clear();

                // Detail rows fill the list's table directly, while summary rows go through
                // CombineQuery for relabelling and the total row.
                if (m_SubQuery != string.Empty)
                {
                    YSRConnect.YSRExecuteFill(SQLStatement, this.IncomeVATInfoList.DataTable);
                }
                else
                {
                    CombineQuery(SQLStatement);
                }

                if (this.IncomeVATInfoList.Count >= 0)
                {
                    // Captions are set after each fill, before the Execute methods copy them to
                    // the grid.
                    this.IncomeVATInfoList.SetColsCaption();
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Copies the raw monthly aggregate into the list's table as text, relabelling MONTH and
        /// writing "0" for empty totals. It then adds a final row labelled "합계" with the column
        /// sums. The sums cover every row already in the table, so this relies on LoadData having
        /// cleared it first.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            int aCount = 0;
            string aCompose2 = string.Empty;
            int aSumPaCnt = 0;
            double aSumJinRyoBi = 0;
            double aSumRecvMoney = 0;
            double aSumBill = 0;
            double aSumCard = 0;
            double aSumCash = 0;
            double aSumBank = 0;

            // The raw result lands in a separate table named "PATIENT", not in the list's table.
            DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aDataRow = aDataTable.Rows[i];
                DataRow aDataRowNew = this.IncomeVATInfoList.DataTable.NewRow();

                //집계 항목

                aCompose2 = "";
                // Turns "202305" into "2023년 05" and then "2023년 05월". This is the label shape
                // that the detail constructor parses back into a date range. A MONTH shorter than
                // eight characters after the first insert makes Insert throw.
                aCompose2 = aDataRow["MONTH"].ToString().Insert(4, "년 ");
                aCompose2 = aCompose2.Insert(8, "월");

                aDataRowNew[IncomeVATInfoList.MONTH.ColumnName] = aCompose2;
                aDataRowNew[IncomeVATInfoList.PACNT.ColumnName] = aDataRow["PACNT"].ToString();

                if (aDataRow["SJINRYOBI"].ToString() == string.Empty)
                {
                    aDataRowNew[IncomeVATInfoList.SJINRYOBI.ColumnName] = "0";
                }
                else
                {
                    aDataRowNew[IncomeVATInfoList.SJINRYOBI.ColumnName] = aDataRow["SJINRYOBI"].ToString();
                }

                if (aDataRow["SRECVMONEY"].ToString() == string.Empty)
                {
                    aDataRowNew[IncomeVATInfoList.SRECVMONEY.ColumnName] = "0";
                }
                else
                {
                    aDataRowNew[IncomeVATInfoList.SRECVMONEY.ColumnName] = aDataRow["SRECVMONEY"].ToString();
                }

                if (aDataRow["SBILL"].ToString() == string.Empty)
                {
                    aDataRowNew[IncomeVATInfoList.SBILL.ColumnName] = "0";
                }
                else
                {
                    aDataRowNew[IncomeVATInfoList.SBILL.ColumnName] = aDataRow["SBILL"].ToString();
                }

                if (aDataRow["SCARD"].ToString() == string.Empty)
                {
                    aDataRowNew[IncomeVATInfoList.SCARD.ColumnName] = "0";
                }
                else
                {
                    aDataRowNew[IncomeVATInfoList.SCARD.ColumnName] = aDataRow["SCARD"].ToString();
                }

                if (aDataRow["SCASH"].ToString() == string.Empty)
                {
                    aDataRowNew[IncomeVATInfoList.SCASH.ColumnName] = "0";
                }
                else
                {
                    aDataRowNew[IncomeVATInfoList.SCASH.ColumnName] = aDataRow["SCASH"].ToString();
                }

                if (aDataRow["SBANK"].ToString() == string.Empty)
                {
                    aDataRowNew[IncomeVATInfoList.SBANK.ColumnName] = "0";
                }
                else
                {
                    aDataRowNew[IncomeVATInfoList.SBANK.ColumnName] = aDataRow["SBANK"].ToString();
                }

                this.IncomeVATInfoList.DataTable.Rows.Add(aDataRowNew);
                aCount++;
            }

            // Second pass over the filled table. It runs before the total row is added, so the
            // total never counts itself.
            for (int i = 0; i < this.IncomeVATInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aUBDataRowInfo = this.IncomeVATInfoList.GetItem(i);
                
                aSumRecvMoney += Convert.ToDouble(aUBDataRowInfo.GetValue(IncomeVATInfoList.SRECVMONEY));
                // The PACNT total adds the per-month distinct counts, so a WNO present in two
                // months is counted twice; months with 3 and 4 give 7.
                aSumPaCnt += Convert.ToInt32(aUBDataRowInfo.GetValue(IncomeVATInfoList.PACNT));
                aSumBill += Convert.ToDouble(aUBDataRowInfo.GetValue(IncomeVATInfoList.SBILL));
                aSumCard += Convert.ToDouble(aUBDataRowInfo.GetValue(IncomeVATInfoList.SCARD));
                aSumCash += Convert.ToDouble(aUBDataRowInfo.GetValue(IncomeVATInfoList.SCASH));
                aSumBank += Convert.ToDouble(aUBDataRowInfo.GetValue(IncomeVATInfoList.SBANK));
                aSumJinRyoBi += Convert.ToDouble(aUBDataRowInfo.GetValue(IncomeVATInfoList.SJINRYOBI));
                
            }

            //합계

            DataRow aDataRowNew2 = this.IncomeVATInfoList.DataTable.NewRow();

            // Written last, so after ORDER BY it follows all months. With no rows, the total row
            // still appears with every sum "0".
            aDataRowNew2[IncomeVATInfoList.MONTH.ColumnName] = "합계";
            aDataRowNew2[IncomeVATInfoList.PACNT.ColumnName] = Convert.ToString(aSumPaCnt);
            aDataRowNew2[IncomeVATInfoList.SRECVMONEY.ColumnName] = Convert.ToString(aSumRecvMoney);
            aDataRowNew2[IncomeVATInfoList.SBILL.ColumnName] = Convert.ToString(aSumBill);
            aDataRowNew2[IncomeVATInfoList.SCARD.ColumnName] = Convert.ToString(aSumCard);
            aDataRowNew2[IncomeVATInfoList.SCASH.ColumnName] = Convert.ToString(aSumCash);
            aDataRowNew2[IncomeVATInfoList.SBANK.ColumnName] = Convert.ToString(aSumBank);
            aDataRowNew2[IncomeVATInfoList.SJINRYOBI.ColumnName] = Convert.ToString(aSumJinRyoBi);
            this.IncomeVATInfoList.DataTable.Rows.Add(aDataRowNew2);
        }
    }
}
