/*
 * Defines the "MNameInfo" result table's columns, their display captions and a row lookup. The
 * first constructor creates the table, adds it to the supplied DataSet and calls SetColInfo, which
 * picks the columns from the INI file. The other two constructors only adopt a table already in
 * the DataSet, and only when its name matches TableName, so they add no columns. SetColInfo reads
 * m_Condi.StatId, so m_Condi has to be assigned before it runs. SetColsCaption and IsExistRowValue
 * work on whatever columns and rows the table then holds.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// JinryoMNameInfoList에 대한 요약 설명입니다.
	/// </summary>
	public class JinryoMNameInfoList : UBDataTableInfo
	{
		/// <summary>
		/// A newly created table gets this name, and the adopting constructors check for it, so a
		/// table under any other name is not taken over.
		/// </summary>
		public static string TableName = "MNameInfo";
		
		/// <summary>
		/// Each descriptor pairs a column name with a type name that is resolved through
		/// Type.GetType, so the type string must be a full framework name such as System.String.
		/// </summary>
		public static UBColumnInfo MNAME = new UBColumnInfo("MNAME", "System.String", true);

        public static UBColumnInfo DRUGCNT = new UBColumnInfo("DRUGCNT", "System.Int32", true);
        public static UBColumnInfo ORDERCNT = new UBColumnInfo("ORDERCNT", "System.Int32", true);
        public static UBColumnInfo TOTCNT = new UBColumnInfo("TOTCNT", "System.Double", true);
        public static UBColumnInfo TOTAMT = new UBColumnInfo("TOTAMT", "System.Double", true);

        public static UBColumnInfo FACECODE = new UBColumnInfo("FACECODE", "System.String", true);
        public static UBColumnInfo TRCODE = new UBColumnInfo("TRCODE", "System.String", true);
        public static UBColumnInfo CGCODE = new UBColumnInfo("CGCODE", "System.String", true);
        public static UBColumnInfo KNAME = new UBColumnInfo("KNAME", "System.String", true);
        public static UBColumnInfo SEPSYMBOL = new UBColumnInfo("SEPSYMBOL", "System.String", true);
        public static UBColumnInfo ORDERCNT1 = new UBColumnInfo("ORDERCNT1", "System.Double", true);
        public static UBColumnInfo DANGA = new UBColumnInfo("DANGA", "System.Double", true);
        public static UBColumnInfo USECNT = new UBColumnInfo("USECNT", "System.Double", true);
        public static UBColumnInfo USEAMT = new UBColumnInfo("USEAMT", "System.Double", true);

       private YSRStatSearchCondi m_Condi   = null;
       
       private string m_IniFile = string.Empty;

		public JinryoMNameInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi   = aCondi;
			m_IniFile = _IniFile;
			
			if (aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				// DataTableCollection names must be unique, so this Add throws if the DataSet
				// already holds a table named MNameInfo.
				aDataSet.Tables.Add(m_DataTable);
				
				if (m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}
		
		public JinryoMNameInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}
		
		public JinryoMNameInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// For an unknown name the Tables indexer yields null, and reading TableName on it then
			// throws NullReferenceException.
			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		/// <summary>
		/// Builds the columns from a space-separated list stored under "&lt;StatId&gt;_POSITION" in
		/// section TwoGrid, and the list sets both which columns exist and their order. If the
		/// value is empty or missing, the loop never runs and all fourteen columns are added in
		/// declaration order.
		/// </summary>
		private void SetColInfo()
		{
		    StringBuilder _Header = new StringBuilder(512);
		    
		    string _DataLine  = string.Empty;
		    string _Header1   = string.Empty;
		    
		    int    _Index     = -1;

		    bool   _ExistHeader = false;
		    
		    // With the empty default, a missing key falls through to the full column set, and a
		    // value longer than the 512-character buffer is cut short.
		    CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", _Header, 512, m_IniFile);
			_DataLine = _Header.ToString();
			
			while (_DataLine != "")
			{
				// Takes one token per pass: for "KNAME  TOTAMT" the first pass takes "KNAME",
				// Remove drops it and Trim clears the extra spaces, leaving "TOTAMT". The second
				// pass takes that whole through the else branch.
				_Index = _DataLine.IndexOf(" ", 0, _DataLine.Length);
				if (_Index != -1)
				{
					_Header1	= _DataLine.Substring(0, _Index);
					_DataLine	= _DataLine.Remove(0, _Index).Trim();
				}
				else
				{
					_Header1	= _DataLine;
					_DataLine	= "";
				}
				
				// Matching is exact and case-sensitive, so an unrecognised token adds nothing. A
				// name listed twice makes Columns.Add throw DuplicateNameException.
				if (MNAME.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(MNAME.ColumnName, Type.GetType(MNAME.DataType));
				}
				else if (DRUGCNT.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(DRUGCNT.ColumnName, Type.GetType(DRUGCNT.DataType));
				}
				else if (ORDERCNT.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(ORDERCNT.ColumnName, Type.GetType(ORDERCNT.DataType));
				}
				else if (TOTCNT.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(TOTCNT.ColumnName, Type.GetType(TOTCNT.DataType));
				}
				else if (TOTAMT.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(TOTAMT.ColumnName, Type.GetType(TOTAMT.DataType));
				}
				else if (FACECODE.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(FACECODE.ColumnName, Type.GetType(FACECODE.DataType));
				}
				else if (TRCODE.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(TRCODE.ColumnName, Type.GetType(TRCODE.DataType));
				}
				else if (CGCODE.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(CGCODE.ColumnName, Type.GetType(CGCODE.DataType));
				}
				else if (KNAME.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(KNAME.ColumnName, Type.GetType(KNAME.DataType));
				}
				else if (SEPSYMBOL.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(SEPSYMBOL.ColumnName, Type.GetType(SEPSYMBOL.DataType));
				}
				else if (ORDERCNT1.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(ORDERCNT1.ColumnName, Type.GetType(ORDERCNT1.DataType));
				}
				else if (DANGA.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(DANGA.ColumnName, Type.GetType(DANGA.DataType));
				}
				else if (USECNT.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(USECNT.ColumnName, Type.GetType(USECNT.DataType));
				}
				else if (USEAMT.ColumnName == _Header1)
				{
					m_DataTable.Columns.Add(USEAMT.ColumnName, Type.GetType(USEAMT.DataType));
				}
				// This is set for every token, recognised or not, so a list of only unknown names
				// yields a table with no columns instead of the default set.
				_ExistHeader = true;
			}
			
			if (!_ExistHeader)
			{
				m_DataTable.Columns.Add(MNAME.ColumnName, Type.GetType(MNAME.DataType));
				m_DataTable.Columns.Add(DRUGCNT.ColumnName, Type.GetType(DRUGCNT.DataType));
				m_DataTable.Columns.Add(ORDERCNT.ColumnName, Type.GetType(ORDERCNT.DataType));
				m_DataTable.Columns.Add(TOTCNT.ColumnName, Type.GetType(TOTCNT.DataType));
				m_DataTable.Columns.Add(TOTAMT.ColumnName, Type.GetType(TOTAMT.DataType));
				m_DataTable.Columns.Add(FACECODE.ColumnName, Type.GetType(FACECODE.DataType));
				m_DataTable.Columns.Add(TRCODE.ColumnName, Type.GetType(TRCODE.DataType));
				m_DataTable.Columns.Add(CGCODE.ColumnName, Type.GetType(CGCODE.DataType));
				m_DataTable.Columns.Add(KNAME.ColumnName, Type.GetType(KNAME.DataType));
				m_DataTable.Columns.Add(SEPSYMBOL.ColumnName, Type.GetType(SEPSYMBOL.DataType));
				m_DataTable.Columns.Add(ORDERCNT1.ColumnName, Type.GetType(ORDERCNT1.DataType));
				m_DataTable.Columns.Add(DANGA.ColumnName, Type.GetType(DANGA.DataType));
				m_DataTable.Columns.Add(USECNT.ColumnName, Type.GetType(USECNT.DataType));
				m_DataTable.Columns.Add(USEAMT.ColumnName, Type.GetType(USEAMT.DataType));
			}
		}

		/// <summary>
		/// Captions depend on the column name alone, so they follow whatever columns SetColInfo
		/// created. FACECODE/TRCODE, ORDERCNT/ORDERCNT1, TOTCNT/USECNT and TOTAMT/USEAMT share
		/// identical captions, and any other column gets an empty one.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i = 0; i < m_DataTable.Columns.Count; i++)
			{
			   DataColumn _Column = m_DataTable.Columns[i];

			   if (_Column.ColumnName == MNAME.ColumnName) 		        _Column.Caption = "제약회사";
               else if (_Column.ColumnName == DRUGCNT.ColumnName)      _Column.Caption = "약품건수";
               else if (_Column.ColumnName == ORDERCNT.ColumnName)     _Column.Caption = "처방횟수";
               else if (_Column.ColumnName == TOTCNT.ColumnName)       _Column.Caption = "총사용량";
               else if (_Column.ColumnName == TOTAMT.ColumnName)       _Column.Caption = "총금액";
               else if (_Column.ColumnName == FACECODE.ColumnName)     _Column.Caption = "사용자코드";
               else if (_Column.ColumnName == TRCODE.ColumnName)       _Column.Caption = "사용자코드";
               else if (_Column.ColumnName == CGCODE.ColumnName)       _Column.Caption = "청구코드";
               else if (_Column.ColumnName == KNAME.ColumnName)        _Column.Caption = "명칭";
               else if (_Column.ColumnName == SEPSYMBOL.ColumnName)    _Column.Caption = "단위";
               else if (_Column.ColumnName == ORDERCNT1.ColumnName)    _Column.Caption = "처방횟수";
               else if (_Column.ColumnName == DANGA.ColumnName)        _Column.Caption = "단가";
               else if (_Column.ColumnName == USECNT.ColumnName)       _Column.Caption = "총사용량";
               else if (_Column.ColumnName == USEAMT.ColumnName)       _Column.Caption = "총금액";
               else                                                    _Column.Caption = "";
            }
		}
		
		/// <summary>
		/// Scans the rows in order and returns true on the first whose field value, as a trimmed
		/// string, equals aValue exactly. aValue itself is not trimmed, a DBNull cell compares as
		/// an empty string, and an unknown field name throws ArgumentException.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for(int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
