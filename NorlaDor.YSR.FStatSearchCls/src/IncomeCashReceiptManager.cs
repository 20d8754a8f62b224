/*
 * Builds and runs the cash-receipt statistics query for a date range and binds its result to a
 * FlexGrid. InitDataValue turns the search condition into reusable SQL fragments for the date
 * range, department, clinic selection and an optional single-day filter. LoadData chains these
 * into one SELECT per calendar year, joined by UNION ALL. With an empty sub-query the result is a
 * per-day count and amount summary filled by CombineQuery1; otherwise it is a per-receipt detail
 * list filled by CombineQuerySub, and both append a 합계 total row. ExecuteLoad and ExecuteLoadSub
 * call LoadData, bind the grid, show only permitted columns and apply widths read from an INI
 * file.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using ChartFX.WinForms;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Holds one search's state: the condition, target grid, filter fragments and the data set
    /// whose table every load refills. One instance serves either the daily summary or the detail
    /// list, chosen by the sub-query given to the constructor.
    /// </summary>
    public class IncomeCashReceiptManager
    {
        /// <summary>
        /// Owns the DataTable inside m_DataSet that the loaders fill and the grid binds to; it is
        /// created once in InitDataValue, so every load reuses and clears the same table.
        /// </summary>
        private IncomeCashReceiptInfoList m_IncomeCashReceiptInfoList;
        private DataSet m_DataSet;
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Appended verbatim after the other conditions of every SELECT block, so it must be empty
        /// or a fragment that begins with a connective such as AND and ends with a space.
        /// </summary>
        private string m_Filter = string.Empty;
        /// <summary>
        /// Empty selects the per-day summary and any other value selects the detail list; after
        /// InitDataValue it holds either a single-day ISSUEDATE condition or a single space.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private static string m_DataSetName = "CashReceiptInfoSet";
        private string m_IniFile = string.Empty;
        /// <summary>
        /// First and last calendar years of the search range; LoadData emits one SELECT block for
        /// each year between them, inclusive, against year-suffixed tables.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// These fragments are built once in InitDataValue and reused by every load; each is empty
        /// or starts with AND and ends with a space, so they can be chained after WHERE 1 = 1.
        /// Later changes to m_Condi do not rebuild them, although LoadData reads m_Condi.OutIn
        /// afresh on each call.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aUDept;

        /// <summary>
        /// Summary constructor: with no sub-query, LoadData builds the per-day aggregate query.
        /// </summary>
        public IncomeCashReceiptManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = string.Empty;
            m_Filter = aFilter;

            this.InitDataValue();
        }

        /// <summary>
        /// Detail constructor: a non-empty aSubQuery switches LoadData to the per-receipt query. 합계
        /// lists every receipt in the range; any other value must start with a ten-character day
        /// that limits the list to that day.
        /// </summary>
        public IncomeCashReceiptManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            this.InitDataValue();
        }

        #region 속성
        /// <summary>
        /// Exposes the info list whose DataTable the loaders fill; it exists from construction on
        /// and its rows are replaced on each load.
        /// </summary>
        public IncomeCashReceiptInfoList IncomeCashReceiptInfoList
        {
            get
            {
                return this.m_IncomeCashReceiptInfoList;
            }
        }

        public DataSet DataSet
        {
            get
            {
                return this.m_DataSet;
            }
        }
        #endregion 속성

        #region 함수
        /// <summary>
        /// 데이터값 초기화
        /// </summary>
        /// <returns></returns>
        private void InitDataValue()
        {
            int aIdxStr;
            // Drops the last folder of the startup path and points at windows\FStat_C.ini in its
            // parent. For a startup path X:\Root\Bin, LastIndexOf finds the backslash before Bin,
            // Remove keeps X:\Root\, and the result is X:\Root\windows\FStat_C.ini.
            aIdxStr = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(aIdxStr + 1, Application.StartupPath.Length - aIdxStr - 1);
            m_IniFile = m_IniFile + "windows\\FStat_C.ini";

            // The info list receives this data set so that its table lives inside it, which lets
            // the grid bind to the data set by table name.
            m_DataSet = new DataSet(m_DataSetName);
            m_IncomeCashReceiptInfoList = new IncomeCashReceiptInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws on a start or end date it cannot parse, so construction
            // fails before any query is built; only the years are kept, for the per-year loop.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both ends of the range are inclusive, and the dates go in as quoted strings compared
            // against ISSUEDATE.
            aDuration = "AND C.ISSUEDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND C.ISSUEDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // Every value except All filters by department using the enum's integer minus one; for
            // example, an enum whose ConvEnumToInt is 3 produces AND JS.UDEPT = 2.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
                aUDept = string.Empty;

            // Clinic selection adds at most one condition, always written with the JS alias. The
            // ADM-based blocks in LoadData swap that alias to A by string replacement, so any new
            // fragment must also use JS. The first case keeps rows whose JINRYOSIL is any PCID in
            // PCINFO that shares the YOYANGNUM of the USERINFO row matching the user id and
            // SubValue.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JS.JINRYOSIL IN ( ";
                aSubCondi = aSubCondi + "SELECT ";
                aSubCondi = aSubCondi + "PCID ";
                aSubCondi = aSubCondi + "FROM ";
                aSubCondi = aSubCondi + "PCINFO ";
                aSubCondi = aSubCondi + "WHERE ";
                aSubCondi = aSubCondi + "YOYANGNUM = ( ";
                aSubCondi = aSubCondi + "SELECT ";
                aSubCondi = aSubCondi + "YOYANGNUM ";
                aSubCondi = aSubCondi + "FROM ";
                aSubCondi = aSubCondi + "USERINFO ";
                aSubCondi = aSubCondi + "WHERE ";
                aSubCondi = aSubCondi + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
                aSubCondi = aSubCondi + ") ";
                aSubCondi = aSubCondi + ") ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            }
            else
                aSubCondi = string.Empty;


            /// 날짜별 합계로 '합계' 인지 확인, '합계' 일 때는 빈 공간으로
            if (m_SubQuery == "합계")
            {
                // The single space keeps m_SubQuery non-empty, so LoadData still builds the detail
                // query, but it adds no day condition, so every receipt in the range is listed.
                // Returning here skips the Substring below, which would throw on a string shorter
                // than ten characters.
                m_SubQuery = " ";
                return;
            }
            
            /// 날짜별 조회 시
            if (m_SubQuery != string.Empty)
                m_SubQuery = "AND C.ISSUEDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10)) + " ";

        }

        /// <summary>
        /// 그리드 쿼리문 수행
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoad()
        {
            // Returns the filled table. When LoadData fails it returns this fresh empty table, the
            // grid is not rebound and the width loop below runs zero times.
            DataTable aTable = new DataTable();
            DataTable aColAuthTable = new DataTable();
            int i = 0;
            string aConvTmp = string.Empty;
            int aLength = 0;
            StringBuilder sb = new StringBuilder(512);

            // LoadData chooses between summary and detail by m_SubQuery, not by which Execute
            // method is called; this method formats and shows only DAY, ISSUECNT and CASHAMT, so
            // it suits the summary.
            if (LoadData())
            {
                // Binds through the data set with the table name as DataMember, so the grid shows
                // the info list's table.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_IncomeCashReceiptInfoList.DataTable.TableName;
                aTable = m_IncomeCashReceiptInfoList.DataTable;
                aColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);
                
                if (aTable.Columns.Count > 0)
                {
                    for (i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aTable.Columns[i];
                        // Grid columns are addressed by the same index as the table's columns.
                        // Each column starts hidden and read-only, and only the names listed below
                        // can become visible.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // The amount column is right-aligned with thousands separators, so 1234567
                        // shows as 1,234,567.
                        if (aCol.ColumnName == IncomeCashReceiptInfoList.CASHAMT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }
                        if (aCol.ColumnName == IncomeCashReceiptInfoList.DAY.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.ISSUECNT.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.CASHAMT.ColumnName)
                        {
                            // A column is shown only when the authority table has a row whose COL
                            // equals the column name and whose AUTH text is exactly 1; any other
                            // AUTH value, or no matching row, leaves it hidden.
                            for (int j = 0; j < aColAuthTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aColAuthTable.Rows[j];
                                    if (aAuthRow["AUTH"].ToString() == "1" &&
                                        aAuthRow["COL"].ToString() == aCol.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            // 컬럼UI정보 컬럼폭 읽기, 없으면 기본값 사용
            aConvTmp = string.Empty;
            aLength = 0;

            // Reads section TwoGrid, key StatId_WIDTH, into the 512-character buffer; the default
            // NoData or a blank value leaves the grid's current widths unchanged.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);

            aConvTmp = sb.ToString();

            if (aConvTmp != "NoData" && aConvTmp.Trim() != string.Empty)
            {
                int aSeqStart;
                // Widths are space-separated integers consumed one per column in order, so 80 120
                // 60 gives the columns 80, 120 and 60. Once no space remains, the last number is
                // reused, so a fourth column would also get 60. A non-numeric token throws
                // FormatException.
                for (i = 0; i < aTable.Columns.Count; i++)
                {
                    aSeqStart = aConvTmp.IndexOf(" ", 0, aConvTmp.Length);
                    if (aSeqStart != -1)
                    {
                        aLength = Convert.ToInt32(aConvTmp.Substring(0, aSeqStart));
                        aConvTmp = aConvTmp.Remove(0, aSeqStart).Trim();
                    }
                    else
                    {
                        aLength = Convert.ToInt32(aConvTmp);
                    }
                    m_Grid.Cols[i].Width = aLength;
                }
            }

            return aTable;
        }

        /// <summary>
        /// 그리드 서브 쿼리문 수행
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoadSub()
        {
            // Detail counterpart of ExecuteLoad: it right-aligns and formats ISSUEAMT, BONGY and
            // BONNGY and can show the seven detail columns. Unlike ExecuteLoad, it applies width
            // settings only when LoadData succeeds.
            DataTable aTable = new DataTable();
            DataTable aColAuthTable = new DataTable();
            int i = 0;
            string aConvTmp = string.Empty;
            int aLength = 0;
            StringBuilder aSb = new StringBuilder(512);

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_IncomeCashReceiptInfoList.DataTable.TableName;
                aTable = m_IncomeCashReceiptInfoList.DataTable;
                aColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);
                
                if (aTable.Columns.Count > 0)
                {
                    for (i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aTable.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aCol.ColumnName == IncomeCashReceiptInfoList.ISSUEAMT.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.BONGY.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.BONNGY.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }
                        // Same authority rule as ExecuteLoad, applied to the seven detail columns;
                        // any other column, including the summary ones, stays hidden.
                        if (aCol.ColumnName == IncomeCashReceiptInfoList.ISSUEAMT.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.CNO.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.PATIENT.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.ISSUEDATE.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.AUTHNUM.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.BONGY.ColumnName ||
                            aCol.ColumnName == IncomeCashReceiptInfoList.BONNGY.ColumnName)
                        {
                            for (int j = 0; j < aColAuthTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aColAuthTable.Rows[j];
                                    if (aAuthRow["AUTH"].ToString() == "1" &&
                                        aAuthRow["COL"].ToString() == aCol.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                            }
                        }
                    }
                }
                // 컬럼UI정보 컬럼폭 읽기, 없으면 기본값 사용
                aConvTmp = string.Empty;
                aLength = 0;

                // Uses the same TwoGrid key as ExecuteLoad, so the summary and detail grids for
                // one StatId share one width list.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aSb, 512, m_IniFile);

                aConvTmp = aSb.ToString();

                if (aConvTmp != "NoData" && aConvTmp.Trim() != string.Empty)
                {
                    int aSeqStart;
                    for (i = 0; i < aTable.Columns.Count; i++)
                    {
                        aSeqStart = aConvTmp.IndexOf(" ", 0, aConvTmp.Length);
                        if (aSeqStart != -1)
                        {
                            aLength = Convert.ToInt32(aConvTmp.Substring(0, aSeqStart));
                            aConvTmp = aConvTmp.Remove(0, aSeqStart).Trim();
                        }
                        else
                        {
                            aLength = Convert.ToInt32(aConvTmp);
                        }
                        m_Grid.Cols[i].Width = aLength;
                    }
                }
            }

            return aTable;
        }

        /// <summary>
        /// 데이터 로드
        /// </summary>
        /// <returns></returns>
        private bool LoadData()
        {
            // Builds one SQL text covering every year in the range, fills the info list's table
            // and sets its captions; it returns false only when m_DataSet is null.
            string aQuery = string.Empty;
            
            if (m_DataSet != null)
            {
                /// 주요 쿼리문
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // With OutIn All, the detail query has two blocks per year joined by UNION
                    // ALL. The first takes receipts linked by WNO through JSO and TSUNABO, the
                    // second receipts linked by ADMNO through ADM, CARDSUNABI and TSUNABI. Both
                    // select the same seven columns in the same order, as UNION ALL requires.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery = aQuery + "SELECT ";
                            aQuery = aQuery + "P.CNO, ";
                            aQuery = aQuery + "P.PATIENT, ";
                            aQuery = aQuery + "C.ISSUEDATE, ";
                            aQuery = aQuery + "C.CASHAMT AS ISSUEAMT, ";
                            aQuery = aQuery + "C.AUTHNUM, ";
                            aQuery = aQuery + "T.BONGY, ";
                            aQuery = aQuery + "T.BONNGY ";
                            aQuery = aQuery + "FROM ";
                            // Table names carry the year: for year Y the block reads JSOY,
                            // TSUNABOY and CASHRECEIPTY, while PATIENT and ADM have no year
                            // suffix.
                            aQuery = aQuery + "JSO" + i.ToString() + " JS ";
                            aQuery = aQuery + "INNER JOIN TSUNABO" + i.ToString() + " T ";
                            aQuery = aQuery + "ON JS.WNO = T.WNO ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery = aQuery + "ON T.WNO = C.WNO ";
                            // The receipt filter used in every block keeps a row when AUTHPATH is
                            // 0, or when AUTHPATH is 1 and GUBUN is non-zero, and always drops
                            // GUBUN 2. For example, GUBUN 0 with AUTHPATH 1 is dropped, and GUBUN
                            // 0 with AUTHPATH 0 is kept.
                            aQuery = aQuery + "AND ( ";
                            aQuery = aQuery + "( ";
                            aQuery = aQuery + "C.GUBUN <> 0 ";
                            aQuery = aQuery + "AND C.AUTHPATH = 1 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "OR C.AUTHPATH = 0 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "AND C.GUBUN <> 2 ";
                            aQuery = aQuery + "INNER JOIN PATIENT P ";
                            aQuery = aQuery + "ON C.CNO = P.CNO ";
                            aQuery = aQuery + "WHERE ";
                            // 1 = 1 lets every appended fragment start with AND, whether or not
                            // the fragments before it are empty.
                            aQuery = aQuery + "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi;
                            aQuery = aQuery + aUDept;
                            aQuery = aQuery + m_SubQuery;
                            aQuery = aQuery + m_Filter;
                            aQuery = aQuery + "UNION ALL ";
                            aQuery = aQuery + "SELECT ";
                            aQuery = aQuery + "P.CNO, ";
                            aQuery = aQuery + "P.PATIENT, ";
                            aQuery = aQuery + "C.ISSUEDATE, ";
                            aQuery = aQuery + "C.CASHAMT AS ISSUEAMT, ";
                            aQuery = aQuery + "C.AUTHNUM, ";
                            aQuery = aQuery + "T.BONGY, ";
                            aQuery = aQuery + "T.BONNGY ";
                            aQuery = aQuery + "FROM ";
                            aQuery = aQuery + "ADM A ";
                            // A card-payment row joins on the same ADMNO, and TSUNABI on the same
                            // ADMNO and PAYDATE. The BILLSNP = CASHAMT test in the receipt join
                            // pairs a receipt only with payment rows of equal amount.
                            aQuery = aQuery + "INNER JOIN CARDSUNABI" + i.ToString() + " B ON A.ADMNO = B.ADMNO ";
                            aQuery = aQuery + "INNER JOIN TSUNABI" + i.ToString() + " T ";
                            aQuery = aQuery + "ON A.ADMNO = T.ADMNO AND B.PAYDATE = T.PAYDATE ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery = aQuery + "ON T.ADMNO = C.ADMNO ";
                            aQuery = aQuery + "AND ( ";
                            aQuery = aQuery + "( ";
                            aQuery = aQuery + "C.GUBUN <> 0 ";
                            aQuery = aQuery + "AND C.AUTHPATH = 1 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "OR C.AUTHPATH = 0 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "AND C.GUBUN <> 2 AND B.BILLSNP = C.CASHAMT ";
                            aQuery = aQuery + "INNER JOIN PATIENT P ";
                            aQuery = aQuery + "ON A.CNO = P.CNO ";
                            aQuery = aQuery + "WHERE ";
                            aQuery = aQuery + "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            // Replace turns the JS alias into A, so AND JS.JINRYOSIL = ... becomes
                            // AND A.JINRYOSIL = ...; every occurrence of JS in the fragment is
                            // replaced.
                            aQuery = aQuery + aSubCondi.Replace("JS", "A");
                            aQuery = aQuery + aUDept.Replace("JS", "A");
                            aQuery = aQuery + m_SubQuery;
                            aQuery = aQuery + m_Filter;
                        }
                        else
                        {
                            // Each source is grouped by ISSUEDATE inside TSUM, and the outer query
                            // sums by day again, so a day with receipts from both sources yields
                            // one row. For example, two receipts totalling 600 via JSO and one of
                            // 500 via ADM on the same day give ISSUECNT 3 and CASHAMT 1100. Unlike
                            // the detail blocks, the summary joins receipts directly to JSO or
                            // ADM, without the payment tables or the BILLSNP amount match.
                            aQuery = aQuery + "SELECT ";
                            aQuery = aQuery + "TSUM.DAY AS DAY, ";
                            aQuery = aQuery + "SUM(TSUM.ISSUECNT) AS ISSUECNT, ";
                            aQuery = aQuery + "SUM(TSUM.CASHAMT) AS CASHAMT ";
                            aQuery = aQuery + "FROM ";
                            aQuery = aQuery + "( ";
                            aQuery = aQuery + "SELECT ";
                            aQuery = aQuery + "C.ISSUEDATE AS DAY, ";
                            aQuery = aQuery + "COUNT(*) AS ISSUECNT, ";
                            aQuery = aQuery + "SUM(C.CASHAMT) AS CASHAMT ";
                            aQuery = aQuery + "FROM ";
                            aQuery = aQuery + "JSO" + i.ToString() + " JS ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery = aQuery + "ON JS.WNO = C.WNO ";
                            aQuery = aQuery + "AND ( ";
                            aQuery = aQuery + "( ";
                            aQuery = aQuery + "C.GUBUN <> 0 ";
                            aQuery = aQuery + "AND C.AUTHPATH = 1 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "OR C.AUTHPATH = 0 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "AND C.GUBUN <> 2 ";
                            aQuery = aQuery + "WHERE ";
                            aQuery = aQuery + "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi;
                            aQuery = aQuery + aUDept;
                            aQuery = aQuery + m_Filter;
                            aQuery = aQuery + "GROUP BY ISSUEDATE ";
                            aQuery = aQuery + "UNION ALL ";
                            aQuery = aQuery + "SELECT ";
                            aQuery = aQuery + "C.ISSUEDATE AS DAY, ";
                            aQuery = aQuery + "COUNT(*) AS ISSUECNT, ";
                            aQuery = aQuery + "SUM(C.CASHAMT) AS CASHAMT ";
                            aQuery = aQuery + "FROM ";
                            aQuery = aQuery + "ADM A ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery = aQuery + "ON A.ADMNO = C.ADMNO ";
                            aQuery = aQuery + "AND ( ";
                            aQuery = aQuery + "( ";
                            aQuery = aQuery + "C.GUBUN <> 0 ";
                            aQuery = aQuery + "AND C.AUTHPATH = 1 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "OR C.AUTHPATH = 0 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "AND C.GUBUN <> 2 ";
                            aQuery = aQuery + "WHERE ";
                            aQuery = aQuery + "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi.Replace("JS", "A");
                            aQuery = aQuery + aUDept.Replace("JS", "A");
                            aQuery = aQuery + m_Filter;
                            aQuery = aQuery + "GROUP BY ISSUEDATE ";
                            aQuery = aQuery + ") AS TSUM ";
                            aQuery = aQuery + "GROUP BY TSUM.DAY ";
                        }
                    }

                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // OutIn In uses only the ADMNO-linked block, matching the patient on the
                        // receipt's CNO.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT ";
                            aQuery += "P.CNO, ";
                            aQuery += "P.PATIENT, ";
                            aQuery += "C.ISSUEDATE, ";
                            aQuery += "C.CASHAMT AS ISSUEAMT, ";
                            aQuery += "C.AUTHNUM, ";
                            aQuery += "T.BONGY, ";
                            aQuery += "T.BONNGY ";
                            aQuery += "FROM ";
                            aQuery = aQuery + "ADM A ";
                            aQuery = aQuery + "INNER JOIN CARDSUNABI" + i.ToString() + " B ON A.ADMNO = B.ADMNO ";
                            aQuery = aQuery + "INNER JOIN TSUNABI" + i.ToString() + " T ";
                            aQuery = aQuery + "ON A.ADMNO = T.ADMNO AND B.PAYDATE = T.PAYDATE ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery = aQuery + "ON T.ADMNO = C.ADMNO ";
                            aQuery = aQuery + "AND ( ";
                            aQuery = aQuery + "( ";
                            aQuery = aQuery + "C.GUBUN <> 0 ";
                            aQuery = aQuery + "AND C.AUTHPATH = 1 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "OR C.AUTHPATH = 0 ";
                            aQuery = aQuery + ") ";
                            aQuery = aQuery + "AND C.GUBUN <> 2 AND B.BILLSNP = C.CASHAMT ";
                            aQuery = aQuery + "INNER JOIN PATIENT P ";
                            aQuery = aQuery + "ON P.CNO = C.CNO ";
                            aQuery += "WHERE ";
                            aQuery += "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi.Replace("JS", "A");
                            aQuery = aQuery + aUDept.Replace("JS", "A");
                            aQuery = aQuery + m_SubQuery;
                            aQuery = aQuery + m_Filter;
                        }
                        else
                        {
                            // Summary for In: receipts joined to ADM only, grouped by ISSUEDATE,
                            // with the JS alias swapped to A.
                            aQuery += "SELECT ";
                            aQuery += "C.ISSUEDATE AS DAY, ";
                            aQuery += "COUNT(*) AS ISSUECNT, ";
                            aQuery += "SUM(C.CASHAMT) AS CASHAMT ";
                            aQuery += "FROM ";
                            aQuery = aQuery + "ADM A ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery = aQuery + "ON A.ADMNO = C.ADMNO ";
                            aQuery += "AND ( ";
                            aQuery += "( ";
                            aQuery += "C.GUBUN <> 0 ";
                            aQuery += "AND C.AUTHPATH = 1 ";
                            aQuery += ") ";
                            aQuery += "OR C.AUTHPATH = 0 ";
                            aQuery += ") ";
                            aQuery += "AND C.GUBUN <> 2 ";
                            aQuery += "WHERE ";
                            aQuery += "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi.Replace("JS", "A");
                            aQuery = aQuery + aUDept.Replace("JS", "A");
                            aQuery = aQuery + m_Filter;
                            aQuery += "GROUP BY ISSUEDATE ";
                        }
                    }
                        
                    else
                    {
                        // Any other OutIn value uses only the WNO-linked block through JSO,
                        // matching the patient on JSO's CNO and using the fragments without alias
                        // replacement.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT ";
                            aQuery += "P.CNO, ";
                            aQuery += "P.PATIENT, ";
                            aQuery += "C.ISSUEDATE, ";
                            aQuery += "C.CASHAMT AS ISSUEAMT, ";
                            aQuery += "C.AUTHNUM, ";
                            aQuery += "T.BONGY, ";
                            aQuery += "T.BONNGY ";
                            aQuery += "FROM ";
                            aQuery = aQuery + "JSO" + i.ToString() + " JS ";
                            aQuery = aQuery + "INNER JOIN TSUNABO" + i.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery += "ON T.WNO = C.WNO ";
                            aQuery += "AND ( ";
                            aQuery += "( ";
                            aQuery += "C.GUBUN <> 0 ";
                            aQuery += "AND C.AUTHPATH = 1 ";
                            aQuery += ") ";
                            aQuery += "OR C.AUTHPATH=0 ";
                            aQuery += ") ";
                            aQuery += "AND C.GUBUN <> 2 ";
                            aQuery += "INNER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "WHERE ";
                            aQuery += "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi;
                            aQuery = aQuery + aUDept;
                            aQuery = aQuery + m_SubQuery;
                            aQuery = aQuery + m_Filter;
                        }
                        else
                        {
                            aQuery += "SELECT ";
                            aQuery += "C.ISSUEDATE AS DAY, ";
                            aQuery += "COUNT(*) AS ISSUECNT, ";
                            aQuery += "SUM(C.CASHAMT) AS CASHAMT ";
                            aQuery += "FROM ";
                            aQuery = aQuery + "JSO" + i.ToString() + " JS ";
                            aQuery = aQuery + "INNER JOIN CASHRECEIPT" + i.ToString() + " C ";
                            aQuery += "ON JS.WNO = C.WNO ";
                            aQuery += "AND ( ";
                            aQuery += "( ";
                            aQuery += "C.GUBUN <> 0 ";
                            aQuery += "AND C.AUTHPATH = 1 ";
                            aQuery += ") ";
                            aQuery += "OR C.AUTHPATH = 0 ";
                            aQuery += ") ";
                            aQuery += "AND C.GUBUN <> 2 ";
                            aQuery += "WHERE ";
                            aQuery += "1 = 1 ";
                            aQuery = aQuery + aDuration;
                            aQuery = aQuery + aSubCondi;
                            aQuery = aQuery + aUDept;
                            aQuery = aQuery + m_Filter;
                            aQuery += "GROUP BY ISSUEDATE ";
                        }
                    }
                        
                    // Blocks for successive years are joined by UNION ALL with none after the
                    // last, so a range from year Y to Y+1 gives two blocks and one UNION ALL. In
                    // the All summary each year's block groups on its own, which holds because a
                    // day belongs to a single year.
                    if (i < aEndYear)
                        aQuery = aQuery + "UNION ALL ";
                }

                // The single ORDER BY applies to the whole union. The detail list sorts by its
                // first column, CNO, then ISSUEDATE, which CombineQuerySub relies on to find
                // repeated patient-day rows; the summary sorts by DAY.
                if (m_SubQuery != string.Empty)
                    aQuery += "ORDER BY 1, ISSUEDATE ";
                else
                    aQuery += "ORDER BY DAY ";

                // Clearing both removes rows from any earlier load, so repeated calls replace the
                // grid contents instead of appending to them.
                m_DataSet.Clear();
                m_IncomeCashReceiptInfoList.DataTable.Clear();

                if (m_SubQuery != string.Empty)
                    CombineQuerySub(aQuery);
                else
                    CombineQuery1(aQuery);

                if (m_IncomeCashReceiptInfoList.Count >= 0)
                {
                    // Captions are set after each fill, and the Execute methods copy them into the
                    // grid columns.
                    m_IncomeCashReceiptInfoList.SetColsCaption();
                    return true;
                }
                else
                    return false;

            }
            else
                return false;
        }

        /// <summary>
        /// DataSet에 반환된 aQuery을 행별로 손쉽게 제어하기 위하여 행단위로 추가
        /// </summary>
        /// <param name="aQuery"></param>
        private void CombineQuery1(string aQuery)
        {
            // Copies each summary row into the info list's table, trimming DAY to its first ten
            // characters, and keeps running totals before appending one total row labelled 합계. For
            // example, rows of 3 receipts for 1000 and 2 receipts for 500 give a total row of 5
            // and 1500; an empty result still gets a total row of zeros.
            DataRow aNextRow;
            string aCNO = string.Empty;

            DataTable aTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            double ISSUECNTTOT = 0;
            double ISSUEAMTTOT = 0;

            for (int i = 0; i < aTable.Rows.Count; i++)
            {
                DataRow aDRow = aTable.Rows[i];
                DataRow aNRow = m_IncomeCashReceiptInfoList.DataTable.NewRow();
                // Ten characters is the day text that the detail constructor expects at the start
                // of its sub-query.
                aNRow[IncomeCashReceiptInfoList.DAY.ColumnName] = aDRow["DAY"].ToString().Substring(0, 10);
                aNRow[IncomeCashReceiptInfoList.ISSUECNT.ColumnName] = aDRow["ISSUECNT"].ToString();
                aNRow[IncomeCashReceiptInfoList.CASHAMT.ColumnName] = aDRow["CASHAMT"].ToString();
                m_IncomeCashReceiptInfoList.DataTable.Rows.Add(aNRow);

                ISSUECNTTOT += Convert.ToInt32(aDRow["ISSUECNT"]);
                ISSUEAMTTOT += Convert.ToDouble(aDRow["CASHAMT"]);
            }

            aNextRow = m_IncomeCashReceiptInfoList.DataTable.NewRow();
            aNextRow[IncomeCashReceiptInfoList.DAY.ColumnName] = "합계";
            aNextRow[IncomeCashReceiptInfoList.ISSUECNT.ColumnName] = ISSUECNTTOT;
            aNextRow[IncomeCashReceiptInfoList.CASHAMT.ColumnName] = ISSUEAMTTOT;
            m_IncomeCashReceiptInfoList.DataTable.Rows.Add(aNextRow);
        }

        /// <summary>
        /// DataSet에 반환된 aQuery을 행별로 손쉽게 제어하기 위하여 행단위로 추가
        /// </summary>
        /// <param name="aQuery"></param>
        private void CombineQuerySub(string aQuery)
        {
            // Copies each detail row and totals the amounts: ISSUEAMT adds on every row, while
            // BONGY and BONNGY add only when CNO or ISSUEDATE differs from the previous row. So
            // for rows (a, d, 100, 50), (a, d, 30, 50), (b, d, 20, 10) as CNO, ISSUEDATE,
            // ISSUEAMT, BONGY, the totals are ISSUEAMT 150 and BONGY 60.
            DataRow aNextRow;
            string aCNO = string.Empty;

            DataTable aTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            double ISSUEAMTTOT = 0;
            double BONGYTOT = 0;
            double BONNGYTOT = 0;

            for (int i = 0; i < aTable.Rows.Count; i++)
            {
                DataRow aDRow = aTable.Rows[i];
                DataRow aNRow = m_IncomeCashReceiptInfoList.DataTable.NewRow();
                aNRow[IncomeCashReceiptInfoList.CNO.ColumnName] = aDRow["CNO"].ToString();
                aNRow[IncomeCashReceiptInfoList.PATIENT.ColumnName] = aDRow["PATIENT"].ToString();
                aNRow[IncomeCashReceiptInfoList.ISSUEDATE.ColumnName] = aDRow["ISSUEDATE"].ToString();
                aNRow[IncomeCashReceiptInfoList.ISSUEAMT.ColumnName] = aDRow["ISSUEAMT"].ToString();
                aNRow[IncomeCashReceiptInfoList.AUTHNUM.ColumnName] = aDRow["AUTHNUM"].ToString();
                aNRow[IncomeCashReceiptInfoList.BONGY.ColumnName] = aDRow["BONGY"].ToString();
                aNRow[IncomeCashReceiptInfoList.BONNGY.ColumnName] = aDRow["BONNGY"].ToString();
                m_IncomeCashReceiptInfoList.DataTable.Rows.Add(aNRow);

                ISSUEAMTTOT += Convert.ToDouble(aDRow["ISSUEAMT"]);
                    // i == 0 is tested first so the short-circuit never reads Rows[i - 1] at index
                    // -1. Only adjacent rows are compared, so counting once per patient-day
                    // depends on the ORDER BY CNO, ISSUEDATE in LoadData.
                    if (i == 0 || aDRow["CNO"].ToString() != aTable.Rows[i - 1]["CNO"].ToString() ||
                        (aDRow["CNO"].ToString() == aTable.Rows[i - 1]["CNO"].ToString() &&
                        aDRow["ISSUEDATE"].ToString() != aTable.Rows[i - 1]["ISSUEDATE"].ToString()))
                    {
                        BONGYTOT += Convert.ToDouble(aDRow["BONGY"]);
                        BONNGYTOT += Convert.ToDouble(aDRow["BONNGY"]);
                    }
            }

            // The total row puts 합계 in CNO and leaves PATIENT, ISSUEDATE and AUTHNUM unset.
            aNextRow = m_IncomeCashReceiptInfoList.DataTable.NewRow();
            aNextRow[IncomeCashReceiptInfoList.CNO.ColumnName] = "합계";
            aNextRow[IncomeCashReceiptInfoList.ISSUEAMT.ColumnName] = ISSUEAMTTOT;
            aNextRow[IncomeCashReceiptInfoList.BONGY.ColumnName] = BONGYTOT;
            aNextRow[IncomeCashReceiptInfoList.BONNGY.ColumnName] = BONNGYTOT;
            m_IncomeCashReceiptInfoList.DataTable.Rows.Add(aNextRow);
        }
        #endregion 함수
    }
}
