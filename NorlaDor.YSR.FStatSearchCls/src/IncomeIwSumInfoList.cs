/*
 * Builds an inpatient income and length-of-stay summary with one row per patient-category code
 * plus a total row, and shows it in a C1FlexGrid. IncomeIwSumInfoList owns the "PATIENT"
 * DataTable, and the FStat_C.ini file sets which columns it has and in what order.
 * IncomeIwSumManager turns the search condition into SQL filter fragments once, at construction. A
 * load runs in a fixed order: LoadData builds a per-year UNION ALL query, and CombineQuery calls
 * SetDataRow to add nine zeroed rows with patient counts. CombineQuery then folds each query row
 * into the row whose index equals its UDEPT code and turns the sums into averages, after which
 * ExecuteLoad binds the grid and applies formats, permissions and ini widths.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	#region IncomeIwSumInfoList
	//==============================================================================================
	//
	// 금종별수입및재원일수
	//
	//==============================================================================================	

	
	public class IncomeIwSumInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Name of the table this class creates or attaches to; the index and name constructors
		/// only accept a table with this name.
		/// </summary>
		public static string TableName = "PATIENT";

		/// <summary>
		/// Column descriptors shared by both classes; only ColumnName and DataType are read here,
		/// to add columns, set captions and address cells.
		/// </summary>
		public static UBColumnInfo UDEPT		= new UBColumnInfo("UDEPT", "System.String",true);
		public static UBColumnInfo AVGIWDATE	= new UBColumnInfo("AVGIWDATE", "System.Double",true);
		public static UBColumnInfo AVGPAINCOME	= new UBColumnInfo("AVGPAINCOME", "System.Double",true);
		public static UBColumnInfo AVGDAYINCOME	= new UBColumnInfo("AVGDAYINCOME", "System.Double",true);
		public static UBColumnInfo SUMINCOME	= new UBColumnInfo("SUMINCOME", "System.Double",true);
		public static UBColumnInfo PACNT		= new UBColumnInfo("PACNT", "System.Int32",true);

		/// <summary>
		/// SetColInfo reads StatId from this condition to build its ini key.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		public string m_IniFile = string.Empty;

		#region IncomeIwSumInfoList Constructor
	//==============================================================================================
	//
	//				IncomeIwSumInfoList의	Constructors
	//
	//==============================================================================================
	
		public IncomeIwSumInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile):base()
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// With a null DataSet no table is created and SetColInfo does not run.
			if (aDataSet != null)
			{
				m_DataTable	= new DataTable(TableName);
				aDataSet.Tables.Add( m_DataTable) ;

				if( m_DataTable != null)
				{
					// Columns are added only on this path; the two attaching constructors reuse
					// whatever columns the existing table already has.
					SetColInfo();
				}
			}

		}

		public IncomeIwSumInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile):base()
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// A table at that index with another name leaves m_DataTable as the base constructor
			// set it; an index outside the collection throws.
			if(aDataSet != null &&  aDataSet.Tables[aIndex].TableName == TableName)
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}

		public IncomeIwSumInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile):base()
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// DataTableCollection returns null for a name it does not hold, so reading TableName
			// then throws.
			if(aDataSet != null &&  aDataSet.Tables[aTableName].TableName == TableName)
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}
		#endregion

		#region IncomeIwSumInfoList Functions
	//==============================================================================================
	//
	//				IncomeIwSumInfoList의		Functions
	//
	//==============================================================================================
		
		private void SetColInfo()
		{
			// Adds columns in the order given by key StatId_POSITION in section OneGrid, a
			// space-separated list of column names; "PACNT UDEPT" adds PACNT then UDEPT, and
			// unknown tokens are skipped. This order becomes the grid order, because ExecuteLoad
			// styles grid column i from data column i.
			StringBuilder m_Temp = new StringBuilder(512);

			string strRead = string.Empty;
			string strSubStr = string.Empty;
			int n = -1;
			bool bCheck = false;

			// ini에서 Pos정보 읽기
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", m_Temp, 512, this.m_IniFile);
			// A missing key yields the "" default, so the loop is skipped and bCheck stays false.
			strRead = m_Temp.ToString();

			while ( strRead != "" )
			{
				n = strRead.IndexOf(" ", 0, strRead.Length);

				if ( n != -1 )
				{
					strSubStr = strRead.Substring(0, n);
					// Only the token is removed; Trim then drops the separator and any extra
					// spaces, so the next IndexOf finds the next token.
					strRead = strRead.Remove(0, n).Trim();
				}
				else
				{
					strSubStr = strRead;
					strRead = "";
				}

				if ( UDEPT.ColumnName == strSubStr ) /*환자구분*/
				{
					m_DataTable.Columns.Add( UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType) );
				}
				else if ( AVGIWDATE.ColumnName == strSubStr ) /*평균재원일수*/
				{
					m_DataTable.Columns.Add( AVGIWDATE.ColumnName, System.Type.GetType(AVGIWDATE.DataType) );
				}
				else if ( AVGPAINCOME.ColumnName == strSubStr ) /*1인당평균수입*/
				{
					m_DataTable.Columns.Add( AVGPAINCOME.ColumnName, System.Type.GetType(AVGPAINCOME.DataType) );
				}
				else if ( AVGDAYINCOME.ColumnName == strSubStr ) /*1인당일일평균수입*/
				{
					m_DataTable.Columns.Add( AVGDAYINCOME.ColumnName, System.Type.GetType(AVGDAYINCOME.DataType) );
				}
				else if ( SUMINCOME.ColumnName == strSubStr ) /*입원총수입*/
				{
					m_DataTable.Columns.Add( SUMINCOME.ColumnName, System.Type.GetType(SUMINCOME.DataType) );
				}
				else if ( PACNT.ColumnName == strSubStr ) /*환자수*/
				{
					m_DataTable.Columns.Add( PACNT.ColumnName, System.Type.GetType(PACNT.DataType) );
				}
				// Set on every pass, even for an unmatched token, so a non-empty value with no
				// valid names leaves the table without columns. A name listed twice makes the
				// second Columns.Add throw DuplicateNameException, and SetDataRow later writes all
				// six columns by name, so each must be present.
				bCheck = true;
			}

			// 만약 읽혀진 Pos정보가 없다면...
			if ( !bCheck )
			{
				// Used only when the ini gives nothing: all six columns in declaration order.
				m_DataTable.Columns.Add( UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType) ); /*환자구분*/
				m_DataTable.Columns.Add( AVGIWDATE.ColumnName, System.Type.GetType(AVGIWDATE.DataType) ); /*평균재원일수*/
				m_DataTable.Columns.Add( AVGPAINCOME.ColumnName, System.Type.GetType(AVGPAINCOME.DataType) ); /*1인당평균수입*/
				m_DataTable.Columns.Add( AVGDAYINCOME.ColumnName, System.Type.GetType(AVGDAYINCOME.DataType) ); /*1인당일일평균수입*/
				m_DataTable.Columns.Add( SUMINCOME.ColumnName, System.Type.GetType(SUMINCOME.DataType) ); /*입원총수입*/
				m_DataTable.Columns.Add( PACNT.ColumnName, System.Type.GetType(PACNT.DataType) ); /*환자수*/
			}
		}
		/// <summary>
		/// Matches each column by name to its Korean caption; unrecognised columns get an empty
		/// caption. LoadData calls this after every fill, and ExecuteLoad copies the captions onto
		/// the grid.
		/// </summary>
		public override void SetColsCaption()
		{
			for( int i = 0; i < m_DataTable.Columns.Count; i++ )
			{
				DataColumn Col = m_DataTable.Columns[i];

				if( Col.ColumnName == UDEPT.ColumnName ) /*환자구분*/
				{
					Col.Caption = "환자구분";
				}
				else if( Col.ColumnName == AVGIWDATE.ColumnName ) /*평균재원일수*/
				{
					Col.Caption = "평균재원일수";
				}
				else if( Col.ColumnName == AVGPAINCOME.ColumnName ) /*1인당평균수입*/
				{
					Col.Caption = "1인당평균수입";
				}
				else if( Col.ColumnName == AVGDAYINCOME.ColumnName ) /*1인당일일평균수입*/
				{
					Col.Caption = "1인당일일평균수입";
				}
				else if( Col.ColumnName == SUMINCOME.ColumnName ) /*입원총수입*/
				{
					Col.Caption = "입원총수입";
				}
				else if( Col.ColumnName == PACNT.ColumnName ) /*환자수*/
				{
					Col.Caption = "환자수";
				}
				else
				{
					Col.Caption = "";
				}
			}
		}
		/// <summary>
		/// Linear scan that returns on the first row whose aField value, as a trimmed string,
		/// equals aValue exactly; aValue itself is not trimmed, and an aField not in the table
		/// throws from the row indexer.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for(int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

	}
	#endregion
	
	#region IncomeIwSumManager
	//==============================================================================================
	//
	// IncomeIwSum을 DAL에 반영하여 Data를 가져오도록 한다
	//
	//==============================================================================================
	public class IncomeIwSumManager
	{
		private IncomeIwSumInfoList	m_IncomeIwSumInfoList;

		private DataSet				m_DataSet;
		private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;
		private string m_IniFile = string.Empty;

		/// <summary>
		/// Appended verbatim after the other conditions in both queries and before GROUP BY, so it
		/// has to be empty or start with AND and end with a space, like the other fragments.
		/// </summary>
		private string m_Filter = string.Empty;
		private static string m_DataSetName = "IwSumInfoSet";
		/// <summary>
		/// Ward clause, empty when every ward is selected.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Bounds of the year loop in LoadData, which reads one set of per-year tables for each
		/// year.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		private string aSubCondi;
		/// <summary>
		/// Date-range clause shared by LoadData and SetDataRow so both queries count the same
		/// admissions period.
		/// </summary>
		private string aDuration;

		#region IncomeIwSumManager Constructor
	//==============================================================================================
	//
	//				IncomeIwSumInfo의	Constructors
	//
	//==============================================================================================

		public IncomeIwSumManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
		{
			// InitDataValue runs only here, so the filters are fixed for the manager's lifetime
			// and a changed condition needs a new manager.
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			this.InitDataValue();
		}
		#endregion

		#region IncomeIwSumManager Properties
	//==============================================================================================
	//
	//				IncomeIwSumInfo의 Properties
	//
	//==============================================================================================

		//## Collection ##
		public IncomeIwSumInfoList IncomeIwSumInfoList
		{
			get
			{
				return m_IncomeIwSumInfoList;
			}
		}
		public DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}
		#endregion

		#region IncomeIwSumManager Functions
	//==============================================================================================
	//
	//				IncomeIwSumInfo의	Functions
	//
	//==============================================================================================

		//## 최초실행때 정보 초기화
		private void InitDataValue()
		{
			// The ini sits beside the startup folder: for StartupPath C:\App\bin the last
			// backslash is at index 6, Remove keeps "C:\App\", and the result is
			// C:\App\windows\FStat_C.ini.
			int n = Application.StartupPath.LastIndexOf( "\\", Application.StartupPath.Length );
			m_IniFile = Application.StartupPath.Remove( n+1, Application.StartupPath.Length - n-1 );
			m_IniFile = m_IniFile + "windows\\FStat_C.ini";

			// Creating the list builds the PATIENT table and its columns, so m_IniFile must
			// already be set.
			m_DataSet = new DataSet(m_DataSetName);
			m_IncomeIwSumInfoList	= new IncomeIwSumInfoList(m_DataSet, m_Condi, m_IniFile);

			// Only the years are kept; LoadData queries one TSUNABI/JSI table pair per year, both
			// ends included.
			aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = System.Convert.ToDateTime(m_Condi.EndDate).Year;

			// Admission-date range inclusive at both ends; each part ends in a space so the next
			// fragment can follow directly.
			aDuration = "AND A.IWDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration = aDuration + "AND A.IWDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			// The first branch keeps clinic rooms listed in PCINFO under the YOYANGNUM of the
			// given user and subject; the next two compare JINRYOSIL or DOCTORUID directly to
			// SubValue; any other type adds no scope filter.
			if(m_Condi.Cli == enCli.진료과별)
			{
				aSubCondi = "AND A.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi = aSubCondi + "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if(m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND A.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if(m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND A.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}

			// "전체" disables the ward filter; any other value is matched against A.WARD.
			if(m_Condi.AddVal1 == "전체")
			{
				m_SubQuery = string.Empty;
			}
			else
			{
				m_SubQuery = "AND A.WARD = " + UBString.QuotedStr(m_Condi.AddVal1) + " ";
			}
		}

		//## Data를 DataAccessLogic로 넘겨준다.
		public DataTable ExecuteLoad()
		{
			// Returned as this empty, column-less table when LoadData fails, in which case the
			// width loop below does nothing.
			DataTable dataTable = new DataTable();
			DataTable dataTable2 = new DataTable();

			if (this.LoadData())
			{
				// DataMember picks the PATIENT table out of the bound DataSet.
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.IncomeIwSumInfoList.DataTable.TableName;

				dataTable = this.IncomeIwSumInfoList.DataTable;
				dataTable2 = YSRQueryCom.GetColumnAuth(m_Condi);

				if(dataTable.Columns.Count > 0)
				{
					for(int i = 0; i < dataTable.Columns.Count; i++)
					{
						DataColumn col = dataTable.Columns[i];
						// Every column starts read-only and hidden; only the permission check
						// below can show it.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = col.Caption;
						m_Grid.Cols[i].Visible = false;

						// Income columns get thousands separators and no decimals, so 1234567.8
						// displays as 1,234,568.
						if( col.ColumnName == IncomeIwSumInfoList.AVGPAINCOME.ColumnName 
							|| col.ColumnName == IncomeIwSumInfoList.AVGDAYINCOME.ColumnName 
							|| col.ColumnName == IncomeIwSumInfoList.SUMINCOME.ColumnName
							)
						{
							m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}	
						if( col.ColumnName == IncomeIwSumInfoList.AVGIWDATE.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "##.#0";
						}

						if(col.ColumnName == IncomeIwSumInfoList.UDEPT.ColumnName
							|| col.ColumnName == IncomeIwSumInfoList.AVGIWDATE.ColumnName
							|| col.ColumnName == IncomeIwSumInfoList.AVGPAINCOME.ColumnName 
							|| col.ColumnName == IncomeIwSumInfoList.AVGDAYINCOME.ColumnName 
							|| col.ColumnName == IncomeIwSumInfoList.SUMINCOME.ColumnName 
							|| col.ColumnName == IncomeIwSumInfoList.PACNT.ColumnName
							)
						{
							// A column is shown only if GetColumnAuth returns a row with AUTH "1"
							// and COL equal to its name; no such row keeps it hidden.
							for(int j = 0; j < dataTable2.Rows.Count; j++)
							{
								DataRow row = dataTable2.Rows[j];
								if(row["AUTH"].ToString() == "1" && row["COL"].ToString() == col.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}							
					}
				}
			}

			string strRead = string.Empty;
			int nWidth = 0;
			StringBuilder m_Temp = new StringBuilder(512);

			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", m_Temp, 512, this.m_IniFile);
			// Widths come from key StatId_WIDTH as space-separated integers applied to grid
			// columns 0, 1, 2… in turn; the "NoData" default marks a missing key.
			strRead = m_Temp.ToString();

			if(strRead != "NoData" && strRead.Trim() != "")
			{
				for ( int i = 0; i < dataTable.Columns.Count; i++ )
				{
					try
					{
						int n = strRead.IndexOf(" ", 0, strRead.Length);
						if (n != -1)
						{
							nWidth = System.Convert.ToInt32(strRead.Substring(0, n));
							strRead = strRead.Remove(0, n).Trim();
						}
						else
						{
							// The last token is never removed, so later columns reuse it: "80 120"
							// over four columns gives 80, 120, 120, 120. A non-integer token
							// throws before Remove, so it fails again for every later column,
							// which keep their widths.
							nWidth = System.Convert.ToInt32(strRead);
						}

						m_Grid.Cols[i].Width = nWidth;
					}
					catch
					{
					}
				}
			}

			// Runs whether or not LoadData succeeded, and looks the column up by name, so the grid
			// needs a UDEPT column.
			m_Grid.Cols[IncomeIwSumInfoList.UDEPT.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
			m_Grid.Cols[IncomeIwSumInfoList.UDEPT.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

			// The same table the grid is bound to, so later edits to it show in the grid.
			return dataTable;
		}

		//## DataGrid에 해당 쿼리의 데이타를 채운다.
		private bool LoadData()
		{
			// Starts null; C# concatenation treats null as empty, so the first += simply yields
			// its right side.
			string strQuery = null;

			if(m_DataSet != null)
			{
				// One SELECT per year joined by UNION ALL: 2022 to 2023 yields two SELECTs reading
				// TSUNABI2022/JSI2022, then TSUNABI2023/JSI2023. If the start year is after the
				// end year the loop does not run and only the ORDER BY clause remains.
				for(int i = aStartYear; i <= aEndYear;i++)
				{
					strQuery += "SELECT ";
					strQuery += "A.ADMNO, ";
					strQuery += "A.UDEPT, ";
					// Per admission and year, TSUM sums three amount columns over the TSUNABI rows
					// and JSCNT counts that admission's JSI rows, which CombineQuery adds up as
					// stay days.
					strQuery += "SUM(T.BONGY + T.CHUNGGU + T.BONNGY) AS TSUM, ";
					strQuery += "( ";
					strQuery += "SELECT ";
					strQuery += "COUNT(*) ";
					strQuery += "FROM ";
					strQuery += "JSI" + i.ToString() + " ";
					strQuery += "WHERE ";
					strQuery += "ADMNO = A.ADMNO ";
					strQuery += ") AS JSCNT ";
					strQuery += "FROM ";
					strQuery += "ADM A ";
					strQuery += "INNER JOIN TSUNABI" + i.ToString() + " T ";
					strQuery += "ON A.ADMNO = T.ADMNO ";
					strQuery += "WHERE ";
					strQuery += "A.STATE = 0 ";
					// Restricts to admissions whose doctor has the same YOYANGNUM as the current
					// user.
					strQuery += "AND A.DOCTORUID IN ( ";
					strQuery += "SELECT ";
					strQuery += "USERID ";
					strQuery += "FROM ";
					strQuery += "USERINFO ";
					strQuery += "WHERE ";
					strQuery += "YOYANGNUM = ( ";
					strQuery += "SELECT ";
					strQuery += "YOYANGNUM ";
					strQuery += "FROM ";
					strQuery += "USERINFO ";
					strQuery += "WHERE ";
					strQuery += "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					strQuery += ") ";
					strQuery += ") ";
					strQuery += aDuration;
					strQuery += aSubCondi;
					strQuery += m_SubQuery;
					strQuery += m_Filter;

					strQuery += "GROUP BY A.ADMNO, A.UDEPT ";
					// UNION ALL keeps duplicates, so an admission found in two year tables appears
					// once per year and CombineQuery adds both.
					if(i < aEndYear)
					{
						strQuery += "UNION ALL ";
					}
				}

				// A single ORDER BY after the last SELECT sorts the whole union.
				strQuery += "ORDER BY UDEPT  ";

				// Clearing first matters: SetDataRow appends nine rows each time, and CombineQuery
				// addresses rows by index 0–8.
				m_DataSet.Clear();
				this.m_IncomeIwSumInfoList.DataTable.Clear();

				this.CombineQuery(strQuery);

				if(m_IncomeIwSumInfoList.Count >= 0)
				{
					m_IncomeIwSumInfoList.SetColsCaption();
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
		/// Works in two passes over the rows from SetDataRow, which it calls first so they exist.
		/// Pass one adds each result's JSCNT into AVGIWDATE and TSUM into SUMINCOME of the matching
		/// row, so those columns briefly hold totals. Pass two divides them by PACNT to get
		/// averages, then the total row is filled from running sums.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			//## 각 Row들에 환자구분과 환자수를 넣어주는 작업
			SetDataRow();

			DataTable newDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			UBDataRowInfo ubDataRow;

			double nPAcnt = 0;
			double nTotalSum = 0;

			for(int i = 0; i < newDataTable.Rows.Count; i++)
			{
				DataRow newDataRow = newDataTable.Rows[i];

				// The numeric UDEPT code doubles as the row index, which works because SetDataRow
				// adds rows in code order 0–7.
				ubDataRow = m_IncomeIwSumInfoList.GetItem(System.Convert.ToInt32(newDataRow[IncomeIwSumInfoList.UDEPT.ColumnName]));

				ubDataRow.SetValue(IncomeIwSumInfoList.AVGIWDATE
					, System.Convert.ToString(System.Convert.ToDouble(newDataRow["JSCNT"]) 
					+ System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.AVGIWDATE)))
					);

				ubDataRow.SetValue(IncomeIwSumInfoList.SUMINCOME
					, System.Convert.ToString(System.Convert.ToDouble(newDataRow["TSUM"]) 
					+ System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.SUMINCOME)))
					);

				// nPAcnt accumulates JSCNT, the stay days over all categories, and nTotalSum the
				// income; both feed the total row.
				nPAcnt += System.Convert.ToDouble(newDataRow["JSCNT"]);
				nTotalSum += System.Convert.ToDouble(newDataRow["TSUM"]);
			}

			//## 평균계산
			for(int i = 0; i < 8; i++)
			{
				// Rows 0–7 only; row 8, the total, is computed separately below.
				ubDataRow = m_IncomeIwSumInfoList.GetItem(i);

				// A category with no days or no income keeps its zeros, which also avoids dividing
				// by a zero AVGIWDATE in AVGDAYINCOME.
				if(System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.AVGIWDATE)) == 0 || System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.SUMINCOME)) == 0)
				{
					continue;
				}

				// Order matters, because AVGDAYINCOME reads the values just written: PACNT 4, 20
				// days and 400000 income give 5 days, 100000 per patient and 100000 / 5 = 20000
				// per day.
				ubDataRow.SetValue(IncomeIwSumInfoList.AVGIWDATE
					, System.Convert.ToString(System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.AVGIWDATE)) 
					/ (System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.PACNT)) ))
					);

				ubDataRow.SetValue(IncomeIwSumInfoList.AVGPAINCOME
					, System.Convert.ToString(System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.SUMINCOME)) 
					/ (System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.PACNT)) ))
					);

				ubDataRow.SetValue(IncomeIwSumInfoList.AVGDAYINCOME
					, System.Convert.ToString(System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.AVGPAINCOME))					
					/ System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.AVGIWDATE)) )	
					);
			}

			// With no days or no income overall, the total row stays at zero.
			if(nPAcnt != 0 && nTotalSum != 0)
			{
				//## 합계계산
				ubDataRow = m_IncomeIwSumInfoList.GetItem(8);
		
				// Total row: days over all patients, income over all patients, income over days,
				// plus the income sum; its PACNT is the total count from SetDataRow.
				ubDataRow.SetValue(IncomeIwSumInfoList.AVGIWDATE
					, System.Convert.ToString(nPAcnt / System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.PACNT)))	
					);

				ubDataRow.SetValue(IncomeIwSumInfoList.AVGPAINCOME
					, System.Convert.ToString(nTotalSum / System.Convert.ToDouble(ubDataRow.GetValue(IncomeIwSumInfoList.PACNT)))
					);

				ubDataRow.SetValue(IncomeIwSumInfoList.AVGDAYINCOME
					, System.Convert.ToString(nTotalSum / nPAcnt)	
					);

				ubDataRow.SetValue(IncomeIwSumInfoList.SUMINCOME
					, System.Convert.ToString(nTotalSum)
					);
			}
		}

		//## 회원구분에 해당하는 쿼리를 넣어준다.
		private void SetDataRow()
		{
			// Adds the nine rows CombineQuery fills: rows 0–7 for UDEPT codes 0–7 and row 8 for
			// the total, each with its label, zeros in the four value columns and its admission
			// count from a grouped query using the same date, scope, ward and filter clauses.
			string strQuery = string.Empty;
			// Kept as strings so codes with no admissions keep "0"; index 8 collects the total.
			string[] arryPACount = {"0","0","0","0","0","0","0","0","0"};

			// Sql작성
			strQuery += "SELECT A.UDEPT, COUNT(A.ADMNO) AS PACNT FROM ADM A ";
			strQuery += "WHERE A.STATE = 0 ";
			strQuery += aDuration;
			strQuery += aSubCondi;
			strQuery += m_SubQuery;
			strQuery += m_Filter;
			strQuery += "GROUP BY A.UDEPT ORDER BY 1 ";

			OdbcDataReader	newDataReader = YSRConnect.YSRExecuteReader(strQuery);

			while(newDataReader.Read())
			{
				if(newDataReader["UDEPT"].ToString() == "0")
				{
					arryPACount[0] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "1")
				{
					arryPACount[1] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "2")
				{
					arryPACount[2] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "3")
				{
					arryPACount[3] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "4")
				{
					arryPACount[4] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "5")
				{
					arryPACount[5] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "6")
				{
					arryPACount[6] = newDataReader["PACNT"].ToString();
				}
				else if(newDataReader["UDEPT"].ToString() == "7")
				{
					arryPACount[7] = newDataReader["PACNT"].ToString();
				}
				// Every reader row adds to the total, including a UDEPT code outside 0–7 that has
				// no row of its own.
				arryPACount[8] = Convert.ToString(Convert.ToInt32(arryPACount[8]) + Convert.ToInt32(newDataReader["PACNT"]));
			}

			for(int i = 0; i < 9; i++)
			{
				string strUDEPT = string.Empty;
				string strPACount = "0";

				switch(i)
				{
					case 0:
						strUDEPT = "일반";
						strPACount = arryPACount[0];
						break;
					case 1:
						strUDEPT = "직장조합";
						strPACount = arryPACount[1];
						break;
					case 2:
						strUDEPT = "국민공단";
						strPACount = arryPACount[2];
						break;
					case 3:
						strUDEPT = "의료보호1종";
						strPACount = arryPACount[3];
						break;
					case 4:
						strUDEPT = "의료보호2종";
						strPACount = arryPACount[4];
						break;
					case 5:
						strUDEPT = "자보";
						strPACount = arryPACount[5];
						break;
					case 6:
						strUDEPT = "산재";
						strPACount = arryPACount[6];
						break;
					case 7:
						strUDEPT = "재해";
						strPACount = arryPACount[7];
						break;
					case 8:
						strUDEPT = "합계";
						strPACount = arryPACount[8];
						break;
					// Never reached, since i stays below 9.
					default:
						strPACount = arryPACount[8];
						break;
				}

				// Rows are appended in index order, so row i holds code i, the mapping
				// CombineQuery relies on.
				DataRow newDataRow = this.m_IncomeIwSumInfoList.DataTable.NewRow();

				newDataRow[IncomeIwSumInfoList.UDEPT.ColumnName] = strUDEPT;
				newDataRow[IncomeIwSumInfoList.AVGIWDATE.ColumnName] = "0";
				newDataRow[IncomeIwSumInfoList.AVGPAINCOME.ColumnName] = "0";
				newDataRow[IncomeIwSumInfoList.AVGDAYINCOME.ColumnName] = "0";
				newDataRow[IncomeIwSumInfoList.SUMINCOME.ColumnName] = "0";
				// The count is kept as text; the Int32 column converts it on assignment.
				newDataRow[IncomeIwSumInfoList.PACNT.ColumnName] = strPACount;

				this.m_IncomeIwSumInfoList.DataTable.Rows.Add(newDataRow);
			}

			YSRConnect.CloseYSRExecuteReader();
		}
		#endregion
	}
	#endregion
}
