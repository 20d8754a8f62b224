/*
 * Builds per-hour visit statistics for a date range and binds them to a C1FlexGrid. InitDataValue
 * runs from both constructors; it resolves the INI path, creates the DataSet and its
 * PersonTimeJsInfoList table, and prepares WHERE fragments for the date range, department, clinic
 * choice and optional hour. An empty sub-query means summary mode: LoadData unions one SELECT per
 * year, and CombineQuery tallies the fetched rows into one pre-built row per hour plus a closing
 * total row. A non-empty sub-query means detail mode: ExecuteLoadSub fills patient-level rows
 * directly. Both load methods then show only the columns the column-permission table allows and
 * apply INI column widths.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
	using System.Drawing;
	using C1.Win.C1FlexGrid;

	using NorlaDor.YSR.YSRComClass;

	/// <summary>
	/// PersonTimeJsManager에 대한 요약 설명입니다.
	/// </summary>
	public class PersonTimeJsManager
	{
		/// <summary>
		/// Starts as the caller's hour label, such as "14:00" or "합계", and InitDataValue replaces
		/// it with a SQL fragment. Its emptiness is what selects summary mode in LoadData.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Appended to every union branch. InitDataValue clears it in summary mode.
		/// </summary>
		private string m_Filter = string.Empty;
		
		private string m_IniFile = string.Empty;

		private PersonTimeJsInfoList m_PersonTimeJsInfoList;
		
		private DataSet m_DataSet;
		private static string m_DataSetName = "TimeJsInfoSet";

		private C1FlexGrid m_Grid;

		private YSRStatSearchCondi m_Condi;

		/// <summary>
		/// LoadData emits one SELECT per year from aStartYear through aEndYear, against tables
		/// named with that year.
		/// </summary>
		private int aStartYear, aEndYear;
		private string aSubCondi;
		private string aDuration;
		private string aUDept;

		/// <summary>
		/// Count of rows SetDataRow created. The row at index m_SumRow - 1 is the total row that
		/// CalcDataRow updates.
		/// </summary>
		private int m_SumRow = 0;

		#region Constructor

		/// <summary>
		/// 검색조건에 의거하여 PersonTimeJsInfo 클래스 컬렉션을 초기화합니다.
		/// </summary>
		/// <param name="aCondi">일자별 시간대별 통계현황표 검색조건입니다.</param>
		/// <param name="aGrid">삽입대상 그리드입니다.</param>
		/// <param name="aFilter">Grid Filter조건입니다.</param>
		public PersonTimeJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;

			m_Filter = aFilter;

			m_SubQuery = string.Empty;
			
			InitDataValue();
		}

		/// <summary>
		/// 검색조건에 의거하여 PersonTimeJsInfo 클래스 컬렉션을 초기화합니다.
		/// </summary>
		/// <param name="aCondi">일자별 시간대별 통계현황표 검색조건입니다.</param>
		/// <param name="aGrid">삽입대상 그리드입니다.</param>
		/// <param name="aSubQuery">시간대별 상세현황 조건입니다.</param>
		/// <param name="aFilter">Grid Filter조건입니다.</param>
		public PersonTimeJsManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;

			m_Filter = aFilter;

			m_SubQuery = aSubQuery;
			
			InitDataValue();
		}

		#endregion

		#region Properties

		/// <summary>
		/// 통계 List를 접근합니다.
		/// </summary>
		public PersonTimeJsInfoList PersonTimeJsInfoList
		{
			get
			{
				return m_PersonTimeJsInfoList;
			}
		}

		/// <summary>
		/// 쿼리로 채워진 DataSet를 접근합니다.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				return m_DataSet;
			}
		}

		#endregion

		#region Function

		private void InitDataValue() 
		{			
			// Replaces the last folder of the startup path. For example, "C:\App\bin" has its last
			// backslash at index 6; Remove keeps "C:\App\", and the append gives
			// "C:\App\windows\FStat_C.ini".
			int aIndex = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(aIndex + 1, Application.StartupPath.Length - aIndex - 1);
			m_IniFile += @"windows\FStat_C.ini";
			
			m_DataSet = new DataSet(m_DataSetName);
			// Must follow m_IniFile, because the list reads its column layout from that file.
			m_PersonTimeJsInfoList = new PersonTimeJsInfoList(m_DataSet, m_Condi, m_IniFile);

			// StartDate and EndDate must parse as dates, or Convert.ToDateTime throws.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " "; 
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " "; 

			if (m_Condi.UDept != enUDept.All) 
			{
				// The department filter is one less than the enum's integer. For example, a
				// converted value of 2 produces "AND JS.UDEPT = 1".
				aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}
			else
			{
				aUDept = string.Empty;
			}

			// Only these three clinic choices add a filter; every other choice leaves aSubCondi
			// empty.
			if (m_Condi.Cli == enCli.진료과별) 
			{
				aSubCondi = "AND JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " "; 
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) "; 
			}
			else if (m_Condi.Cli == enCli.진료실별) 
			{
				aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if (m_Condi.Cli == enCli.담당의별) 
			{
				aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}

			
			if (m_SubQuery != "")
			{				
				// "합계" becomes a single space. The sub-query is then non-empty, so detail mode
				// stays on, but no hour limit is applied.
				if (m_SubQuery == "합계")
				{
					m_SubQuery = " ";
				}
				else
				{
					string aTime = string.Empty; 

					// The upper bound is the next hour, padded to two characters so the string
					// comparison matches numeric order. "08:00" gives 8 + 1 = 9, written "09";
					// "09:00" gives "10". The range covers hours h inclusive to h + 1 exclusive.
					if (Convert.ToInt32(m_SubQuery.Substring(0, 2)) < 9)
					{
						aTime = "0" + Convert.ToString(Convert.ToInt32(m_SubQuery.Substring(0, 2)) + 1);
					}
					else
					{
						aTime = Convert.ToString(Convert.ToInt32(m_SubQuery.Substring(0, 2)) + 1);
					}

                    // On PostgreSQL, JSTIME is cast to text before SUBSTRING; otherwise SUBSTRING
                    // is applied to it directly.
                    m_SubQuery = YSRConnect.UsingPostgreSql ?

					m_SubQuery = "AND SUBSTRING(JS.JSTIME::text, 1, 2) >= " + UBString.QuotedStr(m_SubQuery.Substring(0, 2)) + 
						" AND SUBSTRING(JS.JSTIME::text, 1, 2) < " + UBString.QuotedStr(aTime)
						:
                    "AND SUBSTRING(JS.JSTIME, 1, 2) >= " + UBString.QuotedStr(m_SubQuery.Substring(0, 2)) + 
                    " AND SUBSTRING(JS.JSTIME, 1, 2) < " + UBString.QuotedStr(aTime);
				}
			}
			else
			{
				// In summary mode the grid filter is not applied to the query.
				m_Filter = string.Empty;
			}
		}

		/// <summary>
		/// SetBind에 정의된 정적변수에 의존하여 DataSet에 컬렉션을 생성하고 만들어진 DataSet에 따라 롱타임 DataTable를 
		/// 로드합니다.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			// An empty table is returned when LoadData fails.
			DataTable aDataTable = new DataTable();
			DataTable aColAuthTable = new DataTable();

			if(LoadData())
			{
				// Binding to the DataSet with DataMember set to the table name makes grid column i
				// correspond to table column i in the loops below.
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.PersonTimeJsInfoList.DataTable.TableName;

				aDataTable = this.PersonTimeJsInfoList.DataTable;
				// Each permission row is read through its "COL" (column name) and "AUTH" fields.
				aColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				if(aDataTable.Columns.Count > 0)
				{
					for(int i = 0; i < aDataTable.Columns.Count ; i++)
					{
						DataColumn aCol = aDataTable.Columns[i];
						// Every column starts hidden and read-only. Only the eight summary columns
						// listed below can become visible, and only when a permission row has AUTH
						// "1" and a matching COL.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = aCol.Caption;
						m_Grid.Cols[i].Visible = false;
						
						// 컬럼권한에 따른 그리드 컬럼 Visible 설정
						if((aCol.ColumnName == PersonTimeJsInfoList.JSTIME.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.CHO.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.JAE.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.MALE.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.FEMALE.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.SUM.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.TOTJINRYOBI.ColumnName)
							|(aCol.ColumnName == PersonTimeJsInfoList.BONNGY.ColumnName))
						{
							for(int j=0; j < aColAuthTable.Rows.Count; j++)
							{
								DataRow aRow = aColAuthTable.Rows[j];

								if((aRow["AUTH"].ToString() == "1")
									&& (aRow["COL"].ToString() == aCol.ColumnName))
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
			}

			string aColWidthList = string.Empty;
			int aWidth = 0;
			StringBuilder aSection = new StringBuilder(512);	// 값을 받기 위한 버퍼량 설정
			// "NoData" is the default that marks a missing key.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aSection, 512, m_IniFile);

			aColWidthList = aSection.ToString();
			if((aColWidthList != "NoData") && (aColWidthList.Trim() != ""))
			{
				// Widths are applied by position. When there are fewer tokens than columns, the
				// last token is reused because the else branch leaves the list unchanged. For
				// example, "40 80" with three columns gives widths 40, 80, 80. A non-numeric token
				// makes Convert.ToInt32 throw.
				for(int i = 0; i < aDataTable.Columns.Count; i++)
				{
					// 컬럼 넓이관련 값 읽기
					int aSpaceIndex = aColWidthList.IndexOf(" ", 0, aColWidthList.Length);
					if(aSpaceIndex != -1)
					{
						aWidth = Convert.ToInt32(aColWidthList.Substring(0, aSpaceIndex));

						aColWidthList	= aColWidthList.Remove(0, aSpaceIndex).Trim();
					}
					else
					{
						aWidth = Convert.ToInt32(aColWidthList);
					}
					
					m_Grid.Cols[i].Width = aWidth;
				}
			}
			
			// Styling is applied by column name, after binding and widths.
			m_Grid.Cols[PersonTimeJsInfoList.JSTIME.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[PersonTimeJsInfoList.JSTIME.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
			m_Grid.Cols[PersonTimeJsInfoList.TOTJINRYOBI.ColumnName].TextAlign = TextAlignEnum.RightCenter;
			m_Grid.Cols[PersonTimeJsInfoList.TOTJINRYOBI.ColumnName].Format = "#,##0";
			m_Grid.Cols[PersonTimeJsInfoList.BONNGY.ColumnName].TextAlign = TextAlignEnum.RightCenter;
			m_Grid.Cols[PersonTimeJsInfoList.BONNGY.ColumnName].Format = "#,##0";

			return aDataTable;
		}

        /// <summary>
        /// Mirrors ExecuteLoad for detail mode. The columns that may be shown are the patient
        /// fields; widths are applied only when LoadData succeeded; and no extra styling follows.
        /// It reads the same "TwoGrid" width key.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable aDataTable = new DataTable();
           DataTable aColAuthTable = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.PersonTimeJsInfoList.DataTable.TableName;

                aDataTable = this.PersonTimeJsInfoList.DataTable;
                aColAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aCol = aDataTable.Columns[i];
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aCol.Caption;
                        m_Grid.Cols[i].Visible = false;

                        // 컬럼권한에 따른 그리드 컬럼 Visible 설정
                        if ((aCol.ColumnName == PersonTimeJsInfoList.JSDATE.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.CNO.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.PATIENT.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.UDEPT.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.JINRYOSIL.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.PREGI.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.TEL.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.ADDRESS.ColumnName)
                            | (aCol.ColumnName == PersonTimeJsInfoList.TEL2.ColumnName))
                        {
                            for (int j = 0; j < aColAuthTable.Rows.Count; j++)
                            {
                                DataRow aRow = aColAuthTable.Rows[j];

                                if ((aRow["AUTH"].ToString() == "1")
                                    && (aRow["COL"].ToString() == aCol.ColumnName))
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                string aColWidthList = string.Empty;
                int aWidth = 0;
                StringBuilder aSection = new StringBuilder(512);	// 값을 받기 위한 버퍼량 설정
                CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aSection, 512, m_IniFile);

                aColWidthList = aSection.ToString();
                if ((aColWidthList != "NoData") && (aColWidthList.Trim() != ""))
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        // 컬럼 넓이관련 값 읽기
                        int aSpaceIndex = aColWidthList.IndexOf(" ", 0, aColWidthList.Length);
                        if (aSpaceIndex != -1)
                        {
                            aWidth = Convert.ToInt32(aColWidthList.Substring(0, aSpaceIndex));

                            aColWidthList = aColWidthList.Remove(0, aSpaceIndex).Trim();
                        }
                        else
                        {
                            aWidth = Convert.ToInt32(aColWidthList);
                        }

                        m_Grid.Cols[i].Width = aWidth;
                    }
                }
            }

            return aDataTable;
        }

		#endregion

		#region DB Data Load Function

		/// <summary>
		/// 모든 Data Row를 DataSet에서 Load합니다.
		/// </summary>
		/// <returns>Data Row가 존재하면 true가 리턴됩니다.</returns>
		private bool LoadData() 
		{
			// Starts as null; C# string concatenation treats null as empty, so the first += works.
			string aQuery = null;
			
			if (m_DataSet != null) 
			{
				// Each year contributes one branch, and the branches are joined by UNION ALL. For
				// example, 2022 to 2023 gives a JSO2022/TSUNABO2022 branch, UNION ALL, then a
				// JSO2023/TSUNABO2023 branch. A single "ORDER BY 1" then sorts the whole union by
				// its first column, JSTIME.
				for(int i = aStartYear; i <= aEndYear; i++)
				{
					if(m_SubQuery == "" )
					{
						// CHOJAE and GENDER feed the counters in CalcDataRow. TOTJINRYOBI is the
						// sum of BONGY and CHUNGGU.
						aQuery += "SELECT JS.JSTIME, JS.JSDATE, JS.CHOJAE, P.GENDER, (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY ";
					}
					else
					{
                        aQuery += "SELECT JS.JSTIME, JS.JSDATE, P.CNO, P.PATIENT, GetUDeptToHan(JS.UDEPT) AS UDEPT, JS.JINRYOSIL, ";
                        // Whether the registration number is masked depends on
                        // YSRQueryCom.UsingRegiMasking.
                        aQuery += YSRQueryCom.UsingRegiMasking() ?
                            "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " :
                            "P.PREGI AS PREGI, ";
                        aQuery += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, substring(P1.TEL2,0,14) AS TEL2 ";
                    }
					aQuery += "FROM JSO" + i.ToString() + " JS, PATIENT P, PATIENT1 P1, TSUNABO" + i.ToString() + " T ";       
                    aQuery += "WHERE JS.CNO = P.CNO AND JS.WNO = T.WNO AND P.CNO = P1.CNO ";
					// Limits rows to doctors who share the current user's YOYANGNUM.
					aQuery += "AND JS.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                    aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			
					aQuery += aDuration;
					aQuery += aSubCondi;
					aQuery += aUDept;
					aQuery += m_SubQuery;
					aQuery += m_Filter;

					if(i != aEndYear)
					{
						aQuery += "UNION ALL ";
					}
				}

				aQuery += "ORDER BY 1 ";
			
				// Both are cleared before refilling, because SetDataRow appends rows and repeated
				// loads would otherwise accumulate.
				m_DataSet.Clear();
				m_PersonTimeJsInfoList.DataTable.Clear();
				
				// Summary mode aggregates through CombineQuery; detail mode fills the bound table
				// with raw rows.
				if(m_SubQuery == "")
				{
					CombineQuery(aQuery);
				}
				else
				{
					YSRConnect.YSRExecuteFill(aQuery, m_PersonTimeJsInfoList.DataTable);
				}

				if (m_PersonTimeJsInfoList.Count >= 0) 
				{
					// Captions are set here so the load methods can copy them into the grid
					// headers.
					m_PersonTimeJsInfoList.SetColsCaption();
					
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

		#endregion

		#region Combine Query Function

		/// <summary>
		/// PersonTimeJSInfo에 CombineQuery를 수행합니다.
		/// </summary>
		/// <param name="aQuery">Main Query</param>
		private void CombineQuery(string aQuery) 
		{
			string pQuery = string.Empty;
			string aTime = string.Empty;
			
			// The hour rows must exist before matching, and this call also sets m_SumRow.
			SetDataRow();

			pQuery = aQuery;
			aTime = string.Empty;
			
			DataTable aDataTable = YSRConnect.YSRExecuteFill(pQuery, "PATIENT");
			
			for (int i = 0; i < aDataTable.Rows.Count; i++) 
			{
				DataRow aRow = aDataTable.Rows[i];

				for (int j = 0; j < m_PersonTimeJsInfoList.Count; j++) 
				{
					UBDataRowInfo aDataRow = m_PersonTimeJsInfoList.GetItem(j);

                    string aTemptime = Convert.ToString(aRow["JSTIME"]);

					aTime = aDataRow.GetValue(PersonTimeJsInfoList.JSTIME);

					if (aTemptime.Substring(0, 2) == aTime.Substring(0, 2)) 
					{
						CalcDataRow(aDataRow, aRow);
					}
				}
			}
		}

		#endregion

		#region Set Function
		
		/// <summary>
		/// AddVal1 and AddVal2 must be numbers once " 시" is removed. For example, 9 and 18 create
		/// hour rows 9 through 18 plus one "합계" row, giving 11 rows and m_SumRow = 11.
		/// </summary>
		private void SetDataRow() 
		{
			string aJsTime = string.Empty;
			
			int aStartTime = System.Convert.ToInt32(m_Condi.AddVal1.Replace(" 시",""));
			int aEndTime = System.Convert.ToInt32(m_Condi.AddVal2.Replace(" 시",""));
			
			m_SumRow = 0;
			for(int stime = aStartTime; stime <= aEndTime + 1; stime++)
			{
				aJsTime = UBString.IntToStr(stime, 2) + ":00";

				if(stime == aEndTime + 1)
					aJsTime = "합계";

				
				DataRow aDataRow = m_PersonTimeJsInfoList.DataTable.NewRow();
				aDataRow[PersonTimeJsInfoList.JSTIME.ColumnName] = aJsTime;
				// Counters start as the string "0" so CalcDataRow can parse them and add to them.
				aDataRow[PersonTimeJsInfoList.CHO.ColumnName] = "0";
				aDataRow[PersonTimeJsInfoList.JAE.ColumnName] = "0";
				aDataRow[PersonTimeJsInfoList.MALE.ColumnName] = "0";
				aDataRow[PersonTimeJsInfoList.FEMALE.ColumnName] = "0";
				aDataRow[PersonTimeJsInfoList.SUM.ColumnName] = "0";
				aDataRow[PersonTimeJsInfoList.TOTJINRYOBI.ColumnName] = "0";
				aDataRow[PersonTimeJsInfoList.BONNGY.ColumnName] = "0";
				
				m_PersonTimeJsInfoList.DataTable.Rows.Add(aDataRow);

				m_SumRow++;
			}
		}
		
		#endregion

		#region Calc Function

		
		/// <summary>
		/// Adds one record to its hour row and to the total row in the same way. CHOJAE "1" counts
		/// as CHO and anything else as JAE; GENDER "M" counts as MALE and anything else as FEMALE.
		/// SUM goes up by one, and the two amounts are added as decimals. For example, a record
		/// with CHOJAE "1", GENDER "F", TOTJINRYOBI 12000 and BONNGY 3000 on a zeroed row gives CHO
		/// 1, FEMALE 1, SUM 1, 12000 and 3000. A DBNull amount makes Convert.ToDecimal throw.
		/// </summary>
		private void CalcDataRow(UBDataRowInfo aDataRow, DataRow aRow) 
		{
			// The total row is the last row SetDataRow added, so this relies on SetDataRow having
			// run first.
			UBDataRowInfo aSumDataRow = m_PersonTimeJsInfoList.GetItem(m_SumRow - 1);

			if (Convert.ToString(aRow["CHOJAE"]) == "1") 
			{
				aDataRow.SetValue(PersonTimeJsInfoList.CHO, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(PersonTimeJsInfoList.CHO)) + 1));
				aSumDataRow.SetValue(PersonTimeJsInfoList.CHO, Convert.ToString(Convert.ToInt32(aSumDataRow.GetValue(PersonTimeJsInfoList.CHO)) + 1));
			} 
			else 
			{
				aDataRow.SetValue(PersonTimeJsInfoList.JAE, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(PersonTimeJsInfoList.JAE)) + 1));
				aSumDataRow.SetValue(PersonTimeJsInfoList.JAE, Convert.ToString(Convert.ToInt32(aSumDataRow.GetValue(PersonTimeJsInfoList.JAE)) + 1));
			}

			if (Convert.ToString(aRow["GENDER"]) == "M") 
			{
				aDataRow.SetValue(PersonTimeJsInfoList.MALE, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(PersonTimeJsInfoList.MALE)) + 1));
				aSumDataRow.SetValue(PersonTimeJsInfoList.MALE, Convert.ToString(Convert.ToInt32(aSumDataRow.GetValue(PersonTimeJsInfoList.MALE)) + 1));
			} 
			else 
			{
				aDataRow.SetValue(PersonTimeJsInfoList.FEMALE, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(PersonTimeJsInfoList.FEMALE)) + 1));
				aSumDataRow.SetValue(PersonTimeJsInfoList.FEMALE, Convert.ToString(Convert.ToInt32(aSumDataRow.GetValue(PersonTimeJsInfoList.FEMALE)) + 1));
			}

			aDataRow.SetValue(PersonTimeJsInfoList.SUM, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(PersonTimeJsInfoList.SUM)) + 1));
			aDataRow.SetValue(PersonTimeJsInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDecimal(aDataRow.GetValue(PersonTimeJsInfoList.TOTJINRYOBI)) + Convert.ToDecimal(aRow["TOTJINRYOBI"])));
			aDataRow.SetValue(PersonTimeJsInfoList.BONNGY, Convert.ToString(Convert.ToDecimal(aDataRow.GetValue(PersonTimeJsInfoList.BONNGY)) + Convert.ToDecimal(aRow["BONNGY"])));
			
			aSumDataRow.SetValue(PersonTimeJsInfoList.SUM, Convert.ToString(Convert.ToInt32(aSumDataRow.GetValue(PersonTimeJsInfoList.SUM)) + 1));
			aSumDataRow.SetValue(PersonTimeJsInfoList.TOTJINRYOBI, Convert.ToString(Convert.ToDecimal(aSumDataRow.GetValue(PersonTimeJsInfoList.TOTJINRYOBI)) + Convert.ToDecimal(aRow["TOTJINRYOBI"])));
			aSumDataRow.SetValue(PersonTimeJsInfoList.BONNGY, Convert.ToString(Convert.ToDecimal(aSumDataRow.GetValue(PersonTimeJsInfoList.BONNGY)) + Convert.ToDecimal(aRow["BONNGY"])));
		}

		#endregion
	}
}
