/*
 * Defines the in-memory table that holds one row per day with a visit count, an
 * antibiotic-prescription visit count and their rate, plus the captions for those columns. The
 * first constructor creates a new table, registers it in the given DataSet and builds its columns
 * from a space-separated order saved in the INI file. The other two constructors only adopt an
 * existing table whose name equals TableName, and they add no columns. SetColsCaption labels
 * whatever columns the table holds, so it runs after they exist.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// JinryoHangInfoList
	/// </summary>
	public class JinryoHangInfoList : UBDataTableInfo
	{
		public static string TableName = "JinryoInfo";
		/// <summary>
		/// Column descriptors shared by all instances. SetColInfo, SetColsCaption and the manager
		/// match columns by these ColumnName values and create them with Type.GetType of the
		/// DataType string.
		/// </summary>
		public static UBColumnInfo	JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
		public static UBColumnInfo	JSCNT = new UBColumnInfo("JSCNT", "System.Double", true);
		public static UBColumnInfo	HANGCNT = new UBColumnInfo("HANGCNT", "System.Double", true);
		public static UBColumnInfo	HANGRATE = new UBColumnInfo("HANGRATE", "System.Double", true);
		
		private	YSRStatSearchCondi	m_Condi;
		private string m_IniFile = string.Empty;

		#region Constructor
		public JinryoHangInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) 
		{ 
			m_Condi = aCondi;
			m_IniFile = _IniFile;;

			if (aDataSet != null) 
			{
				m_DataTable = new DataTable(TableName);
				// DataSet.Tables.Add rejects a second table with the same name, so this
				// constructor can register its table only once per DataSet.
				aDataSet.Tables.Add(m_DataTable);

				if (m_DataTable != null)
					SetColInfo();
			}
		}

		public JinryoHangInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile) 
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;;

			// Only the table at aIndex is checked. If its name differs, nothing is adopted and no
			// columns are built.
			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
				m_DataTable = aDataSet.Tables[aIndex];
		}

		public JinryoHangInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile) 
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
				m_DataTable = aDataSet.Tables[aTableName];
		}
		#endregion

		/// <summary>
		/// m_DataTable에 컬럼 세팅
		/// </summary>
		private void SetColInfo()
		{
			// Reads key <StatId>_POSITION from section OneGrid, adds columns in the listed order,
			// then appends any of the four the list left out. For example, "HANGCNT JSDATE" gives
			// HANGCNT, JSDATE, JSCNT, HANGRATE.
			System.Text.StringBuilder iniStr = new System.Text.StringBuilder(512);
			string sValue    = string.Empty;
			string sColName	 = string.Empty;

			int iPosition    = -1;

			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", iniStr, 512, m_IniFile); 
			sValue = iniStr.ToString(); 

			while (sValue != "")
			{
				// Each pass cuts off one space-delimited token. Trim drops the separator and any
				// extra spaces, so "JSDATE   JSCNT" still yields two names.
				iPosition = sValue.IndexOf(" ", 0, sValue.Length);
				if (iPosition != -1)
				{
					sColName = sValue.Substring(0, iPosition);
					sValue = sValue.Remove(0, iPosition).Trim();
				}
				else
				{
					sColName = sValue;
					sValue = "";
				}

				// Names match case-sensitively. A name listed twice would make Columns.Add throw,
				// since a DataTable allows each column name once.
				if (JSDATE.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHangInfoList.JSDATE.ColumnName, Type.GetType(JinryoHangInfoList.JSDATE.DataType));
				else if (JSCNT.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHangInfoList.JSCNT.ColumnName, Type.GetType(JinryoHangInfoList.JSCNT.DataType));
					else if (HANGCNT.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHangInfoList.HANGCNT.ColumnName, Type.GetType(JinryoHangInfoList.HANGCNT.DataType));
				else if (HANGRATE.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHangInfoList.HANGRATE.ColumnName, Type.GetType(JinryoHangInfoList.HANGRATE.DataType));
				
				// Unknown names are skipped; columns the saved list leaves out are added below.
			} 

			// 첫 생성이거나 Default값일 경우 Default 컬럼 출력; 저장된 순서에 빠진 컬럼도 Default 순서로 뒤에 붙임
			// (the manager fills all four). Default order: date, visit count, antibiotic visit count, rate.
			if (!m_DataTable.Columns.Contains(JinryoHangInfoList.JSDATE.ColumnName))
				m_DataTable.Columns.Add(JinryoHangInfoList.JSDATE.ColumnName, Type.GetType(JinryoHangInfoList.JSDATE.DataType));
			if (!m_DataTable.Columns.Contains(JinryoHangInfoList.JSCNT.ColumnName))
				m_DataTable.Columns.Add(JinryoHangInfoList.JSCNT.ColumnName, Type.GetType(JinryoHangInfoList.JSCNT.DataType));
			if (!m_DataTable.Columns.Contains(JinryoHangInfoList.HANGCNT.ColumnName))
				m_DataTable.Columns.Add(JinryoHangInfoList.HANGCNT.ColumnName, Type.GetType(JinryoHangInfoList.HANGCNT.DataType));
			if (!m_DataTable.Columns.Contains(JinryoHangInfoList.HANGRATE.ColumnName))
				m_DataTable.Columns.Add(JinryoHangInfoList.HANGRATE.ColumnName, Type.GetType(JinryoHangInfoList.HANGRATE.DataType));
		}

		/// <summary>
		/// Column명만큼 캡션 세팅
		/// </summary>
		public override void SetColsCaption()
		{ 
			// Walks the columns in their current order, so it works with any saved layout. Any
			// name outside the four gets an empty caption; the manager copies these captions onto
			// the grid headers.
			for (int iCount = 0; iCount < m_DataTable.Columns.Count; iCount++)
			{
				DataColumn dc = m_DataTable.Columns[iCount];

				if (dc.ColumnName == JinryoHangInfoList.JSDATE.ColumnName)
					dc.Caption = "날짜";
				else if (dc.ColumnName == JinryoHangInfoList.JSCNT.ColumnName)
					dc.Caption = "내원건수";
				else if (dc.ColumnName == JinryoHangInfoList.HANGCNT.ColumnName)
					dc.Caption = "항생제처방내원건수";
				else if (dc.ColumnName == JinryoHangInfoList.HANGRATE.ColumnName)
					dc.Caption = "항생제처방률";				
				else
					dc.Caption = "";
			}
		}

		/// <summary>
		/// Check Exist Value
		/// </summary>
		/// <param name="aField"></param>
		/// <param name="aValue"></param>
		/// <returns></returns>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int iCount = 0; iCount < m_DataTable.Rows.Count; iCount++)
			{
				// The cell is converted with ToString and trimmed, but aValue is compared as given
				// and case-sensitively, and a DBNull cell reads as an empty string. An aField not
				// in the table makes the row indexer throw, and an empty table returns false.
				if (m_DataTable.Rows[iCount][aField].ToString().Trim() == aValue)
					return true;
			}
			return false; 
		} 
	}
}
