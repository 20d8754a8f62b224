/*
 * Builds and runs year-by-year SQL that totals daily income by department and binds the result to
 * a C1FlexGrid. Each constructor stores the search conditions, grid and filter, then InitDataValue
 * precomputes the INI path, the year range and the WHERE fragments that the query builders share.
 * ExecuteLoad and ExecuteLoadSub both call LoadData, which joins OutQuery and/or InQuery blocks
 * for each year with UNION ALL. An empty sub-query selects department mode: CombineQuery folds the
 * rows per department and appends a total row. A non-empty one fills per-patient rows directly,
 * after which captions, formats, visibility and saved widths are applied to the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// One instance serves one search: every condition-derived fragment is computed once, in the
    /// constructor, so later changes to the condition object are not reflected in the SQL unless a
    /// new instance is created.
    /// </summary>
    public class IncomePerDayManager
    {
        /// <summary>
        /// Full path of FStat_C.ini, built in InitDataValue from the parent of the startup folder;
        /// it is passed to IncomePerDayInfoList and read again for the saved column widths.
        /// </summary>
        private string m_IniFile = string.Empty;
        /// <summary>
        /// An empty value means department mode, any other value means per-patient mode;
        /// InitDataValue rewrites a non-empty value into either a single space or an AND JS.UDEPT
        /// clause that the query builders append.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Appended verbatim to every WHERE clause right before GROUP BY, so it must be empty or a
        /// complete condition that starts with AND and ends with a space, or it will run into the
        /// GROUP BY keyword.
        /// </summary>
        private string m_Filter = string.Empty;
        /// <summary>
        /// Name given to the DataSet that the grid binds to as its DataSource.
        /// </summary>
        private static string m_DataSetName = "PerDayInfoSet";

        /// <summary>
        /// Owns the DataTable that both modes fill and the column definitions used to match grid
        /// columns by name; it is created against m_DataSet, so the table lives inside that set.
        /// </summary>
        private IncomePerDayInfoList m_IncomePerDayInfoList;
        /// <summary>
        /// Bound to the grid as DataSource; LoadData clears it before each fill so repeated loads
        /// do not accumulate rows.
        /// </summary>
        private DataSet m_DataSet;

        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi; 
        /// <summary>
        /// Calendar years of the start and end dates. LoadData emits one query block per year in
        /// this inclusive range because the year is appended to the table names; a range spanning
        /// two years yields two blocks.
        /// </summary>
        private int aStartYear;
        private int aEndYear;

        /// <summary>
        /// Extra filter chosen by m_Condi.Cli, written against the JS alias; InQuery rewrites the
        /// alias to A before use.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// Inclusive date range on JS.JSDATE; InQuery substitutes T.PAYDATE for it.
        /// </summary>
        private string aDuration;
        /// <summary>
        /// Department filter derived from m_Condi.UDept, or empty when all departments are
        /// requested.
        /// </summary>
        private string aUDept;

        /// <summary>
        /// Department-mode constructor: m_SubQuery stays empty, so LoadData builds grouped
        /// department rows and folds them in CombineQuery.
        /// </summary>
        public IncomePerDayManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = string.Empty;

            // Must run last, after the fields above are set, because every fragment it builds
            // reads m_Condi and m_SubQuery.
            this.InitDataValue();
        }

        /// <summary>
        /// Per-patient constructor: any non-empty aSubQuery, including the literal "합계", makes
        /// LoadData fill one row per patient, department and date; an empty string behaves like the
        /// other constructor.
        /// </summary>
        public IncomePerDayManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery;
            m_Filter = aFilter;

            this.InitDataValue();
        }

        public IncomePerDayInfoList IncomePerDayInfoList
        {
            get { return m_IncomePerDayInfoList; }
        }

        public System.Data.DataSet DataSet
        {
            get { return m_DataSet; }
        }
            
        /// <summary>
        /// Derives every piece of state the query builders need, so it has to finish before
        /// LoadData runs; the constructors call it as their last step.
        /// </summary>
        private void InitDataValue()
        {
            // Position of the last backslash in the startup path. With a startup path of C:\A\B
            // this is 4, so Remove keeps C:\A\ and the file name is appended to give
            // C:\A\windows\FStat_C.ini.
            int nIndex = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(nIndex+1, Application.StartupPath.Length - nIndex-1);
            m_IniFile += "windows\\FStat_C.ini";

            // A new DataSet is created on every construction; the list below attaches its table to
            // this set, so the two are created together.
            m_DataSet = new DataSet(m_DataSetName);

            // The list receives the INI path as well as the condition, so m_IniFile has to be
            // built before this line.
            m_IncomePerDayInfoList = new IncomePerDayInfoList(m_DataSet, m_Condi, m_IniFile);
          
            // Convert.ToDateTime throws if StartDate or EndDate cannot be parsed, so a bad date
            // fails the constructor itself rather than the later query.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both ends are inclusive. UBString.QuotedStr wraps each date in quotes so it is
            // compared as a string literal in SQL.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // Department filtering is skipped entirely for enUDept.All, so no UDEPT condition
            // reaches the WHERE clause.
            if (m_Condi.UDept != enUDept.All)
            {
                // The SQL value is the enum's integer from ConvEnumToInt minus one; if
                // ConvEnumToInt returns 3, the clause reads AND JS.UDEPT = 2 followed by a space.
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            #region 진료 처방 의사 선택시
            // Picks at most one additional restriction depending on the value of m_Condi.Cli; any
            // other value leaves aSubCondi empty.
            if (m_Condi.Cli == enCli.진료과별)
            {
                // Keeps only rows whose JINRYOSIL appears as a PCID in PCINFO under the same
                // YOYANGNUM as the current user, further limited to the SUBJECT given in SubValue.
                aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                // Direct match on a single JINRYOSIL value. Unlike the other fragments this one
                // has no trailing space, so whatever is appended next in the WHERE clause starts
                // right after the closing quote.
                aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                // Direct match on a single DOCTORUID taken from SubValue; like the branch above,
                // it ends at the closing quote with no trailing space.
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
            #endregion

            #region 진료과 선택시
            // The literal "합계" is turned into a single space. The value stays non-empty, so
            // per-patient mode is kept, but no department condition is added to the SQL. The early
            // return only skips the name-to-code mapping below; everything above has already been
            // set.
            if (m_SubQuery == "합계")
            {
                m_SubQuery = " ";
                return;
            }
            else if (m_SubQuery != "")
            {
                // Maps each known literal to a code from "0" to "7"; a value that matches none of
                // them falls through unchanged and is quoted as-is in the clause below.
                if (m_SubQuery == "일반")
                {
                    m_SubQuery = "0";
                }
                else if (m_SubQuery == "직장조합")
                {
                    m_SubQuery = "1";
                }
                else if (m_SubQuery == "국민공단")
                {
                    m_SubQuery = "2";
                }
                else if (m_SubQuery == "의료급여1종")
                {
                    m_SubQuery = "3";
                }
                else if (m_SubQuery == "의료급여2종")
                {
                    m_SubQuery = "4";
                }
                else if (m_SubQuery == "자보")
                {
                    m_SubQuery = "5";
                }
                else if (m_SubQuery == "산재")
                {
                    m_SubQuery = "6";
                }
                else if (m_SubQuery == "재해")
                {
                    m_SubQuery = "7";
                }

                // For example, "산재" becomes "6" and ends up as AND JS.UDEPT = '6' with a trailing
                // space. The value is compared here as a quoted string, whereas aUDept compares
                // UDEPT as an unquoted number.
                m_SubQuery = "AND JS.UDEPT = " + UBString.QuotedStr(m_SubQuery) + " ";
            }
            #endregion
        }

        /// <summary>
        /// 진료과별 집계
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // Department-mode loader. It returns the list's table when LoadData succeeds, and
            // otherwise an empty new DataTable, in which case no column formatting is applied; the
            // width and UDEPTHAN style steps below run either way.
            DataTable aDtColumnAuth = new DataTable();
            DataTable aReturnDt = new DataTable();

            if (this.LoadData())
            {
                #region Set Grid Column
                // Binding must come before the column loop, because m_Grid.Cols is indexed by the
                // same position as the DataTable columns once the grid is bound.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomePerDayInfoList.DataTable.TableName;
               
                aReturnDt = this.IncomePerDayInfoList.DataTable;

                // Returns rows that carry COL and AUTH fields; a column in the list below is shown
                // only when some row names it with AUTH equal to "1".
                aDtColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aReturnDt.Columns.Count > 0)
                {
                    // The grid column at position i is assumed to be DataTable column i, so
                    // captions, formats and visibility are applied by position rather than by
                    // name.
                    for (int i = 0; i < aReturnDt.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aReturnDt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        // Every column starts hidden; only the authorised columns in the check
                        // further down are switched back on, so a column missing from that list
                        // never becomes visible through this loop.
                        m_Grid.Cols[i].Visible = false;

                        #region 숫자
                        // Money and average columns are right-aligned and shown with thousands
                        // separators and no decimals, so 1234567 displays as 1,234,567.
                        if (aDataColumn.ColumnName == IncomePerDayInfoList.BILLAMT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.BONGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.BONNGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.RECVMONEY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TOTJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CHUNGGU.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CARDAMT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.PERCHUNGGU.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.PERJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CASHAMT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TOTPRICE.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TAXBILL.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TAXCARD.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TAXCASH.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }
                        #endregion

                        #region 컬럼명 체크
                        // This list matches the numeric list plus the label and count columns
                        // UDEPTHAN, CHO, JAE and PACNT; any other column stays hidden whatever the
                        // authorisation says.
                        if (aDataColumn.ColumnName == IncomePerDayInfoList.BILLAMT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.BONGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.BONNGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.RECVMONEY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TOTJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CHUNGGU.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CARDAMT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.PERCHUNGGU.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.PERJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.UDEPTHAN.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CHO.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.JAE.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.PACNT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CASHAMT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TOTPRICE.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TAXBILL.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TAXCARD.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.TAXCASH.ColumnName)
                        {
                            // A linear scan of the authorisation rows that stops at the first
                            // match; a duplicate entry for the same column has no further effect.
                            for (int j = 0; j < aDtColumnAuth.Rows.Count; j++)
                            {
                                DataRow aDr = aDtColumnAuth.Rows[j];

                                if (aDr["AUTH"].ToString() == "1" &&
                                    aDr["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                        #endregion
                    }

                    #region 부가세별 컬럼 가시화
                    // Runs after the authorisation loop and therefore overrides it for the four
                    // tax columns: they follow SubCkb alone, so they are hidden without it even
                    // when authorised, and shown with it even when not.
                    if(m_Condi.SubCkb)
                    {
                        m_Grid.Cols[IncomePerDayInfoList.TAXBILL.ColumnName].Visible = true;
                        m_Grid.Cols[IncomePerDayInfoList.TAXCARD.ColumnName].Visible = true;
                        m_Grid.Cols[IncomePerDayInfoList.TAXCASH.ColumnName].Visible = true;
                        m_Grid.Cols[IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName].Visible = true;  
                    }
                    else
                    {
                        m_Grid.Cols[IncomePerDayInfoList.TAXBILL.ColumnName].Visible = false;
                        m_Grid.Cols[IncomePerDayInfoList.TAXCARD.ColumnName].Visible = false;
                        m_Grid.Cols[IncomePerDayInfoList.TAXCASH.ColumnName].Visible = false;
                        m_Grid.Cols[IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName].Visible = false;
                    }
                    #endregion
                }
                #endregion
            }

            #region 컬럼 폭 조정
            // Saved widths are read from section TwoGrid, key StatId followed by _WIDTH. The value
            // is a space-separated list of integers, and "NoData" comes back when the key is
            // absent.
            string strWIDTH = string.Empty;
            int width = 0;

            StringBuilder Result = new StringBuilder(512);

            // Uses a 512-character buffer, so a longer saved list is cut at that size before
            // parsing.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH"
                                            , "NoData", Result, 512, m_IniFile);

            strWIDTH = Result.ToString();

            // Widths are applied only when the key exists and is not blank; otherwise the grid
            // keeps whatever widths it already had.
            if (strWIDTH != "NoData" && strWIDTH.Trim() != "")
            {
                for (int i = 0; i < aReturnDt.Columns.Count; i++)
                {
                    // Consumes one number per column from the front of the string. For "80 120",
                    // column 0 gets 80 and the string becomes "120"; column 1 then finds no space
                    // and gets 120; every later column also gets 120, because the last value is
                    // never removed.
                    int nIndex = strWIDTH.IndexOf(" ", 0, strWIDTH.Length);

                    if (nIndex != -1)
                    {
                        // Convert.ToInt32 throws on any token that is not an integer, so a
                        // malformed INI entry surfaces here as an exception.
                        width = Convert.ToInt32(strWIDTH.Substring(0, nIndex));

                        // Trim after Remove drops the separator, along with any run of extra
                        // spaces, before the next token is read.
                        strWIDTH = strWIDTH.Remove(0, nIndex).Trim();
                    }
                    else
                    {
                        width = Convert.ToInt32(strWIDTH);
                    }

                    m_Grid.Cols[i].Width = width;
                }
            }
            #endregion

            #region Set Column Style
            // Lookup by column name, so this throws if the grid has no UDEPTHAN column; in
            // per-patient mode that name is not among the checked columns, which is why only
            // ExecuteLoad styles it.
            m_Grid.Cols[IncomePerDayInfoList.UDEPTHAN.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[IncomePerDayInfoList.UDEPTHAN.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
            #endregion

            // The same table the grid is bound to; changes made by the caller show up in the grid.
            return aReturnDt;
        }

        /// <summary>
        /// 환자별 상세 조회
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            // Per-patient loader. Its formatting and visibility rules mirror ExecuteLoad but use
            // the S-prefixed columns produced in per-patient mode; unlike ExecuteLoad, its width
            // step runs only when LoadData succeeds.
            DataTable aDtColumnAuth = new DataTable();
            DataTable aReturnDt = new DataTable();

            if (this.LoadData())
            {
                #region Set Grid Column
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.IncomePerDayInfoList.DataTable.TableName;

                aReturnDt = this.IncomePerDayInfoList.DataTable;

                aDtColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aReturnDt.Columns.Count > 0)
                {
                    for (int i = 0; i < aReturnDt.Columns.Count; i++)
                    {
                        DataColumn aDataColumn = aReturnDt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataColumn.Caption;
                        // Hidden by default, then re-shown only through the authorisation check
                        // below, just as in ExecuteLoad.
                        m_Grid.Cols[i].Visible = false;

                        #region 숫자
                        // Formats the per-patient money columns; the count-free row shape means no
                        // average columns appear here.
                        if (aDataColumn.ColumnName == IncomePerDayInfoList.SBONGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SBONNGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SCHUNGGU.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SRECVMONEY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STOTJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SBILL.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SCASH.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SCARD.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STOTPRICE.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STAXBILL.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STAXCARD.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STAXCASH.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }
                        #endregion

                        #region 컬럼명 체크
                        // Identifying columns such as CNO, PATIENT, OUTIN, JSDATE and SUDEPT take
                        // part in authorisation here, so each one has to be granted like a money
                        // column to become visible.
                        if (aDataColumn.ColumnName == IncomePerDayInfoList.SBONGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SBONNGY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SCHUNGGU.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SRECVMONEY.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STOTPRICE.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STOTJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SUDEPT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.PATIENT.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.OUTIN.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.CNO.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SBILL.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SCASH.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.SCARD.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.JSDATE.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STAXBILL.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STAXCARD.ColumnName ||
                            aDataColumn.ColumnName == IncomePerDayInfoList.STAXCASH.ColumnName)
                        {

                            for (int j = 0; j < aDtColumnAuth.Rows.Count; j++)
                            {
                                DataRow aDr = aDtColumnAuth.Rows[j];

                                if (aDr["AUTH"].ToString() == "1" &&
                                    aDr["COL"].ToString() == aDataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                        #endregion
                    }

                    #region 부가세별 컬럼 가시화
                    // The four S-prefixed tax columns follow SubCkb regardless of authorisation,
                    // overriding the loop above.
                    if(m_Condi.SubCkb)
                    {
                        m_Grid.Cols[IncomePerDayInfoList.STAXBILL.ColumnName].Visible = true;
                        m_Grid.Cols[IncomePerDayInfoList.STAXCARD.ColumnName].Visible = true;
                        m_Grid.Cols[IncomePerDayInfoList.STAXCASH.ColumnName].Visible = true;
                        m_Grid.Cols[IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName].Visible = true;  
                    }
                    else
                    {
                        m_Grid.Cols[IncomePerDayInfoList.STAXBILL.ColumnName].Visible = false;
                        m_Grid.Cols[IncomePerDayInfoList.STAXCARD.ColumnName].Visible = false;
                        m_Grid.Cols[IncomePerDayInfoList.STAXCASH.ColumnName].Visible = false;
                        m_Grid.Cols[IncomePerDayInfoList.STOTTAXJINRYOBI.ColumnName].Visible = false;
                    }
                    #endregion
                }
                #endregion

                #region 컬럼 폭 조정
                // Same INI key and the same front-to-back parsing as in ExecuteLoad, with the last
                // width repeated for any remaining columns.
                string strWIDTH = string.Empty;
                int width = 0;

                StringBuilder Result = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH"
                                                , "NoData", Result, 512, m_IniFile);

                strWIDTH = Result.ToString();

                if (strWIDTH != "NoData" && strWIDTH.Trim() != "")
                {
                    for (int i = 0; i < aReturnDt.Columns.Count; i++)
                    {
                        int nIndex = strWIDTH.IndexOf(" ", 0, strWIDTH.Length);

                        if (nIndex != -1)
                        {
                            width = Convert.ToInt32(strWIDTH.Substring(0, nIndex));

                            strWIDTH = strWIDTH.Remove(0, nIndex).Trim();
                        }
                        else
                        {
                            width = Convert.ToInt32(strWIDTH);
                        }

                        m_Grid.Cols[i].Width = width;
                    }
                }
                #endregion
            }

            // An empty DataTable when LoadData failed, otherwise the list's filled table.
            return aReturnDt;
        }

        /// <summary>
        /// Assembles the whole statement, clears previous results and fills the list. It returns
        /// false only when m_DataSet is null.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null; C# string concatenation treats null as empty, so the first += yields
            // just the appended text.
            string aQuery = null;

            if (m_DataSet != null)
            {
                // One block per calendar year, because the JSO, TSUNABO, TSUNABI and CASHRECEIPT
                // table names carry the year. If the end year is before the start year, the loop
                // body never runs and the statement holds only the ORDER BY clause.
                for (int i = aStartYear;
                    i <= aEndYear; i++)
                {
                    // Out uses only the JSO-based builder, In only the ADM-based builder; any
                    // other value combines both per year. This works only because both builders
                    // emit the same column count and order for a given mode and SubCkb setting.
                    if (m_Condi.OutIn == enOutIn.Out)
                    {
                        this.OutQuery(i, ref aQuery);
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        this.InQuery(i, ref aQuery);
                    }
                    else
                    {
                        // OutQuery appends text to the shared string through ref, so each builder
                        // continues the same statement instead of returning a piece.
                        this.OutQuery(i, ref aQuery);

                        aQuery += "UNION ALL ";

                        this.InQuery(i, ref aQuery);
                    }

                    // No UNION ALL after the last year, so the statement ends with a SELECT block
                    // before ORDER BY is added.
                    if (i != aEndYear)
                    {
                        aQuery += "UNION ALL ";
                    }
                }

                // In per-patient mode the union is ordered by its first column, CNO, and then by
                // date; in department mode it is ordered by UDEPT so that CombineQuery sees each
                // department's rows consecutively.
                if (m_SubQuery != string.Empty)
                {
                    aQuery += "ORDER BY 1, JSDATE ";
                }
                else
                {
                    aQuery += "ORDER BY UDEPT ";
                }

                // Both the set and the list's table are cleared before filling, so reloading on
                // the same instance replaces rows instead of appending to them.
                m_DataSet.Clear();
                this.m_IncomePerDayInfoList.DataTable.Clear();

                // Per-patient rows go straight into the list's table. Department rows need merging
                // across years, Out/In and CHOJAE values, so they go through CombineQuery instead.
                if (m_SubQuery != string.Empty)
                {
                    YSRConnect.YSRExecuteFill(aQuery, this.m_IncomePerDayInfoList.DataTable);
                }
                else
                {
                    this.CombineQuery(aQuery);
                }

                // Captions are set after the fill so that they apply to the table the grid will
                // show.
                if (this.m_IncomePerDayInfoList.Count >= 0)
                {
                    this.m_IncomePerDayInfoList.SetColsCaption();

                    return true;
                }
                else
                {
                    // Reached only if the list reports a negative count.
                    return false;
                }
            }
            else
            {
                // With no DataSet nothing is queried and callers skip all grid formatting.
                return false;
            }
        }

        /// <summary>
        /// 외래
        /// </summary>
        private void OutQuery(int m_StartYear, ref string aQuery)
        {
            #region 진료과별(합계, 서브쿼리)
            // Per-patient block for outpatient tables: one row per department, patient number,
            // patient name and JSDATE.
            if (m_SubQuery != string.Empty)
            {
                // With SubCkb, the tax receipt totals from TAX and H are added into the price and
                // received-money columns and also reported separately; without it the tax columns
                // are constant zeros, so the union keeps one column shape.
                if (m_Condi.SubCkb)     //부가세
                {
                    aQuery += "SELECT ";
                    aQuery += "JS.CNO, ";
                    aQuery += "GetUDeptToHan(JS.UDEPT) AS SUDEPT, ";
                    aQuery += "P.PATIENT, ";
                    // coalesce is needed because TAX comes from a left join: a row with no
                    // matching tax payment would otherwise make the entire sum NULL.
                    aQuery += "SUM(T.TOTJINRYOBI + T.BONNGY + coalesce(TAX.RECVMONEY,0)) AS STOTPRICE,";
                    aQuery += "SUM(T.TOTJINRYOBI) AS STOTJINRYOBI, ";
                    aQuery += "SUM(T.CHUNGGU) AS SCHUNGGU, ";
                    // Received money here is RECVMONEY plus ALRDRCPT from TSUNABO, plus any tax
                    // receipts.
                    aQuery += "SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS SRECVMONEY, ";
                    aQuery += "SUM(T.BONGY) AS SBONGY, ";
                    aQuery += "SUM(T.BONNGY) AS SBONNGY, ";
                    aQuery += "SUM(S.BILLSNP) AS SBILL, ";
                    aQuery += "SUM(S.CARDSNP) AS SCARD, ";
                    aQuery += "SUM(coalesce(R.CASHAMT,0)) AS SCASH, ";
                    aQuery += "SUM(coalesce(TAX.RECVMONEY, 0)) AS STOTTAXJINRYOBI,";
                    aQuery += "SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS STAXBILL,";
                    aQuery += "SUM(coalesce(TAX.CARD, 0)) AS STAXCARD,";
                    aQuery += "SUM(coalesce(H.CASHAMT, 0)) AS STAXCASH,";
                    // A literal tag marking the source table set, so outpatient and inpatient rows
                    // stay distinguishable after UNION ALL.
                    aQuery += "'외래' as OUTIN, ";
                    aQuery += "JS.JSDATE AS JSDATE ";
                }
                else //일반
                {
                    // Same columns as the SubCkb branch, with zeros in place of the four tax sums
                    // and no tax component in STOTPRICE or SRECVMONEY.
                    aQuery += "SELECT ";
                    aQuery += "JS.CNO, ";
                    aQuery += "GetUDeptToHan(JS.UDEPT) AS SUDEPT, ";
                    aQuery += "P.PATIENT, ";
                    aQuery += "SUM(T.TOTJINRYOBI + T.BONNGY) AS STOTPRICE,";
                    aQuery += "SUM(T.TOTJINRYOBI) AS STOTJINRYOBI, ";
                    aQuery += "SUM(T.CHUNGGU) AS SCHUNGGU, ";
                    aQuery += "SUM(T.RECVMONEY + T.ALRDRCPT) AS SRECVMONEY, ";
                    aQuery += "SUM(T.BONGY) AS SBONGY, ";
                    aQuery += "SUM(T.BONNGY) AS SBONNGY, ";
                    aQuery += "SUM(coalesce(S.BILLSNP, 0)) AS SBILL, ";
                    aQuery += "SUM(coalesce(S.CARDSNP, 0)) AS SCARD, ";
                    aQuery += "SUM(coalesce(R.CASHAMT, 0)) AS SCASH, ";
                    aQuery += "0 AS STOTTAXJINRYOBI,";
                    aQuery += "0 AS STAXBILL,";
                    aQuery += "0 AS STAXCARD,";
                    aQuery += "0 AS STAXCASH,";
                    aQuery += "'외래' as OUTIN, ";
                    aQuery += "JS.JSDATE AS JSDATE ";
                }
                // Base rows are JSO for the year joined to PATIENT and TSUNABO by CNO and WNO; the
                // inner joins drop any JSO row that has no match in either table.
                aQuery += "FROM ";
                aQuery += "JSO" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN PATIENT P ";
                aQuery += "ON JS.CNO = P.CNO ";
                aQuery += "INNER JOIN TSUNABO" + m_StartYear.ToString() + " T ";
                aQuery += "ON JS.WNO = T.WNO ";
                // 수납에서 계산서 금액 끌어옴, 현금영수증 끌어옴
                aQuery += "LEFT OUTER JOIN ( ";
                // R totals CASHAMT per WNO from the year's CASHRECEIPT table, limited to GUBUN 1
                // and AUTHPATH other than 2; grouping first keeps several receipts for one WNO
                // from multiplying the joined rows.
                aQuery += "SELECT ";
                aQuery += "WNO, ";
                aQuery += "SUM(CASHAMT) AS CASHAMT ";
                aQuery += "FROM ";
                aQuery += "CASHRECEIPT" + m_StartYear.ToString() + " ";
                aQuery += "WHERE (GUBUN = 1) ";
                aQuery += "AND (AUTHPATH <> 2) ";
                aQuery += "GROUP BY WNO ";
                aQuery += ") R ";
                aQuery += "ON T.WNO = R.WNO ";
                // S totals payment amounts per WNO from BILLO and INCOMEO for bills whose
                // ATTACHEDYEAR equals this block's year; PAYMETHOD codes 1 and 5 go to BILLSNP and
                // codes 2 and 9 go to CARDSNP.
                aQuery += "LEFT OUTER JOIN ( ";
                // 일반 (본인부담금 #미수금)
                aQuery += "\t\t\t\t\tSELECT BI.WNO,";
                aQuery += "\t\t\t\t\t        SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,";
                aQuery += "\t\t\t\t\t        SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ";
                aQuery += "\t\t\t\t    FROM DBA.BILLO BI ";
                aQuery += "\t\t\t\t            LEFT JOIN DBA.INCOMEO IO ";
                aQuery += "\t\t\t\t\t            ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                aQuery += "\t\t\t\t    WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                // Filtering IO.ACTIVE in the WHERE clause drops bills that have no INCOMEO row at
                // all, even though INCOMEO is left-joined.
                aQuery += "\t\t\t\t\t  AND IO.ACTIVE = 1 ";
                aQuery += "\t\t\t\t    GROUP BY BI.WNO ";
                aQuery += ") S ";
                aQuery += "ON T.WNO = S.WNO ";
                // The tax joins are added only with SubCkb, since only that SELECT refers to the
                // TAX and H aliases.
                if (m_Condi.SubCkb)
                {
                    // TAX totals per WNO from the same bill and income tables: codes 6, 7, 8 and
                    // 11 make up RECVMONEY, 6 is BILL, 7 and 11 are CARD, and 8 is BANK; STAXBILL
                    // later adds BILL and BANK together.
                    aQuery += " LEFT OUTER JOIN ( ";
                    // 부가세포함 (본인부담금)
                    aQuery += "             SELECT BI.WNO, ";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                    aQuery += "             FROM DBA.BILLO BI ";
                    aQuery += "                     LEFT JOIN DBA.INCOMEO IO ";
                    aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                    aQuery += "             WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                    aQuery += "               AND IO.ACTIVE = 1 ";
                    aQuery += "             GROUP BY BI.WNO ";
                    aQuery += "             ) TAX ON JS.WNO = TAX.WNO ";
                    // H is joined row by row rather than pre-grouped, keeping only receipts with
                    // GUBUN 1 and ISTAX 1 for the same WNO as TAX.
                    aQuery += "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear.ToString() + " H ";
                    aQuery += "ON TAX.WNO = H.WNO ";
                    aQuery += "AND GUBUN = 1 ";
                    aQuery += "AND H.ISTAX = 1 ";
                }
                // Doctors are limited to users who share a YOYANGNUM with m_Condi.UserId, which
                // ties the statistics to the current user's group.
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
                // The fragments from InitDataValue are appended in a fixed order; each one other
                // than the JINRYOSIL and DOCTORUID variants ends with a space, so the next
                // fragment, or GROUP BY, stays separated.
                aQuery += aDuration;
                aQuery += aSubCondi;
                aQuery += aUDept;
                // Only per-patient mode appends m_SubQuery; in department mode it is empty and is
                // not added.
                aQuery += m_SubQuery;
                aQuery += m_Filter;
                // Grouping by UDEPT, CNO, JSDATE and PATIENT yields one row per patient,
                // department and date in each year block.
                aQuery += "GROUP BY JS.UDEPT, JS.CNO, JS.JSDATE, P.PATIENT ";
            }
            #endregion
            #region 진료과별(상세)
            else
            {
                // Department block for outpatient tables: one row per UDEPT and CHOJAE value, with
                // COUNT giving the number of matching rows. CombineQuery later merges these into a
                // single row per department.
                if(m_Condi.SubCkb)
                {
                    aQuery += "SELECT ";
                    aQuery += "JS.UDEPT, ";
                    // UDEPTHAN is the key CombineQuery compares to decide whether a row continues
                    // the previous department.
                    aQuery += "GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ";
                    aQuery += "JS.CHOJAE, ";
                    // COUNT over the grouped CHOJAE value gives the visit count that CombineQuery
                    // puts into CHO or JAE and adds to PACNT.
                    aQuery += "COUNT(JS.CHOJAE) AS CNTCHOJAE, ";
                    aQuery += "SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
                    aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                    aQuery += "SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ";
                    aQuery += "SUM(T.BONGY) AS BONGY, ";
                    aQuery += "SUM(T.BONNGY) AS BONNGY, ";
                    aQuery += "SUM(S.BILLSNP) AS BILL, ";
                    aQuery += "SUM(S.CARDSNP) AS CARD, ";
                    aQuery += "SUM(coalesce(R.CASHAMT,0)) AS CASH, ";
                    aQuery += "SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,";
                    aQuery += "SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,";
                    aQuery += "SUM(coalesce(TAX.CARD, 0)) AS TAXCARD,";
                    aQuery += "SUM(coalesce(H.CASHAMT, 0)) AS TAXCASH ";
                }
                else
                {
                    aQuery += "SELECT ";
                    aQuery += "JS.UDEPT, ";
                    aQuery += "GetUDeptToHan(JS.UDEPT) AS UDEPTHAN, ";
                    aQuery += "JS.CHOJAE, ";
                    aQuery += "COUNT(JS.CHOJAE) AS CNTCHOJAE, ";
                    // The casts make each sum run in BIGINT. Sums over cast columns that have no
                    // matching left-joined rows come back NULL, which CombineQuery treats as zero
                    // for BILL, CARD and CASH.
                    aQuery += "SUM(cast(T.TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, ";
                    aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                    aQuery += "SUM(cast(T.RECVMONEY as BIGINT) + cast(T.ALRDRCPT as BIGINT)) AS RECVMONEY, ";
                    aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                    aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                    aQuery += "SUM(cast(S.BILLSNP as BIGINT)) AS BILL, ";
                    aQuery += "SUM(cast(S.CARDSNP as BIGINT)) AS CARD, ";
                    aQuery += "SUM(cast(R.CASHAMT as BIGINT)) AS CASH, ";
                    // Zero tax columns keep this SELECT the same shape as the SubCkb variant and
                    // the inpatient block, so UNION ALL lines up by position.
                    aQuery += "0 AS TOTTAXJINRYOBI,";
                    aQuery += "0 AS TAXBILL,";
                    aQuery += "0 AS TAXCARD,";
                    aQuery += "0 AS TAXCASH ";   
                }
                aQuery += "FROM ";
                // Unlike the per-patient block, PATIENT is not joined here, since no patient
                // columns are selected.
                aQuery += "JSO" + m_StartYear.ToString() + " JS ";
                aQuery += "INNER JOIN TSUNABO" + m_StartYear.ToString() + " T ";
                aQuery += "ON JS.WNO = T.WNO ";
                // Same per-WNO payment summary S as in the per-patient block, with the same
                // PAYMETHOD split into BILLSNP and CARDSNP.
                aQuery += "LEFT OUTER JOIN ( ";
                aQuery += "\t\t\t\t\tSELECT BI.WNO,";
                aQuery += "\t\t\t\t\t\t    SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,";
                aQuery += "\t\t\t                SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ";
                aQuery += "\t\t\t        FROM DBA.BILLO BI ";
                aQuery += "\t\t\t\t            LEFT JOIN DBA.INCOMEO IO ";
                aQuery += "\t\t\t\t\t            ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                aQuery += "\t\t\t\t\tWHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                aQuery += "\t\t\t\t \t  AND IO.ACTIVE = 1 ";
                aQuery += "\t\t\t\t    GROUP BY BI.WNO ";
                aQuery += ") S ";
                aQuery += "ON T.WNO = S.WNO ";
                // Same per-WNO cash receipt total R, with its sum also computed in BIGINT.
                aQuery += "LEFT OUTER JOIN ( ";
                aQuery += "SELECT ";
                aQuery += "WNO, ";
                aQuery += "SUM(cast(CASHAMT as BIGINT)) AS CASHAMT ";
                aQuery += "FROM ";
                aQuery += "CASHRECEIPT" + m_StartYear.ToString() + " ";
                aQuery += "WHERE (GUBUN = 1) ";
                aQuery += "AND (AUTHPATH <> 2) ";
                aQuery += "GROUP BY WNO ";
                aQuery += ") R ";
                aQuery += "ON T.WNO = R.WNO ";
                // TAX and H joins, identical to the per-patient block, included only when SubCkb
                // is set.
                if (m_Condi.SubCkb)
                {
                    aQuery += " LEFT OUTER JOIN ( ";
                    aQuery += "             SELECT BI.WNO, ";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                    aQuery += "             FROM DBA.BILLO BI ";
                    aQuery += "                     LEFT JOIN DBA.INCOMEO IO ";
                    aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                    aQuery += "             WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                    aQuery += "                 AND IO.ACTIVE = 1 ";
                    aQuery += "             GROUP BY BI.WNO ";
                    aQuery += "             ) TAX ON JS.WNO = TAX.WNO ";
                    aQuery += "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear.ToString() + " H ";
                    aQuery += "ON TAX.WNO = H.WNO ";
                    aQuery += "AND GUBUN = 1 ";
                    aQuery += "AND H.ISTAX = 1 ";
                }
                // The WHERE clause matches the per-patient block except that m_SubQuery is not
                // appended.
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
                aQuery += aUDept;
                aQuery += m_Filter;
                // Grouping by UDEPT and CHOJAE gives at most one row per department and CHOJAE
                // value in each year block.
                aQuery += "GROUP BY JS.UDEPT, JS.CHOJAE ";
            }
            #endregion
        }

        /// <summary>
        /// 입원
        /// </summary>
        private void InQuery(int m_StartYear, ref string aQuery)
        {
            #region 진료과별(합계, 서브쿼리)
            // Per-patient block for inpatient tables: ADM rows joined to the year's TSUNABI by
            // ADMNO, with T.PAYDATE standing in for JSDATE.
            if (m_SubQuery != string.Empty)
            {
                if (m_Condi.SubCkb)
                {
                    aQuery += "SELECT ";
                    aQuery += "A.CNO, ";
                    aQuery += "GetUDeptToHan(A.UDEPT) AS SUDEPT, ";
                    aQuery += "P.PATIENT, ";
                    // The inpatient price is built from CHUNGGU, BONGY and BONNGY plus tax
                    // receipts, rather than from a stored TOTJINRYOBI column.
                    aQuery += "SUM(T.CHUNGGU + T.BONGY + T.BONNGY + coalesce(TAX.RECVMONEY,0)) AS STOTPRICE,";
                    // STOTJINRYOBI is the sum of CHUNGGU and BONGY here, so the same column means
                    // a derived value for inpatients and a stored one for outpatients.
                    aQuery += "SUM(T.CHUNGGU + T.BONGY) AS STOTJINRYOBI, ";
                    aQuery += "SUM(T.CHUNGGU) AS SCHUNGGU, ";
                    aQuery += "SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0)) AS SRECVMONEY, ";
                    aQuery += "SUM(T.BONGY) AS SBONGY, ";
                    aQuery += "SUM(T.BONNGY) AS SBONNGY, ";
                    aQuery += "SUM(C.BILLSNP) AS SBILL, ";
                    aQuery += "SUM(C.CARDSNP) AS SCARD, ";
                    aQuery += "SUM(coalesce(R.CASHAMT,0)) AS SCASH, ";
                    aQuery += "SUM(coalesce(TAX.RECVMONEY, 0)) AS STOTTAXJINRYOBI,";
                    aQuery += "SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS STAXBILL,";
                    aQuery += "SUM(coalesce(TAX.CARD, 0)) AS STAXCARD,";
                    aQuery += "SUM(coalesce(H.CASHAMT, 0)) AS STAXCASH,";
                    aQuery += "'입원' as OUTIN, ";
                    // Aliased as JSDATE so that the per-patient ORDER BY, and the union with the
                    // outpatient block, use a single column name.
                    aQuery += "T.PAYDATE AS JSDATE ";
                }
                else
                {
                    // Without SubCkb the tax sums are zeros and received money is TSUNABI's
                    // RECVMONEY alone, without ALRDRCPT.
                    aQuery += "SELECT ";
                    aQuery += "A.CNO, ";
                    aQuery += "GetUDeptToHan(A.UDEPT) AS SUDEPT, ";
                    aQuery += "P.PATIENT, ";
                    aQuery += "SUM(T.CHUNGGU + T.BONGY + T.BONNGY) AS STOTPRICE,";
                    aQuery += "SUM(T.CHUNGGU + T.BONGY) AS STOTJINRYOBI, ";
                    aQuery += "SUM(T.CHUNGGU) AS SCHUNGGU, ";
                    aQuery += "SUM(T.RECVMONEY) AS SRECVMONEY, ";
                    aQuery += "SUM(T.BONGY) AS SBONGY, ";
                    aQuery += "SUM(T.BONNGY) AS SBONNGY, ";
                    aQuery += "SUM(coalesce(C.BILLSNP, 0)) AS SBILL, ";
                    aQuery += "SUM(coalesce(C.CARDSNP, 0)) AS SCARD, ";
                    aQuery += "SUM(coalesce(R.CASHAMT, 0)) AS SCASH, ";
                    aQuery += "0 AS STOTTAXJINRYOBI,";
                    aQuery += "0 AS STAXBILL,";
                    aQuery += "0 AS STAXCARD,";
                    aQuery += "0 AS STAXCASH, ";
                    aQuery += "'입원' as OUTIN, ";
                    aQuery += "T.PAYDATE AS JSDATE ";
                }
                aQuery += "FROM ";
                // Inner joins keep only admissions that have a patient record and a TSUNABI row
                // for this year.
                aQuery += "ADM A ";
                aQuery += "INNER JOIN PATIENT P ";
                aQuery += "ON A.CNO = P.CNO ";
                aQuery += "INNER JOIN TSUNABI" + m_StartYear.ToString() + " T ";
                aQuery += "ON A.ADMNO = T.ADMNO ";
                // C totals payments per admission and pay date from BILLI and INCOMEI, using the
                // same PAYMETHOD split as S; it is joined on both ADMNO and PAYDATE so each pay
                // date gets its own amounts.
                aQuery += "LEFT OUTER JOIN ( ";
                // 일반 (본인부담금 #미수금)
                aQuery += "             SELECT BI.ADMNO, BI.PAYDATE, ";
                aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,";
                aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ";
                aQuery += "             FROM DBA.BILLI BI ";
                aQuery += "                     LEFT JOIN DBA.INCOMEI IO ";
                aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                aQuery += "             WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                aQuery += "                 AND IO.ACTIVE = 1 ";
                aQuery += "             GROUP BY BI.ADMNO, BI.PAYDATE ";
                aQuery += "\t\t\t\t  ) C ";
                aQuery += "ON T.ADMNO = C.ADMNO ";
                aQuery += "AND T.PAYDATE = C.PAYDATE ";
                // R first groups TSUNABI by admission and pay date and then left-joins receipts
                // issued on that pay date, with GUBUN 1 and AUTHPATH other than 2; an admission
                // with no receipt still gets a row whose CASHAMT is NULL.
                aQuery += "LEFT OUTER JOIN ( ";
                aQuery += "SELECT ";
                aQuery += "N.ADMNO, N.PAYDATE, ";
                aQuery += "SUM(H.CASHAMT) AS CASHAMT ";
                aQuery += "FROM ";
                aQuery += "TSUNABI" + m_StartYear.ToString() + " N ";
                aQuery += "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear.ToString() + " H ";
                aQuery += "ON N.ADMNO = H.ADMNO ";
                aQuery += "AND N.PAYDATE = H.ISSUEDATE ";
                aQuery += "AND GUBUN = 1 ";
                aQuery += "AND AUTHPATH <> 2 ";
                aQuery += "GROUP BY N.ADMNO, N.PAYDATE ";
                aQuery += ") R ";
                aQuery += "ON T.ADMNO = R.ADMNO ";
                aQuery += "AND T.PAYDATE = R.PAYDATE ";
                // Tax totals per admission and pay date, plus taxable receipts H issued on the
                // same pay date, added only when SubCkb is set.
                if (m_Condi.SubCkb)
                {
                    aQuery += " LEFT OUTER JOIN ( ";
                    aQuery += "             SELECT BI.ADMNO, BI.PAYDATE, ";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                    aQuery += "             FROM DBA.BILLI BI ";
                    aQuery += "                     LEFT JOIN DBA.INCOMEI IO ";
                    aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                    aQuery += "             WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                    aQuery += "                 AND IO.ACTIVE = 1 ";
                    aQuery += "             GROUP BY BI.ADMNO, BI.PAYDATE ";
                    aQuery += "             ) TAX ON T.ADMNO = TAX.ADMNO AND T.PAYDATE = TAX.PAYDATE ";
                    aQuery += "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear.ToString() + " H ";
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
                // The shared fragments are written for the outpatient aliases, so the date column
                // becomes T.PAYDATE and every JS in them becomes A before they are appended.
                aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                aQuery += aSubCondi.Replace("JS", "A");
                aQuery += aUDept.Replace("JS", "A");
                // The department code from m_SubQuery goes through the same alias rewrite, so it
                // filters A.UDEPT.
                aQuery += m_SubQuery.Replace("JS", "A");
                aQuery += m_Filter;
                // One row per department, patient and pay date.
                aQuery += "GROUP BY A.UDEPT, A.CNO, T.PAYDATE, P.PATIENT ";
            }
            #endregion
            #region 진료과별(상세)
            else
            {
                // Department block for inpatient tables, which yields the same columns in the same
                // order as the outpatient department SELECT.
                if (m_Condi.SubCkb)
                {
                    aQuery += "SELECT ";
                    aQuery += "A.UDEPT, ";
                    aQuery += "GetUDeptToHan(A.UDEPT) AS UDEPTHAN, ";
                    aQuery += "A.CHOJAE, ";
                    aQuery += "COUNT(A.CHOJAE) AS CNTCHOJAE, ";
                    // Inpatient TOTJINRYOBI is CHUNGGU plus BONGY, cast to BIGINT before adding,
                    // just as in the per-patient variant.
                    aQuery += "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                    aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                    aQuery += "SUM(cast(T.RECVMONEY as bigint) + cast(coalesce(TAX.RECVMONEY,0) as bigint)) AS RECVMONEY, ";
                    aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                    aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                    aQuery += "SUM(cast(C.BILLSNP as bigint)) AS BILL, ";
                    aQuery += "SUM(cast(C.CARDSNP as bigint)) AS CARD, ";
                    aQuery += "SUM(cast(coalesce(R.CASHAMT,0) as bigint)) AS CASH, ";
                    aQuery += "SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI,";
                    aQuery += "SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL,";
                    aQuery += "SUM(coalesce(TAX.CARD, 0)) AS TAXCARD,";
                    aQuery += "SUM(coalesce(H.CASHAMT, 0)) AS TAXCASH ";
                }
                else
                {
                    aQuery += "SELECT ";
                    aQuery += "A.UDEPT, ";
                    aQuery += "GetUDeptToHan(A.UDEPT) AS UDEPTHAN, ";
                    aQuery += "A.CHOJAE, ";
                    aQuery += "COUNT(A.CHOJAE) AS CNTCHOJAE, ";
                    // The non-tax variant differs only in received money, which is the plain
                    // RECVMONEY sum, and in the four zero tax columns.
                    aQuery += "SUM(cast(T.CHUNGGU as bigint) + cast(T.BONGY as bigint)) AS TOTJINRYOBI, ";
                    aQuery += "SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, ";
                    aQuery += "SUM(cast(T.RECVMONEY as BIGINT)) AS RECVMONEY, ";
                    aQuery += "SUM(cast(T.BONGY as bigint)) AS BONGY, ";
                    aQuery += "SUM(cast(T.BONNGY as bigint)) AS BONNGY, ";
                    aQuery += "SUM(cast(C.BILLSNP as BIGINT)) AS BILL, ";
                    aQuery += "SUM(cast(C.CARDSNP as BIGINT)) AS CARD, ";
                    aQuery += "SUM(cast(R.CASHAMT as BIGINT)) AS CASH, ";
                    aQuery += "0 AS TOTTAXJINRYOBI,";
                    aQuery += "0 AS TAXBILL, ";
                    aQuery += "0 AS TAXCARD, ";
                    aQuery += "0 AS TAXCASH ";
                }
                aQuery += "FROM ";
                aQuery += "ADM A ";
                aQuery += "INNER JOIN TSUNABI" + m_StartYear.ToString() + " T ";
                aQuery += "ON A.ADMNO = T.ADMNO ";
                // Same per-admission, per-pay-date payment summary C as in the per-patient block.
                aQuery += "LEFT OUTER JOIN ( ";
                aQuery += "             SELECT BI.ADMNO, BI.PAYDATE, ";
                aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,";
                aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ";
                aQuery += "             FROM DBA.BILLI BI ";
                aQuery += "                     LEFT JOIN DBA.INCOMEI IO ";
                aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                aQuery += "             WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                aQuery += "                 AND IO.ACTIVE = 1 ";
                aQuery += "             GROUP BY BI.ADMNO, BI.PAYDATE ";
                aQuery += "                ) C ";
                aQuery += "ON T.ADMNO = C.ADMNO ";
                aQuery += "AND T.PAYDATE = C.PAYDATE ";
                // This R groups by admission only and is joined on ADMNO alone, so each TSUNABI
                // row of an admission carries that admission's cash total across all of its pay
                // dates.
                aQuery += "LEFT OUTER JOIN ( ";
                aQuery += "SELECT ";
                aQuery += "N.ADMNO, ";
                aQuery += "SUM(cast(H.CASHAMT as BIGINT)) AS CASHAMT ";
                aQuery += "FROM ";
                aQuery += "TSUNABI" + m_StartYear.ToString() + " N ";
                aQuery += "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear.ToString() + " H ";
                aQuery += "ON N.ADMNO = H.ADMNO ";
                aQuery += "AND N.PAYDATE = H.ISSUEDATE ";
                aQuery += "AND GUBUN = 1 ";
                aQuery += "AND AUTHPATH <> 2 ";
                aQuery += "GROUP BY N.ADMNO ";
                aQuery += ") R ";
                aQuery += "ON T.ADMNO = R.ADMNO ";
                // Here TAX is also grouped and joined by ADMNO only, while H still matches on pay
                // date.
                if (m_Condi.SubCkb)
                {
                    aQuery += " LEFT OUTER JOIN ( ";
                    aQuery += "             SELECT BI.ADMNO, ";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('7','11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,";
                    aQuery += "                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ";
                    aQuery += "             FROM DBA.BILLI BI ";
                    aQuery += "                     LEFT JOIN DBA.INCOMEI IO ";
                    aQuery += "                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ";
                    aQuery += "             WHERE BI.ATTACHEDYEAR = " + m_StartYear.ToString();
                    aQuery += "                 AND IO.ACTIVE = 1 ";
                    aQuery += "             GROUP BY BI.ADMNO ";
                    aQuery += "             ) TAX ON T.ADMNO = TAX.ADMNO ";
                    aQuery += "LEFT OUTER JOIN CASHRECEIPT" + m_StartYear.ToString() + " H ";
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
                // Same alias rewrites as in the per-patient block; m_SubQuery is not appended in
                // department mode.
                aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
                aQuery += aSubCondi.Replace("JS", "A");
                aQuery += aUDept.Replace("JS", "A");
                aQuery += m_Filter;
                // One row per department and CHOJAE value for this year's admissions.
                aQuery += "GROUP BY A.UDEPT, A.CHOJAE ";
            }
            #endregion
        }

        /// <summary>
        /// Runs the department-mode statement and folds consecutive rows that share UDEPTHAN into
        /// one list row, then appends a total row. Because LoadData orders by UDEPT, all of a
        /// department's rows across years, Out/In and CHOJAE values arrive together.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            // Holds the previous row's UDEPTHAN; it starts empty, so the first row always creates
            // a new list row.
            string strPrevSUdeptHan = string.Empty;
            // Counts the list rows created so far; nIndex - 1 is always the most recently added
            // department row.
            int nIndex = 0;
            double dUPrac = 0;
            double dUCapi = 0;

            // Rows are read into a separate table named PATIENT and copied into the list's table,
            // so only the merged rows reach the grid.
            DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aDt.Rows.Count; i++)
            {
                DataRow aDr = aDt.Rows[i];

                // Continuation row: its values are added onto the last list row instead of
                // starting a new one.
                if (strPrevSUdeptHan == aDr["UDEPTHAN"].ToString())
                {
                    // Only the last row is ever updated, so this works only when equal departments
                    // are adjacent; a department that reappeared later in the order would get a
                    // second row.
                    UBDataRowInfo aItem = m_IncomePerDayInfoList.GetItem(nIndex - 1);

                    aItem.SetValue(IncomePerDayInfoList.TOTJINRYOBI,
                        Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTJINRYOBI))
                        + Convert.ToDouble(aDr["TOTJINRYOBI"])));

                    aItem.SetValue(IncomePerDayInfoList.CHUNGGU,
                        Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CHUNGGU))
                        + Convert.ToDouble(aDr["CHUNGGU"])));

                    aItem.SetValue(IncomePerDayInfoList.RECVMONEY,
                        Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.RECVMONEY))
                        + Convert.ToDouble(aDr["RECVMONEY"])));  

                    aItem.SetValue(IncomePerDayInfoList.BONGY,
                        Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BONGY))
                        + Convert.ToDouble(aDr["BONGY"])));

                    aItem.SetValue(IncomePerDayInfoList.BONNGY,
                        Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BONNGY))
                        + Convert.ToDouble(aDr["BONNGY"])));

                    // Computed after TOTJINRYOBI and BONNGY have been updated but before
                    // TOTTAXJINRYOBI is, so the old tax total from the item plus this row's tax
                    // sum gives the new combined tax. Moving this below the tax update would count
                    // the new tax twice.
                    aItem.SetValue(IncomePerDayInfoList.TOTPRICE,
                        Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTJINRYOBI))
                        + Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BONNGY))
                        + Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTTAXJINRYOBI))
                        + Convert.ToDouble(aDr["TOTTAXJINRYOBI"])));

                    // BILL, CARD and CASH can be NULL when their sums had no joined rows; ToString
                    // then gives an empty string, and the row adds nothing to that column.
                    if (aDr["BILL"].ToString() != string.Empty)
                    {
                        aItem.SetValue(IncomePerDayInfoList.BILLAMT,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BILLAMT))
                            + Convert.ToDouble(aDr["BILL"])));
                    }

                    if (aDr["CARD"].ToString() != string.Empty)
                    {
                        aItem.SetValue(IncomePerDayInfoList.CARDAMT,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CARDAMT))
                            + Convert.ToDouble(aDr["CARD"])));
                    }

                    if (aDr["CASH"].ToString() != string.Empty)
                    {
                        aItem.SetValue(IncomePerDayInfoList.CASHAMT,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CASHAMT))
                            + Convert.ToDouble(aDr["CASH"])));
                    }

                    // A CHOJAE value of "1" adds its count to CHO and every other value adds to
                    // JAE; both feed PACNT, so PACNT always equals CHO plus JAE.
                    if (aDr["CHOJAE"].ToString() == "1")
                    {
                        aItem.SetValue(IncomePerDayInfoList.CHO,
                            Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.CHO))
                            + Convert.ToInt32(aDr["CNTCHOJAE"])));

                        aItem.SetValue(IncomePerDayInfoList.PACNT,
                            Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.PACNT))
                            + Convert.ToInt32(aDr["CNTCHOJAE"])));
                    }
                    else
                    {
                        aItem.SetValue(IncomePerDayInfoList.JAE,
                            Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.JAE))
                            + Convert.ToInt32(aDr["CNTCHOJAE"])));

                        aItem.SetValue(IncomePerDayInfoList.PACNT,
                            Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.PACNT))
                            + Convert.ToInt32(aDr["CNTCHOJAE"])));
                    }

                    // Averages are recomputed from the running totals rather than averaged per
                    // row. For example, TOTJINRYOBI of 300 over 3 visits merged with 200 over 2
                    // gives 500 / 5 = 100.
                    dUPrac = Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTJINRYOBI))
                        / Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.PACNT));
                    dUCapi = Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CHUNGGU))
                        / Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.PACNT));

                    aItem.SetValue(IncomePerDayInfoList.PERJINRYOBI,
                        Convert.ToString(UBMath.MRound(dUPrac, 1.0, 0)));

                    aItem.SetValue(IncomePerDayInfoList.PERCHUNGGU,
                        Convert.ToString(UBMath.MRound(dUCapi, 1.0, 0)));

                    // The tax columns are added last; TOTTAXJINRYOBI in particular must come after
                    // the TOTPRICE step above, which still reads its old value.
                    aItem.SetValue(IncomePerDayInfoList.TOTTAXJINRYOBI,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTTAXJINRYOBI))
                            + Convert.ToDouble(aDr["TOTTAXJINRYOBI"])));

                    aItem.SetValue(IncomePerDayInfoList.TAXBILL,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TAXBILL))
                            + Convert.ToDouble(aDr["TAXBILL"])));

                    aItem.SetValue(IncomePerDayInfoList.TAXCARD,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TAXCARD))
                            + Convert.ToDouble(aDr["TAXCARD"])));

                    aItem.SetValue(IncomePerDayInfoList.TAXCASH,
                            Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TAXCASH))
                            + Convert.ToDouble(aDr["TAXCASH"])));
                }
                else
                {
                    // New department: a fresh list row is seeded from this query row alone.
                    DataRow aNewDr = m_IncomePerDayInfoList.DataTable.NewRow();

                    aNewDr[IncomePerDayInfoList.UDEPTHAN.ColumnName] = aDr["UDEPTHAN"].ToString();
                    aNewDr[IncomePerDayInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(
                                Convert.ToDouble(aDr["TOTJINRYOBI"]));

                    aNewDr[IncomePerDayInfoList.CHUNGGU.ColumnName] = Convert.ToString(
                                Convert.ToDouble(aDr["CHUNGGU"]));
                    
                    aNewDr[IncomePerDayInfoList.RECVMONEY.ColumnName] = Convert.ToString(Convert.ToDouble(aDr["RECVMONEY"]));

                    aNewDr[IncomePerDayInfoList.BONGY.ColumnName] = Convert.ToString(
                                Convert.ToDouble(aDr["BONGY"]));

                    aNewDr[IncomePerDayInfoList.BONNGY.ColumnName] = Convert.ToString(
                                Convert.ToDouble(aDr["BONNGY"]));

                    // TOTPRICE is TOTJINRYOBI plus BONNGY plus the tax total, the same formula the
                    // merge branch keeps updated.
                    aNewDr[IncomePerDayInfoList.TOTPRICE.ColumnName] = Convert.ToString(Convert.ToDouble(aDr["TOTJINRYOBI"])
                                + Convert.ToDouble(aDr["BONNGY"])
                                + Convert.ToDouble(aDr["TOTTAXJINRYOBI"]));

                    // For a first row with CHOJAE "1" and count 3, the result is CHO 3, JAE 0 and
                    // PACNT 3; any other CHOJAE value puts the 3 into JAE instead.
                    if (aDr["CHOJAE"].ToString() == "1")
                    {
                        aNewDr[IncomePerDayInfoList.CHO.ColumnName] = aDr["CNTCHOJAE"].ToString();
                        aNewDr[IncomePerDayInfoList.JAE.ColumnName] = "0";
                        aNewDr[IncomePerDayInfoList.PACNT.ColumnName] = aDr["CNTCHOJAE"].ToString();
                    }
                    else
                    {
                        aNewDr[IncomePerDayInfoList.CHO.ColumnName] = "0";
                        aNewDr[IncomePerDayInfoList.JAE.ColumnName] = aDr["CNTCHOJAE"].ToString();
                        aNewDr[IncomePerDayInfoList.PACNT.ColumnName] = aDr["CNTCHOJAE"].ToString();
                    }

                    // Averages divide by this row's count, which equals PACNT at this point, and
                    // are rounded through UBMath.MRound with a step of 1.0.
                    dUPrac = Convert.ToDouble(aDr["TOTJINRYOBI"]) / Convert.ToDouble(aDr["CNTCHOJAE"]);
                    dUCapi = Convert.ToDouble(aDr["CHUNGGU"]) / Convert.ToDouble(aDr["CNTCHOJAE"]);

                    aNewDr[IncomePerDayInfoList.PERJINRYOBI.ColumnName] = Convert.ToString(UBMath.MRound(dUPrac, 1.0, 0));
                    aNewDr[IncomePerDayInfoList.PERCHUNGGU.ColumnName] = Convert.ToString(UBMath.MRound(dUCapi, 1.0, 0));

                    // NULL sums become "0" here so the merge branch and the total loop can always
                    // convert these columns to numbers.
                    if (aDr["BILL"].ToString() == string.Empty)
                    {
                        aNewDr[IncomePerDayInfoList.BILLAMT.ColumnName] = "0";
                    }
                    else
                    {
                        aNewDr[IncomePerDayInfoList.BILLAMT.ColumnName] = aDr["BILL"].ToString();
                    }

                    if (aDr["CARD"].ToString() == string.Empty)
                    {
                        aNewDr[IncomePerDayInfoList.CARDAMT.ColumnName] = "0";
                    }
                    else
                    {
                        aNewDr[IncomePerDayInfoList.CARDAMT.ColumnName] = aDr["CARD"].ToString();
                    }

                    if (aDr["CASH"].ToString() == string.Empty)
                    {
                        aNewDr[IncomePerDayInfoList.CASHAMT.ColumnName] = "0";
                    }
                    else
                    {
                        aNewDr[IncomePerDayInfoList.CASHAMT.ColumnName] = aDr["CASH"].ToString();
                    }

                    // The tax columns are converted without an empty check because the SQL always
                    // supplies them, either through coalesce or as literal zeros.
                    aNewDr[IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName] = Convert.ToString(Convert.ToDouble(aDr["TOTTAXJINRYOBI"]));

                    aNewDr[IncomePerDayInfoList.TAXBILL.ColumnName] = Convert.ToString(Convert.ToDouble(aDr["TAXBILL"]));

                    aNewDr[IncomePerDayInfoList.TAXCARD.ColumnName] = Convert.ToString(Convert.ToDouble(aDr["TAXCARD"]));

                    aNewDr[IncomePerDayInfoList.TAXCASH.ColumnName] = Convert.ToString(Convert.ToDouble(aDr["TAXCASH"]));

                    // The row is added before nIndex is incremented, so that GetItem(nIndex - 1)
                    // in later iterations refers to this row.
                    m_IncomePerDayInfoList.DataTable.Rows.Add(aNewDr);
                    
                    nIndex++;
                }

                // Updated on every row, so a merge compares each row only with the one directly
                // before it.
                strPrevSUdeptHan = aDr["UDEPTHAN"].ToString();
            }

            #region 합계

            // Total row: each column is summed over all department rows, while the averages are
            // recomputed from the totals below.
            int nSumChoJae = 0, nSumJae = 0, nSumPaCnt = 0;
            double oSumTotJinRyoBi = 0, oSumTotJinRyoBiHab = 0, oSumChungGu = 0, oSumPerChungGu = 0;
            double oSumRecvMoney = 0, oSumBonGy = 0, oSumBonnGy = 0, oSumPerJinRyoBi = 0;
            double oSumBill = 0, oSumCard = 0, oSumCash = 0;
            double oSumtottaxjinryobi = 0, oSumtaxbill = 0, oSumtaxcard = 0, oSumtaxcash = 0;

            // Runs over the list's table after the merging is done and before the total row is
            // added, so that row is never counted in itself.
            for (int i = 0; i < m_IncomePerDayInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aItem = m_IncomePerDayInfoList.GetItem(i);

                // oSumTotJinRyoBi accumulates TOTPRICE and oSumTotJinRyoBiHab accumulates
                // TOTJINRYOBI, matching the columns they are written back to below.
                oSumTotJinRyoBi += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTPRICE));
                oSumTotJinRyoBiHab += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTJINRYOBI));
                oSumChungGu += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CHUNGGU));
                oSumRecvMoney += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.RECVMONEY));
                oSumBonGy += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BONGY));
                oSumBonnGy += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BONNGY));

                nSumChoJae += Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.CHO));
                nSumJae += Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.JAE));
                nSumPaCnt += Convert.ToInt32(aItem.GetValue(IncomePerDayInfoList.PACNT));

                // The per-row averages are summed only as a fallback; they are replaced below
                // whenever the total visit count is non-zero.
                oSumPerChungGu += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.PERCHUNGGU));
                oSumPerJinRyoBi += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.PERJINRYOBI));

                oSumBill += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.BILLAMT));
                oSumCard += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CARDAMT));
                oSumCash += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.CASHAMT));

                oSumtottaxjinryobi += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TOTTAXJINRYOBI));
                oSumtaxbill += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TAXBILL));
                oSumtaxcard += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TAXCARD));
                oSumtaxcash += Convert.ToDouble(aItem.GetValue(IncomePerDayInfoList.TAXCASH));
            }

            // Overall averages are weighted by visits rather than averaged per department: CHUNGGU
            // totals of 400 and 200 over 5 and 3 visits give 600 / 8 = 75. With no visits, the
            // summed per-row averages are kept and no division by zero occurs.
            if (nSumPaCnt != 0)
            {
                oSumPerChungGu = oSumChungGu / nSumPaCnt;
                oSumPerJinRyoBi = oSumTotJinRyoBiHab / nSumPaCnt;
            }

            // Unlike the per-row averages, the total's averages are stored unrounded.
            DataRow aSumDr = m_IncomePerDayInfoList.DataTable.NewRow();

            // The literal "합계" in UDEPTHAN labels the total row, which ExecuteLoad then styles
            // together with the department names.
            aSumDr[IncomePerDayInfoList.UDEPTHAN.ColumnName] = "합계";
            aSumDr[IncomePerDayInfoList.TOTPRICE.ColumnName] = Convert.ToString(oSumTotJinRyoBi);
            aSumDr[IncomePerDayInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(oSumTotJinRyoBiHab);
            aSumDr[IncomePerDayInfoList.CHUNGGU.ColumnName] = Convert.ToString(oSumChungGu);
            aSumDr[IncomePerDayInfoList.RECVMONEY.ColumnName] = Convert.ToString(oSumRecvMoney);
            aSumDr[IncomePerDayInfoList.BONGY.ColumnName] = Convert.ToString(oSumBonGy);
            aSumDr[IncomePerDayInfoList.BONNGY.ColumnName] = Convert.ToString(oSumBonnGy);

            aSumDr[IncomePerDayInfoList.CHO.ColumnName] = Convert.ToString(nSumChoJae);
            aSumDr[IncomePerDayInfoList.JAE.ColumnName] = Convert.ToString(nSumJae);
            aSumDr[IncomePerDayInfoList.PACNT.ColumnName] = Convert.ToString(nSumPaCnt);

            aSumDr[IncomePerDayInfoList.PERCHUNGGU.ColumnName] = Convert.ToString(oSumPerChungGu);
            aSumDr[IncomePerDayInfoList.PERJINRYOBI.ColumnName] = Convert.ToString(oSumPerJinRyoBi);

            aSumDr[IncomePerDayInfoList.BILLAMT.ColumnName] = Convert.ToString(oSumBill);
            aSumDr[IncomePerDayInfoList.CARDAMT.ColumnName] = Convert.ToString(oSumCard);
            aSumDr[IncomePerDayInfoList.CASHAMT.ColumnName] = Convert.ToString(oSumCash);

            aSumDr[IncomePerDayInfoList.TOTTAXJINRYOBI.ColumnName] = Convert.ToString(oSumtottaxjinryobi);
            aSumDr[IncomePerDayInfoList.TAXBILL.ColumnName] = Convert.ToString(oSumtaxbill);
            aSumDr[IncomePerDayInfoList.TAXCARD.ColumnName] = Convert.ToString(oSumtaxcard);
            aSumDr[IncomePerDayInfoList.TAXCASH.ColumnName] = Convert.ToString(oSumtaxcash);

            // Added last, so the total always appears as the final grid row.
            m_IncomePerDayInfoList.DataTable.Rows.Add(aSumDr);
            #endregion
        }
    }
}
