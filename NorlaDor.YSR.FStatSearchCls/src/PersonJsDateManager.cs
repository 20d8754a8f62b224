/*
 * Builds and runs a year-by-year SQL query over visit tables for a statistics search and binds the
 * result to a C1FlexGrid. A constructor stores the search condition, grid, optional sub-query and
 * filter, and InitDataValue turns them into SQL fragments held in fields. LoadData joins those
 * fragments into one SELECT per year, chained with UNION ALL. With no sub-query, CombineQuery
 * folds the rows into per-date counts plus a total row, which ExecuteLoad shows; with a sub-query
 * the raw rows fill the table for ExecuteLoadSub's detail view. Column visibility comes from a
 * column-auth table and widths from an ini file.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Each instance serves one grid and one condition. Both Execute methods call LoadData again,
    /// so the fragments built once in the constructor are reused on each load.
    /// </summary>
    public class PersonJsDateManager
    {
        # region PersonManger 생성자

        /// <summary>
        /// With no sub-query m_SubQuery stays empty, so LoadData takes the CombineQuery path and
        /// the table holds per-date summary rows.
        /// </summary>
        public PersonJsDateManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = string.Empty;
            m_Filter = aFilter;

            InitDataValue();
        }

        /// <summary>
        /// aSubQuery is either the literal "합계", meaning the whole condition range, or a value
        /// whose first ten characters are a yyyy-MM-dd date. Any non-empty value makes LoadData
        /// fill raw detail rows instead of summarising.
        /// </summary>
        public PersonJsDateManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = aSubQuery;

            InitDataValue();
        }

        #endregion

        # region 속성

        /// <summary>
        /// Exposes the list wrapper whose DataTable is the grid's DataMember. Its column
        /// descriptors (JSDATE, JSCNT and the rest) are also used as static members to name
        /// columns.
        /// </summary>
        public PersonJsDateInfoList PersonJsDateInfoList
        {
            get
            {
                return m_PersonJsDateInfoList;
            }
        }

        /// <summary>
        /// The DataSet that ExecuteLoad and ExecuteLoadSub assign as the grid's DataSource.
        /// LoadData clears it before each reload.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                return m_DataSet;
            }
        }

        #endregion

        # region InitDataValue() : 멤버 변수들을 초기화한다.

        /// <summary>
        /// Must run before LoadData, because LoadData reads every field set here. It also rewrites
        /// m_SubQuery and m_Filter in place from caller values into SQL text, so it should only run
        /// once per instance.
        /// </summary>
        private void InitDataValue()
        {
            // 환경설정 파일 -> FStat_C.ini
            int pos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            // Cuts StartupPath back to its parent directory, keeping the trailing backslash. For
            // X:\a\b the last backslash is found after a, so the result is X:\a\ and the ini path
            // becomes X:\a\windows\FStat_C.ini.
            m_IniFile = Application.StartupPath.Remove(pos + 1, Application.StartupPath.Length - pos - 1);
            m_IniFile += @"windows\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            // The list is built over m_DataSet, so clearing the DataSet in LoadData also empties
            // the list's table.
            m_PersonJsDateInfoList = new PersonJsDateInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept, because LoadData emits one SELECT per calendar year against
            // year-suffixed tables. Convert.ToDateTime throws if StartDate or EndDate cannot be
            // parsed.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Each date fragment ends with a space so the next fragment can be appended directly.
            // The bounds are inclusive at both ends.
            aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            if (m_Condi.UDept != enUDept.All)
            {
                // The SQL value is the integer returned by UBString.ConvEnumToInt, less one. For
                // example, if that call returns 3, the clause is "AND JS.UDEPT = 2 ".
                aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                // An empty string, not null, because LoadData appends this field and also calls
                // Replace on it.
                aUDept = string.Empty;
            }

            #region 주치의, 진료실 선택에 따른 Sub Condition

            // Picks one extra visit filter from m_Condi.Cli. For 진료과별, JINRYOSIL must be a PCINFO
            // PCID tied through YOYANGNUM to the user's USERINFO row, with SubValue compared as
            // SUBJECT. For 진료실별, JINRYOSIL must match SubValue directly, and for 담당의별 the visit's
            // doctor must match it. Any other value adds no condition.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }

            #endregion
            #region 서브그리드의 합계, 날짜 선택에 따른 Sub Query 수정

            // "합계" becomes a range clause repeating the condition's start and end dates in
            // parentheses, so the detail query covers the whole period.
            if (m_SubQuery == "합계")
            {
                m_SubQuery = "AND (JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                m_SubQuery = m_SubQuery + "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + ") ";
            }
            else if (m_SubQuery != string.Empty)
            {
                // Any other non-empty value is treated as a date cell. Only its first ten
                // characters, the length of yyyy-MM-dd, are kept, so a value with a time part is
                // trimmed to a single day. A value shorter than ten characters makes Substring
                // throw.
                m_SubQuery = "AND JS.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10)) + " ";
            }

            #endregion
            #region 상세조회 Filter 수정

            // The caller's filter text is used only as a switch. Any non-empty value becomes a
            // clause keeping rows whose visit date equals the patient's P1.STARTDATE, which are
            // the same rows the query marks '신규' in ISNEW.
            if (m_Filter != string.Empty)
            {
                m_Filter = "AND P1.STARTDATE = JS.JSDATE ";
            }

            #endregion
        }

        #endregion
        # region ExecuteLoad
        /// <summary>
        /// Loads the per-date summary (JSDATE, JSCNT, NEWCNT) into the grid and returns the bound
        /// table. If LoadData fails, an empty table is returned, but the width and style steps
        /// below still run.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aTable = new DataTable();
            DataTable aColumnAuth = new DataTable();

            // Every column starts hidden and read-only. Only the three summary columns can become
            // visible, and only when the column-auth table has a row with AUTH "1" and COL equal
            // to that column's name.
            if (LoadData() == true)
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.PersonJsDateInfoList.DataTable.TableName;
                aTable = this.PersonJsDateInfoList.DataTable;
                aColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        // Grid columns are addressed by the same index as the table's columns, so
                        // this relies on the bound grid listing the columns in table order.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aColumn.ColumnName == PersonJsDateInfoList.JSDATE.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.JSCNT.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.NEWCNT.ColumnName)
                        {
                            for (int j = 0; j < aColumnAuth.Rows.Count; j++)
                            {
                                DataRow aRow = aColumnAuth.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" &&
                                    aRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            #region 그리드 컬럼 넓이 조정
            // Widths come from the [TwoGrid] section under the key "<StatId>_WIDTH", written as
            // space-separated integers. "NoData" is the default returned when the key is missing,
            // and in that case widths are left unchanged.
            string iValue = string.Empty;
            int iWidth = 0;

            System.Text.StringBuilder returnString = new StringBuilder(512);
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", returnString, 512, m_IniFile);
            iValue = returnString.ToString();

            if (iValue != "NoData" && iValue.Trim() != "")
            {
                for (int i = 0; i < aTable.Columns.Count; i++)
                {
                    // Takes one width per column from the front of the string. When no space is
                    // left, the final value is reused for every remaining column. For "80 120 60"
                    // and four columns, the widths are 80, 120, 60 and 60. Each token must parse
                    // as an integer or Convert.ToInt32 throws.
                    int iPos = iValue.IndexOf(" ", 0, iValue.Length);

                    if (iPos != -1)
                    {
                        iWidth = Convert.ToInt32(iValue.Substring(0, iPos));
                        // Remove leaves the separating space at the front of the string, and Trim
                        // strips it before the next pass.
                        iValue = iValue.Remove(0, iPos).Trim();
                    }
                    else
                    {
                        iWidth = Convert.ToInt32(iValue);
                    }

                    m_Grid.Cols[i].Width = iWidth;
                }
            }
            #endregion

            #region 그리드 UI 조정

            // The column is looked up by name rather than index, so it must exist in the bound
            // grid; after a successful load it always does, because the summary rows fill JSDATE.
            m_Grid.Cols[PersonJsDateInfoList.JSDATE.ColumnName].Style.BackColor =
                System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[PersonJsDateInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            #endregion

            return aTable;
        }
        #endregion

        #region ExecuteLoadSub

        /// <summary>
        /// Loads the raw detail rows used when a sub-query was given. Unlike ExecuteLoad, the width
        /// step runs only after a successful load, and no column is styled.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aTable = new DataTable();
            DataTable aColumnAuth = new DataTable();

            if (LoadData() == true)
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.PersonJsDateInfoList.DataTable.TableName;
                aTable = this.PersonJsDateInfoList.DataTable;
                aColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Only these ten detail columns can be shown, each subject to the same
                        // AUTH "1" / COL match as the summary view. JSDATE, STARTDATE and any
                        // other returned column stay hidden.
                        if (aColumn.ColumnName == PersonJsDateInfoList.GUBUN.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.CNO.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.PATIENT.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.UDEPT.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.JINRYOSIL.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.PREGI.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.TEL.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.ADDRESS.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.TEL2.ColumnName ||
                            aColumn.ColumnName == PersonJsDateInfoList.ISNEW.ColumnName)
                        {
                            for (int j = 0; j < aColumnAuth.Rows.Count; j++)
                            {
                                DataRow aRow = aColumnAuth.Rows[j];

                                if (aRow["AUTH"].ToString() == "1" &&
                                    aRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                #region 그리드 컬럼 넓이 조정

                string iValue = string.Empty;
                int iWidth = 0;

                StringBuilder returnString = new StringBuilder(512);
                // Reads the same ini key as the summary view, so both grids share one width list
                // per StatId.
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", returnString, 512, m_IniFile);
                iValue = returnString.ToString();

                if (iValue != "NoData" && iValue.Trim() != "")
                {
                    // Same parsing as in ExecuteLoad: one space-separated width per column, with
                    // the last value repeated for any extra columns.
                    for (int i = 0; i < aTable.Columns.Count; i++)
                    {
                        int iPos = iValue.IndexOf(" ", 0, iValue.Length);

                        if (iPos != -1)
                        {
                            iWidth = Convert.ToInt32(iValue.Substring(0, iPos));
                            iValue = iValue.Remove(0, iPos).Trim();
                        }
                        else
                        {
                            iWidth = Convert.ToInt32(iValue);
                        }

                        m_Grid.Cols[i].Width = iWidth;
                    }
                }

                #endregion
            }

            return aTable;
        }

        #endregion

        # region LoadData() : 조건 설정 값을 가지고 대상자의 자료를 가져온다.

        /// <summary>
        /// Returns true after filling the list's DataTable. It returns false only when m_DataSet is
        /// null, which cannot happen after InitDataValue.
        /// </summary>
        private bool LoadData()
        {
            // Starts as null. In C#, string += treats null as empty, so the first append yields
            // just the new text.
            string aQuery = null;

            if (m_DataSet != null)
            {
                // Emits one SELECT block per year from aStartYear to aEndYear. For example, a
                // range spanning years Y and Y+1 gives two blocks, reading JSO/JSI tables with
                // suffix Y and then Y+1.
                for (int aYear = aStartYear; aYear <= aEndYear; aYear++)
                {
                    // All combines outpatient and inpatient visits. Ipwon returns only inpatient
                    // visits. Any other value (Out) returns only outpatient visits.
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // Outpatient rows are tagged '외래' in GUBUN and take UDEPT and JINRYOSIL
                        // from the visit row. JSDATE must stay the second selected column because
                        // ORDER BY 2 sorts on it.
                        aQuery += "SELECT '외래' AS GUBUN, JS.JSDATE, P.CNO, P.PATIENT, GetUDeptToHan(JS.UDEPT) AS UDEPT, ";
                        aQuery += "JS.JINRYOSIL, ";

                        // On PostgreSQL the patient tables are inner-joined, so visits without a
                        // PATIENT or PATIENT1 row are dropped. The other branch uses left outer
                        // joins, which keep such visits with null patient fields.
                        if (YSRConnect.UsingPostgreSql)
                        {
                            // With masking on, PostgreSQL returns PREGI_SEARCH with '******'
                            // appended, or the value unchanged when its length is 0. The other
                            // database calls GetRegiMasking(1, ...) on the search field. With
                            // masking off, P.PREGI is returned as is.
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "CASE WHEN LEN(P.PREGI_SEARCH) = 0 THEN P.PREGI_SEARCH ELSE P.PREGI_SEARCH || '******' END AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            // ISNEW is '신규' when the visit falls on the patient's P1.STARTDATE.
                            // CombineQuery counts exactly this value for NEWCNT.
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSO" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "INNER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "INNER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }
                        else
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSO" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }

                        // Limits visits to doctors whose USERINFO row shares the YOYANGNUM of the
                        // current user.
                        aQuery += "WHERE JS.DOCTORUID IN (SELECT USERID ";
                        aQuery += "FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        // The fragments are appended in a fixed order. Each one is either empty or
                        // begins with AND, so any combination stays a valid continuation of the
                        // WHERE clause.
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_SubQuery;
                        aQuery += m_Filter;
                        // The outpatient half is grouped on its selected fields, which merges
                        // outpatient rows that are identical in those fields into one. The PREGI
                        // entry must match the masked or unmasked expression chosen for the
                        // SELECT.
                        aQuery += " GROUP BY JS.JSDATE, P.CNO, P.PATIENT, JS.UDEPT, JS.JINRYOSIL, ";
                        aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI" : YSRConnect.GetSearchField("P.PREGI") ?? "";
                        aQuery += ", P.TEL, P.ADDRESS, P1.TEL2, P1.STARTDATE ";
                        aQuery += "UNION ALL ";
                        // Inpatient rows are tagged '입원' and take UDEPT and JINRYOSIL from the
                        // admission row A, joined on ADMNO.
                        aQuery += "SELECT '입원' AS GUBUN, JS.JSDATE, P.CNO, P.PATIENT, GetUDeptToHan(A.UDEPT) AS UDEPT, ";
                        aQuery += "A.JINRYOSIL, ";

                        if (YSRConnect.UsingPostgreSql)
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "CASE WHEN LEN(P.PREGI_SEARCH) = 0 THEN P.PREGI_SEARCH ELSE P.PREGI_SEARCH || '******' END AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSI" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN ADM A ";
                            aQuery += "ON JS.ADMNO = A.ADMNO ";
                            aQuery += "INNER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "INNER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }
                        else
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSI" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN ADM A ";
                            aQuery += "ON JS.ADMNO = A.ADMNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }

                        aQuery += "WHERE JS.DOCTORUID IN (SELECT USERID ";
                        aQuery += "FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        // Inpatient department is filtered on A.UDEPT, so the JS alias in the
                        // prebuilt clause is swapped for A. An empty clause stays empty.
                        aQuery += aUDept.Replace("JS", "A");
                        aQuery += m_SubQuery;
                        aQuery += m_Filter;
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        // Inpatient-only branch: the same column list and filters as the inpatient
                        // half of the combined branch, with no GROUP BY.
                        aQuery += "SELECT '입원' AS GUBUN, JS.JSDATE, P.CNO, P.PATIENT, GetUDeptToHan(A.UDEPT) AS UDEPT, ";
                        aQuery += "A.JINRYOSIL, ";

                        if (YSRConnect.UsingPostgreSql)
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "CASE WHEN LEN(P.PREGI_SEARCH) = 0 THEN P.PREGI_SEARCH ELSE P.PREGI_SEARCH || '******' END AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSI" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN ADM A ";
                            aQuery += "ON JS.ADMNO = A.ADMNO ";
                            aQuery += "INNER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "INNER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }
                        else
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSI" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN ADM A ";
                            aQuery += "ON JS.ADMNO = A.ADMNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }

                        aQuery += "WHERE JS.DOCTORUID IN (SELECT USERID ";
                        aQuery += "FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept.Replace("JS", "A");
                        aQuery += m_SubQuery;
                        aQuery += m_Filter;
                    }
                    else
                    {
                        // Outpatient-only branch: the same text as the outpatient half of the
                        // combined branch, including its GROUP BY.
                        aQuery += "SELECT '외래' AS GUBUN, JS.JSDATE, P.CNO, P.PATIENT, GetUDeptToHan(JS.UDEPT) AS UDEPT, ";
                        aQuery += "JS.JINRYOSIL, ";

                        if (YSRConnect.UsingPostgreSql)
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "CASE WHEN LEN(P.PREGI_SEARCH) = 0 THEN P.PREGI_SEARCH ELSE P.PREGI_SEARCH || '******' END AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSO" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "INNER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "INNER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }
                        else
                        {
                            aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI AS PREGI, " : "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                            aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2, P1.STARTDATE, ";
                            aQuery += "(CASE WHEN JS.JSDATE = P1.STARTDATE THEN '신규' ELSE '' END) AS ISNEW ";
                            aQuery += "FROM JSO" + aYear.ToString() + " JS ";
                            aQuery += "INNER JOIN TSUNABO" + aYear.ToString() + " T ";
                            aQuery += "ON JS.WNO = T.WNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT P ";
                            aQuery += "ON JS.CNO = P.CNO ";
                            aQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
                            aQuery += "ON P.CNO = P1.CNO ";
                        }

                        aQuery += "WHERE JS.DOCTORUID IN (SELECT USERID ";
                        aQuery += "FROM USERINFO ";
                        aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                        aQuery += aDuration;
                        aQuery += aSubCondi;
                        aQuery += aUDept;
                        aQuery += m_SubQuery;
                        aQuery += m_Filter;
                        aQuery += " GROUP BY JS.JSDATE, P.CNO, P.PATIENT, JS.UDEPT, JS.JINRYOSIL, ";
                        aQuery += YSRQueryCom.UsingRegiMasking() != true ? "P.PREGI" : YSRConnect.GetSearchField("P.PREGI") ?? "";
                        aQuery += ", P.TEL, P.ADDRESS, P1.TEL2, P1.STARTDATE ";
                    }

                    // The next year's block is linked with UNION ALL. No link follows the last
                    // year, so the single ORDER BY sorts the whole union.
                    if (aYear != aEndYear)
                    {
                        aQuery += "UNION ALL ";
                    }
                }

                // Sorts by the second column, JSDATE. CombineQuery depends on this order, because
                // it merges only rows that are next to each other with the same date.
                aQuery += "ORDER BY 2 ";

                // Clearing before the fill keeps repeated loads from adding rows on top of an
                // earlier result.
                m_DataSet.Clear();
                m_PersonJsDateInfoList.DataTable.Clear();

                // An empty m_SubQuery means the summary constructor was used. The query then goes
                // through CombineQuery, and the "PATIENT" name given there only labels the
                // temporary table.
                if (m_SubQuery == "")
                {
                    CombineQuery(aQuery);
                }
                else
                {
                    // Detail mode fills the list's own table with one row per visit, so its
                    // columns are the ones selected in the query.
                    YSRConnect.YSRExecuteFill(aQuery, m_PersonJsDateInfoList.DataTable);
                }

                if (m_PersonJsDateInfoList.Count >= 0)
                {
                    m_PersonJsDateInfoList.SetColsCaption();
                    return true;
                }

                return false;
            }

            return false;
        }

        #endregion

        #region CombineQuery

        /// <summary>
        /// Folds date-sorted visit rows into one row per date: JSCNT counts rows and NEWCNT counts
        /// rows with ISNEW '신규'. A final "합계" row holds the totals. Counts are stored as strings
        /// and parsed back with Convert.ToInt32 each time they are incremented.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string aDate = string.Empty;
            int aRowCount = 0;
            int aJsCnt = 0;
            int aNewCnt = 0;

            // Rows must arrive sorted by JSDATE. If a date appeared in two separate runs, it would
            // get two summary rows.
            DataTable aTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (int i = 0; i < aTable.Rows.Count; i++)
            {
                DataRow aRow = aTable.Rows[i];

                #region 이전 자료의 접수일자와 현재 읽어 들이는 자료의 접수일자가 동일하면...
                
                // Dates are compared as yyyy-MM-dd text, so time parts do not split one day into
                // several rows. aDate starts empty, so the first row always starts a new summary
                // row.
                if (aDate == Convert.ToDateTime(aRow["JSDATE"]).ToString("yyyy-MM-dd"))
                {
                    // aRowCount counts the summary rows added so far. Since the table was cleared,
                    // aRowCount - 1 is the index of the row for the current date.
                    UBDataRowInfo aPersonJsDateItemDataRow = m_PersonJsDateInfoList.GetItem(aRowCount - 1);

                    aPersonJsDateItemDataRow.SetValue(PersonJsDateInfoList.JSCNT,
                        Convert.ToString(Convert.ToInt32(aPersonJsDateItemDataRow.GetValue(PersonJsDateInfoList.JSCNT)) + 1));

                    if (aRow["ISNEW"].ToString() == "신규")
                    {
                        aPersonJsDateItemDataRow.SetValue(PersonJsDateInfoList.NEWCNT,
                            Convert.ToString(Convert.ToInt32(aPersonJsDateItemDataRow.GetValue(PersonJsDateInfoList.NEWCNT)) + 1));
                    }
                }
                else
                {
                    // First row for a new date: JSCNT starts at "1", and NEWCNT starts at "1" or
                    // "0" depending on this row's ISNEW.
                    DataRow aNewRow = m_PersonJsDateInfoList.DataTable.NewRow();

                    aNewRow[PersonJsDateInfoList.JSDATE.ColumnName] = Convert.ToDateTime(aRow["JSDATE"]).ToString("yyyy-MM-dd");
                    aNewRow[PersonJsDateInfoList.JSCNT.ColumnName] = "1";

                    if (aRow["ISNEW"].ToString() == "신규")
                    {
                        aNewRow[PersonJsDateInfoList.NEWCNT.ColumnName] = "1";
                    }
                    else
                    {
                        aNewRow[PersonJsDateInfoList.NEWCNT.ColumnName] = "0";
                    }

                    m_PersonJsDateInfoList.DataTable.Rows.Add(aNewRow);

                    aRowCount++;
                }

                // Remembers this row's date so the next row can be compared against it.
                aDate = Convert.ToDateTime(aRow["JSDATE"]).ToString("yyyy-MM-dd");

                #endregion
            }

            // Sums every per-date row. This runs before the total row is added, so the total is
            // not counted into itself. For example, rows dated d1, d1, d2 with ISNEW '신규', '',
            // '신규' give d1 as 2/1, d2 as 1/1, and a total of 3/2.
            for (int i = 0; i < m_PersonJsDateInfoList.DataTable.Rows.Count; i++)
            {
                UBDataRowInfo aPersonJsDateItemDataRow = m_PersonJsDateInfoList.GetItem(i);

                aJsCnt = aJsCnt + Convert.ToInt32(aPersonJsDateItemDataRow.GetValue(PersonJsDateInfoList.JSCNT));
                aNewCnt = aNewCnt + Convert.ToInt32(aPersonJsDateItemDataRow.GetValue(PersonJsDateInfoList.NEWCNT));
            }

            #region 합계를 가지는 로우 생성

            // The total row puts the text "합계" in JSDATE. When no visits match, this row still
            // appears, with 0 and 0.
            DataRow aTotRow = m_PersonJsDateInfoList.DataTable.NewRow();

            aTotRow[PersonJsDateInfoList.JSDATE.ColumnName] = "합계";
            aTotRow[PersonJsDateInfoList.JSCNT.ColumnName] = Convert.ToString(aJsCnt);
            aTotRow[PersonJsDateInfoList.NEWCNT.ColumnName] = Convert.ToString(aNewCnt);

            m_PersonJsDateInfoList.DataTable.Rows.Add(aTotRow);

            #endregion
        }

        #endregion

        /// <summary>
        /// Created in InitDataValue over m_DataSet. It holds either the summary rows or the detail
        /// rows, depending on m_SubQuery.
        /// </summary>
        private PersonJsDateInfoList m_PersonJsDateInfoList;
        private DataSet m_DataSet;
        /// <summary>
        /// Absolute path to FStat_C.ini in the windows folder beside the startup directory. Filled
        /// in by InitDataValue.
        /// </summary>
        private string m_IniFile = string.Empty;
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Year bounds taken from the condition's start and end dates. They drive the per-year loop
        /// in LoadData.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// Optional AND clause chosen from m_Condi.Cli, or empty.
        /// </summary>
        private string aSubCondi;
        /// <summary>
        /// Inclusive JSDATE range clause. It is added to every SELECT block.
        /// </summary>
        private string aDuration;
        /// <summary>
        /// Department clause written against the JS alias, or empty when all departments are
        /// selected. Inpatient blocks rewrite it to use A.
        /// </summary>
        private string aUDept;
        /// <summary>
        /// Holds the caller's value until InitDataValue replaces it with SQL. After that, empty
        /// means summary mode.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        /// <summary>
        /// Shared name for the DataSet created by each instance.
        /// </summary>
        private static string m_DataSetName = "JsDateInfoSet";
    }
}
