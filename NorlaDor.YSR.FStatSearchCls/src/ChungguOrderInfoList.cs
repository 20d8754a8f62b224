/*
 * Defines the OrderInfo table of per-claim order rows and builds it inside a caller's DataSet. The
 * first constructor creates and registers a new table, then lays out its columns from a
 * space-separated list read from an INI file under a key taken from the search condition's StatId.
 * If that list is empty, it falls back to all sixteen columns in declaration order. The other two
 * constructors only adopt an existing table whose name matches. SetColsCaption then attaches
 * display captions by column name, and IsExistRowValue scans rows for a trimmed string match.
 */
namespace NorlaDor.YSR.FStatSearchCls 
{
	using System;
	using System.Data;
	using System.Text;
	using ChartFX.WinForms;

	using NorlaDor.YSR.YSRComClass;

	#region [ 청구별 오더 정보 객체 ]
	
	/// <summary>
	/// Typed wrapper around the OrderInfo DataTable held in the inherited m_DataTable.
	/// </summary>
	public class ChungguOrderInfoList : YSRComClass.UBDataTableInfo 
	{
		#region [ 테이블명 ]
		/// <summary>
		/// Serves both as the name of the table the first constructor creates and as the name an
		/// existing table must have before the other constructors adopt it.
		/// </summary>
		public static string TableName = "OrderInfo";
		#endregion
		
		#region [ OrderInfo 테이블 칼럼 정보 ]
		/// <summary>
		/// Each descriptor supplies the column name that the INI list, the default layout and the
		/// caption switch compare against, plus a type name that SetColInfo resolves with
		/// Type.GetType. The declaration order here is the default column order.
		/// </summary>
		public static YSRComClass.UBColumnInfo CGC							= new UBColumnInfo("CGC",			"System.String",	true);
			public static YSRComClass.UBColumnInfo FACECODE						= new UBColumnInfo("FACECODE",		"System.String",	true);
			public static YSRComClass.UBColumnInfo TRCODE						= new UBColumnInfo("TRCODE",		"System.String",	true);
			public static YSRComClass.UBColumnInfo CGNAME						= new UBColumnInfo("CGNAME",		"System.String",	true);
			public static YSRComClass.UBColumnInfo CNTUCODE						= new UBColumnInfo("CNTUCODE",		"System.Int32",		true);
			public static YSRComClass.UBColumnInfo SUMPRICE						= new UBColumnInfo("SUMPRICE",		"System.Double",	true);
			public static YSRComClass.UBColumnInfo CNO							= new UBColumnInfo("CNO",			"System.String",	true);
			public static YSRComClass.UBColumnInfo PATIENT						= new UBColumnInfo("PATIENT",		"System.String",	true);
			public static YSRComClass.UBColumnInfo JJGUBUN						= new UBColumnInfo("JJGUBUN",		"System.String",	true);
			public static YSRComClass.UBColumnInfo AUDEPT						= new UBColumnInfo("AUDEPT",		"System.String",	true);
			public static YSRComClass.UBColumnInfo UCODE						= new UBColumnInfo("UCODE",			"System.String",	true);
			public static YSRComClass.UBColumnInfo JINRYOBI						= new UBColumnInfo("JINRYOBI",		"System.Double",	true);
			public static YSRComClass.UBColumnInfo CHUNGGU						= new UBColumnInfo("CHUNGGU",		"System.Double",	true);
			public static YSRComClass.UBColumnInfo BONGY						= new UBColumnInfo("BONGY",			"System.Double",	true);
			public static YSRComClass.UBColumnInfo SERIAL						= new UBColumnInfo("SERIAL",		"System.Int32",		true);
			public static YSRComClass.UBColumnInfo TOTSERIAL					= new UBColumnInfo("TOTSERIAL",		"System.Int32",		true);
		#endregion

		/// <summary>
		/// Path of the INI file read by SetColInfo, so only the first constructor ends up using it.
		/// </summary>
		private string m_IniFile = string.Empty;
		/// <summary>
		/// Search condition whose StatId selects the INI key for the column layout.
		/// </summary>
		private YSRComClass.YSRStatSearchCondi m_Condi;
		
		/// <summary>
		/// Creates a new empty OrderInfo table, adds it to aDataSet and builds its columns. With a
		/// null aDataSet no table is created. Adding fails if aDataSet already holds a table named
		/// OrderInfo, since DataSet table names must be unique.
		/// </summary>
		public ChungguOrderInfoList(DataSet aDataSet, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			this.m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null) 
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);

				if(m_DataTable != null) 
				{
					SetColInfo();
				}
			}
		}
		
		/// <summary>
		/// Adopts the table at aIndex only when its name is OrderInfo. No columns are added, so the
		/// table keeps the layout it already has, and on a name mismatch m_DataTable is not
		/// assigned here.
		/// </summary>
		public ChungguOrderInfoList(DataSet aDataSet, int aIndex, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile) 
		{
			this.m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName) 
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}
		
		/// <summary>
		/// Same as the index overload, but looks the table up by name before checking that it is
		/// named OrderInfo.
		/// </summary>
		public ChungguOrderInfoList(DataSet aDataSet, string aTableName, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile) 
		{
			this.m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName) 
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}
		
		// OrderInfo 테이블에 대한 칼럼 정보 설정
		private void SetColInfo() 
		{
			StringBuilder sb = new StringBuilder(512);
			string szBuff = string.Empty;
			string szColName = string.Empty;
			int nPos = -1;

			bool bExistChungguCode = false;

			// Reads key <StatId>_POSITION from section TwoGrid into a 512-character buffer with an
			// empty default. An empty result leads to the default layout below.
			YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 512, m_IniFile);

			szBuff = sb.ToString();

			// Splits the list on spaces, one token per pass. Example: "CGC CNO  PATIENT" gives CGC
			// with remainder "CNO  PATIENT" (Remove drops the token and Trim drops the extra
			// spaces). Next comes CNO, then PATIENT once no space is left, and emptying the buffer
			// ends the loop.
			while(szBuff != "") 
			{
				nPos = szBuff.IndexOf(" ", 0, szBuff.Length);

				if(nPos != -1) 
				{
					szColName = szBuff.Substring(0, nPos);
					szBuff = szBuff.Remove(0, nPos).Trim();
				}
				else 
				{
                    szColName = szBuff;
					szBuff = "";
				}

				// Each matching token adds the column it names, so the INI order becomes the
				// column order. Tokens that match no descriptor add nothing. A name listed twice
				// makes Columns.Add throw a DuplicateNameException.
				if(CGC.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(CGC.ColumnName, Type.GetType(CGC.DataType));
				}
				else if(FACECODE.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(FACECODE.ColumnName, Type.GetType(FACECODE.DataType));
				}
				else if(TRCODE.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(TRCODE.ColumnName, Type.GetType(TRCODE.DataType));
				}
				else if(CGNAME.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(CGNAME.ColumnName, Type.GetType(CGNAME.DataType));
				}
				else if(CNTUCODE.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(CNTUCODE.ColumnName, Type.GetType(CNTUCODE.DataType));
				}
				else if(SUMPRICE.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(SUMPRICE.ColumnName, Type.GetType(SUMPRICE.DataType));
				}
				else if(CNO.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
				}
				else if(PATIENT.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
				}
				else if(JJGUBUN.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(JJGUBUN.ColumnName, Type.GetType(JJGUBUN.DataType));
				}
				else if(AUDEPT.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(AUDEPT.ColumnName, Type.GetType(AUDEPT.DataType));
				}
				else if(UCODE.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(UCODE.ColumnName, Type.GetType(UCODE.DataType));
				}
				else if(JINRYOBI.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(JINRYOBI.ColumnName, Type.GetType(JINRYOBI.DataType));
				}
                else if(CHUNGGU.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
				}
				else if(BONGY.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
				}
				else if(SERIAL.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(SERIAL.ColumnName, Type.GetType(SERIAL.DataType));
				}
				else if(TOTSERIAL.ColumnName == szColName) 
				{
					m_DataTable.Columns.Add(TOTSERIAL.ColumnName, Type.GetType(TOTSERIAL.DataType));
				}
				
				// Set for every token, matched or not, so any non-empty INI value suppresses the
				// default layout even if no column was added.
				bExistChungguCode = true;
			}
			
			// SerIni 파일에 Position 부분이 없을 경우 Default Set 
			if(!bExistChungguCode) 
			{
					// Default layout: all sixteen columns in declaration order.
					m_DataTable.Columns.Add(CGC.ColumnName, Type.GetType(CGC.DataType));
					m_DataTable.Columns.Add(FACECODE.ColumnName, Type.GetType(FACECODE.DataType));
					m_DataTable.Columns.Add(TRCODE.ColumnName, Type.GetType(TRCODE.DataType));
					m_DataTable.Columns.Add(CGNAME.ColumnName, Type.GetType(CGNAME.DataType));
					m_DataTable.Columns.Add(CNTUCODE.ColumnName, Type.GetType(CNTUCODE.DataType));
					m_DataTable.Columns.Add(SUMPRICE.ColumnName, Type.GetType(SUMPRICE.DataType));
					m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
					m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
					m_DataTable.Columns.Add(JJGUBUN.ColumnName, Type.GetType(JJGUBUN.DataType));
					m_DataTable.Columns.Add(AUDEPT.ColumnName, Type.GetType(AUDEPT.DataType));
					m_DataTable.Columns.Add(UCODE.ColumnName, Type.GetType(UCODE.DataType));
					m_DataTable.Columns.Add(JINRYOBI.ColumnName, Type.GetType(JINRYOBI.DataType));
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
					m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
					m_DataTable.Columns.Add(SERIAL.ColumnName, Type.GetType(SERIAL.DataType));
					m_DataTable.Columns.Add(TOTSERIAL.ColumnName, Type.GetType(TOTSERIAL.DataType));
			}			
		}

		// DataTable의 칼럼 Caption 명칭 설정 
		public override void SetColsCaption() 
		{
			var Column = new DataColumn(); 

			// Captions are assigned by column name, so this works for whatever subset and order
			// SetColInfo produced. Columns not named below get an empty caption.
			for(int i = 0; i < m_DataTable.Columns.Count; i++) 
			{
				Column = m_DataTable.Columns[i];

				if(Column.ColumnName == CGC.ColumnName) 
				{
					Column.Caption = "청구코드"; 
				}
				else if(Column.ColumnName == FACECODE.ColumnName) 
				{
					Column.Caption = "처방코드"; 
				}
				else if(Column.ColumnName == TRCODE.ColumnName) 
				{
					Column.Caption = "처방코드"; 
				}
				else if(Column.ColumnName == CGNAME.ColumnName) 
				{
					Column.Caption = "처방명칭"; 
				}
				else if(Column.ColumnName == CNTUCODE.ColumnName) 
				{
					Column.Caption = "총건수"; 
				}
				else if(Column.ColumnName == SUMPRICE.ColumnName) 
				{
					Column.Caption = "가격"; 
				}
				else if(Column.ColumnName == CNO.ColumnName) 
				{
					Column.Caption = "차트번호"; 
				}
				else if(Column.ColumnName == PATIENT.ColumnName) 
				{
					Column.Caption = "수진자명"; 
				}
				else if(Column.ColumnName == JJGUBUN.ColumnName) 
				{
					Column.Caption = "정률/정액"; 
				}
				else if(Column.ColumnName == AUDEPT.ColumnName) 
				{
					Column.Caption = "조합구분"; 
				}
				else if(Column.ColumnName == UCODE.ColumnName) 
				{
					Column.Caption = "조합기호"; 
				}
				else if(Column.ColumnName == JINRYOBI.ColumnName) 
				{
					Column.Caption = "총진료비"; 
				}
				else if(Column.ColumnName == CHUNGGU.ColumnName) 
				{
					Column.Caption = "청구액"; 
				}
				else if(Column.ColumnName == BONGY.ColumnName) 
				{
					Column.Caption = "본인부담금"; 
				}
				else if(Column.ColumnName == SERIAL.ColumnName) 
				{
					Column.Caption = "명세서일련번호"; 
				}
				else if(Column.ColumnName == TOTSERIAL.ColumnName) 
				{
					Column.Caption = "명세서전체번호"; 
				}
				else 
				{
					Column.Caption = "";
				}
			}
		}

		/// <summary>
		/// Reports whether any row's aField cell, converted to string and trimmed, equals aValue
		/// exactly. aValue itself is not trimmed, and the comparison is case-sensitive. The method
		/// returns on the first match and returns false for an empty table. A DBNull cell reads as
		/// an empty string, so it matches an empty aValue.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue) 
		{
			for(int i = 0; i < m_DataTable.Rows.Count; i++) 
			{
				// aField must name a column of the table, otherwise the DataRow indexer throws.
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue) 
				{
					return true;
				}
			}
			return false;
		}
	}
	#endregion
}
