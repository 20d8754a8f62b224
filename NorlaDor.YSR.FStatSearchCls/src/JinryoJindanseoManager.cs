/*
 * Builds and runs the SQL behind a document-form statistics grid: it finds the per-form JDS tables
 * in the database, queries them for documents in the condition's date range, and binds the result
 * to a C1FlexGrid. All preparation happens during construction in InitDataValue, which finds the
 * ini file, turns the sub-query argument into WHERE clauses, reads the option flag for the
 * issued-document tables and lists the JDS tables. ExecuteLoad shows per-form counts with a total
 * row, and ExecuteLoadSub shows one row per document; both call LoadData, which picks its query by
 * whether m_SubQuery is empty.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Data;
using System.Data.Odbc;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// JinryoJindanseoManager에 대한 요약 설명입니다.
	/// </summary>
	public class JinryoJindanseoManager
	{
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;
		
		/// <summary>
		/// When empty, LoadData builds the per-form count query; otherwise InitDataValue rewrites
		/// it into a WHERE clause for the JDS table lookup, and being non-empty it makes LoadData
		/// build the per-document query.
		/// </summary>
		private string	m_SubQuery		= string.Empty;
        /// <summary>
        /// Starts with AND and is appended after ANewDuration on the query over documents without
        /// old library info: a title filter, or a single space when 합계 was given.
        /// </summary>
        private string   m_NewSubQuery   = string.Empty;
		private string	m_Filter		= string.Empty; 
		private static string	m_DataSetName	= "JindanseoInfoSet";
		private string	m_IniFile		= string.Empty;
        private int aStartYear;
        private int aEndYear;
        private string aDuration;
        private string ANewDuration;
        /// <summary>
        /// Filled by CreateJDSTable; LoadData reads column 0 of each row as the name of a JDS table
        /// to query.
        /// </summary>
        private DataTable a_JDSTable = new DataTable();
        /// <summary>
        /// Static, so every instance shares it; each construction re-reads it in CheckToolExecuted,
        /// and LoadData adds the issued-document queries only while it is true.
        /// </summary>
        private static bool IsJindanseoNew = false;

        private JinryoJindanseoInfoList m_JinryoJindanseoInfoList;
		private DataSet	m_DataSet;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="aCondi">통계통람 조회조건</param>
        /// <param name="aGrid">C1FlexGrid</param>
        /// <param name="aFilter">필터</param>
		public JinryoJindanseoManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
			// This overload leaves m_SubQuery and m_Filter empty and does not store aFilter, so
			// LoadData later builds the per-form count query.
			m_Condi	= aCondi;
			m_Grid	= aGrid;
			
            m_SubQuery  = string.Empty;
			m_Filter	= string.Empty;

			InitDataValue();
		}

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="aCondi">통계통람 조회조건</param>
        /// <param name="aGrid">C1FlexGrid</param>
        /// <param name="aSubQuery">필터</param>
        /// <param name="aFilter">필터</param>
		public JinryoJindanseoManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
        {
			m_Condi	    = aCondi;
			m_Grid	    = aGrid;
			// A non-empty aSubQuery makes LoadData build the per-document query; InitDataValue
			// rewrites it before it is used.
			m_SubQuery  = aSubQuery;

			m_Filter	= aFilter;

			InitDataValue();
		}

        /// <summary>
        /// InitDataValue()
        /// 속성을 설정한다.
        /// </summary>
		private void InitDataValue()
        {
            // The ini path is the parent of the startup folder plus windows\FStat_C.ini: for
            // C:\App\Bin the text after the last backslash is removed, giving C:\App\, then
            // C:\App\windows\FStat_C.ini.
            string aProgramPath = Application.StartupPath;
            int aIndex = aProgramPath.LastIndexOf(@"\", aProgramPath.Length);
            m_IniFile = aProgramPath.Remove(aIndex + 1, aProgramPath.Length - aIndex - 1);
			m_IniFile += @"windows\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);

			// ExecuteLoad later binds the grid to this DataSet, with the list's table name as
			// DataMember.
			m_JinryoJindanseoInfoList = new JinryoJindanseoInfoList(m_DataSet, m_Condi, m_IniFile);
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
            // The JDS tables are filtered on BRKDATE between the quoted start and end dates, both
            // inclusive; the newer tables compare the first ten characters of CreateDatetime with
            // the same bounds.
            aDuration = "WHERE BRKDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND BRKDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
            ANewDuration = "WHERE SUBSTRING(CreateDatetime, 1, 10) >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            ANewDuration += "AND SUBSTRING(CreateDatetime, 1, 10) <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // 합계 is the same text CombineQuery writes as the total row's code. Choosing it keeps
            // every form: the table lookup keeps only tables with a positive row count (reltuples
            // in PostgreSQL, COUNT in SYSTABLE otherwise), and the title filter becomes blank.
            if (m_SubQuery == "합계")
            {
                m_NewSubQuery = " ";
                m_SubQuery = YSRConnect.UsingPostgreSql ? @"WHERE S.reltuples > 0" : @"WHERE S.COUNT > 0 ";
            }
            else if (m_SubQuery != "")
            {
                // Any other text is a template name: it filters the table lookup by T.NAME and the
                // new-format documents by title, and m_Filter is cleared.
                m_NewSubQuery = "AND ID.Title = " + UBString.QuotedStr(m_SubQuery) + " ";
                m_SubQuery = "WHERE T.NAME = " + UBString.QuotedStr(m_SubQuery) + " ";
                m_Filter = string.Empty;
            }

            // Both calls come after m_SubQuery is rewritten, because CreateJDSTable appends it to
            // its SQL; CheckToolExecuted sets the static flag that LoadData reads.
            CheckToolExecuted();
            CreateJDSTable();
		}

        /// <summary>
        /// Lists tables named 'JDS' followed by a TEMPLATE file name. PostgreSQL reads pg_class,
        /// matches on the upper-cased relname and also returns reltuples; other databases read
        /// SYSTABLE and return only the name. In both cases the first column is the table name,
        /// which LoadData relies on.
        /// </summary>
        private void CreateJDSTable()
        {
            string _sql = null;
            if (YSRConnect.UsingPostgreSql)
            {
                _sql = @"
SELECT
    relname as tablename, reltuples as count
FROM 
    pg_class S
INNER JOIN 
    TEMPLATE T
ON
    UPPER(S.relname) = concat('JDS', T.FILENAME)
    ";

            }
            else
            {
                // _sql is still null here; += on a null string concatenates as if it were empty.
                _sql += "SELECT S.TABLE_NAME AS TABLENAME ";
                _sql += "FROM SYSTABLE S ";
                _sql += "INNER JOIN TEMPLATE T ";
                _sql += "ON S.TABLE_NAME = 'JDS'+T.FILENAME ";
            }
            // Appends the WHERE clause from InitDataValue, so the lookup keeps one template's
            // table or only non-empty tables; with no sub-query every matching table is listed.
            if (m_SubQuery != string.Empty)
            {
                _sql += m_SubQuery;
            }
            a_JDSTable = YSRConnect.YSRExecuteFill(_sql, @"JDSNAMETABLE");
        }

		/// <summary>
		/// Loads the data, binds the grid and sets column captions, visibility and widths; if
		/// LoadData fails, the returned table is a new empty one.
		/// </summary>
		public System.Data.DataTable ExecuteLoad()
		{
			System.Data.DataTable _resultTable	= new System.Data.DataTable();
			System.Data.DataTable _colAuthTable	= new System.Data.DataTable();

			if(LoadData())
			{
				m_Grid.DataSource	= DataSet;
				m_Grid.DataMember	= m_JinryoJindanseoInfoList.DataTable.TableName;

				_resultTable		= m_JinryoJindanseoInfoList.DataTable;
				_colAuthTable		= YSRQueryCom.GetColumnAuth(m_Condi);
		
				if(_resultTable.Columns.Count > 0)
				{
					for(int i=0; i<_resultTable.Columns.Count; i++)
					{
						System.Data.DataColumn _dataColumn = _resultTable.Columns[i];
			
						m_Grid.Cols[i].AllowEditing	= false; 
						m_Grid.Cols[i].Caption		= _dataColumn.Caption;
						// Every column starts hidden and read-only. Only the code, name and count
						// columns can be shown, and only when a column-auth row has AUTH 1 and COL
						// equal to the column name.
						m_Grid.Cols[i].Visible		= false;

						if(_dataColumn.ColumnName == JinryoJindanseoInfoList.JDSNAME.ColumnName
							|| _dataColumn.ColumnName == JinryoJindanseoInfoList.TOTCNT.ColumnName
                            || _dataColumn.ColumnName == JinryoJindanseoInfoList.JDSCODE.ColumnName)
						{
							for(int k=0; k<_colAuthTable.Rows.Count; k++)
							{
								System.Data.DataRow _authRow = _colAuthTable.Rows[k];

								if(_authRow["AUTH"].ToString() == @"1"				
									&& _authRow["COL"].ToString() == _dataColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true; //필요없는 column은 보여주지 않음
									break;
								}
							}
						}
					}
				}
			}

			string			_colWidth	= string.Empty;
			int				_width = 0;
			
			System.Text.StringBuilder _colBuffer = new System.Text.StringBuilder(512);
						
			// Widths are read from section ThreeGrid, key StatId_WIDTH, as integers separated by
			// spaces in column order; NoData is the default returned when the key is missing.
			CiniMgr.GetPrivateProfileString(@"ThreeGrid", m_Condi.StatId.ToString() + @"_WIDTH", @"NoData", _colBuffer, 512, m_IniFile);
			_colWidth = _colBuffer.ToString();

			if( _colWidth != @"NoData" && _colWidth.Trim() != @"" )
			{
				for(int i=0; i<_resultTable.Columns.Count; i++)
				{
					// Each pass takes the text before the first space and then drops it. For 80
					// 120 60 the columns get 80, 120 and 60; when no space is left the last number
					// is reused, so a fourth column also gets 60. A non-numeric entry makes
					// Convert.ToInt32 throw.
					int _sIdx	= _colWidth.IndexOf(@" ", 0, _colWidth.Length);

					if( _sIdx != -1 )
					{
						_width		= System.Convert.ToInt32(_colWidth.Substring(0, _sIdx));
						_colWidth	= _colWidth.Remove(0, _sIdx).Trim();
					}
					else
					{
						_width	= System.Convert.ToInt32(_colWidth);
					}

					m_Grid.Cols[i].Width = _width;
				}
						
			}
            // Runs after the widths whatever LoadData returned, and finds the code column by name
            // rather than by index.
            m_Grid.Cols[JinryoJindanseoInfoList.JDSCODE.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[JinryoJindanseoInfoList.JDSCODE.ColumnName].TextAlign = TextAlignEnum.LeftCenter;

			return _resultTable;
		}

        /// <summary>
        /// 문서양식통계(소계)에 데이타를 보여줌.
        /// </summary>
        /// <returns></returns>
        public DataTable ExecuteLoadSub()
        {
            // Same steps as ExecuteLoad, but the columns that can be shown are CNO, PATIENT,
            // BRKDATE, JDSID and DOCTOR, and the code column is not styled. These columns come
            // from LoadData only when a sub-query was given at construction.
            DataTable _resultTable = new DataTable();
            DataTable _colAuthTable = new DataTable();

            if (LoadData())   // 데이타 가져오기
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_JinryoJindanseoInfoList.DataTable.TableName;

                _resultTable = m_JinryoJindanseoInfoList.DataTable;
                _colAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (_resultTable.Columns.Count > 0)
                {
                    for (int i = 0; i < _resultTable.Columns.Count; i++)
                    {
                        System.Data.DataColumn _dataColumn = _resultTable.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = _dataColumn.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (_dataColumn.ColumnName == JinryoJindanseoInfoList.CNO.ColumnName
                            || _dataColumn.ColumnName == JinryoJindanseoInfoList.PATIENT.ColumnName
                            || _dataColumn.ColumnName == JinryoJindanseoInfoList.BRKDATE.ColumnName
                            || _dataColumn.ColumnName == JinryoJindanseoInfoList.JDSID.ColumnName
                            || _dataColumn.ColumnName == JinryoJindanseoInfoList.DOCTOR.ColumnName)
                        {
                            for (int k = 0; k < _colAuthTable.Rows.Count; k++)
                            {
                                System.Data.DataRow _authRow = _colAuthTable.Rows[k];

                                if (_authRow["AUTH"].ToString() == @"1"
                                    && _authRow["COL"].ToString() == _dataColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true; //필요없는 column은 보여주지 않음
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            string _colWidth = string.Empty;
            int _width = 0;

            System.Text.StringBuilder _colBuffer = new System.Text.StringBuilder(512);

            // Uses the same ini key as ExecuteLoad, so both views share one width list.
            CiniMgr.GetPrivateProfileString(@"ThreeGrid", m_Condi.StatId.ToString() + @"_WIDTH", @"NoData", _colBuffer, 512, m_IniFile);
            _colWidth = _colBuffer.ToString();

            if (_colWidth != @"NoData" && _colWidth.Trim() != @"")
            {
                for (int i = 0; i < _resultTable.Columns.Count; i++)
                {
                    int _sIdx = _colWidth.IndexOf(@" ", 0, _colWidth.Length);

                    if (_sIdx != -1)
                    {
                        _width = System.Convert.ToInt32(_colWidth.Substring(0, _sIdx));
                        _colWidth = _colWidth.Remove(0, _sIdx).Trim();
                    }
                    else
                    {
                        _width = System.Convert.ToInt32(_colWidth);
                    }

                    m_Grid.Cols[i].Width = _width;
                }

            }
            return _resultTable;
        }

		/// <summary>
		/// Builds one SQL text as a UNION ALL of one SELECT per JDS table, plus the issued-document
		/// queries when the flag is set, then fills the list's DataTable and sets captions. It
		/// returns false only when m_DataSet is null or the list Count is negative.
		/// </summary>
		private bool LoadData()
		{
			string _query	= null;
			string _temp	= string.Empty;

            if (m_DataSet != null)
			{
				// Per-document mode: each table adds one UNION branch with the same five columns.
				if (m_SubQuery != string.Empty)
				{
                    for (int i = 0; i < a_JDSTable.Rows.Count; i++)
                    {
                        DataRow _row = a_JDSTable.Rows[i];              //JDSTable에서 Row 가져오기
                        _temp = _row.ItemArray[0].ToString().ToUpper(); //Table Name Add
                        // JDS tables differ in layout, so each of CHARTNO1, PATIENT1 and DOCTOR1
                        // is selected only when the table has it, and NULL takes its place
                        // otherwise; this keeps the UNION branches aligned. BRKDATE and JDSID are
                        // selected from every table.
                        if (YSRConnect.IsExistColumn(_temp, @"CHARTNO1"))
                        {
                            _query += "SELECT CHARTNO1 AS CNO, ";
                        }
                        else
                        {
                            _query += "SELECT NULL AS CNO, ";
                        }
                        if (YSRConnect.IsExistColumn(_temp, @"PATIENT1"))
                        {
                            _query += "PATIENT1 AS PATIENT, BRKDATE AS BRKDATE, JDSID AS JDSID, ";
                        }
                        else
                        {
                            _query += "NULL AS PATIENT, BRKDATE AS BRKDATE, JDSID AS JDSID, ";
                        }
                        if (YSRConnect.IsExistColumn(_temp, @"DOCTOR1"))
                        {
                            _query += "DOCTOR1 AS DOCTOR ";
                        }
                        else
                        {
                            _query += "NULL AS DOCTOR ";
                        }
                        // PostgreSQL: the table as pg_class names it (an upper-case name is found only when quoted).
                        _query += "FROM " + (YSRConnect.UsingPostgreSql ? "\"" + _row.ItemArray[0].ToString() + "\"" : _row.ItemArray[0].ToString()) + " ";
                        // aDuration starts with WHERE, so it must come right after the FROM
                        // clause.
                        _query += aDuration;

                        // With the flag set, each table is followed by the issued documents that
                        // point to this table through their old library info, so they are listed
                        // together with its rows.
                        if (IsJindanseoNew)
                        {
                            _query += "UNION ALL ";
                            _query += "SELECT ";
                            _query += "IDC.CustomerNumber AS CNO,";                       
                            _query += "IDC.CustomerName AS PATIENT, ";
                            _query += "cast(SUBSTRING(ID.CreateDatetime, 1, 10) as date) AS BRKDATE, ";
                            _query += "ID.IssuedDocumentsID AS JDSID, ";
                            // DOCTOR is the USERINFO user name when the user id is found there,
                            // and the raw user id otherwise.
                            _query += "(CASE WHEN ID.UserID IN (SELECT USERID FROM USERINFO) THEN (SELECT UNAME FROM USERINFO WHERE USERID = id.UserID) ";
                            _query += "ELSE ID.USERID END) AS DOCTOR ";
                            _query += "FROM ";
                            _query += "UBE_IssuedDocumentCustomer IDC ";
                            _query += "INNER JOIN UBE_IssuedDocuments ID ON IDC.IssuedDocumentsID = ID.IssuedDocumentsID ";
                            _query += "INNER JOIN ";
                            // The derived table splits UserDocumentLIBInfoOLD at backspace
                            // characters; the LATERAL subqueries expose SecondSet and ThirdSet as
                            // columns so the next SUBSTRING can use them. STRING then puts the JDS
                            // prefix in front of the result.
                            _query += "(SELECT DocumentID, STRING('JDS',TNAME) AS TNAME, UserDocumentLIBInfoOLD FROM ";
                            _query += "(SELECT ";
                            _query += "DocumentID, ";
                            _query += "UserDocumentLIBInfoOLD, ";
                            _query += "SUBSTRING(UserDocumentLIBInfoOLD, CHARINDEX(" + UBString.QuotedStr("\b") + ", UserDocumentLIBInfoOLD)+1) AS SecondSet, ";
                            _query += "SUBSTRING(SecondSet, CHARINDEX(" + UBString.QuotedStr("\b") + ", SecondSet)+1) AS ThirdSet, ";
                            _query += "SUBSTRING(ThirdSet, 1, CHARINDEX(" + UBString.QuotedStr("\b") + ", ThirdSet)-1) AS TNAME ";
                            _query += "FROM ";
                            _query += "UBE_Documents ";
                            _query += ", LATERAL (SELECT SUBSTRING(UserDocumentLIBInfoOLD, CHARINDEX(" + UBString.QuotedStr("\b") + ", UserDocumentLIBInfoOLD)+1) AS SecondSet) AS LASecondSet ";
                            _query += ", LATERAL (SELECT SUBSTRING(SecondSet, CHARINDEX(" + UBString.QuotedStr("\b") + ", SecondSet)+1) AS ThirdSet) AS LAThirdSet ";
                            _query += ") AS UBE_DocumentsExtract ";
                            _query += ") AS D ON ID.DocumentID = D.DocumentID ";
                            _query += ANewDuration;
                            _query += "AND D.UserDocumentLIBInfoOLD IS NOT NULL ";
                            // This match is against the upper-cased table name and upper-cased
                            // TNAME, which is built from a 'JDS' prefix and the text between the second
                            // and third "\b" separators of UserDocumentLIBInfoOLD.
                            _query += "AND UPPER(TNAME) = " + UBString.QuotedStr(_temp) + " ";
                        }
                        // UNION ALL goes only between tables, so the loop leaves no trailing
                        // UNION.
                        if (i < a_JDSTable.Rows.Count - 1)
                        {
                            _query += "UNION ALL ";
                        }
                    }
                    // Documents with no old library info belong to no JDS table, so they are added
                    // once after the loop and filtered by m_NewSubQuery. The leading UNION ALL is
                    // added only when table branches exist before it.
                    if (IsJindanseoNew) //새로운 문서양식이 사용중일때만
                    {
                        if (a_JDSTable.Rows.Count > 0)
                        {
                            _query += "UNION ALL ";
                        }
                        _query += "SELECT ";
                        _query += "IDC.CustomerNumber AS CNO, ";
                        _query += "IDC.CustomerName AS PATIENT, ";
                        _query += "cast(SUBSTRING(ID.CreateDatetime, 1, 10) as date) AS BRKDATE, ";
                        _query += "ID.IssuedDocumentsID AS JDSID, ";
                        _query += "(CASE WHEN ID.UserID IN (SELECT USERID FROM USERINFO) THEN (SELECT UNAME FROM USERINFO WHERE USERID = id.UserID) ";
                        _query += "ELSE ID.USERID END) AS DOCTOR ";
                        _query += "FROM ";
                        _query += "UBE_IssuedDocumentCustomer IDC ";
                        _query += "INNER JOIN UBE_IssuedDocuments ID ON IDC.IssuedDocumentsID = ID.IssuedDocumentsID ";
                        _query += "INNER JOIN UBE_Documents D ON ID.DocumentID = D.DocumentID ";
                        _query += ANewDuration;
                        _query += m_NewSubQuery;
                        _query += "AND D.UserDocumentLIBInfoOLD IS NULL ";
                    }
                    // _query stays null when there are no JDS tables and the flag is off; then
                    // nothing is appended and nothing is run.
                    if (_query != null)
                    {
                        _query += "ORDER BY BRKDATE, JDSID ";
                    }
				}
				else
				{
                    // Per-form mode: each table adds one grouped count, joined to TEMPLATE.
                    for (int i = 0; i < a_JDSTable.Rows.Count; i++)
                    {
                        DataRow _row = a_JDSTable.Rows[i]; 
                        _temp = _row.ItemArray[0].ToString().ToUpper(); //TABLE Name
                        _query += "SELECT T.CODE AS JDSCODE, T.NAME AS JDSNAME, COUNT(T.CODE) AS TOTCNT ";
                        _query += "FROM TEMPLATE T ";
                        _query += "INNER JOIN " + (YSRConnect.UsingPostgreSql ? "\"" + _row.ItemArray[0].ToString() + "\"" : _temp) + " J ";
                        // Matches the template by the upper-cased table name minus its
                        // three-character JDS prefix; for example, table JDSABC matches FILENAME
                        // 'ABC'.
                        _query += "ON T.FILENAME = " + UBString.QuotedStr(_temp.Remove(0, 3)) + " ";
                        _query += aDuration;
                        _query += "GROUP BY JDSCODE, JDSNAME ";
                        _query += "HAVING COUNT(T.CODE) > 0 ";
                        if (i < a_JDSTable.Rows.Count - 1)
                        {
                            _query += "UNION ALL ";
                        }
                    }
                    // New-format counts have two parts. Documents with old library info take as
                    // code the floor of the number before the first backspace character; documents
                    // without it use their DocumentID. Both use the issued document title as the
                    // name.
                    if (IsJindanseoNew)
                    {
                        if (a_JDSTable.Rows.Count > 0)
                        {
                            _query += "UNION ALL ";
                        }
                        _query += "SELECT FLOOR(cast(SUBSTRING(UserDocumentLIBInfoOLD, 0, CHARINDEX(" + UBString.QuotedStr("\b") + ", UserDocumentLIBInfoOLD)) as double precision)) AS JDSCODE, ";
                        _query += "ID.title AS JDSNAME, COUNT(JDSCODE) AS TOTCNT ";
                        _query += "FROM UBE_Documents D ";
                        _query += "INNER JOIN UBE_IssuedDocuments ID ON ID.DocumentID = D.DocumentID ";
                        _query += ", LATERAL (SELECT FLOOR(cast(SUBSTRING(UserDocumentLIBInfoOLD, 0, CHARINDEX(" + UBString.QuotedStr("\b") + ", UserDocumentLIBInfoOLD)) as double precision)) AS JDSCODE) AS LA ";
                        _query += ANewDuration;
                        _query += "AND UserDocumentLIBInfoOLD IS NOT NULL ";
                        _query += "GROUP BY JDSCODE, JDSNAME, UserDocumentLIBInfoOLD ";
                        _query += "HAVING COUNT(JDSCODE) > 0 ";
                        _query += "UNION ALL ";
                        _query += "SELECT ID.DocumentID AS JDSCODE, ID.title AS JDSNAME, COUNT(JDSCODE) AS TOTCNT FROM UBE_Documents D ";
                        _query += "INNER JOIN UBE_IssuedDocuments ID ON ID.DocumentID = D.DocumentID ";
                        _query += ", LATERAL (SELECT ID.DocumentID AS JDSCODE) AS LA ";
                        _query += ANewDuration;
                        _query += "AND UserDocumentLIBInfoOLD IS NULL ";
                        _query += "GROUP BY JDSCODE, JDSNAME, ID.DocumentID ";
                        _query += "HAVING COUNT(JDSCODE) > 0 ";
                    }
                    if (_query != null)
                    {
                        _query += "ORDER BY JDSCODE ";
                    }
				}

				// Both are cleared so that a repeated load does not append to earlier rows.
				m_DataSet.Clear(); 
				m_JinryoJindanseoInfoList.DataTable.Clear();
				
				// Per-document rows go straight into the list table; per-form rows go through
				// CombineQuery to merge duplicates and add a total.
				if (m_SubQuery != string.Empty)
				{
					if (_query != null)
					{
						YSRConnect.YSRExecuteFill(_query, m_JinryoJindanseoInfoList.DataTable);
					}
				}
				else if (_query != null)
				{
					CombineQuery(_query);
				}

				// Captions are set on the filled table before ExecuteLoad copies them to the grid
				// columns.
				if (m_JinryoJindanseoInfoList.Count >= 0)
				{
					m_JinryoJindanseoInfoList.SetColsCaption();
			
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}
		/// <summary>
		/// Merges rows so each code and name pair appears once, then appends a total row. A row
		/// whose JDSCODE and JDSNAME both match an existing row adds its TOTCNT to that row;
		/// otherwise it is appended after the last row is checked. Rows (10, A, 3), (10, A, 2) and
		/// (11, B, 4) give (10, A, 5), (11, B, 4) and a total row with code 합계 and count 9.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			double _tSum				= 0.0d;
			string _tCount				= string.Empty;

			System.Data.DataTable _tempTable	= YSRConnect.YSRExecuteFill(aQuery, @"PATIENT");

			for(int i=0; i<_tempTable.Rows.Count; i++)	//	JinryoJindanseoInfoList
			{
				System.Data.DataRow _tempRow = _tempTable.Rows[i];
	
				// The scan below can only reach its append branch when a row exists, so the first
				// row is added directly.
				if( m_JinryoJindanseoInfoList.DataTable.Rows.Count == 0 )
				{
					System.Data.DataRow _tRow = m_JinryoJindanseoInfoList.DataTable.NewRow();

					_tRow[JinryoJindanseoInfoList.JDSCODE.ColumnName]		= _tempRow[@"JDSCODE"].ToString();
					_tRow[JinryoJindanseoInfoList.JDSNAME.ColumnName]		= _tempRow[@"JDSNAME"].ToString();
					_tRow[JinryoJindanseoInfoList.TOTCNT.ColumnName]	    = _tempRow[@"TOTCNT"].ToString();

					m_JinryoJindanseoInfoList.DataTable.Rows.Add(_tRow);
				}
				else
				{
					for(int j=0; j<m_JinryoJindanseoInfoList.DataTable.Rows.Count; j++)
					{
						UBDataRowInfo _tempRowInfo = m_JinryoJindanseoInfoList.GetItem(j);

						if( _tempRowInfo.GetValue(JinryoJindanseoInfoList.JDSCODE) == _tempRow["JDSCODE"].ToString()
                            && _tempRowInfo.GetValue(JinryoJindanseoInfoList.JDSNAME) == _tempRow["JDSNAME"].ToString())
						{
                            // Counts are parsed as doubles, added and stored back as text; 3 and 2
                            // give 5.
                            _tCount = System.Convert.ToString(System.Convert.ToDouble(_tempRowInfo.GetValue(JinryoJindanseoInfoList.TOTCNT)) + System.Convert.ToDouble(_tempRow["TOTCNT"].ToString()));
							_tempRowInfo.SetValue(JinryoJindanseoInfoList.TOTCNT, _tCount);
							break;
						}
						else if( j == m_JinryoJindanseoInfoList.DataTable.Rows.Count - 1 )
						{
                            System.Data.DataRow _tRow = m_JinryoJindanseoInfoList.DataTable.NewRow();

                            _tRow[JinryoJindanseoInfoList.JDSCODE.ColumnName] = _tempRow["JDSCODE"].ToString();
                            _tRow[JinryoJindanseoInfoList.JDSNAME.ColumnName] = _tempRow["JDSNAME"].ToString();
                            _tRow[JinryoJindanseoInfoList.TOTCNT.ColumnName] = _tempRow["TOTCNT"].ToString();

                            m_JinryoJindanseoInfoList.DataTable.Rows.Add(_tRow);
							break;
						}
					}
				}
			}

			// The sum is taken before the total row is added, so the total row does not count
			// itself; its JDSNAME is left unset.
			for(int j=0; j<m_JinryoJindanseoInfoList.DataTable.Rows.Count; j++)
			{
				UBDataRowInfo _tempRowInfo	= m_JinryoJindanseoInfoList.GetItem(j);
				_tSum						+= System.Convert.ToDouble(_tempRowInfo.GetValue(JinryoJindanseoInfoList.TOTCNT));
			}

			System.Data.DataRow _rTRow = m_JinryoJindanseoInfoList.DataTable.NewRow();

			_rTRow[JinryoJindanseoInfoList.JDSCODE.ColumnName]	= "합계";
			_rTRow[JinryoJindanseoInfoList.TOTCNT.ColumnName]	= System.Convert.ToString(_tSum);
		
			m_JinryoJindanseoInfoList.DataTable.Rows.Add(_rTRow);
		}

        /// <summary>
        /// Reads the FOPTION value for the named section. Only the value 1 turns on the
        /// issued-document queries; a missing row or any other value turns them off.
        /// </summary>
        private void CheckToolExecuted()
        {
            OdbcDataReader _odr = YSRConnect.YSRExecuteReader
                (
                      @"SELECT SETUPVALUE "
                    + @"FROM FOPTION "
                    + @"WHERE SETUPSECT = " + UBString.QuotedStr(@"EXECHK_TDIDOStoUBEditor_5002")
                );
            if (_odr.Read())
            {
                if (_odr[0].ToString() == @"1")
                {
                    IsJindanseoNew = true;
                }
                else
                {
                    IsJindanseoNew = false;
                }
            }
            else
            {
                IsJindanseoNew = false;
            }
            // The reader is closed through YSRConnect on every path through the branches above.
            YSRConnect.CloseYSRExecuteReader();
        }

		#region properties
		public JinryoJindanseoInfoList JinryoJindanseoInfoList
		{
			get
			{
				return m_JinryoJindanseoInfoList;
			}
		}
		
		/// <summary>
		/// ExecuteLoad and ExecuteLoadSub set this DataSet as the grid's DataSource.
		/// </summary>
		public System.Data.DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}
		#endregion properties
	}
}
