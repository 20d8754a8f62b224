/*
 * Builds and runs database queries over monthly patient records grouped by a diagnosis-group code,
 * and binds the result to a C1FlexGrid. The constructors store the search conditions and call
 * InitDataValue once, which turns those conditions into SQL fragments kept in the a* fields and in
 * m_SubQuery. ExecuteLoad or ExecuteLoadSub then call LoadData. LoadData chooses either a
 * per-group count query or a patient drill-down query, fills the list's table through CombineQuery
 * or CombineSubQuery, and returns. The caller then binds the grid, shows only the columns the user
 * is allowed to see, and applies saved column widths from an ini file.
 */
using System;
using System.Data;
using System.Text;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;
using System.Windows.Forms;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 진단군별 기본 클래스
    /// </summary>
    public class PersonADRGManager
    {		
        #region ... Private Member Declarations
        /// <summary>
        /// Empty selects the per-group count query; any other value selects the patient drill-down
        /// query.
        /// </summary>
        private string m_SubQuery = string.Empty;
        /// <summary>
        /// Stored from the caller; InitDataValue clears it when a specific group code is given for
        /// drill-down.
        /// </summary>
        private string m_Filter = string.Empty;		
        /// <summary>
        /// Name of the DataSet that holds the list's table, and the grid's DataSource.
        /// </summary>
        private static string m_DataSetName = "ADRGInfoSet";
        /// <summary>
        /// Wraps m_DataSet and owns the DataTable that is bound to the grid; the queries copy their
        /// rows into it.
        /// </summary>
        private PersonADRGInfoList m_PersonADRGInfoList;
        private DataSet m_DataSet;
        /// <summary>
        /// Each manager keeps its own grid and search conditions.
        /// </summary>
        private C1FlexGrid m_Grid;		
        /// <summary>
        /// Search conditions read once in InitDataValue; changing this object later does not
        /// rebuild the SQL fragments.
        /// </summary>
        private YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Full path of FStat_C.ini, used for the list and for column widths.
        /// </summary>
        private string m_IniFile = string.Empty;
        /// <summary>
        /// These fields are set by InitDataValue on construction, so LoadData reads this manager's
        /// values.
        /// </summary>
        int aStartYear;
        int aEndYear;        
        string aStartYYYYMM;
        string aEndYYYYMM;
        string aSubCondi;
        string aDuration;
        string aUDept;        
        #endregion

        #region ... Constructors

        /// <summary>
        /// Count-mode constructor: an empty m_SubQuery makes LoadData build the per-group count
        /// query.
        /// </summary>
        public PersonADRGManager(YSRComClass.YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;           
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = string.Empty;

            InitDataValue();
        }

        /// <summary>
        /// Drill-down constructor: aSubQuery is a group code, or "합계", and InitDataValue turns it
        /// into a SQL condition.
        /// </summary>
        public PersonADRGManager(YSRComClass.YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
            m_Condi = aCondi;            
            m_Grid = aGrid;
            m_Filter = aFilter;
            m_SubQuery = aSubQuery;
            
            InitDataValue();
        }

        /// <summary>
        /// 데이터값을 초기화 한다.
        /// </summary>
        private void InitDataValue()
        {
            // Drops the last folder of the startup path, e.g. "C:\App\bin": the last '\' is at
            // index 6, so Remove(7, 3) leaves "C:\App\", and the path becomes
            // "C:\App\windows\FStat_C.ini".
            int _PathStart = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(_PathStart + 1, Application.StartupPath.Length - _PathStart - 1);
            m_IniFile += "windows\\" + "FStat_C.ini";

            // The list is created over this DataSet, so LoadData's Clear on the DataSet also
            // empties the list's rows.
            this.m_DataSet = new DataSet(m_DataSetName);            
            this.m_PersonADRGInfoList = new PersonADRGInfoList(m_DataSet, m_Condi, m_IniFile);

            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Formats a date such as 15 March 2024 as "202403".
            aStartYYYYMM = string.Format("{0:yyyy}{0:MM}", Convert.ToDateTime(m_Condi.StartDate));
            aEndYYYYMM = string.Format("{0:yyyy}{0:MM}", Convert.ToDateTime(m_Condi.EndDate));

            // Gives e.g. "YYYYMM >= '202401' AND YYYYMM <= '202403' "; string comparison orders
            // correctly because both sides are six fixed-width digits. It ends with a space so
            // later fragments can be appended directly.
            aDuration = "YYYYMM >= '" + aStartYYYYMM + "' ";
            aDuration += "AND YYYYMM <= '" + aEndYYYYMM + "' ";

            // An empty aUDept means no department condition; LoadData checks for empty before
            // appending it.
            if (m_Condi.UDept == YSRComClass.enUDept.All)
            {
                aUDept = string.Empty;
            }
            else
            {
                // Compares ADM.UDEPT with the enum's integer value minus one.
                aUDept = "ADM.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }

            //진료실 해당 부서
            if (m_Condi.Cli == YSRComClass.enCli.진료과별)
            {
                // Restricts admissions to rooms (PCID) whose YOYANGNUM matches the one of the user
                // row with this USERID and SUBJECT.
                aSubCondi = "ADM.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else
            {
                if (m_Condi.Cli == YSRComClass.enCli.진료실별)
                {
                    // Single room: exact match on ADM.JINRYOSIL.
                    aSubCondi = "ADM.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
                }
                else
                {
                    if (m_Condi.Cli == YSRComClass.enCli.담당의별)
                    {
                        // Single doctor: exact match on ADM.DOCTORUID.
                        aSubCondi = "ADM.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
                    }
                    else
                    {
                        // Any other Cli value adds no room or doctor condition.
                        aSubCondi = string.Empty;
                    }
                }
            }


            // "합계" is the label CombineQuery puts on its total row. It becomes a single space, so
            // it stays non-empty and still selects the drill-down query, but adds no group-code
            // filter and so lists patients of every group.
            if (m_SubQuery == "합계")
            {
                m_SubQuery = " ";
            }
            else
            {
                if (m_SubQuery != string.Empty)
                {
                    // A specific code becomes " AND YHADRGNO = '<code>' ", appended right after
                    // aDuration in the drill-down WHERE clause.
                    m_SubQuery = " AND YHADRGNO = " + UBString.QuotedStr(m_SubQuery) + " ";
                    m_Filter = string.Empty;
                }
            }            
        }

        #endregion

        #region ... Public Methods

        /// <summary>
        /// 데이타를 로딩한다.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // Starts empty, so an empty table is returned when LoadData fails.
            DataTable _DataTable = new DataTable();
            DataTable _AuthTable = new DataTable();

            if (LoadData())
            {
                // The grid is bound to the DataSet and picks the list's table by name through
                // DataMember.
                m_Grid.DataSource = this.m_DataSet;
                m_Grid.DataMember = this.m_PersonADRGInfoList.DataTable.TableName;
                _DataTable = this.m_PersonADRGInfoList.DataTable;

                // Each row of the auth table pairs a column name (COL) with a permission flag
                // (AUTH).
                _AuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (_DataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < _DataTable.Columns.Count; i++)
                    {
                        DataColumn _DataColumn = _DataTable.Columns[i];
                        
                        // Grid column i is set up from data column i. Every column starts hidden
                        // and read-only.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = _DataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // Only the group code, name and count columns can be shown here, and only
                        // when the auth table has a row with AUTH "1" whose COL equals the column
                        // name.
                        if (_DataColumn.ColumnName == PersonADRGInfoList.YHADRGNO.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.YHADRGNAME.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.YHADRGCNT.ColumnName)
                        {
                            for (int j = 0; j < _AuthTable.Rows.Count; j++)
                            {
                                DataRow _LoopDataRow = _AuthTable.Rows[j];

                                if (_LoopDataRow["AUTH"].ToString() == "1")
                                {
                                    if (_LoopDataRow["COL"].ToString() == _DataColumn.ColumnName)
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


            //컬럼넓이를 세팅한다.
            string _LineInfo = string.Empty;
            int _Width = 0;

            StringBuilder _RetVal = new StringBuilder(512);

            // Reads key "<StatId>_WIDTH" from section "TwoGrid" of the ini file, with "NoData"
            // returned when the key is absent. This runs even when LoadData failed; the returned
            // table then has no columns, so no width is applied.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", _RetVal, 512, m_IniFile);

            _LineInfo = _RetVal.ToString();

            // The value is a space-separated list of widths applied to columns in order.
            if (_LineInfo != "NoData" && _LineInfo.Trim() != "")
            {
                for (int i = 0; i < _DataTable.Columns.Count; i++)
                {
                    // Takes the next token up to a space and trims the rest. For "30 40 50" and
                    // five columns, the widths are 30, 40, 50, 50, 50.
                    int _PosStart = _LineInfo.IndexOf(" ", 0, _LineInfo.Length);
                    if (_PosStart != -1)
                    {
                        _Width = Convert.ToInt32(_LineInfo.Substring(0, _PosStart));
                        _LineInfo = _LineInfo.Remove(0, _PosStart).Trim();
                    }
                    else
                    {
                        // No space left: the remaining token is used, and because the line is not
                        // shortened it is reused for every later column.
                        _Width = Convert.ToInt32(_LineInfo);
                    }

                    m_Grid.Cols[i].Width = _Width;
                }
            }

            // Returns the list's table, which is also the grid's bound table.
            return _DataTable;
        }

        /// <summary>
        /// Same flow as ExecuteLoad but for the drill-down columns; here the width step runs only
        /// when LoadData succeeds.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable _DataTable = new DataTable();
            DataTable _AuthTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = this.m_DataSet;
                m_Grid.DataMember = this.m_PersonADRGInfoList.DataTable.TableName;
                _DataTable = this.m_PersonADRGInfoList.DataTable;

                _AuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (_DataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < _DataTable.Columns.Count; i++)
                    {
                        DataColumn _DataColumn = _DataTable.Columns[i];
                        
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = _DataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // The seven patient-level columns are the only ones that can become
                        // visible, again only with a matching AUTH "1" row.
                        if (_DataColumn.ColumnName == PersonADRGInfoList.CNO.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.PATIENT.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.TWDATE.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.IWDATE.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.UDEPT.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.YYYYMM.ColumnName ||
                            _DataColumn.ColumnName == PersonADRGInfoList.ADRGNO.ColumnName)
                        {
                            for (int j = 0; j < _AuthTable.Rows.Count; j++)
                            {
                                DataRow _LoopDataRow = _AuthTable.Rows[j];

                                if (_LoopDataRow["AUTH"].ToString() == "1")
                                {
                                    if (_LoopDataRow["COL"].ToString() == _DataColumn.ColumnName)
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }                        
                    }
                }


                //컬럼넓이를 세팅한다.
                string _LineInfo = string.Empty;
                int _Width = 0;

                StringBuilder _RetVal = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", _RetVal, 512, m_IniFile);

                _LineInfo = _RetVal.ToString();

                // Uses the same width rule as ExecuteLoad, so a short list repeats its last width.
                if (_LineInfo != "NoData" && _LineInfo.Trim() != "")
                {
                    for (int i = 0; i < _DataTable.Columns.Count; i++)
                    {
                        int _PosStart = _LineInfo.IndexOf(" ", 0, _LineInfo.Length);
                        if (_PosStart != -1)
                        {
                            _Width = Convert.ToInt32(_LineInfo.Substring(0, _PosStart));
                            _LineInfo = _LineInfo.Remove(0, _PosStart).Trim();
                        }
                        else
                        {
                            _Width = Convert.ToInt32(_LineInfo);
                        }

                        m_Grid.Cols[i].Width = _Width;
                    }
                }
            }

            return _DataTable;
        }

        #endregion

        #region ... Private Methods

        /// <summary>
        /// Load data
        /// </summary>
        private bool LoadData()
        {
            // Holds the SQL text chosen by the branch below.
            string _Query = null;

            // With no DataSet there is nothing to fill, and the method returns false.
            if (this.m_DataSet != null)
            {               
                if (m_SubQuery != string.Empty)
                {
                    // Drill-down query: joins monthly rows to admissions (which are joined to
                    // patients) by ADMNO, returning one row per matching monthly record with the
                    // department name from GETUDEPTTOHAN.
                    _Query = "SELECT  ADM.CNO, ADM.PATIENT, GETUDEPTTOHAN(ADM.UDEPT) AS UDEPT, ADM.IWDATE, ADM.TWDATE, Y.YHADRGNO AS YHARDRGNO, Y.YYYYMM ";
                    _Query += "FROM    YHPATMONTH AS Y JOIN ";
                    _Query += "(SELECT P.PATIENT, A.IWDATE, A.TWDATE, A.ADMNO, A.UDEPT, A.CNO, A.JINRYOSIL, A.DOCTORUID ";
                    _Query += "FROM   ADM AS A JOIN PATIENT AS P ON A.CNO = P.CNO) AS ADM ON Y.ADMNO = ADM.ADMNO ";
                    // The conditions are appended in order: the period, then the group-code
                    // fragment from m_SubQuery, then the room or doctor condition, then the
                    // department condition, each joined with AND.
                    _Query += "WHERE " + aDuration;
                    _Query += m_SubQuery;
                    if (aSubCondi != string.Empty)
                        _Query += "AND " + aSubCondi + " ";
                    if (aUDept != string.Empty)
                        _Query += "AND " + aUDept;
                }
                else
                {
                    // Count query: counts monthly rows per group code within the admission
                    // filters, then joins each code to SUGACODE to get its name.
                    _Query = "SELECT A.YHADRGNO, B.KNAME AS YHADRGNAME, COUNT(A.YHADRGNO) AS YHADRGCNT ";
                    _Query += "FROM SUGACODE AS B JOIN ";					
                    _Query += "(SELECT Y.YYYYMM, Y.YHADRGNO ";
                    _Query += "FROM   YHPATMONTH AS Y JOIN ADM ON Y.ADMNO = ADM.ADMNO ";

                    // The inner subquery receives the room or doctor condition and the department
                    // condition as needed; the four branches differ only in which of them build
                    // its WHERE clause.
                    if (aSubCondi != string.Empty && aUDept != string.Empty)
                    {
                        _Query += "WHERE " + aSubCondi;
                        _Query += "AND " + aUDept;
                        // The join key is the group code with "00000" appended; PostgreSQL uses
                        // concat because '+' does not join strings there.
                        if (YSRConnect.UsingPostgreSql)
                            _Query += ") AS A ON concat(A.YHADRGNO,'00000') = B.CGCODE ";
                        else
                            _Query += ") AS A ON A.YHADRGNO+'00000' = B.CGCODE ";
                    }
                    else if (aSubCondi != string.Empty)
                    {
                        _Query += "WHERE " + aSubCondi + ") ";
                        if (YSRConnect.UsingPostgreSql)
                            _Query += "AS A ON concat(A.YHADRGNO,'00000') = B.CGCODE ";
                        else
                            _Query += "AS A ON A.YHADRGNO+'00000' = B.CGCODE ";
                    }
                    else if (aUDept != string.Empty)
                    {
                        _Query += "WHERE " + aUDept + ") ";
                        if (YSRConnect.UsingPostgreSql)
                            _Query += "AS A ON concat(A.YHADRGNO,'00000') = B.CGCODE ";
                        else
                            _Query += "AS A ON A.YHADRGNO+'00000' = B.CGCODE ";
                    }
                    else
                    {
                        // With neither condition, the inner subquery is unfiltered and only the
                        // outer period condition applies.
                        if (YSRConnect.UsingPostgreSql)
                            _Query += ") AS A ON concat(A.YHADRGNO,'00000') = B.CGCODE ";
                        else
                        _Query += ") AS A ON A.YHADRGNO+'00000' = B.CGCODE ";
                    }

                    // The period condition is applied in the outer query to the subquery's YYYYMM;
                    // results are grouped by code and name and ordered by code.
                    _Query += "WHERE " + aDuration;
                    _Query += "GROUP BY A.YHADRGNO, B.KNAME ";
                    _Query += "ORDER BY YHADRGNO ";
                }

                // Clears old rows so repeated loads replace the data rather than append to it.
                this.m_DataSet.Clear();
                this.m_PersonADRGInfoList.DataTable.Clear();

                // The same m_SubQuery test as above, so each query is always paired with the
                // copier that knows its columns.
                if (m_SubQuery != string.Empty)
                {
                    CombineSubQuery(_Query);
                }
                else
                {
                    CombineQuery(_Query);
                }

                // Captions are set after filling, so ExecuteLoad can copy them to the grid
                // headers.
                if (this.m_PersonADRGInfoList.Count >= 0)
                {
                    this.m_PersonADRGInfoList.SetColsCaption();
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
        /// 기본 검색 쿼리
        /// </summary>
        private void CombineSubQuery(string aQuery)
        {
            // Copies each result row into the list's table as text.
            DataTable _DataTable = YSRConnect.YSRExecuteFill(aQuery, "PERSONAGEJSSUB");
            
            for (int i = 0; i < _DataTable.Rows.Count; i++)
            {
                DataRow _NewRow = this.m_PersonADRGInfoList.DataTable.NewRow();

                _NewRow[PersonADRGInfoList.CNO.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.CNO.ColumnName].ToString();
                _NewRow[PersonADRGInfoList.PATIENT.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.PATIENT.ColumnName].ToString();
                _NewRow[PersonADRGInfoList.UDEPT.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.UDEPT.ColumnName].ToString();
                _NewRow[PersonADRGInfoList.IWDATE.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.IWDATE.ColumnName].ToString();

                // An empty discharge date is stored as DBNull instead of an empty string.
                if (_DataTable.Rows[i][PersonADRGInfoList.TWDATE.ColumnName].ToString() != string.Empty)
                {
                    _NewRow[PersonADRGInfoList.TWDATE.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.TWDATE.ColumnName].ToString();
                }
                else
                {
                    _NewRow[PersonADRGInfoList.TWDATE.ColumnName] = System.DBNull.Value;
                }

                _NewRow[PersonADRGInfoList.ADRGNO.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.ADRGNO.ColumnName].ToString();
                // Turns "202403" into "2024-03" by inserting a dash after the year; this assumes
                // the value has at least four characters.
                _NewRow[PersonADRGInfoList.YYYYMM.ColumnName] = _DataTable.Rows[i][PersonADRGInfoList.YYYYMM.ColumnName].ToString().Insert(4, "-");
                
                this.m_PersonADRGInfoList.DataTable.Rows.Add(_NewRow);
            }            
        }

        /// <summary>
        /// 기본 검색 쿼리        
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            // _Total sums the counts of all copied rows for the closing total row.
            DataTable _Table;
            int _Total = 0;

            // Expects the YHADRGNO, YHADRGNAME and YHADRGCNT columns produced by the count query.
            _Table = YSRConnect.YSRExecuteFill(aQuery, "ADRGInfo");

            for (int i = 0; i < _Table.Rows.Count; i++)
            {
                DataRow _Row = _Table.Rows[i];
                DataRow _NewRow = this.m_PersonADRGInfoList.NewRow();

                _NewRow[PersonADRGInfoList.YHADRGNO.ColumnName] = _Row["YHADRGNO"].ToString();
                _NewRow[PersonADRGInfoList.YHADRGNAME.ColumnName] = _Row["YHADRGNAME"].ToString();
                _NewRow[PersonADRGInfoList.YHADRGCNT.ColumnName] = _Row["YHADRGCNT"].ToString();

                this.m_PersonADRGInfoList.DataTable.Rows.Add(_NewRow);
                // The count is parsed again as an integer for the sum; for group counts 3 and 5
                // the total row gets 8.
                _Total = _Total + Convert.ToInt32(_Row["YHADRGCNT"]);
            }

            // Appends a last row labelled "합계" with an empty name and the summed count. With no
            // result rows, this row holds 0.
            DataRow _Row1 = this.m_PersonADRGInfoList.DataTable.NewRow();

            _Row1[PersonADRGInfoList.YHADRGNO.ColumnName] = "합계";
            _Row1[PersonADRGInfoList.YHADRGNAME.ColumnName] = string.Empty;
            _Row1[PersonADRGInfoList.YHADRGCNT.ColumnName] = _Total;

            this.m_PersonADRGInfoList.DataTable.Rows.Add(_Row1);
        }

        #endregion
    }
}
