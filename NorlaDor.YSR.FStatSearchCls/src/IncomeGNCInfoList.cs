/*
 * Defines the column layout, display captions and a row search for a DataTable named by TableName,
 * which the UBDataTableInfo base holds in m_DataTable. The first constructor creates the table,
 * adds it to the given DataSet and builds fourteen columns from the static UBColumnInfo
 * descriptors in a fixed order. The other two constructors attach to a table already in the
 * DataSet. IncomeGNCManager calls SetColsCaption after a load and then copies each column's
 * Caption to its grid.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Data;
	using NorlaDor.YSR.YSRComClass;
	

	/// <summary>
	/// IncomeGNCInfoList에 대한 요약 설명입니다.
	/// </summary>
	//연구별 (통계별) DataTable Field Strongly typed class 생성 
	public class IncomeGNCInfoList : UBDataTableInfo 
	{
		//Field 명에 상응하는 컬럼명 static 객체 생성
		public static string TableName = "PATIENT";

		/// <summary>
		/// SetColInfo resolves each descriptor's type string with Type.GetType, so these must stay
		/// full framework type names such as System.Int32.
		/// </summary>
		public static UBColumnInfo NAME  = new UBColumnInfo("NAME", "System.String", true);
		public static UBColumnInfo MALE  = new UBColumnInfo("MALE", "System.String", true);
		public static UBColumnInfo FEMALE  = new UBColumnInfo("FEMALE", "System.String", true);
		public static UBColumnInfo MFSUM  = new UBColumnInfo("MFSUM", "System.Int32", true);
		public static UBColumnInfo SUMAMT  = new UBColumnInfo("SUMAMT", "System.Int32", true);
		public static UBColumnInfo JSDATE  = new UBColumnInfo("JSDATE", "System.DateTime", true);
		public static UBColumnInfo BUYCNT  = new UBColumnInfo("BUYCNT", "System.Int32", true);
		public static UBColumnInfo BUYAMT  = new UBColumnInfo("BUYAMT", "System.Int32", true);

		public static UBColumnInfo PATIENT  = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo PREGI  = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo TEL  = new UBColumnInfo("TEL", "System.String", true);
		public static UBColumnInfo ADDRESS  = new UBColumnInfo("ADDRESS", "System.String", true);
		
		public static UBColumnInfo TEL2  = new UBColumnInfo("TEL2", "System.String", true);
		public static UBColumnInfo EMAIL  = new UBColumnInfo("EMAIL", "System.String", true);
		
		public IncomeGNCInfoList(DataSet aDataSet) 
		{
			if(aDataSet != null)
			{
				//연구별 Table을 생성하여 DataSet에 추가 
				m_DataTable = new DataTable(TableName);
				// The table is registered under TableName, so a DataSet that already holds a table
				// of that name makes Add throw DuplicateNameException.
				aDataSet.Tables.Add(m_DataTable);

				if(m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

		public IncomeGNCInfoList (DataSet aDataSet, int aIndex)
		{
			// Attaches only when the table at aIndex is named TableName; otherwise this
			// constructor does not assign m_DataTable. aIndex must be in range, or the indexer
			// throws.
			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
			{
				//연구별 Table을 DataSet에서 Index로 참조하여 생성
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		public IncomeGNCInfoList (DataSet aDataSet, string aTableName)
		{
			// Tables[aTableName] returns null for an unknown name, so reading TableName then
			// throws NullReferenceException. The found table is used as is, with no columns added.
			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
			{
				//연구별 Table을 DataSet에서 TableName으로 참조하여 생성
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		//Field별 DataType 생성
		private void SetColInfo()
		{
			// IncomeGNCManager styles grid column i from table column i, so it relies on the
			// column order set here.
			m_DataTable.Columns.Add(NAME.ColumnName, Type.GetType(NAME.DataType));
			m_DataTable.Columns.Add(MALE.ColumnName, Type.GetType(MALE.DataType));
			m_DataTable.Columns.Add(FEMALE.ColumnName, Type.GetType(FEMALE.DataType));
			m_DataTable.Columns.Add(MFSUM.ColumnName, Type.GetType(MFSUM.DataType));
			m_DataTable.Columns.Add(SUMAMT.ColumnName, Type.GetType(SUMAMT.DataType));
			m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));
			m_DataTable.Columns.Add(BUYCNT.ColumnName, Type.GetType(BUYCNT.DataType));
			m_DataTable.Columns.Add(BUYAMT.ColumnName, Type.GetType(BUYAMT.DataType));

			m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
			m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
			m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));
			m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));
			m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));
			m_DataTable.Columns.Add(EMAIL.ColumnName, Type.GetType(EMAIL.DataType));
		}

		//Field별 명칭 변경
		public override void SetColsCaption()
		{
			// Captions are matched by column name, not position, so any order or subset of columns
			// is handled. A column with no known name gets an empty caption.
			for(int i = 0;  i < m_DataTable.Columns.Count;  i++)
			{
				DataColumn dc1 = m_DataTable.Columns[i];

				if(dc1.ColumnName == NAME.ColumnName) 
				{
					dc1.Caption = "품목명";
				}
				else if(dc1.ColumnName == MALE.ColumnName) 
				{
					dc1.Caption = "남";
				}
				else if(dc1.ColumnName == FEMALE.ColumnName) 
				{
					dc1.Caption = "여";
				}
					else if(dc1.ColumnName == MFSUM.ColumnName) 
				{
					dc1.Caption = "합계";
				}
				else if(dc1.ColumnName == SUMAMT.ColumnName) 
				{
					dc1.Caption = "판매액";
				}
				else if(dc1.ColumnName == JSDATE.ColumnName) 
				{
					dc1.Caption = "구매일";
				}
				else if(dc1.ColumnName == BUYCNT.ColumnName) 
				{
					dc1.Caption = "구매수량";
				}
				else if(dc1.ColumnName == BUYAMT.ColumnName) 
				{
					dc1.Caption = "구매금액";
				}
				else if(dc1.ColumnName == PATIENT.ColumnName) 
				{
					dc1.Caption = "구매자";
				}
				else if(dc1.ColumnName == PREGI.ColumnName) 
				{
					dc1.Caption = "주민번호";
				}
				else if(dc1.ColumnName == TEL.ColumnName) 
				{
					dc1.Caption = "전화번호";
				}
				else if(dc1.ColumnName == ADDRESS.ColumnName) 
				{
					dc1.Caption = "주소";
				}
				else if(dc1.ColumnName == TEL2.ColumnName) 
				{
					dc1.Caption = "휴대전화";
				}
				else if(dc1.ColumnName == EMAIL.ColumnName) 
				{
					dc1.Caption = "이메일";
				}
				else
				{
					dc1.Caption = "";
				}

			}
		}

		/// <summary>
		/// Returns true at the first row whose aField value, turned into text and trimmed, equals
		/// aValue exactly. Only the cell is trimmed: " A1 " matches "A1" but not " A1". A DBNull
		/// cell reads as "", and an unknown aField makes the row indexer throw ArgumentException.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			bool dup = false;

			for(int j=0; j < m_DataTable.Rows.Count; j++)
			{
				if(m_DataTable.Rows[j][aField].ToString().Trim()  == aValue) 
				{
					dup = true;
					break;
				}
			}

			return dup;
		
		}
	}
} 
