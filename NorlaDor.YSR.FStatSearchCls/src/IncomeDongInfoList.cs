/*
 * Builds and describes a statistics DataTable named "PATIENT" from eighteen static column
 * descriptors, gives its columns Korean captions, and searches its rows. The first constructor
 * creates the table inside a DataSet and builds its columns from an ini setting keyed by the
 * statistic id. If that setting is empty, it adds every column. The other two constructors only
 * adopt a table of that name already in the DataSet and leave its columns as they are.
 * SetColsCaption then labels whichever columns the table holds, and IsExistRowValue looks up
 * values in the rows once they are filled.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class IncomeDongInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Name given to the table the first constructor creates; the other constructors adopt a
		/// table only if its name equals this string exactly.
		/// </summary>
		public static string TableName					= "PATIENT";
		/// <summary>
		/// Each descriptor pairs a column name with a type name, which SetColInfo resolves through
		/// Type.GetType. The names are also the tokens accepted in the ini position list and the
		/// keys SetColsCaption matches on.
		/// </summary>
		public static UBColumnInfo POST_NUM				= new UBColumnInfo("POST_NUM", "System.String", true);
		public static UBColumnInfo POST_DONG			= new UBColumnInfo("POST_DONG", "System.String", true);
		public static UBColumnInfo CHO					= new UBColumnInfo("CHO", "System.Int32", true);
		public static UBColumnInfo JAE					= new UBColumnInfo("JAE", "System.Int32", true);
		public static UBColumnInfo AREA					= new UBColumnInfo("AREA", "System.Int32", true);
		public static UBColumnInfo PUBLIC				= new UBColumnInfo("PUBLIC", "System.Int32", true);
		public static UBColumnInfo BOHO1				= new UBColumnInfo("BOHO1", "System.Int32", true);
		public static UBColumnInfo BOHO2				= new UBColumnInfo("BOHO2", "System.Int32", true);
		public static UBColumnInfo JABO					= new UBColumnInfo("JABO", "System.Int32", true);
		public static UBColumnInfo SANJAE				= new UBColumnInfo("SANJAE", "System.Int32", true);
		public static UBColumnInfo ILBAN				= new UBColumnInfo("ILBAN", "System.Int32", true);
		public static UBColumnInfo JAEHAE				= new UBColumnInfo("JAEHAE", "System.Int32", true);
		public static UBColumnInfo DONGSUM				= new UBColumnInfo("DONGSUM", "System.Int32", true);
		public static UBColumnInfo CNO					= new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo PATIENT				= new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo JSDATE				= new UBColumnInfo("JSDATE", "System.DateTime", true);
		public static UBColumnInfo UDEPTHAN				= new UBColumnInfo("UDEPTHAN", "System.String", true);
		public static UBColumnInfo ADDRESS				= new UBColumnInfo("ADDRESS", "System.String", true);

		/// <summary>
		/// Search conditions; only StatId is read here, to build the ini key that holds the column
		/// layout.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path of the ini file that SetColInfo reads.
		/// </summary>
		private string m_IniFile	= string.Empty;

		/// <summary>
		/// Creates a new "PATIENT" table, registers it in aDataSet and builds its columns. With a
		/// null aDataSet nothing is created and m_DataTable is not assigned here.
		/// DataTableCollection.Add throws if the DataSet already holds a table with that name.
		/// </summary>
		public IncomeDongInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null)
			{
				m_DataTable = new DataTable(IncomeDongInfoList.TableName);
				aDataSet.Tables.Add(m_DataTable);
 
				if (m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}
		
		/// <summary>
		/// Adopts the existing table at aIndex only when its name is "PATIENT", and leaves its
		/// columns unchanged; otherwise m_DataTable is not assigned here. An index outside the
		/// collection throws from the indexer.
		/// </summary>
		public IncomeDongInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == IncomeDongInfoList.TableName)
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Same as the index overload, but finds the table by name instead of position.
		/// </summary>
		public IncomeDongInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == IncomeDongInfoList.TableName)
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		/// <summary>
		/// Runs only for a freshly created table. The ini value is a space-separated list of column
		/// names, and each recognised name adds its column, so the list sets both which columns
		/// exist and their order. Tokens that match no descriptor are skipped. A name listed twice
		/// makes Columns.Add throw a DuplicateNameException.
		/// </summary>
		private void SetColInfo()
		{
			// Capacity matches the size argument passed to the read below.
			System.Text.StringBuilder Positions			= new System.Text.StringBuilder(512);
			string sPositions							= string.Empty;
			string sPosition							= string.Empty;
			int nCurPos									= -1;
			bool bIsExistPosition						= false;

			// Set Column Positions
			// Search Column Position Mode GridName
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", Positions, 512, m_IniFile);

			// If Search Column Position then...
			sPositions = Positions.ToString();
			// Example: "POST_NUM  CHO DONGSUM" gives POST_NUM, and the remainder is trimmed to
			// "CHO DONGSUM". CHO comes next, and DONGSUM is taken whole once no space remains,
			// giving three columns in that order.
			while (sPositions != "")
			{
				nCurPos = sPositions.IndexOf(" ", 0, sPositions.Length);

				if (nCurPos != -1)
				{
					sPosition = sPositions.Substring(0, nCurPos);		
					// Remove drops the token but keeps the separator, and Trim then strips it with
					// any extra spaces, so a run of spaces yields no empty token. A leading space
					// in the raw value yields one empty token, which matches nothing.
					sPositions = sPositions.Remove(0, nCurPos).Trim();
				}
				else
				{
					// No space left means this is the last token; clearing sPositions ends the
					// loop.
					sPosition = sPositions;
					sPositions = "";
				}

				if (IncomeDongInfoList.POST_NUM.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.POST_NUM.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.POST_NUM.DataType));
				}
				else if (IncomeDongInfoList.POST_DONG.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.POST_DONG.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.POST_DONG.DataType));
				}
				else if (IncomeDongInfoList.CHO.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.CHO.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.CHO.DataType));
				}
				else if (IncomeDongInfoList.JAE.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.JAE.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.JAE.DataType));
				}
				else if (IncomeDongInfoList.AREA.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.AREA.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.AREA.DataType));
				}
				else if (IncomeDongInfoList.PUBLIC.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.PUBLIC.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.PUBLIC.DataType));
				}
				else if (IncomeDongInfoList.BOHO1.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.BOHO1.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.BOHO1.DataType));
				}
				else if (IncomeDongInfoList.BOHO2.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.BOHO2.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.BOHO2.DataType));
				}
				else if (IncomeDongInfoList.JABO.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.JABO.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.JABO.DataType));
				}
				else if (IncomeDongInfoList.SANJAE.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.SANJAE.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.SANJAE.DataType));
				}
				else if (IncomeDongInfoList.JAEHAE.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.JAEHAE.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.JAEHAE.DataType));
				}
				else if (IncomeDongInfoList.ILBAN.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.ILBAN.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.ILBAN.DataType));
				}
				else if (IncomeDongInfoList.DONGSUM.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.DONGSUM.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.DONGSUM.DataType));
				}
				else if (IncomeDongInfoList.CNO.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.CNO.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.CNO.DataType));
				}
				else if (IncomeDongInfoList.PATIENT.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.PATIENT.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.PATIENT.DataType));
				}
				else if (IncomeDongInfoList.JSDATE.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.JSDATE.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.JSDATE.DataType));
				}
				else if (IncomeDongInfoList.UDEPTHAN.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.UDEPTHAN.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.UDEPTHAN.DataType));
				}
				else if (IncomeDongInfoList.ADDRESS.ColumnName == sPosition)
				{
					m_DataTable.Columns.Add(IncomeDongInfoList.ADDRESS.ColumnName, 
						System.Type.GetType(IncomeDongInfoList.ADDRESS.DataType));
				}
				// Set for every token read, whether it matched or not. So a non-empty ini value
				// that names no known column leaves the table with no columns rather than the
				// default set.
				bIsExistPosition = true;
			}

			// Reached with the flag still false only when the ini value is empty, which is also
			// the default passed to the read. It then adds all eighteen columns in declaration
			// order, except that JAEHAE comes before ILBAN.
			if (!bIsExistPosition)
			{	
				m_DataTable.Columns.Add(IncomeDongInfoList.POST_NUM.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.POST_NUM.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.POST_DONG.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.POST_DONG.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.CHO.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.CHO.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.JAE.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.JAE.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.AREA.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.AREA.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.PUBLIC.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.PUBLIC.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.BOHO1.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.BOHO1.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.BOHO2.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.BOHO2.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.JABO.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.JABO.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.SANJAE.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.SANJAE.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.JAEHAE.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.JAEHAE.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.ILBAN.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.ILBAN.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.DONGSUM.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.DONGSUM.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.CNO.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.CNO.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.PATIENT.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.PATIENT.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.JSDATE.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.JSDATE.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.UDEPTHAN.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.UDEPTHAN.DataType));
				m_DataTable.Columns.Add(IncomeDongInfoList.ADDRESS.ColumnName, 
					System.Type.GetType(IncomeDongInfoList.ADDRESS.DataType));
			}

		}

		/// <summary>
		/// Gives each column present its Korean display caption, matched by column name, so it
		/// works for any subset or order built by SetColInfo. Columns not described in this class
		/// get an empty caption. It reads m_DataTable directly, so a table must have been created
		/// or adopted first.
		/// </summary>
		public override void SetColsCaption()
		{
			for (int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				// Only the caption changes; ColumnName stays the key used by the other methods.
				DataColumn adc = m_DataTable.Columns[i];
				if(adc.ColumnName == IncomeDongInfoList.POST_NUM.ColumnName)
				{
					adc.Caption = "우편번호";
				}
				else if(adc.ColumnName == IncomeDongInfoList.POST_DONG.ColumnName)
				{
					adc.Caption = "동이름";
				}
				else if(adc.ColumnName == IncomeDongInfoList.CHO.ColumnName)
				{
					adc.Caption = "초진";
				}
				else if(adc.ColumnName == IncomeDongInfoList.JAE.ColumnName)
				{
					adc.Caption = "재진";
				}
				else if(adc.ColumnName == IncomeDongInfoList.AREA.ColumnName)
				{
					adc.Caption = "직장조합";
				}
				else if(adc.ColumnName == IncomeDongInfoList.PUBLIC.ColumnName)
				{
					adc.Caption = "국민공단";
				}
				else if(adc.ColumnName == IncomeDongInfoList.BOHO1.ColumnName)
				{
					adc.Caption = "의료급여1종";
				}
				else if(adc.ColumnName == IncomeDongInfoList.BOHO2.ColumnName)
				{
					adc.Caption = "의료급여2종";
				}
				else if(adc.ColumnName == IncomeDongInfoList.JABO.ColumnName)
				{
					adc.Caption = "자보";
				}
				else if(adc.ColumnName == IncomeDongInfoList.SANJAE.ColumnName)
				{
					adc.Caption = "산재";
				}
				else if(adc.ColumnName == IncomeDongInfoList.JAEHAE.ColumnName)
				{
					adc.Caption = "재해";
				}
				else if(adc.ColumnName == IncomeDongInfoList.ILBAN.ColumnName)
				{
					adc.Caption = "일반";
				}
				else if(adc.ColumnName == IncomeDongInfoList.DONGSUM.ColumnName)
				{
					adc.Caption = "합계";
				}
				else if(adc.ColumnName == IncomeDongInfoList.CNO.ColumnName)
				{
					adc.Caption = "차트번호";
				}
				else if(adc.ColumnName == IncomeDongInfoList.PATIENT.ColumnName)
				{
					adc.Caption = "수진자명";
				}
				else if(adc.ColumnName == IncomeDongInfoList.JSDATE.ColumnName)
				{
					adc.Caption = "내원일";
				}
				else if(adc.ColumnName == IncomeDongInfoList.UDEPTHAN.ColumnName)
				{
					adc.Caption = "조합구분";
				}
				else if(adc.ColumnName == IncomeDongInfoList.ADDRESS.ColumnName)
				{
					adc.Caption = "주소";
				}
				else
				{
					adc.Caption = "";
				}
			}			
		}

		/// <summary>
		/// Scans the rows in order and returns true at the first one whose aField value, converted
		/// to a string and trimmed, equals aValue exactly. aValue itself is not trimmed, and the
		/// comparison is case-sensitive.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				// DBNull converts to an empty string, so an empty aValue matches null cells. A
				// column name that is not in the table throws from the row indexer.
				if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}

			// Also returned straight away for a table with no rows.
			return false;
		}			
	}
}
