/*
 * Builds, runs and shows a per-date patient count or a per-patient list for a stats screen over
 * one or more yearly tables. A constructor stores the search condition, grid and filter in static
 * fields, then InitDataValue turns them into SQL fragments and locates the INI file. ExecuteLoad
 * or ExecuteLoadSub then calls LoadData, which joins one SELECT block per year with UNION ALL. The
 * result either goes straight into the list's table, or CombineQuery folds it into one row per
 * date plus a total row. Afterwards the grid is bound, columns are shown by the user's column
 * rights, and widths come from the INI file.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms; 

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 환자 정보 관리자
	/// </summary>
	public class JinryoSinjangManager
	{
		#region Private Data

		/// <summary>
		/// 생성된 데이터셋 이름.
		/// </summary>
		private static string m_DataSetName = "SinjangInfoSet";

		#endregion 

		#region MemberVariable Definition

		/// <summary>
		/// Wraps the table that lives inside m_DataSet; both are rebuilt by InitDataValue, and
		/// LoadData and CombineQuery fill that table.
		/// </summary>
		private JinryoSinjangInfoList m_JinryoSinjangInfoList;
		private DataSet m_DataSet;
		/// <summary>
		/// Static, so every instance shares one grid and one condition, and each constructor
		/// overwrites them; the static ChageColsOne and ChageColsTwo read m_Condi from whichever
		/// manager was built last.
		/// </summary>
		private static C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
		private static YSRComClass.YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Holds the caller's drill-down value until InitDataValue rewrites it into an SQL
		/// fragment; LoadData then uses emptiness to choose between per-date counting and a raw
		/// patient list.
		/// </summary>
		private static string m_SubQuery = string.Empty;
		/// <summary>
		/// Appended verbatim to the end of every SELECT block's WHERE clause, after all other
		/// conditions.
		/// </summary>
		private static string m_Filter = string.Empty;
		/// <summary>
		/// Full path of FStat_C.ini, derived in InitDataValue and used for column widths here and
		/// passed to the info list.
		/// </summary>
		private string m_IniFile = string.Empty;

		/// <summary>
		/// Inclusive year range; LoadData emits one SELECT block per year because every table name
		/// is suffixed with the year.
		/// </summary>
		private static int aStartYear;
		private static int aEndYear;
		/// <summary>
		/// Prebuilt WHERE fragments shared by every year block; an empty string means no extra
		/// condition.
		/// </summary>
		private static string aSubCondi;
		private static string aDuration;
		private static string aUDept;

		#endregion

		/// <summary>
		/// 환자 정보 관리자 생성자
		/// </summary>
		/// <param name="aCondi"><see cref="YSRComClass.YSRStatSearchCondi">검색조건</see></param>
		/// <param name="aGrid">출력될 <see cref="C1.Win.C1FlexGrid.C1FlexGrid">Grid</see> 정보</param>
		public JinryoSinjangManager(YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
		{
			// The static fields must be set before InitDataValue, which reads m_Condi and
			// m_SubQuery; clearing m_SubQuery here makes LoadData take the per-date counting path.
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			m_Filter = aFilter;

			this.InitDataValue();
		}

		/// <summary>
		/// Drill-down constructor: aSubQuery is a date row label or the total label taken from the
		/// summary grid.
		/// </summary>
		public JinryoSinjangManager(YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
		    
			// Assigned before InitDataValue because that method rewrites it in place.
			m_SubQuery = aSubQuery;
			this.InitDataValue();
		}
		
		/// <summary>
		/// 진료실정보리스트
		/// </summary>
		public JinryoSinjangInfoList JinryoSinjangInfoList
		{
			get { return m_JinryoSinjangInfoList; }
		}
		/// <summary>
		/// 데이터셋
		/// </summary>
		public DataSet DataSet
		{
			get { return m_DataSet; }
		}

		private void InitDataValue()
		{
			// Strips the last folder of the startup path: for C:\App\Bin, LastIndexOf gives 6 and
			// Remove(7, 3) leaves C:\App\, so the INI path becomes C:\App\windows\FStat_C.ini.
			int aLength = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(aLength + 1, Application.StartupPath.Length - aLength - 1) + @"windows\FStat_C.ini";

			// A fresh DataSet is made on each construction, and the info list receives it together
			// with the condition and INI path.
			m_DataSet = new DataSet(m_DataSetName);
			m_JinryoSinjangInfoList = new JinryoSinjangInfoList(m_DataSet, m_Condi, m_IniFile);

			// StartDate and EndDate are date strings; only their years drive the table loop, while
			// the exact bounds go into aDuration.
			aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = System.Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both bounds are inclusive.
			aDuration = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			if (m_Condi.UDept != enUDept.All)
			{
				// Uses the integer UBString.ConvEnumToInt returns, less one, so a returned 3
				// filters on UDEPT = 2.
				aUDept = "AND J.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}
			else
			{
				aUDept = string.Empty;
			}

			// Cli picks the scope. By department, the room is any PCID whose YOYANGNUM matches the
			// user's record with that SUBJECT; by room or doctor, the column is compared directly;
			// otherwise there is no condition.
			if (m_Condi.Cli == enCli.진료과별)
			{
				aSubCondi = "AND J.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if (m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND J.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if (m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND J.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}

			// A row label is cut to its first ten characters, the yyyy-MM-dd form CombineQuery
			// writes, and matched as one JSDATE; the value must be at least ten characters or
			// Substring throws.
			if (m_SubQuery != string.Empty && m_SubQuery.Trim() != "합계")
			{
				m_SubQuery = "AND J.JSDATE = " + UBString.QuotedStr((m_SubQuery.Substring(0, 10))) + " ";
			}
			else if (m_SubQuery.Trim() == "합계")
			{
				// The total label becomes a single space: no extra condition, but non-empty, so
				// LoadData lists every patient in the range instead of recounting by date.
				m_SubQuery = " ";
			}
		}

		/// <summary>
		/// Query를 실행시켜 DataSet에 읽고 m_Grid에 표시한다.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			// Summary load: LoadData fills the table and the grid is bound to it. Only JSDATE and
			// JSCNT can be visible; if LoadData returns false, an empty table is returned.
			DataTable aSinjangDataTable = new DataTable();
			DataTable aAuth = new DataTable();

			if (LoadData())
			{
				// DataSource is set before DataMember so the grid can resolve the table by name
				// inside the bound DataSet.
				m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.JinryoSinjangInfoList.DataTable.TableName;

				aSinjangDataTable = this.JinryoSinjangInfoList.DataTable;
				// The rights table has COL and AUTH columns; a grid column is shown only if some
				// row names that column with AUTH "1".
				aAuth = YSRComClass.YSRQueryCom.GetColumnAuth(m_Condi);

				if (aSinjangDataTable.Columns.Count > 0)
				{
					// Grid column i is assumed to match table column i, so both must stay in the
					// same order.
					for (int i = 0; i < aSinjangDataTable.Columns.Count; i++)
					{
						DataColumn aColumn = aSinjangDataTable.Columns[i];
						{
							m_Grid.Cols[i].AllowEditing = false;
							m_Grid.Cols[i].Caption = aColumn.Caption;
							// Hidden by default; the check below is the only way a column becomes
							// visible.
							m_Grid.Cols[i].Visible = false;
							if (aColumn.ColumnName == JinryoSinjangInfoList.JSDATE.ColumnName || aColumn.ColumnName == JinryoSinjangInfoList.JSCNT.ColumnName)
							{
								for (int j = 0; j < aAuth.Rows.Count; j++)
								{
									DataRow aDr = aAuth.Rows[j];
									if (aDr["AUTH"].ToString() == "1" && aDr["COL"].ToString() == aColumn.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}
			}
			
			string aWidth = string.Empty;
			int aWidthValue = 0;

			System.Text.StringBuilder sbRet = new System.Text.StringBuilder(512);
			// Widths are read from section TwoGrid, key StatId plus _WIDTH, as space-separated
			// integers; the default "NoData" marks a missing key.
			YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbRet, 512,
				m_IniFile);
			aWidth = sbRet.ToString();

			if (aWidth != "NoData" && aWidth.Trim() != "")
			{
				for (int i = 0; i < aSinjangDataTable.Columns.Count; i++)
				{
					// For "80 120 60", the first pass takes 80 and leaves "120 60", the next takes
					// 120, and the third finds no space and takes 60. Any further columns keep
					// getting 60, and extra numbers beyond the column count are ignored.
					int height = aWidth.IndexOf(" ", 0, aWidth.Length);

					if (height != -1)
					{
						aWidthValue = System.Convert.ToInt32(aWidth.Substring(0, height));
						aWidth = aWidth.Remove(0, height).Trim();
					}
					else
					{
						aWidthValue = System.Convert.ToInt32(aWidth);
					}

					((C1.Win.C1FlexGrid.C1FlexGridBase)m_Grid).Cols[i].Width = aWidthValue;
				}
			}
			
			

			// Styles the date column by name, so it is the same column whatever its position.
			m_Grid.Cols[JinryoSinjangInfoList.JSDATE.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
			m_Grid.Cols[JinryoSinjangInfoList.JSDATE.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter; 
					
			return aSinjangDataTable;
		}

		/// <summary>
		/// Drill-down load: like ExecuteLoad, but it can show patient-level columns instead of the
		/// count. Its width step runs only after a successful load, and the date column gets no
		/// styling.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable aSinjangDataTable = new DataTable();
			DataTable aAuth = new DataTable();

			if (LoadData())
			{
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.JinryoSinjangInfoList.DataTable.TableName;

				aSinjangDataTable = this.JinryoSinjangInfoList.DataTable;
				aAuth = YSRComClass.YSRQueryCom.GetColumnAuth(m_Condi);

				if (aSinjangDataTable.Columns.Count > 0)
				{
					for (int i = 0; i < aSinjangDataTable.Columns.Count; i++)
					{
						DataColumn aColumn = aSinjangDataTable.Columns[i];
						{
							m_Grid.Cols[i].AllowEditing = false;
							m_Grid.Cols[i].Caption = aColumn.Caption;
							m_Grid.Cols[i].Visible = false;
							// TOTJINRYOBI, CHUNGGU, BONGY and BONNGY are produced only by
							// LoadData's final branch, so for Out or In queries these names find
							// no column.
							if (aColumn.ColumnName == JinryoSinjangInfoList.CNO.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.PATIENT.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.FATHER.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.PREGI.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.UDEPT.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.TEL.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.LASTVISIT.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.KNAME.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.TOTJINRYOBI.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.CHUNGGU.ColumnName ||
                                aColumn.ColumnName == JinryoSinjangInfoList.BONGY.ColumnName ||
								aColumn.ColumnName == JinryoSinjangInfoList.BONNGY.ColumnName)
							{
								for (int j = 0; j < aAuth.Rows.Count; j++)
								{
									DataRow aDr = aAuth.Rows[j];
									if (aDr["AUTH"].ToString() == "1" && aDr["COL"].ToString() == aColumn.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}

				string aWidth = string.Empty;
				int aWidthValue = 0;

				System.Text.StringBuilder sbRet = new System.Text.StringBuilder(512);
				// Uses the same key as ExecuteLoad, so both grids take widths from one list.
				YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbRet, 512,
					m_IniFile);
				aWidth = sbRet.ToString();

				if (aWidth != "NoData" && aWidth.Trim() != "")
				{
					for (int i = 0; i < aSinjangDataTable.Columns.Count; i++)
					{
						int height = aWidth.IndexOf(" ", 0, aWidth.Length);

						if (height != -1)
						{
							aWidthValue = System.Convert.ToInt32(aWidth.Substring(0, height));
							aWidth = aWidth.Remove(0, height).Trim();
						}
						else
						{
							aWidthValue = System.Convert.ToInt32(aWidth);
						}

						((C1.Win.C1FlexGrid.C1FlexGridBase)m_Grid).Cols[i].Width = aWidthValue;
					}
				}

			}

			return aSinjangDataTable;
		}

		// 진료실별 환자정보를 Load합니다. 성공시 true 실패시 false리턴
		private bool LoadData() 
		{
			// Starts as null; C# string += treats null as empty, so the first append works.
			string sqlStatement = null; 
			
			if (m_DataSet != null)
			{
				// Two years produce block(year1) UNION ALL block(year2) ORDER BY 1; each year uses
				// the same branch, so the column lists match across the union.
				for (int iRow = aStartYear; iRow <= aEndYear; iRow++)
				{
					// For Out, each year's block is itself two SELECTs joined by UNION ALL: one
					// over the O-prefixed year tables and one over the I-prefixed tables joined
					// with ADM.
					if (m_Condi.OutIn == YSRComClass.enOutIn.Out)
					{
						sqlStatement += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						sqlStatement += YSRQueryCom.UsingRegiMasking()
							? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, "
							: "P.PREGI AS PREGI, ";
						sqlStatement += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME ";
						sqlStatement += "FROM PATIENT P, TRO" + iRow.ToString() + " T, ";
						sqlStatement += "JSO" + iRow.ToString() +
						                " J LEFT OUTER JOIN DISO" + iRow.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						sqlStatement += "WHERE P.CNO = J.CNO AND T.WNO = J.WNO ";

						// UDept decides which T.CGCODE values qualify, and any other UDept falls
						// to a single literal comparison; the same choice is repeated in every
						// branch.
						if (m_Condi.UDept == YSRComClass.enUDept.Jinryo || m_Condi.UDept == YSRComClass.enUDept.AdmissionJinryo)
						{
							sqlStatement += "AND T.CGCODE LIKE 'O7020%' ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.Cheuk || m_Condi.UDept == YSRComClass.enUDept.AdmissionCheuk)
						{
							sqlStatement += "AND T.CGCODE IN ('O9991000', 'O9992000', 'O9993000') ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.All)
						{
							sqlStatement += "AND (T.CGCODE LIKE 'O7020%' OR T.CGCODE IN ('O9991000', 'O9992000', 'O9993000')) ";
						}
						else
						{
							sqlStatement += "AND T.CGCODE = '00000000' ";
						}

						// Limits rows to doctors who share the requesting user's YOYANGNUM.
						sqlStatement += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sqlStatement += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " +
						                UBString.QuotedStr(m_Condi.UserId) + ")) ";
						sqlStatement += aDuration;
						sqlStatement += aSubCondi;
						sqlStatement += aUDept;
						sqlStatement += m_SubQuery;
						sqlStatement += m_Filter;

						sqlStatement += "UNION ALL ";
						sqlStatement += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						sqlStatement += YSRQueryCom.UsingRegiMasking()
							? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, "
							: "P.PREGI AS PREGI, ";
						sqlStatement += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME ";
						sqlStatement += "FROM PATIENT P, ADM A, TRI" + iRow.ToString() + " T, ";
						sqlStatement += "JSI" + iRow.ToString() +
						                " J LEFT OUTER JOIN DISI" + iRow.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						sqlStatement += "WHERE A.ADMNO = J.ADMNO AND P.CNO = J.CNO AND T.WNO = J.WNO ";

						if (m_Condi.UDept == YSRComClass.enUDept.Jinryo || m_Condi.UDept == YSRComClass.enUDept.AdmissionJinryo)
						{
							sqlStatement += "AND T.CGCODE LIKE 'O7020%' ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.Cheuk || m_Condi.UDept == YSRComClass.enUDept.AdmissionCheuk)
						{
							sqlStatement += "AND T.CGCODE IN ('O9991000', 'O9992000', 'O9993000') ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.All)
						{
							sqlStatement += "AND (T.CGCODE LIKE 'O7020%' OR T.CGCODE IN ('O9991000', 'O9992000', 'O9993000')) ";
						}
						else
						{
							sqlStatement += "AND T.CGCODE = '00000000' ";
						}
                        

						sqlStatement += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sqlStatement += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " +
						                UBString.QuotedStr(m_Condi.UserId) + ")) ";
						sqlStatement += aDuration;
						// In the ADM half, J. becomes A. in the scope condition, and every
						// uppercase J in aUDept becomes A, turning J.UDEPT into A.UDEPT.
						sqlStatement += aSubCondi.Replace("J.", "A.");
						sqlStatement += aUDept.Replace("J", "A");
						sqlStatement += m_SubQuery;
						sqlStatement += m_Filter;
					}
					else if (m_Condi.OutIn == YSRComClass.enOutIn.In)
					{
                        // For In, only the I-prefixed tables joined with ADM are read, with the
                        // same A.-rewritten fragments.
                        sqlStatement += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						sqlStatement += YSRQueryCom.UsingRegiMasking()
							? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, "
							: "P.PREGI AS PREGI, ";
						sqlStatement += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME ";
						sqlStatement += "FROM PATIENT P, ADM A, TRI" + iRow.ToString() + " T, ";
						sqlStatement += "JSI" + iRow.ToString() +
						                " J LEFT OUTER JOIN DISI" + iRow.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
						sqlStatement += "WHERE A.ADMNO = J.ADMNO AND P.CNO = J.CNO AND T.WNO = J.WNO ";

						if (m_Condi.UDept == YSRComClass.enUDept.Jinryo || m_Condi.UDept == YSRComClass.enUDept.AdmissionJinryo)
						{
							sqlStatement += "AND T.CGCODE LIKE 'O7020%' ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.Cheuk || m_Condi.UDept == YSRComClass.enUDept.AdmissionCheuk)
						{
							sqlStatement += "AND T.CGCODE IN ('O9991000', 'O9992000', 'O9993000') ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.All)
						{
							sqlStatement += "AND (T.CGCODE LIKE 'O7020%' OR T.CGCODE IN ('O9991000', 'O9992000', 'O9993000')) ";
						}
						else
						{
							sqlStatement += "AND T.CGCODE = '00000000' ";
						}

						sqlStatement += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sqlStatement += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " +
						                UBString.QuotedStr(m_Condi.UserId) + ")) ";
						sqlStatement += aDuration;
						sqlStatement += aSubCondi.Replace("J.", "A.");
						sqlStatement += aUDept.Replace("J", "A");
						sqlStatement += m_SubQuery;
						sqlStatement += m_Filter;
					}
					else
					{
						// Any other OutIn uses DISTINCT and explicit joins, and adds four amounts
						// from the year's TSUNABO table, coalesced to 0 when no S row matches.
						sqlStatement += "SELECT DISTINCT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
						sqlStatement += YSRQueryCom.UsingRegiMasking()
							? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, "
							: "P.PREGI AS PREGI, ";
						sqlStatement += "GetUDeptToHan(P.UDEPT) AS UDEPT, ";
						sqlStatement += "P.TEL, P.LASTVISIT, D.KNAME, coalesce(S.TOTJINRYOBI,0) AS TOTJINRYOBI, coalesce(S.CHUNGGU,0) AS CHUNGGU, ";
						sqlStatement += "coalesce(S.BONGY,0) AS BONGY, coalesce(S.BONNGY,0) AS BONNGY  ";
						sqlStatement += " FROM JSO" + iRow.ToString() + " J LEFT OUTER JOIN DISO" + iRow.ToString() + " D ";
						sqlStatement += " ON ( ";
						sqlStatement += " (J.WNO = D.WNO) ";
						sqlStatement += " AND (D.ONO = 0)";
						sqlStatement += " ) ";
						sqlStatement += " INNER JOIN TRO" + iRow.ToString() + " T ";
						sqlStatement += " ON ( ";
						sqlStatement += " (J.WNO = T.WNO) ";

						if (m_Condi.UDept == YSRComClass.enUDept.Jinryo || m_Condi.UDept == YSRComClass.enUDept.AdmissionJinryo)
						{
							sqlStatement += " AND (T.CGCODE LIKE 'O7020%') ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.Cheuk || m_Condi.UDept == YSRComClass.enUDept.AdmissionCheuk)
						{
							sqlStatement += " AND (T.CGCODE IN ('O9991000', 'O9992000', 'O9993000')) ";
						}
						else if (m_Condi.UDept == YSRComClass.enUDept.All)
						{
							sqlStatement += " AND (T.CGCODE LIKE 'O7020%' OR T.CGCODE IN ('O9991000', 'O9992000', 'O9993000')) ";
						}
						else
						{
							sqlStatement += " AND (T.CGCODE = '00000000') ";
						}

						sqlStatement += " ) ";
						sqlStatement += " LEFT OUTER JOIN TSUNABO" + iRow.ToString() + " S ";
						sqlStatement += " ON (J.WNO = S.WNO) ";
                        sqlStatement += " INNER JOIN PATIENT P ";
                        sqlStatement += " ON (J.CNO = P.CNO) ";
						sqlStatement += " WHERE J.DOCTORUID IN ( ";
						sqlStatement += " SELECT USERID ";
						sqlStatement += " FROM USERINFO ";
						sqlStatement += " WHERE YOYANGNUM = ( ";
						sqlStatement += " SELECT YOYANGNUM ";
						sqlStatement += " FROM USERINFO ";
						sqlStatement += " WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						sqlStatement += " ) ";
						sqlStatement += " ) ";
						// Here the fragments keep the J. prefix because no ADM table is joined.
						sqlStatement += aDuration;
						sqlStatement += aSubCondi;
						sqlStatement += aUDept;
						sqlStatement += m_SubQuery;
						sqlStatement += m_Filter;
					}

					// UNION ALL goes only between year blocks, never after the last one.
					if (iRow != aEndYear)
					{
						sqlStatement += "UNION ALL ";
					}
				}

				// Sorts by the first column, JSDATE, which CombineQuery needs so that rows of one
				// date are consecutive.
				sqlStatement += " ORDER BY 1 ";
			        
				// Clearing before each fill keeps repeated loads from adding rows to earlier
				// results.
				m_DataSet.Clear();
				m_JinryoSinjangInfoList.DataTable.Clear();

				// An empty sub-query means summary mode; any other value, even a single space,
				// fills patient rows directly.
				if(m_SubQuery == "")
				{
					this.CombineQuery(sqlStatement);
				}
				else
				{
					YSRComClass.YSRConnect.YSRExecuteFill(sqlStatement, m_JinryoSinjangInfoList.DataTable);
				}

				if (m_JinryoSinjangInfoList.Count >= 0)
				{
					// Captions are set after filling, and ExecuteLoad copies them into the grid.
					m_JinryoSinjangInfoList.SetColsCaption();
					return true;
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
		}

	
		/*
		 * (시작) 환자 리스트에서 날짜별로 조합시키면서 Data를 가져온다. 
		 */
		private void CombineQuery(string aQuery)
		{
			// Walks the sorted result once, appending a count row whenever the date changes and
			// adding one to the current row's count. For dates d1, d1, d2 it makes d1 = 2, d2 = 1
			// and a total row of 3.
			string aDate = string.Empty;
			int rowcnt = 0;
			int totcnt = 0;
			
			DataTable dtRc = YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			for(int i = 0; i< dtRc.Rows.Count; i++)
			{
				DataRow aPatientData = dtRc.Rows[i];
				UBDataRowInfo aTempPatientInfo;

				// Compares the yyyy-MM-dd form, so rows that differ only in time of day count
				// toward the same date.
				if(aDate != System.Convert.ToDateTime(aPatientData["JSDATE"]).ToString("yyyy-MM-dd"))
				{
					aDate = System.Convert.ToDateTime(aPatientData["JSDATE"]).ToString("yyyy-MM-dd"); 

					DataRow aNewRow = m_JinryoSinjangInfoList.DataTable.NewRow();
					aNewRow[JinryoSinjangInfoList.JSDATE.ColumnName] = aDate;
					aNewRow[JinryoSinjangInfoList.JSCNT.ColumnName] = "0";
					m_JinryoSinjangInfoList.DataTable.Rows.Add(aNewRow);

					// rowcnt is the index of the row just added; this works because LoadData
					// cleared the table first, so index and added-row count stay equal.
					aTempPatientInfo = m_JinryoSinjangInfoList.GetItem(rowcnt);
					rowcnt++;
				}
				else
				{
					aTempPatientInfo = m_JinryoSinjangInfoList.GetItem(rowcnt-1);
				}

				// JSCNT is kept as a string, so each step parses it, adds one and stores the
				// result back.
				aTempPatientInfo.SetValue(JinryoSinjangInfoList.JSCNT, Convert.ToString(System.Convert.ToInt32(aTempPatientInfo.GetValue(JinryoSinjangInfoList.JSCNT))+1));

				totcnt++;

			}

			// The total row uses the label that InitDataValue treats as the whole range when it is
			// passed back as a sub-query.
			DataRow aTotalRow = m_JinryoSinjangInfoList.DataTable.NewRow();
			aTotalRow[JinryoSinjangInfoList.JSDATE.ColumnName] = "합계";
			aTotalRow[JinryoSinjangInfoList.JSCNT.ColumnName] = Convert.ToString(totcnt);
			m_JinryoSinjangInfoList.DataTable.Rows.Add(aTotalRow);

		}

		/// <summary>
		/// Returns FOPTION rows for the current condition's user whose SETUPSECT starts with
		/// sJrSinOne_, ordered by the first two characters of setupvalue; a constructor must have
		/// run first, or m_Condi is null.
		/// </summary>
		public static OdbcDataReader ChageColsOne()
		{
			return YSRConnect.YSRExecuteReader(
				"SELECT * FROM FOPTION WHERE (SETUPSECT LIKE 'sJrSinOne_%') " +
				"AND SETUPUSER = " + UBString.QuotedStr(m_Condi.UserId) + "  order by substring(setupvalue,1,2)");
		}
		
		/// <summary>
		/// Same as ChageColsOne, but for SETUPSECT names starting with sJrSinTwo_.
		/// </summary>
		public static OdbcDataReader ChageColsTwo()
		{
			return YSRConnect.YSRExecuteReader(
				"SELECT * FROM FOPTION WHERE (SETUPSECT LIKE 'sJrSinTwo_%') " +
				"AND SETUPUSER = " + UBString.QuotedStr(m_Condi.UserId) + " order by substring(setupvalue,1,2)");
		}
	}
}
