/*
 * Creates or reuses a DataTable named "DisInfo" inside a caller's DataSet and describes its
 * sixteen possible columns with static UBColumnInfo descriptors. The first constructor builds a
 * new table and takes its columns and their order from a space-separated list read from the INI
 * file in section "TwoGrid", under a key made from the search condition's StatId; if that list is
 * empty, all sixteen columns are added. The other two constructors only attach to an existing
 * table whose name matches and add no columns. SetColsCaption then labels whichever columns exist,
 * and IsExistRowValue checks rows for a value.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class ChungguDisInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Used both as the name of a newly created table and as the name an existing table must
		/// have before the other constructors attach to it.
		/// </summary>
		public static string TableName = "DisInfo";

		/// <summary>
		/// Each descriptor holds a column name and a type name string; SetColInfo turns that string
		/// into a Type with Type.GetType, so it must be a full name such as "System.String".
		/// </summary>
		public static UBColumnInfo KNAME 	  = new UBColumnInfo("KNAME"     , "System.String", true);
		public static UBColumnInfo SCODE      = new UBColumnInfo("SCODE"     , "System.String", true);
		public static UBColumnInfo CNTSCODE   = new UBColumnInfo("CNTSCODE"  , "System.Int32" , true);
		public static UBColumnInfo SUMJINRYOBI= new UBColumnInfo("SUMJINRYOBI", "System.Double", true);
		public static UBColumnInfo AVGOPDCNT  = new UBColumnInfo("AVGOPDCNT" , "System.Double", true);
		public static UBColumnInfo AVGJINRYOBI= new UBColumnInfo("AVGJINRYOBI", "System.Double", true);
		public static UBColumnInfo AVGTUYAKDAY= new UBColumnInfo("AVGTUYAKDAY", "System.Double", true);
		public static UBColumnInfo CNO        = new UBColumnInfo("CNO"       , "System.String", true);
		public static UBColumnInfo PATIENT    = new UBColumnInfo("PATIENT"   , "System.String", true);
		public static UBColumnInfo JJGUBUN    = new UBColumnInfo("JJGUBUN"   , "System.String", true);
		public static UBColumnInfo AUDEPT     = new UBColumnInfo("AUDEPT"    , "System.String", true);
		public static UBColumnInfo UCODE      = new UBColumnInfo("UCODE"     , "System.String", true);
		public static UBColumnInfo JINRYOBI   = new UBColumnInfo("JINRYOBI"  , "System.Double", true);
		public static UBColumnInfo CHUNGGU    = new UBColumnInfo("CHUNGGU"   , "System.Double", true);
		public static UBColumnInfo SERIAL     = new UBColumnInfo("SERIAL"    , "System.Int32" , true);
		public static UBColumnInfo TOTSERIAL  = new UBColumnInfo("TOTSERIAL" , "System.Int32" , true);


		/// <summary>
		/// Only StatId is read from it here, to build the INI key, so the first constructor needs
		/// it non-null.
		/// </summary>
		NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
		string m_IniFile = string.Empty;



		/// <summary>
		/// Adds the new table to aDataSet before building columns. A table already named "DisInfo"
		/// in the same DataSet makes DataTableCollection.Add throw. With a null DataSet nothing is
		/// created or added.
		/// </summary>
		public ChungguDisInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(this.m_DataTable);

				if (this.m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

		/// <summary>
		/// Attaches to the table at aIndex only if its name is "DisInfo"; otherwise m_DataTable is
		/// not assigned here. An index outside the collection throws from the Tables indexer.
		/// </summary>
		public ChungguDisInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName) 
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Same as the index overload, but looks the table up by name and still checks that it is
		/// "DisInfo".
		/// </summary>
		public ChungguDisInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName) 
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		/// <summary>
		/// Reads the ordered column list and adds a typed DataColumn for each known name, so the
		/// table's column order follows the INI entry.
		/// </summary>
		void SetColInfo()
		{
			System.Text.StringBuilder readBuffer = new System.Text.StringBuilder(512);
			string sBuf = string.Empty;
			string aStr = string.Empty;
			int Pos = -1;
			bool bHave = false;

			// 출력컬럼 위치 및 순서 가져오기
			CiniMgr.GetPrivateProfileString("TwoGrid", this.m_Condi.StatId.ToString() + "_POSITION", "", readBuffer, 512, m_IniFile);
			// A missing or empty key gives the "" default, so the loop below is skipped and the
			// full default column set is used.
			sBuf = readBuffer.ToString();
					
			// 병명통계 출력 컬럼 인식
			while (sBuf != "")
			{
				// Splits off one token at the first space. Example: "KNAME  SCODE CNTSCODE" has
				// its first space at 5, giving "KNAME", and Remove plus Trim leave "SCODE
				// CNTSCODE"; the next passes give "SCODE" and then "CNTSCODE", the last through
				// the no-space branch.
				Pos = sBuf.IndexOf(" ", 0, sBuf.Length);
				if (Pos != -1)
				{
					aStr = sBuf.Substring(0, Pos);
					// Trim also drops runs of extra spaces, so several spaces between names do not
					// produce empty tokens on later passes.
					sBuf = sBuf.Remove(0, Pos).Trim();
				}
				else
				{
					aStr = sBuf;
					sBuf = "";
				}

				if (KNAME.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(KNAME.ColumnName, System.Type.GetType(KNAME.DataType));
				}
				else if (SCODE.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(SCODE.ColumnName, System.Type.GetType(SCODE.DataType));
				}
				else if (CNTSCODE.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(CNTSCODE.ColumnName, System.Type.GetType(CNTSCODE.DataType));
				}
				else if (SUMJINRYOBI.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(SUMJINRYOBI.ColumnName, System.Type.GetType(SUMJINRYOBI.DataType));
				}
				else if (AVGOPDCNT.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(AVGOPDCNT.ColumnName, System.Type.GetType(AVGOPDCNT.DataType));
				}
				else if (AVGJINRYOBI.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(AVGJINRYOBI.ColumnName, System.Type.GetType(AVGJINRYOBI.DataType));
				}
				else if (AVGTUYAKDAY.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(AVGTUYAKDAY.ColumnName, System.Type.GetType(AVGTUYAKDAY.DataType));
				}
				else if (CNO.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				}
				else if (PATIENT.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
				}
				else if (JJGUBUN.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(JJGUBUN.ColumnName, System.Type.GetType(JJGUBUN.DataType));
				}
				else if (AUDEPT.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(AUDEPT.ColumnName, System.Type.GetType(AUDEPT.DataType));
				}
				else if (UCODE.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(UCODE.ColumnName, System.Type.GetType(UCODE.DataType));
				}
				else if (JINRYOBI.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(JINRYOBI.ColumnName, System.Type.GetType(JINRYOBI.DataType));
				}
				else if (CHUNGGU.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
				}
				else if (SERIAL.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(SERIAL.ColumnName, System.Type.GetType(SERIAL.DataType));
				}
				else if (TOTSERIAL.ColumnName == aStr) 
				{
					m_DataTable.Columns.Add(TOTSERIAL.ColumnName, System.Type.GetType(TOTSERIAL.DataType));
				}
				// Set for every token, recognized or not. An entry made only of unknown names
				// therefore leaves the table with no columns, and a name listed twice makes
				// Columns.Add throw DuplicateNameException.
				bHave = true;
			}

			// Fallback when the INI gave no list: all sixteen columns in declaration order.
			if (!bHave)
			{
				m_DataTable.Columns.Add( KNAME.ColumnName,      System.Type.GetType( KNAME.DataType      ) );
				m_DataTable.Columns.Add( SCODE.ColumnName,      System.Type.GetType( SCODE.DataType      ) );
				m_DataTable.Columns.Add( CNTSCODE.ColumnName,   System.Type.GetType( CNTSCODE.DataType   ) );
				m_DataTable.Columns.Add( SUMJINRYOBI.ColumnName,System.Type.GetType( SUMJINRYOBI.DataType) );
				m_DataTable.Columns.Add( AVGOPDCNT.ColumnName,  System.Type.GetType( AVGOPDCNT.DataType  ) );
				m_DataTable.Columns.Add( AVGJINRYOBI.ColumnName,System.Type.GetType( AVGJINRYOBI.DataType) );
				m_DataTable.Columns.Add( AVGTUYAKDAY.ColumnName,System.Type.GetType( AVGTUYAKDAY.DataType) );
				m_DataTable.Columns.Add( CNO.ColumnName,        System.Type.GetType( CNO.DataType        ) );
				m_DataTable.Columns.Add( PATIENT.ColumnName,    System.Type.GetType( PATIENT.DataType    ) );
				m_DataTable.Columns.Add( JJGUBUN.ColumnName,    System.Type.GetType( JJGUBUN.DataType    ) );
				m_DataTable.Columns.Add( AUDEPT.ColumnName,     System.Type.GetType( AUDEPT.DataType     ) );
				m_DataTable.Columns.Add( UCODE.ColumnName,      System.Type.GetType( UCODE.DataType      ) );
				m_DataTable.Columns.Add( JINRYOBI.ColumnName,   System.Type.GetType( JINRYOBI.DataType   ) );
				m_DataTable.Columns.Add( CHUNGGU.ColumnName,    System.Type.GetType( CHUNGGU.DataType    ) );
				m_DataTable.Columns.Add( SERIAL.ColumnName,     System.Type.GetType( SERIAL.DataType     ) );
				m_DataTable.Columns.Add( TOTSERIAL.ColumnName,  System.Type.GetType( TOTSERIAL.DataType  ) );
			}
		}

		/// <summary>
		/// Not called by any constructor, so callers run it after the columns exist. It only labels
		/// columns already present, in table order; any other column gets an empty caption.
		/// </summary>
		override public void SetColsCaption()
		{
			// Set Column Captions...
			for (int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn aColumn = m_DataTable.Columns[i];
				if (aColumn.ColumnName == KNAME.ColumnName)
				{
					aColumn.Caption = "병명";
				}
				else if (aColumn.ColumnName == SCODE.ColumnName)
				{
					aColumn.Caption = "국제병명코드";
				}
				else if (aColumn.ColumnName == CNTSCODE.ColumnName)
				{
					aColumn.Caption = "총건수";
				}
				else if (aColumn.ColumnName == SUMJINRYOBI.ColumnName)
				{
					aColumn.Caption = "총진료비";
				}
				else if (aColumn.ColumnName == AVGOPDCNT.ColumnName)
				{
					aColumn.Caption = "평균내원일수";
				}
				else if (aColumn.ColumnName == AVGJINRYOBI.ColumnName)
				{
					aColumn.Caption = "평균진료비";
				}
				else if (aColumn.ColumnName == AVGTUYAKDAY.ColumnName)
				{
					aColumn.Caption = "평균진료기간";
				}
				else if (aColumn.ColumnName == CNO.ColumnName)
				{
					aColumn.Caption = "차트번호";
				}
				else if (aColumn.ColumnName == PATIENT.ColumnName)
				{
					aColumn.Caption = "수진자명";
				}
				else if (aColumn.ColumnName == JJGUBUN.ColumnName)
				{
					aColumn.Caption = "정률/정액";
				}
				else if (aColumn.ColumnName == AUDEPT.ColumnName)
				{
					aColumn.Caption = "조합구분";
				}
				else if (aColumn.ColumnName == UCODE.ColumnName)
				{
					aColumn.Caption = "조합기호";
				}
				else if (aColumn.ColumnName == JINRYOBI.ColumnName)
				{
					aColumn.Caption = "총진료비";
				}
				else if (aColumn.ColumnName == CHUNGGU.ColumnName)
				{
					aColumn.Caption = "청구액";
				}
				else if (aColumn.ColumnName == SERIAL.ColumnName)
				{
					aColumn.Caption = "명세서일련번호";
				}
				else if (aColumn.ColumnName == TOTSERIAL.ColumnName)
				{
					aColumn.Caption = "명세서전체번호";
				}
				else
				{
					aColumn.Caption = "";
				}
			}
		}
	
		/// <summary>
		/// Linear scan that stops at the first match and returns false for an empty table. Each
		/// cell is converted with ToString and trimmed, but aValue is not, so pass it already
		/// trimmed. A DBNull cell becomes "", so an empty aValue matches null cells. An unknown
		/// aField throws from the DataRow indexer.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
					return true;
			}

			return false;
		}
	
	}
}
