/*
 * Builds the DataTable for an item statistic whose columns, and their order, come from an INI
 * file, on top of the UBDataTableInfo base that holds m_DataTable. The first constructor stores
 * the search condition and the INI path before calling SetColInfo. SetColInfo reads the key for
 * the condition's StatId and adds only the listed columns, in the listed order. When the key is
 * empty it adds all twenty-one columns instead. SetColsCaption later names whatever columns exist,
 * and IsExistRowValue searches the rows by one field.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Data;
	using System.Text;
	using NorlaDor.YSR.YSRComClass;
	

	/// <summary>
	/// IncomeItemInfoList에 대한 요약 설명입니다.
	/// </summary>
	//연구별 (통계별) DataTable Field Strongly typed class 생성 
	public class IncomeItemInfoList : UBDataTableInfo 
	{
		//Field 명에 상응하는 컬럼명 static 객체 생성
		public static string TableName = "PATIENT";

		/// <summary>
		/// These descriptors are the only column names SetColInfo accepts from the INI value. Every
		/// one of them is System.Double except ITEM.
		/// </summary>
		public static UBColumnInfo B01 = new UBColumnInfo("B01", "System.Double", true);
		public static UBColumnInfo B02 = new UBColumnInfo("B02", "System.Double", true);
		public static UBColumnInfo B03 = new UBColumnInfo("B03", "System.Double", true);
		public static UBColumnInfo B04 = new UBColumnInfo("B04", "System.Double", true);
		public static UBColumnInfo B05 = new UBColumnInfo("B05", "System.Double", true);
		public static UBColumnInfo B06 = new UBColumnInfo("B06", "System.Double", true);
		public static UBColumnInfo B07 = new UBColumnInfo("B07", "System.Double", true);
		public static UBColumnInfo B081 = new UBColumnInfo("B081", "System.Double", true);
		public static UBColumnInfo B082 = new UBColumnInfo("B082", "System.Double", true);
		public static UBColumnInfo B09 = new UBColumnInfo("B09", "System.Double", true);
		public static UBColumnInfo B10 = new UBColumnInfo("B10", "System.Double", true);
		public static UBColumnInfo B14 = new UBColumnInfo("B14", "System.Double", true);
		public static UBColumnInfo B15 = new UBColumnInfo("B15", "System.Double", true);
		public static UBColumnInfo B16 = new UBColumnInfo("B16", "System.Double", true);
		public static UBColumnInfo Betc = new UBColumnInfo("Betc", "System.Double", true);

		public static UBColumnInfo ITEM  = new UBColumnInfo("ITEM", "System.String", true);
		public static UBColumnInfo SUM  = new UBColumnInfo("SUM", "System.Double", true);

		public static UBColumnInfo TOTJINRYOBI  = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
		public static UBColumnInfo CHUNGGU  = new UBColumnInfo("CHUNGGU", "System.Double", true);
		public static UBColumnInfo BONGY  = new UBColumnInfo("BONGY", "System.Double", true);
		public static UBColumnInfo JANGAE  = new UBColumnInfo("JANGAE", "System.Double", true);

		/// <summary>
		/// SetColInfo reads StatId from this field, so it must be set before SetColInfo runs. A
		/// null condition makes that read throw.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path of the INI file that SetColInfo reads the column layout from.
		/// </summary>
		public string m_IniFile = String.Empty;
		
		public IncomeItemInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) 
		{
			// Both fields are assigned first because SetColInfo, called below, reads them.
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			
			if(aDataSet != null)
			{
				//연구별 Table을 생성하여 DataSet에 추가 
				m_DataTable = new DataTable(TableName);
				// TableName equals IncomeGNCInfoList.TableName, so the two lists cannot share one
				// DataSet: Tables.Add throws DuplicateNameException for a second table with that
				// name.
				aDataSet.Tables.Add(m_DataTable);

				if(m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

		public IncomeItemInfoList (DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			
			// Attaches only to a table named TableName and, unlike the first constructor, adds no
			// columns. On a name mismatch this constructor does not assign m_DataTable.
			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
			{
				//연구별 Table을 DataSet에서 Index로 참조하여 생성
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		public IncomeItemInfoList (DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// An unknown aTableName makes the indexer return null, so reading its TableName throws
			// NullReferenceException.
			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
			{
				//연구별 Table을 DataSet에서 TableName으로 참조하여 생성
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}


		//Field별 DataType 생성
		private void SetColInfo()
		{

			//속도개선
			// ini 파일에서 설정 잡아 옮..
			StringBuilder	strBuilder = new StringBuilder(512);
			String				lTmp				= string.Empty;
			String				strCols				= string.Empty;

			int	iNPos		= -1;
			bool b_Read	= false;

			// Reads section OneGrid, key "<StatId>_POSITION" (for StatId 7, "7_POSITION"), with an
			// empty default, into a 512-character buffer. A missing key leaves lTmp empty, so the
			// loop below does not run.
			CiniMgr.GetPrivateProfileString("OneGrid",	m_Condi.StatId.ToString()+ "_POSITION",			"",							strBuilder,	512, m_IniFile);

			lTmp = strBuilder.ToString();
			// Takes one space-separated token per pass. For "ITEM  B01 SUM" it yields ITEM, with
			// the rest trimmed to "B01 SUM", then B01, then SUM. SUM has no space after it, so
			// lTmp is emptied and the loop ends.
			while( lTmp != "" )
			{
				iNPos = lTmp.IndexOf(" ",0,lTmp.Length);

				if( iNPos != - 1 )
				{
					strCols = lTmp.Substring(0,iNPos);
					// Trimming after removing the token drops the separator and any repeated
					// spaces, so the next IndexOf finds the end of the next token.
					lTmp =lTmp.Remove(0,iNPos);
					lTmp = lTmp.Trim();
				}
				else 
				{
					strCols = lTmp;
					lTmp = "";
				}

				// Each matched token appends its column, so the INI order becomes the table order
				// and the grid order. Tokens that match no known name are skipped. A repeated
				// token makes Columns.Add throw DuplicateNameException.
				if(ITEM.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(ITEM.ColumnName, Type.GetType(ITEM.DataType));
				}
				else if(B01.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B01.ColumnName, Type.GetType(B01.DataType));
				}
				else if(B02.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B02.ColumnName, Type.GetType(B02.DataType));
				}
				else if(B03.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B03.ColumnName, Type.GetType(B03.DataType));
				}
				else if(B04.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B04.ColumnName, Type.GetType(B04.DataType));
				}
				else if(B05.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B05.ColumnName, Type.GetType(B05.DataType));
				}
				else if(B06.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B06.ColumnName, Type.GetType(B06.DataType));
				}
				else if(B07.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B07.ColumnName, Type.GetType(B07.DataType));
				}
				else if(B081.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B081.ColumnName, Type.GetType(B081.DataType));
				}
				else if(B082.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B082.ColumnName, Type.GetType(B082.DataType));
				}
				else if(B09.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B09.ColumnName, Type.GetType(B09.DataType));
				}
				else if(B10.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B10.ColumnName, Type.GetType(B10.DataType));
				}
				else if(B14.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B14.ColumnName, Type.GetType(B14.DataType));
				}
				else if(B15.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B15.ColumnName, Type.GetType(B15.DataType));
				}
				else if(B16.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(B16.ColumnName, Type.GetType(B16.DataType));
				}
				else if(Betc.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(Betc.ColumnName, Type.GetType(Betc.DataType));
				}
				else if(SUM.ColumnName == strCols )
				{
					m_DataTable.Columns.Add(SUM.ColumnName, Type.GetType(SUM.DataType));
				}
				else if (TOTJINRYOBI.ColumnName == strCols)
				{
					m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName , Type.GetType(TOTJINRYOBI.DataType));
				}
				else if (CHUNGGU.ColumnName == strCols)
				{
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
				}
				else if (BONGY.ColumnName == strCols)
				{
					m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
				}
				else if (JANGAE.ColumnName == strCols)
				{
					m_DataTable.Columns.Add(JANGAE.ColumnName, Type.GetType(JANGAE.DataType));
				}
			
				// Set after every token, matched or not. A non-empty INI value with no known names
				// therefore leaves the table without columns instead of using the default set.
				b_Read			= true;
			}

			if(  ! b_Read )
			{
				// Default layout when the INI value is empty: all twenty-one columns in this fixed
				// order, with ITEM first and the totals last.
				m_DataTable.Columns.Add(ITEM.ColumnName, Type.GetType(ITEM.DataType));
				m_DataTable.Columns.Add(B01.ColumnName, Type.GetType(B01.DataType));
				m_DataTable.Columns.Add(B02.ColumnName, Type.GetType(B02.DataType));
				m_DataTable.Columns.Add(B03.ColumnName, Type.GetType(B03.DataType));
				m_DataTable.Columns.Add(B04.ColumnName, Type.GetType(B04.DataType));
				m_DataTable.Columns.Add(B05.ColumnName, Type.GetType(B05.DataType));
				m_DataTable.Columns.Add(B06.ColumnName, Type.GetType(B06.DataType));
				m_DataTable.Columns.Add(B07.ColumnName, Type.GetType(B07.DataType));
				m_DataTable.Columns.Add(B081.ColumnName, Type.GetType(B081.DataType));
				m_DataTable.Columns.Add(B082.ColumnName, Type.GetType(B082.DataType));
				m_DataTable.Columns.Add(B09.ColumnName, Type.GetType(B09.DataType));
				m_DataTable.Columns.Add(B10.ColumnName, Type.GetType(B10.DataType));
				m_DataTable.Columns.Add(B14.ColumnName, Type.GetType(B14.DataType));
				m_DataTable.Columns.Add(B15.ColumnName, Type.GetType(B15.DataType));
				m_DataTable.Columns.Add(B16.ColumnName, Type.GetType(B16.DataType));
				m_DataTable.Columns.Add(Betc.ColumnName, Type.GetType(Betc.DataType));
				m_DataTable.Columns.Add(SUM.ColumnName, Type.GetType(SUM.DataType));
				m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName , Type.GetType(TOTJINRYOBI.DataType));
				m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
				m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
				m_DataTable.Columns.Add(JANGAE.ColumnName, Type.GetType(JANGAE.DataType));
			}
			
		}

		//Field별 명칭 변경
		public override void SetColsCaption()
		{
			// Captions follow column names, not positions, so they fit any subset or order chosen
			// in the INI file. An unknown name gets an empty caption.
			for(int i = 0;  i < m_DataTable.Columns.Count;  i++)
			{
				DataColumn dc1 = m_DataTable.Columns[i];

				if(dc1.ColumnName == ITEM.ColumnName) 
				{
					dc1.Caption = "항목";
				}
				else if(dc1.ColumnName == B01.ColumnName) 
				{
					dc1.Caption = "진찰료";
				}
				else if(dc1.ColumnName == B02.ColumnName) 
				{
					dc1.Caption = "입원료";
				}
				else if(dc1.ColumnName == B03.ColumnName) 
				{
					dc1.Caption = "투약료";
				}
				else if(dc1.ColumnName == B04.ColumnName) 
				{
					dc1.Caption = "주사료";
				}
				else if(dc1.ColumnName == B05.ColumnName) 
				{
					dc1.Caption = "마취료";
				}
				else if(dc1.ColumnName == B06.ColumnName) 
				{
					dc1.Caption = "이학요법";
				}
				else if(dc1.ColumnName == B07.ColumnName) 
				{
					dc1.Caption = "정신요법";
				}
				else if(dc1.ColumnName == B081.ColumnName) 
				{
					dc1.Caption = "처치";
				}
				else if(dc1.ColumnName == B082.ColumnName) 
				{
					dc1.Caption = "수술";
				}
				else if(dc1.ColumnName == B09.ColumnName) 
				{
					dc1.Caption = "검사";
				}
				else if(dc1.ColumnName == B10.ColumnName) 
				{
					dc1.Caption = "방사선";
				}
				else if(dc1.ColumnName == B14.ColumnName) 
				{
					dc1.Caption = "CT";
				}
				else if(dc1.ColumnName == B15.ColumnName) 
				{
					dc1.Caption = "MRI";
				}
				else if(dc1.ColumnName == B16.ColumnName) 
				{
					dc1.Caption = "초음파";
				}
				else if(dc1.ColumnName == Betc.ColumnName) 
				{
					dc1.Caption = "기타";
				}
				else if(dc1.ColumnName == SUM.ColumnName) 
				{
					dc1.Caption = "합계";
				}
				else if(dc1.ColumnName == TOTJINRYOBI.ColumnName ) 
				{
					dc1.Caption = "총진료비";
				}
				else if(dc1.ColumnName == CHUNGGU.ColumnName) 
				{
					dc1.Caption = "청구액";
				}
				else if(dc1.ColumnName == BONGY.ColumnName) 
				{
					dc1.Caption = "본인부담금";
				}
				else if(dc1.ColumnName == JANGAE.ColumnName) 
				{
					dc1.Caption = "장애인기금";
				}
				else
				{
					dc1.Caption = "";
				}

			}
		}

		/// <summary>
		/// Returns true at the first row whose aField text, trimmed, equals aValue exactly and
		/// case-sensitively. aValue itself is not trimmed, a DBNull cell reads as "", and an aField
		/// that is not a column makes the row indexer throw ArgumentException.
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
