/*
 * Defines one table, named DisAgeInfo, that holds a statistics grid: one string label column and
 * ten double columns. The first constructor creates that table inside a given DataSet. It builds
 * the columns from an INI key chosen by the search condition's StatId, or adds all eleven columns
 * in declared order when the key is missing or empty. The other two constructors only attach to an
 * existing table of the same name and build no columns. SetColsCaption then labels the columns,
 * and IsExistRowValue scans the rows for a value.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Every member below reads or fills the inherited m_DataTable; when a constructor's table
	/// condition fails, that field is not assigned here.
	/// </summary>
	public class JinryoMonthGunInfoList : UBDataTableInfo
	{		
		/// <summary>
		/// The first constructor names its new table with this value, and the other two accept an
		/// existing table only when its name matches it.
		/// </summary>
		public static string TableName = "DisAgeInfo";
	
		/// <summary>
		/// Each column descriptor pairs a column name with a .NET type name, which Type.GetType
		/// resolves when SetColInfo adds the column.
		/// </summary>
		public static UBColumnInfo GUBUN				= new UBColumnInfo("GUBUN", "System.String", true);
		public static UBColumnInfo ILBAN				= new UBColumnInfo("ILBAN", "System.Double", true);		
		public static UBColumnInfo AREA				= new UBColumnInfo("AREA", "System.Double", true);
		public static UBColumnInfo PUBLIC				= new UBColumnInfo("PUBLIC", "System.Double", true);		
		public static UBColumnInfo BOHOONE			= new UBColumnInfo("BOHOONE", "System.Double", true);
		public static UBColumnInfo BOHOTWO			= new UBColumnInfo("BOHOTWO", "System.Double", true);
		public static UBColumnInfo JABO				= new UBColumnInfo("JABO", "System.Double", true);		
		public static UBColumnInfo SANJAE				= new UBColumnInfo("SANJAE", "System.Double", true);
		public static UBColumnInfo JAEHAE				= new UBColumnInfo("JAEHAE", "System.Double", true);
		public static UBColumnInfo KONGSANG			= new UBColumnInfo("KONGSANG", "System.Double", true);
		public static UBColumnInfo SUM				= new UBColumnInfo("SUM", "System.Double", true);
		
		/// <summary>
		/// m_Condi supplies StatId for the INI key and m_IniFile is the file SetColInfo reads, so
		/// the constructor sets both before it calls SetColInfo.
		/// </summary>
		private YSRStatSearchCondi m_Condi = null;
		private string m_IniFile = string.Empty;						
		
		/// <summary>
		/// The table is added to aDataSet before any column exists. If aDataSet already holds a
		/// table with this name, Tables.Add throws DuplicateNameException and no columns are built.
		/// </summary>
		public JinryoMonthGunInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)			
		{
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;

			if(aDataSet != null)
			{
				this.m_DataTable = new DataTable(JinryoMonthGunInfoList.TableName);
				aDataSet.Tables.Add(this.m_DataTable);

				if(this.m_DataTable != null)
				{
					this.SetColInfo();
				}
			}
		}
		
		/// <summary>
		/// Attaches to the table at aIndex only when its name equals TableName; otherwise
		/// m_DataTable is not assigned here. No columns are built, so the existing table keeps its
		/// schema. An aIndex out of range makes Tables[aIndex] throw IndexOutOfRangeException.
		/// </summary>
		public JinryoMonthGunInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == JinryoMonthGunInfoList.TableName)
			{
				this.m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		/// <summary>
		/// Works like the index overload but looks the table up by name. Tables[aTableName] returns
		/// null for an unknown name, so reading its TableName then throws NullReferenceException.
		/// </summary>
		public JinryoMonthGunInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			this.m_Condi = aCondi;
			this.m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == JinryoMonthGunInfoList.TableName)
			{
				this.m_DataTable = aDataSet.Tables[aTableName];
			}
		}

		/// <summary>
		/// Reads a space-separated list of column names from section OneGrid, key
		/// &lt;StatId&gt;_POSITION. Each recognised name is added in the listed order, so the INI
		/// decides both which columns exist and their left-to-right order. For example, "GUBUN SUM
		/// ILBAN" yields the columns GUBUN, SUM and ILBAN, and unrecognised tokens are skipped.
		/// </summary>
		private void SetColInfo()
		{
			StringBuilder SB = new StringBuilder(512);
			string aPos = string.Empty;
			string aCell = string.Empty;
			int iPos = -1;
			bool isInit = false;
						
			//Column 정보 획득	
			CiniMgr.GetPrivateProfileString("OneGrid", this.m_Condi.StatId.ToString() + "_POSITION", "", SB, 512, this.m_IniFile);
			// The empty default means a missing key leaves aPos empty, so the loop is skipped and
			// the fallback below runs.
			aPos = SB.ToString();

			while(aPos != "")
			{
				// Splits off the first token. IndexOf finds the first space and the token is the
				// text before it. Remove drops the token and Trim drops the run of spaces after
				// it, so "GUBUN  ILBAN" yields GUBUN and leaves "ILBAN".
				iPos = aPos.IndexOf(" ", 0 , aPos.Length);

				if(iPos != -1)
				{
					aCell = aPos.Substring(0, iPos);
					aPos  = aPos.Remove(0, iPos).Trim();
				}
				else
				{
					// With no space left, the remaining text is the last token, and clearing aPos
					// ends the loop.
					aCell = aPos;
					aPos = "";
				}

				// Names are compared exactly and case-sensitively. A name listed twice reaches
				// Columns.Add a second time, and DataColumnCollection then throws
				// DuplicateNameException.
				if(JinryoMonthGunInfoList.GUBUN.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.GUBUN.ColumnName, Type.GetType(JinryoMonthGunInfoList.GUBUN.DataType));
				}				
				else if(JinryoMonthGunInfoList.ILBAN.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.ILBAN.ColumnName, Type.GetType(JinryoMonthGunInfoList.ILBAN.DataType));
				}						
				else if(JinryoMonthGunInfoList.AREA.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.AREA.ColumnName, Type.GetType(JinryoMonthGunInfoList.AREA.DataType));
				}						
				else if(JinryoMonthGunInfoList.PUBLIC.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.PUBLIC.ColumnName, Type.GetType(JinryoMonthGunInfoList.PUBLIC.DataType));
				}				
				else if(JinryoMonthGunInfoList.BOHOONE.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.BOHOONE.ColumnName, Type.GetType(JinryoMonthGunInfoList.BOHOONE.DataType));
				}						
				else if(JinryoMonthGunInfoList.BOHOTWO.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.BOHOTWO.ColumnName, Type.GetType(JinryoMonthGunInfoList.BOHOTWO.DataType));
				}									
				else if(JinryoMonthGunInfoList.JABO.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.JABO.ColumnName, Type.GetType(JinryoMonthGunInfoList.JABO.DataType));
				}
				else if(JinryoMonthGunInfoList.SANJAE.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.SANJAE.ColumnName, Type.GetType(JinryoMonthGunInfoList.SANJAE.DataType));
				}
				else if(JinryoMonthGunInfoList.JAEHAE.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.JAEHAE.ColumnName, Type.GetType(JinryoMonthGunInfoList.JAEHAE.DataType));
				}
				else if(JinryoMonthGunInfoList.KONGSANG.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.KONGSANG.ColumnName, Type.GetType(JinryoMonthGunInfoList.KONGSANG.DataType));
				}
				else if(JinryoMonthGunInfoList.SUM.ColumnName == aCell)
				{
					m_DataTable.Columns.Add(JinryoMonthGunInfoList.SUM.ColumnName, Type.GetType(JinryoMonthGunInfoList.SUM.DataType));
				}					

				// This is set after the first token whether or not that token matched. So once the
				// key has any content, the fallback is skipped and the table keeps only the
				// columns that matched.
				isInit = true;
			}
			
			// Fallback for a missing or empty key: all eleven columns in declaration order.
			if(!isInit)
			{			
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.GUBUN.ColumnName, Type.GetType(JinryoMonthGunInfoList.GUBUN.DataType));			
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.ILBAN.ColumnName, Type.GetType(JinryoMonthGunInfoList.ILBAN.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.AREA.ColumnName, Type.GetType(JinryoMonthGunInfoList.AREA.DataType));				
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.PUBLIC.ColumnName, Type.GetType(JinryoMonthGunInfoList.PUBLIC.DataType));				
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.BOHOONE.ColumnName, Type.GetType(JinryoMonthGunInfoList.BOHOONE.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.BOHOTWO.ColumnName, Type.GetType(JinryoMonthGunInfoList.BOHOTWO.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.JABO.ColumnName, Type.GetType(JinryoMonthGunInfoList.JABO.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.SANJAE.ColumnName, Type.GetType(JinryoMonthGunInfoList.SANJAE.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.JAEHAE.ColumnName, Type.GetType(JinryoMonthGunInfoList.JAEHAE.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.KONGSANG.ColumnName, Type.GetType(JinryoMonthGunInfoList.KONGSANG.DataType));
				m_DataTable.Columns.Add(JinryoMonthGunInfoList.SUM.ColumnName, Type.GetType(JinryoMonthGunInfoList.SUM.DataType));
			}			
		}

		/// <summary>
		/// Gives each column a fixed Korean caption chosen by matching its name, and any other name
		/// gets an empty caption. The manager copies these captions into the grid headers.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i=0; i<m_DataTable.Columns.Count; i++)
			{
				DataColumn dc = m_DataTable.Columns[i];				
				
				if(dc.ColumnName == JinryoMonthGunInfoList.GUBUN.ColumnName)
				{
					dc.Caption = "구분";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.ILBAN.ColumnName)
				{
					dc.Caption = "일반";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.AREA.ColumnName)
				{
					dc.Caption = "직장조합";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.PUBLIC.ColumnName)
				{
					dc.Caption = "국민공단";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.BOHOONE.ColumnName)
				{
					dc.Caption = "의료급여1종";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.BOHOTWO.ColumnName)
				{
					dc.Caption = "의료급여2종";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.JABO.ColumnName)
				{
					dc.Caption = "자보";
				}				
				else if(dc.ColumnName == JinryoMonthGunInfoList.SANJAE.ColumnName)
				{
					dc.Caption = "산재";
				}
				else if(dc.ColumnName == JinryoMonthGunInfoList.JAEHAE.ColumnName)
				{
					dc.Caption = "재해";
				}
				else if(dc.ColumnName == JinryoMonthGunInfoList.KONGSANG.ColumnName)
				{
					dc.Caption = "공상";
				}
				else if(dc.ColumnName == JinryoMonthGunInfoList.SUM.ColumnName)
				{
					dc.Caption = "합계";
				}
				else
				{
					dc.Caption = "";
				}
			}
		}

		/// <summary>
		/// Scans the rows in order and returns true at the first row whose aField value, converted
		/// to string and trimmed, equals aValue exactly; an empty table returns false. DBNull
		/// converts to an empty string, so an aValue of "" matches empty cells. An aField that is
		/// not a column makes the row indexer throw ArgumentException.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			bool isExist = false;

			for(int i=0;i<m_DataTable.Rows.Count;i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					isExist = true;					
					break;
				}				
			}

			return isExist;
		}
	}
}
