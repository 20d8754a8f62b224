/*
 * Builds and runs a statistics query from a shared search-condition object, fills one table in a
 * private DataSet and binds that table to a C1FlexGrid. The constructor works out the ini file
 * path, the start year and a month filter, and turns an optional "code|name" sub query into SQL
 * conditions. ExecuteLoad and ExecuteLoadSub both call LoadData. LoadData builds a grouped summary
 * query when there is no sub query and a per-row detail query when there is one. Both entry points
 * then hide the columns the user has no right to see and apply column widths read from the ini
 * file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Text;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class ChungguDisManager
	{
		/// <summary>
		/// With this overload m_SubQuery is empty, so LoadData builds the grouped summary query;
		/// aFilter is not stored here.
		/// </summary>
		public ChungguDisManager( YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter )
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			m_Filter = string.Empty;
			InitDataValue();
		}
		/// <summary>
		/// aSubQuery is expected as "code|name", and a non-empty value switches LoadData to the
		/// detail query.
		/// </summary>
		public ChungguDisManager( YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter )
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_Filter = aFilter;
			InitDataValue();
		}

		#region 선언부
		private ChungguDisInfoList m_ChungguDisInfoList;
		private DataSet m_DataSet;
		private string m_IniFile = string.Empty;

		private string m_SubQuery = string.Empty;
		private string m_Filter = string.Empty;

		private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
		private YSRComClass.YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Name given to the DataSet; the grid is bound to this DataSet, with DataMember set to the
		/// list's table name.
		/// </summary>
		private static string m_DataSetName = "CgDisInfoSet";
		/// <summary>
		/// Every table name that LoadData resolves is built from this year alone.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		private string aDuration;
		/// <summary>
		/// Set when the condition covers a whole year; the summary query reads it to choose its
		/// month filter.
		/// </summary>
		private bool m_isYear;
		#endregion

		#region 프로퍼티 
		public ChungguDisInfoList ChungguDisInfoList
		{
			get { return m_ChungguDisInfoList; }
		}
		public DataSet DataSet
		{
			get { return m_DataSet; }
		}
		#endregion 

		#region 생성.소멸
		private void InitDataValue()
		{
			// Drops the last folder of the startup path but keeps the trailing backslash, e.g.
			// "C:\App\bin" gives "C:\App\", then appends the ini's relative path.
			int Index = System.Windows.Forms.Application.StartupPath.LastIndexOf( "\\", System.Windows.Forms.Application.StartupPath.Length );
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove( Index + 1, System.Windows.Forms.Application.StartupPath.Length - Index - 1 ) ;
			m_IniFile += "windows\\FStat_C.ini";
			m_DataSet = new DataSet( m_DataSetName );
			// The list shares m_DataSet and m_Condi, so later clears and fills through the list
			// change the table the grid shows.
			m_ChungguDisInfoList = new ChungguDisInfoList( m_DataSet, m_Condi, m_IniFile );

			aStartYear = Convert.ToDateTime( m_Condi.StartDate ).Year;
			aEndYear   = Convert.ToDateTime( m_Condi.EndDate ).Year;

			// A year-long condition matches all twelve months; otherwise only the month of
			// StartDate is kept, passed through UBString.QuotedStr.
			if ( m_Condi.Duration == enDuration.년 )
			{
				m_isYear = true;
				// The text begins with "AND" so it can be appended after other conditions; the
				// detail query strips that word before using it right after WHERE.
				aDuration = "AND JRMM IN (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12) ";
			}
			else
			{
				m_isYear = false;
				aDuration = "AND JRMM = " + UBString.QuotedStr( Convert.ToDateTime( m_Condi.StartDate ).Month.ToString() ) + " ";
			}

			if ( m_SubQuery != string.Empty ) 
			{
				// Input without a '|' leaves only one element, so reading index 1 throws
				// IndexOutOfRangeException.
				string[] aSubQuery = m_SubQuery.Split( new char[] { '|' } );

				// From here on m_SubQuery holds SQL conditions on the bare names SCODE and KNAME.
				// LoadData rewrites these names to the joined table's columns.
				m_SubQuery = "AND SCODE = " + UBString.QuotedStr( aSubQuery[ 0 ] ) + " ";
				m_SubQuery = m_SubQuery + "AND KNAME = " + UBString.QuotedStr( aSubQuery[ 1 ] ) + " ";
				m_Filter   = string.Empty;
			}

		}
		#endregion

		#region 메소드
		/// <summary>
		/// Loads the summary result and binds it to the grid. A column is shown only if it is one
		/// of the summary columns and the authority table has a row with AUTH "1" and COL equal to
		/// its name. Returns the filled table, or an empty new table if the load failed.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable aDataTable = new DataTable();
			DataTable aAuth = new DataTable();

			if ( LoadData() ) 
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = ChungguDisInfoList.DataTable.TableName;

				aDataTable = ChungguDisInfoList.DataTable;
				aAuth = YSRQueryCom.GetColumnAuth( m_Condi );

				if ( aDataTable.Columns.Count > 0 ) 
				{
					for ( int i = 0; i < aDataTable.Columns.Count; i++  ) 
					{
						DataColumn aCol = aDataTable.Columns[ i ] as DataColumn;

						// Every column starts hidden and read-only; the authority check below is
						// the only thing that makes a column visible.
						m_Grid.Cols[ i ].AllowEditing = false;
						m_Grid.Cols[ i ].Caption = aCol.Caption;
						m_Grid.Cols[ i ].Visible = false;

						// The total and average columns get right alignment and thousands
						// separators, e.g. 12345 shows as "12,345".
						if ( aCol.ColumnName == ChungguDisInfoList.SUMJINRYOBI.ColumnName || aCol.ColumnName == ChungguDisInfoList.AVGJINRYOBI.ColumnName )
						{
							m_Grid.Cols[ i ].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[ i ].Format = "#,##0";
						}

						if ( aCol.ColumnName == ChungguDisInfoList.KNAME.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.SCODE.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.CNTSCODE.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.SUMJINRYOBI.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.AVGOPDCNT.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.AVGJINRYOBI.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.AVGTUYAKDAY.ColumnName )
						{
							for ( int j = 0; j < aAuth.Rows.Count; j++ ) 
							{
								DataRow aRow = aAuth.Rows[ j ] as DataRow;

								if ( aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName ) 
								{
									m_Grid.Cols[ i ].Visible = true;

									break;
								}
							}
						}
					}
				}
			}

			string sWidths = string.Empty;
			int    nWidth  = 0;
			StringBuilder sb_value = new System.Text.StringBuilder( 512 );

			// Widths come from section "TwoGrid", key "<StatId>_WIDTH". The default "NoData" marks
			// a missing key, and then the grid keeps its own widths.
			CiniMgr.GetPrivateProfileString( "TwoGrid", 
				m_Condi.StatId.ToString() + "_WIDTH", "NoData",  sb_value, 512, m_IniFile ); 
			sWidths = sb_value.ToString(); 

			if ( sWidths != "NoData" && sWidths.Trim() != string.Empty )
			{
				for ( int i = 0; i < aDataTable.Columns.Count; i++ )
				{
					// Widths are space-separated and taken one per column, left to right. For "80
					// 120 60": column 0 gets 80 and "120 60" remains; column 1 gets 120 and "60"
					// remains; column 2 finds no space and gets 60. Any further columns reuse 60.
					// A non-numeric entry makes Convert.ToInt32 throw FormatException.
					int nPos = sWidths.IndexOf( " ", 0 , sWidths.Length );
					if( nPos != -1)
					{
						nWidth = Convert.ToInt32( sWidths.Substring( 0 , nPos ) );
						sWidths = sWidths.Remove( 0 , nPos ).Trim();
					}
					else
					{
						nWidth = Convert.ToInt32( sWidths );
					}

					m_Grid.Cols[ i ].Width = nWidth;
				}
			}

			// This looks up the KNAME column by name, so that column must exist in the grid. The
			// step runs even when LoadData returned false.
			m_Grid.Cols[ ChungguDisInfoList.KNAME.ColumnName ].Style.BackColor = System.Drawing.Color.LemonChiffon;
			m_Grid.Cols[ ChungguDisInfoList.KNAME.ColumnName ].TextAlign = TextAlignEnum.GeneralCenter ;

			return aDataTable;
		}
		/// <summary>
		/// Same binding and authority logic as ExecuteLoad, but for the per-row detail columns. The
		/// ini widths are applied only when the load succeeded, and no name-column styling is done.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable aDataTable = new DataTable();
			DataTable aAuth = new DataTable();

			if ( LoadData() ) 
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = ChungguDisInfoList.DataTable.TableName;

				aDataTable = ChungguDisInfoList.DataTable;
				aAuth = YSRQueryCom.GetColumnAuth( m_Condi );

				if ( aDataTable.Columns.Count > 0 ) 
				{
					for ( int i = 0; i < aDataTable.Columns.Count; i++  ) 
					{
						DataColumn aCol = aDataTable.Columns[ i ] as DataColumn;

						m_Grid.Cols[ i ].AllowEditing = false;
						m_Grid.Cols[ i ].Caption = aCol.Caption;
						m_Grid.Cols[ i ].Visible = false;

						// JINRYOBI and CHUNGGU are the numeric columns here; they get right
						// alignment and a "#,##0" format.
						if ( aCol.ColumnName == ChungguDisInfoList.JINRYOBI.ColumnName || 
							aCol.ColumnName == ChungguDisInfoList.CHUNGGU.ColumnName )
						{
							m_Grid.Cols[ i ].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[ i ].Format = "#,##0";
						}

						if ( aCol.ColumnName == ChungguDisInfoList.CNO.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.PATIENT.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.JJGUBUN.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.AUDEPT.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.UCODE.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.JINRYOBI.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.CHUNGGU.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.SERIAL.ColumnName ||
							aCol.ColumnName == ChungguDisInfoList.TOTSERIAL.ColumnName )
						{
							for ( int j = 0; j < aAuth.Rows.Count; j++ ) 
							{
								DataRow aRow = aAuth.Rows[ j ] as DataRow;

								if ( aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName ) 
								{
									m_Grid.Cols[ i ].Visible = true;
									break;
								}
							}
						}
					}
				}

				string sWidths = string.Empty;
				int    nWidth  = 0;
				StringBuilder sb_value = new System.Text.StringBuilder( 512 );

				// Uses the same section and key as ExecuteLoad, so both the summary grid and the
				// detail grid share one stored width list for a given StatId.
				CiniMgr.GetPrivateProfileString( "TwoGrid", 
					m_Condi.StatId.ToString() + "_WIDTH", "NoData",  sb_value, 512, m_IniFile ); 
				sWidths = sb_value.ToString(); 

				if ( sWidths != "NoData" && sWidths.Trim() != string.Empty )
				{
					for ( int i = 0; i < aDataTable.Columns.Count; i++ )
					{
						int nPos = sWidths.IndexOf( " ", 0 , sWidths.Length );
						if( nPos != -1 )
						{
							nWidth = Convert.ToInt32( sWidths.Substring( 0 , nPos ) );
							sWidths = sWidths.Remove( 0 , nPos ).Trim();
						}
						else
						{
							nWidth = Convert.ToInt32( sWidths );
						}

						m_Grid.Cols[ i ].Width = nWidth;
					}
				}
			}

			return aDataTable;
		}
		/// <summary>
		/// Builds the SQL from the condition and fills the list's table. It returns false only when
		/// m_DataSet is null.
		/// </summary>
		private bool LoadData()
		{
			string query = null;

			if ( m_DataSet != null ) 
			{
				// The label strings in AddVal1 and AddVal2 are replaced by numeric codes on the
				// shared condition itself. A second call finds codes already in place and leaves
				// them as they are. An AddVal2 that matches no case and is not numeric makes
				// Convert.ToInt32 below throw.
				if ( m_Condi.AddVal1 == "주상병" ) 
				{
					m_Condi.AddVal1 = "0";
				}
				else if ( m_Condi.AddVal1 == "상병" ) 
				{
					m_Condi.AddVal1 = "1";
				}

				switch( m_Condi.AddVal2 ) 
				{
					case "보험외래":
						m_Condi.AddVal2 = "0";
						break;
					case "보호외래":
						m_Condi.AddVal2 = "1";
						break;
					case "보험입원":
						m_Condi.AddVal2 = "2";
						break;
					case "보호입원":
						m_Condi.AddVal2 = "3";
						break;
					case "산재전체":
						m_Condi.AddVal2 = "4";
						break;
					case "산재외래":
						m_Condi.AddVal2 = "5";
						break;
					case "산재입원":
						m_Condi.AddVal2 = "6";
						break;
					case "자동차보험":
						m_Condi.AddVal2 = "7";
						break;
				}
	
				string sNormalTable  = string.Empty;
				string sDisTable     = string.Empty;
				bool   bExistPsyYear = false;
				int    nLoopCount    = 1;

				//정신신체의학과 테이블 유무 체크
				bExistPsyYear = YSRBohumTable.GetPsy();

				// A non-empty sub query means the detail path: one row per record matching the
				// chosen code and name.
				if ( m_SubQuery != string.Empty ) 
				{
					sNormalTable = YSRBohumTable.CGNormalTable( aStartYear.ToString(), Convert.ToInt32( m_Condi.AddVal2 ), m_Condi.UserId );
					sDisTable    = YSRBohumTable.CGDisTable( aStartYear.ToString(), Convert.ToInt32( m_Condi.AddVal2 ), m_Condi.UserId );

					// nLoopCount starts at 1 and can grow to 2 inside the loop. When a second pass
					// is needed, it repeats the same SELECT against other tables, joined with
					// UNION ALL.
					for ( int n = 1; n <= nLoopCount; n++ )
					{
						// query starts as null; string concatenation treats null as empty, so the
						// first += yields just "SELECT ".
						query += "SELECT ";
						query += "BMNOR.CNO, ";
						query += "BMNOR.PATIENT, ";
						query += "( ";
						query += "CASE BMNOR.JJGUBUN ";
						query += "WHEN 2 THEN '정률' ";
						query += "WHEN 3 THEN '정액' ";
						query += "WHEN 4 THEN '정액' ";
						query += "END ";
						query += ") AS JJGUBUN, ";
						query += "BMNOR.UDEPT, ";
						query += "GetUDeptToHan(BMNOR.UDEPT) AS AUDEPT, ";
						query += "BMNOR.UCODE, ";

						// For codes "0" and "2" the TOTUNDER100 and CHUNGGUUNDER100 amounts are
						// added into the reported totals; all other codes report the plain
						// columns.
						switch( m_Condi.AddVal2 ) 
						{
							case "0":
							case "2":
								query += "(BMNOR.JINRYOBI + BMNOR.TOTUNDER100) AS JINRYOBI, ";
								query += "(BMNOR.CHUNGGU + BMNOR.CHUNGGUUNDER100) AS CHUNGGU, ";
								break;
							default:
								query += "(BMNOR.JINRYOBI) AS JINRYOBI, ";
								query += "(BMNOR.CHUNGGU) AS CHUNGGU, ";
								break;
						}
						
						query += "BMNOR.SERIAL, ";
						query += "BMNOR.TOTSERIAL ";
						query += "FROM ";
						query +=  sNormalTable + " BMNOR ";
						query +=  "INNER JOIN " + sDisTable + " BMDIS ";
						query += "ON BMNOR.JRMM = BMDIS.JRMM ";
						query += "AND BMNOR.ONO = BMDIS.ONO ";
						query += "LEFT OUTER JOIN DISEACODE DC ";
						query += "ON BMDIS.DISCODE = DC.UCODE ";
						query += "WHERE ";
						// Turns the stored month filter into the first WHERE condition. For
						// example, "AND JRMM = <month> " becomes "  BMNOR.JRMM = <month> ".
						query += aDuration.Replace( "AND", " " ).Replace( "JRMM", "BMNOR.JRMM" );
						
						// Each AddVal2 code fixes an ADMOPD value and/or a UDEPT set. Codes "4"
						// and "7" filter on UDEPT only, and an unknown code adds no filter.
						switch( m_Condi.AddVal2 ) 
						{
							case "0":
								query += "AND BMNOR.ADMOPD = 1 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 1 ";
								query += "OR BMNOR.UDEPT = 2 ";
								query += ") ";
								break;
							case "1":
								query += "AND BMNOR.ADMOPD = 1 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 3 ";
								query += "OR BMNOR.UDEPT = 4 ";
								query += ") ";
								break;
							case "2":
								query += "AND BMNOR.ADMOPD = 0 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 1 ";
								query += "OR BMNOR.UDEPT = 2 ";
								query += ") ";
								break;
							case "3":
								query += "AND BMNOR.ADMOPD = 0 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 3 ";
								query += "OR BMNOR.UDEPT = 4 ";
								query += ") ";
								break;
							case "4":
								query += "AND BMNOR.UDEPT = 6 ";
								break;
							case "5":
								query += "AND BMNOR.ADMOPD = 1 ";
								query += "AND BMNOR.UDEPT = 6 ";
								break;
							case "6":
								query += "AND BMNOR.ADMOPD = 0 ";
								query += "AND BMNOR.UDEPT = 6 ";
								break;
							case "7":
								query += "AND BMNOR.UDEPT = 5 ";
								break;
						}

						// AddVal1 "0" keeps only disease rows with DONO = 1; AddVal1 "1" keeps all
						// of them.
						if ( m_Condi.AddVal1 == "0" ) 
						{
							query += "AND BMDIS.DONO = 1 ";
						}
						
						// Points the sub query's bare names at the DISEACODE alias, e.g. "AND
						// SCODE = x" becomes "AND DC.DISCODE = x".
						query += m_SubQuery.Replace( "SCODE", "DC.DISCODE" ).Replace( "KNAME", "DC.KNAME" );

						// For codes "1" and "3", when GetPsy reports the extra tables exist, the
						// table names switch to those tables. On the first pass only, "UNION ALL"
						// is added and one more pass is scheduled. The second pass has n = 2, so
						// no further union is added.
						if ( m_Condi.AddVal2 == "1" || m_Condi.AddVal2 == "3"  )
						{
							if ( bExistPsyYear ) 
							{
								sNormalTable = YSRBohumTable.CGJNormalTable( aStartYear.ToString(), 1, m_Condi.UserId );
								sDisTable  = YSRBohumTable.CGJDisTable( aStartYear.ToString(), 1, m_Condi.UserId );

								if ( n == 1 ) 
								{
									query += "UNION ALL ";
									nLoopCount = nLoopCount + 1;
								}
									
							}
						}
					}
				}
				else
				{
					// No sub query: the summary path, one row per disease code and name with
					// counts and averages.
					sNormalTable = YSRBohumTable.CGNormalTable( aStartYear.ToString(), Convert.ToInt32( m_Condi.AddVal2 ), m_Condi.UserId );
					sDisTable    = YSRBohumTable.CGDisTable( aStartYear.ToString(), Convert.ToInt32( m_Condi.AddVal2 ), m_Condi.UserId );

					for ( int n = 1; n <= nLoopCount; n++ )
					{
						query += "SELECT ";
						query += "BMDIS.SCODE, ";
						query += "DC.KNAME, ";
						query += "COUNT(BMDIS.SCODE) AS CNTSCODE, ";

						switch( m_Condi.AddVal2 ) 
						{
							case "0":
							case "2":
								query += "SUM(BMNOR.JINRYOBI + BMNOR.TOTUNDER100) AS SUMJINRYOBI, ";
								query += "AVG(BMNOR.JINRYOBI + BMNOR.TOTUNDER100) AS AVGJINRYOBI, ";
								break;
							default:
								query += "SUM(BMNOR.JINRYOBI) AS SUMJINRYOBI, ";
								query += "AVG(BMNOR.JINRYOBI) AS AVGJINRYOBI, ";
								break;
						}

						query += "AVG(BMNOR.OPDCNT) AS AVGOPDCNT, ";
						query += "AVG(BMNOR.TUYAKDAY) AS AVGTUYAKDAY ";
						query += "FROM ";
						query += sNormalTable + " BMNOR ";
						query += "INNER JOIN " + sDisTable + " BMDIS ";
						query += "ON BMNOR.ONO = BMDIS.ONO ";
						query += "AND BMNOR.JRMM = BMDIS.JRMM ";
						query += "LEFT OUTER JOIN DISEACODE DC ";
						query += "ON BMDIS.DISCODE = DC.UCODE ";
			
						// This gives the same month filter as aDuration, built here from m_isYear
						// instead.
						if (  ! m_isYear ) 
						{
							query += "WHERE ";
							query += "BMNOR.JRMM = " + UBString.QuotedStr( Convert.ToDateTime( m_Condi.StartDate ).Month.ToString() ) + " ";
						}
						else
						{
							query += "WHERE ";
							query += "BMNOR.JRMM IN (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12) ";
						}

						switch( m_Condi.AddVal2 ) 
						{
							case "0":
								query += "AND BMNOR.ADMOPD = 1 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 1 ";
								query += "OR BMNOR.UDEPT = 2 ";
								query += ") ";
								break;
							case "1":
								query += "AND BMNOR.ADMOPD = 1 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 3 ";
								query += "OR BMNOR.UDEPT = 4 ";
								query += ") ";
								break;
							case "2":
								query += "AND BMNOR.ADMOPD = 0 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 1 ";
								query += "OR BMNOR.UDEPT = 2 ";
								query += ") ";
								break;
							case "3":
								query += "AND BMNOR.ADMOPD = 0 ";
								query += "AND ( ";
								query += "BMNOR.UDEPT = 3 ";
								query += "OR BMNOR.UDEPT = 4 ";
								query += ") ";
								break;
							case "4":
								query += "AND BMNOR.UDEPT = 6 ";
								break;
							case "5":
								query += "AND BMNOR.ADMOPD = 1 ";
								query += "AND BMNOR.UDEPT = 6 ";
								break;
							case "6":
								query += "AND BMNOR.ADMOPD = 0 ";
								query += "AND BMNOR.UDEPT = 6 ";
								break;
							case "7":
								query += "AND BMNOR.UDEPT = 5 ";
								break;
						}

						if ( m_Condi.AddVal1 == "0" ) 
						{
							query += "AND BMDIS.DONO = 1 ";
						}
						// Grouping is per SCODE and KNAME. With the possible UNION ALL, a code can
						// appear once from each set of tables.
						query += "GROUP BY BMDIS.SCODE, DC.KNAME ";

						// Same second-pass rule as the detail path: codes "1" and "3" get a second
						// SELECT against the other tables when GetPsy found them.
						if ( m_Condi.AddVal2 == "1" || m_Condi.AddVal2 == "3"  )
						{
							if ( bExistPsyYear ) 
							{
								sNormalTable = YSRBohumTable.CGJNormalTable( aStartYear.ToString(), 1, m_Condi.UserId );
								sDisTable  = YSRBohumTable.CGJDisTable( aStartYear.ToString(), 1, m_Condi.UserId );

								if ( n == 1 ) 
								{
									query += "UNION ALL ";
									nLoopCount = nLoopCount + 1;
								}
							}
						}
					}

					// Placed after the loop, so it sorts the whole result, including any union, by
					// its second column, KNAME.
					query += "ORDER BY 2 ";
				}


				// Both the DataSet and the list's table are cleared, so a repeated load replaces
				// rows instead of adding to them.
				m_DataSet.Clear();
				m_ChungguDisInfoList.DataTable.Clear();

				YSRConnect.YSRExecuteFill( query , m_ChungguDisInfoList.DataTable );

				if ( m_ChungguDisInfoList.Count >= 0 ) 
				{
					// Captions are set after the fill; the Execute methods copy them into the grid
					// headers.
					m_ChungguDisInfoList.SetColsCaption();
					return true;
				}
			}

			return false;
		}
		#endregion


	}
}
