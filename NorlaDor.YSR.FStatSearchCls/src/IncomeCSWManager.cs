/*
 * Queries year-split income tables for rows whose ISDISREG code has '1' or '2' as its third
 * character, folds the results into the table held by IncomeCSWInfoList, and binds that table to a
 * C1FlexGrid. A constructor stores the condition, grid, filter and optional sub-query, and
 * InitDataValue then turns them into reusable SQL fragments. ExecuteLoad or ExecuteLoadSub calls
 * LoadData, which builds one block per year joined by UNION ALL: a per-group summary when
 * m_SubQuery is empty, and a per-patient list otherwise. CombineQuery or CombineQuery1 merges the
 * sorted rows and appends a "합계" total row. The grid columns are then formatted, shown by
 * permission and sized from an ini file.
 */
using System;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Holds the state of one query: the condition, the SQL fragments derived from it, and the
    /// DataSet/IncomeCSWInfoList pair whose table the grid shows. m_SubQuery is the mode switch
    /// read throughout. Empty means summary rows per ISDISREG group, and non-empty means one row
    /// per patient. ExecuteLoad formats the summary columns and ExecuteLoadSub the per-patient
    /// ones, but which rows come back is decided by m_SubQuery, not by which of the two is called.
    /// </summary>
    public class IncomeCSWManager
    {
        #region ======== [ Class - Member Variable Definition ] ========
        /// <summary>
        /// Created in InitDataValue over m_DataSet. Its DataTable is cleared and refilled by every
        /// LoadData call, and it is the table that ExecuteLoad and ExecuteLoadSub bind to the grid
        /// by name.
        /// </summary>
        IncomeCSWInfoList m_IncomeCSWInfoList;
        /// <summary>
        /// Named from m_DataSetName and passed to IncomeCSWInfoList's constructor. The grid is
        /// bound to this DataSet, with the list's table name as DataMember.
        /// </summary>
        private DataSet m_DataSet;
        // 대상 데이터를 가져올 쿼리문
        private string m_SubQuery = string.Empty;
        // 대상 데이터의 환자 필터
        private string m_Filter = string.Empty;

        /// <summary>
        /// Full path of FStat_C.ini, built in InitDataValue. Column widths are read from it under
        /// the "TwoGrid" section, and it is also handed to IncomeCSWInfoList.
        /// </summary>
        private string m_IniFile = string.Empty;

        // 그리드
        private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
        // DataSet 명
        private static string m_DataSetName = "CSWInfoSet";
        // 조회전 설정한 조회 조건
        private YSRStatSearchCondi m_Condi;
        // 시작 년도
        int aStartYear;
        // 종료 년도
        int aEndYear;
        // 대상 데이터의 환자 SubCondi
        private string aSubCondi;
        // 기간
        private string aDuration;
        #endregion

        #region ======== [ Class - Constructor Definition ] ========
        /// <summary>
        /// Summary-mode constructor: m_SubQuery is forced empty, so LoadData builds the per-group
        /// query and CombineQuery folds it. aFilter is appended verbatim to every WHERE clause,
        /// between the other AND conditions and the GROUP BY keyword. It therefore has to be empty
        /// or start with AND and end with a space.
        /// </summary>
        public IncomeCSWManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = string.Empty;
            // Must run after the assignments above, because InitDataValue reads m_Condi and
            // rewrites m_SubQuery.
            InitDataValue();
        }

        /// <summary>
        /// When aSubQuery is non-empty, this gives detail mode. InitDataValue rewrites the
        /// selection text into an SQL fragment; for example "차상위 2종" becomes a test on the third
        /// ISDISREG character. LoadData then returns one row per patient. An empty aSubQuery
        /// behaves exactly like the three-argument constructor.
        /// </summary>
        public IncomeCSWManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;
            InitDataValue();
        }
        #endregion

        #region ======== [ Class - Method Definition ] ========
        /// <summary>
        /// IncomeCSWInfoList를 리턴한다.
        /// </summary>
        public IncomeCSWInfoList IncomeCSWInfoList
        {
            get { return m_IncomeCSWInfoList; }
        }
        /// <summary>
        /// DataSet을 리턴한다.
        /// </summary>
        public DataSet DataSet
        {
            // ExecuteLoad and ExecuteLoadSub use this property as the grid's DataSource. Because
            // LoadData clears this same object instead of replacing it, an existing binding keeps
            // seeing new results.
            get { return m_DataSet; }
        }

        /// <summary>
        /// 관련 데이터 초기화 실시
        /// </summary>
        private void InitDataValue()
        {
            // Finds the last backslash in the startup folder path. With no backslash, pos is -1
            // and the Remove below empties the string, which leaves only a relative ini path.
            int pos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            // Keeps everything up to and including that backslash, i.e. the parent of the startup
            // folder: "D:\App\bin" has its last backslash at index 6, and removing from index 7
            // onward leaves "D:\App\".
            m_IniFile = Application.StartupPath.Remove(pos + 1, Application.StartupPath.Length - pos - 1);

            // For the example above this gives "D:\App\windows\FStat_C.ini".
            m_IniFile += "windows\\FStat_C.ini";

            // One DataSet per manager instance. Later loads clear it rather than create a new one.
            m_DataSet = new DataSet(m_DataSetName);
            // Built only after m_DataSet and m_IniFile are set, because both are passed in.
            m_IncomeCSWInfoList = new IncomeCSWInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept; they choose which year-suffixed tables LoadData reads,
            // while the full dates go into aDuration. A range starting in year N and ending in N+1
            // yields two yearly blocks. StartDate and EndDate must be text that Convert.ToDateTime
            // can parse, otherwise construction throws a FormatException.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Inclusive range on both ends against JS.JSDATE, with trailing spaces so fragments
            // can be concatenated directly. The ADM-based blocks in LoadData rewrite the text
            // "JS.JSDATE" by string replacement, so this exact spelling must be kept.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration = aDuration + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // Chooses an extra restriction from m_Condi.Cli. Each fragment refers to JS columns,
            // and LoadData rewrites these to A for the ADM-based blocks.
            if (m_Condi.Cli == enCli.진료과별)
            {
                // 진료설정
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                // Nested lookup: JINRYOSIL must be a PCID of the PCINFO rows whose YOYANGNUM
                // equals that of the USERINFO row matching both the current UserId and SubValue as
                // SUBJECT. The two closing parentheses at the end close both subqueries.
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                // 진료실
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                // 의사
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                // Any other Cli value adds no restriction, so an empty string is concatenated into
                // the queries.
                aSubCondi = string.Empty;
            }
            // Maps the caller's selection onto SQL. "합계" becomes a single space, which keeps
            // m_SubQuery non-empty (detail mode) while adding no condition. "차상위 1종" and "차상위 2종"
            // become a test on ISDISREG. An empty value stays empty and selects summary mode.
            if (m_SubQuery == "합계")
            {

                // A space rather than an empty string, because LoadData switches modes on
                // emptiness, not on content.
                m_SubQuery = " ";
            }
            else
            {

                // Non-empty text other than the two recognised labels is left unchanged and later
                // appended to the WHERE clause as given.
                if (m_SubQuery != "")
                {

                    if (m_SubQuery == "차상위 1종")
                    {
                        // SUBSTRING is 1-based, so position 3 is the third character; for example,
                        // an ISDISREG of "AB1" matches here and "AB2" matches the next branch.
                        m_SubQuery = "AND SUBSTRING(JS.ISDISREG,3,1) = '1' ";
                    }
                    else if (m_SubQuery == "차상위 2종")
                    {
                        m_SubQuery = "AND SUBSTRING(JS.ISDISREG,3,1) = '2' ";
                    }
                }
            }           
        }

        /// <summary>
        /// 쿼리문을 실행시킨다.
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoad()
        {
            // Starts as an empty table so the width loop and the return value have something to
            // work on when LoadData returns false. In that case the table has zero columns and the
            // width loop does not run.
            DataTable myTable = new DataTable();
            DataTable myColumnTable = new DataTable();
            string aWidthStr;
            int aWidthVal = 0;
            System.Text.StringBuilder aStrBuild;

            // LoadData both builds the query and fills the list. The grid is rebound and
            // configured only when it returns true.
            if (LoadData())
            {                
                // Binds through the DataSet plus the table name. The loop below treats grid column
                // ct and DataColumn ct as the same column.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.IncomeCSWInfoList.DataTable.TableName;
                
                myTable = this.IncomeCSWInfoList.DataTable;

                // Permission rows, each read by its COL (a column name) and AUTH fields. A column
                // is shown only when some row for it has AUTH "1".
                myColumnTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (myTable.Columns.Count > 0)
                {
                    // Every column starts read-only, captioned from its DataColumn and hidden.
                    // Only the permission check further down can make it visible again.
                    for (int ct = 0; ct < myTable.Columns.Count; ct++)
                    {
                        DataColumn column = myTable.Columns[ct];
                        m_Grid.Cols[ct].AllowEditing = false;
                        m_Grid.Cols[ct].Caption = column.Caption;
                        m_Grid.Cols[ct].Visible = false;

                        // Money totals get right alignment and a thousands separator; for example,
                        // 1234567 displays as 1,234,567.
                        if (column.ColumnName == IncomeCSWInfoList.SUMTOTJINRYOBI.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMCHUNGGU.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMBONNGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMRECVMONEY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMBONGY.ColumnName)
                        {
                            m_Grid.Cols[ct].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[ct].Format = "#,##0";
                        }
                        
                        // PACNT is right-aligned but keeps the default format, since it is a
                        // count.
                        if (column.ColumnName == IncomeCSWInfoList.PACNT.ColumnName)
                        {
                            m_Grid.Cols[ct].TextAlign = TextAlignEnum.RightCenter;
                        }

                        // Only the columns listed here can be revealed. Any other column in the
                        // table stays hidden whatever the permission rows say.
                        if (column.ColumnName == IncomeCSWInfoList.CSWGUBUN.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.PACNT.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMTOTJINRYOBI.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMCHUNGGU.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMBONNGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMBONGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.SUMRECVMONEY.ColumnName)
                        {

                            // Linear search that stops at the first permitted match. A column with
                            // no row, or with only rows whose AUTH is not "1", stays hidden.
                            for (int i = 0; i < myColumnTable.Rows.Count; i++)
                            {
                                DataRow myRow = myColumnTable.Rows[i];
                                if (myRow["AUTH"].ToString() == "1"
                                    && myRow["COL"].ToString() == column.ColumnName)
                                {
                                    m_Grid.Cols[ct].Visible = true;
                                    break;
                                }
                            }
                        }
                                                
                    }
                }
            }

            aWidthStr = string.Empty;
            aWidthVal = 0;
            aStrBuild = new System.Text.StringBuilder(512);

            // Reads the section "TwoGrid", key "<StatId>_WIDTH". When the key is absent,
            // GetPrivateProfileString returns the supplied default "NoData", and the 512-character
            // buffer bounds how long the list can be.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH",
               "NoData", aStrBuild, 512, m_IniFile);
            aWidthStr = aStrBuild.ToString();
            // Widths form a space-separated list consumed left to right, one value per table
            // column. For "120 80 60", columns 0 to 2 get 120, 80 and 60. Once a single number
            // remains it is reused, so a fourth column would also get 60, and numbers beyond the
            // column count are ignored.
            if (aWidthStr != "NoData" && aWidthStr.Trim() != "")
            {
                for (int i = 0; i < myTable.Columns.Count; i++)
                {
                    // IndexOf finds the next separator. Remove plus Trim then drops the consumed
                    // number and any extra spaces, so the next pass starts on a digit.
                    int aPos = aWidthStr.IndexOf(" ", 0, aWidthStr.Length);
                    if (aPos != -1)
                    {
                        aWidthVal = Convert.ToInt32(aWidthStr.Substring(0, aPos));
                        aWidthStr = aWidthStr.Remove(0, aPos).Trim();
                    }
                    else
                    {
                        // Last or only number: aWidthStr is not shortened here, which is what
                        // makes this value repeat for the remaining columns. A non-numeric entry
                        // makes Convert.ToInt32 throw a FormatException.
                        aWidthVal = Convert.ToInt32(aWidthStr);
                    }
                    m_Grid.Cols[i].Width = aWidthVal;
                }
            }

            // The group-label column gets a highlighted background and left alignment. It is
            // addressed by name, so the grid must have a column named after CSWGUBUN.
            m_Grid.Cols[IncomeCSWInfoList.CSWGUBUN.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[IncomeCSWInfoList.CSWGUBUN.ColumnName].TextAlign = TextAlignEnum.LeftCenter;

            // Returns the list's table after a successful load, otherwise the empty table created
            // above.
            return myTable;
        }

        /// <summary>
        /// 상세 보기쿼리문을 실행시킨다.
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoadSub()
        {
            DataTable myTable = new DataTable();
            DataTable myColumnTable = new DataTable();
            string aWidthStr;
            int aWidthVal = 0;
            System.Text.StringBuilder aStrBuild;

            // Same binding and permission pass as ExecuteLoad, but over the per-patient columns.
            // Unlike ExecuteLoad, the width settings here are applied only when LoadData succeeds,
            // and no column is highlighted.
            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.IncomeCSWInfoList.DataTable.TableName;

                myTable = this.IncomeCSWInfoList.DataTable;

                myColumnTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (myTable.Columns.Count > 0)
                {
                    for (int ct = 0; ct < myTable.Columns.Count; ct++)
                    {
                        DataColumn column = myTable.Columns[ct];
                        m_Grid.Cols[ct].AllowEditing = false;
                        m_Grid.Cols[ct].Caption = column.Caption;
                        m_Grid.Cols[ct].Visible = false;

                        // Amount columns of the detail rows get the thousands format. The number,
                        // name and contact columns keep the default format.
                        if (column.ColumnName == IncomeCSWInfoList.TOTJINRYOBI.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.CHUNGGU.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.BONNGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.BONGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.RECVMONEY.ColumnName)
                        {
                            m_Grid.Cols[ct].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[ct].Format = "#,##0";
                        }

                        // These twelve columns are the only ones that permission can reveal in the
                        // detail grid.
                        if (column.ColumnName == IncomeCSWInfoList.CNO.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.PATIENT.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.PREGI.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.TEL.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.ADDRESS.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.OUTIN.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.TEL2.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.TOTJINRYOBI.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.CHUNGGU.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.BONNGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.BONGY.ColumnName ||
                            column.ColumnName == IncomeCSWInfoList.RECVMONEY.ColumnName)
                        {
                            for (int i = 0; i < myColumnTable.Rows.Count; i++)
                            {
                                DataRow myRow = myColumnTable.Rows[i];
                                if (myRow["AUTH"].ToString() == "1"
                                    && myRow["COL"].ToString() == column.ColumnName)
                                {
                                    m_Grid.Cols[ct].Visible = true;
                                    break;
                                }
                            }
                        }

                    }
                }

                aWidthStr = string.Empty;
                aWidthVal = 0;
                aStrBuild = new System.Text.StringBuilder(512);

                // Uses the same key as ExecuteLoad, since both are built only from StatId, so the
                // summary and detail grids share one width list.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH",
                   "NoData", aStrBuild, 512, m_IniFile);
                aWidthStr = aStrBuild.ToString();
                if (aWidthStr != "NoData" && aWidthStr.Trim() != "")
                {
                    for (int i = 0; i < myTable.Columns.Count; i++)
                    {
                        int aPos = aWidthStr.IndexOf(" ", 0, aWidthStr.Length);
                        if (aPos != -1)
                        {
                            aWidthVal = Convert.ToInt32(aWidthStr.Substring(0, aPos));
                            aWidthStr = aWidthStr.Remove(0, aPos).Trim();
                        }
                        else
                        {
                            aWidthVal = Convert.ToInt32(aWidthStr);
                        }
                        m_Grid.Cols[i].Width = aWidthVal;
                    }
                }

            }            

            return myTable;
        }        
        

        /// <summary>
        /// IncomeCSWInfoList 데이터를 불러온다.
        /// </summary>
        /// <returns></returns>
        private bool LoadData()
        {
            // Starts as null. C# string concatenation treats null as empty, so the first += yields
            // plain SQL text.
            string aQuery = null;

            if (m_DataSet != null)
            {                
               
                // One block per calendar year, inclusive of both end years, because the source
                // tables carry the year in their names (JSI, JSO, TSUNABI and TSUNABO plus the
                // year). The blocks are joined with UNION ALL, so identical rows from different
                // years are all kept.
                for (int ct = aStartYear; ct <= aEndYear; ct++)
                {
                    // enOutIn.All unions an ADM/JSI/TSUNABI block labelled '입원' with a JSO/TSUNABO
                    // block labelled '외래'. The In branch and the final else each emit only one of
                    // the two.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // Detail mode: one row per patient and half, with contact columns and
                        // amount sums.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT ";
                            aQuery += "P.CNO, ";
                            aQuery += "P.PATIENT, ";
                            aQuery += "'입원' AS OUTIN, ";
                            // With masking on, PREGI is selected through the database function
                            // GetRegiMasking over the search-field expression. The GROUP BY below
                            // lists that same expression, so the wrapped value stays a grouped
                            // one.
                            if (YSRQueryCom.UsingRegiMasking())
                                aQuery += "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            else
                                aQuery += "P.PREGI AS PREGI, ";

                            aQuery += "P.TEL, ";
                            aQuery += "P1.TEL2, ";
                            aQuery += "P.ADDRESS, ";
                            // In this half, TOTJINRYOBI is derived as CHUNGGU + BONGY for each
                            // TSUNABI row, whereas the JSO half sums its own TOTJINRYOBI column.
                            // Each value is cast to bigint before SUM, so the totals are
                            // accumulated in 64-bit arithmetic.
                            aQuery += "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "ADM A ";

                            // DISTINCT reduces JSI to one row per ADMNO/ISDISREG pair, so repeated
                            // JSI rows do not multiply the TSUNABI amounts in the sums.
                            aQuery += "INNER JOIN (SELECT DISTINCT ADMNO, ISDISREG FROM JSI" + ct.ToString() + ") JS ";
                            aQuery += "ON A.ADMNO = JS.ADMNO ";
                            // Only ISDISREG values whose third character is '1' or '2' join. This
                            // also means the CASE expressions in the summary query never reach
                            // their ELSE branch.
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";

                            aQuery += "INNER JOIN TSUNABI" + ct.ToString() + " T ";
                            aQuery += "ON A.ADMNO = T.ADMNO ";
                            // The UDEPT test sits in the join condition. For an inner join this
                            // filters the same way a WHERE test would.
                            aQuery += "AND (A.UDEPT = '1' OR A.UDEPT = '2') ";

                            // The LEFT joins keep rows that have no PATIENT or PATIENT1 match;
                            // those columns then come back null.
                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON A.CNO = P.CNO ";

                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";

                            aQuery += "WHERE ";

                            // Limits the rows to doctors whose USERINFO.YOYANGNUM equals that of
                            // the current UserId. The same lookup is repeated in every block.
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

                            // The date range is applied to the ADM column named by
                            // m_Condi.AddVal1, because JS here is the DISTINCT derived table
                            // holding only ADMNO and ISDISREG. For an AddVal1 of "X", the fragment
                            // becomes "AND A.X >= ...".
                            aQuery += aDuration.Replace("JS.JSDATE", "A." + m_Condi.AddVal1);
                            // Replace changes every "JS" in the clinic fragment to "A"; for
                            // example, "AND JS.DOCTORUID = ..." becomes "AND A.DOCTORUID = ...",
                            // so the restriction is tested on ADM columns.
                            aQuery += aSubCondi.Replace("JS","A");

                            // m_SubQuery still refers to JS.ISDISREG, which the derived table does
                            // supply.
                            aQuery += m_SubQuery;
                            // m_Filter is placed last in WHERE, directly before GROUP BY.
                            aQuery += m_Filter;

                            aQuery += "GROUP BY P.CNO, P.PATIENT, ";
                            aQuery += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI";
                            aQuery += ", P.TEL, P.ADDRESS, P1.TEL2 ";

                            // Appends the outpatient half for the same year. Both halves list the
                            // same number of columns in the same order, which UNION ALL requires.
                            aQuery += "UNION ALL ";

                            aQuery += "SELECT ";
                            aQuery += "P.CNO, ";
                            aQuery += "P.PATIENT, ";
                            aQuery += "'외래' AS OUTIN, ";
                            if (YSRQueryCom.UsingRegiMasking())
                                aQuery += "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            else
                                aQuery += "P.PREGI AS PREGI, ";

                            aQuery += "P.TEL, ";
                            aQuery += "P1.TEL2, ";
                            aQuery += "P.ADDRESS, ";
                            aQuery += "SUM(cast(T.TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            // The JSO table is used directly here, so aDuration and aSubCondi
                            // apply unchanged to its JS columns.
                            aQuery += "JSO" + ct.ToString() + " JS ";

                            // Outpatient rows join on WNO. The UDEPT and ISDISREG filters are
                            // again placed in the join condition.
                            aQuery += "INNER JOIN TSUNABO" + ct.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "AND (JS.UDEPT = '1' OR JS.UDEPT = '2') ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";


                            aQuery += "LEFT OUTER  JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";

                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";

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

                            aQuery += aDuration;
                            aQuery += aSubCondi;
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;

                            aQuery += "GROUP BY P.CNO, P.PATIENT, ";
                            aQuery += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI";
                            aQuery += ", P.TEL, P.ADDRESS, P1.TEL2 ";
                        }
                        else
                        {
                            // Summary mode: the inner query yields one row per group label and
                            // patient (CNT) for each half. The outer query regroups them, so a
                            // patient found in both halves becomes a single row.
                            aQuery += "SELECT ";
                            aQuery += "CSWGUBUN, ";
                            // PACNT is the constant 1 on each label-and-patient row, and
                            // CombineQuery turns it into a patient count.
                            aQuery += "1 AS PACNT, CNT, ";
                            aQuery += "SUM(cast(TOTJINRYOBI as BIGINT)) AS SUMTOTJINRYOBI, ";
                            aQuery += "SUM(cast(CHUNGGU as BIGINT)) AS SUMCHUNGGU, ";
                            aQuery += "SUM(cast(BONNGY as BIGINT)) AS SUMBONNGY, ";
                            aQuery += "SUM(cast(BONGY as BIGINT)) AS SUMBONGY, ";
                            aQuery += "SUM(cast(RECVMONEY as BIGINT)) AS SUMRECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "( ";
                            aQuery += "SELECT ";
                            aQuery += "( ";
                            // Maps the third ISDISREG character to '차상위 1종' or '차상위 2종'. These are
                            // the exact texts InitDataValue maps to detail filters, as is the
                            // total row's '합계'.
                            aQuery += "CASE ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '1' ";
                            aQuery += "THEN '차상위 1종' ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '2' ";
                            aQuery += "THEN '차상위 2종' ";
                            aQuery += "ELSE ";
                            aQuery += "JS.ISDISREG END ";
                            aQuery += ") AS CSWGUBUN, ";
                            // CNT carries the patient number. CombineQuery reads it only to tell
                            // patients apart and does not copy it into the list's table.
                            aQuery += "A.CNO AS CNT, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "ADM A ";

                            aQuery += "INNER JOIN (SELECT DISTINCT ADMNO, ISDISREG FROM JSI" + ct.ToString() + ") JS ";
                            aQuery += "ON A.ADMNO = JS.ADMNO ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";

                            aQuery += "INNER JOIN TSUNABI" + ct.ToString() + " T ";
                            aQuery += "ON A.ADMNO = T.ADMNO ";
                            aQuery += "AND (A.UDEPT = '1' OR A.UDEPT = '2') ";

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

                            // Same rewrites as in the detail block: the dates go to A.<AddVal1>
                            // and the clinic columns go to A.
                            aQuery += aDuration.Replace("JS.JSDATE", "A." + m_Condi.AddVal1);
                            aQuery += aSubCondi.Replace("JS", "A");
                            
                            aQuery += m_Filter;
                            // Groups per label and patient inside this half. Grouping is by the
                            // same two output names the outer query uses.
                            aQuery += "GROUP BY CSWGUBUN, CNT ";

                            aQuery += "UNION ALL ";

                            aQuery += "SELECT ";
                            aQuery += "( ";
                            aQuery += "CASE ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '1' ";
                            aQuery += "THEN '차상위 1종' ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '2' ";
                            aQuery += "THEN '차상위 2종' ";
                            aQuery += "ELSE JS.ISDISREG ";
                            aQuery += "END ";
                            aQuery += ") AS CSWGUBUN, ";
                            aQuery += "JS.CNO AS CNT, ";
                            aQuery += "SUM(cast(T.TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "JSO" + ct.ToString() + " JS ";

                            aQuery += "INNER JOIN TSUNABO" + ct.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "AND (JS.UDEPT = '1' OR JS.UDEPT = '2') ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";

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

                            // The outpatient half of the summary applies the date and clinic
                            // fragments unchanged to JSO's JS columns.
                            aQuery += aDuration;
                            aQuery += aSubCondi;
                            aQuery += m_Filter;

                            aQuery += "GROUP BY CSWGUBUN, CNT ";
                            // Alias for the derived table in the outer scope. It is separate from
                            // the ADM alias A used inside the inner query.
                            aQuery += ") AS A ";
                            aQuery += "GROUP BY CSWGUBUN,CNT ";

                        }

                    }
                    else if (m_Condi.OutIn == enOutIn.In) //입원
                    {
                        // Inpatient only: the ADM/JSI/TSUNABI half of the All branch on its own,
                        // in both modes.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT ";
                            aQuery += "P.CNO, ";
                            aQuery += "P.PATIENT, ";
                            aQuery += "'입원' AS OUTIN, ";
                            if (YSRQueryCom.UsingRegiMasking())
                                aQuery += "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            else
                                aQuery += "P.PREGI AS PREGI, ";

                            aQuery += "P.TEL, ";
                            aQuery += "P1.TEL2, ";
                            aQuery += "P.ADDRESS, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "ADM A ";

                            aQuery += "INNER JOIN (SELECT DISTINCT ADMNO, ISDISREG FROM JSI" + ct.ToString() + ") JS ";
                            aQuery += "ON A.ADMNO = JS.ADMNO ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";

                            aQuery += "INNER JOIN TSUNABI" + ct.ToString() + " T ";
                            aQuery += "ON A.ADMNO = T.ADMNO ";
                            aQuery += "AND (A.UDEPT = '1' OR A.UDEPT = '2') ";

                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON A.CNO = P.CNO ";

                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";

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

                            aQuery += aDuration.Replace("JS.JSDATE", "A." + m_Condi.AddVal1);
                            aQuery += aSubCondi.Replace("JS", "A");

                            aQuery += m_SubQuery;
                            aQuery += m_Filter;

                            aQuery += "GROUP BY P.CNO, P.PATIENT, ";
                            aQuery += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI";
                            aQuery += ", P.TEL, P.ADDRESS, P1.TEL2 ";
                        }
                        else
                        {
                            // Inpatient summary keeps the same wrapper shape and column order as
                            // the All branch, so CombineQuery can read it the same way.
                            aQuery += "SELECT ";
                            aQuery += "CSWGUBUN, ";
                            aQuery += "1 AS PACNT, CNT, ";
                            aQuery += "SUM(cast(TOTJINRYOBI as BIGINT)) AS SUMTOTJINRYOBI, ";
                            aQuery += "SUM(cast(CHUNGGU as BIGINT)) AS SUMCHUNGGU, ";
                            aQuery += "SUM(cast(BONNGY as BIGINT)) AS SUMBONNGY, ";
                            aQuery += "SUM(cast(BONGY as BIGINT)) AS SUMBONGY, ";
                            aQuery += "SUM(cast(RECVMONEY as BIGINT)) AS SUMRECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "( ";
                            aQuery += "SELECT ";
                            aQuery += "( ";
                            aQuery += "CASE ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '1' ";
                            aQuery += "THEN '차상위 1종' ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '2' ";
                            aQuery += "THEN '차상위 2종' ";
                            aQuery += "ELSE JS.ISDISREG ";
                            aQuery += "END ";
                            aQuery += ") AS CSWGUBUN, ";
                            aQuery += "A.CNO AS CNT, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "ADM A ";

                            aQuery += "INNER JOIN (SELECT DISTINCT ADMNO, ISDISREG FROM JSI" + ct.ToString() + ") JS ";
                            aQuery += "ON A.ADMNO = JS.ADMNO ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";

                            aQuery += "INNER JOIN TSUNABI" + ct.ToString() + " T ";
                            aQuery += "ON A.ADMNO = T.ADMNO ";
                            aQuery += "AND (A.UDEPT = '1' OR A.UDEPT = '2') ";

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

                            // Same ADM rewrites of the date and clinic fragments as in the All
                            // branch.
                            aQuery += aDuration.Replace("JS.JSDATE", "A." + m_Condi.AddVal1);
                            aQuery += aSubCondi.Replace("JS", "A");

                            aQuery += m_Filter;
                            aQuery += "GROUP BY CSWGUBUN, CNT ";

                            aQuery += ") AS A ";
                            aQuery += "GROUP BY CSWGUBUN,CNT ";
                        }

                    }
                    else
                    {
                        // Any OutIn other than All or In takes the outpatient-only path, built on
                        // JSO and TSUNABO.
                        if (m_SubQuery != string.Empty)
                        {
                            aQuery += "SELECT ";
                            aQuery += "P.CNO, ";
                            aQuery += "P.PATIENT, ";
                            aQuery += "'외래' AS OUTIN, ";
                            if (YSRQueryCom.UsingRegiMasking())
                                aQuery += "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            else
                                aQuery += "P.PREGI AS PREGI, ";

                            aQuery += "P.TEL, ";
                            aQuery += "P1.TEL2, ";
                            aQuery += "P.ADDRESS, ";
                            aQuery += "SUM(cast(T.TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "JSO" + ct.ToString() + " JS ";

                            aQuery += "INNER JOIN TSUNABO" + ct.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "AND (JS.UDEPT = '1' OR JS.UDEPT = '2') ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";


                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";

                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";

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

                            // Fragments apply unchanged to the JSO columns, followed by the
                            // sub-query condition and then the filter.
                            aQuery += aDuration;
                            aQuery += aSubCondi;
                            aQuery += m_SubQuery;
                            aQuery += m_Filter;

                            aQuery += "GROUP BY P.CNO, P.PATIENT, ";
                            aQuery += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI";
                            
                            aQuery += ", P.TEL, P.ADDRESS, P1.TEL2 ";
                        }
                        else
                        {
                            // Outpatient summary: the wrapper has a single inner query, and the
                            // outer GROUP BY matches the other branches.
                            aQuery += "SELECT ";
                            aQuery += "CSWGUBUN, ";
                            aQuery += "1 AS PACNT, CNT, ";
                            aQuery += "SUM(cast(TOTJINRYOBI as BIGINT)) AS SUMTOTJINRYOBI, ";
                            aQuery += "SUM(cast(CHUNGGU as BIGINT)) AS SUMCHUNGGU, ";
                            aQuery += "SUM(cast(BONNGY as BIGINT)) AS SUMBONNGY, ";
                            aQuery += "SUM(cast(BONGY as BIGINT)) AS SUMBONGY, ";
                            aQuery += "SUM(cast(RECVMONEY as BIGINT)) AS SUMRECVMONEY ";
                            
                            aQuery += "FROM ";
                            aQuery += "( ";
                            aQuery += "SELECT ";
                            aQuery += "( ";
                            aQuery += "CASE ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '1' ";
                            aQuery += "THEN '차상위 1종' ";
                            aQuery += "WHEN SUBSTRING(JS.ISDISREG,3,1) = '2' ";
                            aQuery += "THEN '차상위 2종' ";
                            aQuery += "ELSE JS.ISDISREG ";
                            aQuery += "END ";
                            aQuery += ") AS CSWGUBUN, ";
                            aQuery += "JS.CNO AS CNT, ";
                            aQuery += "SUM(cast(T.TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, ";
                            aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                            aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                            aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                            aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY ";

                            aQuery += "FROM ";
                            aQuery += "JSO" + ct.ToString() + " JS ";

                            aQuery += "INNER JOIN TSUNABO" + ct.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "AND (JS.UDEPT = '1' OR JS.UDEPT = '2') ";
                            aQuery += "AND ( (SUBSTRING(JS.ISDISREG,3,1) = '1') OR (SUBSTRING(JS.ISDISREG,3,1) = '2') ) ";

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

                            aQuery += aDuration;
                            aQuery += aSubCondi;
                            aQuery += m_Filter;

                            aQuery += "GROUP BY CSWGUBUN, CNT ";

                            aQuery += ") AS A ";
                            aQuery += "GROUP BY CSWGUBUN,CNT ";
                        }
                    }

                    // UNION ALL goes between year blocks but not after the last one, so N years
                    // produce N-1 separators.
                    if (ct < aEndYear)
                    {
                        aQuery += "UNION ALL ";
                    }
                }
                // 집계는 구분 안에서 환자(CNT)별로 붙여 세어야 한 환자를 한 번만 센다
                aQuery += m_SubQuery != string.Empty ? "ORDER BY 1 " : "ORDER BY 1, 3 ";

                // Both clears run before filling. This stops repeated loads from accumulating rows
                // and lets the fold routines count their added rows from index 0.
                m_DataSet.Clear();
                m_IncomeCSWInfoList.DataTable.Clear();

                // The same mode flag that chose the SELECT shape chooses the fold routine. Each
                // routine reads only the columns its query shape returns.
                if (m_SubQuery != string.Empty)
                {
                    CombineQuery1(aQuery);
                }
                else
                {
                    CombineQuery(aQuery);
                }

                // SetColsCaption runs only after the table has been refilled. ExecuteLoad and
                // ExecuteLoadSub copy DataColumn captions into the grid after this returns.
                if (m_IncomeCSWInfoList.Count >= 0)
                {
                    m_IncomeCSWInfoList.SetColsCaption();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Reached only when m_DataSet is null.
            return false;
        }

        /// <summary>
        /// Folds the summary rows, sorted by label then patient, into one list row per label and
        /// appends a '합계' row. It depends on that order: a row merges only with the row directly
        /// before it, and the patient count grows only when CNT differs from the previous row's
        /// CNT.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            // aCGubun and aCNT remember the previous result row. They start empty, and the labels
            // are never empty, so the first row opens a new list row.
            string aCGubun = string.Empty;
            // Number of list rows added so far, so i - 1 is the latest one.
            int i = 0;
            string aCNT = string.Empty;

            // Runs the whole UNION ALL query in one call and folds the returned table here.
            DataTable myTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            for (int ct = 0; ct < myTable.Rows.Count; ct++)
            {
                DataRow myRow = myTable.Rows[ct];

                // Same label as the previous row, so add into the latest list row. Trace: rows
                // (1종, CNT 100, 5000), (1종, 100, 3000) from a second year block, (1종, 200, 2000)
                // and (2종, 300, 1000) give a 1종 row with PACNT 2 and SUMTOTJINRYOBI 10000, then a
                // 2종 row with PACNT 1 and 1000.
                if (aCGubun == myRow["CSWGUBUN"].ToString())
                {
                    UBDataRowInfo aItem = m_IncomeCSWInfoList.GetItem(i - 1);

                    // PACNT grows only when the patient changes, so the same patient returned by
                    // two year blocks is counted once.
                    if (aCNT != myRow["CNT"].ToString())
                    {
                        // Values are read back, added as double and written back as strings; for
                        // example, "1" plus 1 becomes "2".
                        aItem.SetValue(IncomeCSWInfoList.PACNT, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.PACNT)) + Convert.ToDouble(myRow["PACNT"])));
                    }
                    
                    // Amounts are summed on every row, including repeats of the same patient,
                    // since each repeated row carries its own sums.
                    aItem.SetValue(IncomeCSWInfoList.SUMTOTJINRYOBI, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMTOTJINRYOBI)) + Convert.ToDouble(myRow["SUMTOTJINRYOBI"])));
                    aItem.SetValue(IncomeCSWInfoList.SUMCHUNGGU, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMCHUNGGU)) + Convert.ToDouble(myRow["SUMCHUNGGU"])));
                    aItem.SetValue(IncomeCSWInfoList.SUMBONNGY, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMBONNGY)) + Convert.ToDouble(myRow["SUMBONNGY"])));
                    aItem.SetValue(IncomeCSWInfoList.SUMBONGY, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMBONGY)) + Convert.ToDouble(myRow["SUMBONGY"])));
                    aItem.SetValue(IncomeCSWInfoList.SUMRECVMONEY, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMRECVMONEY)) + Convert.ToDouble(myRow["SUMRECVMONEY"])));
                }
                else
                {
                    // New label: copy this row's values. CNT is not stored.
                    DataRow aNewRow = m_IncomeCSWInfoList.DataTable.NewRow();
                    aNewRow[IncomeCSWInfoList.CSWGUBUN.ColumnName] = myRow["CSWGUBUN"].ToString();
                    aNewRow[IncomeCSWInfoList.PACNT.ColumnName] = myRow["PACNT"].ToString();
                    aNewRow[IncomeCSWInfoList.SUMTOTJINRYOBI.ColumnName] = myRow["SUMTOTJINRYOBI"].ToString();
                    aNewRow[IncomeCSWInfoList.SUMCHUNGGU.ColumnName] = myRow["SUMCHUNGGU"].ToString();
                    aNewRow[IncomeCSWInfoList.SUMBONNGY.ColumnName] = myRow["SUMBONNGY"].ToString();
                    aNewRow[IncomeCSWInfoList.SUMBONGY.ColumnName] = myRow["SUMBONGY"].ToString();
                    aNewRow[IncomeCSWInfoList.SUMRECVMONEY.ColumnName] = myRow["SUMRECVMONEY"].ToString();
                    m_IncomeCSWInfoList.DataTable.Rows.Add(aNewRow);
                    i++;
                }

                // Updated after either branch, so the next row is compared against this one.
                aCGubun = myRow["CSWGUBUN"].ToString();
                aCNT = myRow["CNT"].ToString();

            }

            // Grand totals are taken from the merged list rows before the total row is added, so
            // the total row does not count itself.
            double aTOTALJINRYOBI = 0.0;
            double aCHUNGGU = 0.0;
            double aBONNGY = 0.0;
            double aBONGY = 0.0;
            double aRECVMONEY = 0.0;
            int aPACNT = 0;
            for (int ct = 0; ct < m_IncomeCSWInfoList.DataTable.Rows.Count; ct++)
            {
                UBDataRowInfo aItem = m_IncomeCSWInfoList.GetItem(ct);
                aTOTALJINRYOBI += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMTOTJINRYOBI));
                aCHUNGGU += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMCHUNGGU));
                aBONNGY += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMBONNGY));
                aBONGY += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMBONGY));
                aRECVMONEY += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.SUMRECVMONEY));
                // Patient counts from each label row are added together, so a patient listed under
                // both labels counts once under each.
                aPACNT += Convert.ToInt32(aItem.GetValue(IncomeCSWInfoList.PACNT));
            }


            // The total row is appended last, with '합계' in the group column and the sums computed
            // above.
            DataRow myNewRow = m_IncomeCSWInfoList.DataTable.NewRow();
            myNewRow[IncomeCSWInfoList.CSWGUBUN.ColumnName] = "합계";
            myNewRow[IncomeCSWInfoList.SUMTOTJINRYOBI.ColumnName] = Convert.ToString(aTOTALJINRYOBI);
            myNewRow[IncomeCSWInfoList.SUMCHUNGGU.ColumnName] = Convert.ToString(aCHUNGGU);
            myNewRow[IncomeCSWInfoList.SUMBONNGY.ColumnName] = Convert.ToString(aBONNGY);
            myNewRow[IncomeCSWInfoList.SUMBONGY.ColumnName] = Convert.ToString(aBONGY);
            myNewRow[IncomeCSWInfoList.SUMRECVMONEY.ColumnName] = Convert.ToString(aRECVMONEY);
            myNewRow[IncomeCSWInfoList.PACNT.ColumnName] = Convert.ToString(aPACNT);
            m_IncomeCSWInfoList.DataTable.Rows.Add(myNewRow);
            
        }

        /// <summary>
        /// Detail counterpart of CombineQuery: merges consecutive rows with the same CNO, which
        /// ORDER BY 1 makes adjacent, then appends a '합계' row holding the amount totals.
        /// </summary>
        private void CombineQuery1(string aQuery)
        {

            DataTable myTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            double aTOTALJINRYOBI = 0.0;
            double aCHUNGGU = 0.0;
            double aBONNGY = 0.0;
            double aBONGY = 0.0;
            double aRECVMONEY = 0.0;

            // Previous CNO. It starts empty, so a first row with a non-empty CNO opens a new list
            // row.
            string aCNO = string.Empty;
            int i = 0;

            for (int ct = 0; ct < myTable.Rows.Count; ct++)
            {
                DataRow myRow = myTable.Rows[ct];


                // Same patient as the previous row, e.g. the inpatient and outpatient halves or
                // two year blocks: CNO 100 with 5000 and again with 2000 becomes one row with
                // TOTJINRYOBI 7000. The descriptive columns, including OUTIN, are kept from
                // whichever of the equal rows the database returned first.
                if (aCNO == myRow["CNO"].ToString())
                {
                    UBDataRowInfo aItem = m_IncomeCSWInfoList.GetItem(i - 1);

                    aItem.SetValue(IncomeCSWInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.TOTJINRYOBI)) + Convert.ToDouble(myRow["TOTJINRYOBI"])));
                    aItem.SetValue(IncomeCSWInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.CHUNGGU)) + Convert.ToDouble(myRow["CHUNGGU"])));
                    aItem.SetValue(IncomeCSWInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.BONNGY)) + Convert.ToDouble(myRow["BONNGY"])));
                    aItem.SetValue(IncomeCSWInfoList.BONGY, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.BONGY)) + Convert.ToDouble(myRow["BONGY"])));
                    aItem.SetValue(IncomeCSWInfoList.RECVMONEY, Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.RECVMONEY)) + Convert.ToDouble(myRow["RECVMONEY"])));

                }
                else
                {
                    // New patient: every descriptive column is taken from this first row.
                    DataRow aNewRow = m_IncomeCSWInfoList.DataTable.NewRow();
                    aNewRow[IncomeCSWInfoList.CNO.ColumnName] = myRow["CNO"].ToString();
                    aNewRow[IncomeCSWInfoList.PATIENT.ColumnName] = myRow["PATIENT"].ToString();
                    aNewRow[IncomeCSWInfoList.PREGI.ColumnName] = myRow["PREGI"].ToString();
                    aNewRow[IncomeCSWInfoList.TEL.ColumnName] = myRow["TEL"].ToString();
                    aNewRow[IncomeCSWInfoList.ADDRESS.ColumnName] = myRow["ADDRESS"].ToString();
                    aNewRow[IncomeCSWInfoList.OUTIN.ColumnName] = myRow["OUTIN"].ToString();
                    aNewRow[IncomeCSWInfoList.TEL2.ColumnName] = myRow["TEL2"].ToString();
                    aNewRow[IncomeCSWInfoList.TOTJINRYOBI.ColumnName] = myRow["TOTJINRYOBI"].ToString();
                    aNewRow[IncomeCSWInfoList.CHUNGGU.ColumnName] = myRow["CHUNGGU"].ToString();
                    aNewRow[IncomeCSWInfoList.BONNGY.ColumnName] = myRow["BONNGY"].ToString();
                    aNewRow[IncomeCSWInfoList.BONGY.ColumnName] = myRow["BONGY"].ToString();
                    aNewRow[IncomeCSWInfoList.RECVMONEY.ColumnName] = myRow["RECVMONEY"].ToString();
                    m_IncomeCSWInfoList.DataTable.Rows.Add(aNewRow);
                    i++;
                }

                // Updated after either branch, so the next row is compared against this one.
                aCNO = myRow["CNO"].ToString();
            }

            // Totals are built from the merged rows. Detail mode has no patient-count column to
            // sum.
            for (int ct = 0; ct < m_IncomeCSWInfoList.DataTable.Rows.Count; ct++)
            {
                UBDataRowInfo aItem = m_IncomeCSWInfoList.GetItem(ct);
                aTOTALJINRYOBI += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.TOTJINRYOBI));
                aCHUNGGU += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.CHUNGGU));
                aBONNGY += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.BONNGY));
                aBONGY += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.BONGY));
                aRECVMONEY += Convert.ToDouble(aItem.GetValue(IncomeCSWInfoList.RECVMONEY));             
            }


            DataRow myNewRow = m_IncomeCSWInfoList.DataTable.NewRow();
            // The total row puts '합계' in the CNO column and sets the text columns to empty
            // strings, so those cells are blank rather than DBNull.
            myNewRow[IncomeCSWInfoList.CNO.ColumnName] = "합계";
            myNewRow[IncomeCSWInfoList.PATIENT.ColumnName] = "";
            myNewRow[IncomeCSWInfoList.PREGI.ColumnName] = "";
            myNewRow[IncomeCSWInfoList.TEL.ColumnName] = "";
            myNewRow[IncomeCSWInfoList.ADDRESS.ColumnName] = "";
            myNewRow[IncomeCSWInfoList.OUTIN.ColumnName] = "";
            myNewRow[IncomeCSWInfoList.TEL2.ColumnName] = "";
            myNewRow[IncomeCSWInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(aTOTALJINRYOBI);
            myNewRow[IncomeCSWInfoList.CHUNGGU.ColumnName] = Convert.ToString(aCHUNGGU);
            myNewRow[IncomeCSWInfoList.BONNGY.ColumnName] = Convert.ToString(aBONNGY);
            myNewRow[IncomeCSWInfoList.BONGY.ColumnName] = Convert.ToString(aBONGY);
            myNewRow[IncomeCSWInfoList.RECVMONEY.ColumnName] = Convert.ToString(aRECVMONEY);
            m_IncomeCSWInfoList.DataTable.Rows.Add(myNewRow);

        }
     

        #endregion
    }
}
