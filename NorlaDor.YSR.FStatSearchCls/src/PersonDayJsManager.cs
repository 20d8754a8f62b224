/*
 * Builds a weekday visit statistic and its patient list for one search condition. InitDataValue
 * must run first: it turns the condition into SQL fragments and turns m_SubQuery into a date
 * clause. LoadData joins one SELECT per year of the yearly JSO and TSUNABO tables. With no sub
 * query, CombineQuery folds the rows into eight summary rows (Sunday to Saturday, then a total).
 * With a sub query, the matching patient rows fill the table directly. ExecuteLoad and
 * ExecuteLoadSub then bind the shared DataSet to the grid, show only permitted columns and apply
 * column widths read from the ini file.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// FPatientDayJsManager에 대한 요약 설명입니다.
	/// </summary>
	public class PersonDayJsManager
	{
		#region Member Variable
		private PersonDayJsInfoList m_PersonDayJsInfoList;
		private DataSet m_DataSet;
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Year range of the search. LoadData adds one SELECT for each year from aStartYear to
		/// aEndYear, inclusive.
		/// </summary>
		private int aStartYear, aEndYear;
		private string aSubCondi, aDuration, aUDept;
		private string m_IniFile = string.Empty;
        /// <summary>
        /// Buffer of 512 characters shared by both ini width reads. It is allocated once in
        /// InitDataValue and reused.
        /// </summary>
        System.Text.StringBuilder result = null;
		/// <summary>
		/// Empty means summary mode. Otherwise it holds a date string, which InitDataValue replaces
		/// with a JSDATE clause.
		/// </summary>
		private string m_SubQuery = string.Empty;
		private string m_Filter = string.Empty;
		private static string m_DataSetName = @"DayJsInfoSet";
		#endregion

		#region Public Property
		public PersonDayJsInfoList PersonDayJsInfoList{ get{return m_PersonDayJsInfoList;} }
		public DataSet DataSet{ get{return m_DataSet;} }
		#endregion

		public PersonDayJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = string.Empty;
			InitDataValue();
		}

		public PersonDayJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = aSubQuery;
			InitDataValue();
		}
		
		private void InitDataValue()
		{
			// ini 파일
            int iPos = System.Windows.Forms.Application.StartupPath.LastIndexOf(@"\", System.Windows.Forms.Application.StartupPath.Length);
            // Removes everything after the last backslash, so the ini file lives beside the
            // startup folder. For example, D:\Stat\Run gives D:\Stat\windows\FStat_C.ini.
            m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(iPos + 1, System.Windows.Forms.Application.StartupPath.Length - iPos - 1);
			m_IniFile += @"windows\FStat_C.ini";
            result = new StringBuilder(512);

			// DataSet 생성
			m_DataSet = new DataSet(m_DataSetName);

			// PersonDayJsInfo 생성
			m_PersonDayJsInfoList = new PersonDayJsInfoList(m_DataSet, m_Condi, m_IniFile);

			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			// Both bounds are inclusive and are quoted as given. StartDate and EndDate must also
			// parse in Convert.ToDateTime above, or that call throws.
			aDuration = @"AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + @" ";
			aDuration += @"AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + @" ";
			
			//구분
			if(m_Condi.UDept != enUDept.All)
				aUDept = @"AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + @" ";
			else
				aUDept = string.Empty;

			// 조건대상 ex)진료과별, 의사별, 의료급여 승인번호, 개별 번호
			if(m_Condi.Cli == enCli.진료과별)	// 내과, 외과, 소아과..
			{
				// Keeps rooms whose PCINFO row shares a YOYANGNUM with the current user. The inner
				// lookup returns a row only when that user's USERINFO row also has SUBJECT equal
				// to SubValue.
				aSubCondi = @"AND JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += @"WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += @"WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + @" ";
				aSubCondi += @"AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + @")) ";
			}
			else if(m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = @"AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if(m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = @"AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}

			// 요일별, Default 0
			if(m_SubQuery != @"")
			{
				// The first ten characters must form the date. A shorter string makes Substring
				// throw.
				if(m_SubQuery.Substring(0, 10) == @"1900-01-01")
				{
					// 1900-01-01 is the JSDATE placeholder that SetDataRow gives a weekday with no
					// visits. Matching it exactly returns no real visits.
					m_SubQuery = @"AND (JS.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10)) + @" ) ";
					return;
				}
				else if(m_SubQuery.Substring(0, 10) == @"1900-01-02")
				{
					// 1900-01-02 is the JSDATE that CalcDataRow writes into the total row. It
					// selects the whole search period.
					m_SubQuery = aDuration;
					return;
				}
				
				string tempStr = Convert.ToDateTime(m_SubQuery).DayOfWeek.ToString();
				DateTime start = Convert.ToDateTime(m_Condi.StartDate).AddDays(-1);
				DateTime tempStart = start;
				// For a seven-day range, start is the day before StartDate and endDay is 8. The
				// inner loop runs seven times, moving start from StartDate to EndDate, and adds an
				// OR term for each date on the same weekday as the given date.
				int endDay = (Convert.ToDateTime(m_Condi.EndDate) - start).Days + 1;
				// The given date itself is the first term, so the clause is never empty.
				m_SubQuery = @"AND (JS.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0, 10));

				for(; tempStart <= Convert.ToDateTime(m_Condi.EndDate); tempStart = tempStart.AddMonths(1))
				{
					for(int i = 1; i < endDay; i++)
					{
						start = start.AddDays(1);
						if(start.DayOfWeek.ToString() == tempStr)
						{
							m_SubQuery += @" OR JS.JSDATE = " + UBString.QuotedStr(Convert.ToString(start).Substring(0, 10)) + @" ";
						}
					}
				}
				m_SubQuery += @" ) ";
			}
			else
			{
				// In summary mode the caller's filter is dropped, so the weekday totals cover
				// every visit that matches the condition.
				m_Filter = string.Empty;
			}
		}

		public DataTable ExecuteLoad()
		{
			// Stays an empty table when LoadData returns false. The width loop below then sets
			// nothing.
			DataTable dt = new DataTable();
			DataTable dtAuth = new DataTable();

            if(LoadData())
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = PersonDayJsInfoList.DataTable.TableName;
				dt = PersonDayJsInfoList.DataTable;
				// Permission rows grant a column when COL equals its name and AUTH is "1".
				dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				if(dt.Columns.Count > 0)
				{
					for(int i = 0; i < dt.Columns.Count; i++)
					{
						DataColumn dc = dt.Columns[i];
						// Grid column i is matched to table column i by position, so the grid must
						// have no columns ahead of the bound ones.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						// Every column starts hidden. Only the summary columns named below can be
						// shown, and only when a permission row allows them.
						m_Grid.Cols[i].Visible = false;

						if(PersonDayJsInfoList.DAY.ColumnName == dc.ColumnName ||	PersonDayJsInfoList.CHO.ColumnName == dc.ColumnName ||
							PersonDayJsInfoList.JAE.ColumnName == dc.ColumnName || PersonDayJsInfoList.MALE.ColumnName == dc.ColumnName ||
							PersonDayJsInfoList.FEMALE.ColumnName == dc.ColumnName || PersonDayJsInfoList.SUM.ColumnName == dc.ColumnName ||
							PersonDayJsInfoList.TOTJINRYOBI.ColumnName == dc.ColumnName || PersonDayJsInfoList.BONNGY.ColumnName == dc.ColumnName
							|| PersonDayJsInfoList.AVGDAYVISIT.ColumnName == dc.ColumnName)
						
						{
							for(int j = 0; j < dtAuth.Rows.Count; j++)
							{
								DataRow dr = dtAuth.Rows[j];

								if(dr["AUTH"].ToString() == @"1" && dr["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

            string val       = string.Empty;
            int    nPrintVal = 0;
            try
            {
				// Reads the same TwoGrid key as ExecuteLoadSub, so both views share one width
				// list.
				CiniMgr.GetPrivateProfileString(@"TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", result, 512, m_IniFile);
                val = result.ToString();
				
				// Ini 파일에 Data가 있는지 확인
				if(val != @"NoData" && val.Trim() != "")
				{
					// Widths are space-separated and are used in order. When the list runs out,
					// the last width repeats. For example, "80 60" over three columns gives 80,
					// 60, 60.
					for (int iCol = 0; iCol < dt.Columns.Count; iCol++)
					{
						int iPos = val.IndexOf(" ", 0, val.Length);

						if(iPos != -1)
						{
							nPrintVal = Convert.ToInt32(val.Substring(0, iPos));
							val = val.Remove(0, iPos).Trim();
						}
						else
						{
							nPrintVal = Convert.ToInt32(val);
						}
					
						m_Grid.Cols[iCol].Width = nPrintVal;
					} 
				}
            }

            catch{}

			// Runs even when LoadData fails, and looks the columns up by name.
			m_Grid.Cols[PersonDayJsInfoList.DAY.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
			m_Grid.Cols[PersonDayJsInfoList.DAY.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
			m_Grid.Cols[PersonDayJsInfoList.TOTJINRYOBI.ColumnName].TextAlign = TextAlignEnum.RightCenter;	// TOTJINRYOBI
			m_Grid.Cols[PersonDayJsInfoList.TOTJINRYOBI.ColumnName].Format = @"#,##0";
			m_Grid.Cols[PersonDayJsInfoList.BONNGY.ColumnName].TextAlign = TextAlignEnum.RightCenter;	// BONNGY
			m_Grid.Cols[PersonDayJsInfoList.BONNGY.ColumnName].Format = @"#,##0";

			return dt;
		}

		/// <summary>
		/// Detail counterpart of ExecuteLoad, used when a sub query was given. Unlike ExecuteLoad,
		/// it reads widths only after a successful load and sets no column styles.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable dt = new DataTable();
			DataTable dtAuth = new DataTable();

			if(LoadData())
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = PersonDayJsInfoList.DataTable.TableName;
				dt = PersonDayJsInfoList.DataTable;
				dtAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				if(dt.Columns.Count > 0)
				{
					for(int i = 0; i < dt.Columns.Count; i++)
					{
						DataColumn dc = dt.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						m_Grid.Cols[i].Visible = false;

						// Only the patient detail columns can be shown, again subject to the
						// permission rows.
						if(PersonDayJsInfoList.JSDATE.ColumnName == dc.ColumnName ||	PersonDayJsInfoList.CNO.ColumnName == dc.ColumnName ||
							PersonDayJsInfoList.PATIENT.ColumnName == dc.ColumnName || PersonDayJsInfoList.UDEPT.ColumnName == dc.ColumnName ||
							PersonDayJsInfoList.JINRYOSIL.ColumnName == dc.ColumnName || PersonDayJsInfoList.PREGI.ColumnName == dc.ColumnName ||
							PersonDayJsInfoList.TEL.ColumnName == dc.ColumnName || PersonDayJsInfoList.ADDRESS.ColumnName == dc.ColumnName
							|| PersonDayJsInfoList.TEL2.ColumnName == dc.ColumnName)
						
						{
							for(int j = 0; j < dtAuth.Rows.Count; j++)
							{
								DataRow dr = dtAuth.Rows[j];

								if(dr["AUTH"].ToString() == @"1" && dr["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}

				}
				
				string val       = string.Empty;
				int    nPrintVal = 0;
				try
				{
					CiniMgr.GetPrivateProfileString(@"TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", result, 512, m_IniFile);
					val = result.ToString();
					
					// Ini 파일에 Data가 있는지 확인
					if(val != @"NoData" && val.Trim() != "")
					{
						for (int iCol = 0; iCol < dt.Columns.Count; iCol++)
						{
							int iPos = val.IndexOf(" ", 0, val.Length);

							if(iPos != -1)
							{
								nPrintVal = Convert.ToInt32(val.Substring(0, iPos));
								val = val.Remove(0, iPos).Trim();
							}
							else
							{
								nPrintVal = Convert.ToInt32(val);
							}
					
							m_Grid.Cols[iCol].Width = nPrintVal;
						} 
					}
				}

				catch{}
			}
			return dt;
		}

		private bool LoadData()
		{
			// Starts as null. String concatenation treats null as empty, so the first += yields
			// plain text.
			string query = null;

			if(m_DataSet != null)
			{
				for(int year = aStartYear; year <= aEndYear; year++)
				{
					if(m_SubQuery == @"")
					{
						// Summary mode selects one row per visit. TOTJINRYOBI is BONGY plus
						// CHUNGGU, which CalcDataRow then adds up.
						query += @"SELECT JS.JSDATE, JS.CHOJAE, P.GENDER, (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY  ";
					}
					else
					{
						
						query += @"SELECT JS.JSDATE, P.CNO, P.PATIENT, GetUDeptToHan(JS.UDEPT) AS UDEPT, JS.JINRYOSIL, ";
						query += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
						query += @"substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2 ";
					}

					// The table names carry the year. A range over two calendar years gives two
					// SELECTs joined by one UNION ALL.
					query += @"FROM JSO" + year.ToString() + @" JS, PATIENT P, PATIENT1 P1, TSUNABO" + year.ToString() + @" T ";
					query += @"WHERE JS.CNO = P.CNO AND JS.WNO = T.WNO AND P.CNO = P1.CNO ";
					query += @"AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
					// Limits visits to doctors whose USERINFO row shares the current user's
					// YOYANGNUM.
					query += @"WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + @")) ";
					query += aDuration;
					query += aSubCondi;
					query += aUDept;
					query += m_SubQuery;
					query += m_Filter;

                    // In detail mode, GROUP BY folds repeated visits by the same patient on the
                    // same date into one row.
                    query += m_SubQuery == "" ? " " : " GROUP BY JS.JSDATE, P.CNO, P.PATIENT, JS.UDEPT, JS.JINRYOSIL, " + (YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI") + ", P.TEL, P.ADDRESS, P1.TEL2 ";
					
					if(year != aEndYear)
					{
						query += @"UNION ALL ";
					}
				}	
				// Applies to the whole union and sorts by JSDATE, the first column in both modes.
				query += @"ORDER BY 1 ";

				// Clearing first makes a repeated load replace the rows instead of adding to them.
				m_DataSet.Clear();
				m_PersonDayJsInfoList.DataTable.Clear();

				try
				{
					// Summary mode fills the table through CombineQuery. Detail mode fills it
					// straight from the query.
					if(m_SubQuery == @"")
						CombineQuery(query);
					else
						YSRConnect.YSRExecuteFill(query, m_PersonDayJsInfoList.DataTable);
				}
				// A failed search goes on to StatQueryCom, which shows its error, not an empty table.
				catch { throw; }

				if(m_PersonDayJsInfoList.Count >= 0)
				{
					m_PersonDayJsInfoList.SetColsCaption();
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		private void CombineQuery(string aQuery)
		{
			// Creates the eight summary rows first, so GetItem 0 to 7 exist before any visit is
			// counted.
			SetDataRow();

			try
			{
				DataTable dt = YSRConnect.YSRExecuteFill(aQuery, @"PATIENT");

				for(int i = 0; i < dt.Rows.Count; i++)
				{
					DataRow dr = dt.Rows[i];
					
					
					// DayOfWeek names come from the enum, not the culture. Index 0 is Sunday
					// through 6 for Saturday, matching the labels in SetDataRow.
					if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Sunday")
					{
						UBDataRowInfo DataRow_SUN = m_PersonDayJsInfoList.GetItem(0);
						CalcDataRow(DataRow_SUN, dr);
					}
					else if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Monday")
					{
						UBDataRowInfo DataRow_MON = m_PersonDayJsInfoList.GetItem(1);
						CalcDataRow(DataRow_MON, dr);
					}
					else if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Tuesday")
					{
						UBDataRowInfo DataRow_TUE = m_PersonDayJsInfoList.GetItem(2);
						CalcDataRow(DataRow_TUE, dr);
					}
					else if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Wednesday")
					{
						UBDataRowInfo DataRow_WED = m_PersonDayJsInfoList.GetItem(3);
						CalcDataRow(DataRow_WED, dr);
					}
					else if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Thursday")
					{

						UBDataRowInfo DataRow_THU = m_PersonDayJsInfoList.GetItem(4);
						CalcDataRow(DataRow_THU, dr);
					}
					else if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Friday")
					{
						UBDataRowInfo DataRow_FRI = m_PersonDayJsInfoList.GetItem(5);
						CalcDataRow(DataRow_FRI, dr);
					}
					else if(Convert.ToDateTime(dr["JSDATE"]).DayOfWeek.ToString() == @"Saturday")
					{
						UBDataRowInfo DataRow_SAT = m_PersonDayJsInfoList.GetItem(6);
						CalcDataRow(DataRow_SAT, dr);
					}
				}

				// Holds the number of each weekday in the search range, used as the divisor below.
				int[] day = SetEachDaySum();	

				for(int i = 0; i < 7; i++)
				{
					UBDataRowInfo TotalSum = m_PersonDayJsInfoList.GetItem(7);
					UBDataRowInfo DataRow = m_PersonDayJsInfoList.GetItem(i);

					if(Convert.ToInt64(DataRow.GetValue(PersonDayJsInfoList.SUM)) != 0)
					{
						// Overwrites the running value that CalcDataRow left, using integer
						// division. For example, 9 Monday visits over 4 Mondays gives 2.
						DataRow.SetValue(PersonDayJsInfoList.AVGDAYVISIT,Convert.ToString(Convert.ToInt64(DataRow.GetValue(PersonDayJsInfoList.SUM))/day[i]));
						// The total row's average is the sum of the weekday averages. For example,
						// Monday 2 plus Tuesday 3 gives 5. A weekday with SUM 0 keeps "0" and adds
						// nothing.
						TotalSum.SetValue(PersonDayJsInfoList.AVGDAYVISIT,Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.AVGDAYVISIT)) + Convert.ToInt64(DataRow.GetValue(PersonDayJsInfoList.SUM))/day[i]));
					}
				}
			}
			catch(Exception e)
			{
				// Logs the message and rethrows with the original stack, so LoadData's caller
				// still sees the failure.
				Console.WriteLine(e.Message);
				throw;
			}			
		}

		/// <summary>
		/// Dataset의 Table을 Init함.
		/// </summary>
		private void SetDataRow()
		{
			// Rows 0 to 6 are Sunday to Saturday and row 7 is the total. CombineQuery and
			// CalcDataRow address them by these indexes.
			for(int i = 0; i < 8; i++)
			{
				string strDay = string.Empty;
				
				switch(i)
				{
					case 0 :
						strDay = @"일";
						break;
					case 1 :
						strDay = @"월";
						break;
					case 2 :
						strDay = @"화";
						break;
					case 3 :
						strDay = @"수";
						break;
					case 4 :
						strDay = @"목";
						break;
					case 5 :
						strDay = @"금";
						break;
					case 6 :
						strDay = @"토";
						break;
					case 7 :
						strDay = @"합계";
						break;
				}

				DataRow dr = m_PersonDayJsInfoList.DataTable.NewRow();
				dr[PersonDayJsInfoList.DAY.ColumnName] = strDay;
				// Counts start as the string "0" because CalcDataRow parses each stored value with
				// Convert.ToInt64 before adding.
				dr[PersonDayJsInfoList.CHO.ColumnName] = @"0";
				dr[PersonDayJsInfoList.JAE.ColumnName] = @"0";
				dr[PersonDayJsInfoList.MALE.ColumnName] = @"0";
				dr[PersonDayJsInfoList.FEMALE.ColumnName] = @"0";
				dr[PersonDayJsInfoList.SUM.ColumnName] = @"0";
				dr[PersonDayJsInfoList.TOTJINRYOBI.ColumnName] = @"0";
				dr[PersonDayJsInfoList.BONNGY.ColumnName] = @"0";
				// A placeholder date that stays only on weekdays with no visits. InitDataValue
				// recognises it as a sub query.
				dr[PersonDayJsInfoList.JSDATE.ColumnName] = @"1900-01-01";
				dr[PersonDayJsInfoList.AVGDAYVISIT.ColumnName] = @"0";
				m_PersonDayJsInfoList.DataTable.Rows.Add(dr);
			}
		}
		private int[] SetEachDaySum()
		{
			int[] day = new int[7] ;

			DateTime StartDay = Convert.ToDateTime(m_Condi.StartDate);
			DateTime EndDay = Convert.ToDateTime(m_Condi.EndDate);
			// Moving the end forward one day makes EndDate inclusive. A ten-day range starting on
			// a Sunday counts 2 Sundays, 2 Mondays, 2 Tuesdays and 1 of each other day. An end
			// before the start leaves every count at 0.
			EndDay = EndDay.AddDays(1);
			
			for(; StartDay < EndDay ; StartDay = StartDay.AddDays(1))
			{
				switch(StartDay.DayOfWeek.ToString())
				{
					case @"Sunday" :
						day[0]++;
						break;
					case @"Monday" :
						day[1]++;
						break;
					case @"Tuesday" :
						day[2]++;
						break;
					case @"Wednesday":
						day[3]++;
						break;
					case @"Thursday" :
						day[4]++;
						break;
					case @"Friday" :
						day[5]++;
						break;
					case @"Saturday" :
						day[6]++;
						break;
				}
			}

			return day;
		}

		/// <summary>
		/// DataSet에 Insert
		/// </summary>
		/// <param name="aDataRow"></param>
		/// <param name="aRow"></param>
		private void CalcDataRow(UBDataRowInfo aDataRow, DataRow aRow)
		{
			// Every visit is added both to its weekday row and to total row 7.
			UBDataRowInfo TotalSum = m_PersonDayJsInfoList.GetItem(7);

			// A CHOJAE value of "1" counts under CHO and any other value counts under JAE.
			// Likewise, GENDER "M" counts as MALE and any other value as FEMALE.
			if(Convert.ToString(aRow[@"CHOJAE"]) == @"1")
			{
				aDataRow.SetValue(PersonDayJsInfoList.CHO, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.CHO)) + 1));
				TotalSum.SetValue(PersonDayJsInfoList.CHO, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.CHO)) + 1));
			}
			else
			{
				aDataRow.SetValue(PersonDayJsInfoList.JAE, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.JAE)) + 1));
				TotalSum.SetValue(PersonDayJsInfoList.JAE, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.JAE)) + 1));
			}
		
			if(Convert.ToString(aRow["GENDER"]) == @"M")
			{
				aDataRow.SetValue(PersonDayJsInfoList.MALE, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.MALE)) + 1));
				TotalSum.SetValue(PersonDayJsInfoList.MALE, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.MALE)) + 1));
			}
			else
			{
				aDataRow.SetValue(PersonDayJsInfoList.FEMALE, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.FEMALE)) + 1));
				TotalSum.SetValue(PersonDayJsInfoList.FEMALE, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.FEMALE)) + 1));
			}

			aDataRow.SetValue(PersonDayJsInfoList.SUM, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.SUM)) + 1));
			aDataRow.SetValue(PersonDayJsInfoList.AVGDAYVISIT, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.SUM)) + 1));
			// Amounts are added as decimals from the query row onto the stored running total, then
			// stored back as text.
			aDataRow.SetValue(PersonDayJsInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.TOTJINRYOBI)) + Convert.ToDecimal(aRow["TOTJINRYOBI"])));
			aDataRow.SetValue(PersonDayJsInfoList.BONNGY, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonDayJsInfoList.BONNGY)) + Convert.ToDecimal(aRow["BONNGY"])));
			
			TotalSum.SetValue(PersonDayJsInfoList.SUM, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.SUM)) + 1));
			TotalSum.SetValue(PersonDayJsInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.TOTJINRYOBI)) + Convert.ToDecimal(aRow["TOTJINRYOBI"])));
			TotalSum.SetValue(PersonDayJsInfoList.BONNGY, Convert.ToString(Convert.ToInt64(TotalSum.GetValue(PersonDayJsInfoList.BONNGY)) + Convert.ToDecimal(aRow["BONNGY"])));

			// The weekday row keeps the date of the last visit processed. Rows arrive sorted by
			// JSDATE, so this is the latest one. The total row gets the 1900-01-02 marker that
			// InitDataValue treats as the whole period.
			aDataRow.SetValue(PersonDayJsInfoList.JSDATE, Convert.ToString(aRow["JSDATE"]));
			TotalSum.SetValue(PersonDayJsInfoList.JSDATE, Convert.ToString("1900-01-02"));
		}
	}
}
