/*
 * Builds and describes a DataTable named by TableName that holds per-patient visit and billing
 * rows for a statistics search. The first constructor creates the table, adds it to the given
 * DataSet and lays out its columns from an INI setting keyed by the search condition's StatId; the
 * other two constructors only attach to a table already in the DataSet. The static UBColumnInfo
 * fields supply each column's name and type name, and SetColInfo, SetColsCaption and
 * IsExistRowValue all use them. SetColsCaption sets display captions once the columns exist, and
 * IsExistRowValue scans the rows for a value.
 */
using System;
using System.Data;
using System.Text;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class JinryoSinjangInfoList:YSRComClass.UBDataTableInfo
	{
		#region 생성자

		/// <summary>
		/// Search condition; only its StatId is read, to pick the INI key in SetColInfo.
		/// </summary>
		private YSRComClass.YSRStatSearchCondi m_Condi;

		/// <summary>
		/// Path of the INI file that SetColInfo reads the column layout from.
		/// </summary>
		private string m_IniFile = string.Empty;

		/// <summary>
		/// Both fields are set before SetColInfo runs because it reads them. With a null DataSet no
		/// table is created here and no columns are added. Tables.Add throws DuplicateNameException
		/// if the DataSet already holds a table named TableName.
		/// </summary>
		public JinryoSinjangInfoList(DataSet aDataSet, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if (aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				if (m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

		/// <summary>
		/// Reuses the table at aIndex without changing its columns, but only if its name equals
		/// TableName exactly; otherwise m_DataTable is not assigned here. An index outside the
		/// collection makes the indexer throw IndexOutOfRangeException.
		/// </summary>
		public JinryoSinjangInfoList(DataSet aDataSet, int aIndex, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if (aDataSet != null)
			{
				if (aDataSet.Tables[aIndex].TableName == TableName)
				{
					m_DataTable = aDataSet.Tables[aIndex];
				}
			}
		}

		/// <summary>
		/// The by-name lookup of DataTableCollection can match a table whose name differs only in
		/// case, so the == test keeps only an exact name match; the table's existing columns are
		/// kept as they are.
		/// </summary>
		public JinryoSinjangInfoList(DataSet aDataSet, string aTableName, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if (aDataSet != null)
			{
				// If no table has this name, Tables[aTableName] returns null and that case is skipped.
				if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
				{
					m_DataTable = aDataSet.Tables[aTableName];
				}
			}
		}
		#endregion


		/// <summary>
		/// Adds columns in the order listed under the TwoGrid section's key StatId + "_POSITION";
		/// for example, StatId 7 reads key "7_POSITION". Each space-separated token that equals one
		/// of the fourteen column names adds that column, and unknown tokens add nothing. If the
		/// value is empty, all fourteen columns are added in the default order. A name listed twice
		/// makes Columns.Add throw DuplicateNameException.
		/// </summary>
		private void SetColInfo()
		{						
			StringBuilder pArray = new StringBuilder(512);
			string sPositions, sOne;			//좌측그리드의 컬럼의 위치, 단일컬럼
			int nEmpty;							//공백문자열 인덱스
			bool bCheck = false;

			// The value is read into a 512-character buffer with an empty default, so a missing
			// key yields an empty string and therefore the default layout.
			YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString()+"_POSITION" , "", pArray, 512, this.m_IniFile);
			sPositions = pArray.ToString();

			while(sPositions != "")
			{
				// Splits off one token per pass. For "CNO PATIENT  JSDATE", the first pass takes
				// "CNO" and leaves "PATIENT  JSDATE" once Trim drops the run of spaces, the next
				// pass takes "PATIENT", and the last takes "JSDATE" through the else branch. A
				// leading space gives an empty token that matches nothing.
				nEmpty = sPositions.IndexOf(" ", 0, sPositions.Length);
				if (nEmpty != -1)
				{
					sOne = sPositions.Substring(0, nEmpty);
					sPositions = sPositions.Remove(0, nEmpty).Trim();
				}
				else	//더이상 없는경우 남은 컬럼인덱스 마지막으로 이동
				{
					sOne = sPositions;
					sPositions = ""; 
				}
			
				
				//날짜
				if ( JinryoSinjangInfoList.JSDATE.ColumnName == sOne ) 
				{
					// Type.GetType turns the stored type name into the column's type; every name
					// used here is a core System type, so it resolves without an assembly name.
					m_DataTable.Columns.Add(JinryoSinjangInfoList.JSDATE.ColumnName , System.Type.GetType(JinryoSinjangInfoList.JSDATE.DataType)); 					
				}
				else if ( JinryoSinjangInfoList.JSCNT.ColumnName == sOne )  //내원수 
				{
					m_DataTable.Columns.Add(JinryoSinjangInfoList.JSCNT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.JSCNT.DataType)); 					
				}
				else if ( JinryoSinjangInfoList.CNO.ColumnName == sOne ) //차트번호 
				{
					m_DataTable.Columns.Add(JinryoSinjangInfoList.CNO.ColumnName , System.Type.GetType(JinryoSinjangInfoList.CNO.DataType)); 
				}
				else if ( JinryoSinjangInfoList.PATIENT.ColumnName == sOne ) //수진자명 
				{
					m_DataTable.Columns.Add(JinryoSinjangInfoList.PATIENT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.PATIENT.DataType)); 
				}
				else if ( JinryoSinjangInfoList.FATHER.ColumnName == sOne ) //피보험자 
				{
					m_DataTable.Columns.Add(JinryoSinjangInfoList.FATHER.ColumnName , System.Type.GetType(JinryoSinjangInfoList.FATHER.DataType)); 
				}
				else if ( JinryoSinjangInfoList.PREGI.ColumnName == sOne )	//주민번호 
				{
					m_DataTable.Columns.Add(JinryoSinjangInfoList.PREGI.ColumnName , System.Type.GetType(JinryoSinjangInfoList.PREGI.DataType)); 
				}				
				else if ( JinryoSinjangInfoList.UDEPT.ColumnName == sOne ) //보험구분 
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.UDEPT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.UDEPT.DataType)); 
				}
				else if ( JinryoSinjangInfoList.TEL.ColumnName == sOne ) //전화번호 
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.TEL.ColumnName , System.Type.GetType(JinryoSinjangInfoList.TEL.DataType)); 
				}
				else if ( JinryoSinjangInfoList.LASTVISIT.ColumnName == sOne ) //최종내원일 
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.LASTVISIT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.LASTVISIT.DataType)); 
				}
				else if ( JinryoSinjangInfoList.KNAME.ColumnName == sOne ) //병명
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.KNAME.ColumnName , System.Type.GetType(JinryoSinjangInfoList.KNAME.DataType)); 
				}
				else if ( JinryoSinjangInfoList.TOTJINRYOBI.ColumnName == sOne ) //총진료비
				{
					m_DataTable.Columns.Add(JinryoSinjangInfoList.TOTJINRYOBI.ColumnName , System.Type.GetType(JinryoSinjangInfoList.TOTJINRYOBI.DataType)); 
				}
				else if ( JinryoSinjangInfoList.CHUNGGU.ColumnName == sOne ) //청구액 
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.CHUNGGU.ColumnName , System.Type.GetType(JinryoSinjangInfoList.CHUNGGU.DataType)); 
				}
				else if ( JinryoSinjangInfoList.BONGY.ColumnName == sOne ) //본인부담금
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.BONGY.ColumnName , System.Type.GetType(JinryoSinjangInfoList.BONGY.DataType)); 
				}
				else if ( JinryoSinjangInfoList.BONNGY.ColumnName == sOne ) //비급여
				{					
					m_DataTable.Columns.Add(JinryoSinjangInfoList.BONNGY.ColumnName , System.Type.GetType(JinryoSinjangInfoList.BONNGY.DataType)); 
				}
				// Set for every token, known or not, so a value holding only unknown names leaves
				// the table with no columns instead of falling back to the default layout.
				bCheck = true;
			}				
						
			
			// True only when the INI value was empty and the while loop never ran.
			if (!bCheck)
			{
				//날짜, INT, 차트번호, 수진자명, 피보험자, 주민번호, 보험구분, 전화번호, 최종내원일, 병명, 총진료비, 청구액, 본인부담금,비급여				
				m_DataTable.Columns.Add(JinryoSinjangInfoList.JSDATE.ColumnName , System.Type.GetType(JinryoSinjangInfoList.JSDATE.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.JSCNT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.JSCNT.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.CNO.ColumnName , System.Type.GetType(JinryoSinjangInfoList.CNO.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.PATIENT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.PATIENT.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.FATHER.ColumnName , System.Type.GetType(JinryoSinjangInfoList.FATHER.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.PREGI.ColumnName , System.Type.GetType(JinryoSinjangInfoList.PREGI.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.UDEPT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.UDEPT.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.TEL.ColumnName , System.Type.GetType(JinryoSinjangInfoList.TEL.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.LASTVISIT.ColumnName , System.Type.GetType(JinryoSinjangInfoList.LASTVISIT.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.KNAME.ColumnName , System.Type.GetType(JinryoSinjangInfoList.KNAME.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.TOTJINRYOBI.ColumnName , System.Type.GetType(JinryoSinjangInfoList.TOTJINRYOBI.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.CHUNGGU.ColumnName , System.Type.GetType(JinryoSinjangInfoList.CHUNGGU.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.BONGY.ColumnName , System.Type.GetType(JinryoSinjangInfoList.BONGY.DataType)); 
				m_DataTable.Columns.Add(JinryoSinjangInfoList.BONNGY.ColumnName , System.Type.GetType(JinryoSinjangInfoList.BONNGY.DataType)); 
			}
		}

		/// <summary>
		/// Sets each existing column's Caption by matching its name, so it must run after the
		/// columns are added; a column whose name matches none of the fourteen gets an empty
		/// caption. Only columns present in the table are touched, so it suits an INI-driven layout
		/// as well as the default one.
		/// </summary>
		public override void SetColsCaption()
		{			
			int nCols = m_DataTable.Columns.Count;

			for (int i = 0; i < nCols ; i++)
			{
				DataColumn dc = m_DataTable.Columns[i];
				if (dc.ColumnName == JinryoSinjangInfoList.CNO.ColumnName)			{ dc.Caption = "차트번호"; } //차트번호				
				else if (dc.ColumnName == JinryoSinjangInfoList.PATIENT.ColumnName)	{ dc.Caption = "수진자명"; }	//수진자명
				else if (dc.ColumnName == JinryoSinjangInfoList.FATHER.ColumnName)	{ dc.Caption = "피보험자"; }	//피보험자 
				else if (dc.ColumnName == JinryoSinjangInfoList.PREGI.ColumnName)	{ dc.Caption = "주민등록번호"; }	//주민번호 
				else if (dc.ColumnName == JinryoSinjangInfoList.UDEPT.ColumnName)	{ dc.Caption = "보험구분"; }//보험구분 
				else if (dc.ColumnName == JinryoSinjangInfoList.KNAME.ColumnName)	{ dc.Caption = "병명"; } //병명
				else if (dc.ColumnName == JinryoSinjangInfoList.TEL.ColumnName)		{ dc.Caption = "전화번호"; } //전화번호 
				else if (dc.ColumnName == JinryoSinjangInfoList.LASTVISIT.ColumnName){ dc.Caption = "최종내원일"; } //최종내원일 				
				else if (dc.ColumnName == JinryoSinjangInfoList.JSDATE.ColumnName)	{ dc.Caption = "내원일"; }	//날짜
				else if (dc.ColumnName == JinryoSinjangInfoList.JSCNT.ColumnName)	{ dc.Caption = "인원수"; } //내원수
				else if (dc.ColumnName == JinryoSinjangInfoList.TOTJINRYOBI.ColumnName) { dc.Caption = "총진료비"; } //총진료비
				else if (dc.ColumnName == JinryoSinjangInfoList.CHUNGGU.ColumnName) { dc.Caption = "청구액"; } //청구액
				else if (dc.ColumnName == JinryoSinjangInfoList.BONGY.ColumnName) { dc.Caption = "본인부담금"; } //본인부담금				
				else if (dc.ColumnName == JinryoSinjangInfoList.BONNGY.ColumnName) { dc.Caption = "비급여"; } //비급여
				else { dc.Caption = ""; }
			}			
		}
		/// <summary>		
		/// FIND_ROW와 같은 구실을 한다.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{				
			// Linear scan that returns on the first row whose aField value, converted with
			// ToString and trimmed, equals aValue exactly; aValue itself is not trimmed and the
			// comparison is case-sensitive. A DBNull cell becomes an empty string, so an aValue of
			// "" matches it. An aField that is not a column makes the row indexer throw
			// ArgumentException.
			int nRows = m_DataTable.Rows.Count;
			for (int i=0; i < nRows; i++)
			{
				if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}
			return false;
		}
		#region 스태틱 변수, 배열

		/// <summary>
		/// Name every constructor uses to create or recognize the table.
		/// </summary>
		public static string TableName = "PATIENT";
		/// <summary>
		/// Each entry gives a column name and the type name passed to Type.GetType; the third
		/// argument is not read anywhere in this class. The money columns use Double, JSCNT uses
		/// Int32 and LASTVISIT uses DateTime, so rows must supply values convertible to those
		/// types.
		/// </summary>
		public static YSRComClass.UBColumnInfo JSDATE = new YSRComClass.UBColumnInfo("JSDATE", "System.String", true); //진료일
		public static YSRComClass.UBColumnInfo JSCNT = new YSRComClass.UBColumnInfo("JSCNT" , "System.Int32", true); //인원수		
		public static YSRComClass.UBColumnInfo CNO = new YSRComClass.UBColumnInfo("CNO", "System.String", true);//차트번호
		public static YSRComClass.UBColumnInfo PATIENT = new YSRComClass.UBColumnInfo("PATIENT", "System.String", true);//수진자
		public static YSRComClass.UBColumnInfo FATHER = new YSRComClass.UBColumnInfo("FATHER", "System.String", true);//피보험자
		public static YSRComClass.UBColumnInfo PREGI = new YSRComClass.UBColumnInfo("PREGI", "System.String", true);//주민등록번호		
		public static YSRComClass.UBColumnInfo UDEPT = new YSRComClass.UBColumnInfo("UDEPT", "System.String", true);//보험종류
		public static YSRComClass.UBColumnInfo TEL = new YSRComClass.UBColumnInfo("TEL", "System.String", true);//전화번호
		public static YSRComClass.UBColumnInfo LASTVISIT = new YSRComClass.UBColumnInfo("LASTVISIT", "System.DateTime", true);//최종내원일
		public static YSRComClass.UBColumnInfo KNAME = new YSRComClass.UBColumnInfo("KNAME","System.String", true);//병명		
		public static YSRComClass.UBColumnInfo TOTJINRYOBI = new YSRComClass.UBColumnInfo("TOTJINRYOBI","System.Double",true);//총진료비
		public static YSRComClass.UBColumnInfo CHUNGGU = new YSRComClass.UBColumnInfo("CHUNGGU","System.Double",true);//청구금액
		public static YSRComClass.UBColumnInfo BONGY = new YSRComClass.UBColumnInfo("BONGY","System.Double",true);//본인부담금
		public static YSRComClass.UBColumnInfo BONNGY = new YSRComClass.UBColumnInfo("BONNGY","System.Double",true);//비급여
		#endregion
	}
}
