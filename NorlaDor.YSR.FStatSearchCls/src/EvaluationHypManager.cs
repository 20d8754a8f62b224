/*
 * Computes hypertension drug-prescription indicators from per-year claim views and shows them in a
 * C1FlexGrid. Construction derives the year range and inclusive period from m_Condi, creates any
 * missing BMBHVIEW<year> views and caches a quoted patient list used by later queries. ExecuteLoad
 * and ExecuteLoadSub both call LoadData, which picks a query by m_SubQuery. An empty value gives
 * the eight-row summary that CombineQuery1 turns into five indicator rows, while the indicator
 * names give patient-level or drug-line detail rows filled straight into the bound table. The
 * query builders append SQL to a string passed by ref, share the ViewName field and switch dialect
 * on YSRConnect.UsingPostgreSql.
 */
#region Using Directives

using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

using C1.Win.C1FlexGrid;
#endregion

namespace NorlaDor.YSR.FStatSearchCls
{	
    #region Class EvaluationHypManager -
    /// <summary>
    /// EvaluationHypManager
    /// </summary>
    public class EvaluationHypManager
    {
        #region Declaration

        ///------------------------------------------------
        /// 1.EvaluationHypInfoList Object ~
        ///------------------------------------------------
        private EvaluationHypInfoList m_EvaluationHypInfoList = null;

        ///------------------------------------------------
        /// 2.IniFile ~
        ///------------------------------------------------
        private string m_IniFile = string.Empty;

        ///------------------------------------------------
        /// 3.DataSet 정보
        ///------------------------------------------------
        private DataSet m_DataSet = null;
        /// <summary>
        /// Each manager keeps its own grid, condition and query mode.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        private string m_DetailQuery = string.Empty;
        /// <summary>
        /// Static, so every instance names its DataSet the same; the name is used only when
        /// InitDataValue creates m_DataSet.
        /// </summary>
        private static string m_DataSetName = "HypInfoSet";

        ///------------------------------------------------
        /// 4.Spread 정보
        ///------------------------------------------------
        private C1FlexGrid m_Grid = null;

        ///-----------------------------------------------
        /// 5.데이터 검색조건 정보
        ///----------------------------------------------
        private YSRStatSearchCondi m_Condi = null;

        ///-----------------------------------------------
        /// 6.환자처방조사 Parameter
        ///----------------------------------------------
        private string trCode = string.Empty; //진료구분

        /// <summary>
        /// Overwritten by each query builder with the view name of the year it is appending. It
        /// holds a meaningful value only while that builder runs, so it must not be read across
        /// calls.
        /// </summary>
        private string ViewName = string.Empty;
        /// <summary>
        /// Every builder loops from aStartYear to aEndYear inclusive and emits one block per
        /// calendar year, joined by UNION ALL. A range from 2021 to 2023, for example, produces
        /// three blocks.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Inclusive length of the evaluation period. Its Days value is written into the SQL text
        /// as the denominator of the coverage percentages.
        /// </summary>
        private TimeSpan EvaPeriod;

        /// <summary>
        /// Filled once by GetEvaPatientCNO and pasted verbatim inside IN (...) by Query3_2 and the
        /// DetailQuery methods. It is either a comma-separated list of quoted patient numbers or a
        /// single empty quoted literal.
        /// </summary>
        private string aPatientCNO = string.Empty;
        private string ablocker = string.Empty;
        /// <summary>
        /// Stays empty unless YSRBohumTable.GetPoly() is true, in which case it prefixes every view
        /// and source table name built below.
        /// </summary>
        private string aPolyNum = string.Empty;

        #endregion

        #region Constructor ~

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aCondi"></param>
        public EvaluationHypManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;						
            // With m_SubQuery empty, LoadData builds the summary query, so an instance made with
            // this overload always produces the summary grid.
            m_SubQuery = string.Empty;
            m_DetailQuery = string.Empty;
            m_Filter = string.Empty;

            // InitDataValue already queries the database and may create views, so constructing a
            // manager is not free of side effects.
            InitDataValue();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aCondi"></param>
        public EvaluationHypManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            // LoadData compares this text exactly with the indicator names that CombineQuery1
            // writes into INDEXNAME. A value containing "Empty" makes LoadData clear the table
            // without filling it.
            m_SubQuery = aSubQuery;
            m_DetailQuery = string.Empty;
            m_Filter = aFilter;

            InitDataValue();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The list is created in InitDataValue, so after construction this is non-null. Its
        /// DataTable is the table that the grid binds to and that LoadData clears and fills.
        /// </summary>
        public EvaluationHypInfoList EvaHypInfoList
        {
            get { return this.m_EvaluationHypInfoList; }
        }

        /// <summary>
        /// Passed to the EvaluationHypInfoList constructor and used as the grid's DataSource, so
        /// the grid and the list share one DataSet.
        /// </summary>
        public DataSet DataSet
        {
            get { return this.m_DataSet; }
        }

        #endregion

        #region InitDataValue ~

        /// <summary>
        /// Derives all remaining per-instance state from m_Condi. StartDate and EndDate must
        /// convert with Convert.ToDateTime, or the constructor throws before the manager is usable.
        /// </summary>
        private void InitDataValue()
        {            
            // Takes the parent folder of the startup path, keeping the trailing backslash, and
            // points at windows\FStat_C.ini beneath it.
            int i = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            // Worked example: a startup path of C:\App\Bin gives i at the last backslash, Remove
            // keeps "C:\App\", and the next line makes "C:\App\windows\FStat_C.ini".
            m_IniFile = Application.StartupPath.Remove((i + 1), (Application.StartupPath.Length - i - 1));			
            m_IniFile = m_IniFile + "windows\\FStat_C" + ".ini";

            // The DataSet must exist before the list is built, because the list constructor
            // receives it together with the condition and the ini path.
            m_DataSet  = new DataSet(m_DataSetName);
            m_EvaluationHypInfoList = new EvaluationHypInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept for the loops; month limits are rebuilt from m_Condi each
            // time by GetDuration and GetSameYearDuration.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            EvaPeriod = (Convert.ToDateTime(m_Condi.EndDate).Subtract(Convert.ToDateTime(m_Condi.StartDate)));
            // One day is added so the period counts both the start and end dates. For example, 1
            // Jan to 31 Dec gives 364 + 1 = 365.
            EvaPeriod = EvaPeriod.Add(new TimeSpan(1, 0, 0, 0));

            // With GetPoly on, every year view and table name is prefixed by the user's poly
            // number. All name builders below concatenate aPolyNum for this reason.
            if (YSRBohumTable.GetPoly())
            {
                // The poly number is looked up by the condition's UserId. It must be set before
                // CheckExistView, because view names are built from it.
                aPolyNum = YSRBohumTable.GetPolyNum(m_Condi.UserId);
            }            

            // Views must exist before any query references BMBHVIEW<year>, and aPatientCNO must be
            // filled before Query3_2 and the DetailQuery methods use it. This order is why both
            // run in the constructor path.
            this.CheckExistView();

            this.GetEvaPatientCNO();                                                               
        }
        /// <summary>
        /// Builds a comma-separated quoted list of patients, aged 30 or over, with more than one
        /// prescription and more than 6 total days. The list is used in IN (...) clauses. It is the
        /// same cohort that feeds row 2 of the summary.
        /// </summary>
        private void GetEvaPatientCNO()
        {
            // Runs one SQL query and stores the result only in aPatientCNO; nothing is returned.
            string aQuery = String.Empty;
            DataTable aDataTable = new DataTable();
            
            // CC has one row per prescription, keyed by UDEPTG, GYOBUDATE and GYOBUNUM, with
            // MAX(TRDAY) as its days. The outer query counts and sums those rows per patient.
            aQuery = "    SELECT CC.CNO AS CNO, COUNT(CC.CNO) AS CNT, SUM(CC.TRDAY) AS TOTTRDAY ";
            aQuery += "   FROM ( ";            
            // The check against aEndYear keeps a UNION ALL from trailing the last year's block.
            // With a single year, no UNION ALL is written.
            for (int i = aStartYear; i <= aEndYear; i++)
            {
                // Query3 groups without CNO, so MIN(CNO) picks one patient number for each
                // prescription.
                aQuery += "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM, MIN(CNO) AS CNO, MAX(TRDAY) AS TRDAY ";
                this.Query3(i, ref aQuery);
                if (i != aEndYear)
                {
                    aQuery += "    UNION ALL ";
                }
            }
            aQuery += "       ) AS CC ";
            aQuery += "      INNER JOIN PATIENT P ";
            aQuery += "         ON P.CNO = CC.CNO ";
            aQuery += "   WHERE cast(GETYSRAGETOAGE(GetYsrAge(p.BIRTHDAY, GETDATE())) as integer) >= 30 ";
            aQuery += "   GROUP BY CC.CNO ";
            aQuery += "   HAVING COUNT(*) > 1 ";
            aQuery += "      AND SUM(CC.TRDAY) > 6 ";

            // The rows only need the CNO column. CNT and TOTTRDAY appear in the select solely for
            // the HAVING filter.
            aDataTable = YSRConnect.YSRExecuteFill(aQuery, "CNO");
            if (aDataTable.Rows.Count == 0)
            {
                // With no patients, the list becomes a single empty quoted literal. This keeps
                // "CNO IN (...)" syntactically valid while matching nothing real.
                aPatientCNO = "''";
                return;
            }
            else
            {
                // Example: rows A, B and C give the quoted values of A, B and C separated by ", ".
                // The separator is skipped after the last row.
                for (int i = 0; i < aDataTable.Rows.Count; i++)
                {
                    // The field is appended to, not reset, so this relies on starting from its
                    // initial empty value. Within this class it is called only once, from
                    // InitDataValue.
                    aPatientCNO += UBString.QuotedStr(Convert.ToString(aDataTable.Rows[i]["CNO"]));
                    if (i < aDataTable.Rows.Count - 1)
                    {
                        aPatientCNO += ", ";
                    }
                }
            }
        }      
        #endregion

        #region ExecuteLoad ~

        /// <summary>
        /// Loader for the summary grid. It binds the grid to the list's table, copies each column
        /// caption and shows only the allowed summary columns. It returns the bound table, or a
        /// fresh empty DataTable when LoadData returns false.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable dataTable = new DataTable();
            DataTable dataTable1 = new DataTable();
           
            if (LoadData() == true)
            {										
				// DataMember must name the bound table so the grid shows the list's table rather
				// than the first table in the DataSet.
				m_Grid.DataSource = DataSet;
                m_Grid.DataMember = EvaHypInfoList.DataTable.TableName      ;

                dataTable = this.EvaHypInfoList.DataTable;								

                // The permission table is read through its COL and AUTH columns. A column is shown
                // only when some row names it and has AUTH equal to "1".
                dataTable1 = YSRQueryCom.GetColumnAuth(m_Condi);
				
                if (dataTable.Columns.Count > 0)
                {                                        						
                    // Grid column i is paired with table column i by position, so this loop
                    // depends on the grid columns following the table's column order after
                    // binding.
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        DataColumn dataColumn = dataTable.Columns[i];                        
                        
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = dataColumn.Caption;

                        // Every column starts hidden. Only the listed columns that have a row with
                        // AUTH = "1" and a matching COL become visible.
                        m_Grid.Cols[i].Visible = false;                      

                        // Only DOMAIN, INDEXNAME, INDEX, DETAIL and INFO can become visible here.
                        // The non-short-circuit | evaluates every comparison but gives the same
                        // truth value as ||.
                        if (dataColumn.ColumnName == EvaluationHypInfoList.DOMAIN.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.INDEXNAME.ColumnName |
                            dataColumn.ColumnName == EvaluationHypInfoList.INDEX.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.DETAIL.ColumnName |
                            dataColumn.ColumnName == EvaluationHypInfoList.INFO.ColumnName)
                        {
                            // The scan stops at the first permission row that matches. Any later
                            // rows for the same column are ignored.
                            for (int j = 0; j < dataTable1.Rows.Count; j++)
                            {
                                DataRow dataRow = dataTable1.Rows[j];

                                if (dataRow["AUTH"].ToString() == "1")
                                {
                                    if (dataRow["COL"].ToString() == dataColumn.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }                
            }

            // These columns are looked up by name after the if block, so they must exist in the
            // grid even when LoadData returns false.
            m_Grid.Cols[EvaluationHypInfoList.INDEXNAME.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            // Right-aligns the percentage text that CombineQuery1 writes into INDEX, for example "
            // 68.49%".
            m_Grid.Cols[EvaluationHypInfoList.INDEX.ColumnName].TextAlign = TextAlignEnum.RightCenter;

            return dataTable;
        }

        /// <summary>
        /// Loader for the detail grids. It uses the same binding and permission check as
        /// ExecuteLoad, but the set of columns that may be shown depends on m_SubQuery.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable dataTable = new DataTable();
            DataTable dataTable1 = new DataTable();
         
            if (LoadData() == true)
            {				
				m_Grid.DataSource = DataSet;
                m_Grid.DataMember = EvaHypInfoList.DataTable.TableName;

                dataTable = this.EvaHypInfoList.DataTable;

                dataTable1 = YSRQueryCom.GetColumnAuth(m_Condi);
				
                if (dataTable.Columns.Count > 0)
                {                    
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        DataColumn dataColumn = dataTable.Columns[i];                        
                        
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = dataColumn.Caption;

                        m_Grid.Cols[i].Visible = false;                                               

                        // TOTDAY holds the period's day count. "#,##0" shows 365 as "365" and 1234
                        // as "1,234".
                        if (dataColumn.ColumnName == EvaluationHypInfoList.TOTDAY.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }                    
                        // Persistence details show patient-level columns, while the other
                        // indicators show prescription and drug-line columns.
                        if (m_SubQuery == "처방일수율" | m_SubQuery == "처방지속군비율")
                        {
                            // These are the columns produced by the patient-level detail query in
                            // LoadData: patient identity, summed days, prescription count, period
                            // days and percentage.
                            if (dataColumn.ColumnName == EvaluationHypInfoList.CNO.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.PATIENT.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.GENDER.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.AGE.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.TRDAY.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.TOTDAY.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.JRDAY.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.PERCENT.ColumnName)
                            {
                                for (int j = 0; j < dataTable1.Rows.Count; j++)
                                {
                                    DataRow dataRow = dataTable1.Rows[j];

                                    if (dataRow["AUTH"].ToString() == "1")
                                    {
                                        if (dataRow["COL"].ToString() == dataColumn.ColumnName)
                                        {
                                            m_Grid.Cols[i].Visible = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // These are the drug-line columns selected by DetailQuery3,
                            // DetailQuery4 and DetailQuery5. TRDAY1 is the alias they give to a
                            // line's MIN(TRDAY), so it does not clash with the patient-level
                            // TRDAY.
                            if (dataColumn.ColumnName == EvaluationHypInfoList.YYMM.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.SERIAL.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.CNO.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.PATIENT.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.GENDER.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.AGE.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.SUB.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.CINGCODE.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.CGCODE.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.CGNAME.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.TRDOSE.ColumnName |
                                dataColumn.ColumnName == EvaluationHypInfoList.TRCNT.ColumnName | dataColumn.ColumnName == EvaluationHypInfoList.TRDAY1.ColumnName)
                            {
                                for (int j = 0; j < dataTable1.Rows.Count; j++)
                                {
                                    DataRow dataRow = dataTable1.Rows[j];

                                    if (dataRow["AUTH"].ToString() == "1")
                                    {
                                        if (dataRow["COL"].ToString() == dataColumn.ColumnName)
                                        {
                                            m_Grid.Cols[i].Visible = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }              
            }

            // As in ExecuteLoad, this lookup by name runs whichever branch ran, so PERCENT must
            // exist as a grid column for every detail kind.
            m_Grid.Cols[EvaluationHypInfoList.PERCENT.ColumnName].TextAlign = TextAlignEnum.RightCenter;

            return dataTable;
        }

        #endregion

        #region LoadData ~

        /// <summary>
        /// Builds one SQL string chosen by m_SubQuery, clears the bound table, runs the query and
        /// sets captions. It returns false only when m_DataSet is null.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null. Each branch either assigns it outright or appends year blocks to it.
            string aQuery = null;

            if (this.m_DataSet != null)
            {
                if (m_SubQuery == string.Empty)
                {
                    // Summary query built as eight UNION ALL blocks tagged NUM 0..7 and ordered by
                    // NUM. CombineQuery1 reads the rows by position, so every block must return
                    // exactly one row. The aggregate selects without GROUP BY guarantee this even
                    // when nothing matches.
                    aQuery = "SELECT 0 AS NUM, COUNT(A.CNO) AS DETAIL1, coalesce(SUM(TRDAY), 0) AS DETAIL2, " + EvaPeriod.Days.ToString() + " AS DETAIL3 ";
                    // In row 0, DETAIL1 is the qualifying patient count, DETAIL2 their summed
                    // prescription days and DETAIL3 the period length in days.
                    aQuery += "FROM ( ";
                    aQuery += "         SELECT CNO AS CNO, SUM(TRDAY) AS TRDAY ";
                    aQuery += "         FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // Per year, Query1 yields one row per patient and prescription. AA gathers
                        // these across all years, so GROUP BY CNO totals a patient's days over the
                        // whole range.
                        aQuery += "             SELECT CNO, MAX(TRDAY) AS TRDAY ";
                        this.Query1(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "         UNION ALL ";
                        }
                    }
                    aQuery += "             ) AS AA ";
                    aQuery += "         GROUP BY CNO ";
                    // Qualifying patient: at least two prescriptions in the period and at least 7
                    // summed prescription days. The same thresholds appear as "> 1" and "> 6" in
                    // the Query3-based blocks and in GetEvaPatientCNO. They must be kept in step
                    // with these, or the denominators will disagree.
                    aQuery += "         HAVING COUNT(CNO) >= 2 AND SUM(AA.TRDAY) >= 7 ";
                    aQuery += "     ) AS A ";
                    aQuery += "    INNER JOIN PATIENT P ";
                    aQuery += "        ON A.CNO = P.CNO ";
                    // Age comes from GetYsrAge with GETDATE() as the reference date, so the
                    // 30-or-over test uses the patient's age when the query runs.
                    aQuery += "WHERE cast(GETYSRAGETOAGE(GetYsrAge(P.BIRTHDAY, GETDATE())) as integer) >= 30 ";
                                      
                    aQuery += "UNION ALL ";
                    // Row 1 reports only DETAIL2, the qualifying patients whose coverage is at
                    // least 80%. CombineQuery1 takes the denominator from row 0.
                    aQuery += "SELECT 1 AS NUM, 0 AS DETAIL1, COUNT(B.CNO) AS DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    aQuery += "         SELECT CNO AS CNO, coalesce(SUM(BB.TRDAY), 0) AS TRDAY, " + EvaPeriod.Days.ToString() + " AS TOTDAY, ";
                    // Per-patient coverage is summed days / period days * 100. Both operands are
                    // cast to double so the division does not truncate. Example: 300 / 365 * 100 =
                    // 82.19, which passes the >= 80 filter below.
                    aQuery += "                (cast(coalesce(SUM(BB.TRDAY), 0) as DOUBLE PRECISION)/cast(" + EvaPeriod.Days.ToString() + " as DOUBLE PRECISION)*100) AS PERCENT ";
                    aQuery += "         FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += "             SELECT CNO, MAX(TRDAY) AS TRDAY ";
                        this.Query1(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "         UNION ALL ";
                        }
                    }
                    aQuery += "             ) AS BB ";
                    aQuery += "         GROUP BY CNO ";
                    aQuery += "         HAVING COUNT(CNO) >= 2 AND COALESCE(SUM(BB.TRDAY), 0) >= 7 ";
                    aQuery += "     ) AS B ";
                    aQuery += "    INNER JOIN PATIENT P ";
                    aQuery += "        ON B.CNO = P.CNO ";
                    // PERCENT is computed inside B, so the 80 threshold filters patients after
                    // their days have been summed.
                    aQuery += "WHERE B.PERCENT >= 80 ";
                    aQuery += "   AND cast(GETYSRAGETOAGE(GetYsrAge(P.BIRTHDAY, GETDATE())) as integer) >= 30 ";
                    
                    aQuery += "UNION ALL ";
                    // Row 2 counts prescriptions (SUM of per-patient CNT), not patients. Its value
                    // serves as the denominator for row 3.
                    aQuery += "SELECT 2 AS NUM, coalesce(SUM(CNT),0) AS DETAIL1, 0 AS DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    // CNT is the number of prescriptions for one patient. The outer SUM(CNT) adds
                    // them over all patients who pass the age and repeat filters.
                    aQuery += "       SELECT COUNT(CC.CNO) AS CNT, SUM(CC.TRDAY) AS TOTTRDAY ";
                    aQuery += "       FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += "            SELECT UDEPTG, GYOBUDATE, GYOBUNUM, MIN(CNO) AS CNO, MAX(TRDAY) AS TRDAY ";
                        this.Query3(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "        UNION ALL ";
                        }
                    }
                    aQuery += "           ) AS CC ";
                    aQuery += "         INNER JOIN PATIENT P ";
                    aQuery += "            ON P.CNO = CC.CNO ";
                    aQuery += "       WHERE cast(GETYSRAGETOAGE(GetYsrAge(p.BIRTHDAY, GETDATE())) as integer) >= 30 ";
                    aQuery += "       GROUP BY CC.CNO ";
                    aQuery += "       HAVING COUNT(*) > 1 ";
                    aQuery += "         AND SUM(CC.TRDAY) > 6 ";
                    aQuery += "    ) AS C1 ";

                    aQuery += "UNION ALL ";
                    // Row 3's DETAIL2 is the number of distinct prescriptions in which at least
                    // one drug class appears with two different drug codes.
                    aQuery += "SELECT 3 AS NUM, 0 AS DETAIL1, COUNT(*) AS DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    // A prescription is identified by UDEPTG, GYOBUDATE and GYOBUNUM. DISTINCT
                    // here makes a prescription with two duplicated classes count only once.
                    aQuery += "       SELECT DISTINCT UDEPTG, GYOBUDATE, GYOBUNUM ";
                    aQuery += "       FROM ( ";
                    aQuery += "              SELECT VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";                                       
                    aQuery += "              FROM ( ";
                    // V comes from Query3_2 and is therefore limited to the cohort in aPatientCNO.
                    // The joins below attach each drug code's class SUB.
                    aQuery += "                      SELECT DISTINCT V.UDEPTG, V.GYOBUDATE, V.GYOBUNUM, V.CGC, E.SUB ";
                    aQuery += "                      FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // Query3_2 emits a complete SELECT for each year, so no select list is
                        // written before it here.
                        this.Query3_2(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "                       UNION ALL ";
                        }
                    }
                    aQuery += "                           ) AS V ";
                    aQuery += "                         INNER JOIN YAKGALIB YG ";
                    aQuery += "                            ON YG.CGCODE = V.CGC ";
                    aQuery += "                         INNER JOIN EVALUATION E ";
                    // A drug gets a class when the first four characters of its CINGCODE match a
                    // row of EVALUATION with PART 0. A drug with no such row drops out.
                    aQuery += "                            ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
                    // PostgreSQL gets SIMILAR TO and other servers get LIKE, but both receive the
                    // same bracket pattern text.
                    aQuery += "                       WHERE YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
                                              
                    aQuery += "                  ) AS VV ";                  
                    aQuery += "             GROUP BY VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";
                    // COUNT(*) > 1 within one class: the inner DISTINCT on CGC keeps one row per
                    // drug code, so a group larger than 1 means two different drugs of the same
                    // class.
                    aQuery += "             HAVING COUNT(*) > 1 ";
                    aQuery += "         ) AS VVV ";
                    aQuery += "     ) AS C2 ";
                                 
                    aQuery += "UNION ALL ";
                    // Row 4's DETAIL1 is the count of prescriptions that use three or more drug
                    // classes, less those removed by the comorbidity EXCEPT below.
                    aQuery += "SELECT 4 AS NUM, COUNT(*) AS DETAIL1, 0 DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += "SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        // DiffElement with except = false supplies FROM, the joins and WHERE for
                        // the hypertension-coded rows of year i.
                        this.DiffElement(i, false, ref aQuery);
                        aQuery += "GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        // COUNT(DISTINCT SUB) counts classes, not the drug rows the diagnosis join repeats.
                        aQuery += "HAVING COUNT(DISTINCT SUB) >= 3 ";
                        // EXCEPT removes prescriptions that also match the comorbidity diagnosis
                        // list (DiffElement with except = true). Each year's block is subtracted
                        // inside that year, before the UNION ALL across years.
                        aQuery += "EXCEPT ( ";
                        aQuery += "         SELECT DISTINCT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, true, ref aQuery);
                        aQuery += "         GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        // The EXCEPT side runs the same HAVING over only the comorbidity-coded
                        // rows. A prescription is removed when those rows alone reach three or
                        // more classes.
                        aQuery += "         HAVING COUNT(DISTINCT SUB) >= 3 ";
                        aQuery += "       ) ";
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "    ) AS D1 ";

                    aQuery += "UNION ALL ";
                    // Row 5's DETAIL2 uses the row 4 condition plus at least one class whose SUB
                    // starts with "이뇨제".
                    aQuery += "SELECT 5 AS NUM, 0 AS DETAIL1, COUNT(*) DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += "SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, false, ref aQuery);
                        aQuery += "GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        aQuery += "HAVING COUNT(DISTINCT SUB) >= 3 ";
                        // The SUM counts rows whose SUB starts with "이뇨제". A result of at least 1
                        // means at least one such row is in the prescription.
                        aQuery += "   AND SUM(CASE WHEN SUB LIKE " + UBString.QuotedStr("이뇨제%") + " THEN 1 ELSE 0 END) >= 1 ";
                        aQuery += "EXCEPT ( ";
                        aQuery += "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, true, ref aQuery);
                        aQuery += "        GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        aQuery += "        HAVING COUNT(DISTINCT SUB) >= 3 ";
                        aQuery += "           AND SUM(CASE WHEN SUB LIKE " + UBString.QuotedStr("이뇨제%") + " THEN 1 ELSE 0 END) >= 1 ";                        
                        aQuery += "       ) ";
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "    ) AS D2 ";

                    aQuery += "UNION ALL ";
                    // Row 6's DETAIL1 counts prescriptions with exactly two distinct classes that
                    // are not removed by the comorbidity EXCEPT.
                    aQuery += "SELECT 6 AS NUM, COUNT(*) AS DETAIL1, 0 DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += "SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, false, ref aQuery);
                        aQuery += "GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        aQuery += "HAVING COUNT(DISTINCT SUB) = 2 ";
                        aQuery += "EXCEPT ( ";
                        aQuery += "        SELECT DISTINCT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, true, ref aQuery);
                        aQuery += "        GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        aQuery += "        HAVING COUNT(DISTINCT SUB) = 2 ";
                        aQuery += "       ) ";
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "   ) AS E1 ";

                    aQuery += "UNION ALL ";
                    // Row 7's DETAIL2 counts the two-class prescriptions from row 6 whose pair
                    // matches one of the two sets below.
                    aQuery += "SELECT 7 AS NUM, 0 DETAIL1, COUNT(*) AS DETAIL2, 0 AS DETAIL3 ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += "SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, false, ref aQuery);
                        aQuery += "GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        aQuery += "HAVING COUNT(DISTINCT SUB) = 2 ";
                        aQuery += "   AND ( ";
                        // The two CASE counts must each reach 2 in a two-row group. That requires
                        // both rows to fall in the alpha-blocker/diuretic set, or both in the
                        // beta-blocker/angiotensin set. This includes a pair of two diuretics or
                        // two angiotensin-class drugs.
                        aQuery += "         COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("알파차단제(α-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("이뇨제%") + ") THEN SUB END) = 2 ";
                        aQuery += "         OR ";
                        aQuery += "         COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("베타차단제(β-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("안지오텐신%") + ") THEN SUB END) = 2 ";
                        aQuery += "       ) ";
                        aQuery += "EXCEPT ( ";
                        aQuery += "         SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
                        this.DiffElement(i, true, ref aQuery);
                        aQuery += "         GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
                        aQuery += "         HAVING COUNT(DISTINCT SUB) = 2 ";
                        aQuery += "            AND ( ";
                        aQuery += "                  COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("알파차단제(α-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("이뇨제%") + ") THEN SUB END) = 2 ";
                        aQuery += "                  OR ";
                        aQuery += "                  COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("베타차단제(β-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("안지오텐신%") + ") THEN SUB END) = 2 ";
                        aQuery += "                ) ";
                        aQuery += "       ) ";
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "    ) AS E2 ";
                    
                    // CombineQuery1 uses the row position as NUM, so this ordering is required.
                    // UNION ALL alone gives no guaranteed row order.
                    aQuery += "ORDER BY NUM ";
                }
                else if (m_SubQuery == "처방일수율" | m_SubQuery == "처방지속군비율")
                {
                    // Patient-level detail: one row per patient with name, gender text, age,
                    // summed days, prescription count and coverage.
                    aQuery = "SELECT A.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, GETSEXSTR(MIN(P.GENDER)) AS GENDER, GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) AS AGE, ";

                    // TOTDAY is the same constant on every row, namely the inclusive period length
                    // from EvaPeriod.
                    aQuery += "      coalesce(SUM(A.TRDAY), 0) AS TRDAY, coalesce(SUM(A.JRDAY),0) AS JRDAY, " + EvaPeriod.Days.ToString() + " AS TOTDAY, ";
                    // P and PERCENT refer to aliases defined in the same select list. The HAVING
                    // below filters on TRDAY, AGE and P as aliases. SQL Anywhere resolves
                    // select-list aliases; the PostgreSQL form repeats the expressions.
                    string pgPercent = "TRUNCNUM((cast(coalesce(SUM(A.TRDAY), 0) as numeric)/" + EvaPeriod.Days.ToString() + " *100), 2)";
                    // On PostgreSQL the percentage expression is written out again, because
                    // select-list aliases cannot be used there. For example, 300 days over 365
                    // gives 82.19, which is truncated to two places and shown as PERCENT with a
                    // "%" appended.
                    aQuery += YSRConnect.UsingPostgreSql
                        ? "      " + pgPercent + " AS P , STRING(" + pgPercent + ", '%') AS PERCENT  "
                        : "      TRUNCNUM((cast(TRDAY as bigint)/cast(TOTDAY as bigint) *100), 2) AS P , STRING(P, '%') AS PERCENT  ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // Each prescription contributes 1 to JRDAY, so the summed JRDAY equals the
                        // patient's prescription count.
                        aQuery += "    SELECT CNO, MAX(TRDAY) AS TRDAY, 1 AS JRDAY ";
                        this.Query1(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "     ) AS A";

                    aQuery += "    INNER JOIN PATIENT P ";
                    aQuery += "         ON A.CNO = P.CNO ";
                    // PostgreSQL needs A.CNO because both A and PATIENT P have a CNO column.
                    aQuery += YSRConnect.UsingPostgreSql ? "GROUP BY A.CNO " : "GROUP BY CNO ";
                    // The "처방지속군비율" detail adds the 80% threshold to the same patient list used
                    // for "처방일수율".
                    aQuery += YSRConnect.UsingPostgreSql
                        ? "HAVING COUNT(A.CNO) >= 2 AND coalesce(SUM(A.TRDAY), 0) >= 7 AND GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) >= 30 "
                        : "HAVING COUNT(CNO) >= 2 AND TRDAY >= 7 AND AGE >= 30 ";
                    if (m_SubQuery == "처방지속군비율")
                    {
                        aQuery += YSRConnect.UsingPostgreSql ? "AND " + pgPercent + " >= 80 " : "AND P >= 80 ";
                    }
                    // One row per patient, ordered by patient number.
                    aQuery += "ORDER BY CNO ";
                }
                else if (m_SubQuery == "동일성분군처방지속률")
                {                                                           
                    // Each DetailQuery3 call appends a complete SELECT with its own GROUP BY for
                    // one year. The ORDER BY below applies to the combined UNION ALL result.
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        this.DetailQuery3(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    // YYMM, SERIAL and CNO are the output aliases shared by all DetailQuery
                    // blocks, so they can be used to sort the union.
                    aQuery += "ORDER BY YYMM, SERIAL, CNO ";
                }
                else if (m_SubQuery == "심,뇌혈관질환등의 동반상병이 없는경우-이뇨제 병용투여율(권장지표)")
                {                    
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // DetailQuery4 lists the drug lines behind summary row 5, one year at a
                        // time.
                        this.DetailQuery4(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "ORDER BY YYMM, SERIAL, CNO ";
                }
                else if (m_SubQuery == "심,뇌혈관질환등의 동반상병이 없는경우-권장되지 않는 병용요법 처방률")
                {
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // DetailQuery5 lists the drug lines behind summary row 7, one year at a
                        // time.
                        this.DetailQuery5(i, ref aQuery);
                        if (i != aEndYear)
                        {
                            aQuery += "UNION ALL ";
                        }
                    }
                    aQuery += "ORDER BY YYMM, SERIAL, CNO ";
                }                

                // Both the DataSet and the bound table are cleared before refilling. Otherwise
                // repeated loads would append rows to the grid.
                m_DataSet.Clear();
                m_EvaluationHypInfoList.DataTable.Clear();

                if (m_SubQuery == string.Empty)
                {
                    // Summary rows are not filled directly. CombineQuery1 runs the query and
                    // builds the five indicator rows in code.
                    CombineQuery1(aQuery);
                }
                else if (m_SubQuery.Contains("Empty") == false)
                {
                    // Detail results are filled straight into the bound table, so the query's
                    // column aliases must match the list's column names.
                    YSRConnect.YSRExecuteFill(aQuery, m_EvaluationHypInfoList.DataTable);
                }   

                // Count is never below zero, so this branch always succeeds once the DataSet
                // exists.
                if (m_EvaluationHypInfoList.Count >= 0)
                {					
                    // Captions are reapplied after every load, including loads that return no
                    // rows.
                    m_EvaluationHypInfoList.SetColsCaption();							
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
        /// Month filter for one year of a multi-year range: the start year keeps months at or after
        /// the start month, and the end year keeps months at or before the end month. Middle
        /// years of a range spanning three or more years get no month filter from the callers.
        /// </summary>
        private string GetDuration(bool IsStartMonth)
        {
            // Returns a fragment that starts with "AND ", ready to follow an existing WHERE. The
            // month comes from m_Condi and is passed through UBString.QuotedStr before it is
            // compared with JRMM.
            string aQuery = string.Empty;
            
            aQuery = "AND ";
            if (IsStartMonth == true)
            {
                // A three-character JRMM holds the month as its first two digits plus 10. For
                // example, "13x" gives 13 - 10 = 3. A value of one or two characters is the month
                // itself.
                aQuery +=
                    "( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) ";
                aQuery += "OR ";
                aQuery += "( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) ) ";
            }
            else
            {
                // End-month form: the same two JRMM shapes as the start branch, compared with the
                // EndDate month using <=.
                aQuery +=
                    "( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) ";
                aQuery += "OR ";
                aQuery += "( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) ) ";
            }

            return aQuery;
        }

        /// <summary>
        /// For a single-year range, both the start-month and the end-month bounds apply. For
        /// example, March to June keeps months 3 through 6.
        /// </summary>
        private string GetSameYearDuration()
        {            
            // Joins the start-month and end-month fragments with AND, so the months in a
            // single-year range are bounded on both sides.
            return "AND " +
                "((( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) " +
                "OR " +
                "( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) )) " +
                "AND " +
                "(( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) " +
                "OR " +
                "( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) )))" + " ";
        }
                
        /// <summary>
        /// Appends FROM/WHERE/GROUP BY for one year's view. The caller supplies the SELECT list.
        /// The grouping yields one row per patient per prescription, carrying that prescription's
        /// MAX(TRDAY).
        /// </summary>
        private void Query1(int m_StartYear, ref string aQuery)
        {                                      
            // The view for year m_StartYear, prefixed by aPolyNum when poly mode is on.
            // CheckExistView creates it if it is missing.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            // The view is aliased by its own name, so the qualified CGC reference below resolves
            // to the view.
            aQuery += "FROM " + ViewName + " " + ViewName + " ";
            aQuery += "   INNER JOIN YAKGALIB YG ";
            aQuery += "      ON " + ViewName + ".CGC = YG.CGCODE ";
            // The ITEM pattern limits rows to the drug item codes listed. The EXISTS below further
            // keeps only drugs whose four-character ingredient prefix is in EVALUATION with PART
            // 0.
            aQuery += "        AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
            // ADMOPD = 1 appears in every hypertension-row query here. The comorbidity side of
            // DiffElement is the one place it is not applied.
            aQuery += "WHERE ADMOPD = 1 ";

            // For a multi-year range, only the first and last years get a month filter. A middle
            // year keeps all of its months.
            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += this.GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += this.GetDuration(false);
                }
            }
            else
            {
                aQuery += this.GetSameYearDuration();
            }

            // Diagnosis codes in the range I10 up to, but not including, I14, compared as strings.
            aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";

            aQuery += "   AND EXISTS ( ";
            // PostgreSQL has no TOP, so it gets LIMIT after the WHERE instead. Other servers get
            // TOP 1 in the select.
            aQuery += (YSRConnect.UsingPostgreSql == true ? "                 SELECT 'X' " : "                 SELECT TOP 1 'X' ");
            aQuery += "                 FROM EVALUATION E ";
            aQuery += "                 WHERE E.PART = 0 ";
            aQuery += "                    AND LEFT(YG.CINGCODE,4) = E.CINGCODE ";
            aQuery += (YSRConnect.UsingPostgreSql == true ? "limit 1 " : string.Empty);
            aQuery += "              ) ";

            // The view repeats each drug line once for every diagnosis row of the same claim.
            // Grouping per prescription lets the caller's MAX(TRDAY) take each prescription's days
            // once.
            aQuery += "GROUP BY CNO, GYOBUDATE, GYOBUNUM, UDEPTG ";
        }

        /// <summary>
        /// Same filters as Query1, but grouped per prescription without CNO. The caller takes
        /// MIN(CNO), so each prescription counts once.
        /// </summary>
        private void Query3(int m_StartYear, ref string aQuery)
        {
            // Same joins and filters as Query1. Only the final grouping differs.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            aQuery += "FROM " + ViewName + " " + ViewName + " ";
            aQuery += "   INNER JOIN YAKGALIB YG ";
            aQuery += "      ON " + ViewName + ".CGC = YG.CGCODE ";
            aQuery += "        AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
            aQuery += "WHERE ADMOPD = 1 ";

            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += this.GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += this.GetDuration(false);
                }
            }
            else
            {
                aQuery += this.GetSameYearDuration();
            }

            aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";            
            aQuery += "   AND EXISTS ( ";
            aQuery += (YSRConnect.UsingPostgreSql == true ? "                 SELECT 'X' " : "                 SELECT TOP 1 'X' ");
            aQuery += "                 FROM EVALUATION E ";
            aQuery += "                 WHERE E.PART = 0 ";
            aQuery += "                    AND LEFT(YG.CINGCODE,4) = E.CINGCODE ";
            aQuery += (YSRConnect.UsingPostgreSql == true ? "limit 1 " : string.Empty);
            aQuery += "              ) ";
            // Without CNO in the grouping, a prescription is one row even when the view's rows
            // repeat.
            aQuery += "GROUP BY GYOBUDATE, GYOBUNUM, UDEPTG ";
        }
        /// <summary>
        /// Emits a full SELECT with one row per prescription and drug code, restricted to the
        /// cohort from GetEvaPatientCNO. There is no drug-item or EVALUATION filter here; callers
        /// apply those after joining.
        /// </summary>
        private void Query3_2(int m_StartYear, ref string aQuery)
        {
            // Unlike Query1 and Query3, this does not join YAKGALIB, so the item pattern and class
            // filters are left to the caller's joins.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            // DISTINCT reduces the view to one row per prescription and drug code. The
            // duplicate-class checks need exactly this to count different drugs.
            aQuery += "SELECT DISTINCT UDEPTG, GYOBUDATE, GYOBUNUM, CGC ";
            aQuery += "FROM " + ViewName + " " + ViewName + " ";
            aQuery += "WHERE ADMOPD = 1 ";

            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += this.GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += this.GetDuration(false);
                }
            }
            else
            {
                aQuery += this.GetSameYearDuration();
            }

            aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";
            // Depends on GetEvaPatientCNO having run. With an empty cohort the list is the single
            // empty quoted literal, so the IN test matches no real patient.
            aQuery += "   AND CNO IN (" + aPatientCNO + ") ";
        }

        /// <summary>
        /// With except = false, gives the hypertension prescriptions in the period. With except =
        /// true, gives prescriptions carrying any listed comorbidity code. The except branch
        /// applies no year-month or ADMOPD filter, so a comorbidity anywhere in that year's view
        /// excludes the prescription.
        /// </summary>
        private void DiffElement(int m_StartYear, bool except, ref string aQuery)
        {
            // Appends FROM, the joins and WHERE only. The caller supplies the SELECT list, GROUP
            // BY and HAVING.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            aQuery += "FROM " + ViewName + " " + ViewName + " ";
            aQuery += "  INNER JOIN YAKGALIB YG ";
            aQuery += "     ON " + ViewName + ".CGC = YG.CGCODE ";
            aQuery += "        AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
            // This join supplies the SUB class used by the callers' HAVING. A drug that matches
            // several EVALUATION rows adds one row for each.
            aQuery += "  INNER JOIN EVALUATION E ";
            aQuery += "     ON E.PART = 0 ";
            aQuery += "        AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
            
            if (except == true)
            {
                aQuery += "WHERE ( ";
                // The comorbidity codes are exact codes, prefixes and half-open ranges, all
                // compared as strings. For example, 'I259' falls in 'I20'..'I26' because 'I259' >=
                // 'I20' and 'I259' < 'I26'.
                aQuery += "          (SCODE IN ('I110', 'I130', 'I131', 'I132', 'I517', 'I731', 'I738', 'I739', 'I771', 'I790', 'I792', 'N250', 'Z940', 'Z992', 'Z958', 'Z959', 'K551', 'K558','K559')) OR ";
                aQuery += "          (SCODE LIKE 'I12%' OR SCODE LIKE 'I42%' OR SCODE LIKE 'I43%' OR SCODE LIKE 'E05%') OR ";
                aQuery += "          (SCODE >= 'I20' AND SCODE < 'I26') OR ";
                aQuery += "          (SCODE >= 'I47' AND SCODE < 'I51') OR ";
                aQuery += "          (SCODE >= 'I60' AND SCODE < 'I68') OR ";
                aQuery += "          (SCODE >= 'I69' AND SCODE < 'I72') OR ";
                aQuery += "          (SCODE >= 'E10' AND SCODE < 'E15') OR ";
                aQuery += "          (SCODE >= 'N032' AND SCODE < 'N038') OR ";
                aQuery += "          (SCODE >= 'N052' AND SCODE < 'N058') OR ";
                aQuery += "          (SCODE >= 'N18' AND SCODE < 'N20') OR ";
                aQuery += "          (SCODE >= 'Z490' AND SCODE < 'Z493') ";
                aQuery += "       ) ";
            }
            else
            {
                // The hypertension side applies the same ADMOPD, I10 to I14 and month filters as
                // Query1.
                aQuery += "WHERE ADMOPD = 1 ";
                aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";
                if (aStartYear != aEndYear)
                {
                    if (m_StartYear == aStartYear)
                    {
                        aQuery += this.GetDuration(true);
                    }
                    else if (m_StartYear == aEndYear)
                    {
                        aQuery += this.GetDuration(false);
                    }
                }
                else
                {
                    aQuery += this.GetSameYearDuration();
                }
            }
        }

        /// <summary>
        /// Detail rows for same-class duplicates. It reuses the duplicate-finding subquery from
        /// summary row 3, then lists every drug line of those prescriptions.
        /// </summary>
        private void DetailQuery3(int m_StartYear, ref string aQuery)
        {
            // Output is one row per drug code of each listed prescription, with patient columns
            // and the drug's class text in SUB.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            // YYMM comes from the view's YYYYMM, which CheckExistView builds from the year and a
            // zero-padded JRMM.
            aQuery += "SELECT YYYYMM AS YYMM, SERIAL AS SERIAL, P.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, ";
            aQuery += "       GETSEXSTR(MIN(P.GENDER)) AS GENDER, GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) AS AGE, ";
            // Strips the leading drug code and one separator character from CGNAME.
            aQuery += "       MIN(RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1)) AS CGNAME, MIN(H.CINGCODE) AS CINGCODE, CGC AS CGCODE, ";
            aQuery += "       MIN(TRDOSE) AS TRDOSE, MIN(TRCNT) AS TRCNT, MIN(TRDAY) AS TRDAY1, ";
            // Shows a drug's class name, or two class names joined by a comma when the drug maps
            // to two or more EVALUATION rows.
            aQuery += "       (SELECT CASE WHEN COUNT(E.SUB) >= 2 THEN STRING(CAST(MIN(E.SUB) AS VARCHAR), ',', CAST(MAX(E.SUB) AS VARCHAR)) ";
            aQuery += "                    ELSE CAST(MIN(E.SUB) AS VARCHAR) ";
            aQuery += "               END AS SUB ";
            aQuery += "        FROM YAKGALIB YG ";
            aQuery += "           INNER JOIN EVALUATION E ";
            aQuery += "               ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
            aQuery += "        WHERE YG.CGCODE = CGC ";
            // Correlated on the outer row's CGC, so each output line shows the class or classes of
            // its own drug.
            aQuery += "        GROUP BY CGCODE ) AS SUB ";
            aQuery += "FROM ( ";
            aQuery += "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";            
            aQuery += "        FROM ( ";
            aQuery += "                SELECT VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";                                       
            aQuery += "                FROM ( ";
            aQuery += "                        SELECT DISTINCT V.UDEPTG, V.GYOBUDATE, V.GYOBUNUM, V.CGC, E.SUB ";
            aQuery += "                        FROM ( ";
            this.Query3_2(m_StartYear, ref aQuery);
            aQuery += "                             ) AS V ";
            aQuery += "                            INNER JOIN YAKGALIB YG ";
            aQuery += "                               ON YG.CGCODE = V.CGC ";
            aQuery += "                            INNER JOIN EVALUATION E ";
            aQuery += "                               ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE, 4) ";
            aQuery += "                        WHERE YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";                                  
            aQuery += "                     ) AS VV ";                  
            aQuery += "                GROUP BY VV.UDEPTG, VV.GYOBUDATE, VV.GYOBUNUM, VV.SUB ";
            aQuery += "                HAVING COUNT(*) > 1 ";
            aQuery += "             ) AS VVV ";
            // G holds only the keys of prescriptions that have a duplicated class. The join back
            // to the year view brings in all of their drug lines.
            aQuery += "     ) AS G ";
            aQuery += "   INNER JOIN " + ViewName + " AS " + ViewName + " ";
            aQuery += "      ON " + ViewName + ".UDEPTG = G.UDEPTG ";
            aQuery += "         AND " + ViewName + ".GYOBUDATE = G.GYOBUDATE ";
            aQuery += "         AND " + ViewName + ".GYOBUNUM = G.GYOBUNUM ";
            aQuery += "   INNER JOIN PATIENT P ";
            aQuery += "      ON P.CNO = " + ViewName + ".CNO ";
            // H keeps only drug lines that have an EVALUATION class, so a prescription's other
            // drugs are left out of the listing. H.CINGCODE feeds the CINGCODE column.
            aQuery += "   INNER JOIN ( ";
            aQuery += "                 SELECT YG.CGCODE, YG.CINGCODE ";
            aQuery += "                 FROM YAKGALIB YG ";
            aQuery += "                    INNER JOIN EVALUATION E ";
            aQuery += "                        ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
            aQuery += "              ) AS H ";
            aQuery += "      ON H.CGCODE = " + ViewName + ".CGC ";
            aQuery += "WHERE ADMOPD = 1 ";
            aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";
            // On PostgreSQL the patient number is qualified as P.CNO, because CNO also exists in
            // the view.
            aQuery += YSRConnect.UsingPostgreSql ? "   AND P.CNO IN (" + aPatientCNO + ") " : "   AND CNO IN (" + aPatientCNO + ") ";

            // The outer rows get the same month filter as the inner query, so the listed lines
            // stay inside the period.
            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += this.GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += this.GetDuration(false);
                }
            }
            else
            {
                aQuery += this.GetSameYearDuration();
            }

            // One row per claim month, serial, patient and drug code within a prescription. The
            // MIN aggregates collapse the view's repeated rows for each diagnosis.
            aQuery += YSRConnect.UsingPostgreSql ? "GROUP BY YYMM, SERIAL, P.CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM " : "GROUP BY YYMM, SERIAL, CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM ";
        }

        /// <summary>
        /// Detail rows for summary row 5: prescriptions with three or more classes including a
        /// diuretic and no excluded comorbidity.
        /// </summary>
        private void DetailQuery4(int m_StartYear, ref string aQuery)
        {
            // Same output shape and outer joins as DetailQuery3. Only the way G picks
            // prescriptions differs.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            aQuery += "SELECT YYYYMM AS YYMM, SERIAL AS SERIAL, P.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, ";
            aQuery += "       GETSEXSTR(MIN(P.GENDER)) AS GENDER, GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) AS AGE, ";
            aQuery += "       MIN(RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1)) AS CGNAME, MIN(H.CINGCODE) AS CINGCODE, CGC AS CGCODE, ";
            aQuery += "       MIN(TRDOSE) AS TRDOSE, MIN(TRCNT) AS TRCNT, MIN(TRDAY) AS TRDAY1, ";
            aQuery += "       (SELECT CASE WHEN COUNT(E.SUB) >= 2 THEN STRING(CAST(MIN(E.SUB) AS VARCHAR), ',', CAST(MAX(E.SUB) AS VARCHAR)) ";
            aQuery += "                    ELSE CAST(MIN(E.SUB) AS VARCHAR) ";
            aQuery += "               END AS SUB ";
            aQuery += "        FROM YAKGALIB YG ";
            aQuery += "           INNER JOIN EVALUATION E ";
            aQuery += "               ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
            aQuery += "        WHERE YG.CGCODE = CGC ";
            aQuery += "        GROUP BY CGCODE ) AS SUB ";
            aQuery += "FROM ( ";
            aQuery += "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
            // G repeats the summary row 5 condition, including its EXCEPT against the comorbidity
            // rows.
            this.DiffElement(m_StartYear, false, ref aQuery);
            aQuery += "        GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
            aQuery += "        HAVING COUNT(DISTINCT SUB) >= 3 ";
            aQuery += "           AND SUM(CASE WHEN SUB LIKE " + UBString.QuotedStr("이뇨제%") + " THEN 1 ELSE 0 END) >= 1 ";
            aQuery += "        EXCEPT ( ";
            aQuery += "                  SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
            this.DiffElement(m_StartYear, true, ref aQuery);
            aQuery += "                  GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
            aQuery += "                  HAVING COUNT(DISTINCT SUB) >= 3 ";
            aQuery += "                     AND SUM(CASE WHEN SUB LIKE " + UBString.QuotedStr("이뇨제%") + " THEN 1 ELSE 0 END) >= 1 ";            
            aQuery += "               ) ";
            aQuery += "     ) AS G ";
            aQuery += "   INNER JOIN " + ViewName + " AS " + ViewName + " ";
            aQuery += "      ON " + ViewName + ".UDEPTG = G.UDEPTG ";
            aQuery += "         AND " + ViewName + ".GYOBUDATE = G.GYOBUDATE ";
            aQuery += "         AND " + ViewName + ".GYOBUNUM = G.GYOBUNUM ";
            aQuery += "   INNER JOIN PATIENT P ";
            aQuery += "      ON P.CNO = " + ViewName + ".CNO ";
            aQuery += "   INNER JOIN ( ";
            aQuery += "                 SELECT YG.CGCODE, YG.CINGCODE ";
            aQuery += "                 FROM YAKGALIB YG ";
            aQuery += "                    INNER JOIN EVALUATION E ";
            aQuery += "                        ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
            aQuery += "              ) AS H ";
            aQuery += "      ON H.CGCODE = " + ViewName + ".CGC ";
            // Unlike the summary, the outer rows are also limited to the aPatientCNO cohort, so
            // the listing can show fewer prescriptions than summary row 5 counts.
            aQuery += "WHERE ADMOPD = 1 ";
            aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";
            aQuery += YSRConnect.UsingPostgreSql ? "   AND P.CNO IN (" + aPatientCNO + ") " : "   AND CNO IN (" + aPatientCNO + ") ";

            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += this.GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += this.GetDuration(false);
                }
            }
            else
            {
                aQuery += this.GetSameYearDuration();
            }

            aQuery += YSRConnect.UsingPostgreSql ? "GROUP BY YYMM, SERIAL, P.CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM " : "GROUP BY YYMM, SERIAL, CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM ";
        }

        /// <summary>
        /// Detail rows for summary row 7: non-recommended two-class pairs with no excluded
        /// comorbidity.
        /// </summary>
        private void DetailQuery5(int m_StartYear, ref string aQuery)
        {
            // Same output shape and outer joins as DetailQuery3. G applies the summary row 7 pair
            // test.
            ViewName = this.aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            aQuery += "SELECT YYYYMM AS YYMM, SERIAL AS SERIAL, P.CNO AS CNO, MIN(P.PATIENT) AS PATIENT, ";
            aQuery += "       GETSEXSTR(MIN(P.GENDER)) AS GENDER, GETYSRAGETOAGE(GetYsrAge(MIN(BIRTHDAY), GETDATE())) AS AGE, ";
            aQuery += "       MIN(RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1)) AS CGNAME, MIN(H.CINGCODE) AS CINGCODE, CGC AS CGCODE, ";
            aQuery += "       MIN(TRDOSE) AS TRDOSE, MIN(TRCNT) AS TRCNT, MIN(TRDAY) AS TRDAY1, ";
            aQuery += "       (SELECT CASE WHEN COUNT(E.SUB) >= 2 THEN STRING(CAST(MIN(E.SUB) AS VARCHAR), ',', CAST(MAX(E.SUB) AS VARCHAR)) ";
            aQuery += "                    ELSE CAST(MIN(E.SUB) AS VARCHAR) ";
            aQuery += "               END AS SUB ";
            aQuery += "        FROM YAKGALIB YG ";
            aQuery += "           INNER JOIN EVALUATION E ";
            aQuery += "               ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
            aQuery += "        WHERE YG.CGCODE = CGC ";
            aQuery += "        GROUP BY CGCODE ) AS SUB ";
            aQuery += "FROM ( ";
            aQuery += "        SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
            // G repeats the row 7 condition and its comorbidity EXCEPT, so the prescriptions
            // listed are those counted in row 7's DETAIL2 for this year.
            this.DiffElement(m_StartYear, false, ref aQuery);
            aQuery += "        GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
            aQuery += "        HAVING COUNT(DISTINCT SUB) = 2 ";
            aQuery += "           AND ( ";
            aQuery += "                 COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("알파차단제(α-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("이뇨제%") + ") THEN SUB END) = 2 ";
            aQuery += "                 OR ";
            aQuery += "                 COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("베타차단제(β-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("안지오텐신%") + ") THEN SUB END) = 2 ";
            aQuery += "               ) ";
            aQuery += "        EXCEPT ( ";
            aQuery += "                  SELECT UDEPTG, GYOBUDATE, GYOBUNUM ";
            this.DiffElement(m_StartYear, true, ref aQuery);
            aQuery += "                  GROUP BY UDEPTG, GYOBUDATE, GYOBUNUM ";
            aQuery += "                  HAVING COUNT(DISTINCT SUB) = 2 ";
            aQuery += "                     AND ( ";
            aQuery += "                           COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("알파차단제(α-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("이뇨제%") + ") THEN SUB END) = 2 ";
            aQuery += "                           OR ";
            aQuery += "                           COUNT(DISTINCT CASE WHEN (SUB = " + UBString.QuotedStr("베타차단제(β-blocker)") + ") OR (SUB LIKE " + UBString.QuotedStr("안지오텐신%") + ") THEN SUB END) = 2 ";
            aQuery += "                         ) ";
            aQuery += "               ) ";
            aQuery += "     ) AS G ";
            aQuery += "   INNER JOIN " + ViewName + " AS " + ViewName + " ";
            aQuery += "      ON " + ViewName + ".UDEPTG = G.UDEPTG ";
            aQuery += "         AND " + ViewName + ".GYOBUDATE = G.GYOBUDATE ";
            aQuery += "         AND " + ViewName + ".GYOBUNUM = G.GYOBUNUM ";
            aQuery += "   INNER JOIN PATIENT P ";
            aQuery += "      ON P.CNO = " + ViewName + ".CNO ";
            aQuery += "   INNER JOIN ( ";
            aQuery += "                 SELECT YG.CGCODE, YG.CINGCODE ";
            aQuery += "                 FROM YAKGALIB YG ";
            aQuery += "                    INNER JOIN EVALUATION E ";
            aQuery += "                        ON E.PART = 0 AND E.CINGCODE = LEFT(YG.CINGCODE,4) ";
            aQuery += "              ) AS H ";
            aQuery += "      ON H.CGCODE = " + ViewName + ".CGC ";
			aQuery += "WHERE ADMOPD = 1 ";
            aQuery += "   AND (SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + ") ";
            // As in DetailQuery4, the listing is limited to the aPatientCNO cohort, which the
            // summary row 7 count is not.
            aQuery += YSRConnect.UsingPostgreSql ? "   AND P.CNO IN (" + aPatientCNO + ") " : "   AND CNO IN (" + aPatientCNO + ") ";

            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += this.GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += this.GetDuration(false);
                }
            }
            else
            {
                aQuery += this.GetSameYearDuration();
            }

            aQuery += YSRConnect.UsingPostgreSql ? "GROUP BY YYMM, SERIAL, P.CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM " : "GROUP BY YYMM, SERIAL, CNO, CGC, G.UDEPTG, G.GYOBUDATE, G.GYOBUNUM ";
        }
        
        /// <summary>
        /// Rows arrive ordered by NUM 0..7 from the summary query, so the loop index i equals NUM.
        /// Even rows carry denominators and odd rows carry numerators. Rows 2, 4 and 6 produce no
        /// grid row of their own and are read back through dataTable.Rows[i-1]. Adding, removing or
        /// reordering a UNION block in LoadData shifts every index used here.
        /// </summary>
        private void CombineQuery1(string aQuery)
        {
            // The whole summary is read in one call into a table named "HYP1". Indexing rows 0, 2,
            // 4 and 6 assumes all eight rows are present.
            DataTable dataTable = YSRConnect.YSRExecuteFill(aQuery, "HYP1");

            // Indexes 2, 4 and 6 match no case, so they add no grid row. Five indicator rows
            // result from eight query rows.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dataRow = dataTable.Rows[i];
                // A new row is created for every index, but only the five case branches add it to
                // the bound table.
                DataRow dataRow1 = this.EvaHypInfoList.DataTable.NewRow();

                switch (i)
                {
                    case 0:
                        // The DOMAIN, INDEXNAME and INFO texts are fixed strings. INDEXNAME must
                        // match m_SubQuery exactly for ExecuteLoadSub to show this indicator's
                        // detail.
                        dataRow1[EvaluationHypInfoList.DOMAIN.ColumnName] = "처방지속성";
                        dataRow1[EvaluationHypInfoList.INDEXNAME.ColumnName] = "처방일수율";
                        // Worked example for the day rate: 120 patients, 30,000 prescribed days
                        // and a 365-day period give 30000 / (365 * 120) * 100 = 68.49%. The "-"
                        // branch when DETAIL1 is zero keeps the formula from dividing by zero.
                        dataRow1[EvaluationHypInfoList.INDEX.ColumnName] = (Convert.ToInt32(dataRow["DETAIL1"]) == 0 ? "-" :
                            string.Format("{0: 0.00}%", (Convert.ToDouble(dataRow["DETAIL2"]) / (Convert.ToDouble(dataRow["DETAIL3"]) * Convert.ToInt32(dataRow["DETAIL1"])) * 100)));
                        // The "##,##0" format inserts group separators, so 30000 is shown as
                        // "30,000" inside the formula text.
                        dataRow1[EvaluationHypInfoList.DETAIL.ColumnName] = string.Format("총처방일수({0:##,##0}) / (평가기간 전체일수({1:##,##0}) * 대상환자수 : ({2:##,##0})) * 100",
                            Convert.ToInt32(dataRow["DETAIL2"]), Convert.ToInt32(dataRow["DETAIL3"]), Convert.ToInt32(dataRow["DETAIL1"]));
                        dataRow1[EvaluationHypInfoList.INFO.ColumnName] = "높을수록 좋음";
                        this.m_EvaluationHypInfoList.DataTable.Rows.Add(dataRow1);
                        break;
                    case 1:
                        dataRow1[EvaluationHypInfoList.DOMAIN.ColumnName] = "처방지속성";
                        dataRow1[EvaluationHypInfoList.INDEXNAME.ColumnName] = "처방지속군비율";
                        // Denominator is row 0's DETAIL1, the qualifying patient count. Numerator
                        // is this row's DETAIL2, the patients at 80% or more. Example: 54 / 120 *
                        // 100 = 45.00%.
                        dataRow1[EvaluationHypInfoList.INDEX.ColumnName] = (Convert.ToDouble(dataTable.Rows[0]["DETAIL1"]) == 0 ? "-" :
                           string.Format("{0: 0.00}%", (Convert.ToDouble(dataRow["DETAIL2"]) / (Convert.ToDouble(dataTable.Rows[0]["DETAIL1"])) * 100)));

                        dataRow1[EvaluationHypInfoList.DETAIL.ColumnName] = string.Format("처방일수율 80% 이상환자수({0:##,##0}) / 대상환자수({1:##,##0}) * 100",
                            Convert.ToInt32(dataRow["DETAIL2"]), Convert.ToInt32(dataTable.Rows[0]["DETAIL1"]));
                        dataRow1[EvaluationHypInfoList.INFO.ColumnName] = "높을수록 좋음";
                        this.m_EvaluationHypInfoList.DataTable.Rows.Add(dataRow1);
                        break;
                    case 3:
                        dataRow1[EvaluationHypInfoList.DOMAIN.ColumnName] = "처방";
                        dataRow1[EvaluationHypInfoList.INDEXNAME.ColumnName] = "동일성분군처방지속률";
                        // Denominator is row 2's DETAIL1, the number of antihypertensive
                        // prescriptions from repeat patients. Numerator is this row's DETAIL2, the
                        // prescriptions holding two drugs of the same class. Example: 12 / 800 *
                        // 100 = 1.50%.
                        dataRow1[EvaluationHypInfoList.INDEX.ColumnName] = (Convert.ToDouble(dataTable.Rows[2]["DETAIL1"]) == 0 ? "-" :
                           string.Format("{0: 0.00}%", (Convert.ToDouble(dataRow["DETAIL2"]) / (Convert.ToDouble(dataTable.Rows[2]["DETAIL1"])) * 100)));

                        dataRow1[EvaluationHypInfoList.DETAIL.ColumnName] = string.Format("동일성분군 내 중복처방전 건수({0:##,##0}) / 혈압강하제 처방전 건수({1:##,##0}) * 100",
                            Convert.ToInt32(dataRow["DETAIL2"]), Convert.ToInt32(dataTable.Rows[2]["DETAIL1"]));
                        dataRow1[EvaluationHypInfoList.INFO.ColumnName] = "낮을수록 좋음";
                        this.m_EvaluationHypInfoList.DataTable.Rows.Add(dataRow1);
                        break;
                    case 5:
                        dataRow1[EvaluationHypInfoList.DOMAIN.ColumnName] = "처방";
                        dataRow1[EvaluationHypInfoList.INDEXNAME.ColumnName] = "심,뇌혈관질환등의 동반상병이 없는경우-이뇨제 병용투여율(권장지표)";
                        // Denominator is row 4's DETAIL1, the prescriptions with three or more
                        // classes and no excluded comorbidity. Numerator is row 5's DETAIL2, the
                        // subset that includes a diuretic.
                        dataRow1[EvaluationHypInfoList.INDEX.ColumnName] = (Convert.ToDouble(dataTable.Rows[4]["DETAIL1"]) == 0 ? "-" :
                           string.Format("{0: 0.00}%", (Convert.ToDouble(dataRow["DETAIL2"]) / (Convert.ToDouble(dataTable.Rows[4]["DETAIL1"])) * 100)));

                        dataRow1[EvaluationHypInfoList.DETAIL.ColumnName] = string.Format("이뇨제 포함 처방전 건수({0:##,##0}) / 3성분군이상 처방전({1:##,##0}) * 100",
                            Convert.ToInt32(dataRow["DETAIL2"]), Convert.ToInt32(dataTable.Rows[4]["DETAIL1"]));
                        dataRow1[EvaluationHypInfoList.INFO.ColumnName] = "높을수록 좋음";
                        this.m_EvaluationHypInfoList.DataTable.Rows.Add(dataRow1);
                        break;
                    case 7:
                        dataRow1[EvaluationHypInfoList.DOMAIN.ColumnName] = "처방";
                        dataRow1[EvaluationHypInfoList.INDEXNAME.ColumnName] = "심,뇌혈관질환등의 동반상병이 없는경우-권장되지 않는 병용요법 처방률";
                        // Denominator is row 6's DETAIL1, the two-class prescriptions. Numerator
                        // is row 7's DETAIL2, the subset matching the listed non-recommended
                        // pairs.
                        dataRow1[EvaluationHypInfoList.INDEX.ColumnName] = (Convert.ToDouble(dataTable.Rows[6]["DETAIL1"]) == 0 ? "-" :
                           string.Format("{0: 0.00}%", (Convert.ToDouble(dataRow["DETAIL2"]) / (Convert.ToDouble(dataTable.Rows[6]["DETAIL1"])) * 100)));

                        dataRow1[EvaluationHypInfoList.DETAIL.ColumnName] = string.Format("권장되지 않은 처방전 건수({0:##,##0}) / 2성분군 처방전({1:##,##0}) * 100",
                            Convert.ToInt32(dataRow["DETAIL2"]), Convert.ToInt32(dataTable.Rows[6]["DETAIL1"]));
                        dataRow1[EvaluationHypInfoList.INFO.ColumnName] = "낮을수록 좋음";
                        this.m_EvaluationHypInfoList.DataTable.Rows.Add(dataRow1);
                        break;

                }
            }
        }
              
        /// <summary>
        /// Creates the per-year claim view when it is missing. The view combines the BM and BH
        /// source tables, each joining the NOR, DIS and TR tables on JRMM and ONO. Left joins keep
        /// claims that lack diagnosis or drug rows.
        /// </summary>
        private void CheckExistView()
        {
            // Called from InitDataValue for every year in the range, before any query that reads
            // the views is built.
            string aQuery = string.Empty;

            for (int i = aStartYear; i <= aEndYear; i++)
            {
                // A view is created only when this lookup reports that no object of that name
                // exists. An existing view is left as it is.
                if (YSRQueryCom.ExistsTablePublicationHistory(this.aPolyNum + "BMBHVIEW" + Convert.ToString(i)) == false)
                {
                    aQuery = "CREATE VIEW " + this.aPolyNum + "BMBHVIEW" + Convert.ToString(i) + " ";
                    aQuery += "AS ( ";
                    // YYYYMM is the year followed by JRMM padded to two digits with a leading
                    // zero.
                    aQuery += "      SELECT 'BM' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, ('" + Convert.ToString(i) + "'|| REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, ";
                    aQuery += "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME ";
                    aQuery += "      FROM " + this.aPolyNum + "BMNOR" + Convert.ToString(i) + " AS NOR ";
                    aQuery += "          LEFT OUTER JOIN " + this.aPolyNum + "BMDIS" + Convert.ToString(i) + " AS DIS ";
                    aQuery += "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO ";
                    aQuery += "          LEFT OUTER JOIN " + this.aPolyNum + "BMTR" + Convert.ToString(i) + " AS TR ";
                    aQuery += "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";
                    aQuery += "      UNION ALL ";
                    // The BH half must list the same columns in the same order as the BM half, or
                    // the UNION ALL will not line up.
                    aQuery += "      SELECT 'BH' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, ('" + Convert.ToString(i) + "'|| REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, ";
                    aQuery += "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME ";
                    aQuery += "      FROM " + this.aPolyNum + "BHNOR" + Convert.ToString(i) + " AS NOR ";
                    aQuery += "          LEFT OUTER JOIN " + this.aPolyNum + "BHDIS" + Convert.ToString(i) + " AS DIS ";
                    aQuery += "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO ";
                    aQuery += "          LEFT OUTER JOIN " + this.aPolyNum + "BHTR" + Convert.ToString(i) + " AS TR ";
                    aQuery += "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";                    
                    aQuery += "   ); ";                    
                    // The CREATE VIEW and the commit are sent as one batch in a single
                    // YSRExecuteNonQuery call.
                    aQuery += "commit; ";
                    YSRConnect.YSRExecuteNonQuery(aQuery);
                }
            }
        }
        #endregion
    }
    #endregion
}
