/*
 * Builds SQL for one statistic over orders with SMETHOD 2 or 4, runs it through YSRConnect, and
 * folds the rows into the DataTable of a JinryoNGYInfoList at one of three levels: one row per
 * item code, one row per day for a chosen item, or one row per order for a chosen day. The
 * constructors store the condition, the grid and the drill-down keys, then InitDataValue turns
 * them into SQL fragments kept in fields. Each Execute method calls LoadData, which builds one
 * select per year from OutQuery and InQuery, joins them with UNION ALL, and passes the text to the
 * matching CombineQuery method. After loading, the Execute method binds the grid to the DataSet,
 * hides every column, shows only the permitted ones, and applies widths read from an ini file.
 * LoadData, OutQuery and InQuery each choose the level by testing whether m_SubQuery and
 * m_DetailQuery are empty, so those two fields must not change between the query build and the
 * fill.
 */
using System.Windows.Forms;
using System;
using System.Data;
using System.Drawing;

using System.Text;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Builds and fills one of three grid levels for the same statistic: the item-code summary, a
    /// per-day breakdown of one item, or a per-patient list for one day. Which level runs is chosen
    /// only by whether m_SubQuery and m_DetailQuery are empty after InitDataValue.
    /// </summary>
    public class JinryoNGYManager
    {
        /// <summary>
        /// Each manager keeps its own query fragments, grid and condition.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Holds the day key for the detail level, and after InitDataValue an SQL AND clause for
        /// one day or for the whole duration. The query builders treat a load as the detail level
        /// only when this and m_SubQuery are both non-empty.
        /// </summary>
        private string m_DetailQuery = string.Empty;
        /// <summary>
        /// The grid that each Execute method binds to m_DataSet and then formats column by column.
        /// </summary>
        private C1FlexGrid m_Grid;
        /// <summary>
        /// The search condition. It supplies dates, user, department, clinic filter, in/out choice,
        /// AddVal1 and StatId, and it is also passed to GetColumnAuth and to the info list.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Static, so every manager names its DataSet the same way.
        /// </summary>
        private static string m_DataSetName = "NGYInfoSet";

        /// <summary>
        /// Wraps the result table. It is created in InitDataValue, and only the CombineQuery
        /// methods add rows to it.
        /// </summary>
        private JinryoNGYInfoList m_JinryoNGYInfoList = null;
        /// <summary>
        /// The DataSet that owns the list's table. Each Execute method sets it as the grid's
        /// DataSource.
        /// </summary>
        private DataSet m_DataSet = null;
        /// <summary>
        /// Absolute path of the shared ini file. InitDataValue sets it, and it is read for column
        /// widths and handed to the info list.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Calendar years of the condition's start and end dates. LoadData loops over every year
        /// between them, both ends included.
        /// </summary>
        private int aStartYear;
        private int aEndYear;

        /// <summary>
        /// Clinic, room or doctor filter, written with the JS alias. InQuery rewrites the alias to
        /// A.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// Inclusive date-range clause on JS.JSDATE. Every select uses it, and the detail level
        /// reuses it for the total row.
        /// </summary>
        private string aDuration;
        /// <summary>
        /// Department clause, or empty when every department is chosen.
        /// </summary>
        private string aUDept;
        /// <summary>
        /// Passed to YSRTrTable.SetFACECODE when the summary-level select is built.
        /// </summary>
        private string aSetFACECode;

        /// <summary>
        /// Result of YSRTrTable.IsExistFACECodeInBASECODE, read once per manager in InitDataValue.
        /// </summary>
        private bool aIsExistFACECodeInBaseCode;

        /// <summary>
        /// The BUNUPGUBUN clause chosen from AddVal1. It is empty or a single space when no in/out
        /// filter applies.
        /// </summary>
        private string aAddVal1 = string.Empty;

        //기본 매니져 생성자
        public JinryoNGYManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            // Summary level. Both keys are empty, so LoadData sorts by TRCODE and calls
            // CombineQuery1.
            m_Condi = aCondi;
            m_Grid = aGrid;
            // Both keys are reset so that InitDataValue sees the summary level.
            m_SubQuery = string.Empty;
            m_DetailQuery = string.Empty;

            InitDataValue();
        }

        //서브 매니져 생성자
        public JinryoNGYManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            // Sub level. aSubQuery is the key of a summary row, either "합계" or an item code with
            // an optional "|first/last" date part.
            m_Condi = aCondi;
            m_Grid = aGrid;
            // Stored raw here. InitDataValue replaces it with the SQL clause before any query is
            // built.
            m_SubQuery = aSubQuery;
            m_DetailQuery = string.Empty;

            InitDataValue();
        }

        //디테일 매니져 생성자
        public JinryoNGYManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
        {
            // Detail level. aDatailQuery is the JSDATE text of a day row, of which only the first
            // 10 characters are used, or "합계".
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_DetailQuery = aDatailQuery;

            InitDataValue();
        }

        //데이터 참조 속성
        public JinryoNGYInfoList JinryoNGYInfoList
        {
            get
            {
                // The same list object is kept for the manager's lifetime. Each LoadData call
                // clears its rows and refills them.
                return m_JinryoNGYInfoList;
            }
        }

        //데이터셋 참조 속성
        public DataSet DataSet
        {
            get
            {
                // Bound as the grid's DataSource, with the list's table as DataMember.
                return m_DataSet;
            }
        }

        //전역변수 초기값 설정
        void InitDataValue()
        {
            #region 공용ini 절대 주소 값 설정
            // Finds the last backslash in the startup path so that the final folder can be cut
            // off. For example, a startup path of X:\App\Bin leaves X:\App\ after the Remove, and
            // appending the file name gives X:\App\windows\FStat_C.ini.
            int iPathLength = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);

            // Remove starts right after the backslash and takes every remaining character, so the
            // trailing backslash is kept for the append below.
            m_IniFile = Application.StartupPath.Remove(iPathLength + 1, Application.StartupPath.Length - iPathLength - 1);
            m_IniFile = m_IniFile + @"windows\FStat_C.ini";
            #endregion

            // A fresh DataSet is made for every manager, so the three levels never share rows.
            m_DataSet = new DataSet(m_DataSetName);
            m_JinryoNGYInfoList = new JinryoNGYInfoList(m_DataSet, m_Condi, m_IniFile);

            // Each year from the start year to the end year is queried from its own yearly tables.
            // For example, a range from 2019-12-20 to 2021-01-05 reads the 2019, 2020 and 2021
            // tables.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both bounds are inclusive, and the dates are quoted as the text held in the
            // condition.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // The enum value is one above the stored UDEPT code, so 1 is subtracted before the
            // comparison.
            if (m_Condi.UDept != enUDept.All)
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            else
                aUDept = string.Empty;

            // For 진료과별, the room must be one of the PCIDs whose YOYANGNUM equals that of the
            // signed-in user's USERINFO row with the given SUBJECT. For 진료실별 the room itself is
            // compared, and for 담당의별 the doctor id is compared.
            if (m_Condi.Cli == enCli.진료과별)
            {
                // The inner lookup uses "=", so it expects the USERINFO query to return at most
                // one YOYANGNUM.
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            else if (m_Condi.Cli == enCli.담당의별)
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue) + " ";
            else
                aSubCondi = string.Empty;

            // A drill-down key of "합계" (the total row) means no item filter. A single space keeps
            // m_SubQuery non-empty, so the sub or detail level is still chosen.
            if (m_SubQuery == "합계")
                m_SubQuery = " ";
            else if (m_SubQuery != "")
            {
                // The expected key form is "TRCODE|start/end", taken from the BEGINDATE column of
                // the summary row. The date part is optional, and without it only the item code
                // filters.
                string[] aSubGrp1 = m_SubQuery.Split('|');
                string[] aSubGrp2 = null;

                // The part before the first '|' always becomes the item-code clause. For example,
                // "A123|2021-03-01/2021-03-20" gives TRCODE 'A123' and a JSDATE range from
                // 2021-03-01 to 2021-03-20.
                m_SubQuery = "AND TR.TRCODE = " + UBString.QuotedStr(aSubGrp1[0]) + " ";

                if (aSubGrp1.Length > 1)
                {
                    // The date part is split on '/'. The first piece is the lower bound and the
                    // second is the upper bound.
                    aSubGrp2 = aSubGrp1[1].Split('/');

                    // A key ending in "|" with nothing after it adds no date clause, so only the
                    // item code filters.
                    if (aSubGrp1[1] != "" && aSubGrp1[1] != null)
                    {
                        // These bounds are added after aDuration, so the rows must satisfy both
                        // the search range and the item's own first/last range.
                        m_SubQuery += "AND JS.JSDATE >= " + UBString.QuotedStr(aSubGrp2[0]) + " ";
                        m_SubQuery += "AND JS.JSDATE <= " + UBString.QuotedStr(aSubGrp2[1]) + " ";
                    }
                }
            }

            // When the detail is opened from the total row, the whole duration is repeated instead
            // of a single day. Otherwise only the first 10 characters, the date part of the JSDATE
            // text, are used.
            if (m_DetailQuery == "합계")
                m_DetailQuery = aDuration;
            else if (m_DetailQuery != "")
                m_DetailQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_DetailQuery.Substring(0, 10)) + " ";

            // If AddVal1 matches none of the three values, there is no in/out filter.
            if (m_Condi.AddVal1 == "원내")
                aAddVal1 = "AND ST.BUNUPGUBUN = '0' ";
            else if (m_Condi.AddVal1 == "원외")
                aAddVal1 = "AND ST.BUNUPGUBUN = '1' ";
            else if (m_Condi.AddVal1 == "전체")
                aAddVal1 = " ";
            else
                aAddVal1 = string.Empty;

            // This flag decides which of FACECODE or YCODE is shown and highlighted as the key
            // column in the summary grid.
            aIsExistFACECodeInBaseCode = YSRTrTable.IsExistFACECodeInBASECODE();
        }

        //메인그리드 로딩 쿼리 조건
        public DataTable ExecuteLoad()
        {
            // If LoadData fails, this empty table is returned. It has no columns, so the width
            // loop below does nothing.
            DataTable aDataTable = new DataTable();
            // Filled with rows of COL and AUTH that decide, by column name, which columns may be
            // shown.
            DataTable aCheckAuthTable = new DataTable();

            if (LoadData())
            {
                // The grid is bound before any column is formatted, so that the grid columns exist
                // for the loop below.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.JinryoNGYInfoList.DataTable.TableName;

                aDataTable = this.JinryoNGYInfoList.DataTable;
                // The permission table is fetched once per load and scanned for each candidate
                // column.
                aCheckAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    #region 칼럼별 속성
                    // Grid column i is set from table column i, so the loop relies on the bound
                    // grid's column order following the table's.
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aDataTable.Columns[i];
                        // Every column is first made read-only, given the caption from
                        // SetColsCaption, and hidden. Only the permission check can make a column
                        // visible again.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Amount columns get thousands separators. For example, 1234567 shows as
                        // 1,234,567.
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.TOTAMT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // A column is shown only when the permission table has a row with AUTH "1"
                        // for its name. All columns are first hidden, so a column with no
                        // permission row stays hidden.
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.FACECODE.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.YNAME.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.TOTCNT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.TOTAMT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.YCODE.ColumnName)
                        {
                            // BaseCode에 FACECODE로 처방코드가 있으면 dataColumn을 YCODE에 넣는다.
                            if (aIsExistFACECodeInBaseCode && aDataColumn.ColumnName == JinryoJsDateOrderInfoList.YCODE.ColumnName)
                                continue;

                            // BaseCode에 FACECODE로 처방코드가 없으면 dataColumn을 FACECODE에 넣는다.
                            if (!aIsExistFACECodeInBaseCode && aDataColumn.ColumnName == JinryoJsDateOrderInfoList.FACECODE.ColumnName)
                                continue;

                            // A linear scan that stops at the first row naming this column with
                            // AUTH "1". Rows with any other AUTH value are ignored.
                            for (int j = 0; j < aCheckAuthTable.Rows.Count; j++)
                            {
                                DataRow aRow = aCheckAuthTable.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                }
            }

            // This width step runs even when LoadData failed. In that case aDataTable has no
            // columns and no width is set.
            string aChangeWidth = string.Empty;
            int aWidth = 0;

            StringBuilder aRetVal = new StringBuilder(512);

            // 그리드 칼럼 폭 설정
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH",
                        "NoData", aRetVal, 512, m_IniFile);

            // The key in section ThreeGrid is StatId plus "_WIDTH". ExecuteLoadSub and
            // ExecuteLoadDetail read the same key, so one width list applies to whichever level
            // this manager shows. "NoData" is the default text returned when the key is missing.
            aChangeWidth = aRetVal.ToString();

            // A missing or blank key leaves the grid's current widths unchanged.
            if (aChangeWidth != "NoData")
            {
                if (aChangeWidth.Trim() != "")
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        // Each pass takes the next number from the list. Once one number is left,
                        // it is reused for every remaining column. For example, "80 120" gives
                        // widths 80, 120, 120, and so on.
                        int aIndexOf = aChangeWidth.IndexOf(" ", 0, aChangeWidth.Length);

                        if (aIndexOf != -1)
                        {
                            // Convert.ToInt32 throws on any token that is not an integer, so the
                            // ini value must be numbers separated by spaces.
                            aWidth = Convert.ToInt32(aChangeWidth.Substring(0, aIndexOf));
                            // Remove leaves the separating space at the front, and Trim drops it
                            // along with any further spaces. For example, "80  120" becomes "120".
                            aChangeWidth = aChangeWidth.Remove(0, aIndexOf).Trim();
                        }
                        else
                            aWidth = Convert.ToInt32(aChangeWidth);

                        // When the list has more numbers than columns, the extra numbers are never
                        // read.
                        m_Grid.Cols[i].Width = aWidth;
                    }
                }
            }

            // Highlights whichever code column is visible, following the same BaseCode rule used
            // for visibility above.
            if (aIsExistFACECodeInBaseCode)
            {
                // Columns are looked up by name here, not by index, to highlight the key column
                // chosen by the BaseCode flag.
                m_Grid.Cols[JinryoNGYInfoList.FACECODE.ColumnName].Style.BackColor = Color.LemonChiffon;
                m_Grid.Cols[JinryoNGYInfoList.FACECODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;
            }
            else
            {
                m_Grid.Cols[JinryoNGYInfoList.YCODE.ColumnName].Style.BackColor = Color.LemonChiffon;
                m_Grid.Cols[JinryoNGYInfoList.YCODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;
            }

            // Returns the list's own table, the object the grid is bound to.
            return aDataTable;
        }

        //서브그리드 로딩 쿼리 조건
        public DataTable ExecuteLoadSub()
        {
            // Follows the same steps as ExecuteLoad for the day rows made by CombineQuery2. There
            // is no FACECODE/YCODE rule, and six day columns are candidates for showing.
            DataTable aDataTable = new DataTable();
            DataTable aCheckAuthTable = new DataTable();

            // LoadData takes this path only when m_SubQuery is non-empty and m_DetailQuery is
            // empty.
            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.JinryoNGYInfoList.DataTable.TableName;

                aDataTable = this.JinryoNGYInfoList.DataTable;
                aCheckAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    #region 칼럼별 속성
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aDataTable.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // USEAMT holds summed quantity, dose times days, not money, but it gets
                        // the same thousands format as USETOTAMT.
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.USEAMT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.USETOTAMT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // These six day-level columns are the only ones that can be shown, and
                        // each still needs an AUTH "1" row.
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.JSDATE.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.USECNT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.USEAMT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.USEDAY.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.ORDERCNT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.USETOTAMT.ColumnName)
                        {
                            // The same first-match scan used in ExecuteLoad.
                            for (int j = 0; j < aCheckAuthTable.Rows.Count; j++)
                            {
                                DataRow aRow = aCheckAuthTable.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                }
            }

            // Reads the same StatId_WIDTH key as ExecuteLoad, so the widths are applied by
            // position to the day columns.
            string aChangeWidth = string.Empty;
            int aWidth = 0;

            StringBuilder aRetVal = new StringBuilder(512);

            // 그리드 칼럼 폭 설정
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH",
                        "NoData", aRetVal, 512, m_IniFile);

            aChangeWidth = aRetVal.ToString();

            if (aChangeWidth != "NoData")
            {
                if (aChangeWidth.Trim() != "")
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        // The same consume-one-number-per-column rule as ExecuteLoad. The last
                        // number repeats for the remaining columns.
                        int aIndexOf = aChangeWidth.IndexOf(" ", 0, aChangeWidth.Length);

                        if (aIndexOf != -1)
                        {
                            aWidth = Convert.ToInt32(aChangeWidth.Substring(0, aIndexOf));
                            aChangeWidth = aChangeWidth.Remove(0, aIndexOf).Trim();
                        }
                        else
                            aWidth = Convert.ToInt32(aChangeWidth);

                        m_Grid.Cols[i].Width = aWidth;
                    }
                }
            }

            // JSDATE is the drill-down key for the detail level. Its first row holds "합계" rather
            // than a date.
            m_Grid.Cols[JinryoNGYInfoList.JSDATE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[JinryoNGYInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

            // The first row is always the total row, because CombineQuery2 adds it before any day
            // row.
            return aDataTable;
        }

        //상세그리드 로딩 쿼리 조건
        public DataTable ExecuteLoadDetail()
        {
            // Same steps for the per-order rows from CombineQuery3. Here the width step sits
            // inside the success branch, and no key column is highlighted.
            DataTable aDataTable = new DataTable();
            DataTable aCheckAuthTable = new DataTable();

            // LoadData takes the detail path only when both keys are non-empty after
            // InitDataValue.
            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.JinryoNGYInfoList.DataTable.TableName;

                aDataTable = this.JinryoNGYInfoList.DataTable;
                aCheckAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    #region 칼럼별 속성
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aDataTable.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Only DUSETOTAMT gets the thousands format. DUSEAMT, a quantity, keeps
                        // the grid's default format.
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.DUSETOTAMT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        // Seven per-order columns are candidates for showing, and each still needs
                        // an AUTH "1" row.
                        if (aDataColumn.ColumnName == JinryoNGYInfoList.CNO.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.PATIENT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.DJSDATE.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.DUSEAMT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.DUSECNT.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.DUSEDAY.ColumnName
                            || aDataColumn.ColumnName == JinryoNGYInfoList.DUSETOTAMT.ColumnName)
                        {
                            // The same first-match permission scan as the other two levels.
                            for (int j = 0; j < aCheckAuthTable.Rows.Count; j++)
                            {
                                DataRow aRow = aCheckAuthTable.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                }

                // Inside the success branch, so a failed load leaves the widths untouched.
                string aChangeWidth = string.Empty;
                int aWidth = 0;

                StringBuilder aRetVal = new StringBuilder(512);

                // 그리드 칼럼 폭 설정
                CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_WIDTH",
                            "NoData", aRetVal, 512, m_IniFile);

                aChangeWidth = aRetVal.ToString();

                if (aChangeWidth != "NoData")
                {
                    if (aChangeWidth.Trim() != "")
                    {
                        for (int i = 0; i < aDataTable.Columns.Count; i++)
                        {
                            // The same width parsing as ExecuteLoad, with one number per column
                            // and the last reused.
                            int aIndexOf = aChangeWidth.IndexOf(" ", 0, aChangeWidth.Length);

                            if (aIndexOf != -1)
                            {
                                aWidth = Convert.ToInt32(aChangeWidth.Substring(0, aIndexOf));
                                aChangeWidth = aChangeWidth.Remove(0, aIndexOf).Trim();
                            }
                            else
                                aWidth = Convert.ToInt32(aChangeWidth);

                            m_Grid.Cols[i].Width = aWidth;
                        }
                    }
                }
            }

            // Returns the list's table, with one row per order and no total row.
            return aDataTable;
        }

        //데이터셋 자료 입력
        private bool LoadData()
        {
            // Starts as null. In C#, += on a null string concatenates as if it were empty, so the
            // first select needs no special case.
            string aQuery = null;


            #region 쿼리처리
            // m_DataSet is set in InitDataValue during construction, so the false result below is
            // reached only if that field is later null.
            if (m_DataSet != null)
            {
                // The per-year selects are joined with UNION ALL. When both inpatients and
                // outpatients are chosen, each year adds an inpatient and an outpatient select.
                // The ORDER BY is appended once after all of them, so it sorts the whole union.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // For example, with All chosen and the years 2020 to 2021, the text is In2020
                    // UNION ALL Out2020 UNION ALL In2021 UNION ALL Out2021.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        InQuery(i, ref aQuery);
                        aQuery += "UNION ALL ";
                        OutQuery(i, ref aQuery);
                    }

                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        InQuery(i, ref aQuery);
                    }

                    else
                    {
                        OutQuery(i, ref aQuery);
                    }

                    // The separator is added only between years, so the ORDER BY added below
                    // follows the last select directly.
                    if (i != aEndYear)
                        aQuery += "UNION ALL ";
                }


                // The sort must match the grouping in CombineQuery1 and 2. Those methods start a
                // new row only when the key changes from the previous row, so unsorted input would
                // split one item or one day into several rows.
                if (m_SubQuery != string.Empty && m_DetailQuery != string.Empty)
                    aQuery += "ORDER BY JSDATE";
                else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
                    aQuery += "ORDER BY JSDATE ";
                else if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                    aQuery += "ORDER BY TRCODE ";


                // Both are cleared so that reloading through the same manager does not add to the
                // previous rows.
                m_DataSet.Clear();
                m_JinryoNGYInfoList.DataTable.Clear();

                // The same emptiness tests as the query builders. If m_SubQuery is empty but
                // m_DetailQuery is not, no CombineQuery runs and the list stays empty.
                if (m_SubQuery != string.Empty && m_DetailQuery != string.Empty)
                    CombineQuery3(aQuery);
                else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
                    CombineQuery2(aQuery);
                else if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                    CombineQuery1(aQuery);
                #endregion

                // Count is never negative, so this always succeeds once a dataset exists. Captions
                // are set even when no rows were found.
                if (m_JinryoNGYInfoList.Count >= 0)
                {
                    // Sets the column captions that the Execute methods copy onto the grid.
                    m_JinryoNGYInfoList.SetColsCaption();
                    return true;
                }
            }

            // Reached only when no DataSet exists.
            return false;
        }

        //외래 쿼리
        private void OutQuery(int m_StartYear, ref string aQuery)
        {
            #region 외래쿼리
            // Builds one of three select shapes chosen by the keys. The columns of each shape
            // match InQuery's for the same level, so the UNION ALL stays valid. The year parameter
            // selects the yearly tables.
            if (m_SubQuery != string.Empty && m_DetailQuery != string.Empty)
            {
                aQuery += "SELECT P.CNO, P.PATIENT, ";
                aQuery += "JS.JSDATE, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, ST.BUNUPGUBUN ";
                // The table names are built from the year. For example, 2021 gives JSO2021,
                // TRO2021 and SUTAKCODEO2021.
                aQuery += "FROM JSO" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN PATIENT P ";
                aQuery += "ON JS.CNO = P.CNO ";
                aQuery += "INNER JOIN TRO" + m_StartYear.ToString() + " TR ";
                aQuery += "ON TR.WNO = JS.WNO ";
                // The LEFT join keeps orders that have no SUTAKCODE row, with a null BUNUPGUBUN.
                // An AddVal1 filter of '0' or '1' then drops them, because a null never equals a
                // value in SQL.
                aQuery += "LEFT OUTER JOIN SUTAKCODEO" + m_StartYear.ToString() + " ST ";
                aQuery += "ON TR.WNO = ST.WNO ";
                aQuery += "AND TR.ONO = ST.ONO ";
                // Only SMETHOD 2 and 4 are counted. The amount code below prices 2 with ILSUGA and
                // any other value with CGSUGA.
                aQuery += "WHERE (TR.SMETHOD = '2' OR TR.SMETHOD = '4') ";
                // Orders are limited to users who share the YOYANGNUM of the signed-in user.
                aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                aQuery += aSubCondi;
                aQuery += aUDept;
                // The item clause and the day clause come after aDuration, so every range must
                // hold at once.
                aQuery += m_SubQuery;
                aQuery += m_DetailQuery;
                aQuery += aAddVal1;
            }
            else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
            {
                // The sub level needs only date, dose, days and pricing columns, because
                // CombineQuery2 groups by JSDATE alone.
                aQuery += "SELECT JS.JSDATE, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, ST.BUNUPGUBUN ";
                aQuery += "FROM JSO" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN TRO" + m_StartYear.ToString() + " TR ";
                aQuery += "ON TR.WNO = JS.WNO ";
                aQuery += "LEFT OUTER JOIN SUTAKCODEO" + m_StartYear.ToString() + " ST ";
                aQuery += "ON TR.WNO = ST.WNO ";
                aQuery += "AND TR.ONO = ST.ONO ";
                aQuery += "WHERE (TR.SMETHOD = '2' OR TR.SMETHOD = '4') ";
                aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                aQuery += aSubCondi;
                aQuery += aUDept;
                aQuery += m_SubQuery;
                aQuery += aAddVal1;
            }
            else if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
            {
                aQuery += "SELECT ";
                // Whatever SetFACECODE returns is placed first in the select list. The FACECODE
                // column read by CombineQuery1 must come from this text, since the rest of the
                // list has none.
                aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.Out, m_StartYear.ToString());
                // TRCODE is selected both as YCODE and under its own name. The ORDER BY TRCODE
                // added in LoadData uses the latter.
                aQuery += "TR.TRCODE AS YCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
                aQuery += "JS.JSDATE, TR.TRCODE, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, ST.BUNUPGUBUN ";
                aQuery += "FROM JSO" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN TRO" + m_StartYear.ToString() + " TR ";
                aQuery += "ON TR.WNO = JS.WNO ";
                aQuery += "LEFT OUTER JOIN SUTAKCODEO" + m_StartYear.ToString() + " ST ";
                aQuery += "ON TR.WNO = ST.WNO ";
                aQuery += "AND TR.ONO = ST.ONO ";
                aQuery += "WHERE (TR.SMETHOD = '2' OR TR.SMETHOD = '4') ";
                aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                aQuery += aSubCondi;
                aQuery += aUDept;
                // m_SubQuery and m_DetailQuery are empty at this level and are not appended.
                aQuery += aAddVal1;
            }
            #endregion
        }

        //입원 쿼리
        private void InQuery(int m_StartYear, ref string aQuery)
        {
            #region 입원쿼리
            // Inpatient version of OutQuery. It reads the JSI, TRI and SUTAKCODEI tables for the
            // year, and it filters clinic and department on the admission row instead of JS.
            if (m_SubQuery != string.Empty && m_DetailQuery != string.Empty)
            {
                aQuery += "SELECT P.CNO, P.PATIENT, ";
                aQuery += "JS.JSDATE, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, ST.BUNUPGUBUN ";
                // Inpatient selects add the ADM join, but they return the same columns as OutQuery
                // so the UNION ALL stays valid.
                aQuery += "FROM JSI" + m_StartYear.ToString() + " JS ";
                // The ADM join is an inner join, so an inpatient order is counted only when its
                // ADMNO has an admission row.
                aQuery += "INNER JOIN ADM A ";
                aQuery += "ON JS.ADMNO = A.ADMNO ";
                aQuery += "INNER JOIN PATIENT P ";
                aQuery += "ON JS.CNO = P.CNO ";
                aQuery += "INNER JOIN TRI" + m_StartYear.ToString() + " TR ";
                aQuery += "ON TR.WNO = JS.WNO ";
                aQuery += "LEFT OUTER JOIN SUTAKCODEI" + m_StartYear.ToString() + " ST ";
                aQuery += "ON TR.WNO = ST.WNO ";
                aQuery += "AND TR.ONO = ST.ONO ";
                aQuery += "WHERE (TR.SMETHOD = '2' OR TR.SMETHOD = '4') ";
                aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                // Replace changes every "JS" in the fragment. For example, "AND JS.UDEPT = 2 "
                // becomes "AND A.UDEPT = 2 ". aDuration, m_SubQuery and m_DetailQuery are not
                // rewritten, so date and item still filter on JS and TR.
                aQuery += aSubCondi.Replace("JS", "A");
                aQuery += aUDept.Replace("JS", "A");
                aQuery += m_SubQuery;
                aQuery += m_DetailQuery;
                aQuery += aAddVal1;
            }
            else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
            {
                // The sub-level shape matches OutQuery's sub-level select column for column.
                aQuery += "SELECT JS.JSDATE, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, ST.BUNUPGUBUN ";
                aQuery += "FROM JSI" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN ADM A ";
                aQuery += "ON JS.ADMNO = A.ADMNO ";
                aQuery += "INNER JOIN TRI" + m_StartYear.ToString() + " TR ";
                aQuery += "ON TR.WNO = JS.WNO ";
                aQuery += "LEFT OUTER JOIN SUTAKCODEI" + m_StartYear.ToString() + " ST ";
                aQuery += "ON TR.WNO = ST.WNO ";
                aQuery += "AND TR.ONO = ST.ONO ";
                aQuery += "WHERE (TR.SMETHOD = '2' OR TR.SMETHOD = '4') ";
                aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                aQuery += aSubCondi.Replace("JS", "A");
                aQuery += aUDept.Replace("JS", "A");
                aQuery += m_SubQuery;
                aQuery += aAddVal1;
            }
            else if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
            {
                aQuery += "SELECT ";
                // The enOutIn.In argument tells SetFACECODE to build its text for the inpatient
                // tables of this year.
                aQuery += YSRTrTable.SetFACECODE(aSetFACECode, enOutIn.In, m_StartYear.ToString());
                aQuery += "TR.TRCODE AS YCODE, TR.WNO, TR.ONO, TR.KNAME AS YNAME, TR.USERID, ";
                aQuery += "JS.JSDATE, TR.TRCODE, TR.TRDOSE, TR.TRDAY, TR.SMETHOD, TR.ILSUGA, TR.CGSUGA, TR.JBSUGA, ST.BUNUPGUBUN ";
                aQuery += "FROM JSI" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN ADM A ";
                aQuery += "ON JS.ADMNO = A.ADMNO ";
                aQuery += "INNER JOIN TRI" + m_StartYear.ToString() + " TR ";
                aQuery += "ON TR.WNO = JS.WNO ";
                aQuery += "LEFT OUTER JOIN SUTAKCODEI" + m_StartYear.ToString() + " ST ";
                aQuery += "ON TR.WNO = ST.WNO ";
                aQuery += "AND TR.ONO = ST.ONO ";
                aQuery += "WHERE (TR.SMETHOD = '2' OR TR.SMETHOD = '4') ";
                aQuery += "AND TR.USERID IN(SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                aQuery += aDuration;
                aQuery += aSubCondi.Replace("JS", "A");
                aQuery += aUDept.Replace("JS", "A");
                aQuery += aAddVal1;
            }
            #endregion
        }

        //1차 그리드 데이터 입력
        private void CombineQuery1(string aQuery)
        {
            // Hold the YCODE and FACECODE of the previous source row. A new item row starts
            // whenever either one differs.
            string m_SiyoCode = string.Empty;
            string m_SiyoName = string.Empty;

            // YSRExecuteFill runs the union text and returns its rows in the order set by the
            // ORDER BY.
            DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            UBDataRowInfo aRowInfo = null;

            // Counts the item rows added so far, so the row being summed is always at index iCount
            // minus 1. The total row is added only after the loop and does not shift that index.
            int iCount = 0;
            double aRowSum = 0;
            double aSumAmt = 0;

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aRow = aDataTable.Rows[i];

                // Rows with the same key must be adjacent. The same code appearing again after
                // another code starts a second row for it.
                if (m_SiyoCode != aRow["YCODE"].ToString() || m_SiyoName != aRow["FACECODE"].ToString())
                {
                    DataRow aNewRow = m_JinryoNGYInfoList.DataTable.NewRow();

                    aNewRow[JinryoNGYInfoList.FACECODE.ColumnName] = aRow["FACECODE"].ToString();
                    // BEGINDATE holds "first/last" dates seen for the item, and starts as the
                    // first date twice. ExecuteLoadSub later receives this text as the date part
                    // of the drill-down key.
                    aNewRow[JinryoNGYInfoList.BEGINDATE.ColumnName]
                        = Convert.ToDateTime(aRow["JSDATE"]).ToShortDateString() + "/"
                        + Convert.ToDateTime(aRow["JSDATE"]).ToShortDateString();
                    aNewRow[JinryoNGYInfoList.YCODE.ColumnName] = aRow["YCODE"].ToString();
                    aNewRow[JinryoNGYInfoList.YNAME.ColumnName] = aRow["YNAME"].ToString();
                    aNewRow[JinryoNGYInfoList.TOTCNT.ColumnName] = "0";
                    aNewRow[JinryoNGYInfoList.TOTAMT.ColumnName] = "0";

                    m_JinryoNGYInfoList.DataTable.Rows.Add(aNewRow);

                    iCount++;
                }

                double aAmt = 0;
                // Quantity is TRDAY times TRDOSE. For example, 3 days at 2 per day counts as 6.
                double aRowCount = Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);

                // GetItem returns a row wrapper whose GetValue and SetValue read and write the
                // underlying table row as text.
                aRowInfo = m_JinryoNGYInfoList.GetItem(iCount - 1);
                string[] str = aRowInfo.GetValue(JinryoNGYInfoList.BEGINDATE).Split('/');

                // Within one item the rows are sorted by TRCODE only, so dates arrive in any order
                // and both ends are checked. For example, "2021-03-05/2021-03-05" followed by a
                // row on 2021-03-01 becomes "2021-03-01/2021-03-05".
                if (Convert.ToDateTime(aRow["JSDATE"].ToString()) < Convert.ToDateTime(str[0]))
                    aRowInfo.SetValue(JinryoNGYInfoList.BEGINDATE, Convert.ToDateTime(aRow["JSDATE"]).ToShortDateString() + "/" + Convert.ToDateTime(str[1]).ToShortDateString());
                else if (Convert.ToDateTime(aRow["JSDATE"].ToString()) > Convert.ToDateTime(str[1]))
                    aRowInfo.SetValue(JinryoNGYInfoList.BEGINDATE, Convert.ToDateTime(str[0]).ToShortDateString() + "/" + Convert.ToDateTime(aRow["JSDATE"]).ToShortDateString());

                // The unit price is ILSUGA for SMETHOD 2 and CGSUGA otherwise. For example, a unit
                // price of 1500 with 3 days at 2 per day gives an amount of 9000.
                if (Convert.ToDouble(aRow["SMETHOD"]) == 2)
                    aAmt = Convert.ToDouble(aRow["ILSUGA"]) * Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);
                else
                    aAmt = Convert.ToDouble(aRow["CGSUGA"]) * Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);

                // The running totals are kept as text and parsed back on every row. For example, a
                // TOTCNT of "6" plus a row count of 4 is stored as "10".
                aRowInfo.SetValue(JinryoNGYInfoList.TOTCNT, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(JinryoNGYInfoList.TOTCNT)) + aRowCount));
                aRowInfo.SetValue(JinryoNGYInfoList.TOTAMT, Convert.ToString(Convert.ToDouble(aRowInfo.GetValue(JinryoNGYInfoList.TOTAMT)) + aAmt));

                // Grand totals for the summary row are summed alongside the per-item totals.
                aRowSum += aRowCount;
                aSumAmt += aAmt;

                m_SiyoCode = aRow["YCODE"].ToString();
                m_SiyoName = aRow["FACECODE"].ToString();
            }

            if (aDataTable.Rows.Count != 0)
            {
                // The total quantity is rounded to two decimals by its text form. A zero total
                // gives "0" here.
                aRowSum = Convert.ToDouble(aRowSum.ToString("0.##"));

                // The total row goes last, with "합계" in both key columns. This matches the "합계"
                // key that InitDataValue turns into no item filter.
                DataRow aNewRow = m_JinryoNGYInfoList.DataTable.NewRow();

                aNewRow[JinryoNGYInfoList.FACECODE.ColumnName] = "합계";
                aNewRow[JinryoNGYInfoList.YCODE.ColumnName] = "합계";
                aNewRow[JinryoNGYInfoList.YNAME.ColumnName] = "";
                aNewRow[JinryoNGYInfoList.TOTCNT.ColumnName] = aRowSum;
                aNewRow[JinryoNGYInfoList.TOTAMT.ColumnName] = aSumAmt;

                m_JinryoNGYInfoList.DataTable.Rows.Add(aNewRow);
            }

            else
            {
                // Even with no source rows, a zero total row is added, so the grid always has at
                // least one row.
                aRowSum = 0;

                DataRow aNewRow = m_JinryoNGYInfoList.DataTable.NewRow();

                aNewRow[JinryoNGYInfoList.FACECODE.ColumnName] = "합계";
                aNewRow[JinryoNGYInfoList.YCODE.ColumnName] = "합계";
                aNewRow[JinryoNGYInfoList.YNAME.ColumnName] = "";
                aNewRow[JinryoNGYInfoList.TOTCNT.ColumnName] = 0;
                aNewRow[JinryoNGYInfoList.TOTAMT.ColumnName] = 0;

                m_JinryoNGYInfoList.DataTable.Rows.Add(aNewRow);
            }
        }

        //서브그리드 데이터 입력
        private void CombineQuery2(string aQuery)
        {
            // Holds the full JSDATE text of the previous source row, which starts a new day row
            // whenever it changes.
            string m_Cnt = string.Empty;
            DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            UBDataRowInfo aRowInfo_1, aRowInfo_2;

            // Counts the day rows. Because the total row sits at index 0, the current day row is
            // at index iCount.
            int iCount = 0;

            #region 합계부분 테이블 열 생성
            // Unlike CombineQuery1, the total row is added first, so it stays on top and exists
            // even with no source rows.
            DataRow aNewRow = m_JinryoNGYInfoList.DataTable.NewRow();

            aNewRow[JinryoNGYInfoList.JSDATE.ColumnName] = "합계";
            aNewRow[JinryoNGYInfoList.USECNT.ColumnName] = "0";
            aNewRow[JinryoNGYInfoList.USEDAY.ColumnName] = "0";
            aNewRow[JinryoNGYInfoList.USEAMT.ColumnName] = "0";
            aNewRow[JinryoNGYInfoList.ORDERCNT.ColumnName] = "0";
            aNewRow[JinryoNGYInfoList.USETOTAMT.ColumnName] = "0";

            m_JinryoNGYInfoList.DataTable.Rows.Add(aNewRow);
            #endregion

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aRow = aDataTable.Rows[i];

                // The JSDATE text is compared in full, so rows must arrive sorted by JSDATE to
                // group by day. The displayed date is only the first 10 characters.
                if (m_Cnt != aRow["JSDATE"].ToString())
                {
                    DataRow aNewRow_1 = m_JinryoNGYInfoList.DataTable.NewRow();

                    // Only the first 10 characters of the JSDATE text are shown. ExecuteLoadDetail
                    // later passes this text as the day key, and InitDataValue cuts it to 10
                    // characters again.
                    aNewRow_1[JinryoNGYInfoList.JSDATE.ColumnName] = aRow["JSDATE"].ToString().Substring(0, 10);
                    aNewRow_1[JinryoNGYInfoList.USECNT.ColumnName] = "0";
                    aNewRow_1[JinryoNGYInfoList.USEDAY.ColumnName] = "0";
                    aNewRow_1[JinryoNGYInfoList.USEAMT.ColumnName] = "0";
                    aNewRow_1[JinryoNGYInfoList.ORDERCNT.ColumnName] = "0";
                    aNewRow_1[JinryoNGYInfoList.USETOTAMT.ColumnName] = "0";

                    m_JinryoNGYInfoList.DataTable.Rows.Add(aNewRow_1);

                    iCount++;
                }

                double aAmt = 0;
                double aRowCount = Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);

                // GetItem(iCount) is the day row just added or continued, and GetItem(0) is the
                // total row. Both receive the same amounts.
                aRowInfo_1 = m_JinryoNGYInfoList.GetItem(iCount);
                aRowInfo_2 = m_JinryoNGYInfoList.GetItem(0);

                // The same pricing rule as CombineQuery1. For example, SMETHOD 4 with a CGSUGA of
                // 800, 2 days and a dose of 3 gives 4800.
                if (Convert.ToDouble(aRow["SMETHOD"]) == 2)
                    aAmt = Convert.ToDouble(aRow["ILSUGA"]) * Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);
                else
                    aAmt = Convert.ToDouble(aRow["CGSUGA"]) * Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);

                // Each source row adds its dose, days, quantity (dose times days), one order and
                // its amount to both the day row and the total row.
                aRowInfo_1.SetValue(JinryoNGYInfoList.USECNT, Convert.ToString(Convert.ToDouble(aRowInfo_1.GetValue(JinryoNGYInfoList.USECNT)) + Convert.ToDouble(aRow["TRDOSE"])));
                aRowInfo_1.SetValue(JinryoNGYInfoList.USEDAY, Convert.ToString(Convert.ToDouble(aRowInfo_1.GetValue(JinryoNGYInfoList.USEDAY)) + Convert.ToDouble(aRow["TRDAY"])));
                aRowInfo_1.SetValue(JinryoNGYInfoList.USEAMT, Convert.ToString(Convert.ToDouble(aRowInfo_1.GetValue(JinryoNGYInfoList.USEAMT)) + aRowCount));
                aRowInfo_1.SetValue(JinryoNGYInfoList.ORDERCNT, Convert.ToString(Convert.ToDouble(aRowInfo_1.GetValue(JinryoNGYInfoList.ORDERCNT)) + 1));
                aRowInfo_1.SetValue(JinryoNGYInfoList.USETOTAMT, Convert.ToString(Convert.ToDouble(aRowInfo_1.GetValue(JinryoNGYInfoList.USETOTAMT)) + aAmt));

                aRowInfo_2.SetValue(JinryoNGYInfoList.USECNT, Convert.ToString(Convert.ToDouble(aRowInfo_2.GetValue(JinryoNGYInfoList.USECNT)) + Convert.ToDouble(aRow["TRDOSE"])));
                aRowInfo_2.SetValue(JinryoNGYInfoList.USEDAY, Convert.ToString(Convert.ToDouble(aRowInfo_2.GetValue(JinryoNGYInfoList.USEDAY)) + Convert.ToDouble(aRow["TRDAY"])));
                aRowInfo_2.SetValue(JinryoNGYInfoList.USEAMT, Convert.ToString(Convert.ToDouble(aRowInfo_2.GetValue(JinryoNGYInfoList.USEAMT)) + aRowCount));
                aRowInfo_2.SetValue(JinryoNGYInfoList.ORDERCNT, Convert.ToString(Convert.ToDouble(aRowInfo_2.GetValue(JinryoNGYInfoList.ORDERCNT)) + 1));
                aRowInfo_2.SetValue(JinryoNGYInfoList.USETOTAMT, Convert.ToString(Convert.ToDouble(aRowInfo_2.GetValue(JinryoNGYInfoList.USETOTAMT)) + aAmt));

                // Remembered after the sums, so the next row's comparison uses this row's date.
                m_Cnt = aRow["JSDATE"].ToString();
            }
        }

        //상세그리드 데이터 입력
        private void CombineQuery3(string aQuery)
        {
            // Every source row becomes one output row, with no grouping, no total row and no
            // dependence on sort order for correctness.
            DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDataTable.Rows.Count; i++)
            {
                DataRow aRow = aDataTable.Rows[i];

                DataRow aNewRow_1 = m_JinryoNGYInfoList.DataTable.NewRow();

                aNewRow_1[JinryoNGYInfoList.CNO.ColumnName] = aRow["CNO"].ToString();
                aNewRow_1[JinryoNGYInfoList.PATIENT.ColumnName] = aRow["PATIENT"].ToString();
                // The date is cut to its first 10 characters, the same as the day rows in
                // CombineQuery2.
                aNewRow_1[JinryoNGYInfoList.DJSDATE.ColumnName] = aRow["JSDATE"].ToString().Substring(0, 10);

                aNewRow_1[JinryoNGYInfoList.DUSETOTAMT.ColumnName] = "0";

                double aAmt = 0;
                // For example, 5 days at a dose of 2 gives a quantity of 10, and with SMETHOD 2
                // and an ILSUGA of 300 the amount is 3000.
                double aRowCount = Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);

                if (Convert.ToDouble(aRow["SMETHOD"]) == 2)
                    aAmt = Convert.ToDouble(aRow["ILSUGA"]) * Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);
                else
                    aAmt = Convert.ToDouble(aRow["CGSUGA"]) * Convert.ToDouble(aRow["TRDAY"]) * Convert.ToDouble(aRow["TRDOSE"]);

                // Dose and days are copied unchanged from the source row as text.
                aNewRow_1[JinryoNGYInfoList.DUSECNT.ColumnName] = Convert.ToString(aRow["TRDOSE"]);
                aNewRow_1[JinryoNGYInfoList.DUSEDAY.ColumnName] = Convert.ToString(aRow["TRDAY"]);
                // DUSEAMT holds the quantity, TRDAY times TRDOSE, not money. DUSETOTAMT holds the
                // priced amount.
                aNewRow_1[JinryoNGYInfoList.DUSEAMT.ColumnName] = Convert.ToString(aRowCount);
                aNewRow_1[JinryoNGYInfoList.DUSETOTAMT.ColumnName] = Convert.ToString(aAmt);

                m_JinryoNGYInfoList.DataTable.Rows.Add(aNewRow_1);
            }
        }
    }
}
