/*
 * Builds a per-month summary of claim amounts for a chosen date range and shows it in a
 * C1FlexGrid. ChungguEachMonthManager's constructor fills static shared state: the condition, the
 * grid and the SQL filter fragments. It then creates a DataSet holding a ChungguEachMonthInfoList
 * table, whose column order comes from an INI file, and runs YoyangStep to set one permission row.
 * ExecuteLoad calls LoadData, which builds one UNION ALL query across the years of the range,
 * fills the table and appends a totals row through SumData; ExecuteLoad then applies captions,
 * formats, permission-based visibility and INI widths to the grid. ChungguEachWeekInfoList repeats
 * the monthly table layout with a WEEK key column. Because the grid, condition and filters are
 * static, creating a second manager replaces them for every instance.
 */
using System;
using System.Data;
using System.Data.Odbc;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    
	#region 청구점검자료 정보
	/// <summary>
	/// Wraps a DataTable named by TableName that holds one row per month plus a totals row; its
	/// column set and order are taken from the INI file when the table is created.
	/// </summary>
	public class ChungguEachMonthInfoList :UBDataTableInfo
	{
		/// <summary>
		/// Name given to a newly created table and checked by the wrapping constructors, so an
		/// existing table with another name is not adopted.
		/// </summary>
		public static string TableName		 = "EachMonthInfo";
        public static UBColumnInfo MONTH		 		= new UBColumnInfo (@"MONTH",			@"System.String",		true);
        public static UBColumnInfo JINRYOBI		 		= new UBColumnInfo(@"JINRYOBI",			@"System.Double",		true);
        public static UBColumnInfo BONIN				= new UBColumnInfo(@"BONIN",			@"System.Double",		true);
        public static UBColumnInfo CHUNGGU		 		= new UBColumnInfo(@"CHUNGGU",			@"System.Double",		true);
        public static UBColumnInfo GRADECGAEK		 	= new UBColumnInfo(@"GRADECGAEK",		@"System.Double",		true);
        public static UBColumnInfo GUNSU				= new UBColumnInfo(@"GUNSU",			@"System.Int32",		true);
		/// <summary>
		/// Supplies StatId, which forms the INI key that SetColInfo reads, so it must be non-null
		/// before the first constructor runs SetColInfo.
		/// </summary>
		private YSRStatSearchCondi m_Condi = null;

		private string m_IniFile = string.Empty;

		/// <summary>
		/// Creates a fresh table, adds it to the DataSet and builds its columns; with a null
		/// DataSet no table is created.
		/// </summary>
		public ChungguEachMonthInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null) 
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				if(m_DataTable != null) SetColInfo();
			}
		}
		/// <summary>
		/// Adopts the table at aIndex only if its name equals TableName; its columns are not
		/// rebuilt, so the existing table keeps its own.
		/// </summary>
		public ChungguEachMonthInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName) 
				m_DataTable = aDataSet.Tables[aIndex];
		}

		/// <summary>
		/// Works like the index overload but looks the table up by name.
		/// </summary>
		public ChungguEachMonthInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
				m_DataTable = aDataSet.Tables[aTableName];
		}

		private void SetColInfo()
		{
			#region 1. 컬럼 정보 Setting

			// The capacity of 512 matches the size passed to GetPrivateProfileString, so a longer
			// INI value is cut to fit.
			System.Text.StringBuilder sbPosValue = new System.Text.StringBuilder(512);
			string sLIntPosValue = string.Empty;
			string sPos = string.Empty;
			int iPosIndex = -1;
			bool bPosFlag = false;
			// Reads a space-separated list of column names from the OneGrid section under the key
			// StatId plus "_POSITION"; the empty default means a missing key gives an empty string
			// and the default layout below.
			CiniMgr.GetPrivateProfileString("OneGrid",
											m_Condi.StatId.ToString() + "_POSITION",
											@"",
											sbPosValue,
											512,
											m_IniFile);

			sLIntPosValue = sbPosValue.ToString();

			// Takes one token per pass. Example: "GUNSU MONTH CHUNGGU" gives GUNSU, then MONTH,
			// then CHUNGGU, and the table columns appear in that order.
			while(sLIntPosValue != "")
			{
				iPosIndex = sLIntPosValue.IndexOf(@" ", 0, sLIntPosValue.Length);
				if(iPosIndex != -1)
				{
					sPos = sLIntPosValue.Substring(0, iPosIndex);
					// Removing up to the space and then trimming also drops repeated spaces, so "A
					// B" still yields A and then B.
					sLIntPosValue = sLIntPosValue.Remove(0, iPosIndex).Trim();
				}
				else
				{
					sPos = sLIntPosValue;
					sLIntPosValue = @"";
				}

				// A token that matches no known column is skipped; a name listed twice makes
				// Columns.Add throw because the table already has that column.
				if(MONTH.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(MONTH.ColumnName, Type.GetType(MONTH.DataType));
				}
				else if(GUNSU.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(GUNSU.ColumnName, Type.GetType(GUNSU.DataType));
				}
				else if(JINRYOBI.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(JINRYOBI.ColumnName, Type.GetType(JINRYOBI.DataType));
				}
				else if(BONIN.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(BONIN.ColumnName, Type.GetType(BONIN.DataType));
				}
				else if(CHUNGGU.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
				}
				else if(GRADECGAEK.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(GRADECGAEK.ColumnName, Type.GetType(GRADECGAEK.DataType));
				}

				// Set after any token, matched or not, so the default layout is used only when the
				// INI value is empty; a value with only unknown names leaves the table with no
				// columns.
				bPosFlag = true;
			}

			// Default order when no position list exists: MONTH, GUNSU, JINRYOBI, BONIN, CHUNGGU,
			// GRADECGAEK.
			if(!bPosFlag)
			{
				m_DataTable.Columns.Add(MONTH.ColumnName,		System.Type.GetType(MONTH.DataType));
				m_DataTable.Columns.Add(GUNSU.ColumnName,		System.Type.GetType(GUNSU.DataType));
				m_DataTable.Columns.Add(JINRYOBI.ColumnName,	System.Type.GetType(JINRYOBI.DataType));
				m_DataTable.Columns.Add(BONIN.ColumnName,		System.Type.GetType(BONIN.DataType));
				m_DataTable.Columns.Add(CHUNGGU.ColumnName,		System.Type.GetType(CHUNGGU.DataType));
				m_DataTable.Columns.Add(GRADECGAEK.ColumnName,	System.Type.GetType(GRADECGAEK.DataType));
			}

			#endregion
		}

		
		/// <summary>
		/// Matches captions by column name rather than position, so it works for any order
		/// SetColInfo produced; columns with other names get an empty caption. ExecuteLoad copies
		/// these captions to the grid.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn oColumn = m_DataTable.Columns[i];
				if(oColumn.ColumnName == MONTH.ColumnName)
				{
					oColumn.Caption = "월";
				}
				else if(oColumn.ColumnName == JINRYOBI.ColumnName)
				{
					oColumn.Caption = "총진료비";
				}
				else if(oColumn.ColumnName == BONIN.ColumnName)
				{
					oColumn.Caption = "본인부담금";
				}
				else if(oColumn.ColumnName == CHUNGGU.ColumnName)
				{
					oColumn.Caption = "청구액";
				}
				else if(oColumn.ColumnName == GRADECGAEK.ColumnName)
				{
					oColumn.Caption = "차등청구액";
				}
				else if(oColumn.ColumnName == GUNSU.ColumnName)
				{
					oColumn.Caption = "건수";
				}
				else
				{
					oColumn.Caption = "";
				}
			}
		}

		/// <summary>
		/// 행에서 특정 필드명의 값을 확인한다.
		/// </summary>		
		public bool IsExistRowValue(string aField, string aValue)
		{
			// Linear scan comparing the trimmed string form of each cell; a DBNull cell reads as
			// an empty string.
			for(int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue) return true;
			}

			return false;
		}
	}
	#endregion
	#region 청구점검자료 관리
	/// <summary>
	/// Loads monthly claim totals for the condition's date range and presents them in a grid.
	/// </summary>
	public class ChungguEachMonthManager
	{
		private ChungguEachMonthInfoList	m_ChungguEachMonthInfoList= null;
		private DataSet 					m_DataSet	              = null;
		/// <summary>
		/// The static fields below are shared by all instances and overwritten by each constructor,
		/// so the most recently created manager decides the grid, condition and filters used.
		/// </summary>
		private static string 				m_SubQuery 	              = string.Empty;
		private static string 				m_Filter 	              = string.Empty;
		private static string 				m_DetailQuery             = string.Empty;
		private static string 				m_DataSetName             = "CgEachMonthInfoSet";
		private string 						m_IniFile	              = string.Empty;

		static C1FlexGrid                   m_Grid                    = null;
		static YSRStatSearchCondi           m_Condi                   = null;
		/// <summary>
		/// Years of StartDate and EndDate; LoadData emits one block per year in this inclusive
		/// range.
		/// </summary>
		private static int                  aStartYear;
		private static int                  aEndYear;
		/// <summary>
		/// Month filter used when the range lies within one calendar year.
		/// </summary>
		private	static	string				aDuration;
		/// <summary>
		/// Department filter fragment; it is a single space when all departments are selected.
		/// </summary>
		private	static	string				aUDept;
		private	static	string				aOutIn;
		
		
		/// <summary>
		/// Stores the condition and grid before InitDataValue, which needs m_Condi for the INI key
		/// and for YoyangStep.
		/// </summary>
		public ChungguEachMonthManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi 			= aCondi;
			m_Grid				= aGrid;
			m_SubQuery 			= string.Empty;
			m_DetailQuery		= string.Empty;
			m_Filter			= string.Empty;
			InitDataValue();
		}
		
		public ChungguEachMonthInfoList ChungguEachMonthInfoList
		{
			get
			{
				return m_ChungguEachMonthInfoList;
			}
		}
		public System.Data.DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}
		private void InitDataValue()
		{
			#region 1. INI File 경로
			// The INI path is the parent of the startup folder plus windows\FStat_C.ini. Example:
			// in "C:\App\bin" the last backslash is at index 6, so removing from index 7 leaves
			// "C:\App\" and the path becomes "C:\App\windows\FStat_C.ini".
			int intIndex = System.Windows.Forms.Application.StartupPath.LastIndexOf(@"\", System.Windows.Forms.Application.StartupPath.Length);
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(intIndex + 1,System.Windows.Forms.Application.StartupPath.Length - intIndex - 1);
			m_IniFile += @"windows\FStat_C.ini";
			#endregion

			// The info list must be created after m_IniFile is set, because its constructor reads
			// the column order from that file.
			m_DataSet = new DataSet (m_DataSetName);
			m_ChungguEachMonthInfoList = new ChungguEachMonthInfoList (m_DataSet, m_Condi, m_IniFile);

			// Runs during construction, after the static m_Condi has just been assigned, so it
			// sees this manager's user.
			ChungguEachMonthManager.YoyangStep();
			
			// StartDate and EndDate must be convertible by Convert.ToDateTime, or the constructor
			// throws.
			aStartYear 	= Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear 	= Convert.ToDateTime(m_Condi.EndDate).Year;

			aDuration		= "WHERE JRMM >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
			aDuration		= aDuration + "AND JRMM <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";

			// The enum's integer value minus one becomes the UDEPT code; for example, a value of 3
			// produces "AND UDEPT = 2".
			if	(m_Condi.UDept != enUDept.All)
				aUDept = "AND UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) +" ";
			else
				aUDept = " ";

			// enOutIn.In maps to ADMOPD '0' and any other non-All value to '1'.
			if      (m_Condi.OutIn == enOutIn.All)
			    aOutIn = "";
			else if (m_Condi.OutIn == enOutIn.In)
			    aOutIn = "AND ADMOPD = '0' ";
			else
			    aOutIn = "AND ADMOPD = '1' ";
		}

		/// <summary>
		/// Returns the filled table, or an empty new DataTable when LoadData fails; the width and
		/// MONTH formatting below still run in that case.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable oDataTable = new DataTable();
			DataTable oDataColumns = new DataTable();

			//data load
			if(LoadData() == true)
			{
				//set grid datasource
				m_Grid.DataSource		= DataSet;
				// The loops below assume grid column i corresponds to table column i.
				m_Grid.DataMember		= m_ChungguEachMonthInfoList.DataTable.TableName;
				oDataTable	= m_ChungguEachMonthInfoList.DataTable;
                
				// Permission rows with COL and AUTH fields decide which columns become visible.
				oDataColumns = YSRQueryCom.GetColumnAuth(m_Condi);

				if(oDataTable.Columns.Count > 0)
				{
					int i,j;
					// Every column starts read-only and hidden; it is shown only if a permission
					// row has AUTH "1" and a COL equal to its name.
					for(i = 0; i < oDataTable.Columns.Count; i++)
					{
						DataColumn oDataColumn = oDataTable.Columns[i];
								 	
						//read only grid
						m_Grid.Cols[i].AllowEditing = false;
						//grid column caption
						m_Grid.Cols[i].Caption = oDataColumn.Caption;
						//visible false	
						m_Grid.Cols[i].Visible = false;
						//-  금액
						if(oDataColumn.ColumnName == ChungguEachMonthInfoList.JINRYOBI.ColumnName || 
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.CHUNGGU.ColumnName ||
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.BONIN.ColumnName   ||
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.GRADECGAEK.ColumnName   
							)
						{
							// Amount columns are right-aligned with thousands separators, so
							// 1234567 shows as 1,234,567.
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}
						
						if(oDataColumn.ColumnName == ChungguEachMonthInfoList.JINRYOBI.ColumnName ||
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.CHUNGGU.ColumnName  ||
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.BONIN.ColumnName    ||  
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.MONTH.ColumnName    ||  
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.GUNSU.ColumnName    ||
						   oDataColumn.ColumnName == ChungguEachMonthInfoList.GRADECGAEK.ColumnName     
							)
						{
							for(j = 0; j < oDataColumns.Rows.Count; j ++)
							{
								DataRow oColumn = oDataColumns.Rows[j];
								if(oColumn["AUTH"].ToString() == "1" && oColumn["COL"].ToString() == oDataColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}	

			#region 칼럼 넓이 셋팅

			string strColWidth= string.Empty;
			int iWIdth		= 0;

			//read
			System.Text.StringBuilder sbWidthValue = new System.Text.StringBuilder(512);
			// Widths come from the key StatId plus "_WIDTH"; the "NoData" default tells a missing
			// key apart from a present one.
			CiniMgr.GetPrivateProfileString("OneGrid",
										   m_Condi.StatId.ToString() + "_WIDTH",
										   @"NoData",
										   sbWidthValue,
										   512,
										   m_IniFile);
			strColWidth = sbWidthValue.ToString();
				
			if(strColWidth != "NoData" && strColWidth.Trim() != "")
			{
				// Takes one space-separated width per column. When no space remains, the whole
				// remaining text is used and not cleared, so later columns repeat the last width:
				// "80 120" over four columns gives 80, 120, 120, 120.
				for(int i=0; i< oDataTable.Columns.Count; i++)
				{
					// A token that is not an integer, or a grid column that does not exist, skips
					// only that column's width.
					try
					{
						int iIndex = strColWidth.IndexOf(@" ", 0, strColWidth.Length);
						if(iIndex != -1)
						{
							iWIdth = Convert.ToInt32(strColWidth.Substring(0, iIndex));
							strColWidth = strColWidth.Remove(0, iIndex).Trim();
						}
						else
						{
							iWIdth = Convert.ToInt32(strColWidth);
						}
						m_Grid.Cols[i].Width = iWIdth;
					}
					catch
					{
						
					}
				}
			}

			#endregion			

			// Looks the MONTH column up by name, so it is highlighted wherever the INI position
			// list placed it.
			m_Grid.Cols[ChungguEachMonthInfoList.MONTH.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;			
			m_Grid.Cols[ChungguEachMonthInfoList.MONTH.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

			return oDataTable;
		}

		/// <summary>
		/// Builds the query text, fills the table and appends the totals row; returns false when
		/// m_DataSet is null or the Count check fails.
		/// </summary>
		private bool LoadData()
		{
			// Starting from null does no harm, because string concatenation with null yields just
			// the appended text.
			string aCommand = null;

			if (m_DataSet != null)
			{
				string tablenameYr = string.Empty;
			    string tablenameYrNr = string.Empty;

			    // Each year adds one block; blocks are joined with UNION ALL, and none is added
			    // after the last year.
			    for ( int i = aStartYear; i <= aEndYear; i ++ )
				{
					tablenameYr = YSRBohumTable.JinryobiTable (i.ToString(),m_Condi.UserId );

					// For all or mental departments, the block is wrapped in an outer SELECT that
					// regroups by MONTH, merging the year table and the NR table rows for the same
					// month.
					if(m_Condi.UDept == enUDept.All || m_Condi.UDept == enUDept.Mental)//full, mental
					{
						aCommand	+= " SELECT ";
						aCommand	+= "     MONTH, ";
						aCommand	+= "     Sum(GUNSU)     AS GUNSU,      ";
						aCommand	+= "     Sum(JINRYOBI)   AS JINRYOBI,  ";
						aCommand	+= "     Sum(BONIN)      AS BONIN,     ";
						aCommand	+= "     Sum(CHUNGGU)    AS CHUNGGU,   ";
						aCommand	+= "     Sum(GRADECGAEK) AS GRADECGAEK ";
						aCommand	+= " FROM ( ";
					}

					// Each amount adds its base part and its UNDER100 part; a null GRADECGAEK
					// counts as 0.
					aCommand	+= "SELECT JRMM AS MONTH, SUM(GUNSU) AS GUNSU, SUM(TOTJINRYO+TOTUNDER100) AS JINRYOBI, SUM(TOTBONIN+TOTBONINUNDER100) AS BONIN, SUM(TOTCHUNGGU+TOTCHUNGGUUNDER100) AS CHUNGGU,  ";
					aCommand    += "SUM(coalesce(GRADECGAEK, 0)) AS GRADECGAEK ";
					aCommand	+= "FROM " + tablenameYr + " ";

					// When the range spans years, the first year reads from the start month to 12,
					// middle years from 1 to 12 and the last year from 1 to the end month. Example:
					// 2022-11 to 2024-02 gives 2022 months 11-12, 2023 months 1-12 and 2024
					// months 1-2.
					if (aStartYear != aEndYear)
					{
						if (i == aStartYear)
						{
							aCommand   += "WHERE JRMM >= " + Convert.ToDateTime(m_Condi.StartDate).Month.ToString()+ " ";
							aCommand   += "AND JRMM <= 12 ";
						}
						else
						{
							aCommand   += "WHERE JRMM >= 1 ";
							aCommand   += "AND JRMM <= " + (i == aEndYear ? Convert.ToDateTime(m_Condi.EndDate).Month.ToString() : "12") + " ";
						}
					}
					else
					{
						aCommand += aDuration + " ";
					}

					aCommand += aUDept;
					aCommand += aOutIn;
                    // Only rows with a null UCODE are counted, in both the year table and the NR
                    // table.
                    aCommand += "AND UCODE IS NULL ";
					aCommand += "GROUP BY JRMM ";

					if(m_Condi.UDept == enUDept.All || m_Condi.UDept == enUDept.Mental)//full, mental
					{
						// The NR table for the same year, limited to UDEPT '6' and the same month
						// and in/out filters, is unioned in before the outer regroup.
						tablenameYrNr = YSRBohumTable.NRJinryobiTable (i.ToString(),m_Condi.UserId);
						
						aCommand	+= "UNION ALL ";
						aCommand	+= "SELECT JRMM AS MONTH, SUM(GUNSU) AS GUNSU, SUM(TOTJINRYO+TOTUNDER100) AS JINRYOBI, SUM(TOTBONIN+TOTBONINUNDER100) AS BONIN, SUM(TOTCHUNGGU+TOTCHUNGGUUNDER100) AS CHUNGGU,  ";
						aCommand    += "SUM(coalesce(GRADECGAEK, 0)) AS GRADECGAEK ";
						aCommand	+= "FROM " + tablenameYrNr + " ";

						if (aStartYear != aEndYear)
						{
							if (i == aStartYear)
							{
								aCommand   += "WHERE JRMM >= " + Convert.ToDateTime(m_Condi.StartDate).Month.ToString()+ " ";
								aCommand   += "AND JRMM <= 12 ";
							}
							else
							{
								aCommand   += "WHERE JRMM >= 1 ";
								aCommand   += "AND JRMM <= " + (i == aEndYear ? Convert.ToDateTime(m_Condi.EndDate).Month.ToString() : "12") + " ";
							}
						}
						else
						{
							aCommand += aDuration + " ";
						}

						aCommand    += "AND UDEPT = '6'";
						aCommand    += aOutIn;
                        aCommand    += "AND UCODE IS NULL ";
						aCommand	+= "GROUP BY JRMM ";
						// Closes the derived table opened before the inner SELECT; it must stay
						// paired with that opening block under the same condition.
						aCommand	+= ") SJADDED GROUP BY MONTH "; 
					}

					if (i != aEndYear ) 
						aCommand += "UNION ALL ";
				}

				// Orders the whole union by its first column, the month, so rows for the same
				// month from different years sort together rather than by year.
				aCommand += "ORDER BY 1";

				// Clearing first keeps repeated loads from stacking rows and adding a second
				// totals row.
				m_DataSet.Clear();
				m_ChungguEachMonthInfoList.DataTable.Clear();
				YSRConnect.YSRExecuteFill(aCommand, m_ChungguEachMonthInfoList.DataTable);
				// Must run after the fill and before any other row is added, since it sums every
				// row currently in the table.
				SumData();

				if(m_ChungguEachMonthInfoList.Count >= 0)
				{
					m_ChungguEachMonthInfoList.SetColsCaption();
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Totals each column over the loaded rows and appends one row whose MONTH cell reads "합계".
		/// </summary>
		private void SumData()
		{
			long lngJINRYOBI	= 0;
			long lngBONIN 		= 0;
			long lngCHUNGGU		= 0;
			long lngGRADE		= 0;
            long lngGUNSU       = 0;
					
			for(int k = 0; k < m_ChungguEachMonthInfoList.DataTable.Rows.Count; k++)
			{
				UBDataRowInfo oUBDataRowInfo = m_ChungguEachMonthInfoList.GetItem(k);
				// Each value is converted to Int32 before it is added to its long total.
				lngJINRYOBI 	+= Convert.ToInt32(oUBDataRowInfo.GetValue(ChungguEachMonthInfoList.JINRYOBI));
				lngBONIN 		+= Convert.ToInt32(oUBDataRowInfo.GetValue(ChungguEachMonthInfoList.BONIN));
				lngCHUNGGU 		+= Convert.ToInt32(oUBDataRowInfo.GetValue(ChungguEachMonthInfoList.CHUNGGU));
				lngGRADE		+= Convert.ToInt32(oUBDataRowInfo.GetValue(ChungguEachMonthInfoList.GRADECGAEK));
				lngGUNSU		+= Convert.ToInt32(oUBDataRowInfo.GetValue(ChungguEachMonthInfoList.GUNSU));
			}
			
			DataRow oSubDataRow;
			oSubDataRow = m_ChungguEachMonthInfoList.DataTable.NewRow();
			oSubDataRow[ChungguEachMonthInfoList.MONTH.ColumnName]        = "합계";
			oSubDataRow[ChungguEachMonthInfoList.JINRYOBI.ColumnName]     = Convert.ToString(lngJINRYOBI);
			oSubDataRow[ChungguEachMonthInfoList.BONIN.ColumnName]        = Convert.ToString(lngBONIN);
			oSubDataRow[ChungguEachMonthInfoList.CHUNGGU.ColumnName]      = Convert.ToString(lngCHUNGGU);
			oSubDataRow[ChungguEachMonthInfoList.GRADECGAEK.ColumnName]   = Convert.ToString(lngGRADE);
			oSubDataRow[ChungguEachMonthInfoList.GUNSU.ColumnName]        = Convert.ToString(lngGUNSU);
			m_ChungguEachMonthInfoList.DataTable.Rows.Add(oSubDataRow);
		}

		/// <summary>
		/// Looks up the hospital STEP for the current user and sets AUTH on the STATAUTH row with
		/// COLID 552 to 0 when STEP is nonzero, otherwise to 1. Any failure, including no matching
		/// row, is swallowed and leaves STATAUTH unchanged.
		/// </summary>
		public static void YoyangStep()
		{
			try
			{
				string UserID = m_Condi.UserId;

				OdbcDataReader YoyangStepDataReader = null;
				// Apostrophes in the user id are doubled so the id stays inside its quoted
				// literal; a null id becomes an empty string.
				YoyangStepDataReader = YSRConnect.YSRExecuteReader("SELECT H.STEP FROM HOSINFO H, USERINFO U WHERE H.YOYANGNUM = U.YOYANGNUM AND U.USERID = '"+(UserID ?? string.Empty).Replace("'", "''")+"'");

				// Only the first row is read.
				YoyangStepDataReader.Read();
				
				int YoyangStep = YoyangStepDataReader.GetInt32(0); // 필드 인덱스는 0로 시작합니다.
		
				if(YoyangStep != 0)
				{
					YSRConnect.YSRExecuteNonQuery(@"UPDATE STATAUTH SET AUTH = 0 WHERE COLID = 552 ");				
				}
				else
				{
					YSRConnect.YSRExecuteNonQuery(@"UPDATE STATAUTH SET AUTH = 1 WHERE COLID = 552 ");				
				}


			}
			catch
			{
			}
		}
	}
	#endregion
	#region 청구점검주별자료 정보
	/// <summary>
	/// Weekly counterpart of ChungguEachMonthInfoList, with WEEK as the key column, the table name
	/// "EachWeekInfo" and the caption "실제청구액" for CHUNGGU.
	/// </summary>
	public class ChungguEachWeekInfoList :UBDataTableInfo
	{
		public static string TableName		 = "EachWeekInfo";
        public static UBColumnInfo WEEK		 		    = new UBColumnInfo (@"WEEK",		    @"System.String",		true);
        public static UBColumnInfo JINRYOBI		 		= new UBColumnInfo(@"JINRYOBI",			@"System.Double",		true);
        public static UBColumnInfo BONIN				= new UBColumnInfo(@"BONIN",			@"System.Double",		true);
        public static UBColumnInfo CHUNGGU		 		= new UBColumnInfo(@"CHUNGGU",			@"System.Double",		true);
        public static UBColumnInfo GRADECGAEK		 	= new UBColumnInfo(@"GRADECGAEK",		@"System.Double",		true);
        public static UBColumnInfo GUNSU				= new UBColumnInfo(@"GUNSU",			@"System.Int32",		true);
		private YSRStatSearchCondi m_Condi = null;

		private string m_IniFile = string.Empty;

		public ChungguEachWeekInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null) 
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				if(m_DataTable != null) SetColInfo();
			}
		}
		public ChungguEachWeekInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName) 
				m_DataTable = aDataSet.Tables[aIndex];
		}

		public ChungguEachWeekInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
				m_DataTable = aDataSet.Tables[aTableName];
		}

		private void SetColInfo()
		{
			#region 1. 컬럼 정보 Setting

			System.Text.StringBuilder sbPosValue = new System.Text.StringBuilder(512);
			string sLIntPosValue = string.Empty;
			string sPos = string.Empty;
			int iPosIndex = -1;
			bool bPosFlag = false;
			// Uses the same OneGrid section and StatId plus "_POSITION" key as the monthly table,
			// so both read one shared list.
			CiniMgr.GetPrivateProfileString("OneGrid",
											m_Condi.StatId.ToString() + "_POSITION",
											@"",
											sbPosValue,
											512,
											m_IniFile);

			sLIntPosValue = sbPosValue.ToString();

			while(sLIntPosValue != "")
			{
				iPosIndex = sLIntPosValue.IndexOf(@" ", 0, sLIntPosValue.Length);
				if(iPosIndex != -1)
				{
					sPos = sLIntPosValue.Substring(0, iPosIndex);
					sLIntPosValue = sLIntPosValue.Remove(0, iPosIndex).Trim();
				}
				else
				{
					sPos = sLIntPosValue;
					sLIntPosValue = @"";
				}

				if(WEEK.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(WEEK.ColumnName, Type.GetType(WEEK.DataType));
				}
				else if(GUNSU.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(GUNSU.ColumnName, Type.GetType(GUNSU.DataType));
				}
				else if(JINRYOBI.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(JINRYOBI.ColumnName, Type.GetType(JINRYOBI.DataType));
				}
				else if(BONIN.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(BONIN.ColumnName, Type.GetType(BONIN.DataType));
				}
				else if(CHUNGGU.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
				}
				else if(GRADECGAEK.ColumnName == sPos)
				{
					m_DataTable.Columns.Add(GRADECGAEK.ColumnName, Type.GetType(GRADECGAEK.DataType));
				}

				// As in the monthly table, any token sets the flag, so the default layout applies
				// only to an empty INI value.
				bPosFlag = true;
			}

			if(!bPosFlag)
			{
				m_DataTable.Columns.Add(WEEK.ColumnName,		System.Type.GetType(WEEK.DataType));
				m_DataTable.Columns.Add(GUNSU.ColumnName,		System.Type.GetType(GUNSU.DataType));
				m_DataTable.Columns.Add(JINRYOBI.ColumnName,	System.Type.GetType(JINRYOBI.DataType));
				m_DataTable.Columns.Add(BONIN.ColumnName,		System.Type.GetType(BONIN.DataType));
				m_DataTable.Columns.Add(CHUNGGU.ColumnName,		System.Type.GetType(CHUNGGU.DataType));
				m_DataTable.Columns.Add(GRADECGAEK.ColumnName,	System.Type.GetType(GRADECGAEK.DataType));
			}
			#endregion
		}


		/// <summary>
		/// Matches captions by name, so any column order works; unknown columns get an empty
		/// caption.
		/// </summary>
		public override void SetColsCaption()
		{
			for(int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				
				DataColumn oColumn = m_DataTable.Columns[i];
				if(oColumn.ColumnName == WEEK.ColumnName)
				{
					oColumn.Caption = "주";
				}
				else if(oColumn.ColumnName == JINRYOBI.ColumnName)
				{
					oColumn.Caption = "총진료비";
				}
				else if(oColumn.ColumnName == BONIN.ColumnName)
				{
					oColumn.Caption = "본인부담금";
				}
				else if(oColumn.ColumnName == CHUNGGU.ColumnName)
				{
					oColumn.Caption = "실제청구액";
				}
				else if(oColumn.ColumnName == GRADECGAEK.ColumnName)
				{
					oColumn.Caption = "차등청구액";
				}
                else if(oColumn.ColumnName == GUNSU.ColumnName)
				{
					oColumn.Caption = "건수";
				}
				else
				{
					oColumn.Caption = "";
				}
			}
		}

		/// <summary>
		/// 행에서 특정 필드명의 값을 확인한다.
		/// </summary>		
		public bool IsExistRowValue(string aField, string aValue)
		{
			// Linear scan comparing the trimmed string form of each cell in aField with aValue.
			for(int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue) return true;
			}

			return false;
		}
	}
	#endregion
}
