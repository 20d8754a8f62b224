/*
 * Builds and runs SQL that counts, by month, patients passing two checks across per-year views,
 * and binds the result to a C1FlexGrid. Construction resolves the year span and the view-name
 * prefix, creates any missing yearly views, and then collects the qualifying patient numbers once
 * into a quoted list that every later query filters on. Which strings the constructor receives
 * decides LoadData's level: none gives a per-month patient count with a leading total row, a sub
 * string gives counts by month and SCODE, and a sub plus detail string gives counts by month and
 * CGNAME. Each Execute method runs LoadData, binds the grid to the shared DataSet and shows only
 * the columns the column-auth table grants.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 환자의 평가분류 조회를 관장하는 클래스
    /// </summary>
    /// <remarks>
    /// <c>EvaluationDia2Cls</c>은 1개의 조회에 관해 하나의 클래스로
    /// 1개의 Grid, 1개의 <c>DataTable</c>으로 생성한다. 
    /// </remarks>
    public class EvaluationDia2Manager
    {
        #region 생성자

        /// <summary>
        /// combo 박스기능으로 사용된다. 
        /// 일단, Base Query가 만들어진다. 
        /// </summary> 
        /// <param name="aCondi"></param>
        /// <param name="aGrid"></param>
        /// <param name="aFilter"></param>
        public EvaluationDia2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            // Leaves both query strings empty, so LoadData takes its first branch: per-month
            // patient counts with the "총" total row added by CombineQuery.
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_SubQuery = string.Empty; //외래/입원 쿼리스트링
            m_DetailQuery = string.Empty; //중분류 쿼리스트링
            m_Filter = string.Empty; //필터

            InitDataValue();
        }

        /// <summary>
        /// 연도별로 중분류 건수 조회
        /// Condition 조정 (sql문)
        /// DataTable 연결
        /// </summary> 
        /// <param name="aCondi"></param>
        /// <param name="aGrid"></param>
        /// <param name="aSubQuery">외래/입원 SQL문</param>
        /// <param name="aFilter"></param>
        public EvaluationDia2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            // A non-empty aSubQuery selects LoadData's SCODE-level query; when it holds a month
            // value other than "총", InitDataValue turns it into an extra YYYYMM filter.
            m_Condi = aCondi;
            m_Grid = aGrid;

            m_SubQuery = aSubQuery; //외래/입원 쿼리스트링
            m_DetailQuery = string.Empty; //중분류 쿼리스트링
            m_Filter = aFilter; //필터

            InitDataValue();
        }

        /// <summary>
        /// 연도별로 중분류 건수 조회 후 상세보기 조회
        /// </summary>
        /// <param name="aCondi"></param>
        /// <param name="aGrid"></param>
        /// <param name="aSubQuery">외래/입원 SQL문</param>
        /// <param name="aDatailQuery">중분류 쿼리스트링</param>
        public EvaluationDia2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
        {
            // With both aSubQuery and aDatailQuery non-empty, LoadData takes its third branch and
            // groups by month and CGNAME. Only emptiness of aDatailQuery is tested; its text never
            // enters the SQL.
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = aSubQuery; //외래/입원 쿼리스트링
            m_DetailQuery = aDatailQuery; //중분류 쿼리스트링
            m_Filter = aFilter; //필터

            InitDataValue();
        }
        #endregion 생성자

        #region 프로퍼티

        #region EvaDiaInfoList
        /// <summary>
        /// 환자의 평가분류 조회의 프로퍼티.
        /// </summary>
        public EvaluationDia2InfoList EvaDia2InfoList
        {
            // The list wraps the same DataSet exposed by the DataSet property; LoadData clears and
            // refills its DataTable on each call.
            get
            {
                return m_EvaluationDia2InfoList;
            }
        }
        #endregion

        #region DataSet
        /// <summary>
        /// <c>DataSet</c>을 제공
        /// 미니메뉴에서 사용
        /// </summary>
        public DataSet DataSet
        {
            // This is the object the grid's DataSource is set to, with DataMember naming the info
            // list's table.
            get
            {
                return m_DataSet;
            }
        }
        #endregion

        #endregion 프로퍼티


        #region 메서드

        #region FStat_C.ini 경로 설정 및 초기화
        /// <summary>
        /// Order matters: the years and aPolyNum must be set before CheckExistView and
        /// GetEvaPatientCNO, since both build view names and year loops from them. Running this
        /// from the constructor means each new manager may issue CREATE VIEW statements and always
        /// runs the patient query before any Execute call.
        /// </summary>
        private void InitDataValue()
        {
            //FStat_C.ini 경로 설정
            int LastBackSlash = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            // Cuts StartupPath after its last backslash to get the parent folder. For example,
            // "C:\App\Bin" has its last backslash at index 6, so Remove(7, 3) leaves "C:\App\",
            // and the next line yields "C:\App\windows\FStat_C.ini".
            m_IniFile = Application.StartupPath.Remove(LastBackSlash + 1, Application.StartupPath.Length - LastBackSlash - 1);
            m_IniFile += @"windows\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);

            m_EvaluationDia2InfoList = new EvaluationDia2InfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the year parts are kept here; the month parts are read again inside GetDuration
            // and GetSameYearDuration each time a condition is built.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // "총" is the label CombineQuery gives the total row, so passing that label as the sub
            // query adds no month filter and covers the whole span. Any other value becomes an
            // exact match on A.YYYYMM.
            if (m_SubQuery != string.Empty && m_SubQuery != "총")
            {
                aSubCondi = " AND A.YYYYMM = " + UBString.QuotedStr(m_SubQuery) + " ";
            }
            // When GetPoly is false, aPolyNum stays empty and views are named plainly, e.g.
            // "BMBHVIEW2015"; otherwise the returned prefix is put in front of every view and base
            // table name.
            if(YSRBohumTable.GetPoly()) 
            {
                aPolyNum = YSRBohumTable.GetPolyNum(m_Condi.UserId);
            }

            CheckExistView();
            GetEvaPatientCNO();
        }
        #endregion


        //연속 2년 이상 진료를 받은 환자 CNO 조회
        private void GetEvaPatientCNO()
        {
            // The query is a UNION ALL of one CheckSCODE block per year from aStartYear to
            // aEndYear, limited to the CNO values CheckCGC returns for the period before
            // StartDate. HAVING COUNT(CNO) >= 2 keeps a patient only with at least two rows in
            // that union; because UNION ALL keeps duplicates, two rows from the same year also
            // count.
            string strSQL = string.Empty;
            DataTable dt = new DataTable();

            strSQL = "SELECT CNO ";
            strSQL += "FROM ( ";
            for (int i = aStartYear; i <= aEndYear; i++)
            {
                CheckSCODE(i, ref strSQL);
                if (i != aEndYear)
                {
                    strSQL += "UNION ALL ";
                }
            }
            strSQL += @"    ) AS A ";
            strSQL += @"WHERE CNO IN ( ";
            CheckCGC(ref strSQL);
            strSQL += "             ) ";
            strSQL += "GROUP BY CNO ";
            strSQL += "HAVING COUNT(CNO) >= 2 ";

            // An empty result becomes "''" so that the later "CNO IN (...)" clauses stay valid SQL
            // and match no real patient. Otherwise the list is comma-joined quoted values, e.g.
            // three rows A, B, C give 'A', 'B', 'C'.
            dt = YSRConnect.YSRExecuteFill(strSQL, "PATIENTCNO");
            if (dt.Rows.Count == 0)
            {
                aPatientCNO = "''";
            }
            else
            {
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    aPatientCNO += UBString.QuotedStr(Convert.ToString(dt.Rows[k]["CNO"]));
                    if (k < dt.Rows.Count - 1)
                    {
                        aPatientCNO += ", ";
                    }
                }
            }
            // The row count equals the number of distinct qualifying patients, since the query
            // groups by CNO; CombineQuery shows it as the "총" total instead of summing the monthly
            // counts, so a patient seen in several months is counted once there.
            TotPACNT = dt.Rows.Count;
        }

        //메인그리드에 로드하기
        public DataTable ExecuteLoad()
        {
            // The grid columns are addressed by the DataTable column's index, so the grid must
            // have at least as many columns as the table once bound. Every column is first hidden
            // and read-only, and only YYMM1 and PACNT can be made visible again.
            DataTable rtnTable = new DataTable();
            DataTable ColAuthTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_EvaluationDia2InfoList.DataTable.TableName;
                rtnTable = m_EvaluationDia2InfoList.DataTable;

                ColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (rtnTable.Columns.Count > 0)
                {
                    for (int dataColumn = 0; dataColumn < rtnTable.Columns.Count; dataColumn++)
                    {
                        DataColumn tbColumn = rtnTable.Columns[dataColumn];

                        m_Grid.Cols[dataColumn].AllowEditing = false;
                        m_Grid.Cols[dataColumn].Caption = tbColumn.Caption;
                        m_Grid.Cols[dataColumn].Visible = false;

                        if (tbColumn.ColumnName == EvaluationDia2InfoList.PACNT.ColumnName)
                        {
                            m_Grid.Cols[dataColumn].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[dataColumn].Format = "#,##0";
                        }

                        if(tbColumn.ColumnName == EvaluationDia2InfoList.YYMM1.ColumnName|
                            tbColumn.ColumnName == EvaluationDia2InfoList.PACNT.ColumnName)
                        {
                            // A column is shown only if some row of the auth table has AUTH "1"
                            // and COL equal to this column's name; the break stops at the first
                            // such match.
                            for (int k = 0; k < ColAuthTable.Rows.Count; k++)
                            {
                                DataRow AuthRow = ColAuthTable.Rows[k];
                                if (AuthRow["AUTH"].ToString() == "1")
                                {
                                    if (AuthRow["COL"].ToString() == tbColumn.ColumnName)
                                    {
                                        m_Grid.Cols[dataColumn].Visible = true;
                                        break;

                                    }
                                }
                            }
                        }
                    }
                }
            }
            // These run even when LoadData returns false, so the YYMM1 column must exist in the
            // grid by name at that point.
            m_Grid.Cols[EvaluationDia2InfoList.YYMM1.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[EvaluationDia2InfoList.YYMM1.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
            return rtnTable;
        }



        //서브 그리드에 로드하기
        public DataTable ExecuteLoadSub()
        {
            // Same binding steps as ExecuteLoad, but for the SCODE-level result: DISCNT is
            // right-aligned with thousands separators, and YYMM2, DISCODE, DISNAME and DISCNT are
            // the columns the auth table can reveal.
            DataTable rtnTable = new DataTable();
            DataTable ColAuthTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_EvaluationDia2InfoList.DataTable.TableName;
                rtnTable = m_EvaluationDia2InfoList.DataTable;

                ColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (rtnTable.Columns.Count > 0)
                {
                    for (int dataColumn = 0; dataColumn < rtnTable.Columns.Count; dataColumn++)
                    {
                        DataColumn tbColumn = rtnTable.Columns[dataColumn];

                        m_Grid.Cols[dataColumn].AllowEditing = false;
                        m_Grid.Cols[dataColumn].Caption = tbColumn.Caption;
                        m_Grid.Cols[dataColumn].Visible = false;

                        if (tbColumn.ColumnName == EvaluationDia2InfoList.DISCNT.ColumnName)
                        {
                            m_Grid.Cols[dataColumn].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[dataColumn].Format = "#,##0";
                        }

                        if (tbColumn.ColumnName == EvaluationDia2InfoList.YYMM2.ColumnName |
                            tbColumn.ColumnName == EvaluationDia2InfoList.DISCODE.ColumnName |
                            tbColumn.ColumnName == EvaluationDia2InfoList.DISNAME.ColumnName |
                            tbColumn.ColumnName == EvaluationDia2InfoList.DISCNT.ColumnName)
                        {
                            for (int k = 0; k < ColAuthTable.Rows.Count; k++)
                            {
                                DataRow AuthRow = ColAuthTable.Rows[k];
                                if (AuthRow["AUTH"].ToString() == "1")
                                {
                                    if (AuthRow["COL"].ToString() == tbColumn.ColumnName)
                                    {
                                        m_Grid.Cols[dataColumn].Visible = true;
                                        break;

                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Looked up by name after the loop, so YYMM2 must be a grid column even when LoadData
            // has not filled the table.
            m_Grid.Cols[EvaluationDia2InfoList.YYMM2.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[EvaluationDia2InfoList.YYMM2.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
            return rtnTable;
        }

        //상세 탭에서 로드하기
        public DataTable ExecuteLoadDetail()
        {
            // Same binding steps for the CGNAME-level result: TRCNT gets number formatting and
            // only YYMM3, TRNAME and TRCNT can be made visible.
            DataTable rtnTable = new DataTable();
            DataTable ColAuthTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_EvaluationDia2InfoList.DataTable.TableName;
                rtnTable = m_EvaluationDia2InfoList.DataTable;

                ColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (rtnTable.Columns.Count > 0)
                {
                    for (int dataColumn = 0; dataColumn < rtnTable.Columns.Count; dataColumn++)
                    {
                        DataColumn tbColumn = rtnTable.Columns[dataColumn];

                        m_Grid.Cols[dataColumn].AllowEditing = false;
                        m_Grid.Cols[dataColumn].Caption = tbColumn.Caption;
                        m_Grid.Cols[dataColumn].Visible = false;

                        if (tbColumn.ColumnName == EvaluationDia2InfoList.TRCNT.ColumnName)
                        {
                            m_Grid.Cols[dataColumn].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[dataColumn].Format = "#,##0";
                        }

                        if (tbColumn.ColumnName == EvaluationDia2InfoList.YYMM3.ColumnName |
                             tbColumn.ColumnName == EvaluationDia2InfoList.TRNAME.ColumnName |
                             tbColumn.ColumnName == EvaluationDia2InfoList.TRCNT.ColumnName)
                        {
                            for (int k = 0; k < ColAuthTable.Rows.Count; k++)
                            {
                                DataRow AuthRow = ColAuthTable.Rows[k];
                                if (AuthRow["AUTH"].ToString() == "1")
                                {
                                    if (AuthRow["COL"].ToString() == tbColumn.ColumnName)
                                    {
                                        m_Grid.Cols[dataColumn].Visible = true;
                                        break;

                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs regardless of LoadData's result, so the grid needs a YYMM3 column by name.
            m_Grid.Cols[EvaluationDia2InfoList.YYMM3.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[EvaluationDia2InfoList.YYMM3.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return rtnTable;
        }

        /// <summary>
        /// <c>SelectQuery</c>으로 부터 데이타 베이스로 부터
        /// <c>DataSet</c>에 데이타를 로드한다.
        /// </summary>
        /// <remarks>>
        /// 만약, <c>DataSet</c>의 내용을 초기화하고자 한다면,
        /// 이 메서드를 호출하기 전, <c>DataSet.Clear()</c>을 호출하여
        /// 데이타를 초기화한다. 또한, 새로운 테이블을 로드하여 초기화 하기 위해
        /// <c>DataTable.Clear()</c>을 호출한다.
        /// </remarks>
        private bool LoadData()
        {
            // The branch is picked only by which of m_SubQuery and m_DetailQuery are empty. Each
            // branch wraps one SELECT per year from UnionAll1 in UNION ALL, filters on the patient
            // list from GetEvaPatientCNO, and regroups by the aliased month column.
            string aQuery = null;

            if (m_DataSet != null)
            {
                #region 외래, 입원 분류 쿼리 완성
                if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {
                    // The inner GROUP BY on UDEPTG, YYYYMM and CNO collapses the many joined rows
                    // per patient and month; COUNT(DISTINCT CNO) then counts each patient once per
                    // month even if seen in both the BM and BH parts of the view.
                    aQuery = "SELECT YYYYMM AS YYMM1, COUNT(DISTINCT CNO) AS PACNT ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += @"SELECT YYYYMM, CNO ";
                        UnionAll1(i, ref aQuery, 1);
                        aQuery += "GROUP BY UDEPTG, YYYYMM, CNO ";
                        if (i != aEndYear)
                        {
                            aQuery += "   UNION ALL ";
                        }
                    }
                    aQuery += @"     ) AS A ";
                    aQuery += "WHERE A.CNO IN (" + aPatientCNO + ") ";
                    aQuery += "GROUP BY YYMM1 ";
                    aQuery += "ORDER BY YYMM1 ";
                }
                else if (m_SubQuery != string.Empty && m_DetailQuery == string.Empty)
                {
                    // Counts ONO per month and SCODE; ONO is in the inner GROUP BY, so each ONO
                    // appears once per UDEPTG, month, SCODE, BNAME and CNO before counting.
                    aQuery = "SELECT YYYYMM AS YYMM2, SCODE AS DISCODE, BNAME AS DISNAME, COUNT(ONO) AS DISCNT ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        aQuery += @"SELECT YYYYMM, SCODE, BNAME, ONO, CNO ";
                        UnionAll1(i, ref aQuery, 2);
                        aQuery += "GROUP BY UDEPTG, YYYYMM, SCODE, BNAME, ONO, CNO ";
                        if (i != aEndYear)
                        {
                            aQuery += "   UNION ALL ";
                        }
                    }
                    aQuery += @"     ) AS A ";
                    aQuery += "WHERE A.CNO IN (" + aPatientCNO + ") ";
                    aQuery += aSubCondi;
                    aQuery += "GROUP BY YYMM2, DISCODE, DISNAME ";
                    aQuery += "ORDER BY YYMM2, DISCODE ";
                }
                else if (m_SubQuery != string.Empty && m_DetailQuery != string.Empty)
                {
                    aQuery = "SELECT YYYYMM AS YYMM3, CGNAME AS TRNAME, COUNT(ONO) AS TRCNT ";
                    aQuery += "FROM ( ";
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        // Drops the code and one separator character from the front of CGNAME. For
                        // example CGC "A1" and CGNAME "A1 Foo" give LENGTH 6 - 2 - 1 = 3, so RIGHT
                        // returns "Foo".
                        aQuery += "SELECT YYYYMM, RIGHT(CGNAME, LENGTH(CGNAME)-LENGTH(CGC)-1) AS CGNAME, ONO, CNO ";
                        UnionAll1(i, ref aQuery, 3);
                        // PostgreSQL reads a GROUP BY name as the table's column, not the select list's CGNAME
                        aQuery += YSRConnect.UsingPostgreSql ? "GROUP BY UDEPTG, YYYYMM, 2, ONO, CNO " : "GROUP BY UDEPTG, YYYYMM, CGNAME, ONO, CNO ";
                        if (i != aEndYear)
                        {
                            aQuery += "   UNION ALL ";
                        }
                    }
                    aQuery += @"     ) AS A ";
                    aQuery += "WHERE A.CNO IN (" + aPatientCNO + ") ";
                    aQuery += aSubCondi;
                    aQuery += "GROUP BY YYMM3, TRNAME ";
                    aQuery += "ORDER BY YYMM3, TRNAME ";
                }
                #endregion


                // Clearing both the DataSet and the info list's table before filling keeps
                // repeated Execute calls from appending to earlier results.
                m_DataSet.Clear();
                m_EvaluationDia2InfoList.DataTable.Clear();

                // The first level goes through CombineQuery to add the total row; the other levels
                // fill the table straight from the query. A sub string containing "Empty" skips
                // the fill and leaves the table cleared.
                if (m_SubQuery == string.Empty && m_DetailQuery == string.Empty)
                {
                    CombineQuery(aQuery);
                }
                else if (!m_SubQuery.Contains("Empty"))
                {
                    YSRConnect.YSRExecuteFill(aQuery, m_EvaluationDia2InfoList.DataTable);
                }

                // SetColsCaption runs after the fill so the Execute methods can copy each column's
                // Caption into the grid.
                if ((m_EvaluationDia2InfoList.Count) >= 0)
                {
                    m_EvaluationDia2InfoList.SetColsCaption();
                    return true;
                }
                return false;
            }
            return false;
        }

        #region StartEndYM 쿼리 4가지 중 하나
        /// <summary>
        /// Returns one month bound on JRMM: a lower bound from StartDate's month when IsStartMonth
        /// is true, else an upper bound from EndDate's month. A three-character JRMM is compared by
        /// its first two characters minus 10, e.g. "123" gives 12 - 10 = 2; shorter values are
        /// compared directly. The month is quoted, e.g. March becomes '3'.
        /// </summary>
        private string GetDuration(bool IsStartMonth)
        {
            string Condition = string.Empty;

            Condition = "AND ";
            if (IsStartMonth)
            {
                Condition += @"( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) ";
                Condition += "OR ";
                Condition += @"( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) ) ";
            }
            else
            {
                Condition += @"( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) ";
                Condition += "OR ";
                Condition += @"( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) ) ";
            }

            return Condition;
        }

        /// <summary>
        /// Joins both bounds with AND for a span inside one year, e.g. StartDate in March and
        /// EndDate in June keep JRMM values from 3 through 6 under the same rules as GetDuration.
        /// </summary>
        private string GetSameYearDuration()
        {
            return "AND "
                + @"((( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ") ) "
                + "OR "
                + @"( (LENGTH(JRMM) < 3) AND (JRMM >= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).Month)) + ")) )) "
                + "AND "
                + @"(( ((LENGTH(JRMM) = 3) AND ((substr(JRMM, 1, 2) - 10) <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ") ) "
                + "OR "
                + @"( (LENGTH(JRMM) < 3) AND (JRMM <= " + UBString.QuotedStr(Convert.ToString(Convert.ToDateTime(m_Condi.EndDate).Month)) + ")) ))) ";
        }

        //연속진료 2년 이상된 환자 조회하기 위한 쿼리
        private void CheckSCODE(int m_StartYear, ref string aQuery)
        {
            // Overwrites the shared ViewName field; CheckCGC and UnionAll1 also set it, so it only
            // holds the view of the block last built.
            ViewName = aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            aQuery += "SELECT CNO ";
            aQuery += "FROM " + ViewName + " " + ViewName + " ";
            // The range is a string comparison: SCODE from "E10" up to but not including "E15",
            // only rows with ADMOPD = 1.
            aQuery += "WHERE (SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + ") ";
            aQuery += "   AND ADMOPD = 1 ";

            // Over several years, only the first year gets the start-month bound and only the last
            // year the end-month bound; middle years are taken whole. In a single year both bounds
            // apply together.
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
        }

        private void CheckCGC(ref string aQuery)
        {
            string dateStr = string.Empty;
            int YearLimitS = 0;
            int YearLimitE = 0;

            // The span runs from one year before StartDate to the day before it, so it covers at
            // most two calendar years. For StartDate 2015-03-01 this gives 2014 and 2015; for
            // 2015-01-01 both limits are 2014 and GetSameYearDuration is used.
            dateStr = Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).AddYears(-1));
            YearLimitS = Convert.ToDateTime(dateStr).Year;
            dateStr = Convert.ToString(Convert.ToDateTime(m_Condi.StartDate).AddDays(-1));
            YearLimitE = Convert.ToDateTime(dateStr).Year;

            // Both the month bounds here come from GetDuration and GetSameYearDuration, which read
            // StartDate for the lower bound and EndDate for the upper bound, not the limits
            // computed above.
            for (int i = YearLimitS; i <= YearLimitE; i++)
            {
                ViewName = aPolyNum + "BMBHVIEW" + Convert.ToString(i);

                aQuery += "             SELECT DISTINCT CNO ";
                aQuery += "             FROM " + ViewName + " " + ViewName + " ";
                aQuery += "                INNER JOIN YAKGALIB YG ";
                aQuery += "                    ON " + ViewName + ".CGC = YG.CGCODE ";
                // PostgreSQL gets SIMILAR TO and a LIMIT clause, other servers LIKE and TOP 1,
                // with the same pattern text in both.
                aQuery += "                        AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
                aQuery += "             WHERE EXISTS ( ";
                aQuery += YSRConnect.UsingPostgreSql ? "                             SELECT 'X' " : "                             SELECT TOP 1 'X' ";
                aQuery += "                             FROM EVALUATION E ";
                aQuery += "                             WHERE E.CINGCODE = LEFT(YG.CINGCODE,4) ";
                aQuery += "                                 AND E.PART = 1 ";
                aQuery += YSRConnect.UsingPostgreSql ? "limit 1 " : String.Empty;
                aQuery += "                          ) ";
                aQuery += "                 AND ADMOPD = 1 ";
                if (YearLimitS != YearLimitE)
                {
                    if (i == YearLimitS)
                    {
                        aQuery += GetDuration(true);
                        // UNION, not UNION ALL, is put only after the first of the at most two
                        // years, so the joined SELECTs yield each CNO once inside the IN list.
                        aQuery += "     UNION ";
                    }
                    else
                    {
                        aQuery += GetDuration(false);
                    }
                }
                else
                {
                    aQuery += GetSameYearDuration();
                }
            }
        }
        #endregion

        /// <summary>
        /// Appends the FROM, joins and WHERE for one year's view after the caller's SELECT list. A
        /// gubun below 3 filters by the SCODE range; 3 instead requires a matching EVALUATION row
        /// with PART = 1 for the joined item's CINGCODE prefix.
        /// </summary>
        private void UnionAll1(int m_StartYear, ref string aQuery, int gubun)
        {            
            ViewName = aPolyNum + "BMBHVIEW" + Convert.ToString(m_StartYear);

            aQuery += "FROM " + ViewName + " " + ViewName + " ";
            aQuery += "   INNER JOIN YAKGALIB YG ";
            aQuery += "       ON " + ViewName + ".CGC = YG.CGCODE ";
            aQuery += "          AND YG.ITEM " + (YSRConnect.UsingPostgreSql ? "SIMILAR TO" : "LIKE") + " '0[0,1,2,3,5,6,7,8,9]%' ";
            if (gubun < 3)
            {
                aQuery += "WHERE (SCODE >= " + UBString.QuotedStr("E10") + " AND SCODE < " + UBString.QuotedStr("E15") + ") ";
            }
            else
            {
                aQuery += "WHERE EXISTS ( ";
                aQuery += YSRConnect.UsingPostgreSql ? "                 SELECT 'X' " : "                 SELECT TOP 1 'X' ";
                aQuery += "                 FROM EVALUATION E ";
                aQuery += "                 WHERE E.CINGCODE = LEFT(YG.CINGCODE,4) ";
                aQuery += "                     AND E.PART = 1 ";
                aQuery += YSRConnect.UsingPostgreSql ? "limit 1 " : String.Empty;
                aQuery += "             ) ";
            }
            aQuery += "  AND ADMOPD = 1 ";
            // Same year rules as CheckSCODE, so the main query and the patient query cover the
            // same months.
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
        }

        private void CombineQuery(string aQuery)
        {
            // The total row is added first, so it sits at row 0 above the months that follow in
            // the query's YYMM1 order.
            DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PACNT");
            DataRow dr;

            dr = m_EvaluationDia2InfoList.DataTable.NewRow();
            dr[EvaluationDia2InfoList.YYMM1.ColumnName] = "총";
            dr[EvaluationDia2InfoList.PACNT.ColumnName] = TotPACNT;
            m_EvaluationDia2InfoList.DataTable.Rows.Add(dr);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow SQLrow = dt.Rows[i];

                dr = m_EvaluationDia2InfoList.DataTable.NewRow();
                dr[EvaluationDia2InfoList.YYMM1.ColumnName] = SQLrow["YYMM1"].ToString();
                dr[EvaluationDia2InfoList.PACNT.ColumnName] = SQLrow["PACNT"].ToString();

                m_EvaluationDia2InfoList.DataTable.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Starts one year before aStartYear because CheckCGC reads the view for the year before
        /// StartDate. Each missing view is built by UNION ALL of the BM and BH table sets for that
        /// year, with UDEPTG marking the source.
        /// </summary>
        private void CheckExistView()
        {
            string aCondition = string.Empty;
            for (int i = aStartYear - 1; i <= aEndYear; i++)
            {
                if (YSRQueryCom.ExistsTablePublicationHistory(aPolyNum + "BMBHVIEW" + Convert.ToString(i)) == false)
                {
                    aCondition = "CREATE VIEW " + aPolyNum + "BMBHVIEW" + Convert.ToString(i) + " ";
                    aCondition += "AS ( ";
                    // YYYYMM joins the year with JRMM padded to two digits: STR gives " 3" for 3,
                    // REPLACE turns it into "03", so year 2015 yields "201503". This is the value
                    // the sub query string is matched against.
                    aCondition += "      SELECT 'BM' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, ('" + Convert.ToString(i) + "'|| REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, ";
                    aCondition += "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME ";
                    aCondition += "      FROM " + aPolyNum + "BMNOR" + Convert.ToString(i) + " AS NOR ";
                    aCondition += "          LEFT OUTER JOIN " + aPolyNum + "BMDIS" + Convert.ToString(i) + " AS DIS ";
                    aCondition += "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO ";
                    aCondition += "          LEFT OUTER JOIN " + aPolyNum + "BMTR" + Convert.ToString(i) + " AS TR ";
                    aCondition += "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";
                    aCondition += "      UNION ALL ";
                    aCondition += "      SELECT 'BH' AS UDEPTG, NOR.JRMM AS JRMM, NOR.ONO, ('" + Convert.ToString(i) + "'|| REPLACE(STR(NOR.JRMM, 2), ' ', '0')) AS YYYYMM, NOR.CNO, NOR.PATIENT, NOR.SERIAL, NOR.ADMOPD, ";
                    aCondition += "             TR.CGC, TR.CGNAME,  TR.TRDOSE, TR.TRCNT, TR.TRDAY, TR.GYOBUDATE, TR.GYOBUNUM, DIS.SCODE, DIS.BNAME ";
                    aCondition += "      FROM " + aPolyNum + "BHNOR" + Convert.ToString(i) + " AS NOR ";
                    aCondition += "          LEFT OUTER JOIN " + aPolyNum + "BHDIS" + Convert.ToString(i) + " AS DIS ";
                    aCondition += "              ON NOR.JRMM = DIS.JRMM  AND NOR.ONO = DIS.ONO ";
                    aCondition += "          LEFT OUTER JOIN " + aPolyNum + "BHTR" + Convert.ToString(i) + " AS TR ";
                    aCondition += "              ON NOR.JRMM = TR.JRMM AND NOR.ONO = TR.ONO ";
                    aCondition += "   ); ";
                    aCondition += "commit; ";

                    // The statement holds both CREATE VIEW and a commit, sent in one call.
                    YSRConnect.YSRExecuteNonQuery(aCondition);
                }
            }
        }
        #endregion 메서드
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        private string m_DetailQuery = string.Empty;

        private string m_IniFile = string.Empty;

        /// <summary>
        /// Built once in InitDataValue over m_DataSet; all load methods fill and read its
        /// DataTable.
        /// </summary>
        private EvaluationDia2InfoList m_EvaluationDia2InfoList;  //data info

        private DataSet m_DataSet;
        private static string m_DataSetName = "DiaInfoSet";

        private C1FlexGrid m_Grid;

        private YSRStatSearchCondi m_Condi;

        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Quoted, comma-separated CNO list set by GetEvaPatientCNO and pasted into every LoadData
        /// query's IN clause.
        /// </summary>
        private string aPatientCNO = string.Empty;
        /// <summary>
        /// Number of qualifying patients, shown as the "총" row's PACNT.
        /// </summary>
        private int TotPACNT = 0;
        private string ViewName = string.Empty;
        /// <summary>
        /// Empty unless a month was given; otherwise an " AND A.YYYYMM = ..." clause appended by
        /// the second and third LoadData branches.
        /// </summary>
        private string aSubCondi = string.Empty;
        private string aPolyNum = string.Empty;
    }
}
