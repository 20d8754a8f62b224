/*
 * Defines the schema of a DataTable named HypInfo that can hold up to 22 typed columns: evaluation
 * indicators, patient details, prescription and visit day counts, billing codes and doses. The
 * constructor creates the table inside a caller's DataSet and builds its columns at once. Which
 * columns appear, and in what order, comes from a space-separated list read from an INI file for
 * the current statistic id; with no list, every column is added in declared order. SetColsCaption,
 * an override of the base class hook, later gives Korean display captions to whichever columns
 * exist. The INI list, the fallback and the captions all match against the same static
 * UBColumnInfo names.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;
using System.Text;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Builds and labels the columns of the table it creates; the m_DataTable field it fills is
	/// declared in the UBDataTableInfo base.
	/// </summary>
	public class EvaluationHypInfoList : UBDataTableInfo
	{
		//--> System.String     DOMAIN
		//--> System.String     INDEXNAME
		//--> System.String     INDEX
		//--> System.String     DETAIL
		//--> System.String     INFO
		//--> System.String     CNO
		//--> System.String     PATIENT
		//--> System.String     GENDER
		//--> System.Int32      AGE
		//--> System.Int32      TRDAY
		//--> System.Int32      TOTDAY
		//--> System.Int32      JRDAY
		//--> System.String     PERCENT
		//--> System.Int32      YYMM
		//--> System.Int32      SERIAL
		//--> System.String     SUB
		//--> System.String     CINGCODE
		//--> System.String     CGCODE
		//--> System.String     CGNAME
		//--> System.Double     TRDOSE
		//--> System.Int32      TRCNT
		//--> System.Int32      TRDAY1
		public static string TableName = "HypInfo";
		#region Column정보 관련 변수
		/// <summary>
		/// One descriptor per possible column. ColumnName is matched exactly and case-sensitively
		/// against INI tokens and existing columns, and DataType is a type name string resolved
		/// with Type.GetType when the column is added. Renaming a ColumnName changes the name the
		/// INI list must use.
		/// </summary>
		public static UBColumnInfo DOMAIN    = new UBColumnInfo("DOMAIN"   , "System.String", true);
		public static UBColumnInfo INDEXNAME = new UBColumnInfo("INDEXNAME", "System.String", true);
		public static UBColumnInfo INDEX     = new UBColumnInfo("INDEX"    , "System.String", true);
		public static UBColumnInfo DETAIL    = new UBColumnInfo("DETAIL"   , "System.String", true);
		public static UBColumnInfo INFO      = new UBColumnInfo("INFO"     , "System.String", true);
		public static UBColumnInfo CNO       = new UBColumnInfo("CNO"      , "System.String", true);
		public static UBColumnInfo PATIENT   = new UBColumnInfo("PATIENT"  , "System.String", true);
		public static UBColumnInfo GENDER    = new UBColumnInfo("GENDER"   , "System.String", true);
		/// <summary>
		/// The Int32 columns hold counts and ages, so rows must supply integers or DBNull. Strings
		/// are rejected unless the DataTable can convert them.
		/// </summary>
		public static UBColumnInfo AGE       = new UBColumnInfo("AGE"      , "System.Int32" , true);
		public static UBColumnInfo TRDAY     = new UBColumnInfo("TRDAY"    , "System.Int32" , true);
		public static UBColumnInfo TOTDAY    = new UBColumnInfo("TOTDAY"   , "System.Int32" , true);
		public static UBColumnInfo JRDAY     = new UBColumnInfo("JRDAY"    , "System.Int32" , true);
		public static UBColumnInfo PERCENT   = new UBColumnInfo("PERCENT"  , "System.String", true);
		/// <summary>
		/// YYMM is stored as an Int32, not a string or date. Captions and INI matching treat it
		/// like any other column.
		/// </summary>
		public static UBColumnInfo YYMM      = new UBColumnInfo("YYMM"     , "System.Int32" , true);
		public static UBColumnInfo SERIAL    = new UBColumnInfo("SERIAL"   , "System.Int32" , true);
		public static UBColumnInfo SUB       = new UBColumnInfo("SUB"      , "System.String", true);
		public static UBColumnInfo CINGCODE  = new UBColumnInfo("CINGCODE" , "System.String", true);
		public static UBColumnInfo CGCODE    = new UBColumnInfo("CGCODE"   , "System.String", true);
		public static UBColumnInfo CGNAME    = new UBColumnInfo("CGNAME"   , "System.String", true);
		/// <summary>
		/// TRDOSE is the only Double column; every other column is String or Int32.
		/// </summary>
		public static UBColumnInfo TRDOSE    = new UBColumnInfo("TRDOSE"   , "System.Double", true);
		public static UBColumnInfo TRCNT     = new UBColumnInfo("TRCNT"    , "System.Int32" , true);
		public static UBColumnInfo TRDAY1    = new UBColumnInfo("TRDAY1"   , "System.Int32" , true);
		#endregion

		#region 변수들...
		//////////////////////////////////////////////////////////////////////////
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path of the INI file that SetColInfo reads the column layout from. It is used only
		/// during construction.
		/// </summary>
		private string m_IniFile = string.Empty;
		#endregion
		//////////////////////////////////////////////////////////////////////////
		//
		// 생성자.
		//
		//////////////////////////////////////////////////////////////////////////
		public EvaluationHypInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) 
		{
			// Both values must be stored before SetColInfo runs, because it reads m_Condi.StatId
			// and m_IniFile. A null aCondi throws there, but only when a DataSet was passed.
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;
			
			
			// With a null DataSet, this constructor neither creates a table nor adds columns, and
			// m_DataTable keeps whatever value the base class gives it.
			if(aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				// The table joins the caller's DataSet under the fixed name HypInfo.
				// DataSet.Tables.Add throws if a table with that name is already present, so only
				// one instance can be built per DataSet.
				aDataSet.Tables.Add(m_DataTable);
				if(m_DataTable != null)
				{
					// Columns are added only after the table is in the DataSet, so the DataSet
					// already owns the table while its schema is built.
					SetColInfo();
				}
			}
		}
		/// <summary>
		/// Chooses the columns from the INI entry and falls back to the full list. It is called
		/// only from the constructor, on a newly created empty table.
		/// </summary>
		private void SetColInfo()
		{
			// GetPrivateProfileString copies the value into this buffer, with a capacity of 512
			// characters, so a longer column list is cut short and its final token may be only
			// part of a name.
			StringBuilder sb = new StringBuilder(512);

			string strStatId = string.Empty;
			string strPosition = string.Empty;
			int _nSpacePos = -1;
			bool _bAdd = false;

			// Reads section ThreeGrid, key "<StatId>_POSITION", for example "7_POSITION" when
			// StatId is 7. The default is empty, so a missing file, section or key all lead to the
			// fallback layout.
			NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("ThreeGrid", this.m_Condi.StatId.ToString() + "_POSITION", string.Empty, sb, 512, this.m_IniFile);

			strStatId = sb.ToString();

			// Consumes the list one token at a time from the front until nothing remains, which
			// keeps columns in the order they are listed.
			while(strStatId != string.Empty)
			{
				// Only a plain space separates tokens; a tab or comma becomes part of a token, and
				// that token then matches no column.
				_nSpacePos = strStatId.IndexOf( " ", 0, strStatId.Length);

				if(_nSpacePos != -1)
				{
					strPosition = strStatId.Substring(0,_nSpacePos);
					// Remove(0, pos) keeps the space, and Trim then drops it along with any
					// further spaces. For "CNO  PATIENT AGE", the first pass yields "CNO" and
					// leaves "PATIENT AGE".
					strStatId = strStatId.Remove(0,_nSpacePos).Trim();
				}
				else
				{
					// The last token has no space after it. Clearing strStatId ends the loop, so
					// "AGE" is the third and final column in the example above.
					strPosition = strStatId;
					strStatId = string.Empty;
				}

				// Each token is compared with the 22 names in turn, and at most one column is
				// added per token. Unknown tokens are skipped silently. A name listed twice makes
				// Columns.Add throw, because a DataTable cannot hold two columns with the same
				// name.
				if     (EvaluationHypInfoList.DOMAIN.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.DOMAIN.ColumnName,    System.Type.GetType(EvaluationHypInfoList.DOMAIN.DataType) );
				else if(EvaluationHypInfoList.INDEXNAME.ColumnName == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.INDEXNAME.ColumnName, System.Type.GetType(EvaluationHypInfoList.INDEXNAME.DataType) );
				else if(EvaluationHypInfoList.INDEX.ColumnName     == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.INDEX.ColumnName,     System.Type.GetType(EvaluationHypInfoList.INDEX.DataType) );
				else if(EvaluationHypInfoList.DETAIL.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.DETAIL.ColumnName,    System.Type.GetType(EvaluationHypInfoList.DETAIL.DataType) );
				else if(EvaluationHypInfoList.INFO.ColumnName      == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.INFO.ColumnName,      System.Type.GetType(EvaluationHypInfoList.INFO.DataType) );
				else if(EvaluationHypInfoList.CNO.ColumnName       == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.CNO.ColumnName,       System.Type.GetType(EvaluationHypInfoList.CNO.DataType) );
				else if(EvaluationHypInfoList.PATIENT.ColumnName   == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.PATIENT.ColumnName , System.Type.GetType(EvaluationHypInfoList.PATIENT.DataType) );
				else if(EvaluationHypInfoList.GENDER.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.GENDER.ColumnName,    System.Type.GetType(EvaluationHypInfoList.GENDER.DataType) );
				else if(EvaluationHypInfoList.AGE.ColumnName       == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.AGE.ColumnName,       System.Type.GetType(EvaluationHypInfoList.AGE.DataType) );
				else if(EvaluationHypInfoList.TRDAY.ColumnName     == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.TRDAY.ColumnName,     System.Type.GetType(EvaluationHypInfoList.TRDAY.DataType) );
				else if(EvaluationHypInfoList.TOTDAY.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.TOTDAY.ColumnName,    System.Type.GetType(EvaluationHypInfoList.TOTDAY.DataType) );
				else if(EvaluationHypInfoList.JRDAY.ColumnName     == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.JRDAY.ColumnName,     System.Type.GetType(EvaluationHypInfoList.JRDAY.DataType) );
				else if(EvaluationHypInfoList.PERCENT.ColumnName   == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.PERCENT.ColumnName,   System.Type.GetType(EvaluationHypInfoList.PERCENT.DataType) );
				else if(EvaluationHypInfoList.YYMM.ColumnName      == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.YYMM.ColumnName,      System.Type.GetType(EvaluationHypInfoList.YYMM.DataType) );
				else if(EvaluationHypInfoList.SERIAL.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.SERIAL.ColumnName,    System.Type.GetType(EvaluationHypInfoList.SERIAL.DataType) );
				else if(EvaluationHypInfoList.SUB.ColumnName       == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.SUB.ColumnName,       System.Type.GetType(EvaluationHypInfoList.SUB.DataType) );
				else if(EvaluationHypInfoList.CINGCODE.ColumnName  == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.CINGCODE.ColumnName,  System.Type.GetType(EvaluationHypInfoList.CINGCODE.DataType) );
				else if(EvaluationHypInfoList.CGCODE.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.CGCODE.ColumnName,    System.Type.GetType(EvaluationHypInfoList.CGCODE.DataType) );
				else if(EvaluationHypInfoList.CGNAME.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.CGNAME.ColumnName,    System.Type.GetType(EvaluationHypInfoList.CGNAME.DataType) );
				else if(EvaluationHypInfoList.TRDOSE.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.TRDOSE.ColumnName,    System.Type.GetType(EvaluationHypInfoList.TRDOSE.DataType) );
				else if(EvaluationHypInfoList.TRCNT.ColumnName     == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.TRCNT.ColumnName,     System.Type.GetType(EvaluationHypInfoList.TRCNT.DataType) );
				else if(EvaluationHypInfoList.TRDAY1.ColumnName    == strPosition) m_DataTable.Columns.Add(EvaluationHypInfoList.TRDAY1.ColumnName,    System.Type.GetType(EvaluationHypInfoList.TRDAY1.DataType) );

				// This flag is set for every token, matched or not. A non-empty entry that names
				// no known column therefore still skips the fallback and leaves the table with no
				// columns.
				_bAdd = true;
			}

			// Reached with _bAdd false only when the INI value was empty from the start.
			if(!_bAdd)
			{
				// The fallback adds all 22 columns in the order the descriptors are declared, from
				// DOMAIN through TRDAY1.
				m_DataTable.Columns.Add(EvaluationHypInfoList.DOMAIN.ColumnName,    System.Type.GetType(EvaluationHypInfoList.DOMAIN.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.INDEXNAME.ColumnName, System.Type.GetType(EvaluationHypInfoList.INDEXNAME.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.INDEX.ColumnName,     System.Type.GetType(EvaluationHypInfoList.INDEX.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.DETAIL.ColumnName,    System.Type.GetType(EvaluationHypInfoList.DETAIL.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.INFO.ColumnName ,     System.Type.GetType(EvaluationHypInfoList.INFO.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.CNO.ColumnName,       System.Type.GetType(EvaluationHypInfoList.CNO.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.PATIENT.ColumnName ,  System.Type.GetType(EvaluationHypInfoList.PATIENT.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.GENDER.ColumnName,    System.Type.GetType(EvaluationHypInfoList.GENDER.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.AGE.ColumnName,       System.Type.GetType(EvaluationHypInfoList.AGE.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.TRDAY.ColumnName,     System.Type.GetType(EvaluationHypInfoList.TRDAY.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.TOTDAY.ColumnName,    System.Type.GetType(EvaluationHypInfoList.TOTDAY.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.JRDAY.ColumnName,     System.Type.GetType(EvaluationHypInfoList.JRDAY.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.PERCENT.ColumnName,   System.Type.GetType(EvaluationHypInfoList.PERCENT.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.YYMM.ColumnName,      System.Type.GetType(EvaluationHypInfoList.YYMM.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.SERIAL.ColumnName,    System.Type.GetType(EvaluationHypInfoList.SERIAL.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.SUB.ColumnName,       System.Type.GetType(EvaluationHypInfoList.SUB.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.CINGCODE.ColumnName,  System.Type.GetType(EvaluationHypInfoList.CINGCODE.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.CGCODE.ColumnName,    System.Type.GetType(EvaluationHypInfoList.CGCODE.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.CGNAME.ColumnName,    System.Type.GetType(EvaluationHypInfoList.CGNAME.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.TRDOSE.ColumnName,    System.Type.GetType(EvaluationHypInfoList.TRDOSE.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.TRCNT.ColumnName,     System.Type.GetType(EvaluationHypInfoList.TRCNT.DataType) );
				m_DataTable.Columns.Add(EvaluationHypInfoList.TRDAY1.ColumnName,    System.Type.GetType(EvaluationHypInfoList.TRDAY1.DataType) );
			}

		}
		//////////////////////////////////////////////////////////////////////////
		public override void SetColsCaption()
		{
			// Walks the columns in table order, so it works for any subset or order that
			// SetColInfo produced. It should run after the columns exist, since columns added
			// later get no caption from it.
			for(int Ln = 0; Ln < m_DataTable.Columns.Count; Ln++)
			{
				DataColumn iCol = m_DataTable.Columns[Ln];
				
				// Each known name gets a fixed Korean caption; for example CNO becomes the
				// chart-number label and SUB the antihypertensive-drug label. Any column not among
				// the 22, such as one added by other code, gets an empty caption instead of
				// keeping its own.
				if     (iCol.ColumnName == DOMAIN.ColumnName   ) iCol.Caption = "영역"; 
				else if(iCol.ColumnName == INDEXNAME.ColumnName) iCol.Caption = "지표명"; 
				else if(iCol.ColumnName == INDEX.ColumnName    ) iCol.Caption = "지표"; 
				else if(iCol.ColumnName == DETAIL.ColumnName   ) iCol.Caption = "참고"; 
				else if(iCol.ColumnName == INFO.ColumnName     ) iCol.Caption = "결과해석"; 
				else if(iCol.ColumnName == CNO.ColumnName      ) iCol.Caption = "차트번호"; 
				else if(iCol.ColumnName == PATIENT.ColumnName  ) iCol.Caption = "수진자명"; 
				else if(iCol.ColumnName == GENDER.ColumnName   ) iCol.Caption = "성별"; 
				else if(iCol.ColumnName == AGE.ColumnName      ) iCol.Caption = "나이"; 
				else if(iCol.ColumnName == TRDAY.ColumnName    ) iCol.Caption = "처방일수"; 
				else if(iCol.ColumnName == TOTDAY.ColumnName   ) iCol.Caption = "전체일수"; 
				else if(iCol.ColumnName == JRDAY.ColumnName    ) iCol.Caption = "진료횟수"; 
				else if(iCol.ColumnName == PERCENT.ColumnName  ) iCol.Caption = "처방일수율"; 
				else if(iCol.ColumnName == YYMM.ColumnName     ) iCol.Caption = "청구년월"; 
				else if(iCol.ColumnName == SERIAL.ColumnName   ) iCol.Caption = "일련번호"; 
				else if(iCol.ColumnName == SUB.ColumnName      ) iCol.Caption = "혈압강하제"; 
				else if(iCol.ColumnName == CINGCODE.ColumnName ) iCol.Caption = "성분코드"; 
				else if(iCol.ColumnName == CGCODE.ColumnName   ) iCol.Caption = "청구코드"; 
				else if(iCol.ColumnName == CGNAME.ColumnName   ) iCol.Caption = "청구명칭"; 
				else if(iCol.ColumnName == TRDOSE.ColumnName   ) iCol.Caption = "투여량"; 
				else if(iCol.ColumnName == TRCNT.ColumnName    ) iCol.Caption = "투여횟수"; 
				else if(iCol.ColumnName == TRDAY1.ColumnName   ) iCol.Caption = "일수"; 
				else                                             iCol.Caption = "";
			}
		}
		//////////////////////////////////////////////////////////////////////////
	}
	//////////////////////////////////////////////////////////////////////////
}
