/*
 * Builds a per-doctor income summary and shows it in a C1FlexGrid. The constructor stores the
 * search condition, grid and extra filter in static fields, and InitDataValue turns them into SQL
 * fragments. ExecuteLoad calls LoadData, which joins one query per year with UNION ALL.
 * CombineQuery then folds the sorted rows into one DataTable row per DOCTORUID, and ExecuteLoad
 * lays out two header rows, hides columns the column-auth table doesn't grant, and applies widths
 * stored per user in FOPTION.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	public class IncomeDoctorSumManager
	{
		#region Field
		
		/// <summary>
		/// Owns the result DataTable inside m_DataSet. CombineQuery adds rows to it and the grid
		/// binds to it by table name.
		/// </summary>
		private IncomeDoctorSumInfoList m_IncomeDoctorSumInfoList;
		private System.Data.DataSet m_DataSet;

		/// <summary>
		/// Extra SQL appended as-is after the other conditions in every SELECT block. Like the
		/// fields below, it is static, so a new manager overwrites it for every instance.
		/// </summary>
		private static string m_Filter = string.Empty;
		
		/// <summary>
		/// Static grid and condition. ChageColsOne reads m_Condi, so a manager must have been
		/// constructed before that static method is called.
		/// </summary>
		private static C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
		private static NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;

		/// <summary>
		/// Year bounds and SQL fragments built once by InitDataValue and reused for every year
		/// block in LoadData.
		/// </summary>
		private static int aStartYear;
		private static int aEndYear;
		private static string aSubCondi;
		private static string aDuration;
		private static string aUDept;

		
		private static string m_DataSetName = "DoctorSumInfoSet";
		#endregion
		#region Constructor
		public IncomeDoctorSumManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
		{
			// Assignment must come before InitDataValue, which reads m_Condi and m_DataSetName to
			// build the query fragments.
			m_Condi = aCondi;
			m_Grid  = aGrid;
			m_Filter = aFilter;
			InitDataValue();
		}
		#endregion
		#region Property
		public IncomeDoctorSumInfoList IncomeDoctorSumInfoList
		{
			get { return m_IncomeDoctorSumInfoList; }
		}
		public System.Data.DataSet DataSet
		{
			get { return m_DataSet; }
		}
		#endregion
		
		#region function
		
		#region initialize
		/// <summary>
		/// Resets the DataSet and result list, then precomputes the fragments LoadData needs.
		/// Convert.ToDateTime throws FormatException if StartDate or EndDate cannot be parsed.
		/// </summary>
		private void InitDataValue()
		{
			m_DataSet = new System.Data.DataSet(m_DataSetName);
			m_IncomeDoctorSumInfoList = new IncomeDoctorSumInfoList(m_DataSet);
			
			// Only the year is kept. It selects which year-suffixed tables LoadData queries, while
			// aDuration still filters exact dates.
			aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = System.Convert.ToDateTime(m_Condi.EndDate).Year;
			
			// Both bounds are inclusive. The fragment names JS.JSDATE so LoadData can rewrite it
			// to T.PAYDATE for the ADM branch.
			aDuration = "AND JS.JSDATE >= " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.EndDate) + " ";
			
			if(m_Condi.UDept != NorlaDor.YSR.YSRComClass.enUDept.All)
			{
				// The enum's integer minus one is compared with JS.UDEPT. If ConvEnumToInt
				// returned 3, the clause would be "AND JS.UDEPT = 2".
				aUDept = "AND JS.UDEPT = " + System.Convert.ToString(NorlaDor.YSR.YSRComClass.UBString.ConvEnumToInt(m_Condi.UDept)-1) + " ";
			}
			else
			{
				aUDept = string.Empty;
			}

			// The subcondition depends on the Cli mode: 진료과별 limits JINRYOSIL to PCINFO ids of the
			// user's YOYANGNUM with the given SUBJECT, 진료실별 matches one JINRYOSIL, and 담당의별
			// matches one DOCTORUID. Any other mode adds no condition.
			if(m_Condi.Cli == NorlaDor.YSR.YSRComClass.enCli.진료과별)
			{
				aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if(m_Condi.Cli == NorlaDor.YSR.YSRComClass.enCli.진료실별)
			{
				aSubCondi = "AND JS.JINRYOSIL = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.SubValue);
			}
			else if(m_Condi.Cli == NorlaDor.YSR.YSRComClass.enCli.담당의별)
			{
				aSubCondi = "AND JS.DOCTORUID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.SubValue);
			}
			else
				aSubCondi = string.Empty ;
		}
		#endregion
		#region ExecuteLoad
		/// <summary>
		/// Returns the result table. If LoadData fails, it returns an empty new table and skips the
		/// grid layout, but it still applies the saved widths and styles the ITEM column.
		/// </summary>
		public System.Data.DataTable ExecuteLoad()
		{
			System.Data.DataTable sourTable = new System.Data.DataTable();
			System.Data.DataTable columnTable = new System.Data.DataTable();
			
			if(LoadData())
			{
				// The two fixed rows hold a two-level header. The top row repeats each group
				// caption over a pair of columns so Spill merging joins them, and the second row
				// labels each pair's two amount columns.
				m_Grid.Rows.Fixed = 2;
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.IncomeDoctorSumInfoList.DataTable.TableName;

				m_Grid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill ;

				// Merging is allowed on the first two columns and the two header rows, so
				// identical adjacent captions collapse into one cell.
				m_Grid.Cols[0].AllowMerging = m_Grid.Cols[1].AllowMerging = true;
				m_Grid.Rows[0].AllowMerging = m_Grid.Rows[1].AllowMerging = true;
				
				for(int i=0;i<12;i++)
				{
					m_Grid.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
				}
				m_Grid[0,0] = m_Grid[1,0] = "보험/담당의" ;
				m_Grid[0,1] = m_Grid[0,2] = "의료보험";
				m_Grid[0,3] = m_Grid[0,4] = "의료보호";
				m_Grid[0,5] = m_Grid[0,6] = "자보";
				m_Grid[0,7] = m_Grid[0,8] = "산재";
				m_Grid[0,9] = m_Grid[0,10] = "일반/재해";
				m_Grid[0,11] = m_Grid[0,12] = "총계";
				m_Grid[1,1] ="총진료비";
				m_Grid[1,2] ="비급여";
				m_Grid[1,3] ="총진료비";
				m_Grid[1,4] ="비급여";
				m_Grid[1,5] ="총진료비";
				m_Grid[1,6] ="비급여";
				m_Grid[1,7] ="총진료비";
				m_Grid[1,8] ="비급여";
				m_Grid[1,9] ="총진료비";
				m_Grid[1,10] ="비급여";
				m_Grid[1,11] ="총진료비";
				m_Grid[1,12] ="비급여";
				
				sourTable = this.IncomeDoctorSumInfoList.DataTable;
				columnTable = NorlaDor.YSR.YSRComClass.YSRQueryCom.GetColumnAuth(m_Condi);
				
				// Every column starts read-only and hidden. Amount columns get right alignment and
				// the "#,##0" format (1234567 shows as 1,234,567). A column becomes visible only
				// if it is ITEM or an amount column and columnTable has a row with AUTH "1" and
				// COL equal to its name.
				if(sourTable.Columns.Count > 0)
				{
					for(int i=0; i<sourTable.Columns.Count;i++)
					{
						System.Data.DataColumn threeColumn = sourTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Visible = false;
						if( threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY1.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY2.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY3.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY4.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY5.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY6.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI1.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI2.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI3.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI4.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI5.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI6.ColumnName )
						{
							m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}
									
						if( threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY1.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY2.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY3.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY4.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY5.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.BONNGY6.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI1.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI2.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI3.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI4.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI5.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.TOTJINRYOBI6.ColumnName ||
							threeColumn.ColumnName == IncomeDoctorSumInfoList.ITEM.ColumnName)

						{
							// Linear scan of the auth rows that stops at the first match. A column
							// with no matching row stays hidden.
							for(int k=0;k<columnTable.Rows.Count;k++)
							{
								System.Data.DataRow rowColumn = columnTable.Rows[k];
								
								if(rowColumn["AUTH"].ToString() == "1" && rowColumn["COL"].ToString() == threeColumn.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

			int nWidth = 0;

			// Saved widths for this user, ordered by the first two characters of SETUPVALUE.
			// Single quotes in UserId are doubled so the literal stays intact.
			string strSQL = "SELECT SETUPSECT, SETUPVALUE FROM FOPTION WHERE SETUPSECT LIKE 'sIcBohumOne_%' " +
							"AND SETUPUSER = '" + (m_Condi.UserId ?? string.Empty).Replace("'", "''") + "' order by substring(setupvalue,1,2)";

			System.Data.Odbc.OdbcDataReader aReader = null;

			aReader = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteReader(strSQL);
			while(aReader.Read())
			{
				// The text from index 3 on is parsed as an integer. The widths go to columns 0, 1,
				// 2… in reader order, so the nth row sets the nth column's width.
				int nVal = System.Convert.ToInt32(aReader.GetString(1).Substring(3));
				m_Grid.Cols[nWidth].Width = nVal ;
				nWidth++;
			}
			
			// Columns are looked up by name here, after visibility and widths are set, to style
			// the doctor-name column.
			m_Grid.Cols[IncomeDoctorSumInfoList.ITEM.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
			m_Grid.Cols[IncomeDoctorSumInfoList.ITEM.ColumnName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
			return sourTable;
		}
		#endregion

		#region 자료읽기
		/// <summary>
		/// Builds one SQL statement covering every year from aStartYear to aEndYear, loads it
		/// through CombineQuery and sets captions. It returns false only when m_DataSet is null.
		/// </summary>
		private bool LoadData()
		{
			// Starts as null. C# string concatenation treats null as empty, so the first += yields
			// just the appended text.
			string sQuery = null;

			if(m_DataSet != null)
			{
				// One block per year, against tables named with that year's number. With start
				// year Y and end year Y+1, the blocks for Y and Y+1 are joined by a single UNION
				// ALL.
				for(int i=aStartYear;i<= aEndYear;i++)
				{
					// OutIn selects the sources. All unions the JSO/TSUNABO rows with the
					// ADM/TSUNABI rows, In uses only ADM/TSUNABI, and any other value uses only
					// JSO/TSUNABO.
					if(m_Condi.OutIn == NorlaDor.YSR.YSRComClass.enOutIn.All)
					{
						sQuery += "SELECT JS.DOCTORUID, U.UNAME AS ITEM, JS.UDEPT, (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY ";
						sQuery += "FROM JSO" + i.ToString() + " JS, TSUNABO" + i.ToString() + " T, USERINFO U ";
						// Every block keeps only doctors who share the requesting user's
						// YOYANGNUM. Every block yields the same five columns so UNION ALL lines
						// them up.
						sQuery += "WHERE JS.WNO = T.WNO AND JS.DOCTORUID = U.USERID ";
						sQuery += "AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.UserId) + ")) ";
						sQuery += aDuration;
						sQuery += aSubCondi;
						sQuery += aUDept;						
						sQuery += m_Filter;
						sQuery += "UNION ALL ";

						sQuery += "SELECT A.DOCTORUID, U.UNAME AS ITEM, A.UDEPT, (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY ";
						sQuery += "FROM ADM A, TSUNABI" + i.ToString() + " T, USERINFO U ";
						sQuery += "WHERE A.ADMNO = T.ADMNO AND A.DOCTORUID = U.USERID ";
						sQuery += "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.UserId) + ")) ";
						// The ADM branch filters on T.PAYDATE and rewrites the JS alias to A in
						// the shared fragments. m_Filter is appended without rewriting.
						sQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
						sQuery += aSubCondi.Replace("JS", "A");
						sQuery += aUDept.Replace("JS", "A");
						sQuery += m_Filter;
					}
					else if(m_Condi.OutIn == NorlaDor.YSR.YSRComClass.enOutIn.In)
					{
						sQuery += "SELECT A.DOCTORUID, U.UNAME AS ITEM, A.UDEPT, (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY ";
						sQuery += "FROM ADM A, TSUNABI" + i.ToString() + " T, USERINFO U ";
						sQuery += "WHERE A.ADMNO = T.ADMNO AND A.DOCTORUID = U.USERID ";
						sQuery += "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.UserId) + ")) ";
						sQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
						sQuery += aSubCondi.Replace("JS", "A");
						sQuery += aUDept.Replace("JS", "A");
						sQuery += m_Filter;
					}
					else
					{
						sQuery += "SELECT JS.DOCTORUID, U.UNAME AS ITEM, JS.UDEPT, (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY ";
						sQuery += "FROM JSO" + i.ToString() + " JS, TSUNABO" + i.ToString() + " T, USERINFO U ";
						sQuery += "WHERE JS.WNO = T.WNO AND JS.DOCTORUID = U.USERID ";
						sQuery += "AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						sQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(m_Condi.UserId) + ")) ";
						sQuery += aDuration;
						sQuery += aSubCondi;
						sQuery += aUDept;
						sQuery += m_Filter;
					}
					
					if(i != aEndYear) sQuery += "UNION ALL ";
				}

				// Sorting on the first column, DOCTORUID, puts each doctor's rows next to each
				// other, which the merge in CombineQuery depends on.
				sQuery += "ORDER BY 1 ";
				// Both are cleared so a repeated load doesn't append to earlier results.
				m_DataSet.Clear();
				m_IncomeDoctorSumInfoList.DataTable.Clear();

				CombineQuery(sQuery);

				if(m_IncomeDoctorSumInfoList.Count >= 0)
				{
					m_IncomeDoctorSumInfoList.SetColsCaption();
					
					return true;
				}
				else
					return false;
			}
			else
				return false;

		}
		#endregion
		#region 중복자료 합치기
		
		/// <summary>
		/// Folds rows into one result row per DOCTORUID, comparing each row only with the one
		/// before it. The UDEPT code picks the slot: 0 and 7 go to slot 5, 1 and 2 to slot 1, 3 and
		/// 4 to slot 2, 5 to slot 3, and 6 to slot 4. Any other code goes only into the slot 6
		/// total.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			string aTempCode = string.Empty;
			// Counts result rows added so far, so i-1 indexes the row of the current doctor.
			int i = 0;
			System.Data.DataTable dt = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			foreach (System.Data.DataRow row in dt.Rows)
			{
				// A match with the previous DOCTORUID adds to the existing row. Rows (D1, UDEPT 1,
				// 100, 10) then (D1, UDEPT 3, 50, 5) give slot1 100/10, slot2 50/5 and slot6
				// 150/15.
				if (aTempCode == row["DOCTORUID"].ToString() )
				{
					// Amounts are stored as strings, so each update parses the current value and
					// the new value as doubles and writes the sum back as a string.
					NorlaDor.YSR.YSRComClass.UBDataRowInfo item = m_IncomeDoctorSumInfoList.GetItem(i-1);
					switch(row["UDEPT"].ToString())
					{
						case "0":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI5, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI5)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY5, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY5)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "1":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI1, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI1)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY1, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY1)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "2":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI1, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI1)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY1, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY1)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "3":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI2, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI2)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY2, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY2)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "4":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI2, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI2)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY2, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY2)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "5":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI3, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI3)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY3, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY3)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "6":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI4, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI4)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY4, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY4)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
						case "7":
							item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI5, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI5)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
							item.SetValue(IncomeDoctorSumInfoList.BONNGY5, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY5)) + System.Convert.ToDouble(row["BONNGY"])));
							break;
					}
					// Runs for every merged row regardless of UDEPT, so slot 6 holds the doctor's
					// total across all codes.
					item.SetValue(IncomeDoctorSumInfoList.TOTJINRYOBI6, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.TOTJINRYOBI6)) + System.Convert.ToDouble(row["TOTJINRYOBI"])));
					item.SetValue(IncomeDoctorSumInfoList.BONNGY6, System.Convert.ToString(System.Convert.ToDouble(item.GetValue(IncomeDoctorSumInfoList.BONNGY6)) + System.Convert.ToDouble(row["BONNGY"])));
				}
				else
				{
					// A new doctor starts with every amount slot at "0". The row's own amounts are
					// then written to its UDEPT slot and to slot 6.
					System.Data.DataRow newRow = m_IncomeDoctorSumInfoList.DataTable.NewRow();
					newRow[IncomeDoctorSumInfoList.ITEM.ColumnName] = row["ITEM"].ToString() ;
					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI1.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.BONNGY1.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI2.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.BONNGY2.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI3.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.BONNGY3.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI4.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.BONNGY4.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI5.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.BONNGY5.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI6.ColumnName] = "0" ;
					newRow[IncomeDoctorSumInfoList.BONNGY6.ColumnName] = "0" ;

					if(row["UDEPT"].ToString() == "0" | row["UDEPT"].ToString() == "7")
					{
						newRow[IncomeDoctorSumInfoList.TOTJINRYOBI5.ColumnName] = row["TOTJINRYOBI"].ToString();
						newRow[IncomeDoctorSumInfoList.BONNGY5.ColumnName] = row["BONNGY"].ToString() ;
					}
					else if(row["UDEPT"].ToString() == "1" | row["UDEPT"].ToString() == "2")
					{
						newRow[IncomeDoctorSumInfoList.TOTJINRYOBI1.ColumnName] = row["TOTJINRYOBI"].ToString();
						newRow[IncomeDoctorSumInfoList.BONNGY1.ColumnName] = row["BONNGY"].ToString() ;
					}
					else if(row["UDEPT"].ToString() == "3" | row["UDEPT"].ToString() == "4")
					{
						newRow[IncomeDoctorSumInfoList.TOTJINRYOBI2.ColumnName] = row["TOTJINRYOBI"].ToString();
						newRow[IncomeDoctorSumInfoList.BONNGY2.ColumnName] = row["BONNGY"].ToString() ;
					}
					else if(row["UDEPT"].ToString() == "5")
					{
						newRow[IncomeDoctorSumInfoList.TOTJINRYOBI3.ColumnName] = row["TOTJINRYOBI"].ToString();
						newRow[IncomeDoctorSumInfoList.BONNGY3.ColumnName] = row["BONNGY"].ToString() ;
					}
					else if(row["UDEPT"].ToString() == "6")
					{
						newRow[IncomeDoctorSumInfoList.TOTJINRYOBI4.ColumnName] = row["TOTJINRYOBI"].ToString();
						newRow[IncomeDoctorSumInfoList.BONNGY4.ColumnName] = row["BONNGY"].ToString() ;
					}

					newRow[IncomeDoctorSumInfoList.TOTJINRYOBI6.ColumnName] = row["TOTJINRYOBI"].ToString();
					newRow[IncomeDoctorSumInfoList.BONNGY6.ColumnName] = row["BONNGY"].ToString() ;
					m_IncomeDoctorSumInfoList.DataTable.Rows.Add(newRow);
					i++;
				}
				// Updated after both branches, so the next row is compared with this row's doctor.
				aTempCode = row["DOCTORUID"].ToString();
			}
		}
		#endregion
		#region 사용자 정의 칼럼 사이즈 읽기
		/// <summary>
		/// Returns an open reader over every FOPTION column for the current user's saved width
		/// settings. The caller reads and disposes it, and it depends on the static m_Condi set by
		/// the last constructed manager.
		/// </summary>
		public static System.Data.Odbc.OdbcDataReader ChageColsOne()
		{
			string strSQL = string.Empty;
						
			strSQL = "SELECT * FROM FOPTION WHERE (SETUPSECT LIKE 'sIcBohumOne_%') " +
				"AND SETUPUSER = '" + (m_Condi.UserId ?? string.Empty).Replace("'", "''") + "'  order by substring(setupvalue,1,2)";

			return NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteReader(strSQL);
		}
		#endregion

		#endregion
	}
}
