/*
 * Builds SQL over tables that carry a year suffix (JSO, TSUNABO, CARDSUNABO, CASHRECEIPT), one
 * SELECT per year joined by UNION ALL, and loads the result either as a per-month summary ending
 * in a totals row or as a record-level list. The result is bound to a C1FlexGrid. A constructor
 * calls InitDataValue, which stores the ini path, the DataSet and info list, and the SQL fragments
 * for date range, sub-condition and month. ExecuteLoad (summary) or ExecuteLoadSub (detail) then
 * call LoadData, which picks the query shape by whether m_SubQuery is empty. After loading, the
 * grid's columns are set up from column-authorization rows and from a width list read from the ini
 * file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Drawing;

using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>IncomeBCGManager에 대한 요약 설명입니다.</summary>
    public class IncomeBCGManager
    {
        /// <summary>
        /// Empty selects the monthly summary query. Otherwise it holds a month label, which
        /// InitDataValue rewrites into a JSDATE range clause. The label "합계" becomes a single
        /// space, which still selects the detail query but adds no month limit.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Appended verbatim after the other conditions in every per-year WHERE clause, so it must
        /// be empty or a fragment that can follow those AND conditions.
        /// </summary>
        private string m_Filter = string.Empty;

        /// <summary>
        /// Owns the DataTable that both load paths fill and that the grid's DataMember names; also
        /// supplies the column definitions compared by name below.
        /// </summary>
        private IncomeBCGInfoList m_IncomeBCGInfoList;
        private DataSet m_DataSet;

        private static string m_DataSetName = "PerDayInfoSet";

        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Both years come from the condition dates; LoadData emits one SELECT per year from
        /// aStartYear to aEndYear inclusive, reading that year's tables.
        /// </summary>
        private int aStartYear;  //시작연도
        private int aEndYear;    //끝연도

        /// <summary>
        /// Extra AND clause chosen by m_Condi.Cli in InitDataValue; empty for any other mode.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// Four-digit year taken from the month label, used only to find the number of days in that
        /// month.
        /// </summary>
        private string aSubYear;
        /// <summary>
        /// For a range that spans years, aDuration1 bounds the start year and aDuration2 the end
        /// year; for a single year only aDuration2 is set and aDuration1 stays null.
        /// </summary>
        private string aDuration1;
        private string aDuration2;

        /// <summary>
        /// Ini path derived from the startup folder's parent; read for column widths and passed to
        /// the info list.
        /// </summary>
        private string m_IniFile = string.Empty;

        #region 생성자
        /// <summary>
        /// Summary form: leaves m_SubQuery empty, so LoadData builds the grouped-by-month query.
        /// </summary>
        public IncomeBCGManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            m_SubQuery = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Detail form: aSubQuery is either a month label as written by CombineQuery or the label
        /// of its totals row.
        /// </summary>
        public IncomeBCGManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            InitDataValue();
        }
        #endregion

        #region 속성
        public IncomeBCGInfoList IncomeBCGInfoList
        {
            get { return m_IncomeBCGInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }
        #endregion

        #region 내부함수
        /// <summary>
        /// Must run before LoadData, because the query text depends on the years, duration,
        /// sub-condition and month fields set here.
        /// </summary>
        private void InitDataValue()
        {
            // Cuts StartupPath after its last backslash, so "C:\App\Bin" keeps "C:\App\" and the
            // ini file becomes "C:\App\windows\FStat_C.ini".
            int aPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(aPos + 1, Application.StartupPath.Length - aPos - 1);
            m_IniFile = m_IniFile + "windows\\FStat_C.ini";


            // The DataSet is created first because the info list is built over it.
            m_DataSet = new DataSet(m_DataSetName);
            m_IncomeBCGInfoList = new IncomeBCGInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws if StartDate or EndDate cannot be parsed, so construction
            // fails on bad dates.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Example: from year Y1 to Y3, aDuration1 limits Y1 from StartDate to Y1-12-31, and
            // aDuration2 limits Y3 from Y3-01-01 to EndDate. Y2 gets no date clause and is read
            // whole from its own yearly table.
            if (aStartYear != aEndYear)
            {
                aDuration1 = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                aDuration1 = aDuration1 + "AND JS.JSDATE <= " + UBString.QuotedStr(aStartYear.ToString() + "-12-31") + " ";
                aDuration2 = "AND JS.JSDATE >= " + UBString.QuotedStr(aEndYear.ToString() + "-01-01") + " ";
                aDuration2 = aDuration2 + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            }
            else
            {
                // Start and end lie in one year, so the only SELECT is for aEndYear and uses
                // aDuration2 with both bounds.
                aDuration2 = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                aDuration2 = aDuration2 + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            }

            // 진료과별 limits JINRYOSIL to PCINFO rows for the current user's YOYANGNUM whose SUBJECT
            // equals SubValue; 진료실별 and 담당의별 compare one column directly with SubValue.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi = aSubCondi + "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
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

            // "합계" is the label CombineQuery writes on its totals row. Turning it into a space
            // selects the detail query for the whole date range without a month clause, and the
            // early return skips the label parsing below.
            if (m_SubQuery == "합계")
            {
                m_SubQuery = " ";
                return;
            }

            if (m_SubQuery != string.Empty)
            {
                // For a label shaped "YYYY년 MM월" (nine characters), removing five characters from
                // index 4 leaves just "YYYY".
                aSubYear = m_SubQuery.Remove(4, 5);

                // Dropping "년 " and "월" leaves "YYYYMM", so Substring(4, 2) below yields the month
                // digits.
                m_SubQuery = m_SubQuery.Replace("년 ", "");
                m_SubQuery = m_SubQuery.Replace("월", "");
                // Produces "AND JS.JSDATE >= 'YYYY-MM-01' AND JS.JSDATE <= 'YYYY-MM-DD' ", where
                // DD is the last day from DaysInMonth, for example 29 for month 02 of a leap year.
                m_SubQuery = ("AND JS.JSDATE >= '" + m_SubQuery.Insert(4, "-") + "-01' AND JS.JSDATE <= '" + m_SubQuery.Insert(4, "-") + "-" + DateTime.DaysInMonth(int.Parse(aSubYear), int.Parse(m_SubQuery.Substring(4, 2))).ToString() + "' ");
            }
        }

        /// <summary>
        /// Loads the monthly summary and formats the grid. If LoadData returns false, an empty
        /// DataTable is returned, though the ini widths and MONTH styling below still run.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDataTable = new DataTable();
            DataTable aCModelTable = new DataTable();

            if(LoadData())
            {
                // The grid binds to the whole DataSet, and DataMember picks the info list's table
                // in it; grid column indexes are assumed to match the DataTable column order.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.IncomeBCGInfoList.DataTable.TableName;
                aDataTable = this.IncomeBCGInfoList.DataTable;
                // Rows carry COL (a column name) and AUTH; a column is shown only when a row with
                // AUTH "1" names it.
                aCModelTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if(aDataTable.Columns.Count > 0)
                {
                    for (int aCol = 0; aCol < aDataTable.Columns.Count; aCol++)
                    {
                        DataColumn aDC = aDataTable.Columns[aCol];
                        //모든 Columns Caption을 보이게 한다.
                        m_Grid.Cols[aCol].AllowEditing = false;
                        m_Grid.Cols[aCol].Caption = aDC.Caption;
                        // Every column starts hidden, so a column left out of the list below never
                        // shows, whatever its authorization row says.
                        m_Grid.Cols[aCol].Visible = false;
                        // Amount columns are right-aligned and shown with thousands separators and
                        // no decimals.
                        if (aDC.ColumnName == IncomeBCGInfoList.SBILL.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SCARD.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SRECVMONEY.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SCASH.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SJINRYOBI.ColumnName)
                        {
                            m_Grid.Cols[aCol].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[aCol].Format = "#,##0";
                        }
                        if (aDC.ColumnName == IncomeBCGInfoList.MONTH.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.PACNT.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SBILL.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SRECVMONEY.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SCASH.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SCARD.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.SJINRYOBI.ColumnName)
                        {
                            // Linear scan per column; the first matching authorized row shows the
                            // column and stops the search.
                            for(int i = 0; i < aCModelTable.Rows.Count; i++)
                            {
                                if(aCModelTable.Rows[i]["AUTH"].ToString() == "1" && aCModelTable.Rows[i]["COL"].ToString() == aDC.ColumnName)
                                {
                                    m_Grid.Cols[aCol].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Widths come from key "<StatId>_WIDTH" in section TwoGrid as space-separated
            // integers, taken one per column from left to right; "NoData" is the default returned
            // when the key is missing.
            string aWidth = string.Empty;
            int aWTemp = 0;
            StringBuilder sbValue = new StringBuilder(512);
            NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbValue, 512, m_IniFile);
            aWidth = sbValue.ToString();

            if (aWidth != "NoData" && aWidth.Trim() != "")
            {
                for (int i = 0; i < aDataTable.Columns.Count; i++)
                {
                    // Example: "80 120 90" gives 80, leaving "120 90", then 120, leaving "90".
                    // Once one token is left, IndexOf returns -1 and that whole token sets this
                    // column and every column after it.
                    int aSize = aWidth.IndexOf(" ", 0, aWidth.Length);

                    if (aSize != -1)
                    {
                        // Convert.ToInt32 throws on a non-numeric token, so a malformed ini value
                        // stops the load here.
                        aWTemp = Convert.ToInt32(aWidth.Substring(0, aSize));
                        aWidth = aWidth.Remove(0, aSize).Trim();
                    }
                    else
                    {
                        aWTemp = Convert.ToInt32(aWidth);
                    }

                    m_Grid.Cols[i].Width = aWTemp;
                }
            }

            // The MONTH column is looked up by name, highlighted and centered so each month and
            // the totals row stand out.
            m_Grid.Cols[IncomeBCGInfoList.MONTH.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[IncomeBCGInfoList.MONTH.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aDataTable;
        }

        /// <summary>
        /// Detail counterpart of ExecuteLoad, run with a month clause or with none for the totals
        /// label. Unlike ExecuteLoad, widths are applied only when LoadData succeeds.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aDataTable = new DataTable();
            DataTable aCModelTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.IncomeBCGInfoList.DataTable.TableName;
                aDataTable = this.IncomeBCGInfoList.DataTable;
                aCModelTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int aCol = 0; aCol < aDataTable.Columns.Count; aCol++)
                    {
                        DataColumn aDC = aDataTable.Columns[aCol];
                        //모든 Columns Caption을 보이게 한다.
                        m_Grid.Cols[aCol].AllowEditing = false;
                        m_Grid.Cols[aCol].Caption = aDC.Caption;
                        m_Grid.Cols[aCol].Visible = false;
                        // Per-record amount columns get the same right alignment and "#,##0"
                        // format as the summary sums.
                        if (aDC.ColumnName == IncomeBCGInfoList.RECVMONEY.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.BILL.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.CASH.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.CARD.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.JINRYOBI.ColumnName)
                        {
                            m_Grid.Cols[aCol].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[aCol].Format = "#,##0";
                        }
                        // Only these detail columns can be shown, each one again gated by an AUTH
                        // "1" row for its name; WNO and any other column stay hidden.
                        if (aDC.ColumnName == IncomeBCGInfoList.CNO.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.PATIENT.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.REGINUM.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.RECVMONEY.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.UDEPT.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.BILL.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.CASH.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.CARD.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.JINRYOBI.ColumnName ||
                                            aDC.ColumnName == IncomeBCGInfoList.JSDATE.ColumnName)
                        {
                            for (int i = 0; i < aCModelTable.Rows.Count; i++)
                            {
                                if (aCModelTable.Rows[i]["AUTH"].ToString() == "1" && aCModelTable.Rows[i]["COL"].ToString() == aDC.ColumnName)
                                {
                                    m_Grid.Cols[aCol].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Same width parsing as in ExecuteLoad; the key is still chosen only by StatId.
                string aWidth = string.Empty;
                int aWTemp = 0;
                StringBuilder sbValue = new StringBuilder(512);
                NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbValue, 512, m_IniFile);
                aWidth = sbValue.ToString();

                if (aWidth != "NoData" && aWidth.Trim() != "")
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        int aSize = aWidth.IndexOf(" ", 0, aWidth.Length);

                        if (aSize != -1)
                        {
                            aWTemp = Convert.ToInt32(aWidth.Substring(0, aSize));
                            aWidth = aWidth.Remove(0, aSize).Trim();
                        }
                        else
                        {
                            aWTemp = Convert.ToInt32(aWidth);
                        }

                        m_Grid.Cols[i].Width = aWTemp;
                    }
                }
            }

            return aDataTable;
        }

        /// <summary>
        /// Builds the query for the current mode, clears and refills the info list's table, and
        /// applies captions. Returns false only when m_DataSet is null.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null; string concatenation treats null as empty, so the first append
            // yields plain text.
            string aQuery = null;
            int i = 0;

            if (m_DataSet != null)
            {
                if (m_SubQuery != string.Empty)
                {
                    // Detail query: one SELECT per year over that year's tables, giving one row
                    // per JSO record with patient and payment columns.
                    for (i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "JS.CNO, JS.WNO, ";
                        aQuery = aQuery + "GetUDeptToHan(JS.UDEPT) AS UDEPT, JS.JSDATE, ";
                        aQuery = aQuery + "P.PATIENT, ";
                        // When masking is on, the registration number passes through
                        // GetRegiMasking; the column is aliased REGINUM either way, which the grid
                        // setup relies on.
                        aQuery = aQuery + (YSRQueryCom.UsingRegiMasking() == false ? "P.PREGI AS REGINUM, " : "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS REGINUM, ");
                        // JINRYOBI adds CHUNGGU, BONGY and BONNGY; RECVMONEY adds RECVMONEY and
                        // ALRDRCPT from the same TSUNABO row.
                        aQuery = aQuery + "(T.CHUNGGU + T.BONGY + T.BONNGY) AS JINRYOBI, ";
                        aQuery = aQuery + "(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
                        aQuery = aQuery + "(S.BILLSNP) AS BILL, ";
                        aQuery = aQuery + "(S.CARDSNP) AS CARD, ";
                        aQuery = aQuery + "(A.CASHAMT) AS CASH ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "JSO" + i.ToString() + " JS ";
                        aQuery = aQuery + "INNER JOIN PATIENT P ";
                        aQuery = aQuery + "ON JS.CNO = P.CNO ";
                        aQuery = aQuery + "INNER JOIN TSUNABO" + i.ToString() + " T ";
                        aQuery = aQuery + "ON JS.WNO = T.WNO ";
                        // Subquery A sums cash-receipt amounts with GUBUN '1' per WNO. It is
                        // grouped over TSUNABO with a left join and coalesce, so every TSUNABO row
                        // has an A row and the inner join keeps records with no receipt at 0.
                        aQuery = aQuery + "INNER JOIN ( ";
                        aQuery = aQuery + "SELECT T.WNO, SUM(coalesce(H.CASHAMT, 0)) AS CASHAMT ";
                        aQuery = aQuery + "FROM TSUNABO" + i.ToString() + " T ";
                        aQuery = aQuery + "LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ";
                        aQuery = aQuery + "ON T.WNO = H.WNO AND H.GUBUN = '1' ";
                        aQuery = aQuery + "GROUP BY T.WNO ";
                        aQuery = aQuery + ") A ";
                        aQuery = aQuery + "ON T.WNO = A.WNO ";
                        // Subquery S works the same way for card totals BILLSNP and CARDSNP from
                        // CARDSUNABO.
                        aQuery = aQuery + "INNER JOIN ( ";
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "T.WNO, ";
                        aQuery = aQuery + "SUM(coalesce(C.BILLSNP,0)) AS BILLSNP, ";
                        aQuery = aQuery + "SUM(coalesce(C.CARDSNP,0)) AS CARDSNP  ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "TSUNABO" + i.ToString() + " T ";
                        aQuery = aQuery + "LEFT OUTER JOIN CARDSUNABO" + i.ToString() + " C ";
                        aQuery = aQuery + "ON T.WNO = C.WNO ";
                        aQuery = aQuery + "GROUP BY T.WNO ";
                        aQuery = aQuery + ") S ";
                        aQuery = aQuery + "ON T.WNO = S.WNO ";
                        aQuery = aQuery + "WHERE ";
                        // Limits records to doctors whose USERINFO row shares the current user's
                        // YOYANGNUM.
                        aQuery = aQuery + "JS.DOCTORUID IN ( ";
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "USERID ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "USERINFO ";
                        aQuery = aQuery + "WHERE ";
                        aQuery = aQuery + "YOYANGNUM = ( ";
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "YOYANGNUM ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "USERINFO ";
                        aQuery = aQuery + "WHERE ";
                        aQuery = aQuery + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aQuery = aQuery + ") ";
                        aQuery = aQuery + ") ";
                        // Keeps only BCG = 0 rows and excludes KTFLAG '6', with a null KTFLAG
                        // counted as '0' so it is kept.
                        aQuery = aQuery + "AND JS.BCG = 0 ";
                        aQuery = aQuery + "AND coalesce(JS.KTFLAG, '0') <> '6' ";
                        // Month clause, or a single space for the totals label.
                        aQuery = aQuery + m_SubQuery;

                        // With years Y1..Y3, Y1 gets aDuration1, Y2 gets nothing and Y3 gets
                        // aDuration2; with one year, only aDuration2 applies.
                        if (i < aEndYear)
                            aQuery = aQuery + (i == aStartYear ? aDuration1 : "");
                        else
                            aQuery = aQuery + aDuration2;

                        aQuery = aQuery + aSubCondi;
                        aQuery = aQuery + m_Filter;

                        // UNION ALL goes between the yearly parts and never after the last one, so
                        // the text stays valid.
                        if (i < aEndYear)
                            aQuery = aQuery + "UNION ALL ";
                    }

                    // A trailing ORDER BY applies to the whole union, so detail rows come out in
                    // JSDATE order across years.
                    aQuery = aQuery + "ORDER BY JSDATE ";
                }
                else
                {
                    // Summary query: the outer SELECT re-sums the yearly parts by MONTH, so each
                    // month shows once even when inner rows split it.
                    aQuery = aQuery + "SELECT MONTH, SUM(PACNT) AS PACNT, SUM(SJINRYOBI) AS SJINRYOBI, SUM(SRECVMONEY) AS SRECVMONEY, SUM(SBILL) AS SBILL, SUM(SCARD) AS SCARD, SUM(SCASH) AS SCASH FROM ( ";

                    for (i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery = aQuery + "SELECT ";
                        // Both forms yield a yyyyMM text key; style 112 of CONVERT gives yyyymmdd,
                        // and its first six characters are the year and month.
                        aQuery = aQuery + (NorlaDor.YSR.YSRComClass.YSRConnect.UsingPostgreSql ? "to_char(JS.JSDATE, 'yyyyMM') AS MONTH, " : "SUBSTRING(CONVERT(CHAR(8), JS.JSDATE, 112), 1, 6) AS MONTH, ");
                        aQuery = aQuery + "COUNT(JS.JSDATE) AS PACNT, ";
                        aQuery = aQuery + "SUM(T.CHUNGGU + T.BONGY + T.BONNGY) AS SJINRYOBI, ";
                        aQuery = aQuery + "SUM(T.RECVMONEY + T.ALRDRCPT) AS SRECVMONEY, ";
                        aQuery = aQuery + "SUM(S.BILLSNP) AS SBILL, ";
                        aQuery = aQuery + "SUM(S.CARDSNP) AS SCARD, ";
                        aQuery = aQuery + "SUM(A.CASHAMT) AS SCASH ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "JSO" + i.ToString() + " JS ";
                        aQuery = aQuery + "INNER JOIN TSUNABO" + i.ToString() + " T ";
                        aQuery = aQuery + "ON JS.WNO = T.WNO ";
                        aQuery = aQuery + "INNER JOIN ( ";
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "T.WNO, ";
                        aQuery = aQuery + "SUM(coalesce(C.BILLSNP,0)) AS BILLSNP, ";
                        aQuery = aQuery + "SUM(coalesce(C.CARDSNP,0)) AS CARDSNP  ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "TSUNABO" + i.ToString() + " T ";
                        aQuery = aQuery + "LEFT OUTER JOIN CARDSUNABO" + i.ToString() + " C ";
                        aQuery = aQuery + "ON T.WNO = C.WNO ";
                        aQuery = aQuery + "GROUP BY T.WNO ";
                        aQuery = aQuery + ") S ";
                        aQuery = aQuery + "ON T.WNO = S.WNO ";
                        aQuery = aQuery + "INNER JOIN ( ";
                        aQuery = aQuery + "SELECT T.WNO, SUM(coalesce(H.CASHAMT, 0)) AS CASHAMT ";
                        aQuery = aQuery + "FROM TSUNABO" + i.ToString() + " T ";
                        aQuery = aQuery + "LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ";
                        aQuery = aQuery + "ON T.WNO = H.WNO AND H.GUBUN = '1' ";
                        aQuery = aQuery + "GROUP BY T.WNO ";
                        aQuery = aQuery + ") A ";
                        aQuery = aQuery + "ON T.WNO = A.WNO ";
                        aQuery = aQuery + "WHERE ";
                        aQuery = aQuery + "JS.DOCTORUID IN ( ";
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "USERID ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "USERINFO ";
                        aQuery = aQuery + "WHERE ";
                        aQuery = aQuery + "YOYANGNUM = ( ";
                        aQuery = aQuery + "SELECT ";
                        aQuery = aQuery + "YOYANGNUM ";
                        aQuery = aQuery + "FROM ";
                        aQuery = aQuery + "USERINFO ";
                        aQuery = aQuery + "WHERE ";
                        aQuery = aQuery + "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        aQuery = aQuery + ") ";
                        aQuery = aQuery + ") ";
                        aQuery = aQuery + "AND JS.BCG = 0 ";
                        aQuery = aQuery + "AND coalesce(JS.KTFLAG, '0') <> '6' ";

                        if (i < aEndYear)
                            aQuery = aQuery + (i == aStartYear ? aDuration1 : "");
                        else
                            aQuery = aQuery + aDuration2;
                            
                        aQuery = aQuery + aSubCondi;
                        aQuery = aQuery + m_Filter;
                        // Grouping also by BONNGY, BONGY and CHUNGGU splits a month into several
                        // inner rows; the outer SUM(PACNT) and the other sums add them back
                        // together.
                        aQuery = aQuery + (NorlaDor.YSR.YSRComClass.YSRConnect.UsingPostgreSql ? "GROUP BY MONTH, T.BONNGY, T.BONGY, T.CHUNGGU  " : "GROUP BY SUBSTRING(CONVERT(CHAR(8), JS.JSDATE, 112), 1, 6), T.BONNGY, T.BONGY, T.CHUNGGU  ");

                        if (i < aEndYear)
                            aQuery = aQuery + "UNION ALL ";
                    }

                    // The derived table needs an alias before the outer GROUP BY can run.
                    aQuery = aQuery + ") AS BCGTABLE ";
                    aQuery = aQuery + "GROUP BY MONTH ";
                    // Orders by the first column, MONTH; yyyyMM text sorts in time order.
                    aQuery = aQuery + "ORDER BY 1 ";
                }

                // Clears old rows so a repeated load does not add to earlier results.
                m_DataSet.Clear();
                m_IncomeBCGInfoList.DataTable.Clear();
                
                // Detail rows fill the table directly; summary rows pass through CombineQuery,
                // which reformats months and appends a totals row.
                if (m_SubQuery != string.Empty)
                {
                    YSRConnect.YSRExecuteFill(aQuery, m_IncomeBCGInfoList.DataTable);
                }
                else
                {
                    CombineQuery(aQuery);
                }

                if (m_IncomeBCGInfoList.Count >= 0)
                {
                    // Sets column captions on the freshly filled table before ExecuteLoad or
                    // ExecuteLoadSub copies them to the grid.
                    m_IncomeBCGInfoList.SetColsCaption();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the summary query into a separate table, copies each row into the info list with a
        /// display label for the month, then appends one totals row.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string aMonth = string.Empty;
            int aDTOTAL = 0;
            double aRTOTAL = 0;
            double aBTOTAL = 0;
            double aGTOTAL = 0;
            double aHTOTAL = 0;
            double aITOTAL = 0;

            // The query result lands in a new table named "PATIENT", kept apart from the info
            // list's table.
            System.Data.DataTable aDataTable = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aRow = aDataTable.Rows[i];
                DataRow aDataRow = m_IncomeBCGInfoList.DataTable.NewRow();

                aMonth = "";
                // "YYYYMM" becomes "YYYY년 MM" after Insert(4, "년 "), then "YYYY년 MM월" after
                // Insert(8, "월"); InitDataValue parses this exact shape back.
                aMonth = aRow["MONTH"].ToString().Insert(4, "년 ");
                aMonth = aMonth.Insert(8, "월");

                aDataRow[IncomeBCGInfoList.MONTH.ColumnName] = aMonth;
                aDataRow[IncomeBCGInfoList.PACNT.ColumnName] = aRow["PACNT"].ToString();

                if (aRow["SJINRYOBI"].ToString() == string.Empty)
                    aDataRow[IncomeBCGInfoList.SJINRYOBI.ColumnName] = "0";
                else
                    aDataRow[IncomeBCGInfoList.SJINRYOBI.ColumnName] = aRow["SJINRYOBI"].ToString();

                if (aRow["SRECVMONEY"].ToString() == string.Empty)
                    aDataRow[IncomeBCGInfoList.SRECVMONEY.ColumnName] = "0";
                else
                    aDataRow[IncomeBCGInfoList.SRECVMONEY.ColumnName] = aRow["SRECVMONEY"].ToString();

                if (aRow["SBILL"].ToString() == string.Empty)
                    aDataRow[IncomeBCGInfoList.SBILL.ColumnName] = "0";
                else
                    aDataRow[IncomeBCGInfoList.SBILL.ColumnName] = aRow["SBILL"].ToString();

                if (aRow["SCARD"].ToString() == string.Empty)
                    aDataRow[IncomeBCGInfoList.SCARD.ColumnName] = "0";
                else
                    aDataRow[IncomeBCGInfoList.SCARD.ColumnName] = aRow["SCARD"].ToString();

                if (aRow["SCASH"].ToString() == string.Empty)
                    aDataRow[IncomeBCGInfoList.SCASH.ColumnName] = "0";
                else
                    aDataRow[IncomeBCGInfoList.SCASH.ColumnName] = aRow["SCASH"].ToString();

                m_IncomeBCGInfoList.DataTable.Rows.Add(aDataRow);
            }

            // The totals loop runs before the totals row is added, so that row never counts
            // itself; values are read back through GetItem from the rows just written.
            for (int i = 0; i < m_IncomeBCGInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aData = m_IncomeBCGInfoList.GetItem(i);

                aRTOTAL = aRTOTAL + Convert.ToDouble(aData.GetValue(IncomeBCGInfoList.SRECVMONEY));
                aDTOTAL = aDTOTAL + Convert.ToInt32(aData.GetValue(IncomeBCGInfoList.PACNT));
                aBTOTAL = aBTOTAL + Convert.ToDouble(aData.GetValue(IncomeBCGInfoList.SBILL));
                aGTOTAL = aGTOTAL + Convert.ToDouble(aData.GetValue(IncomeBCGInfoList.SCARD));
                aHTOTAL = aHTOTAL + Convert.ToDouble(aData.GetValue(IncomeBCGInfoList.SCASH));
                aITOTAL = aITOTAL + Convert.ToDouble(aData.GetValue(IncomeBCGInfoList.SJINRYOBI));
            }
           
            
            // The totals row is labelled "합계", which InitDataValue recognizes when this row is
            // picked for a detail load.
            DataRow tempdr = m_IncomeBCGInfoList.DataTable.NewRow();
            tempdr[IncomeBCGInfoList.MONTH.ColumnName] = "합계";
            tempdr[IncomeBCGInfoList.PACNT.ColumnName] = Convert.ToString(aDTOTAL);
            tempdr[IncomeBCGInfoList.SRECVMONEY.ColumnName] = Convert.ToString(aRTOTAL);
            tempdr[IncomeBCGInfoList.SBILL.ColumnName] = Convert.ToString(aBTOTAL);
            tempdr[IncomeBCGInfoList.SCARD.ColumnName] = Convert.ToString(aGTOTAL);
            tempdr[IncomeBCGInfoList.SCASH.ColumnName] = Convert.ToString(aHTOTAL);
            tempdr[IncomeBCGInfoList.SJINRYOBI.ColumnName] = Convert.ToString(aITOTAL);
            m_IncomeBCGInfoList.DataTable.Rows.Add(tempdr);
        }
        #endregion
    }
}
