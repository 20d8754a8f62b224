/*
 * Builds and wraps a DataTable named DayJsInfo that holds per-day statistics, with extra columns
 * for per-visit detail. The first constructor creates the table inside the given DataSet and lays
 * out its columns in the order an ini file lists for the current statistic. The other two
 * constructors only attach to an existing table in the DataSet whose name matches. Once columns
 * exist, SetColsCaption gives each one its Korean header, and IsExistRowValue searches the rows
 * for a value. m_Condi and m_IniFile are used only when the columns are laid out.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;


namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 통계항목별 요일별 조회에서 사용하는 DataTable.
	/// </summary>
	public class PersonDayJsInfoList : UBDataTableInfo
	{
		#region 통계조건
		/// <summary>
		/// Supplies StatId, which selects the ini key for the column layout; no other member of
		/// this class reads it.
		/// </summary>
		YSRStatSearchCondi m_Condi;
		#endregion

		#region ini파일
		/// <summary>
		/// Path passed to CiniMgr when the column layout is read; only the creating constructor
		/// leads to that read.
		/// </summary>
		private string m_IniFile = string.Empty;
		#endregion

		#region 데이타테이블정보
		/// <summary>
		/// Name given to the table the first constructor creates; the other constructors attach
		/// only to a table with exactly this name.
		/// </summary>
		public static string TableName = "DayJsInfo";

		/// <summary>
		/// Each descriptor's ColumnName drives both column creation and caption lookup, and its
		/// DataType is resolved with Type.GetType, so it must be a type name Type.GetType can find.
		/// </summary>
		public static UBColumnInfo DAY = new UBColumnInfo("DAY", "System.String", true);
		public static UBColumnInfo CHO = new UBColumnInfo("CHO", "System.Int32", true);
		public static UBColumnInfo JAE = new UBColumnInfo("JAE", "System.Int32", true);
		public static UBColumnInfo MALE = new UBColumnInfo("MALE", "System.Int32", true);
		public static UBColumnInfo FEMALE = new UBColumnInfo("FEMALE", "System.Int32", true);
		public static UBColumnInfo SUM = new UBColumnInfo("SUM", "System.Int32", true);
		public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Decimal", true);
		public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Decimal", true);
		public static UBColumnInfo AVGDAYVISIT = new UBColumnInfo("AVGDAYVISIT", "System.Int32", true);

		/// <summary>
		/// The descriptors from here on are per-visit detail columns, which follow the counts and
		/// amounts in the default layout.
		/// </summary>
		public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.DateTime", true);
		public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
		public static UBColumnInfo JINRYOSIL = new UBColumnInfo("JINRYOSIL", "System.String", true);
		public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
		public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
		public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);
		#endregion
 
		#region 생성자

		public PersonDayJsInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// With a null DataSet no table is created or added, and this constructor never assigns
			// m_DataTable.
			if(aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				// The table joins the DataSet before its columns are set, so it stays there even
				// if SetColInfo stops partway; Tables.Add throws if the DataSet already holds a
				// table named DayJsInfo.
				aDataSet.Tables.Add(m_DataTable);

				if(m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

		public PersonDayJsInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null)
			{
				// Tables[aIndex] throws for an index outside the collection, and a table with
				// another name leaves m_DataTable unassigned; no columns are added, so the
				// existing layout is used as is.
				if(aDataSet.Tables[aIndex].TableName == TableName)
				{
					m_DataTable = aDataSet.Tables[aIndex];
				}
			}
		}

		public PersonDayJsInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null)
			{
				// If no table has that name, Tables returns null and that case is skipped.
				if(aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
				{
					// Attaching keeps the table's existing columns; SetColInfo is not run.
					m_DataTable = aDataSet.Tables[aTableName];
				}
			}
		}
		#endregion
  
		#region 필드설정 - SetColInfo

		private void SetColInfo()
		{
			StringBuilder sb = new StringBuilder(300);

			string strTemp = string.Empty;
			string strTemp2 = string.Empty;
			int no = -1;
			bool has = false;

			// Any exception is swallowed by the empty catch below, for example Columns.Add
			// throwing because a name appears twice in the ini value. Reading then stops and the
			// columns added so far remain.
			try
			{			
				// ini파일에서 컬럼정보를 순서대로 읽어온다.
				CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 300, m_IniFile);

				strTemp = sb.ToString();
				// Splits the value on spaces and adds one column per recognised name, in order.
				// Example: "DAY SUM  CNO" finds a space at 3, so the token is "DAY" and the rest "
				// SUM  CNO" trims to "SUM  CNO". Next comes "SUM" with "CNO" remaining. The last
				// token has no space, so strTemp becomes "" and the columns are DAY, SUM, CNO.
				while(strTemp != "")
				{
					no = strTemp.IndexOf(" ", 0, strTemp.Length);
					if(no != -1)
					{						
						strTemp2 = strTemp.Substring(0, no);
						// Remove drops the token but keeps the separating space, and Trim strips
						// it together with any extra spaces, so runs of spaces between names are
						// skipped.
						strTemp = strTemp.Remove(0, no).Trim();
					}
					else
					{
						strTemp2 = strTemp;
						strTemp = "";
					}

					// Names match exactly and case-sensitively; a token matching no descriptor
					// adds nothing.
					if(DAY.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(DAY.ColumnName, System.Type.GetType(DAY.DataType));
					}
					else if(CHO.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(CHO.ColumnName, System.Type.GetType(CHO.DataType));
					}
					else if(JAE.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(JAE.ColumnName, System.Type.GetType(JAE.DataType));
					}
					else if(MALE.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(MALE.ColumnName, System.Type.GetType(MALE.DataType));
					}
					else if(FEMALE.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(FEMALE.ColumnName, System.Type.GetType(FEMALE.DataType));
					}
					else if(SUM.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(SUM.ColumnName, System.Type.GetType(SUM.DataType));
					}
					else if(AVGDAYVISIT.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(AVGDAYVISIT.ColumnName, System.Type.GetType(AVGDAYVISIT.DataType));
					}
					else if(TOTJINRYOBI.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
					}
					else if(BONNGY.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
					}

					#region 세부정보
					else if(JSDATE.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
					}
					else if(CNO.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
					}
					else if(PATIENT.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
					}
					else if(UDEPT.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
					}
					else if(JINRYOSIL.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(JINRYOSIL.ColumnName, System.Type.GetType(JINRYOSIL.DataType));
					}
					else if(PREGI.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
					}
					else if(TEL.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
					}
					else if(ADDRESS.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
					}
					else if(TEL2.ColumnName == strTemp2)
					{
						m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
					}
					#endregion

					// Set for every token, matched or not, so any non-empty ini value suppresses
					// the default layout below.
					has = true;					
				}

				// Default layout, used when the ini value is empty: all 18 columns, with
				// AVGDAYVISIT placed before TOTJINRYOBI.
				if(!has)
				{
					m_DataTable.Columns.Add(DAY.ColumnName, System.Type.GetType(DAY.DataType));
					m_DataTable.Columns.Add(CHO.ColumnName, System.Type.GetType(CHO.DataType));
					m_DataTable.Columns.Add(JAE.ColumnName, System.Type.GetType(JAE.DataType));
					m_DataTable.Columns.Add(MALE.ColumnName, System.Type.GetType(MALE.DataType));
					m_DataTable.Columns.Add(FEMALE.ColumnName, System.Type.GetType(FEMALE.DataType));
					m_DataTable.Columns.Add(SUM.ColumnName, System.Type.GetType(SUM.DataType));
					m_DataTable.Columns.Add(AVGDAYVISIT.ColumnName, System.Type.GetType(AVGDAYVISIT.DataType));
					m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
					m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));

					#region 세부정보
					m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
					m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
					m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
					m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
					m_DataTable.Columns.Add(JINRYOSIL.ColumnName, System.Type.GetType(JINRYOSIL.DataType));
					m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
					m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
					m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
					m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
					#endregion
				}
			}
			catch
			{
			}
		}

		#endregion

		#region 조회결과에 대한 컬럼의 헤드 - SetColsCaption

		public override void SetColsCaption()
		{
			// Works on whatever columns the table has, in table order, so tables attached by the
			// other constructors are covered too; names not listed get an empty caption.
			for(int i=0; i<m_DataTable.Columns.Count; i++)
			{
				DataColumn aCol = m_DataTable.Columns[i];

				if(aCol.ColumnName == DAY.ColumnName)
				{
					aCol.Caption = "요일";
				}
				else if(aCol.ColumnName == CHO.ColumnName)
				{
					aCol.Caption = "초진";
				}
				else if(aCol.ColumnName == JAE.ColumnName)
				{
					aCol.Caption = "재진";
				}
				else if(aCol.ColumnName == MALE.ColumnName)
				{
					aCol.Caption = "남";
				}
				else if(aCol.ColumnName == FEMALE.ColumnName)
				{
					aCol.Caption = "여";
				}
				else if(aCol.ColumnName == SUM.ColumnName)
				{
					aCol.Caption = "합계";
				}
				else if(aCol.ColumnName == TOTJINRYOBI.ColumnName)
				{
					aCol.Caption = "총진료비";
				}
				else if(aCol.ColumnName == BONNGY.ColumnName)
				{
					aCol.Caption = "비급여";
				}
				else if(aCol.ColumnName == AVGDAYVISIT.ColumnName)
				{
					aCol.Caption = "요일별평균인원수";
				}

				#region 세부사항
				else if(aCol.ColumnName == JSDATE.ColumnName)
				{
					aCol.Caption = "내원일";
				}
				else if(aCol.ColumnName == CNO.ColumnName)
				{
					aCol.Caption = "차트번호";
				}
				else if(aCol.ColumnName == PATIENT.ColumnName)
				{
					aCol.Caption = "수진자";
				}
				else if(aCol.ColumnName == UDEPT.ColumnName)
				{
					aCol.Caption = "보험구분";
				}
				else if(aCol.ColumnName == JINRYOSIL.ColumnName)
				{
					aCol.Caption = "진료실";
				}
				else if(aCol.ColumnName == PREGI.ColumnName)
				{
					aCol.Caption = "주민등록번호";
				}
				else if(aCol.ColumnName == TEL.ColumnName)
				{
					aCol.Caption = "전화번호";
				}
				else if(aCol.ColumnName == ADDRESS.ColumnName)
				{
					aCol.Caption = "주소";
				}
				else if(aCol.ColumnName == TEL2.ColumnName)
				{
					aCol.Caption = "휴대전화";
				}
				#endregion

				else
				{
					aCol.Caption = "";
				}
			}
		}

		#endregion

		#region 컬럼안의 특정 값이 존재하는지 여부 체크 - IsExistRowValue
				
		public bool IsExistRowValue(string aField, string aValue)
		{
			// Scans rows in order and returns at the first match. Each cell goes through ToString
			// and Trim, but aValue is compared as given, so a cell "A1 " matches "A1" while an
			// aValue of " A1" never matches. A DBNull cell yields "", and an aField not in the
			// table makes the indexer throw.
			for(int i=0; i<m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}

			// Also returned for a table with no rows.
			return false;
		}

		#endregion
	}
}
