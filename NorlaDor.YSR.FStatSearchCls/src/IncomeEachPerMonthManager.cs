/*
 * Builds a monthly income statistic from the database and shows it in a C1FlexGrid. The
 * constructor stores the search condition, grid and extra filter, then InitDataValue derives the
 * year range and reusable SQL condition fragments. ExecuteLoad calls LoadData, which assembles one
 * SQL text with a block per year joined by UNION ALL. CombineQuery runs that text and folds the
 * result rows into one row per month, plus a closing total row, in the list's DataTable.
 * ExecuteLoad then binds that DataSet to the grid, sets formats and column visibility from the
 * column-rights table, and applies saved column widths from an INI file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// One instance serves one search condition. The SQL fragments and year range are fixed in the
    /// constructor, while each ExecuteLoad call clears and refills the same DataSet and list, so
    /// repeated calls replace rows rather than append them.
    /// </summary>
    public class IncomeEachPerMonthManager
    {
        /// <summary>
        /// Wraps m_DataSet and owns the DataTable that CombineQuery fills and the grid is bound to;
        /// it is created once in InitDataValue with the same DataSet, condition and INI path.
        /// </summary>
        private IncomeEachPerMonthInfoList m_IncomeEachPerMonthInfoList;
        private DataSet m_DataSet;
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Calendar years of the condition's StartDate and EndDate. LoadData emits one query block
        /// per year from aStartYear to aEndYear inclusive, so a start year after the end year
        /// yields no year blocks.
        /// </summary>
        private int aStartYear, aEndYear;
        /// <summary>
        /// SQL fragments written against the JS alias, each either empty or starting with AND. The
        /// ADM-table parts of LoadData reuse them after swapping the alias or the date column with
        /// string Replace.
        /// </summary>
        private string aSubCondi, aDuration, aUDept;
        /// <summary>
        /// Full path of FStat_C.ini, computed in InitDataValue and used both by the info list and
        /// for reading saved grid widths.
        /// </summary>
        private string m_Iniflie = string.Empty;
        /// <summary>
        /// Name given to the DataSet; it is static, so every instance uses the same name.
        /// </summary>
        private static string m_DataSetName = "EachPerMonthInfoSet";
        /// <summary>
        /// Raw SQL text from the caller, appended unchanged after the other WHERE conditions and
        /// just before GROUP BY in every query block. It must be empty or a valid continuation of
        /// the WHERE clause.
        /// </summary>
        private string m_Filter = string.Empty;

        /// <summary>
        /// Only stores the arguments and derives state; no database access happens until
        /// ExecuteLoad. aCondi must carry StartDate and EndDate values that Convert.ToDateTime can
        /// parse, since InitDataValue converts them right away.
        /// </summary>
        public IncomeEachPerMonthManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, String aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            InitDataValue();
        }

        public IncomeEachPerMonthInfoList IncomeEachPerMonthInfoList
        {
            get { return m_IncomeEachPerMonthInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Sets up the INI path, DataSet and info list, then turns the condition into SQL fragments
        /// that LoadData concatenates. It must run before LoadData, which relies on aStartYear,
        /// aEndYear, aDuration, aUDept and aSubCondi.
        /// </summary>
        private void InitDataValue()
        {
            // Strips the last folder from the startup path. With a startup path of X:\a\bin, the
            // last backslash sits before bin and Remove keeps X:\a\; the next lines append
            // windows\FStat_C.ini, giving X:\a\windows\FStat_C.ini.
            int lastIndex = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\",
                System.Windows.Forms.Application.StartupPath.Length);

            m_Iniflie = System.Windows.Forms.Application.StartupPath.Remove(lastIndex + 1,
                System.Windows.Forms.Application.StartupPath.Length - lastIndex - 1);

            m_Iniflie += "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            m_IncomeEachPerMonthInfoList = new IncomeEachPerMonthInfoList(m_DataSet, m_Condi, m_Iniflie);

            // Only the years are kept here; the months are read again from the condition wherever
            // a month bound is built.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Within one year both month bounds apply, so start month 3 and end month 7 give MONTH
            // >= '3' AND MONTH <= '7'. Across years aDuration holds only the lower bound, and
            // LoadData adds the end-month bound separately in the end-year block.
            if (aStartYear == aEndYear)
            {
                aDuration = "AND MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
                aDuration += "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
            }
            else
            {
                aDuration = "AND MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
            }

            // For any department other than All, the integer from UBString.ConvEnumToInt minus one
            // is compared with JS.UDEPT, so an enum value converting to 2 filters on UDEPT = 1.
            // All adds no condition.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // Chooses the sub-filter from m_Condi.Cli and SubValue. 진료과별 limits JINRYOSIL to
            // PCINFO rows whose YOYANGNUM equals that of the USERINFO row for UserId with SUBJECT
            // equal to SubValue. 진료실별 matches JINRYOSIL directly, and 담당의별 matches DOCTORUID. Any
            // other value adds no condition.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
        }

        /// <summary>
        /// Runs the load, prepares the grid and returns the list's DataTable. If LoadData returns
        /// false, the result is an empty new DataTable: no columns are configured and the width
        /// loop runs zero times. The MONTH column styling at the end still runs.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDataTable = new DataTable();
            DataTable aColumnAuthInfo = new DataTable();
            string aGridWidth;
            int aWidth;
            StringBuilder aSB;

            if (LoadData() == true)
            {
                // The loop below indexes m_Grid.Cols by the table column position j, while the
                // SubCkb and MONTH settings look grid columns up by name.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_IncomeEachPerMonthInfoList.DataTable.TableName;

                aDataTable = m_IncomeEachPerMonthInfoList.DataTable;
                aColumnAuthInfo = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int j = 0; j < aDataTable.Columns.Count; j++)
                    {
                        DataColumn aDataColumn = aDataTable.Columns[j];

                        // Every column starts read-only, captioned from the DataColumn and hidden;
                        // only the rights check below or the SubCkb switch can show it again.
                        m_Grid.Cols[j].AllowEditing = false;
                        m_Grid.Cols[j].Caption = aDataColumn.Caption;
                        m_Grid.Cols[j].Visible = false;

                        // Money columns get right alignment and the #,##0 format, so 1234567 shows
                        // as 1,234,567.
                        if (aDataColumn.ColumnName == IncomeEachPerMonthInfoList.BONGY.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.BONNGY.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.RECVMONEY.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TOTJINRYOBI.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.PERJINRYOBI.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TOTPRICE.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.CHUNGGU.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TAXBILL.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TAXCARD.ColumnName)
                        {
                            m_Grid.Cols[j].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[j].Format = "#,##0";
                        }

                        // For the listed columns, visibility comes from the rights table returned
                        // by YSRQueryCom.GetColumnAuth. A column is shown once a row has AUTH "1"
                        // and COL equal to its name. Columns outside this list, or with no such
                        // row, stay hidden.
                        if (aDataColumn.ColumnName == IncomeEachPerMonthInfoList.BONGY.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.BONNGY.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.RECVMONEY.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TOTJINRYOBI.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.PERJINRYOBI.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.CHO.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.JAE.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.PACNT.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.MONTH.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TOTPRICE.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.CHUNGGU.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TAXBILL.ColumnName
                        || aDataColumn.ColumnName == IncomeEachPerMonthInfoList.TAXCARD.ColumnName)
                        {
                            for (int k = 0; k < aColumnAuthInfo.Rows.Count; k++)
                            {
                                DataRow drow = aColumnAuthInfo.Rows[k];
                                if (drow["AUTH"].ToString() == "1"
                                && drow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[j].Visible = true;
                                    break;
                                }
                            }
                        }


                        // This runs on every pass of the column loop and sets the three tax
                        // columns by name, so it overrides whatever the rights check decided for
                        // them. With SubCkb they are shown regardless of rights; without it they
                        // are hidden, and LoadData fills them with 0.
                        if (m_Condi.SubCkb)
                        {
                            m_Grid.Cols[IncomeEachPerMonthInfoList.TAXBILL.ColumnName].Visible = true;
                            m_Grid.Cols[IncomeEachPerMonthInfoList.TAXCARD.ColumnName].Visible = true;
                            m_Grid.Cols[IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName].Visible = true;
                        }
                        else
                        {
                            m_Grid.Cols[IncomeEachPerMonthInfoList.TAXBILL.ColumnName].Visible = false;
                            m_Grid.Cols[IncomeEachPerMonthInfoList.TAXCARD.ColumnName].Visible = false;
                            m_Grid.Cols[IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName].Visible = false;
                        }
                    }
                }
            }

            #region Grid Width setting
            aGridWidth = string.Empty;
            aWidth = 0;

            aSB = new StringBuilder(512);

            // Reads section OneGrid, key StatId followed by _WIDTH, from the INI file into a
            // 512-character buffer. NoData is the default returned when the key is absent.
            CiniMgr.GetPrivateProfileString("OneGrid",
                    m_Condi.StatId.ToString() + "_WIDTH", "NoData", aSB, 512,
                    m_Iniflie);

            aGridWidth = aSB.ToString();

            // The value is a list of widths separated by spaces, consumed left to right, one per
            // table column. With "80 120" and four columns, column 0 gets 80 and the rest of the
            // string becomes "120" with no space left. Columns 1 to 3 then all get 120, because
            // that remainder is reparsed on each pass.
            if (aGridWidth != "NoData")
            {
                if (aGridWidth.Trim() != "")
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        // Any failure in this block is swallowed and that column keeps its width.
                        // A token Convert.ToInt32 rejects raises before Remove runs, so the same
                        // token stays at the front and every later column also keeps its current
                        // width.
                        try
                        {
                            int aindex = aGridWidth.IndexOf(" ", 0, aGridWidth.Length);

                            if (aindex != -1)
                            {
                                aWidth = Convert.ToInt32(aGridWidth.Substring(0, aindex));

                                // Removing up to the space and trimming leaves the next token at
                                // the front, so repeated spaces between widths are tolerated.
                                aGridWidth = aGridWidth.Remove(0, aindex).Trim();
                            }
                            else
                            {
                                aWidth = Convert.ToInt32(aGridWidth);
                            }

                            m_Grid.Cols[i].Width = aWidth;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            #endregion

            // 배경색설정
            m_Grid.Cols[IncomeEachPerMonthInfoList.MONTH.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            // The MONTH column is looked up by name and gets a LemonChiffon background and
            // centered text. Like the width step, this runs even when LoadData returned false.
            m_Grid.Cols[IncomeEachPerMonthInfoList.MONTH.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aDataTable;
        }

        /// <summary>
        /// Builds the whole SQL text for all years of the range, clears the previous result and
        /// hands the text to CombineQuery. It returns false when m_DataSet is null, in which case
        /// nothing is queried.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null; C# string concatenation treats null as empty, so the first += yields
            // just the appended text.
            string aQuery = null;

            if (m_DataSet != null)
            {
                // Each year queries its own year-suffixed tables, such as JSO, TSUNABO,
                // CARDSUNABO, TSUNABI, CARDSUNABI and CASHRECEIPT followed by the year number.
                // Every SELECT lists the same fifteen columns in the same order, which the UNION
                // ALL joins need.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // With OutIn All, each year contributes two SELECTs joined by UNION ALL. One
                    // reads the JSO and TSUNABO tables dated by JS.JSDATE; the other reads ADM and
                    // TSUNABI dated by T.PAYDATE. The In branch below uses only the second form,
                    // and the final else only the first.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        aQuery += "SELECT ";
                        aQuery += "YEAR(JS.JSDATE) AS YEAR, ";
                        aQuery += "MONTH(JS.JSDATE) AS MONTH, ";
                        aQuery += "JS.CHOJAE, ";
                        aQuery += "COUNT(JS.CHOJAE) AS CNTCHOJAE, ";
                        aQuery += "SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
                        aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                        aQuery += "SUM(T.BONGY) AS BONGY, ";
                        aQuery += "SUM(T.BONNGY) AS BONNGY, ";
                        aQuery += "S.BILL, ";
                        aQuery += "S.CARD, ";
                        aQuery += "JS.WNO AS WNO, ";
                        // With SubCkb, RECVMONEY also adds the TAX amounts, and the three tax
                        // columns come from the TAX subquery. COALESCE turns a missing TAX row
                        // into 0.
                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += "SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ";
                            aQuery += "SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,";
                            aQuery += "SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,";
                            aQuery += "SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ";
                        }
                        else
                        {
                            aQuery += "SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
                            // Literal zeros keep the column list the same as with SubCkb, so
                            // CombineQuery can read TOTTAXJINRYOBI, TAXBILL and TAXCARD in either
                            // mode.
                            aQuery += "0 AS TOTTAXJINRYOBI,";
                            aQuery += "0 AS TAXBILL,";
                            aQuery += "0 AS TAXCARD ";
                        }
                        aQuery += "FROM ";
                        aQuery += "JSO" + i.ToString() + " JS ";
                        aQuery += "INNER JOIN TSUNABO" + i.ToString() + " T ";
                        aQuery += "ON JS.WNO = T.WNO ";
                        // Subquery S totals BILLSNP and CARDSNP from CARDSUNABO grouped by WNO,
                        // yielding one row per WNO. It is left-joined inside, so a WNO without
                        // card rows still appears, with null sums.
                        aQuery += "INNER JOIN ( ";
                        aQuery += "SELECT ";
                        aQuery += "T.WNO, ";
                        aQuery += "SUM(C.BILLSNP) AS BILL, ";
                        aQuery += "SUM(C.CARDSNP) AS CARD ";
                        aQuery += "FROM ";
                        aQuery += "TSUNABO" + i.ToString() + " T ";
                        aQuery += "LEFT OUTER JOIN CARDSUNABO" + i.ToString() + " C ";
                        aQuery += "ON T.WNO = C.WNO ";
                        aQuery += "GROUP BY T.WNO ";
                        aQuery += ") S ";
                        aQuery += "ON T.WNO = S.WNO ";

                        // TAX sums active INCOMEO amounts of BILLO bills attached to this year,
                        // per WNO. Payment codes 6, 7, 8 and 11 add to RECVMONEY, 6 to BILL, 7 and
                        // 11 to CARD, and 8 to BANK; TAXBILL later adds BILL and BANK. TAX is
                        // left-joined, so rows without such bills are kept.
                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += " LEFT OUTER JOIN ( ";
                            aQuery += "             SELECT BI.WNO, SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            aQuery += "             FROM DBA.BILLO BI ";
                            aQuery += "                     LEFT JOIN DBA.INCOMEO IO ";
                            aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            aQuery += "             WHERE BI.ATTACHEDYEAR = " + i.ToString();
                            aQuery += "                 AND IO.ACTIVE = 1 ";
                            aQuery += "             GROUP BY BI.WNO, BI.RECVTAXAMOUNT ";
                            aQuery += "             ) TAX ON JS.WNO = TAX.WNO ";

                            aQuery += "LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ";
                            aQuery += "ON TAX.WNO = H.WNO ";
                            aQuery += "AND GUBUN = 1 ";
                            aQuery += "AND H.ISTAX = 1 ";
                        }

                        // Limits rows to doctors whose USERINFO YOYANGNUM equals that of
                        // m_Condi.UserId.
                        aQuery += "WHERE ";
                        aQuery += "JS.DOCTORUID IN ( ";
                        aQuery += "SELECT ";
                        aQuery += "USERID ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "YOYANGNUM = ( ";
                        aQuery += "SELECT ";
                        aQuery += "YOYANGNUM ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aQuery += ") ";
                        aQuery += ") ";
                        // Month bounds per year block. In a one-year range, aDuration carries both
                        // bounds. In a multi-year range, say start month 3 of year Y and end month
                        // 5 of year Y+2: year Y gets MONTH >= '3' and year Y+2 gets MONTH <= '5'.
                        // Year Y+1 matches neither test, so it gets no month condition and all its
                        // months count.
                        if (aStartYear != aEndYear)
                        {
                            if (i == aEndYear)
                            {
                                aQuery += "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
                            }
                            else if (i <= aStartYear || i >= aEndYear)
                            {
                                aQuery += aDuration;
                            }
                        }
                        else
                        {
                            aQuery += aDuration;
                        }
                        // Remaining filters go in a fixed order: the Cli sub-filter, the
                        // department, then the caller's m_Filter right before GROUP BY.
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_Filter;
                        // Grouping by WNO keeps one result row per WNO and CHOJAE value within a
                        // month; CombineQuery then merges these rows into one row per month.
                        aQuery += "GROUP BY YEAR, MONTH, JS.CHOJAE, S.BILL, S.CARD, JS.WNO ";

                        aQuery += "UNION ALL ";

                        // The second SELECT of the All branch takes its month from T.PAYDATE of
                        // TSUNABI. It computes TOTJINRYOBI as CHUNGGU plus BONGY rather than
                        // reading a TOTJINRYOBI column.
                        aQuery += "SELECT ";
                        aQuery += "YEAR(T.PAYDATE) AS YEAR, ";
                        aQuery += "MONTH(T.PAYDATE) AS MONTH, ";
                        aQuery += "A.CHOJAE, ";
                        aQuery += "COUNT(A.CHOJAE) AS CNTCHOJAE, ";
                        aQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
                        aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                        aQuery += "SUM(T.BONGY) AS BONGY, ";
                        aQuery += "SUM(T.BONNGY) AS BONNGY, ";
                        aQuery += "SUM(C.BILLSNP) AS BILL, ";
                        aQuery += "SUM(C.CARDSNP) AS CARD, ";
                        // ADMNO is exposed under the alias WNO so both halves of the UNION ALL
                        // share column names and order.
                        aQuery += "A.ADMNO AS WNO, ";
                        if (m_Condi.SubCkb == true)
                        {
                            // Both addends are cast to BIGINT before summing. This half does not
                            // add ALRDRCPT, unlike the JSO half.
                            aQuery += "SUM(Cast(T.recvmoney AS BIGINT) + CAST(COALESCE(TAX.recvmoney, 0) AS BIGINT)) AS RECVMONEY, ";
                            aQuery += "SUM(COALESCE(TAX.recvmoney, 0)) AS TOTTAXJINRYOBI, ";
                            aQuery += "SUM(COALESCE(TAX.bill + TAX.bank, 0)) AS TAXBILL, ";
                            aQuery += "SUM(COALESCE(TAX.card, 0)) AS TAXCARD ";
                        }
                        else
                        {
                            aQuery += "SUM(T.RECVMONEY) AS RECVMONEY, ";
                            aQuery += "0 AS TOTTAXJINRYOBI,";
                            aQuery += "0 AS TAXBILL,";
                            aQuery += "0 AS TAXCARD ";
                        }
                        aQuery += "FROM ";
                        aQuery += "ADM A ";
                        aQuery += "INNER JOIN TSUNABI" + i.ToString() + " T ";
                        aQuery += "ON A.ADMNO = T.ADMNO ";
                        // Card and bill sums are grouped by ADMNO and PAYDATE first, then matched
                        // on both, so each TSUNABI payment date meets at most one card row.
                        aQuery += "LEFT OUTER JOIN ( SELECT ADMNO, SUM(CARDSNP) AS CARDSNP, SUM(BILLSNP) AS BILLSNP, PAYDATE ";
                        aQuery += "FROM CARDSUNABI" + i.ToString() + " GROUP BY ADMNO, PAYDATE) C ";
                        aQuery += "ON T.ADMNO = C.ADMNO ";
                        aQuery += "AND C.PAYDATE = T.PAYDATE ";

                        // Same TAX breakdown by payment code as the JSO half, but from BILLI and
                        // INCOMEI, and matched on ADMNO and PAYDATE.
                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += " LEFT OUTER JOIN ( ";
                            aQuery += "             SELECT BI.ADMNO, BI.PAYDATE, SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6'))  THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11'))  THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            aQuery += "             FROM DBA.BILLI BI ";
                            aQuery += "                     LEFT JOIN DBA.INCOMEI IO ";
                            aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            aQuery += "             WHERE BI.ATTACHEDYEAR = " + i.ToString();
                            aQuery += "                 AND IO.ACTIVE = 1 ";
                            aQuery += "             GROUP BY BI.ADMNO, BI.PAYDATE, BI.RECVTAXAMOUNT ";
                            aQuery += "             ) TAX ON T.ADMNO = TAX.ADMNO AND T.PAYDATE = TAX.PAYDATE ";

                            aQuery += "LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ";
                            aQuery += "ON T.ADMNO = H.ADMNO ";
                            aQuery += "AND T.PAYDATE = H.ISSUEDATE ";
                            aQuery += "AND GUBUN = 1 ";
                            aQuery += "AND H.ISTAX = 1 ";
                        }

                        aQuery += "WHERE ";
                        aQuery += "A.DOCTORUID IN ( ";
                        aQuery += "SELECT ";
                        aQuery += "USERID ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "YOYANGNUM = ( ";
                        aQuery += "SELECT ";
                        aQuery += "YOYANGNUM ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aQuery += ") ";
                        aQuery += ") ";
                        // Same month-bound rules as the first half, applied to T.PAYDATE.
                        if (aStartYear != aEndYear)
                        {
                            if (i == aEndYear)
                            {
                                aQuery += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
                            }
                            else if (i <= aStartYear || i >= aEndYear)
                            {
                                // aDuration was written for JS.JSDATE, so the date column is
                                // swapped to T.PAYDATE for this half.
                                aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                            }
                        }
                        else
                        {
                            aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                        }
                        // Replace turns every JS in the fragment into A, so JS.JINRYOSIL becomes
                        // A.JINRYOSIL and JS.UDEPT becomes A.UDEPT, pointing the filters at the
                        // ADM alias.
                        aQuery += aSubCondi.Replace("JS", "A");
                        aQuery += aUDept.Replace("JS", "A");
                        aQuery += m_Filter;
                        aQuery += "GROUP BY YEAR, MONTH, A.CHOJAE, A.ADMNO ";
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        aQuery += "SELECT ";
                        aQuery += "YEAR(T.PAYDATE) AS YEAR, ";
                        aQuery += "MONTH(T.PAYDATE) AS MONTH, ";
                        aQuery += "A.CHOJAE, ";
                        aQuery += "COUNT(A.CHOJAE) AS CNTCHOJAE, ";
                        aQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
                        aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                        aQuery += "SUM(T.BONGY) AS BONGY, ";
                        aQuery += "SUM(T.BONNGY) AS BONNGY, ";
                        aQuery += "SUM(C.BILLSNP) AS BILL, ";
                        aQuery += "SUM(C.CARDSNP) AS CARD, ";
                        aQuery += "A.ADMNO AS WNO, ";
                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += "SUM(Cast(T.recvmoney AS BIGINT) + CAST(COALESCE(TAX.recvmoney, 0) AS BIGINT)) AS RECVMONEY, ";
                            aQuery += "SUM(COALESCE(TAX.recvmoney, 0)) AS TOTTAXJINRYOBI, ";
                            aQuery += "SUM(COALESCE(TAX.bill + TAX.bank, 0)) AS TAXBILL, ";
                            aQuery += "SUM(COALESCE(TAX.card, 0)) AS TAXCARD ";
                        }
                        else
                        {
                            aQuery += "SUM(T.RECVMONEY) AS RECVMONEY, ";
                            aQuery += "0 AS TOTTAXJINRYOBI,";
                            aQuery += "0 AS TAXBILL,";
                            aQuery += "0 AS TAXCARD ";
                        }
                        aQuery += "FROM ";
                        aQuery += "ADM A ";
                        aQuery += "INNER JOIN TSUNABI" + i.ToString() + " T ";
                        aQuery += "ON A.ADMNO = T.ADMNO ";
                        aQuery += "LEFT OUTER JOIN ( SELECT ADMNO, SUM(CARDSNP) AS CARDSNP, SUM(BILLSNP) AS BILLSNP, PAYDATE ";
                        aQuery += "FROM CARDSUNABI" + i.ToString() + " GROUP BY ADMNO, PAYDATE) C ";
                        aQuery += "ON T.ADMNO = C.ADMNO ";
                        aQuery += "AND C.PAYDATE = T.PAYDATE ";

                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += " LEFT OUTER JOIN ( ";
                            aQuery += "             SELECT BI.ADMNO, BI.PAYDATE, SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6'))  THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            aQuery += "             FROM DBA.BILLI BI ";
                            aQuery += "                     LEFT JOIN DBA.INCOMEI IO ";
                            aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            aQuery += "             WHERE BI.ATTACHEDYEAR = " + i.ToString();
                            aQuery += "                 AND IO.ACTIVE = 1 ";
                            aQuery += "             GROUP BY BI.ADMNO, BI.PAYDATE, BI.RECVTAXAMOUNT ";
                            aQuery += "             ) TAX ON T.ADMNO = TAX.ADMNO AND T.PAYDATE = TAX.PAYDATE ";

                            aQuery += "LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ";
                            aQuery += "ON T.ADMNO = H.ADMNO ";
                            aQuery += "AND T.PAYDATE = H.ISSUEDATE ";
                            aQuery += "AND GUBUN = 1 ";
                            aQuery += "AND H.ISTAX = 1 ";
                        }

                        aQuery += "WHERE ";
                        aQuery += "A.DOCTORUID IN ( ";
                        aQuery += "SELECT ";
                        aQuery += "USERID ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "YOYANGNUM = ( ";
                        aQuery += "SELECT ";
                        aQuery += "YOYANGNUM ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aQuery += ") ";
                        aQuery += ") ";
                        if (aStartYear != aEndYear)
                        {
                            if (i == aEndYear)
                            {
                                aQuery += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
                            }
                            else if (i <= aStartYear || i >= aEndYear)
                            {
                                aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                            }
                        }
                        else
                        {
                            aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                        }
                        aQuery += aSubCondi.Replace("JS", "A");
                        aQuery += aUDept.Replace("JS", "A");
                        aQuery += m_Filter;
                        aQuery += "GROUP BY YEAR, MONTH, A.CHOJAE, A.ADMNO ";
                    }
                    else
                    {
                        aQuery += "SELECT ";
                        aQuery += "YEAR(JS.JSDATE) AS YEAR, ";
                        aQuery += "MONTH(JS.JSDATE) AS MONTH, ";
                        aQuery += "JS.CHOJAE, ";
                        aQuery += "COUNT(JS.CHOJAE) AS CNTCHOJAE, ";
                        aQuery += "SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
                        aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                        aQuery += "SUM(T.BONGY) AS BONGY, ";
                        aQuery += "SUM(T.BONNGY) AS BONNGY, ";
                        aQuery += "S.BILL, ";
                        aQuery += "S.CARD, ";
                        aQuery += "JS.WNO AS WNO, ";
                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += "SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ";
                            aQuery += "SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,";
                            aQuery += "SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,";
                            aQuery += "SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ";
                        }
                        else
                        {
                            aQuery += "SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
                            aQuery += "0 AS TOTTAXJINRYOBI,";
                            aQuery += "0 AS TAXBILL,";
                            aQuery += "0 AS TAXCARD ";
                        }
                        aQuery += "FROM ";
                        aQuery += "JSO" + i.ToString() + " JS ";
                        aQuery += "INNER JOIN TSUNABO" + i.ToString() + " T ON T.wno = JS.wno ";
                        aQuery += "INNER JOIN ";
                        aQuery += "( ";
                        aQuery += "SELECT ";
                        aQuery += "T.WNO, ";
                        aQuery += "SUM(C.BILLSNP) AS BILL, ";
                        aQuery += "SUM(C.CARDSNP) AS CARD ";
                        aQuery += "FROM ";
                        aQuery += "TSUNABO" + i.ToString() + " T ";
                        aQuery += "LEFT OUTER JOIN CARDSUNABO" + i.ToString() + " C ";
                        aQuery += "ON T.WNO = C.WNO ";
                        aQuery += "GROUP BY T.WNO ";
                        aQuery += ") S ON S.WNO = T.WNO ";

                        if (m_Condi.SubCkb == true)
                        {
                            aQuery += " LEFT OUTER JOIN ( ";
                            aQuery += "             SELECT BI.WNO, SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                            aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                            aQuery += "             FROM DBA.BILLO BI ";
                            aQuery += "                     LEFT JOIN DBA.INCOMEO IO ";
                            aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                            aQuery += "             WHERE BI.ATTACHEDYEAR = " + i.ToString();
                            aQuery += "                 AND IO.ACTIVE = 1 ";
                            aQuery += "             GROUP BY BI.WNO, BI.RECVTAXAMOUNT ";
                            aQuery += "             ) TAX ON JS.WNO = TAX.WNO ";

                            aQuery += "LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ";
                            aQuery += "ON TAX.WNO = H.WNO ";
                            aQuery += "AND GUBUN = 1 ";
                            aQuery += "AND H.ISTAX = 1 ";
                        }

                        aQuery += "WHERE ";
                        aQuery += " JS.DOCTORUID IN ( ";
                        aQuery += "SELECT ";
                        aQuery += "USERID ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "YOYANGNUM = ( ";
                        aQuery += "SELECT ";
                        aQuery += "YOYANGNUM ";
                        aQuery += "FROM ";
                        aQuery += "USERINFO ";
                        aQuery += "WHERE ";
                        aQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aQuery += ") ";
                        aQuery += ") ";
                        if (aStartYear != aEndYear)
                        {
                            if (i == aEndYear)
                            {
                                aQuery += "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
                            }
                            else if (i <= aStartYear || i >= aEndYear)
                            {
                                aQuery += aDuration;
                            }
                        }
                        else
                        {
                            aQuery += aDuration;
                        }
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_Filter;
                        aQuery += "GROUP BY YEAR, MONTH, JS.CHOJAE, S.BILL, S.CARD, JS.WNO ";
                    }

                    // UNION ALL joins year blocks only before a following year, so the text never
                    // ends with a dangling UNION ALL before ORDER BY.
                    if (i < aEndYear)
                    {
                        aQuery += "UNION ALL ";
                    }
                }

                // Sorts the combined rows by the first two select columns, year then month.
                // CombineQuery depends on rows of the same month being adjacent.
                aQuery += "ORDER BY 1, 2 ";

                // Clearing both the DataSet and the list's table before filling keeps a repeated
                // ExecuteLoad from stacking old rows under new ones.
                m_DataSet.Clear();
                m_IncomeEachPerMonthInfoList.DataTable.Clear();
                CombineQuery(aQuery);

                if (m_IncomeEachPerMonthInfoList.Count >= 0)
                {
                    // Captions are set after the fill; ExecuteLoad copies them into the grid
                    // column captions.
                    m_IncomeEachPerMonthInfoList.SetColsCaption();
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs the query and folds its rows into the list's DataTable, producing one row per run
        /// of consecutive result rows with the same MONTH value, then appends a total row. Merged
        /// amounts are converted to double, added, and written back as strings.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string aMonth = string.Empty, aStatus = string.Empty;
            int aRow = 0;
            double aPerJinryobi = 0;

            // Executes the SQL through YSRConnect.YSRExecuteFill with PATIENT as the second
            // argument and walks the returned table row by row.
            DataTable aResultTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aResultTable.Rows.Count; i++)
            {
                DataRow aItem = aResultTable.Rows[i];

                // Only the month number is compared, not the year. With ORDER BY year, month, rows
                // of one year and month arrive together. A row whose MONTH equals the previous
                // row's is added into the last month row instead of starting a new one.
                if (aMonth == aItem["MONTH"].ToString())
                {
                    // aRow counts the month rows added so far, so aRow - 1 fetches the latest one
                    // through GetItem.
                    UBDataRowInfo aTsunabo = m_IncomeEachPerMonthInfoList.GetItem(aRow - 1);

                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.TOTJINRYOBI,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.TOTJINRYOBI)) +
                        Convert.ToDouble(aItem["TOTJINRYOBI"])));

                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.RECVMONEY,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.RECVMONEY)) +
                        Convert.ToDouble(aItem["RECVMONEY"])));

                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.BONGY,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.BONGY)) +
                        Convert.ToDouble(aItem["BONGY"])));

                    // TOTPRICE, set just below, is TOTJINRYOBI + BONNGY + tax total. It reads
                    // TOTJINRYOBI and BONNGY after their updates, but the stored tax total before
                    // its update further down, so it adds the incoming TOTTAXJINRYOBI explicitly.
                    // Example: stored 1000 and 200 plus incoming 300 and 40, and tax stored 50
                    // plus incoming 30, give 1300 + 240 + 80 = 1620.
                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.BONNGY,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.BONNGY)) +
                        Convert.ToDouble(aItem["BONNGY"])));

                    // 총금액
                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.TOTPRICE,
                        (Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.TOTJINRYOBI)) +
                        Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.BONNGY)) +
                        Convert.ToDouble(aTsunabo.GetValue(IncomePerMonthInfoList.TOTTAXJINRYOBI)) +
                        Convert.ToDouble(aItem["TOTTAXJINRYOBI"])).ToString());

                    try
                    {
                        aTsunabo.SetValue(IncomeEachPerMonthInfoList.CHUNGGU,
                           Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.CHUNGGU)) +
                           Convert.ToDouble(aItem["CHUNGGU"])));
                    }
                    catch (Exception)
                    {
                    }

                    // Counts for CHOJAE 1 go to CHO and any other value to JAE; PACNT gets the
                    // count either way, so a month row's PACNT stays equal to CHO plus JAE.
                    if (aItem["CHOJAE"].ToString() == "1")
                    {
                        aTsunabo.SetValue(IncomeEachPerMonthInfoList.CHO,
                            Convert.ToString(Convert.ToInt32(aTsunabo.GetValue(IncomeEachPerMonthInfoList.CHO)) +
                            Convert.ToInt32(aItem["CNTCHOJAE"])));

                        aTsunabo.SetValue(IncomeEachPerMonthInfoList.PACNT,
                            Convert.ToString(Convert.ToInt32(aTsunabo.GetValue(IncomeEachPerMonthInfoList.PACNT)) +
                            Convert.ToInt32(aItem["CNTCHOJAE"])));
                    }
                    else
                    {
                        aTsunabo.SetValue(IncomeEachPerMonthInfoList.JAE,
                            Convert.ToString(Convert.ToInt32(aTsunabo.GetValue(IncomeEachPerMonthInfoList.JAE)) +
                            Convert.ToInt32(aItem["CNTCHOJAE"])));

                        aTsunabo.SetValue(IncomeEachPerMonthInfoList.PACNT,
                            Convert.ToString(Convert.ToInt32(aTsunabo.GetValue(IncomeEachPerMonthInfoList.PACNT)) +
                            Convert.ToInt32(aItem["CNTCHOJAE"])));
                    }

                    // The per-patient amount is recomputed from the updated totals after each
                    // merge: TOTJINRYOBI 300000 over PACNT 12 gives 25000 before UBMath.MRound.
                    // The division is on doubles, so a zero PACNT gives Infinity or NaN instead of
                    // an exception.
                    aPerJinryobi = Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.TOTJINRYOBI)) /
                        Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.PACNT));

                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.PERJINRYOBI,
                        Convert.ToString(UBMath.MRound(aPerJinryobi, 1, 0)));

                    // Tax totals are accumulated only after TOTPRICE has read their previous
                    // stored value.
                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.TOTTAXJINRYOBI,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.TOTTAXJINRYOBI)) +
                        Convert.ToDouble(aItem["TOTTAXJINRYOBI"])));

                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.TAXBILL,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.TAXBILL)) +
                        Convert.ToDouble(aItem["TAXBILL"])));

                    aTsunabo.SetValue(IncomeEachPerMonthInfoList.TAXCARD,
                        Convert.ToString(Convert.ToDouble(aTsunabo.GetValue(IncomeEachPerMonthInfoList.TAXCARD)) +
                        Convert.ToDouble(aItem["TAXCARD"])));
                }
                else
                {
                    // First result row of a new month: values are copied from the result row, and
                    // the month label is built from YEAR and MONTH.
                    DataRow dRow = m_IncomeEachPerMonthInfoList.DataTable.NewRow();

                    // The label joins YEAR, 년, MONTH passed through UBString.StrFillBlank with
                    // width 2, and 월.
                    dRow[IncomeEachPerMonthInfoList.MONTH.ColumnName] =
                        aItem["YEAR"].ToString() + "년" + UBString.StrFillBlank(aItem["MONTH"].ToString(), 2) + "월";
                    dRow[IncomeEachPerMonthInfoList.TOTJINRYOBI.ColumnName] = aItem["TOTJINRYOBI"].ToString();
                    dRow[IncomeEachPerMonthInfoList.RECVMONEY.ColumnName] = aItem["RECVMONEY"].ToString();
                    dRow[IncomeEachPerMonthInfoList.BONGY.ColumnName] = aItem["BONGY"].ToString();
                    dRow[IncomeEachPerMonthInfoList.BONNGY.ColumnName] = aItem["BONNGY"].ToString();
                    // 총진료비
                    dRow[IncomeEachPerMonthInfoList.TOTPRICE.ColumnName] =
                        (Convert.ToDouble(aItem["TOTJINRYOBI"]) +
                        Convert.ToDouble(aItem["BONNGY"]) +
                        Convert.ToDouble(aItem["TOTTAXJINRYOBI"]));
                    // As in the merge branch, a CHUNGGU value that cannot be stored is skipped,
                    // and the column keeps its default.
                    try
                    {
                        dRow[IncomeEachPerMonthInfoList.CHUNGGU.ColumnName] = aItem["CHUNGGU"].ToString();
                    }
                    catch (Exception)
                    {
                    }

                    // The first row of a month sets one of CHO or JAE to its count and the other
                    // to "0", so later merges can convert both with Convert.ToInt32.
                    if (aItem["CHOJAE"].ToString() == "1")
                    {
                        dRow[IncomeEachPerMonthInfoList.CHO.ColumnName] = aItem["CNTCHOJAE"].ToString();
                        dRow[IncomeEachPerMonthInfoList.JAE.ColumnName] = "0";
                        dRow[IncomeEachPerMonthInfoList.PACNT.ColumnName] = aItem["CNTCHOJAE"].ToString();
                    }
                    else
                    {
                        dRow[IncomeEachPerMonthInfoList.CHO.ColumnName] = "0";
                        dRow[IncomeEachPerMonthInfoList.JAE.ColumnName] = aItem["CNTCHOJAE"].ToString();
                        dRow[IncomeEachPerMonthInfoList.PACNT.ColumnName] = aItem["CNTCHOJAE"].ToString();
                    }

                    // Same per-patient figure as in the merge branch, taken directly from this
                    // result row's TOTJINRYOBI and CNTCHOJAE.
                    aPerJinryobi = Convert.ToDouble(aItem["TOTJINRYOBI"]) / Convert.ToDouble(aItem["CNTCHOJAE"]);
                    dRow[IncomeEachPerMonthInfoList.PERJINRYOBI.ColumnName] = Convert.ToString(UBMath.MRound(aPerJinryobi, 1, 0));

                    // The conditional stores "0" when the field's text is empty, which is what
                    // DBNull.ToString returns for a null SQL value. Otherwise the inner assignment
                    // stores the text, and its value is assigned again. TAXBILL and TAXCARD below
                    // follow the same pattern.
                    dRow[IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName] = aItem["TOTTAXJINRYOBI"].ToString() == string.Empty ? "0" : dRow[IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName] = aItem["TOTTAXJINRYOBI"].ToString();
                    dRow[IncomeEachPerMonthInfoList.TAXBILL.ColumnName] = aItem["TAXBILL"].ToString() == string.Empty ? "0" : dRow[IncomeEachPerMonthInfoList.TAXBILL.ColumnName] = aItem["TAXBILL"].ToString();
                    dRow[IncomeEachPerMonthInfoList.TAXCARD.ColumnName] = aItem["TAXCARD"].ToString() == string.Empty ? "0" : dRow[IncomeEachPerMonthInfoList.TAXCARD.ColumnName] = aItem["TAXCARD"].ToString();

                    m_IncomeEachPerMonthInfoList.DataTable.Rows.Add(dRow);
                    // aRow is incremented only here, keeping it equal to the number of month rows
                    // added so far.
                    aRow++;
                }
                // Remembers this row's month for the comparison on the next result row.
                aMonth = aItem["MONTH"].ToString();
            }

            #region 합계

            // Totals are summed from the finished month rows rather than from the raw result, so
            // each total matches the sum of the month rows shown above it.
            double aSumTotPrice = 0, aSumTotJinryobi = 0, aSumRecvmoney = 0, aSumBongy = 0, aSumBonngy = 0,
                aSumChungku = 0;
            int aSumCho = 0, aSumJae = 0, aSumPaCnt = 0;

            double aSumTotTaxJinryobi = 0, aSumTaxBill = 0, aSumTaxCard = 0;

            for (int i = 0; i < m_IncomeEachPerMonthInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aItem = m_IncomeEachPerMonthInfoList.GetItem(i);

                aSumTotPrice += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.TOTPRICE));
                aSumTotJinryobi += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.TOTJINRYOBI));
                aSumRecvmoney += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.RECVMONEY));
                aSumBongy += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.BONGY));
                aSumBonngy += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.BONNGY));

                aSumCho += Convert.ToInt32(aItem.GetValue(IncomeEachPerMonthInfoList.CHO));
                aSumJae += Convert.ToInt32(aItem.GetValue(IncomeEachPerMonthInfoList.JAE));
                aSumPaCnt += Convert.ToInt32(aItem.GetValue(IncomeEachPerMonthInfoList.PACNT));
                aSumTotTaxJinryobi += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.TOTTAXJINRYOBI));
                aSumTaxBill += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.TAXBILL));
                aSumTaxCard += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.TAXCARD));

                // CHUNGGU is the only guarded sum, mirroring the guarded writes above; a month row
                // whose CHUNGGU cannot be converted is left out of the total.
                try
                {
                    aSumChungku += Convert.ToDouble(aItem.GetValue(IncomeEachPerMonthInfoList.CHUNGGU));
                }
                catch (Exception)
                {
                }
            }

            // The total row is labeled 합계 in MONTH and added after all month rows, so it ends the
            // table.
            DataRow ItemRow = m_IncomeEachPerMonthInfoList.DataTable.NewRow();

            ItemRow[IncomeEachPerMonthInfoList.MONTH.ColumnName] = "합계";
            ItemRow[IncomeEachPerMonthInfoList.TOTPRICE.ColumnName] = Convert.ToString(aSumTotPrice);
            ItemRow[IncomeEachPerMonthInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(aSumTotJinryobi);
            ItemRow[IncomeEachPerMonthInfoList.RECVMONEY.ColumnName] = Convert.ToString(aSumRecvmoney);
            ItemRow[IncomeEachPerMonthInfoList.BONGY.ColumnName] = Convert.ToString(aSumBongy);
            ItemRow[IncomeEachPerMonthInfoList.BONNGY.ColumnName] = Convert.ToString(aSumBonngy);
            ItemRow[IncomeEachPerMonthInfoList.CHO.ColumnName] = Convert.ToString(aSumCho);
            ItemRow[IncomeEachPerMonthInfoList.JAE.ColumnName] = Convert.ToString(aSumJae);
            ItemRow[IncomeEachPerMonthInfoList.PACNT.ColumnName] = Convert.ToString(aSumPaCnt);
            ItemRow[IncomeEachPerMonthInfoList.TOTTAXJINRYOBI.ColumnName] = Convert.ToString(aSumTotTaxJinryobi);
            ItemRow[IncomeEachPerMonthInfoList.TAXBILL.ColumnName] = Convert.ToString(aSumTaxBill);
            ItemRow[IncomeEachPerMonthInfoList.TAXCARD.ColumnName] = Convert.ToString(aSumTaxCard);
            try
            {
                ItemRow[IncomeEachPerMonthInfoList.CHUNGGU.ColumnName] = Convert.ToString(aSumChungku);
            }
            catch (Exception)
            {
            }
            // The total per-patient amount is total TOTJINRYOBI over total PACNT, so 600000 over
            // 24 gives 25000. It is not passed through MRound as the month rows are, and with no
            // patients it is set to "0" instead of dividing by zero.
            if (aSumPaCnt > 0)
            {
                ItemRow[IncomeEachPerMonthInfoList.PERJINRYOBI.ColumnName] = Convert.ToString(aSumTotJinryobi / aSumPaCnt);
            }
            else
            {
                ItemRow[IncomeEachPerMonthInfoList.PERJINRYOBI.ColumnName] = "0";
            }

            m_IncomeEachPerMonthInfoList.DataTable.Rows.Add(ItemRow);
            #endregion
        }
    }
}
