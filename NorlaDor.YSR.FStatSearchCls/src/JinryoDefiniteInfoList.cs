/*
 * Describes the column set of a table named "Definite" and builds that table inside a caller's
 * DataSet. The first constructor creates the table and adds columns in the order listed under the
 * StatId_POSITION key of the TwoGrid section of the given INI file. When that key is empty, it
 * falls back to a fixed order. The other two constructors attach an existing table by index or by
 * name. SetColsCaption then gives each present column its display caption, and IsExistRowValue
 * searches the filled rows.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 진료과별 확정환자 관련 객체
	/// </summary>

	public class JinryoDefiniteInfoList : UBDataTableInfo
	{
		// 테이블명
		public static string			TableName = "Definite";

		// 내원일 정보
		public static UBColumnInfo		JSDATE = new UBColumnInfo("JSDATE", "System.String", true);

		// 인원수
		public static UBColumnInfo		JSCNT = new UBColumnInfo("JSCNT", "System.Int32", true);
		
		// 차트번호 정보
		public static UBColumnInfo		CNO = new UBColumnInfo("CNO", "System.String", true);
		
		// 수진자 정보
		public static UBColumnInfo		PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		
		// 피보험자 정보
		public static UBColumnInfo		FATHER = new UBColumnInfo("FATHER", "System.String", true);
		
		// 주민번호 정보
		public static UBColumnInfo		PREGI = new UBColumnInfo("PREGI", "System.String", true);
		
		// 보험구분 정보
		public static UBColumnInfo		UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
		
		// 전화번호 정보
		public static UBColumnInfo		TEL = new UBColumnInfo("TEL", "System.String", true);
		
		// 최종내원일 정보
		public static UBColumnInfo		LASTVISIT = new UBColumnInfo("LASTVISIT", "System.DateTime", true);

		// KEY 정보
		public static UBColumnInfo		KNAME = new UBColumnInfo("KNAME", "System.String", true);

		/// <summary>
		/// Path of the INI file that SetColInfo reads for the column order during construction.
		/// </summary>
		private string m_IniFile = string.Empty;
		/// <summary>
		/// Supplies StatId, which selects the INI key, so each statistic can keep its own column
		/// order.
		/// </summary>
		private YSRStatSearchCondi m_Condi;

		/// <summary>
		/// With a null DataSet nothing is created and SetColInfo is not run. The table joins the
		/// DataSet before its columns are defined. Adding it throws if the DataSet already holds a
		/// table named "Definite".
		/// </summary>
		public JinryoDefiniteInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null) {

				m_DataTable = new DataTable(JinryoDefiniteInfoList.TableName);
				aDataSet.Tables.Add(m_DataTable);

				if (m_DataTable != null) {
						
					SetColInfo();
				}
			}
		}

		/// <summary>
		/// Attaches the table at aIndex only when its name matches TableName. Otherwise m_DataTable
		/// is not assigned here, and no columns are added in either case. An out-of-range index
		/// throws from the Tables indexer.
		/// </summary>
		public JinryoDefiniteInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == JinryoDefiniteInfoList.TableName) {

				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Tables[aTableName] returns null for an unknown name, so the TableName check then throws.
		/// A match attaches the table as it is, without running SetColInfo.
		/// </summary>
		public JinryoDefiniteInfoList(DataSet aDataSet,	string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == JinryoDefiniteInfoList.TableName) {

				m_DataTable = aDataSet.Tables[aTableName];
			}
		}


		private void SetColInfo()
		{
			StringBuilder sb = new StringBuilder(512);
			
			string aString = string.Empty;
			string aColumn = string.Empty;
			int val;
			bool	isSelected = false;

			// Reads a space-separated list of column names such as "CNO PATIENT JSDATE". An absent
			// key yields the empty default, which skips the loop and leads to the fallback order
			// below. The 512 capacity bounds how much of the value is read.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_POSITION", "", sb, 512, m_IniFile);

			aString = sb.ToString();

			// Each pass peels one token off the front. For "CNO  PATIENT" the first pass takes
			// "CNO", and Trim leaves "PATIENT", so runs of spaces create no empty tokens. The last
			// token contains no space and ends the loop.
			while (aString != "")
			{
				val = aString.IndexOf(" ", 0, aString.Length);

				if (val != -1)
				{
					aColumn = aString.Substring(0, val);
					aString = aString.Remove(0, val).Trim();
				}
				else 
				{
					aColumn = aString;
					aString = "";
				}

				// Matching is exact and case-sensitive, and a token that names no descriptor adds
				// nothing. A name listed twice reaches DataColumnCollection.Add twice, which
				// throws for a duplicate column name.
				if (JinryoDefiniteInfoList.JSDATE.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.JSDATE.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.JSDATE.DataType));
				} 
				else if (JinryoDefiniteInfoList.JSCNT.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.JSCNT.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.JSCNT.DataType));
				}
				else if (JinryoDefiniteInfoList.CNO.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.CNO.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.CNO.DataType));
				}
				else if (JinryoDefiniteInfoList.PATIENT.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.PATIENT.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.PATIENT.DataType));
				}
				else if (JinryoDefiniteInfoList.FATHER.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.FATHER.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.FATHER.DataType));
				}
				else if (JinryoDefiniteInfoList.PREGI.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.PREGI.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.PREGI.DataType));
				}
				else if (JinryoDefiniteInfoList.UDEPT.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.UDEPT.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.UDEPT.DataType));
				}
				else if (JinryoDefiniteInfoList.TEL.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.TEL.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.TEL.DataType));
				}
				else if (JinryoDefiniteInfoList.LASTVISIT.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.LASTVISIT.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.LASTVISIT.DataType));
				}
				else if (JinryoDefiniteInfoList.KNAME.ColumnName == aColumn)
				{
					m_DataTable.Columns.Add(JinryoDefiniteInfoList.KNAME.ColumnName,
						System.Type.GetType(JinryoDefiniteInfoList.KNAME.DataType));
				} 

				// Set for every token, recognised or not, so a non-empty list made only of unknown
				// names leaves the table without columns and without the fallback.
				isSelected = true;
			}

			// Fallback order used when the key is empty: the patient details come first, JSDATE
			// sixth and JSCNT last.
			if (!isSelected)
			{
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.CNO.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.CNO.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.PATIENT.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.PATIENT.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.FATHER.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.FATHER.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.PREGI.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.PREGI.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.UDEPT.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.UDEPT.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.JSDATE.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.JSDATE.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.TEL.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.TEL.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.LASTVISIT.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.LASTVISIT.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.KNAME.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.KNAME.DataType));
				m_DataTable.Columns.Add(JinryoDefiniteInfoList.JSCNT.ColumnName,
					System.Type.GetType(JinryoDefiniteInfoList.JSCNT.DataType));
			}
		}
		
		/// <summary>
		/// Columns are matched by name, so captions follow whatever order SetColInfo produced, and
		/// any column not listed gets an empty caption. ExecuteLoad and ExecuteLoadSub copy these
		/// captions into the grid headers.
		/// </summary>
		public override void SetColsCaption()
		{
			DataColumn aColumn;

			for (int Index=0; Index<m_DataTable.Columns.Count; Index++) 
			{
				aColumn = m_DataTable.Columns[Index];

				if (aColumn.ColumnName == JinryoDefiniteInfoList.CNO.ColumnName) 
				{
					aColumn.Caption = "차트번호";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.PATIENT.ColumnName) 
				{
					aColumn.Caption = "수진자명";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.FATHER.ColumnName) 
				{
					aColumn.Caption = "피보험자";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.PREGI.ColumnName) 
				{
					aColumn.Caption = "주민등록번호";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.UDEPT.ColumnName) 
				{	
					aColumn.Caption = "보험구분";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.KNAME.ColumnName) 
				{	
					aColumn.Caption = "병명";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.TEL.ColumnName) 
				{	
					aColumn.Caption = "전화번호";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.LASTVISIT.ColumnName) 
				{	
					aColumn.Caption = "최종내원일";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.JSDATE.ColumnName) 
				{
					aColumn.Caption = "내원일";
				}
				else if (aColumn.ColumnName == JinryoDefiniteInfoList.JSCNT.ColumnName) 
				{
					aColumn.Caption = "인원수";
				}
				else {
					aColumn.Caption = "";
				}
			}
		}

		/// <summary>
		/// Scans every row, comparing the trimmed cell text with aValue by exact equality. aValue
		/// itself is not trimmed, so " 123" never matches. A DBNull cell reads as an empty string,
		/// and an unknown aField throws from the row indexer.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int i=0; i<m_DataTable.Rows.Count; i++)
			{
				if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}
			return false;
		}
	}
}
