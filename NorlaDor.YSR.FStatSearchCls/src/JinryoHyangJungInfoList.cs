/*
 * Defines a table of eleven string, double and date columns for a second grid, plus their
 * captions. The first constructor creates and registers a new table and builds its columns from an
 * order saved in the INI file. The other two constructors only adopt an existing table whose name
 * equals TableName. A saved order replaces the default layout entirely, so columns it omits are
 * not added.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// JinryoHyangJungInfoList
	/// </summary>
	public class JinryoHyangJungInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Every constructor checks against this name, and only one table of this name can be added
		/// to a DataSet.
		/// </summary>
		public static string TableName = "HyangJungInfo";
		public static UBColumnInfo	FACECODE = new UBColumnInfo("FACECODE", "System.String", true);
		public static UBColumnInfo	UCODE = new UBColumnInfo("UCODE", "System.String", true);
		public static UBColumnInfo	KNAME = new UBColumnInfo("KNAME", "System.String", true);
		public static UBColumnInfo	TOTCNT = new UBColumnInfo("TOTCNT", "System.Double", true);
		public static UBColumnInfo	TOTAMT = new UBColumnInfo("TOTAMT", "System.Double", true); 
		public static UBColumnInfo	BEGINDATE = new UBColumnInfo("BEGINDATE", "System.String", true); 
		/// <summary>
		/// JSDATE is typed DateTime here, unlike the string-typed BEGINDATE, so any value stored in
		/// it must convert to a date.
		/// </summary>
		public static UBColumnInfo  JSDATE = new UBColumnInfo("JSDATE", "System.DateTime", true);
		public static UBColumnInfo  CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo  PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo  PREGI = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo  USECNT = new UBColumnInfo("USECNT", "System.Double", true);

		private	YSRStatSearchCondi	m_Condi;
		private string m_IniFile = string.Empty;

		#region Constructor
		public JinryoHyangJungInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) 
		{ 
			m_Condi = aCondi;
			m_IniFile = _IniFile;;

			if (aDataSet != null) 
			{
				m_DataTable = new DataTable(TableName);
				// DataSet.Tables.Add rejects a duplicate table name, so this constructor runs at
				// most once per DataSet.
				aDataSet.Tables.Add(m_DataTable);

				if (m_DataTable != null)
					SetColInfo();
			}
		}

		public JinryoHyangJungInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile) 
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;;

			// Adopts the table only when the one at aIndex carries TableName. No columns are built
			// on this path.
			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
				m_DataTable = aDataSet.Tables[aIndex];
		}

		public JinryoHyangJungInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile) 
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// A name that is present but differs from TableName leaves the table unadopted, and no
			// columns are built.
			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
				m_DataTable = aDataSet.Tables[aTableName];
		}
		#endregion

		/// <summary>
		/// m_DataTable에 컬럼 세팅
		/// </summary>
		private void SetColInfo()
		{
			// Reads key <StatId>_POSITION from section TwoGrid and adds the named columns in saved
			// order. For example, "KNAME TOTCNT" gives a table with only KNAME and TOTCNT.
			System.Text.StringBuilder iniStr = new System.Text.StringBuilder(512);
			string sValue    = string.Empty;
			string sColName	 = string.Empty;

			int iPosition    = -1;
			bool bPosition   = false;

			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", iniStr, 512, m_IniFile); 
			sValue = iniStr.ToString(); 

			while (sValue != "")
			{
				// Each pass removes one space-delimited token. Trim absorbs the separator and any
				// extra spaces.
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

				// Names are compared case-sensitively, and unknown ones are skipped. A name listed
				// twice would make Columns.Add throw.
				if (FACECODE.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.FACECODE.ColumnName, Type.GetType(JinryoHyangJungInfoList.FACECODE.DataType));
				else if (UCODE.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.UCODE.ColumnName, Type.GetType(JinryoHyangJungInfoList.UCODE.DataType));
				else if (KNAME.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.KNAME.ColumnName, Type.GetType(JinryoHyangJungInfoList.KNAME.DataType));
				else if (TOTCNT.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.TOTCNT.ColumnName, Type.GetType(JinryoHyangJungInfoList.TOTCNT.DataType));
				else if (TOTAMT.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.TOTAMT.ColumnName, Type.GetType(JinryoHyangJungInfoList.TOTAMT.DataType));
				else if (BEGINDATE.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.BEGINDATE.ColumnName, Type.GetType(JinryoHyangJungInfoList.BEGINDATE.DataType));	
				else if (JSDATE.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.JSDATE.ColumnName, Type.GetType(JinryoHyangJungInfoList.JSDATE.DataType));
				else if (CNO.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.CNO.ColumnName, Type.GetType(JinryoHyangJungInfoList.CNO.DataType));
				else if (PATIENT.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.PATIENT.ColumnName, Type.GetType(JinryoHyangJungInfoList.PATIENT.DataType));
				else if (PREGI.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.PREGI.ColumnName, Type.GetType(JinryoHyangJungInfoList.PREGI.DataType));
				else if (USECNT.ColumnName == sColName)
					m_DataTable.Columns.Add(JinryoHyangJungInfoList.USECNT.ColumnName, Type.GetType(JinryoHyangJungInfoList.USECNT.DataType));
				
				// The flag is set for every token read, known or not, so any non-empty saved value
				// suppresses the default layout. A value holding only unknown names leaves the
				// table with no columns.
				bPosition = true;
			} 

			// 첫 생성이거나 Default값일 경우 Default 컬럼만 출력
			if (!bPosition)
			{
				// The default layout, used only when the INI key is missing or empty, adds all
				// eleven columns in declaration order.
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.FACECODE.ColumnName, Type.GetType(JinryoHyangJungInfoList.FACECODE.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.UCODE.ColumnName, Type.GetType(JinryoHyangJungInfoList.UCODE.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.KNAME.ColumnName, Type.GetType(JinryoHyangJungInfoList.KNAME.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.TOTCNT.ColumnName, Type.GetType(JinryoHyangJungInfoList.TOTCNT.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.TOTAMT.ColumnName, Type.GetType(JinryoHyangJungInfoList.TOTAMT.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.BEGINDATE.ColumnName, Type.GetType(JinryoHyangJungInfoList.BEGINDATE.DataType)); 
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.JSDATE.ColumnName, Type.GetType(JinryoHyangJungInfoList.JSDATE.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.CNO.ColumnName, Type.GetType(JinryoHyangJungInfoList.CNO.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.PATIENT.ColumnName, Type.GetType(JinryoHyangJungInfoList.PATIENT.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.PREGI.ColumnName, Type.GetType(JinryoHyangJungInfoList.PREGI.DataType));
				m_DataTable.Columns.Add(JinryoHyangJungInfoList.USECNT.ColumnName, Type.GetType(JinryoHyangJungInfoList.USECNT.DataType));
			} 
		}

		/// <summary>
		/// Column명만큼 캡션 세팅
		/// </summary>
		public override void SetColsCaption()
		{ 
			// Labels the columns the table actually holds, in any order. FACECODE and UCODE share
			// one caption, and names without a branch, BEGINDATE among them, get an empty caption.
			for (int iCount = 0; iCount < m_DataTable.Columns.Count; iCount++)
			{
				DataColumn dc = m_DataTable.Columns[iCount];

				if (dc.ColumnName == JinryoHyangJungInfoList.FACECODE.ColumnName)
					dc.Caption = "코드";
				else if (dc.ColumnName == JinryoHyangJungInfoList.UCODE.ColumnName)
					dc.Caption = "코드";
				else if (dc.ColumnName == JinryoHyangJungInfoList.KNAME.ColumnName)
					dc.Caption = "처방명칭";
				else if (dc.ColumnName == JinryoHyangJungInfoList.TOTCNT.ColumnName)
					dc.Caption = "총투여량";
				else if (dc.ColumnName == JinryoHyangJungInfoList.TOTAMT.ColumnName)
					dc.Caption = "총액";
				else if (dc.ColumnName == JinryoHyangJungInfoList.JSDATE.ColumnName)
					dc.Caption = "내원일";
				else if (dc.ColumnName == JinryoHyangJungInfoList.CNO.ColumnName)
					dc.Caption = "차트번호";
				else if (dc.ColumnName == JinryoHyangJungInfoList.PATIENT.ColumnName)
					dc.Caption = "수진자";
				else if (dc.ColumnName == JinryoHyangJungInfoList.PREGI.ColumnName)
					dc.Caption = "주민등록번호";
				else if (dc.ColumnName == JinryoHyangJungInfoList.USECNT.ColumnName)
					dc.Caption = "사용량";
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
				// Compares the trimmed string form of the cell against aValue as given,
				// case-sensitively, and a DBNull cell reads as an empty string. An unknown aField
				// throws from the row indexer, and an empty table returns false.
				if (m_DataTable.Rows[iCount][aField].ToString().Trim() == aValue)
					return true;
			}
			return false; 
		} 
	}
}
