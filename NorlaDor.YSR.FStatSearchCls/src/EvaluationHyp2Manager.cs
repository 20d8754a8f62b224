/*
 * Builds SQL over yearly views to count patients, diagnoses and treatment items for one date
 * range, and binds the result to a C1FlexGrid. Construction stores the condition, grid and query
 * texts, then InitDataValue derives the year range and month filter, creates any missing yearly
 * views and gathers the CNOs of qualifying patients. That order matters because every later query
 * filters on that CNO list. One of the three Execute methods then calls LoadData. LoadData chooses
 * the query level from which of m_SubQuery and m_DetailQuery are empty and fills the info list's
 * table. The Execute method copies captions, formats and column permissions onto the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// One instance serves one grid at one level. The constructor chosen sets the level: no queries
    /// gives the monthly patient list, a sub query gives diagnoses for a month, and sub plus detail
    /// gives treatment items for that month.
    /// </summary>
    public class EvaluationHyp2Manager
    {
        #region 생성자
        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluationHyp2Manager"/> class.
        /// </summary>
        /// <param name="aCondi">The condi.</param>
        /// <param name="aGrid">The grid.</param>
        /// <param name="aFilter">The filter.</param>
        public EvaluationHyp2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;

            // Both queries empty makes LoadData take the first-level branch.
            m_SubQuery = string.Empty;
            m_DetailQuery = string.Empty;
            m_Filter = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluationHyp2Manager"/> class.
        /// </summary>
        /// <param name="aCondi">The condi.</param>
        /// <param name="aGrid">The grid.</param>
        /// <param name="aSubQuery">The sub query.</param>
        /// <param name="aFilter">The filter.</param>
        public EvaluationHyp2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;

            // A non-empty sub query selects the second level. InitDataValue also turns it into a
            // YYYYMM filter unless it is "" or the total label "총".
            m_SubQuery = aSubQuery;
            m_DetailQuery = string.Empty;
            m_Filter = aFilter;

            InitDataValue();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluationHyp2Manager"/> class.
        /// </summary>
        /// <param name="aCondi">The condi.</param>
        /// <param name="aGrid">The grid.</param>
        /// <param name="aSubQuery">The sub query.</param>
        /// <param name="aDatailQuery">The deatil query.</param>
        /// <param name="aFilter">The filter.</param>
        public EvaluationHyp2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;

            // Both queries non-empty selects the third level; m_DetailQuery is only tested for
            // emptiness here, and its text never enters the SQL.
            m_SubQuery = aSubQuery;
            m_DetailQuery = aDatailQuery;
            m_Filter = aFilter;

            InitDataValue();
        }
        #endregion

        #region 공용 매서드
        /// <summary>
        /// Gets the report info list.
        /// </summary>
        /// <value>The report info list.</value>
        public EvaluationHyp2InfoList EvaHyp2InfoList
        {
            get { return m_EvaluationHyp2InfoList; }
        }

        /// <summary>
        /// Gets the data set.
        /// </summary>
        /// <value>The data set.</value>
        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Inits the data value.
        /// </summary>
        private void InitDataValue()
        {
            // Cuts the startup path after its last backslash. For a 10-character path whose last
            // backslash is at index 6, Remove(7, 3) keeps the first 7 characters, trailing
            // backslash included, and the ini name is appended there.
            int pos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(pos + 1, Application.StartupPath.Length - pos - 1);
            m_IniFile += @"windows\FStat_C.ini";

            // The DataSet takes the static name, so every instance's DataSet is named
            // "HypInfoSet".
            if (m_DataSet == null)
            {
                m_DataSet = new DataSet(m_DataSetName);
            }

            // The info list wraps a DataTable inside m_DataSet; the Execute methods bind the grid
            // to that table through the DataSet.
            m_EvaluationHyp2InfoList = new EvaluationHyp2InfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept here; GetDuration and GetSameYearDuration apply the months
            // later. For example, a start in 2019 and an end in 2021 make every query union three
            // yearly views.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // "총" is the label CombineQuery1 puts on the total row, so choosing that row at level
            // one adds no month filter and covers the whole range.
            if (!(m_SubQuery == "") && !(m_SubQuery == "총"))
            {
                aSubCondi = "AND A.YYYYMM = " + UBString.QuotedStr(m_SubQuery) + " ";
            }

            // 정책수가 조회에 사용되는 View 일수도 있으므로
            if (YSRBohumTable.GetPoly() == true)
            {
                // aPolyNum prefixes every view and base-table name; it stays empty when GetPoly is
                // false.
                aPolyNum = YSRBohumTable.GetPolyNum(m_Condi.UserId);
            }

            // Views must exist before GetEvaPatientCNO queries them, and the patient list must be
            // ready before any LoadData call.
            CheckExistView();
            GetEvaPatientCNO();
        }

        /// <summary>
        /// The inner union gives one row per CNO, PATIENT, GYOBUDATE, GYOBUNUM and UDEPTG group,
        /// carrying that group's largest TRDAY. The outer query keeps patients with at least two
        /// such rows whose TRDAY values sum to 7 or more, then keeps those aged 30 or over by
        /// GETYSRAGETOAGE. Example: groups of 3 and 5 days give a count of 2 and a sum of 8, so the
        /// patient is kept; one group of 10 days is dropped.
        /// </summary>
        private void GetEvaPatientCNO()
        {
            string aQuery = string.Empty;
            DataTable aTable = new DataTable();

            aQuery = "SELECT P.CNO " +
                    "FROM ( " + 
                    "         SELECT CNO AS CNO, SUM(TRDAY) AS TRDAY " +
                    "         FROM ( ";

            // Adds one SELECT per year. UNION ALL goes between years and never after the last, so
            // a single-year range has no UNION at all.
            for (int i = aStartYear; i <= aEndYear; i++)
            {
                aQuery +=
                    "             SELECT CNO, MAX(TRDAY) AS TRDAY ";

                UnionAll1(i, ref aQuery);

                aQuery +=
                    "             GROUP BY CNO, PATIENT, GYOBUDATE, GYOBUNUM, UDEPTG ";

                if (i != aEndYear)
                {
                    aQuery += "         UNION ALL ";
                }
            }

            aQuery +=
                "              ) AS A " +
                "         GROUP BY CNO " +
                "         HAVING COUNT(CNO) >= 2 " +
                "            AND SUM(A.TRDAY) >= 7 " +
                "     ) AS B " +
                "   INNER JOIN PATIENT P " +
                "      ON B.CNO = P.CNO " +
                "WHERE cast(GETYSRAGETOAGE(GetYsrAge(P.BIRTHDAY, GETDATE())) as integer) >= 30 ";

            aTable = YSRConnect.YSRExecuteFill(
                    aQuery, 
                    "CNT"
                );

            // With no qualifying patients, "''" keeps the later "IN ( ... )" clauses syntactically
            // valid.
            if (aTable.Rows.Count == 0)
            {
                aPatientCNO = "''";
            }
            else
            {
                // Joins each CNO, passed through UBString.QuotedStr, with ", " between items and
                // none after the last.
                for (int i = 0; i < aTable.Rows.Count; i++)
                {
                    aPatientCNO += UBString.QuotedStr(Convert.ToString(aTable.Rows[i]["CNO"]));

                    if (i < aTable.Rows.Count - 1)
                    {
                        aPatientCNO += ", ";
                    }
                }
            }

            // Counts distinct qualifying patients; CombineQuery1 shows this count on the total
            // row.
            TotPACNT = aTable.Rows.Count;
        }
        #endregion
        
        #region EXECUTE
        /// <summary>
        /// Executes the load.
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoad()
        {
            // Level-one load that shows the month and patient-count columns. If LoadData returns
            // false, the grid binding is left unchanged and an empty new table is returned.
            DataTable aTable = new DataTable();
            DataTable aAuthTable = new DataTable();

            if (LoadData() == true)
            {
                // The loop below addresses grid columns by the same index as the table columns, so
                // it relies on this binding to produce matching column order.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = EvaHyp2InfoList.DataTable.TableName;

                aTable = EvaHyp2InfoList.DataTable;
                // A column becomes visible only if some row of this table has AUTH "1" and COL
                // equal to the column's name.
                aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        // Every column starts hidden; only the columns named in the next test can
                        // be revealed.
                        m_Grid.Cols[i].Visible = false;

                        if (aColumn.ColumnName == EvaluationHyp2InfoList.PACNT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            // "#,##0" adds group separators and drops decimals, so 12345 shows as
                            // 12,345.
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        if (aColumn.ColumnName == EvaluationHyp2InfoList.YYMM1.ColumnName
                            || aColumn.ColumnName == EvaluationHyp2InfoList.PACNT.ColumnName)
                        {
                            for (int j = 0; j < aAuthTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aAuthTable.Rows[j];

                                if (aAuthRow["AUTH"].ToString() == "1"  
                                    && aAuthRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Runs whether or not LoadData succeeded, so it depends on the grid already having a
            // column named YYMM1.
            m_Grid.Cols[EvaluationHyp2InfoList.YYMM1.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[EvaluationHyp2InfoList.YYMM1.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aTable;
        }

        /// <summary>
        /// Level-two counterpart of ExecuteLoad. It formats DISCNT and can reveal YYMM2, DISCODE,
        /// DISNAME and DISCNT, and it highlights YYMM2.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aTable = new DataTable();
            DataTable aAuthTable = new DataTable();

            if (LoadData() == true)
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = EvaHyp2InfoList.DataTable.TableName;

                aTable = EvaHyp2InfoList.DataTable;
                aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aColumn.ColumnName == EvaluationHyp2InfoList.DISCNT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        if (aColumn.ColumnName == EvaluationHyp2InfoList.YYMM2.ColumnName
                            || aColumn.ColumnName == EvaluationHyp2InfoList.DISCODE.ColumnName
                            || aColumn.ColumnName == EvaluationHyp2InfoList.DISNAME.ColumnName
                            || aColumn.ColumnName == EvaluationHyp2InfoList.DISCNT.ColumnName)
                        {
                            for (int j = 0; j < aAuthTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aAuthTable.Rows[j];

                                if (aAuthRow["AUTH"].ToString() == "1" 
                                    && aAuthRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            m_Grid.Cols[EvaluationHyp2InfoList.YYMM2.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[EvaluationHyp2InfoList.YYMM2.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aTable;
        }

        /// <summary>
        /// Level-three counterpart. It formats TRCNT, can reveal YYMM3, TRNAME and TRCNT, and
        /// highlights YYMM3.
        /// </summary>
        public DataTable ExecuteLoadDetail()
        {
            DataTable aTable = new DataTable();
            DataTable aAuthTable = new DataTable();

            if (LoadData() == true)
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = EvaHyp2InfoList.DataTable.TableName;

                aTable = EvaHyp2InfoList.DataTable;
                aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aColumn.ColumnName == EvaluationHyp2InfoList.TRCNT.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        if (aColumn.ColumnName == EvaluationHyp2InfoList.YYMM3.ColumnName 
                            || aColumn.ColumnName == EvaluationHyp2InfoList.TRNAME.ColumnName
                            || aColumn.ColumnName == EvaluationHyp2InfoList.TRCNT.ColumnName)
                        {
                            for (int j = 0; j < aAuthTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aAuthTable.Rows[j];

                                if (aAuthRow["AUTH"].ToString() == "1"
                                    && aAuthRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            m_Grid.Cols[EvaluationHyp2InfoList.YYMM3.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[EvaluationHyp2InfoList.YYMM3.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return aTable;
        }
        #endregion

        #region 내부 매서드
        /// <summary>
        /// Assembles the SQL for the level picked by the emptiness of m_SubQuery and m_DetailQuery,
        /// clears the earlier results, and fills the info list's table. It returns false only when
        /// m_DataSet is null.
        /// </summary>
        private bool LoadData()
        {
            string aQuery = null;

            if (m_DataSet != null)
            {
                if (m_SubQuery != string.Empty && m_DetailQuery != string.Empty) //3단
                {
                    // Third level: counts ONO rows per month and treatment name over the
                    // qualifying patients.
                    aQuery = "SELECT YYYYMM AS YYMM3, TRNAME, COUNT(ONO) AS TRCNT " +
                             "FROM ( ";

                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // TRNAME is CGNAME with the code and one following character removed. With
                        // CGC "AB12" and CGNAME "AB12 Name", RIGHT takes 9 - 4 - 1 = 4 characters,
                        // giving "Name".
                        aQuery +=
                            "SELECT YYYYMM , CGC, RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1) AS TRNAME, ONO, CNO ";
                        UnionAll1(i, ref aQuery);

                        // Grouping down to ONO and CNO collapses duplicate rows, so the outer
                        // COUNT(ONO) counts each claim once per treatment name.
                        aQuery +=
                            "GROUP BY YYYYMM, CGC, TRNAME, ONO, CNO ";

                        if (i != aEndYear)
                        {
                            aQuery += "   UNION ALL ";
                        }
                    }

                    aQuery +=
                        "     ) AS A ";

                    aQuery +=
                        "WHERE A.CNO IN ( " + aPatientCNO + " ) ";

                    // aSubCondi uses the alias A of the derived table, so it has to come after "AS
                    // A" and the IN clause.
                    aQuery += aSubCondi;

                    aQuery +=
                        "GROUP BY YYMM3, TRNAME " +
                        "ORDER BY YYMM3, TRNAME ";
                }

                else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty) //2단
                {
                    // Second level: counts ONO rows per month and diagnosis code, with SCODE and
                    // BNAME renamed to DISCODE and DISNAME.
                    aQuery = "SELECT YYYYMM AS YYMM2, DISCODE, DISNAME, COUNT(ONO) AS DISCNT " +
                             "FROM ( ";

                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery +=
                            "SELECT YYYYMM , SCODE AS DISCODE, BNAME AS DISNAME, ONO, CNO ";
                        UnionAll1(i, ref aQuery);

                        aQuery +=
                            "GROUP BY YYYYMM, DISCODE, DISNAME, ONO, CNO ";

                        if (i != aEndYear)
                        {
                            aQuery += "   UNION ALL ";
                        }
                    }

                    aQuery +=
                        "     ) AS A ";

                    aQuery +=
                        "WHERE A.CNO IN ( " + aPatientCNO + " ) ";

                    aQuery += aSubCondi;

                    aQuery +=
                        "GROUP BY YYMM2, DISCODE, DISNAME " +
                        "ORDER BY YYMM2, DISCODE ";
                }
                else if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty) //1단
                {
                    // aQuery starts as null, and += with a string yields that string, so this acts
                    // as an assignment.
                    aQuery +=
                        "SELECT YYYYMM AS YYMM1, COUNT(CNO) AS PACNT " +
                        "FROM ( ";

                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery +=
                            "SELECT CNO, YYYYMM ";
                        UnionAll1(i, ref aQuery);

                        // Grouping by UDEPTG, YYYYMM and CNO leaves one row per patient per month
                        // per UDEPTG. A patient present under both UDEPTG values in one month
                        // therefore adds 2 to that month's PACNT.
                        aQuery +=
                            "GROUP BY UDEPTG, YYYYMM, CNO ";

                        if (i != aEndYear)
                        {
                            aQuery += "   UNION ALL ";
                        }
                    }

                    aQuery +=
                        "     ) AS A ";

                    aQuery +=
                        "WHERE A.CNO IN ( " + aPatientCNO + " ) ";

                    aQuery +=
                        "GROUP BY YYMM1 ";
                }

                // Clearing first stops rows from piling up when the same instance loads again.
                this.m_DataSet.Clear();
                m_EvaluationHyp2InfoList.DataTable.Clear();

                // Level one goes through CombineQuery1 so that the total row comes before the
                // monthly rows.
                if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {
                    CombineQuery1(aQuery);
                }
                else
                {
                    // A sub query containing "Empty" skips the query and leaves the table cleared.
                    if (!m_SubQuery.Contains("Empty"))
                    {
                        YSRConnect.YSRExecuteFill(aQuery, m_EvaluationHyp2InfoList.DataTable);
                    }
                }

                if (m_EvaluationHyp2InfoList.Count >= 0)
                {
                    // Sets the column captions that the Execute methods then copy to the grid.
                    m_EvaluationHyp2InfoList.SetColsCaption();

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
        /// Gets the duration.
        /// </summary>
        /// <param name="IsStartMonth">if set to <c>true</c> [is start month].</param>
        /// <returns></returns>
        private string GetDuration(bool IsStartMonth)
        {
            // Builds one month bound for JRMM. A three-character JRMM is compared after
            // subtracting 10 from its first two characters, so "152" is compared as 15 - 10 = 5.
            // Shorter JRMM values are compared as they are.
            string aDuration = String.Empty;

            aDuration = "AND ";

            // true gives a lower bound from StartDate's month and is used for the first year;
            // false gives an upper bound from EndDate's month and is used for the last year.
            if (IsStartMonth == true)
            {

                aDuration +=
                "( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) " +
                "OR " +
                "( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) ) ";
            }
            else
            {
                aDuration +=
                "( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) " +
                "OR " +
                "( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) ) ";
            }

            return aDuration;
        }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <returns></returns>
        private string GetSameYearDuration()
        {
            // For a range inside one year, both bounds apply at once. A range from March to August
            // keeps values that compare between 3 and 8.
            return "AND " +
                "((( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) " +
                "OR " +
                "( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) )) " +

                "AND " +
                "(( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) " +
                "OR " +
                "( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) ))) ";
        }


        /// <summary>
        /// Appends the FROM, joins and WHERE for the view of year m_StartYear, which here is the
        /// year being added, not the range start. ViewName is overwritten on each call.
        /// </summary>
        private void UnionAll1(int m_StartYear, ref string aQuery)
        {
            ViewName = aPolyNum + "BMBHVIEW" + (m_StartYear).ToString();


            // The view is aliased by its own name, so the join condition refers to it as
            // ViewName.CGC.
            aQuery +=
                "FROM " + ViewName + " " + ViewName + " " +
                "  INNER JOIN YAKGALIB YG " +
                "     ON " + ViewName + ".CGC = YG.CGCODE " +
                "        AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' " +
                "WHERE ADMOPD = 1 ";


            // A range over several years filters only the first year from the start month and
            // the last year up to the end month; middle years are taken whole.
            if (aStartYear != aEndYear)
            {
                if (m_StartYear == aStartYear)
                {
                    aQuery += GetDuration(true);
                }
                else if (m_StartYear == aEndYear)
                {
                    aQuery += GetDuration(false);
                }
            }
            else
            {
                aQuery += GetSameYearDuration();
            }

            // A string comparison from "I10" inclusive up to "I14" exclusive. Longer codes
            // starting with I10 through I13 pass, while "I14" and anything after it do not.
            aQuery +=
                "   AND SCODE >= " + UBString.QuotedStr("I10") + " AND SCODE < " + UBString.QuotedStr("I14") + " ";

            // Keeps a row only if EVALUATION has a PART 0 entry whose CINGCODE equals the first
            // four characters of YG.CINGCODE. PostgreSQL gets LIMIT 1 at the end; the other path
            // gets TOP 1 after SELECT.
            aQuery +=
                "   AND EXISTS ( " +
                (YSRConnect.UsingPostgreSql == true ? "                 SELECT 'X' " : "                 SELECT TOP 1 'X' ") +
                "                 FROM EVALUATION E " +
                "                 WHERE E.CINGCODE = LEFT(YG.CINGCODE,4) " +
                "                    AND E.PART = 0 " +
                (YSRConnect.UsingPostgreSql == true ? "limit 1 " : string.Empty) +
                "              ) ";
        }

        /// <summary>
        /// Combines the query.
        /// </summary>
        /// <param name="aQuery">The a query.</param>
        private void CombineQuery1(string aQuery)
        {
            // The monthly rows come back with YYMM1 and PACNT columns and are copied into the info
            // list's table after a total row.
            DataTable aTable = YSRConnect.YSRExecuteFill(
                    aQuery,
                    "PACNT"
                );

            DataRow aTotRow = m_EvaluationHyp2InfoList.DataTable.NewRow();

            // The total row holds TotPACNT, the count of distinct qualifying patients. It is not
            // the sum of the monthly counts, because a patient seen in several months adds to each
            // of those months.
            aTotRow[EvaluationHyp2InfoList.YYMM1.ColumnName] = "총";
            aTotRow[EvaluationHyp2InfoList.PACNT.ColumnName] = TotPACNT;

            m_EvaluationHyp2InfoList.DataTable.Rows.Add(aTotRow);

            for (int i = 0; i < aTable.Rows.Count; i++)
            {
                DataRow aOrgRow = aTable.Rows[i];
                DataRow aNewRow = m_EvaluationHyp2InfoList.DataTable.NewRow();

                // Both values are copied as strings and rely on the target columns to convert
                // them.
                aNewRow[EvaluationHyp2InfoList.YYMM1.ColumnName] = aOrgRow["YYMM1"].ToString();
                aNewRow[EvaluationHyp2InfoList.PACNT.ColumnName] = aOrgRow["PACNT"].ToString();

                m_EvaluationHyp2InfoList.DataTable.Rows.Add(aNewRow);
            }
        }

        /// <summary>
        /// For each year in the range, creates the yearly view when ExistsTablePublicationHistory
        /// reports it missing. Each view unions the BM and BH base tables of that year, tagging the
        /// rows with UDEPTG 'BM' or 'BH', and left-joins DIS and TR on JRMM and ONO.
        /// </summary>
        private void CheckExistView()
        {
            string msg = string.Empty;

            for (int i = aStartYear; i <= aEndYear; i++)
            {
                // 만약 View가 없을 경우 생성해 주어야 함
                if (!YSRQueryCom.ExistsTablePublicationHistory(aPolyNum + "BMBHVIEW" + Convert.ToString(i)))
                {
                    msg = "CREATE VIEW " + aPolyNum + "BMBHVIEW" + Convert.ToString(i) + " "
                        + "AS ( ";

                    // YYYYMM is the year followed by JRMM padded to two digits: year 2020 with
                    // JRMM 3 gives STR " 3", then "03", then "202003".
                    msg += "      SELECT 'BM' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, " +
                                   "STRING('" + Convert.ToString(i) + "', REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, " +
                                   "NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, " +
                           "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME " +
                           "      FROM " + aPolyNum + "BMNOR" + Convert.ToString(i) + " AS NOR " +
                           "          LEFT OUTER JOIN " + aPolyNum + "BMDIS" + Convert.ToString(i) + " AS DIS " +
                           "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO " +
                           "          LEFT OUTER JOIN " + aPolyNum + "BMTR" + Convert.ToString(i) + " AS TR " +
                           "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";

                    msg +=
                               "      UNION ALL " +
                               "      SELECT 'BH' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, " +
                                   "STRING('" + Convert.ToString(i) + "', REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, " +
                                   "NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, " +
                               "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME " +
                               "      FROM " + aPolyNum + "BHNOR" + Convert.ToString(i) + " AS NOR " +
                               "          LEFT OUTER JOIN " + aPolyNum + "BHDIS" + Convert.ToString(i) + " AS DIS " +
                               "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO " +
                               "          LEFT OUTER JOIN " + aPolyNum + "BHTR" + Convert.ToString(i) + " AS TR " +
                               "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";

                    msg +=
                         "   ); ";

                    msg +=
                         "commit; ";

                    // Runs once per missing year, sending the view definition and a commit in one
                    // statement batch.
                    YSRConnect.YSRExecuteNonQuery(msg);

                }
            }
        }
        #endregion

        #region 필드
        /// <summary>
        /// The m_ini file
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Holds the last view name built by UnionAll1.
        /// </summary>
        private string ViewName = string.Empty;

        /// <summary>
        /// Stays empty, meaning no month filter, unless a sub query other than "" or "총" was given.
        /// </summary>
        private string aSubCondi = string.Empty;
        /// <summary>
        /// A quoted, comma-separated CNO list built once in GetEvaPatientCNO and placed into every
        /// LoadData query.
        /// </summary>
        private string aPatientCNO = string.Empty;
        private string aPolyNum = string.Empty;

        /// <summary>
        /// Each instance keeps its own grid, condition, queries and year range.
        /// </summary>
        private String m_SubQuery = String.Empty;        //서브쿼리
        private String m_Filter = String.Empty;          //매서드 필터
        private String m_DetailQuery = String.Empty;     //디테일 쿼리
        /// <summary>
        /// Static and shared, so every instance's DataSet carries this same name.
        /// </summary>
        private static String m_DataSetName = "HypInfoSet";

        // QUERY에서 사용
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        private EvaluationHyp2InfoList m_EvaluationHyp2InfoList = null;
        private DataSet m_DataSet = null;
        /// <summary>
        /// The inclusive year range taken from the condition dates. Each query and view check loops
        /// over every year in it.
        /// </summary>
        private int aStartYear;
        private int aEndYear;

        /// <summary>
        /// Set by GetEvaPatientCNO and read only when CombineQuery1 builds the total row.
        /// </summary>
        private int TotPACNT;
        #endregion
    }
}
