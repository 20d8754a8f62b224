/*
 * Builds and runs a billing statistics query that either totals outpatient and inpatient amounts
 * per JBCOMPANYLIB group or lists per-patient rows for one group, then shows the result in a
 * C1FlexGrid. The constructors store the condition, grid and filter text, and InitDataValue
 * derives the INI path, year range and SQL fragments that every query builder reads. ExecuteLoad
 * (summary) or ExecuteLoadSub (detail) calls LoadData, which picks InQuery, OutQuery or both
 * according to m_Condi.OutIn, runs the SQL, and fills the IncomeJaboInfoList table through
 * CombineQuery or CombineQuery1, each adding a trailing total row. The Execute methods then bind
 * the grid and apply column visibility from GetColumnAuth and column widths from the INI file.
 * Whether m_SubQuery is empty after InitDataValue decides summary versus detail mode in every
 * step.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;	
using C1.Win.C1FlexGrid;
using System.Drawing;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class IncomeJaboManager
	{
		
		/// <summary>
		/// Wraps m_DataSet and owns the result DataTable; created in InitDataValue and refilled by
		/// each LoadData call.
		/// </summary>
		private IncomeJaboInfoList m_IncomeJaboInfoList;
		private DataSet m_DataSet;
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// First and last calendar years of the condition's date range; OutQuery and InQuery emit
		/// one SELECT per year in this inclusive range because the yearly tables carry the year as
		/// a name suffix.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// Extra WHERE fragment chosen from m_Condi.Cli and written against the JS alias; empty
		/// when Cli matches none of the three handled values.
		/// </summary>
		private string aSubCondi;
		/// <summary>
		/// Date-range WHERE fragment on JS.JSDATE with both ends inclusive; InQuery swaps the
		/// column for the admission table's date column.
		/// </summary>
		private string aDuration;

		/// <summary>
		/// Full path of the INI file that holds saved column widths; set in InitDataValue.
		/// </summary>
		private string m_IniFile = string.Empty;
		/// <summary>
		/// Summary constructor: m_SubQuery stays empty, so LoadData builds grouped totals.
		/// </summary>
		public IncomeJaboManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = string.Empty;

			this.InitDataValue();
		}

		/// <summary>
		/// Detail constructor: aSubQuery names one group ("합계", "기타" or a JB_NAME value), which
		/// InitDataValue turns into SQL; any non-empty value switches LoadData to per-patient rows.
		/// </summary>
		public IncomeJaboManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_Filter = aFilter;

			this.InitDataValue();
		}

		public IncomeJaboInfoList IncomeJaboInfoList
		{
			get { return this.m_IncomeJaboInfoList; }
		}

		public DataSet DataSet
		{
			get { return this.m_DataSet; }
		}


		/// <summary>
		/// After InitDataValue, empty means summary mode and any other value, even a single space,
		/// means detail mode; the text is appended into the WHERE clause of each detail SELECT.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Appended verbatim just before GROUP BY in each yearly SELECT, so it must be empty or a
		/// complete condition that starts with AND and ends with a space.
		/// </summary>
		private string m_Filter = string.Empty;
		private static string m_DataSetName = "JaboInfoSet";
		
		/// <summary>
		/// Must finish before any query is built, because InQuery and OutQuery read the years and
		/// fragments set here; each constructor calls it, so every manager gets its own fresh
		/// DataSet and list.
		/// </summary>
		private void InitDataValue()
		{
			
			// Example: a StartupPath of C:\App\Bin puts RootPos at the last backslash, Remove
			// keeps "C:\App\", and the INI path becomes C:\App\windows\FStat_C.ini.
			int RootPos = Application.StartupPath.LastIndexOf("\\",Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(RootPos+1, Application.StartupPath.Length-RootPos-1); ;
			m_IniFile += "windows\\FStat_C.ini";
			
			m_DataSet = new DataSet(m_DataSetName);
			this.m_IncomeJaboInfoList = new IncomeJaboInfoList(this.m_DataSet, m_Condi, m_IniFile);
			// Only the years pick tables; the exact dates go into aDuration. A range crossing one
			// year boundary yields two yearly SELECTs joined by one UNION ALL.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			
			aDuration  = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate)   + " ";

			// The first branch keeps JINRYOSIL values found as PCID in PCINFO rows whose YOYANGNUM
			// equals that of the USERINFO row with this user id and SUBJECT equal to SubValue; the
			// other two match SubValue directly against JINRYOSIL or DOCTORUID.
			if (m_Condi.Cli == enCli.진료과별)
			{
				aSubCondi  = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if (m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi  = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if (m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi  = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}

			// "합계" becomes a single space, keeping detail mode with no group condition so every
			// patient is listed; "기타" selects rows with no JBCOMPANYLIB match (JB_NAME NULL after
			// the LEFT JOIN); other text is compared with JB_NAME; empty stays empty.
			if (m_SubQuery == "합계")
			{
				m_SubQuery = " ";
			}
			else if (m_SubQuery != "")
			{
				if (m_SubQuery == "기타")
				{
					m_SubQuery = "AND JB.JB_NAME IS NULL ";
				}
				else
				{
					m_SubQuery = "AND JB.JB_NAME = " + UBString.QuotedStr(m_SubQuery) + " ";
				}
			}
		}

		/// <summary>
		/// Loads data and sets up the grid for the summary columns; returns the filled table, or a
		/// new empty table when LoadData returns false.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable dataTable    = new DataTable();
			DataTable resultTable  = new DataTable();
			if(this.LoadData())
			{		
				// The grid binds by table name, and grid column i is then assumed to match
				// DataTable column i in the loop below.
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.m_IncomeJaboInfoList.DataTable.TableName;

				dataTable = this.m_IncomeJaboInfoList.DataTable;
                // The returned rows carry AUTH and COL values that decide column visibility below.
                resultTable = YSR.YSRComClass.YSRQueryCom.GetColumnAuth(m_Condi);

				if (dataTable.Columns.Count > 0)
				{
					for(int i = 0; i < dataTable.Columns.Count; i++)
					{
						System.Data.DataColumn col = dataTable.Columns[i] ;
						m_Grid.Cols[i].AllowEditing= false;
						m_Grid.Cols[i].Caption = col.Caption;
						// Every column starts hidden; only the listed columns can be shown, and
						// only when a GetColumnAuth row has AUTH "1" and COL equal to the column
						// name.
						m_Grid.Cols[i].Visible = false;

						if (col.ColumnName == IncomeJaboInfoList.TOTJINRYOBI.ColumnName || 
							col.ColumnName == IncomeJaboInfoList.CHUNGGU.ColumnName || 
							col.ColumnName == IncomeJaboInfoList.BONNGY.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							// "#,##0" displays 1234567 as 1,234,567.
							m_Grid.Cols[i].Format = "#,##0";
						}
						if (col.ColumnName == IncomeJaboInfoList.PACNT.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
						}

						if (col.ColumnName == IncomeJaboInfoList.U_NAME.ColumnName 
							|| col.ColumnName == IncomeJaboInfoList.PACNT.ColumnName 
							|| col.ColumnName == IncomeJaboInfoList.TOTJINRYOBI.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.CHUNGGU.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.BONNGY.ColumnName)
						{
							for (int j = 0; j < resultTable.Rows.Count; j++)
							{
								System.Data.DataRow rtable = resultTable.Rows[j] ;
								if (rtable["AUTH"].ToString() == "1" && rtable["COL"].ToString() == col.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

				
			// Widths come from section TwoGrid, key "<StatId>_WIDTH", as space-separated integers;
			// "NoData" is the default when the key is absent, leaving widths unchanged. This runs
			// even after a failed load, when dataTable has no columns and the loop does nothing.
			string width = string.Empty;
			int iWidth = 0;
			StringBuilder buffer = new StringBuilder(512); 
			YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", 
				"NoData", buffer, 512, this.m_IniFile);
			width = buffer.ToString();
			if(width != "NoData" && width.Trim() != "")
			{
				for (int j = 0; j < dataTable.Columns.Count; j++)
				{
					// Each pass takes the leading number and trims it off: "80 120 60" gives 80,
					// 120, then 60. Once no space remains the last number is reused, so further
					// columns also get 60; a non-numeric token makes Convert.ToInt32 throw.
					int iPos = width.IndexOf(" ", 0, width.Length);
					if (iPos != - 1)
					{			
						iWidth = Convert.ToInt32(width.Substring(0, iPos));
						width = width.Remove(0, iPos).Trim();
					}
					else 
					{
						iWidth = Convert.ToInt32(width);
					}

					m_Grid.Cols[j].Width = iWidth;
				}
			}

			// Looked up by column name in the grid, and applied whatever LoadData returned.
			m_Grid.Cols[IncomeJaboInfoList.U_NAME.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[IncomeJaboInfoList.U_NAME.ColumnName].TextAlign = TextAlignEnum.LeftCenter;

			return dataTable;
		}	

		/// <summary>
		/// Detail counterpart of ExecuteLoad for per-patient columns; here widths are applied only
		/// after a successful load, and U_NAME gets no special styling.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable dataTable    = new DataTable();
			DataTable resultTable  = new DataTable();
			if(this.LoadData())
			{		
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.m_IncomeJaboInfoList.DataTable.TableName;

				dataTable = this.m_IncomeJaboInfoList.DataTable;
                resultTable = YSR.YSRComClass.YSRQueryCom.GetColumnAuth(m_Condi);

				if (dataTable.Columns.Count > 0)
				{
					for(int i = 0; i < dataTable.Columns.Count; i++)
					{
						System.Data.DataColumn col = dataTable.Columns[i] ;
						m_Grid.Cols[i].AllowEditing= false;
						m_Grid.Cols[i].Caption = col.Caption;
						m_Grid.Cols[i].Visible = false;

						if (col.ColumnName == IncomeJaboInfoList.TOTJINRYOBI1.ColumnName || 
							col.ColumnName == IncomeJaboInfoList.CHUNGGU1.ColumnName || 
							col.ColumnName == IncomeJaboInfoList.BONNGY1.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

						// Only these detail columns can become visible, under the same AUTH/COL
						// rule as ExecuteLoad.
						if (col.ColumnName == IncomeJaboInfoList.CNO.ColumnName 
							|| col.ColumnName == IncomeJaboInfoList.PATIENT.ColumnName 
							|| col.ColumnName == IncomeJaboInfoList.UNAME.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.PREGI.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.TEL.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.ADDRESS.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.TEL2.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.TOTJINRYOBI1.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.CHUNGGU1.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.BONNGY1.ColumnName
							|| col.ColumnName == IncomeJaboInfoList.GUBUN.ColumnName)
						{
							for (int j = 0; j < resultTable.Rows.Count; j++)
							{
								System.Data.DataRow rtable = resultTable.Rows[j] ;
								if (rtable["AUTH"].ToString() == "1" && rtable["COL"].ToString() == col.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}

				
				string width = string.Empty;
				int iWidth = 0;
				StringBuilder buffer = new StringBuilder(512); 
				YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", 
					"NoData", buffer, 512, this.m_IniFile);
				width = buffer.ToString();
				if(width != "NoData" && width.Trim() != "")
				{
					for (int j = 0; j < dataTable.Columns.Count; j++)
					{
						int iPos = width.IndexOf(" ", 0, width.Length);
						if (iPos != - 1)
						{			
							iWidth = Convert.ToInt32(width.Substring(0, iPos));
							width = width.Remove(0, iPos).Trim();
						}
						else 
						{
							iWidth = Convert.ToInt32(width);
						}

						m_Grid.Cols[j].Width = iWidth;
					}
				}
			}
			return dataTable;
		}	

		/// <summary>
		/// Builds one SQL statement for m_Condi.OutIn: All unions the inpatient and outpatient
		/// parts, In uses only InQuery, any other value only OutQuery. Returns false when m_DataSet
		/// is null.
		/// </summary>
		private bool LoadData()
		{	
			// Starts null; C# string concatenation treats null as empty, so the first += yields
			// just the appended text.
			string query=null;

			if(this.m_DataSet != null)
			{
				if (m_Condi.OutIn == enOutIn.All)
				{
					if (m_SubQuery != string.Empty)
					{
						// Detail mode under All: per-patient rows from both sources are re-summed,
						// but GUBUN is part of the key, so a patient with outpatient and inpatient
						// rows still gets one row for each.
						query += "SELECT ";
						query += "CNO, ";
						query += "PATIENT, ";
						query += "UNAME, ";
						query += "PREGI, ";
						query += "TEL, ";
						query += "ADDRESS, ";
						query += "GUBUN, ";
						query += "TEL2, ";
						query += "SUM(TOTJINRYOBI1) AS TOTJINRYOBI1, ";
						query += "SUM(CHUNGGU1) AS CHUNGGU1, ";
						query += "SUM(BONNGY1) AS BONNGY1 ";
						query += "FROM  ";
						query += "(";
						this.InQuery(ref query);
						query += "UNION ALL ";
						this.OutQuery(ref query);
						query += ") AS A ";
						query += "GROUP BY CNO, PATIENT, UNAME, PREGI, TEL, ADDRESS, GUBUN, TEL2 ";
					}
					else
					{
						// The inner level collapses rows to one per JB_CODE, U_NAME, patient (CNT)
						// and GUBUN, so the outer COUNT(PACNT) counts patient/GUBUN pairs per
						// group. Example: a patient seen as outpatient in two years and once as
						// inpatient adds 2 to PACNT, not 3. A NULL JB_CODE from an unmatched
						// lookup is shown as '99'.
						query += "SELECT ";
						query += "(CASE WHEN JB_CODE IS NULL THEN " + UBString.QuotedStr("99") + " ELSE JB_CODE END) AS JB_CODE, ";
						query += "U_NAME, ";
						query += "COUNT(PACNT) AS PACNT, ";					
						query += "SUM(TOTJINRYOBI) AS TOTJINRYOBI, ";
						query += "SUM(CHUNGGU) AS CHUNGGU, ";
						query += "SUM(BONNGY) AS BONNGY ";
						query += "FROM ";
						query += "( ";
						query += "SELECT ";
						query += "JB_CODE, U_NAME, ";
						query += "CNT AS PACNT, ";
						query += "GUBUN, ";
						query += "SUM(TOTJINRYOBI) AS TOTJINRYOBI, ";
						query += "SUM(CHUNGGU) AS CHUNGGU, ";
						query += "SUM(BONNGY) AS BONNGY ";
						query += "FROM ";
						query += "( ";
						this.InQuery(ref query);
						query += "UNION ALL ";
						this.OutQuery(ref query);
						query += ") AS A ";
						query += "GROUP BY JB_CODE, U_NAME, CNT, GUBUN ";
						query += ") AS B GROUP BY JB_CODE, U_NAME ";
					}
				}
				else if (m_Condi.OutIn == enOutIn.In)
				{
					if (m_SubQuery != string.Empty)
					{
						// In detail mode the yearly SELECTs are used directly, with no outer
						// re-grouping.
						this.InQuery(ref query);
					}
					else
					{
						query += "SELECT ";
						query += "(CASE WHEN JB_CODE IS NULL THEN " + UBString.QuotedStr("99") + " ELSE JB_CODE END) AS JB_CODE, ";
						query += "U_NAME, ";
						query += "COUNT(PACNT) AS PACNT, ";					
						query += "SUM(TOTJINRYOBI) AS TOTJINRYOBI, ";
						query += "SUM(CHUNGGU) AS CHUNGGU, ";
						query += "SUM(BONNGY) AS BONNGY ";
						query += "FROM ";
						query += "( ";
						query += "SELECT ";
						query += "JB_CODE, U_NAME, CNT AS PACNT, GUBUN, ";
						query += "SUM(TOTJINRYOBI) AS TOTJINRYOBI, ";
						query += "SUM(CHUNGGU) AS CHUNGGU, ";
						query += "SUM(BONNGY) AS BONNGY ";
						query += "FROM ";
						query += "( ";
						this.InQuery(ref query);
						query += ") AS A ";
						query += "GROUP BY JB_CODE, U_NAME, CNT, GUBUN ";
						query += ") AS B ";
						query += "GROUP BY JB_CODE, U_NAME ";
					}
				}
				else
				{
					if (m_SubQuery != string.Empty)
					{
						this.OutQuery(ref query);
					}
					else
					{
						query += "SELECT ";
						query += "(CASE WHEN JB_CODE IS NULL THEN " + UBString.QuotedStr("99") + " ELSE JB_CODE END) AS JB_CODE, ";
						query += "U_NAME, ";
						query += "COUNT(PACNT) AS PACNT, ";					
						query += "SUM(TOTJINRYOBI) AS TOTJINRYOBI, ";
						query += "SUM(CHUNGGU) AS CHUNGGU, ";
						query += "SUM(BONNGY) AS BONNGY ";
						query += "FROM ";
						query += "( ";
						query += "SELECT ";
						query += "JB_CODE, U_NAME, CNT AS PACNT, GUBUN, ";
						query += "SUM(TOTJINRYOBI) AS TOTJINRYOBI, ";
						query += "SUM(CHUNGGU) AS CHUNGGU, ";
						query += "SUM(BONNGY) AS BONNGY ";
						query += "FROM ";
						query += "( ";
						this.OutQuery(ref query);
						query += ") AS A ";
						query += "GROUP BY JB_CODE, U_NAME, CNT, GUBUN ";
						query += ") AS B ";
						query += "GROUP BY JB_CODE, U_NAME ";
					}
				}
				// Sorts by the first output column: JB_CODE in summary mode, CNO in detail mode.
				query += "ORDER BY 1 ";

				// Both are cleared so a repeated load replaces rows instead of appending to them.
				this.m_DataSet.Clear();
				this.m_IncomeJaboInfoList.DataTable.Clear();
				
				// Must match the query built above, since CombineQuery1 reads the detail column
				// names and CombineQuery the summary ones.
				if(m_SubQuery != string.Empty)
				{
					this.CombineQuery1(query);
				}
				else
				{
					this.CombineQuery(query);
				}

				if(this.m_IncomeJaboInfoList.Count >= 0)
				{
					this.m_IncomeJaboInfoList.SetColsCaption();
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends one outpatient SELECT per year from JSO&lt;year&gt; and TSUNABO&lt;year&gt;,
		/// separated by UNION ALL with none after the last, so the caller can follow the text
		/// directly. Only rows of doctors sharing the current user's YOYANGNUM are included.
		/// </summary>
		private void OutQuery(ref string aQuery)
		{
			for (int i = aStartYear; i <= aEndYear; i++)
			{
				if (m_SubQuery != string.Empty)
				{
					aQuery += "SELECT ";
					aQuery += "  P.CNO, ";
					aQuery += "  P.PATIENT, ";
					aQuery += "  ( ";
					aQuery += "    CASE ";
					// On PostgreSQL the name is taken as MIN(JB.JB_NAME), an aggregate over the
					// group, instead of the raw column used otherwise.
					if(YSR.YSRComClass.YSRConnect.UsingPostgreSql)
					{
						aQuery += "      WHEN MIN(JB.JB_NAME) IS NULL ";
						aQuery += "        THEN '기타' ";
						aQuery += "      ELSE MIN(JB.JB_NAME) ";
					}
					else
					{
						aQuery += "      WHEN JB.JB_NAME IS NULL ";
						aQuery += "        THEN '기타' ";
						aQuery += "      ELSE JB.JB_NAME ";
					}
					aQuery += "    END ";
					aQuery += "  ) AS UNAME, ";
					// With masking enabled PREGI is returned through the GetRegiMasking database
					// function, while GROUP BY uses the unmasked field from GetSearchField.
					aQuery += YSR.YSRComClass.YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
					aQuery += "  P.TEL, ";
					aQuery += "  P.ADDRESS, ";
					aQuery += "  '외래' AS GUBUN, ";
					aQuery += "  P1.TEL2, ";
					aQuery += "  SUM(T.TOTJINRYOBI) AS TOTJINRYOBI1, ";
					aQuery += "  SUM(T.CHUNGGU) AS CHUNGGU1, ";
					aQuery += "  SUM(T.BONNGY) AS BONNGY1 ";
					aQuery += "FROM ";
					aQuery += "  JSO" + i.ToString() + " JS ";
					aQuery += "    INNER JOIN TSUNABO" + i.ToString() + " T ";
					aQuery += "      ON JS.WNO = T.WNO ";
					aQuery += "        AND JS.UDEPT = 5 ";
					aQuery += "    INNER JOIN PATIENT P ";
					aQuery += "      ON JS.CNO = P.CNO ";
					aQuery += "    INNER JOIN PATIENT1 P1 ";
					aQuery += "      ON P.CNO = P1.CNO ";
					aQuery += "    LEFT OUTER JOIN JBCOMPANYLIB JB ";
					// The lookup key is the first two characters of FREGI; no match leaves the JB
					// columns NULL, which the CASE shows as '기타'.
					aQuery += "      ON substring(" + YSRConnect.GetSearchField("JS.FREGI") + ", 1, 2) = JB.JB_CODE ";
					aQuery += "WHERE ";
					aQuery += "  JS.DOCTORUID IN ( ";
					aQuery += "                    SELECT ";
					aQuery += "                      USERID ";
					aQuery += "                    FROM ";
					aQuery += "                      USERINFO ";
					aQuery += "                    WHERE ";
					aQuery += "                      YOYANGNUM = ( ";
					aQuery += "                                    SELECT ";
					aQuery += "                                      YOYANGNUM ";
					aQuery += "                                    FROM ";
					aQuery += "                                      USERINFO ";
					aQuery += "                                    WHERE ";
					aQuery += "                                      USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += "                                  ) ";
					aQuery += "                  ) ";
					aQuery +=  aDuration;
					aQuery +=  aSubCondi;
					// Narrows to the selected group; the single space left by "합계" adds nothing.
					aQuery +=  m_SubQuery;
					aQuery += m_Filter;
					aQuery += "GROUP BY P.CNO, P.PATIENT, UNAME, " + (YSR.YSRComClass.YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI") + ", P.TEL, P.ADDRESS, GUBUN, P1.TEL2 ";
					
				}
				else
				{
					aQuery += "SELECT ";
					aQuery += "  JB.JB_CODE, ";
					aQuery += "  ( ";
					aQuery += "    CASE ";
					aQuery += "      WHEN JB.JB_NAME IS NULL ";
					aQuery += "        THEN '기타' ";
					aQuery += "      ELSE JB.JB_NAME ";
					aQuery += "    END ";
					aQuery += "  ) AS U_NAME, ";
					// The patient number is emitted as CNT so the caller's grouping can count
					// patients per group.
					aQuery += "  JS.CNO AS CNT, ";
					aQuery += "  '외래' AS GUBUN, ";
					aQuery += "  SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
					aQuery += "  SUM(T.CHUNGGU) AS CHUNGGU, ";
					aQuery += "  SUM(T.BONNGY) AS BONNGY ";
					aQuery += "FROM ";
					aQuery += "  JSO" + i.ToString() + " JS ";
					aQuery += "    INNER JOIN TSUNABO" + i.ToString() + " T ";
					aQuery += "      ON JS.WNO = T.WNO ";
					aQuery += "        AND JS.UDEPT = 5 ";
					aQuery += "    LEFT OUTER JOIN JBCOMPANYLIB JB ";
					aQuery += "      ON substring(" + YSRConnect.GetSearchField("JS.FREGI") + ", 1, 2) = JB.JB_CODE ";
					aQuery += "WHERE ";
					aQuery += "  JS.DOCTORUID IN ( ";
					aQuery += "                    SELECT ";
					aQuery += "                      USERID ";
					aQuery += "                    FROM ";
					aQuery += "                      USERINFO ";
					aQuery += "                    WHERE ";
					aQuery += "                      YOYANGNUM = ( ";
					aQuery += "                                    SELECT ";
					aQuery += "                                      YOYANGNUM ";
					aQuery += "                                    FROM ";
					aQuery += "                                      USERINFO ";
					aQuery += "                                    WHERE ";
					aQuery += "                                      USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += "                                  ) ";
					aQuery += "                  ) ";
					aQuery +=  aDuration;
					aQuery +=  aSubCondi;
					aQuery += m_Filter;
					aQuery += "GROUP BY JB_CODE, U_NAME, JS.CNO, GUBUN ";
				}
				if (i < aEndYear)
				{
					aQuery += "UNION ALL ";
				}
			}
		}

		/// <summary>
		/// Inpatient counterpart of OutQuery, reading ADM joined to TSUNABI&lt;year&gt;, with the
		/// same structure and UNION ALL placement.
		/// </summary>
		private void InQuery(ref string aQuery)
		{
			for (int i = aStartYear; i <= aEndYear; i++)
			{
				if (m_SubQuery != string.Empty)
				{
					aQuery += "SELECT ";
					aQuery += "  P.CNO, ";
					aQuery += "  P.PATIENT, ";
					aQuery += "  ( ";
					aQuery += "    CASE ";
					if(YSR.YSRComClass.YSRConnect.UsingPostgreSql)
					{
						aQuery += "      WHEN MIN(JB.JB_NAME) IS NULL ";
						aQuery += "        THEN '기타' ";
						aQuery += "      ELSE MIN(JB.JB_NAME) ";
					}
					else
					{
						aQuery += "      WHEN JB.JB_NAME IS NULL ";
						aQuery += "        THEN '기타' ";
						aQuery += "      ELSE JB.JB_NAME ";
					}
					aQuery += "    END ";
					aQuery += "  ) AS UNAME, ";
					aQuery += YSR.YSRComClass.YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
					aQuery += "  P.TEL, ";
					aQuery += "  P.ADDRESS, ";
					aQuery += "  '입원' AS GUBUN, ";
					aQuery += "  P1.TEL2, ";
					// Inpatient rows build their total from two columns of TSUNABI<year>, while
					// the outpatient SELECT reads TOTJINRYOBI directly.
					aQuery += "  SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI1, ";
					aQuery += "  SUM(T.CHUNGGU) AS CHUNGGU1, ";
					aQuery += "  SUM(T.BONNGY) AS BONNGY1 ";
					aQuery += "FROM ";
					aQuery += "  ADM A ";
					aQuery += "    INNER JOIN TSUNABI" + i.ToString() + " T ";
					aQuery += "      ON A.ADMNO = T.ADMNO ";
					aQuery += "        AND A.UDEPT = 5 ";
					aQuery += "    INNER JOIN PATIENT P ";
					aQuery += "      ON A.CNO = P.CNO ";
					aQuery += "    INNER JOIN PATIENT1 P1 ";
					aQuery += "      ON P.CNO = P1.CNO ";
					aQuery += "    LEFT OUTER JOIN JBCOMPANYLIB JB ";
					aQuery += "      ON substring(" + YSRConnect.GetSearchField("A.FREGI") + ", 1, 2) = JB.JB_CODE ";
					aQuery += "WHERE ";
					aQuery += "  A.DOCTORUID IN ( ";
					aQuery += "                   SELECT ";
					aQuery += "                     USERID ";
					aQuery += "                   FROM ";
					aQuery += "                     USERINFO ";
					aQuery += "                   WHERE ";
					aQuery += "                     YOYANGNUM = ( ";
					aQuery += "                                   SELECT ";
					aQuery += "                                     YOYANGNUM ";
					aQuery += "                                   FROM ";
					aQuery += "                                     USERINFO ";
					aQuery += "                                   WHERE ";
					aQuery += "                                     USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += "                                 ) ";
					aQuery += "                 ) ";
					// ADM's date column comes from m_Condi.AddVal1 in place of JS.JSDATE;
					// aSubCondi has every "JS" substring replaced by "A", which moves its
					// conditions to the ADM alias.
					aQuery +=  aDuration.Replace("JS.JSDATE", "A." + m_Condi.AddVal1);
					aQuery +=  aSubCondi.Replace("JS", "A");
					aQuery +=  m_SubQuery;
					aQuery += m_Filter;
					aQuery += "GROUP BY P.CNO, P.PATIENT, UNAME, " + (YSR.YSRComClass.YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI") + ", P.TEL, P.ADDRESS, GUBUN, P1.TEL2 ";
				}
				else
				{
					aQuery += "SELECT ";
					aQuery += "  JB.JB_CODE, ";
					aQuery += "  ( ";
					aQuery += "    CASE ";
					aQuery += "      WHEN JB.JB_NAME IS NULL ";
					aQuery += "        THEN '기타' ";
					aQuery += "      ELSE JB.JB_NAME ";
					aQuery += "    END ";
					aQuery += "  ) AS U_NAME, ";
					aQuery += "  A.CNO AS CNT, ";
					aQuery += "  '입원' AS GUBUN, ";
					aQuery += "  SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
					aQuery += "  SUM(T.CHUNGGU) AS CHUNGGU, ";
					aQuery += "  SUM(T.BONNGY) AS BONNGY ";
					aQuery += "FROM ";
					aQuery += "  ADM A ";
					aQuery += "    INNER JOIN TSUNABI" + i.ToString() + " T ";
					aQuery += "      ON A.ADMNO = T.ADMNO ";
					aQuery += "        AND A.UDEPT = 5 ";
					aQuery += "    LEFT OUTER JOIN JBCOMPANYLIB JB ";
					aQuery += "      ON substring(" + YSRConnect.GetSearchField("A.FREGI") + ", 1, 2) = JB.JB_CODE ";
					aQuery += "WHERE ";
					aQuery += "  A.DOCTORUID IN ( ";
					aQuery += "                   SELECT ";
					aQuery += "                     USERID ";
					aQuery += "                   FROM ";
					aQuery += "                     USERINFO ";
					aQuery += "                   WHERE ";
					aQuery += "                     YOYANGNUM = ( ";
					aQuery += "                                   SELECT ";
					aQuery += "                                     YOYANGNUM ";
					aQuery += "                                   FROM ";
					aQuery += "                                     USERINFO ";
					aQuery += "                                   WHERE ";
					aQuery += "                                     USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += "                                 ) ";
					aQuery += "                 ) ";
					aQuery +=  aDuration.Replace("JS.JSDATE", "A." + m_Condi.AddVal1);
					aQuery +=  aSubCondi.Replace("JS", "A");
					aQuery += m_Filter;
					aQuery += "GROUP BY JB_CODE, U_NAME, A.CNO, GUBUN ";
				}
				if (i < aEndYear)
				{
					aQuery += "UNION ALL ";
				}
			}
		}

		/// <summary>
		/// Copies summary rows into the list table as strings, then appends one total row labelled
		/// "합계". The summing loop runs before that row is added, so it never counts itself.
		/// Example: groups with PACNT 3 and 5 and TOTJINRYOBI 1000 and 2500 give a total row of 8
		/// and 3500; with no rows it holds zeros.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			DataTable dataTable = new DataTable();
			dataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
				DataRow dataRow = null;
			for(int i = 0; i <  dataTable.Rows.Count; i++)
			{
				dataRow = dataTable.Rows[i] ;
				DataRow addr = this.m_IncomeJaboInfoList.DataTable.NewRow();
				addr[IncomeJaboInfoList.U_NAME.ColumnName] = dataRow["U_NAME"].ToString() ;
				addr[IncomeJaboInfoList.PACNT.ColumnName] = dataRow["PACNT"].ToString() ;
				addr[IncomeJaboInfoList.TOTJINRYOBI.ColumnName] = dataRow["TOTJINRYOBI"].ToString() ;
				addr[IncomeJaboInfoList.CHUNGGU.ColumnName] = dataRow["CHUNGGU"].ToString() ;
				addr[IncomeJaboInfoList.BONNGY.ColumnName] = dataRow["BONNGY"].ToString() ;
				this.m_IncomeJaboInfoList.DataTable.Rows.Add(addr);
			}	

			double totJinryoBabi, totChunggu, totBonnggy;
			int totPacnt;
			totJinryoBabi = 0; totChunggu = 0; totBonnggy = 0; totPacnt = 0;
				UBDataRowInfo di = null;
			// Values are read back through GetItem and GetValue and summed as double, PACNT as
			// int.
			for (int i = 0; i < this.m_IncomeJaboInfoList.DataTable.Rows.Count; i++)
			{
				di = this.m_IncomeJaboInfoList.GetItem(i) as UBDataRowInfo;
				totJinryoBabi   += Convert.ToDouble(di.GetValue(IncomePerDayInfoList.TOTJINRYOBI));
				totChunggu      += Convert.ToDouble(di.GetValue(IncomePerDayInfoList.CHUNGGU));
				totBonnggy      += Convert.ToDouble(di.GetValue(IncomePerDayInfoList.BONNGY));
				totPacnt        += Convert.ToInt32(di.GetValue(IncomePerDayInfoList.PACNT));	
			}
			System.Data.DataRow row = this.m_IncomeJaboInfoList.DataTable.NewRow();
			row[IncomeJaboInfoList.U_NAME.ColumnName] = "합계";
			row[IncomeJaboInfoList.TOTJINRYOBI.ColumnName] = Convert.ToString(totJinryoBabi);
			row[IncomeJaboInfoList.CHUNGGU.ColumnName] = Convert.ToString(totChunggu);
			row[IncomeJaboInfoList.BONNGY.ColumnName] = Convert.ToString(totBonnggy);
			row[IncomeJaboInfoList.PACNT.ColumnName] = Convert.ToString(totPacnt);
			this.m_IncomeJaboInfoList.DataTable.Rows.Add(row);
		}
		
		/// <summary>
		/// Detail counterpart: copies per-patient rows and adds up totals as long while copying;
		/// the total row puts "합계" in CNO and empty text in the other text columns. A NULL sum in
		/// any row makes Convert.ToInt64 throw, since DBNull cannot be converted.
		/// </summary>
		private void CombineQuery1(string aQuery)
		{
			DataTable dataTable = new DataTable();
			dataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			long totJinryoBabi, totChunggu, totBonnggy;
			totJinryoBabi = 0; totChunggu = 0; totBonnggy = 0;
				DataRow dataRow = null;
			for(int i = 0; i <  dataTable.Rows.Count; i++)
			{
				dataRow = dataTable.Rows[i] ;
				DataRow addr = this.m_IncomeJaboInfoList.DataTable.NewRow();
				addr[IncomeJaboInfoList.CNO.ColumnName] = dataRow["CNO"].ToString() ;
				addr[IncomeJaboInfoList.PATIENT.ColumnName] = dataRow["PATIENT"].ToString() ;
				addr[IncomeJaboInfoList.UNAME.ColumnName] = dataRow["UNAME"].ToString() ;
				addr[IncomeJaboInfoList.PREGI.ColumnName] = dataRow["PREGI"].ToString() ;
				addr[IncomeJaboInfoList.TEL.ColumnName] = dataRow["TEL"].ToString() ;
				addr[IncomeJaboInfoList.ADDRESS.ColumnName] = dataRow["ADDRESS"].ToString() ;
				addr[IncomeJaboInfoList.GUBUN.ColumnName] = dataRow["GUBUN"].ToString() ;
				addr[IncomeJaboInfoList.TEL2.ColumnName] = dataRow["TEL2"].ToString() ;
				addr[IncomeJaboInfoList.TOTJINRYOBI1.ColumnName] = dataRow["TOTJINRYOBI1"].ToString() ;
				addr[IncomeJaboInfoList.CHUNGGU1.ColumnName] = dataRow["CHUNGGU1"].ToString() ;
				addr[IncomeJaboInfoList.BONNGY1.ColumnName] = dataRow["BONNGY1"].ToString() ;

				totJinryoBabi += Convert.ToInt64(dataRow["TOTJINRYOBI1"]);
				totChunggu += Convert.ToInt64(dataRow["CHUNGGU1"]);
				totBonnggy += Convert.ToInt64(dataRow["BONNGY1"]);


				this.m_IncomeJaboInfoList.DataTable.Rows.Add(addr);
			}	

			System.Data.DataRow row = this.m_IncomeJaboInfoList.DataTable.NewRow();
			row[IncomeJaboInfoList.CNO.ColumnName] = "합계" ;
			row[IncomeJaboInfoList.PATIENT.ColumnName] = "" ;
			row[IncomeJaboInfoList.UNAME.ColumnName] = "" ;
			row[IncomeJaboInfoList.PREGI.ColumnName] = "" ;
			row[IncomeJaboInfoList.TEL.ColumnName] = "" ;
			row[IncomeJaboInfoList.ADDRESS.ColumnName] = "" ;
			row[IncomeJaboInfoList.GUBUN.ColumnName] = "" ;
			row[IncomeJaboInfoList.TEL2.ColumnName] = "" ;
			row[IncomeJaboInfoList.TOTJINRYOBI1.ColumnName] = Convert.ToString(totJinryoBabi);
			row[IncomeJaboInfoList.CHUNGGU1.ColumnName] = Convert.ToString(totChunggu);
			row[IncomeJaboInfoList.BONNGY1.ColumnName] = Convert.ToString(totBonnggy);
			this.m_IncomeJaboInfoList.DataTable.Rows.Add(row);
		}
	}
}
