/*
 * Builds the "JABO" DataTable inside a caller's DataSet, or attaches to an existing one, and
 * describes its columns for a grid. The first constructor creates the table and calls SetColInfo,
 * which reads a space-separated list of column names from the "TwoGrid" section of the INI file
 * under the key "<StatId>_POSITION" and adds only the recognised columns, in that order. If the
 * key is empty, all sixteen columns are added in a fixed order. SetColsCaption then gives each
 * column a Korean caption, and IsExistRowValue searches the rows for a trimmed value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class IncomeJaboInfoList : UBDataTableInfo 
	{
		/// <summary>
		/// Its StatId forms the INI key that SetColInfo reads, so it must be non-null before
		/// SetColInfo runs.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path handed to GetPrivateProfileString.
		/// </summary>
		private string m_IniFile = string.Empty;

		/// <summary>
		/// The two attaching constructors only take a table whose name equals this value.
		/// </summary>
		public static string TableName = "JABO";
		public static UBColumnInfo U_NAME = new UBColumnInfo("U_NAME", "System.String", true);
		public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.UInt32", true);
		public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
		public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
		public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
		public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo UNAME = new UBColumnInfo("UNAME", "System.String", true);		
		public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
		public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
		public static UBColumnInfo GUBUN = new UBColumnInfo("GUBUN", "System.String", true);
		public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);
		
		public static UBColumnInfo TOTJINRYOBI1 = new UBColumnInfo("TOTJINRYOBI1", "System.Double", true);
		public static UBColumnInfo CHUNGGU1 = new UBColumnInfo("CHUNGGU1", "System.Double", true);
		public static UBColumnInfo BONNGY1 = new UBColumnInfo("BONNGY1", "System.Double", true);

		/// <summary>
		/// Creates a new table, adds it to the DataSet and defines its columns; with a null DataSet
		/// nothing is created or added.
		/// </summary>
		public IncomeJaboInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{						
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null)
			{
				this.m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(this.m_DataTable);
				if (this.m_DataTable != null)
				{
					this.SetColInfo();
				}
			}
		}
		
		/// <summary>
		/// Reuses an existing table without defining any columns. An index out of range throws, and
		/// a table with another name leaves m_DataTable unassigned here.
		/// </summary>
		public IncomeJaboInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
			{
				this.m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Same as the index overload, but a missing table name makes the DataTableCollection
		/// indexer return null, so reading TableName throws NullReferenceException.
		/// </summary>
		public IncomeJaboInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
			{
				this.m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		private void SetColInfo()
		{			
			System.Text.StringBuilder aBuilder = new System.Text.StringBuilder(512);
			
			string strPosition = string.Empty;
			string sField = string.Empty;
			int nInx = -1;
			bool bDicheck = false;

			// A missing key yields the "" default, so the loop is skipped and the full default
			// layout is used. Values longer than the 512-character buffer are cut short.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString()+"_POSITION", "", aBuilder, 512, m_IniFile);
			strPosition = aBuilder.ToString();

			// Each pass takes one token off the front of strPosition. For example, "U_NAME PACNT
			// CNO" gives "U_NAME", then "PACNT" (Trim drops the extra space), then "CNO", which
			// has no space and ends the loop.
			while(strPosition != "")
			{
				nInx = strPosition.IndexOf(" ", 0, strPosition.Length);
				if(nInx != -1)
				{
					sField = strPosition.Substring(0, nInx);
					// Remove leaves the separating space at the front, and Trim strips it along
					// with any extra spaces.
					strPosition = strPosition.Remove(0, nInx).Trim();
				}
				else
				{
					sField = strPosition;
					strPosition ="";
				}

				// Matching is exact and case-sensitive. Unknown tokens add nothing, and a name
				// listed twice makes Columns.Add throw DuplicateNameException.
				if(U_NAME.ColumnName == sField)
				{
					m_DataTable.Columns.Add(U_NAME.ColumnName, Type.GetType(U_NAME.DataType));
				}
				else if(PACNT.ColumnName == sField)
				{
					m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));			
				}
				else if(TOTJINRYOBI.ColumnName == sField)
				{
					m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));			
				}
				else if(CHUNGGU.ColumnName == sField)
				{
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));			
				}
				else if(BONNGY.ColumnName == sField)
				{
					m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));			
				}
				else if(CNO.ColumnName == sField)
				{
					m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));			
				}
				else if(PATIENT.ColumnName == sField)
				{
					m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));			
				}
				else if(UNAME.ColumnName == sField)
				{
					m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));			
				}
				else if(PREGI.ColumnName == sField)
				{
					m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));			
				}
				else if(TEL.ColumnName == sField)
				{
					m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));			
				}
				else if(ADDRESS.ColumnName == sField)
				{
					m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));			
				}				
				else if(GUBUN.ColumnName == sField)
				{
					m_DataTable.Columns.Add(GUBUN.ColumnName, Type.GetType(GUBUN.DataType));			
				}	
				else if(TEL2.ColumnName == sField)
				{
					m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));			
				}
								
				else if(TOTJINRYOBI1.ColumnName == sField)
				{
					m_DataTable.Columns.Add(TOTJINRYOBI1.ColumnName, Type.GetType(TOTJINRYOBI1.DataType));			
				}	
				else if(CHUNGGU1.ColumnName == sField)
				{
					m_DataTable.Columns.Add(CHUNGGU1.ColumnName, Type.GetType(CHUNGGU1.DataType));			
				}	
				else if(BONNGY1.ColumnName == sField)
				{
					m_DataTable.Columns.Add(BONNGY1.ColumnName, Type.GetType(BONNGY1.DataType));			
				}
				
				// This is set for any token, even an unrecognised one, so a value made only of
				// unknown names leaves the table with no columns rather than falling back to the
				// defaults.
				bDicheck = true;
			}

			// Reached only when the INI value was empty. This fallback order is the default column
			// order for the grid.
			if(!bDicheck)
			{
				m_DataTable.Columns.Add(U_NAME.ColumnName, Type.GetType(U_NAME.DataType));
				m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));			
				m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));			
				m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));			
				m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));			
				m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));			
				m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));			
				m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));			
				m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));			
				m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));			
				m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));			
				m_DataTable.Columns.Add(GUBUN.ColumnName, Type.GetType(GUBUN.DataType));			
				m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));			
	
				m_DataTable.Columns.Add(TOTJINRYOBI1.ColumnName, Type.GetType(TOTJINRYOBI1.DataType));			
				m_DataTable.Columns.Add(CHUNGGU1.ColumnName, Type.GetType(CHUNGGU1.DataType));			
				m_DataTable.Columns.Add(BONNGY1.ColumnName, Type.GetType(BONNGY1.DataType));			
			}
		}

		/// <summary>
		/// Walks every column in the table, so it also labels columns added outside SetColInfo. Any
		/// name not listed gets an empty caption.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn aColumn = m_DataTable.Columns[i];
				if (aColumn.ColumnName == U_NAME.ColumnName)
				{
					aColumn.Caption = "조합명칭";					
				}
				else if(aColumn.ColumnName == PACNT.ColumnName)
				{
					aColumn.Caption = "인원수";					
				}
				else if(aColumn.ColumnName == TOTJINRYOBI.ColumnName)
				{
					aColumn.Caption = "총진료비";					
				}
				else if(aColumn.ColumnName == CHUNGGU.ColumnName)
				{
					aColumn.Caption = "청구액";					
				}
				else if(aColumn.ColumnName == BONNGY.ColumnName)
				{
					aColumn.Caption = "비급여";					
				}
				else if(aColumn.ColumnName == CNO.ColumnName)
				{
					aColumn.Caption = "차트번호";					
				}
				else if(aColumn.ColumnName == PATIENT.ColumnName)
				{
					aColumn.Caption = "수진자명";					
				}
				else if(aColumn.ColumnName == UNAME.ColumnName)
				{
					// UNAME gets the same caption as U_NAME, so the two columns look alike in the
					// grid.
					aColumn.Caption = "조합명칭";					
				}
				else if(aColumn.ColumnName == PREGI.ColumnName)
				{
					aColumn.Caption = "주민번호";					
				}
				else if(aColumn.ColumnName == TEL.ColumnName)
				{
					aColumn.Caption = "전화번호";					
				}
				else if(aColumn.ColumnName == ADDRESS.ColumnName)
				{
					aColumn.Caption = "주소";					
				}				
				else if(aColumn.ColumnName == GUBUN.ColumnName)
				{
					aColumn.Caption = "구분";					
				}
				else if(aColumn.ColumnName == TEL2.ColumnName)
				{
					aColumn.Caption = "휴대전화";					
				}
				
				else if(aColumn.ColumnName == TOTJINRYOBI1.ColumnName)
				{
					// The "1" columns repeat the captions of TOTJINRYOBI, CHUNGGU and BONNGY, so a
					// grid showing both sets shows duplicate headings.
					aColumn.Caption = "총진료비";					
				}
				else if(aColumn.ColumnName == CHUNGGU1.ColumnName)
				{
					aColumn.Caption = "청구액";					
				}
				else if(aColumn.ColumnName == BONNGY1.ColumnName)
				{
					aColumn.Caption = "비급여";					
				}
				else
				{
					aColumn.Caption = "";
				}
			}
		}

		/// <summary>
		/// Does a linear scan over every row. Only the cell text is trimmed before an exact,
		/// case-sensitive comparison, so a padded aValue never matches. A DBNull cell converts to
		/// "", so an empty aValue matches null cells. An aField that is not a column throws
		/// ArgumentException.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for(int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim()  == aValue)
				{
					return true;
				}
			}
			return false;
		}
	}

}
