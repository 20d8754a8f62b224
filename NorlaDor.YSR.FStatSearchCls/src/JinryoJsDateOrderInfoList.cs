/*
 * Builds and fills the schema of a DataTable named "JsDateOrderInfo" for a statistics search
 * result, and answers lookups on its rows. The first constructor creates the table, registers it
 * in the given DataSet and builds its columns. The column list and order come from a
 * space-separated list in the INI file, read from section "ThreeGrid" under the key
 * "<StatId>_POSITION". When that list is empty or missing, a fixed default set of all eighteen
 * columns is added instead. The other two constructors only adopt an existing table whose name
 * matches, so SetColsCaption and IsExistRowValue work on whichever table was created or adopted.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class JinryoJsDateOrderInfoList : UBDataTableInfo 
	{
		/// <summary>
		/// Used both to name a newly created table and to check that a table adopted from a DataSet
		/// is the right one.
		/// </summary>
		public static string TableName = "JsDateOrderInfo";

		/// <summary>
		/// Each descriptor holds the column name and a type name string that SetColInfo resolves
		/// with Type.GetType, so the string must be a full type name such as "System.String" or
		/// "System.Double".
		/// </summary>
		public static UBColumnInfo FACECODE = new UBColumnInfo("FACECODE", "System.String", true);
		public static UBColumnInfo BEGINDATE = new UBColumnInfo("BEGINDATE", "System.String", true);
		public static UBColumnInfo YCODE = new UBColumnInfo("YCODE", "System.String", true);
		public static UBColumnInfo YNAME = new UBColumnInfo("YNAME", "System.String", true);
		public static UBColumnInfo TOTCNT = new UBColumnInfo("TOTCNT", "System.Double", true);
		public static UBColumnInfo TOTAMT = new UBColumnInfo("TOTAMT", "System.Double", true);
		public static UBColumnInfo CGCODE = new UBColumnInfo("CGCODE", "System.String", true);
		public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
		public static UBColumnInfo USECNT = new UBColumnInfo("USECNT", "System.Double", true);
		public static UBColumnInfo USEDAY = new UBColumnInfo("USEDAY", "System.Double", true);
		public static UBColumnInfo USEAMT = new UBColumnInfo("USEAMT", "System.Double", true);
		public static UBColumnInfo ORDERCNT = new UBColumnInfo("ORDERCNT", "System.Double", true);
		public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo DJSDATE = new UBColumnInfo("DJSDATE", "System.String", true);
		public static UBColumnInfo DUSECNT = new UBColumnInfo("DUSECNT", "System.Double", true);
		public static UBColumnInfo DUSEDAY = new UBColumnInfo("DUSEDAY", "System.Double", true);
		public static UBColumnInfo DUSEAMT = new UBColumnInfo("DUSEAMT", "System.Double", true);

		/// <summary>
		/// Its StatId is part of the INI key, so each statistic can have its own column layout.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		private string m_IniFile = String.Empty;

		/// <summary>
		/// When aDataSet is null, no table is created and m_DataTable is left as the base class
		/// holds it. DataTableCollection.Add throws if the DataSet already holds a table named
		/// "JsDateOrderInfo", so this constructor is for a DataSet that does not have one yet.
		/// </summary>
		public JinryoJsDateOrderInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if ( aDataSet != null )
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);

				if ( m_DataTable != null )
				{
					SetColInfo();
				}
			}
		}		

		/// <summary>
		/// Adopts the table at aIndex only if its name matches TableName, and builds no columns
		/// because the table already has them; an index out of range throws from the DataSet.
		/// </summary>
		public JinryoJsDateOrderInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if ( aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName )
			{
				m_DataTable = aDataSet.Tables[aIndex];				
			}
		}

		/// <summary>
		/// Same as the index overload, but the table is looked up by name in the DataSet.
		/// </summary>
		public JinryoJsDateOrderInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if ( aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName )
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		private void SetColInfo()
		{
			StringBuilder posValue = new StringBuilder(512);
			string szTemp = String.Empty;
			string szPosition = String.Empty;
			int pos = -1;
			bool flag = false;
			
			// The empty default means a missing section or key gives an empty string, which leads
			// to the default column set below. The buffer caps the value at 512 characters.
			CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", posValue, 512, m_IniFile);
			szTemp = posValue.ToString();
			
			// Each pass takes one name off the front. For example, "YCODE  YNAME TOTAMT" gives
			// "YCODE", and Remove plus Trim leaves "YNAME TOTAMT". The next pass gives "YNAME",
			// and the last name is taken whole by the else branch.
			while ( szTemp != "" )
			{
				if ((pos = szTemp.IndexOf(" ", 0, szTemp.Length)) != -1)
				{
					szPosition = szTemp.Substring(0, pos);
					szTemp = szTemp.Remove(0, pos).Trim();
				}
				else
				{
					szPosition = szTemp;
					szTemp = "";
				}
		
				// Names that match no descriptor are skipped. A name listed twice makes
				// Columns.Add throw, because a DataTable cannot hold two columns with the same
				// name.
				if ( FACECODE.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(FACECODE.ColumnName, System.Type.GetType(FACECODE.DataType));
				}
				else if ( BEGINDATE.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(BEGINDATE.ColumnName, System.Type.GetType(BEGINDATE.DataType));
				}
				else if ( YCODE.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(YCODE.ColumnName, System.Type.GetType(YCODE.DataType));
				}
				else if ( YNAME.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(YNAME.ColumnName, System.Type.GetType(YNAME.DataType));
				}
				else if ( CGCODE.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(CGCODE.ColumnName, System.Type.GetType(CGCODE.DataType));
				}
				else if ( TOTCNT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(TOTCNT.ColumnName, System.Type.GetType(TOTCNT.DataType));
				}
				else if ( TOTAMT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(TOTAMT.ColumnName, System.Type.GetType(TOTAMT.DataType));
				}
				else if ( JSDATE.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
				}
				else if ( USECNT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(USECNT.ColumnName, System.Type.GetType(USECNT.DataType));
				}
				else if ( USEDAY.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(USEDAY.ColumnName, System.Type.GetType(USEDAY.DataType));
				}
				else if ( USEAMT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(USEAMT.ColumnName, System.Type.GetType(USEAMT.DataType));
				}
				else if ( ORDERCNT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(ORDERCNT.ColumnName, System.Type.GetType(ORDERCNT.DataType));
				}
				else if ( CNO.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				}
				else if ( PATIENT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
				}
				else if ( DJSDATE.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(DJSDATE.ColumnName, System.Type.GetType(DJSDATE.DataType));
				}
				else if ( DUSECNT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(DUSECNT.ColumnName, System.Type.GetType(DUSECNT.DataType));
				}
				else if ( DUSEDAY.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(DUSEDAY.ColumnName, System.Type.GetType(DUSEDAY.DataType));
				}
				else if ( DUSEAMT.ColumnName == szPosition )
				{
					m_DataTable.Columns.Add(DUSEAMT.ColumnName, System.Type.GetType(DUSEAMT.DataType));
				}


				// This is set after the first token whether or not it matched, so a list of only
				// unknown names leaves the table with no columns and does not fall back to the
				// default.
				flag = true;
			}

			// The default order differs from the field order: CGCODE comes before YNAME.
			if ( !flag )
			{
				m_DataTable.Columns.Add(FACECODE.ColumnName, System.Type.GetType(FACECODE.DataType));
				m_DataTable.Columns.Add(BEGINDATE.ColumnName, System.Type.GetType(BEGINDATE.DataType));
				m_DataTable.Columns.Add(YCODE.ColumnName, System.Type.GetType(YCODE.DataType));
				m_DataTable.Columns.Add(CGCODE.ColumnName, System.Type.GetType(CGCODE.DataType));
				m_DataTable.Columns.Add(YNAME.ColumnName, System.Type.GetType(YNAME.DataType));
				m_DataTable.Columns.Add(TOTCNT.ColumnName, System.Type.GetType(TOTCNT.DataType));
				m_DataTable.Columns.Add(TOTAMT.ColumnName, System.Type.GetType(TOTAMT.DataType));

				m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
				m_DataTable.Columns.Add(USECNT.ColumnName, System.Type.GetType(USECNT.DataType));
				m_DataTable.Columns.Add(USEDAY.ColumnName, System.Type.GetType(USEDAY.DataType));
				m_DataTable.Columns.Add(USEAMT.ColumnName, System.Type.GetType(USEAMT.DataType));
				m_DataTable.Columns.Add(ORDERCNT.ColumnName, System.Type.GetType(ORDERCNT.DataType));
				m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));

				m_DataTable.Columns.Add(DJSDATE.ColumnName, System.Type.GetType(DJSDATE.DataType));
				m_DataTable.Columns.Add(DUSECNT.ColumnName, System.Type.GetType(DUSECNT.DataType));
				m_DataTable.Columns.Add(DUSEDAY.ColumnName, System.Type.GetType(DUSEDAY.DataType));
				m_DataTable.Columns.Add(DUSEAMT.ColumnName, System.Type.GetType(DUSEAMT.DataType));
			}
		}

		/// <summary>
		/// Captions depend only on the column name, so they fit any layout the INI chose. Several
		/// columns share a caption, such as FACECODE and YCODE, or JSDATE and DJSDATE. BEGINDATE
		/// and any other unlisted column get an empty caption through the final else branch.
		/// </summary>
		public override void SetColsCaption()
		{
			for ( int i = 0 ; i < m_DataTable.Columns.Count ; i++ )
			{
				DataColumn col = m_DataTable.Columns[i];

				if ( col.ColumnName == FACECODE.ColumnName )
				{
					col.Caption = "코드";
				}
				else if ( col.ColumnName == YCODE.ColumnName )
				{
					col.Caption = "코드";
				}
				else if ( col.ColumnName == YNAME.ColumnName )
				{
					col.Caption = "처방명칭";
				}
				else if ( col.ColumnName == TOTCNT.ColumnName )
				{
					col.Caption = "총투여량";
				}
				else if ( col.ColumnName == TOTAMT.ColumnName )
				{
					col.Caption = "총액";
				}
				else if ( col.ColumnName == CGCODE.ColumnName )
				{
					col.Caption = "청구코드";
				}
				else if ( col.ColumnName == JSDATE.ColumnName )
				{
					col.Caption = "내원일";
				}
				else if ( col.ColumnName == USECNT.ColumnName )
				{
					col.Caption = "투여량";
				}
				else if ( col.ColumnName == USEDAY.ColumnName )
				{
					col.Caption = "투여일수";
				}
				else if ( col.ColumnName == USEAMT.ColumnName )
				{
					col.Caption = "총투여량";
				}
				else if ( col.ColumnName == ORDERCNT.ColumnName )
				{
					col.Caption = "처방횟수";
				}
				else if ( col.ColumnName == CNO.ColumnName )
				{
					col.Caption = "차트번호";
				}
				else if ( col.ColumnName == PATIENT.ColumnName )
				{
					col.Caption = "수진자";
				}
				else if ( col.ColumnName == DJSDATE.ColumnName )
				{
					col.Caption = "내원일";
				}
				else if ( col.ColumnName == DUSECNT.ColumnName )
				{
					col.Caption = "투여량";
				}
				else if ( col.ColumnName == DUSEDAY.ColumnName )
				{
					col.Caption = "투여일수";
				}
				else if ( col.ColumnName == DUSEAMT.ColumnName )
				{
					col.Caption = "총투여량";
				}
				
				else
				{
					col.Caption = "";
				}
			}
		}

		/// <summary>
		/// Does a linear scan that stops at the first match. The cell's string form is trimmed, but
		/// aValue is not, and the comparison is exact and case-sensitive. A DBNull cell becomes an
		/// empty string, so an empty aValue matches null cells. An aField that names no column
		/// makes the row indexer throw.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for ( int j = 0 ; j < m_DataTable.Rows.Count ; j++ )
			{
				if ( m_DataTable.Rows[j][aField].ToString().Trim() == aValue )
				{
					return true;
				}
			}

			return false;
		}
	}
}
