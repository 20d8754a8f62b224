/*
 * Builds a day-by-day income table for a date range and binds it to a C1FlexGrid with a two-row
 * header. The constructor turns the condition's dates into a start year, an end year and a month
 * filter. ExecuteLoad then calls LoadData, which builds one SQL text with a block for each year
 * and hands it to CombineQuery. CombineQuery creates the blank day rows and the total row through
 * SetDataRow, adds each query row into the row for its day and department, and writes the column
 * sums into the total row. SetGrid binds the grid and writes the captions, after which ExecuteLoad
 * hides every column and shows only those allowed by both the two checkbox flags and the column
 * authorisation table.
 */
using System;
using System.Data;


using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 월별 일자별 수입 데이터를 로드하는 Manager 클래스
    /// </summary>
    public class IncomeMonthTaxManager
    {
        /// <summary>
        /// Wraps the table of day rows and the total row. It is built on m_DataSet in
        /// InitDataValue, and LoadData clears its table before each load, so rows from an earlier
        /// load never stay behind.
        /// </summary>
        private IncomeMonthTaxInfoList m_IncomeMonthTaxInfoList;
        /// <summary>
        /// The grid's DataSource. SetGrid binds to it and names the list's table as the DataMember.
        /// </summary>
        private DataSet m_DataSet;

        /// <summary>
        /// Each manager keeps its own condition, grid, year range and month filter.
        /// </summary>
        private string m_Filter = string.Empty;
        /// <summary>
        /// Name given to the DataSet. Being static, it is the same for every manager.
        /// </summary>
        private static string m_DataSetName = "MonthTaxInfoSet";
        /// <summary>
        /// Supplied by the caller and only configured here: SetGrid binds it and writes its
        /// captions, and ExecuteLoad sets each column's format and visibility.
        /// </summary>
        private C1FlexGrid m_Grid;
        /// <summary>
        /// Read throughout the load: the dates for the range, OutIn for which tables are queried,
        /// UserId for the doctor filter, and SubCkb and BigubCkb for which departments are added
        /// and which columns show.
        /// </summary>
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// This holds the number of day rows, the days of the start month or 31 for a range over
        /// several months, and is set by SetDataRow. CombineQuery reads it as the row index of the
        /// total row, so SetDataRow must run before that read.
        /// </summary>
        private int aDayCnt = 0;
        /// <summary>
        /// LoadData reads the year-suffixed tables of each year from aStartYear to aEndYear. The
        /// two also choose the form of the month filter.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// SQL fragment that begins with AND, built once in InitDataValue. LoadData appends it
        /// right after the last join's ON condition, so it filters rows as part of that inner join.
        /// The payment-date block swaps JS.JSDATE for A.PAYDATE in the text before appending it.
        /// </summary>
        private string aDuration;

        /// <summary>
        /// The condition and grid are stored before InitDataValue runs, because
        /// InitDataValue reads the start and end dates from m_Condi.
        /// </summary>
        public IncomeMonthTaxManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            // Any StartDate or EndDate that Convert.ToDateTime cannot read makes construction
            // throw here rather than at load time.
            InitDataValue();
        }

        /// <summary>
        /// Exposes the day-row list. Its DataTable is the table ExecuteLoad returns.
        /// </summary>
        public IncomeMonthTaxInfoList IncomeMonthTaxInfoList
        {
            get { return m_IncomeMonthTaxInfoList; }
        }

        /// <summary>
        /// Returns the DataSet that SetGrid assigns as the grid's DataSource.
        /// </summary>
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Creates the DataSet and list, and derives the year range and month filter from the
        /// condition's dates. It runs once, from the constructor, while SetDataRow reads the dates
        /// again on every load, so the two agree only if the condition's dates are not changed
        /// after construction.
        /// </summary>
        private void InitDataValue()
        {
            this.m_DataSet = new DataSet(m_DataSetName);

            this.m_IncomeMonthTaxInfoList = new IncomeMonthTaxInfoList(m_DataSet);

            // Only the years are kept here. LoadData loops from aStartYear to aEndYear inclusive,
            // so 2011 to 2012 gives two yearly blocks.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            
            // When both dates fall in one year, the filter keeps months from the start month to
            // the end month, for example 3 to 5. When the years differ, it keeps the year and
            // month from the start month to the end month, for example 201112 to 201201.
            if (aStartYear == aEndYear)
            {
                // Month numbers go in quoted, for example '3'. Only months are compared, so the
                // day part of either date does not narrow the range: a start of 10 March still
                // keeps rows from 1 March.
                aDuration = "AND MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
                aDuration = aDuration + "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
            }
            else
            {
                // yyyyMM yields a six-digit value such as 201112, matched against YEAR*100+MONTH
                // of each row. For a start in December 2011 and an end in January 2012, the 2011
                // tables keep only December rows and the 2012 tables keep only January rows.
                aDuration = "AND YEAR(JS.JSDATE) * 100 + MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).ToString("yyyyMM")) + " ";
                aDuration = aDuration + "AND YEAR(JS.JSDATE) * 100 + MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).ToString("yyyyMM")) + " ";
            }
        }

        /// <summary>
        /// Returns the filled day table. If LoadData returns false, SetGrid and the column setup
        /// are skipped and a new empty table is returned, but the DAY column styling at the end
        /// still runs.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDt = new DataTable();
            DataTable aAuthDt = new DataTable();

            if (LoadData())
            {
                // SetGrid binds the grid first, so the columns that the loop below formats and
                // hides exist.
                this.SetGrid();

                aDt = this.IncomeMonthTaxInfoList.DataTable;
                // Authorisation rows with AUTH and COL fields. Together with the flag branches
                // below, they decide which columns become visible.
                aAuthDt = YSRQueryCom.GetColumnAuth(m_Condi);
                 
                if (aDt.Columns.Count > 0)
                {
                    // The grid column at each position gets the settings chosen for the table
                    // column at the same position.
                    for (int loop = 0; loop < aDt.Columns.Count; loop++)
                    {
                        DataColumn aCol = aDt.Columns[loop];

                        // Every column starts read-only and hidden. A column is shown again only
                        // when it is in the active branch's second list and authorised, so any
                        // column missing from that list stays hidden.
                        m_Grid.Cols[loop].AllowEditing = false;
                        m_Grid.Cols[loop].Visible = false;

                        // SubCkb alone: the 자보, 산재 and 재해 columns join 보험 and 보호. The 일반 columns
                        // and the three BONNGY-type amounts are neither formatted nor shown.
                        if (m_Condi.SubCkb == true && m_Condi.BigubCkb == false)
                        {
                            // The | operator on bool evaluates every comparison but gives the same
                            // result as ||. This first list only sets right alignment and
                            // thousands separators on amount columns.
                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |  //보호본인부담금
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName | //보호청구액
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName | //보호총진료비
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName | //보험본인부담금
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName | //보험청구액
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName | //보험총진료비
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName | //비급여 본인
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName | //비급여 청구
                                aCol.ColumnName == IncomeMonthTaxInfoList.JAEHETOTJINRYOBI.ColumnName | //재해총진료비
                                aCol.ColumnName == IncomeMonthTaxInfoList.JABOTOTJINRYOBI.ColumnName | //자보총진료비
                                aCol.ColumnName == IncomeMonthTaxInfoList.SANJAETOTJINRYOBI.ColumnName | //산재총진료비
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName //계
                                )
                            {
                                m_Grid.Cols[loop].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[loop].Format = "#,##0";
                            }

                            // This second list holds the columns that may become visible. It adds
                            // DAY and the count columns to the amount columns above.
                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JAEHETOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JABOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.SANJAETOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.DAY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JABOCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.SANJAECNT.ColumnName |                                                                
                                aCol.ColumnName == IncomeMonthTaxInfoList.JAEHECNT.ColumnName)
                             
                            {
                                // A column is shown when any authorisation row has AUTH "1" and
                                // COL equal to its name, and the search stops at the first match.
                                // With an empty authorisation table nothing is shown, not even
                                // DAY.
                                for (int i = 0; i < aAuthDt.Rows.Count; i++)
                                {
                                    DataRow aAuthDr = aAuthDt.Rows[i];

                                    if (aAuthDr["AUTH"].ToString() == "1" && aAuthDr["COL"].ToString() == aCol.ColumnName)
                                    {
                                        m_Grid.Cols[loop].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (m_Condi.SubCkb == true && m_Condi.BigubCkb == true)
                        {
                            // Both flags: every department, including 일반 with ILBANRECV and the
                            // BONNGY-type amounts, is formatted.
                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.ILBANRECV.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JABOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.SANJAETOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JAEHETOTJINRYOBI.ColumnName
                                )
                            {
                                m_Grid.Cols[loop].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[loop].Format = "#,##0";
                            }

                            // The visibility list is the amount list above plus DAY and all six
                            // count columns, checked against the authorisation table in the same
                            // way.
                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.ILBANRECV.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JABOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.SANJAETOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.DAY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JABOCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.SANJAECNT.ColumnName |                                
                                aCol.ColumnName == IncomeMonthTaxInfoList.ILBANCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JAEHETOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.JAEHECNT.ColumnName)
                            {
                                for (int i = 0; i < aAuthDt.Rows.Count; i++)
                                {
                                    DataRow aAuthDr = aAuthDt.Rows[i];

                                    if (aAuthDr["AUTH"].ToString() == "1" && aAuthDr["COL"].ToString() == aCol.ColumnName)
                                    {
                                        m_Grid.Cols[loop].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }                        
                        else if (m_Condi.SubCkb == false && m_Condi.BigubCkb == true)
                        {
                            // BigubCkb alone: 일반 and the BONNGY-type amounts are added, while the
                            // 자보, 산재 and 재해 columns stay hidden. This matches CombineQuery, which
                            // skips UDEPT 5 to 7 when SubCkb is false.
                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.ILBANRECV.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONNGY.ColumnName)
                            {
                                m_Grid.Cols[loop].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[loop].Format = "#,##0";
                            }

                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.ILBANRECV.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.DAY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCNT.ColumnName |                                
                                aCol.ColumnName == IncomeMonthTaxInfoList.ILBANCNT.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONNGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONNGY.ColumnName)
                            {
                                for (int i = 0; i < aAuthDt.Rows.Count; i++)
                                {
                                    DataRow aAuthDr = aAuthDt.Rows[i];

                                    if (aAuthDr["AUTH"].ToString() == "1" && aAuthDr["COL"].ToString() == aCol.ColumnName)
                                    {
                                        m_Grid.Cols[loop].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Neither flag: only the 보험 and 보호 amounts, the shared CHUNGGU, BONGY
                            // and TOTJINRYOBI, their two counts and DAY. All BONNGY-type columns
                            // stay hidden.
                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName
                                )
                            {
                                m_Grid.Cols[loop].TextAlign = TextAlignEnum.RightCenter;
                                m_Grid.Cols[loop].Format = "#,##0";
                            }

                            if (aCol.ColumnName == IncomeMonthTaxInfoList.BOHOBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BONGY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.CHUNGGU.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHOCNT.ColumnName |                               
                                aCol.ColumnName == IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.DAY.ColumnName |
                                aCol.ColumnName == IncomeMonthTaxInfoList.BOHUMCNT.ColumnName)
                            {
                                for (int i = 0; i < aAuthDt.Rows.Count; i++)
                                {
                                    DataRow aAuthDr = aAuthDt.Rows[i];

                                    if (aAuthDr["AUTH"].ToString() == "1" && aAuthDr["COL"].ToString() == aCol.ColumnName)
                                    {
                                        m_Grid.Cols[loop].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Looked up by column name rather than by position. DAY gets its tint and centring
            // whatever the flags are.
            m_Grid.Cols[IncomeMonthTaxInfoList.DAY.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[IncomeMonthTaxInfoList.DAY.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aDt;
        }

        /// <summary>
        /// Builds the SQL for every year in the range, runs it through CombineQuery and sets the
        /// captions. It returns true once the rows are filled, and false without querying when
        /// there is no DataSet.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null. C# string concatenation treats null as empty, so the first += needs
            // no special case.
            string strQuery = null;

            if (this.m_DataSet != null)
            {
                // Each year of the range reads its own year-suffixed tables, and the years are
                // joined with UNION ALL.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // OutIn picks the blocks. All joins the JSO/TSUNABO block and the
                    // TSUNABI/JSI/ADM block with UNION ALL, In uses only the second, and any other
                    // value uses only the first.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        strQuery += "SELECT ";
                        strQuery += "DAY(JS.JSDATE) AS DAY, ";
                        // COUNT(JS.UDEPT) counts the joined rows whose UDEPT is not null, for each
                        // date and department.
                        strQuery += "COUNT(JS.UDEPT) AS JSCNT, ";
                        strQuery += "JS.UDEPT, ";
                        strQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                        strQuery += "SUM(T.BONGY) AS BONGY, ";
                        strQuery += "SUM(T.BONNGY) AS BONNGY, ";

                        // DAYSUM includes BONNGY only when BigubCkb is set. For example, CHUNGGU
                        // 70000, BONGY 30000 and BONNGY 5000 give a DAYSUM of 105000 with the flag
                        // and 100000 without it, while TOTJINRYOBI is 100000 either way.
                        if (m_Condi.BigubCkb == true)
                        {
                            strQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "(SUM(T.CHUNGGU + T.BONGY) + SUM(T.BONNGY)) AS DAYSUM ";                    
                        }
                        else
                        {
                            strQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "SUM(T.CHUNGGU + T.BONGY) AS DAYSUM ";
                        }
                    
                        strQuery += "FROM ";
                        // The tables are chosen by the year's suffix.
                        strQuery += "JSO" + i.ToString() + " JS ";
                        strQuery += "INNER JOIN TSUNABO" + i.ToString() + " T ";
                        // aDuration starts with AND, so it extends this ON condition. For an inner
                        // join this drops rows outside the range just as a WHERE clause would.
                        strQuery += "ON JS.WNO = T.WNO ";                    
                        strQuery += aDuration + " ";
                        // Keeps rows whose doctor is any user sharing the YOYANGNUM of the
                        // condition's UserId. The inner subquery is compared with =, so it expects
                        // a single YOYANGNUM for that user.
                        strQuery += "AND JS.DOCTORUID IN ( ";
                        strQuery += "SELECT ";
                        strQuery += "USERID ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "YOYANGNUM = ( ";
                        strQuery += "SELECT ";
                        strQuery += "YOYANGNUM ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        strQuery += ") ";
                        strQuery += ") ";
                        // Grouping by the full date, not by DAY, gives one row per date and
                        // department. Rows from different months or years that share a day number
                        // are added together later in CombineQuery.
                        strQuery += "GROUP BY JS.JSDATE, JS.UDEPT ";
                        // Joins the payment-date block of the same year to the one above.
                        strQuery += "UNION ALL ";
                        strQuery += "SELECT ";
                        strQuery += "DAY(A.PAYDATE) AS DAY, ";
                        // COUNT(*) counts every joined row for the date and department.
                        strQuery += "COUNT(*) AS JSCNT, ";
                        strQuery += "C.UDEPT, ";
                        strQuery += "SUM(A.CHUNGGU) AS CHUNGGU, ";
                        strQuery += "SUM(A.BONGY) AS BONGY, ";
                        strQuery += "SUM(A.BONNGY) AS BONNGY, ";

                        if (m_Condi.BigubCkb == true)
                        {
                            strQuery += "SUM(A.CHUNGGU + A.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "(SUM(A.CHUNGGU + A.BONGY) + SUM(A.BONNGY)) AS DAYSUM ";
                        }
                        else
                        {
                            strQuery += "SUM(A.CHUNGGU + A.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "SUM(A.CHUNGGU + A.BONGY) AS DAYSUM ";
                        }

                        strQuery += "FROM ";
                        // TSUNABI rows carry PAYDATE, so this block is dated by payment date
                        // rather than by JSDATE.
                        strQuery += "TSUNABI" + i.ToString() + " A ";
                        // This derived table has one row per ADMNO, carrying its highest WNO. The join
                        // uses ADMNO only.
                        strQuery += "INNER JOIN ( ";
                        strQuery += "SELECT ";
                        strQuery += "MAX(WNO) AS WNO, ";
                        strQuery += "ADMNO AS ADMNO ";
                        strQuery += "FROM ";
                        strQuery += "JSI" + i.ToString() + " ";
                        strQuery += "GROUP BY ADMNO ";
                        strQuery += ") B ";
                        // B has one row per ADMNO, so this join does not repeat A's rows. It only
                        // requires the ADMNO to appear in that year's JSI table.
                        strQuery += "ON A.ADMNO = B.ADMNO ";
                        // UDEPT and DOCTORUID for this block come from ADM, matched on ADMNO.
                        strQuery += "INNER JOIN ADM C ";
                        strQuery += "ON A.ADMNO = C.ADMNO ";
                        // The same month filter is reused on the payment date by renaming the
                        // column inside the text.
                        strQuery += aDuration.Replace("JS.JSDATE", "A.PAYDATE") + " ";
                        strQuery += "AND C.DOCTORUID IN ( ";
                        strQuery += "SELECT ";
                        strQuery += "USERID ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "YOYANGNUM = ( ";
                        strQuery += "SELECT ";
                        strQuery += "YOYANGNUM ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        strQuery += ") ";
                        strQuery += ") ";
                        // Grouped by payment date and ADM department. The columns match the first
                        // block's in count and order (DAY, JSCNT, UDEPT, CHUNGGU, BONGY, BONNGY,
                        // TOTJINRYOBI, DAYSUM), so the two can be unioned.
                        strQuery += "GROUP BY A.PAYDATE, C.UDEPT ";
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // The same text as the payment-date block of the All case, used on its
                        // own.
                        strQuery += "SELECT ";
                        strQuery += "DAY(A.PAYDATE) AS DAY, ";
                        strQuery += "COUNT(*) AS JSCNT, ";
                        strQuery += "C.UDEPT, ";
                        strQuery += "SUM(A.CHUNGGU) AS CHUNGGU, ";
                        strQuery += "SUM(A.BONGY) AS BONGY, ";
                        strQuery += "SUM(A.BONNGY) AS BONNGY, ";

                        if (m_Condi.BigubCkb == true)
                        {
                            strQuery += "SUM(A.CHUNGGU + A.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "(SUM(A.CHUNGGU + A.BONGY) + SUM(A.BONNGY)) AS DAYSUM ";
                        }
                        else
                        {
                            strQuery += "SUM(A.CHUNGGU + A.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "SUM(A.CHUNGGU + A.BONGY) AS DAYSUM ";
                        }

                        strQuery += "FROM ";
                        strQuery += "TSUNABI" + i.ToString() + " A ";
                        strQuery += "INNER JOIN ( ";
                        strQuery += "SELECT ";
                        strQuery += "MAX(WNO) AS WNO, ";
                        strQuery += "ADMNO AS ADMNO ";
                        strQuery += "FROM ";
                        strQuery += "JSI" + i.ToString() + " ";
                        strQuery += "GROUP BY ADMNO ";
                        strQuery += ") B ";
                        strQuery += "ON A.ADMNO = B.ADMNO ";
                        strQuery += "INNER JOIN ADM C ";
                        strQuery += "ON A.ADMNO = C.ADMNO ";
                        strQuery += aDuration.Replace("JS.JSDATE", "A.PAYDATE") + " ";
                        strQuery += "AND C.DOCTORUID IN ( ";
                        strQuery += "SELECT ";
                        strQuery += "USERID ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "YOYANGNUM = ( ";
                        strQuery += "SELECT ";
                        strQuery += "YOYANGNUM ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        strQuery += ") ";
                        strQuery += ") ";
                        strQuery += "GROUP BY A.PAYDATE, C.UDEPT ";
                    }
                    else
                    {
                        // The same text as the JSDATE block of the All case, used on its own.
                        strQuery += "SELECT ";
                        strQuery += "DAY(JS.JSDATE) AS DAY, ";
                        strQuery += "COUNT(JS.UDEPT) AS JSCNT, ";
                        strQuery += "JS.UDEPT, ";
                        strQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
                        strQuery += "SUM(T.BONGY) AS BONGY, ";
                        strQuery += "SUM(T.BONNGY) AS BONNGY, ";

                        if (m_Condi.BigubCkb == true)
                        {
                            strQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "(SUM(T.CHUNGGU + T.BONGY) + SUM(T.BONNGY)) AS DAYSUM ";
                        }
                        else
                        {
                            strQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
                            strQuery += "SUM(T.CHUNGGU + T.BONGY) AS DAYSUM ";
                        }

                        strQuery += "FROM ";
                        strQuery += "JSO" + i.ToString() + " JS ";
                        strQuery += "INNER JOIN TSUNABO" + i.ToString() + " T ";
                        strQuery += "ON JS.WNO = T.WNO ";                    
                        // No extra space is appended here, which is harmless because aDuration
                        // already ends with a space.
                        strQuery += aDuration;
                        strQuery += "AND JS.DOCTORUID IN ( ";
                        strQuery += "SELECT ";
                        strQuery += "USERID ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "YOYANGNUM = ( ";
                        strQuery += "SELECT ";
                        strQuery += "YOYANGNUM ";
                        strQuery += "FROM ";
                        strQuery += "USERINFO ";
                        strQuery += "WHERE ";
                        strQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                        strQuery += ") ";
                        strQuery += ") ";
                        strQuery += "GROUP BY JS.JSDATE, JS.UDEPT ";

                    }

                    // UNION ALL goes only between years, so the last year's block is followed
                    // directly by ORDER BY.
                    if (i < aEndYear)
                    {
                        strQuery += "UNION ALL ";
                    }
                }
                
                // ORDER BY 1 sorts the whole union by its first column, DAY. CombineQuery adds
                // rows into their day index, so the order does not change any sum.
                strQuery += "ORDER BY 1 ";

                // Both clears come before CombineQuery, whose SetDataRow appends new rows. Without
                // them a second load would leave the old rows in front and shift every day index.
                m_DataSet.Clear();
                m_IncomeMonthTaxInfoList.DataTable.Clear();

                CombineQuery(strQuery);

                if (m_IncomeMonthTaxInfoList.Count >= 0)
                {
                    this.m_IncomeMonthTaxInfoList.SetColsCaption();
                    return true;
                }

                return false;
            }

            return false;
        }

        private void CombineQuery(string aQuery)
        {
            // Must run first: it creates the rows that GetItem reads, and it sets aDayCnt, which
            // the total-row lookup just below uses.
            this.SetDataRow();

            // Runs the built SQL. Each returned row carries the columns named in the SELECT lists,
            // for one date and one department.
            DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            UBDataRowInfo aInfo;
            // The total row sits right after the day rows, at index aDayCnt. For a 30-day month
            // that is index 30.
            UBDataRowInfo aSumInfo = this.IncomeMonthTaxInfoList.GetItem(aDayCnt);
            double aDblBohumCnt, aDblBohumCHUNGGU, aDblBohumBONGY, aDblBohumBONNGY, aDblBohumTot, aDblChunggu, aDblBongy, aDblBonngy, 
                   aDblTotJinryobi, aDblBohoCnt, aDblBohoCHUNGGU, aDblBohoBONGY, aDblBohoBONNGY, aDblBohoTot, aDblJaboCnt, aDblJaboTot,
                   aDblSanjaeCnt, aDblSanjaeTot, aDblJaehCnt, aDblJaehTot, aDblIlbanCnt, aDblIlbanRecv;

            // Running sums over all rows, written into the total row at the end.
            aDblBohumCnt = 0;
            aDblBohumCHUNGGU = 0;
            aDblBohumBONGY = 0;
            aDblBohumBONNGY = 0;
            aDblBohumTot = 0;
            aDblChunggu = 0;
            aDblBongy = 0;
            aDblBonngy = 0;
            aDblTotJinryobi = 0;
            aDblBohoCnt = 0;
            aDblBohoCHUNGGU = 0;
            aDblBohoBONGY = 0;
            aDblBohoBONNGY = 0;
            aDblBohoTot = 0;
            aDblJaboCnt = 0;
            aDblJaboTot = 0;
            aDblSanjaeCnt = 0;
            aDblSanjaeTot = 0;
            aDblJaehCnt = 0;
            aDblJaehTot = 0;
            aDblIlbanCnt = 0;
            aDblIlbanRecv = 0;

            // Each query row is added into the row for its day. A DAY of 1 maps to index 0, and
            // every DAY of the range has its row, because SetDataRow makes 31 day rows when the
            // range covers several months.
            for (int i = 0; i < aDt.Rows.Count; i++)
            {
                DataRow aDr = aDt.Rows[i];               
                
                // DAY 15 maps to index 14, the row labelled 15일.
                aInfo = this.IncomeMonthTaxInfoList.GetItem(Convert.ToInt32(aDr["DAY"]) - 1);               
                
                // UDEPT decides which department columns receive the row. A value outside 0 to 7
                // matches no case, and the row is dropped.
                switch (aDr["UDEPT"].ToString())
                {
                    case "0":
                        // UDEPT 0 counts only when BigubCkb is set. Its DAYSUM then includes
                        // BONNGY, and that same figure goes into ILBANRECV, BONNGY and
                        // TOTJINRYOBI.
                        if (m_Condi.BigubCkb == false)
                        {
                            break;
                        }
                        
                        aInfo.SetValue(IncomeMonthTaxInfoList.ILBANCNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.ILBANCNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.ILBANRECV, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.ILBANRECV)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                    case "1":
                        // Example with BigubCkb off: JSCNT 4, CHUNGGU 70000, BONGY 30000 and
                        // BONNGY 5000. These add 4 to BOHUMCNT; 70000, 30000 and 5000 to the 보험
                        // amounts and to the shared CHUNGGU, BONGY and BONNGY; and the DAYSUM of
                        // 100000 to BOHUMTOTJINRYOBI and TOTJINRYOBI.
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMCNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMCNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMCHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMCHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMBONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMBONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMBONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMBONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.CHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                    case "2":
                        // UDEPT 2 fills exactly the same 보험 and shared columns as UDEPT 1.
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMCNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMCNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMCHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMCHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMBONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMBONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMBONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMBONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.CHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                    case "3":
                        // UDEPT 3 fills the 보호 columns and the shared columns in the same way that
                        // 보험 does.
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOCNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOCNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOCHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOCHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOBONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOBONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOBONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOBONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOTOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOTOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.CHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        
                        break;

                    case "4":
                        // UDEPT 4 fills the same 보호 and shared columns as UDEPT 3.
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOCNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOCNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOCHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOCHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOBONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOBONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOBONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOBONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BOHOTOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BOHOTOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.CHUNGGU, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.CHUNGGU)) + Convert.ToDouble(aDr["CHUNGGU"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                    case "5":

                        // UDEPT 5 to 7 count only when SubCkb is set, matching the columns
                        // ExecuteLoad shows for that flag.
                        if (m_Condi.SubCkb == false)
                        {
                            break;
                        }

                        // These three departments keep only their own count and DAYSUM total. They
                        // add BONGY and BONNGY to the shared columns but not CHUNGGU, while their
                        // DAYSUM, which includes CHUNGGU, still reaches TOTJINRYOBI.
                        aInfo.SetValue(IncomeMonthTaxInfoList.JABOCNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.JABOCNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.JABOTOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.JABOTOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                    case "6":

                        if (m_Condi.SubCkb == false)
                        {
                            break;
                        }

                        // The same pattern as UDEPT 5, for the 산재 columns.
                        aInfo.SetValue(IncomeMonthTaxInfoList.SANJAECNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.SANJAECNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.SANJAETOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.SANJAETOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                    case "7":

                        if (m_Condi.SubCkb == false)
                        {
                            break;
                        }

                        // The same pattern as UDEPT 5, for the 재해 columns.
                        aInfo.SetValue(IncomeMonthTaxInfoList.JAEHECNT, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.JAEHECNT)) + Convert.ToDouble(aDr["JSCNT"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.JAEHETOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.JAEHETOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONGY)) + Convert.ToDouble(aDr["BONGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.BONNGY)) + Convert.ToDouble(aDr["BONNGY"])));
                        aInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDouble(aInfo.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI)) + Convert.ToDouble(aDr["DAYSUM"])));

                        break;

                }
            }

            // Sums run over every row of the table, the total row included. The total row still
            // holds the "0" values from SetDataRow, because no DAY maps to index aDayCnt, so it
            // adds nothing.
            for (int i = 0; i < this.IncomeMonthTaxInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aInfoSum = this.IncomeMonthTaxInfoList.GetItem(i);

                //일반
                aDblIlbanCnt += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.ILBANCNT));                 
                aDblIlbanRecv += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.ILBANRECV));

                //보험
                aDblBohumCnt += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHUMCNT));               
                aDblBohumCHUNGGU += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHUMCHUNGGU));
                aDblBohumBONGY += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHUMBONGY));
                aDblBohumBONNGY += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHUMBONNGY));
                aDblBohumTot += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI));
                
                //보호
                aDblBohoCnt += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHOCNT));
                aDblBohoCHUNGGU += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHOCHUNGGU));
                aDblBohoBONGY += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHOBONGY));
                aDblBohoBONNGY += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHOBONNGY));
                aDblBohoTot += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BOHOTOTJINRYOBI));
                
                //비급여
                aDblChunggu += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.CHUNGGU));
                aDblBongy += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BONGY));
                aDblBonngy += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.BONNGY));
                aDblTotJinryobi += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.TOTJINRYOBI));

                //자보
                aDblJaboCnt += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.JABOCNT));
                aDblJaboTot += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.JABOTOTJINRYOBI));

                //산재
                aDblSanjaeCnt += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.SANJAECNT));
                aDblSanjaeTot += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.SANJAETOTJINRYOBI));

                //재해
                aDblJaehCnt += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.JAEHECNT));
                aDblJaehTot += Convert.ToDouble(aInfoSum.GetValue(IncomeMonthTaxInfoList.JAEHETOTJINRYOBI));
                
            }            

            //일반
            aSumInfo.SetValue(IncomeMonthTaxInfoList.ILBANCNT, aDblIlbanCnt.ToString());            
            // Totals are written back as strings in the current culture's number format. CHA and
            // SUMCHA are not summed and keep their "0".
            aSumInfo.SetValue(IncomeMonthTaxInfoList.ILBANRECV, aDblIlbanRecv.ToString());
            
            //보험
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHUMCNT, aDblBohumCnt.ToString());            
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHUMCHUNGGU, aDblBohumCHUNGGU.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHUMBONGY, aDblBohumBONGY.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHUMBONNGY, aDblBohumBONNGY.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI, aDblBohumTot.ToString());

            //보호
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHOCNT, aDblBohoCnt.ToString());            
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHOCHUNGGU, aDblBohoCHUNGGU.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHOBONGY, aDblBohoBONGY.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHOBONNGY, aDblBohoBONNGY.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BOHOTOTJINRYOBI, aDblBohoTot.ToString());

            //비급여
            aSumInfo.SetValue(IncomeMonthTaxInfoList.CHUNGGU, aDblChunggu.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BONGY, aDblBongy.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.BONNGY, aDblBonngy.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.TOTJINRYOBI, aDblTotJinryobi.ToString());

            //자보
            aSumInfo.SetValue(IncomeMonthTaxInfoList.JABOCNT, aDblJaboCnt.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.JABOTOTJINRYOBI, aDblJaboTot.ToString());

            //산재
            aSumInfo.SetValue(IncomeMonthTaxInfoList.SANJAECNT, aDblSanjaeCnt.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.SANJAETOTJINRYOBI, aDblSanjaeTot.ToString());

            //재해
            aSumInfo.SetValue(IncomeMonthTaxInfoList.JAEHECNT, aDblJaehCnt.ToString());
            aSumInfo.SetValue(IncomeMonthTaxInfoList.JAEHETOTJINRYOBI, aDblJaehTot.ToString());                        

        }

        /// <summary>
        /// This adds one row for each day of the start month, labelled "1일" and so on, plus a last
        /// row labelled "합계". For February in a leap year that makes 29 day rows and 1 total row,
        /// 30 rows in all. A range over several months gets 31 day rows.
        /// </summary>
        private void SetDataRow()
        {
            // One month gets its own days. A range that spans several months adds each month's
            // days into one set of day rows, so it gets the longest month's 31.
            aDayCnt = Convert.ToDateTime(m_Condi.StartDate).ToString("yyyyMM") == Convert.ToDateTime(m_Condi.EndDate).ToString("yyyyMM")
                ? DateTime.DaysInMonth(Convert.ToDateTime(m_Condi.StartDate).Year, Convert.ToDateTime(m_Condi.StartDate).Month) : 31;

            // Runs aDayCnt + 1 times. Indexes 0 to aDayCnt - 1 are days 1 to aDayCnt, and the last
            // pass, at index aDayCnt, is the total row. These indexes hold because LoadData clears
            // the table first.
            for (int i = 1; i <= aDayCnt + 1; i++)
            {
                DataRow aDr = this.IncomeMonthTaxInfoList.DataTable.NewRow();

                if (i == aDayCnt + 1)
                {
                    aDr[IncomeMonthTaxInfoList.DAY.ColumnName] = "합계";
                }
                else
                {
                    aDr[IncomeMonthTaxInfoList.DAY.ColumnName] = i.ToString() + "일";
                }

                aDr[IncomeMonthTaxInfoList.BOHUMCNT.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHOCNT.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.JABOCNT.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.SANJAECNT.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.JAEHECNT.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.ILBANCNT.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHUMCHUNGGU.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHUMBONGY.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHUMBONNGY.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHUMTOTJINRYOBI.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHOCHUNGGU.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHOBONGY.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHOBONNGY.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BOHOTOTJINRYOBI.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.JABOTOTJINRYOBI.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.SANJAETOTJINRYOBI.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.JAEHETOTJINRYOBI.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.ILBANRECV.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.CHUNGGU.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BONGY.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.BONNGY.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.TOTJINRYOBI.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.CHA.ColumnName] = "0";
                aDr[IncomeMonthTaxInfoList.SUMCHA.ColumnName] = "0";                
                
                this.IncomeMonthTaxInfoList.DataTable.Rows.Add(aDr);
            }
        }

        /// <summary>
        /// Binds the grid to the DataSet and writes a two-level header by column position: row 0
        /// holds the department captions and row 1 the caption of each single column.
        /// </summary>
        private void SetGrid()
        {
            string strCaption = string.Empty;

            // Two fixed rows hold the two header levels that the captions below are written into.
            m_Grid.Rows.Fixed = 2;
            m_Grid.DataSource = this.DataSet;
            m_Grid.DataMember = this.IncomeMonthTaxInfoList.DataTable.TableName;
            // Only fixed cells merge, and only in columns 0 and 1 and along row 0. Neighbouring
            // cells with the same text join, so the six "인원" cells of row 0 become one heading and
            // "일자" spans both header rows of column 0.
            m_Grid.AllowMerging = AllowMergingEnum.FixedOnly;
            m_Grid.Cols[0].AllowMerging = m_Grid.Cols[1].AllowMerging = true;
            m_Grid.Rows[0].AllowMerging = true;

            // Only the first 12 columns get centred header text.
            for (int i = 0; i < 12; i++)
            {
                m_Grid.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            // Both header cells of column 0 get the same text so that they merge.
            m_Grid[0, 0] = m_Grid[1, 0] = "일자";
            m_Grid[0, 1] = m_Grid[0, 2] = m_Grid[0, 3] = m_Grid[0, 4] = m_Grid[0, 5] = m_Grid[0, 6] = "인원";
            // Row 0 groups: columns 7 to 10 are the 보험 amounts and 11 to 14 the 보호 amounts,
            // followed by one column each for 자보, 산재, 재해 and 일반.
            m_Grid[0, 7] = m_Grid[0, 8] = m_Grid[0, 9] = m_Grid[0, 10] = "보험";
            m_Grid[0, 11] = m_Grid[0, 12] = m_Grid[0, 13] = m_Grid[0, 14] = "보호";
            m_Grid[0, 15] = "자보";
            m_Grid[0, 16] = "산재";
            m_Grid[0, 17] = "재해";
            m_Grid[0, 18] = "일반";

            // The total caption lists the departments that CombineQuery adds into the shared total
            // columns for these flags: SubCkb adds 자보, 산재 and 재해, and BigubCkb adds 일반.
            if (m_Condi.SubCkb == true && m_Condi.BigubCkb == false)
            {
                strCaption = "계(보험+보호+자보+산재+재해)";
            }
            else if (m_Condi.SubCkb == true && m_Condi.BigubCkb == true)
            {
                strCaption = "계(보험+보호+자보+산재+재해+일반)";
            }
            else if (m_Condi.SubCkb == false && m_Condi.BigubCkb == true)
            {
                strCaption = "계(보험+보호+일반)";
            }
            else
            {
                strCaption = "계(보험+보호)";
            }

            // The four total columns share one caption so that they merge into a single heading.
            m_Grid[0, 19] = m_Grid[0, 20] = m_Grid[0, 21] = m_Grid[0, 22] = strCaption; 

            // Count columns 1 to 6 are narrow. Amount columns 7 to 22 are wider, to fit numbers
            // with thousands separators.
            for (int i = 1; i <= 6; i++)
            {
                m_Grid.Cols[i].Width = 35;
            }

            for (int i = 7; i <= 22; i++)
            {
                m_Grid.Cols[i].Width = 80;
            }

            // Row 1 names each column under its group: the six department counts, then 청구액, 본인부담금,
            // 비급여 and 총진료비 for 보험, for 보호 and for the total.
            m_Grid[1, 0] = "일자";
            m_Grid[1, 1] = "보험";
            m_Grid[1, 2] = "보호";
            m_Grid[1, 3] = "자보";
            m_Grid[1, 4] = "산재";
            m_Grid[1, 5] = "재해";
            m_Grid[1, 6] = "일반";
            m_Grid[1, 7] = "청구액";
            m_Grid[1, 8] = "본인부담금";
            m_Grid[1, 9] = "비급여";
            m_Grid[1, 10] = "총진료비";
            m_Grid[1, 11] = "청구액";
            m_Grid[1, 12] = "본인부담금";
            m_Grid[1, 13] = "비급여";
            m_Grid[1, 14] = "총진료비";
            m_Grid[1, 15] = "총진료비";
            m_Grid[1, 16] = "총진료비";
            m_Grid[1, 17] = "총진료비";
            // The 일반 column is captioned 영수액, which matches the ILBANRECV sum that CombineQuery
            // fills for UDEPT 0.
            m_Grid[1, 18] = "영수액";
            m_Grid[1, 19] = "청구액";
            m_Grid[1, 20] = "본인부담금";
            m_Grid[1, 21] = "비급여";
            m_Grid[1, 22] = "총진료비";            
        }
    }
}
