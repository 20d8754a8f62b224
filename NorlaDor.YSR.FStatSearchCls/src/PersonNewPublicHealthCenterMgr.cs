/*
 * Builds a per-insurance-group summary of outpatient visits, admission and discharge counts and
 * inpatient days for one year or one month, and shows it in a C1FlexGrid. The manager's
 * constructor works out the INI path, the period's SQL date filters and its first and last days.
 * It also creates a DataSet holding the info list's "Health" table, whose columns and their order
 * come from the INI file. ExecuteLoad calls LoadData, which runs a four-part UNION ALL query and
 * hands the rows to CombineQuery; that folds them into one row per group plus a total row.
 * ExecuteLoad then binds the grid, hides columns the user has no AUTH row for, and applies column
 * widths from the INI file.
 */
using System;
using System.Windows.Forms;
using System.Data;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// Wraps the "Health" DataTable, whose four columns are all strings; the manager writes its
	/// counts as text and reads them back with Convert.ToInt32 when adding to them.
	/// </summary>
	public class PersonNewPublicHealthCenterInfoList : UBDataTableInfo
	{
		public static string TableName = "Health";
        private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Path of the INI file that SetColInfo reads; every constructor sets it before any column
		/// work.
		/// </summary>
		public string m_IniFile = string.Empty;
        #region 테이블 칼럼 정의
		public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo OUTWCNT = new UBColumnInfo("OUTWCNT", "System.String", true);
        public static UBColumnInfo IWCNT = new UBColumnInfo("IWCNT", "System.String", true);
        public static UBColumnInfo IWDURING = new UBColumnInfo("IWDURING", "System.String", true);
        #endregion

        /// <summary>
        /// Creates a new "Health" table inside aDataSet and builds its columns; with a null DataSet
        /// no table is created or assigned here.
        /// </summary>
        public PersonNewPublicHealthCenterInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if(aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				if(m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}
		/// <summary>
		/// Wraps the table at aIndex only when it is named "Health", and adds no columns; an index
		/// past the end makes the Tables indexer throw.
		/// </summary>
		public PersonNewPublicHealthCenterInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
			{
				m_DataTable = aDataSet.Tables[aIndex];
			}
		}
		/// <summary>
		/// Wraps the named table only when it is the "Health" table; a name not in the set makes
		/// the indexer return null, so reading TableName throws.
		/// </summary>
		public PersonNewPublicHealthCenterInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{ 
			m_Condi = aCondi;
			m_IniFile = _IniFile;
			if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
			{
				m_DataTable = aDataSet.Tables[aTableName];
			}
		}
		private void SetColInfo()
		{
			string tmpLoad = string.Empty;
			string tmpitem = string.Empty;
			int npos = -1;
			bool bLoad = false;
			System.Text.StringBuilder buf1 = new System.Text.StringBuilder(512);

			// Reads a space-separated list of column names from section OneGrid, key
			// <StatId>_POSITION; a missing key yields the empty default, so the loop below is
			// skipped.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION",
				"", buf1, 512, m_IniFile);
			tmpLoad = buf1.ToString();

			while(tmpLoad != "")
			{
				// Takes the text up to the first space as one token; the Trim after Remove drops
				// the separator and any extra spaces, so "UDEPT  IWCNT" yields UDEPT and then
				// IWCNT.
				npos = tmpLoad.IndexOf(" ", 0, tmpLoad.Length);
				if(npos != -1)
				{
					tmpitem = tmpLoad.Substring(0, npos);
					tmpLoad = tmpLoad.Remove(0, npos).Trim();
				}
				else
				{
					tmpitem = tmpLoad;
					tmpLoad = "";
				}
                // Columns are added in the INI order; names outside the four known columns are
                // skipped, and a name listed twice makes Columns.Add throw a
                // DuplicateNameException.
                if (tmpitem == UDEPT.ColumnName)					// 급여종류
                {
                    m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                }
				else if (tmpitem == OUTWCNT.ColumnName)				// 외래환자수
				{
					m_DataTable.Columns.Add(OUTWCNT.ColumnName, Type.GetType(OUTWCNT.DataType));
				}
				else if (tmpitem == IWCNT.ColumnName)				// 입/퇴원환자수
				{
					m_DataTable.Columns.Add(IWCNT.ColumnName, Type.GetType(IWCNT.DataType));
				}
				else if (tmpitem == IWDURING.ColumnName)			// 총입원재원일수
				{
					m_DataTable.Columns.Add(IWDURING.ColumnName, Type.GetType(IWDURING.DataType));
				}
				// Set for every token, known or not, so a list holding only unknown names leaves
				// the table with no columns.
				bLoad = true;
			}

			// With no INI list, all four columns are added in the default order.
			if(bLoad == false)
			{
				m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
				m_DataTable.Columns.Add(OUTWCNT.ColumnName, Type.GetType(OUTWCNT.DataType));
				m_DataTable.Columns.Add(IWCNT.ColumnName, Type.GetType(IWCNT.DataType));
				m_DataTable.Columns.Add(IWDURING.ColumnName, Type.GetType(IWDURING.DataType));
			}
		}
		/// <summary>
		/// Gives each known column its display caption and blanks the caption of any other column;
		/// ExecuteLoad copies these captions onto the grid.
		/// </summary>
		public override void SetColsCaption()
		{
			for (int i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn col = m_DataTable.Columns[i];

                if (col.ColumnName == UDEPT.ColumnName)					// 급여종류
                    col.Caption = "급여종류";
				else if (col.ColumnName == OUTWCNT.ColumnName)	// 외래환자수
					col.Caption = "외래환자수";
				else if (col.ColumnName == IWCNT.ColumnName)	// 입/퇴원환자수
					col.Caption = "입/퇴원환자수";
				else if (col.ColumnName == IWDURING.ColumnName)	// 총입원재원일수
					col.Caption = "총입원재원일수";
				else
					col.Caption = "";
			}
		}
		/// <summary>
		/// Scans rows in order and returns true at the first row whose aField value, trimmed,
		/// equals aValue; aValue itself is not trimmed, and an empty table gives false.
		/// </summary>
		public bool IsExistRowValue(string aField, string aValue)
		{
			for (int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
				{
					return true;
				}
			}

			return false;
		}
    }
    //===========================================
	//         보건소 신환자 현황  Manager
	//===========================================
	public class PersonNewPublicHealthCenterManager
	{
		private PersonNewPublicHealthCenterInfoList m_PersonNewPublicHealthCenterInfoList;

		private DataSet m_DataSet;
		/// <summary>
		/// Each manager keeps its own grid, condition and date bounds.
		/// </summary>
		private string m_Filter = string.Empty;
		private static string m_DataSetName = "PublicHealth";

		private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;

		private string aStartYear;			// 1월 1일 ~ 
		/// <summary>
		/// sStartYear holds "yyyy-MM"; aStartYear holds the four-digit year, which is also part of
		/// the JSO and tsunabo table names in LoadData.
		/// </summary>
		private string sStartYear; 
		/// <summary>
		/// jDuration, iDuration and tDuration filter on JSDATE, IWDATE and TWDATE within the
		/// period, and itDuration keeps stays that overlap it; ymd and fymd are the period's last
		/// and first days as yyyy-MM-dd.
		/// </summary>
		private string iDuration;
		private string tDuration;
		private string jDuration;
		private string itDuration ;		
		
		/// <summary>
		/// Extra WHERE fragment on A.UDEPT, empty when no UDept is chosen.
		/// </summary>
		private string aUDept;
		private string ymd;
		private string fymd;
		private string m_IniFile = string.Empty;
		
		/// <summary>
		/// The INI path, date filters and period bounds are computed once here from aCondi.
		/// </summary>
		public PersonNewPublicHealthCenterManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			InitDataValue();
		}

		public PersonNewPublicHealthCenterInfoList PersonNewPublicHealthCenterInfoList
		{
			get {return m_PersonNewPublicHealthCenterInfoList;}
		}
		public DataSet DataSet
		{
			get {return m_DataSet;}
		}

		private void InitDataValue()
		{
			// Keeps StartupPath up to and including its last backslash, so its parent folder holds
			// the INI file: for "C:\App\bin" the result is "C:\App\windows\FStat_C.ini".
			int fInd = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(fInd + 1, System.Windows.Forms.Application.StartupPath.Length - fInd - 1);
			m_IniFile += @"windows\FStat_C.ini";
			int sDay;
			// Maps the 년 duration to the "duWeek" branch and 달 to the "duDay" branch; any other
			// value becomes its enum name and matches neither branch.
			string sTerm = m_Condi.Duration == enDuration.년 ? "duWeek" : m_Condi.Duration == enDuration.달 ? "duDay" : System.Convert.ToString(m_Condi.Duration);
			
			m_DataSet = new DataSet(m_DataSetName);
			// Must follow the m_IniFile assignment, because the info list's constructor reads the
			// INI file to build its columns.
			m_PersonNewPublicHealthCenterInfoList = new PersonNewPublicHealthCenterInfoList(m_DataSet, m_Condi, m_IniFile);	
			
			// Only the two branches below set the date fields; for any other duration they stay
			// null.
			if (sTerm == "duWeek")
			{
				aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year.ToString();
				// Filters on the whole calendar year of StartDate; the period runs from January 1
				// to December 31.
				jDuration = "WHERE DATEFORMAT(JSDATE,'YYYY') = '" + aStartYear + "' ";
				iDuration = "AND DATEFORMAT(IWDATE,'YYYY') = '" +  aStartYear + "' ";
				tDuration = "AND DATEFORMAT(TWDATE,'YYYY') = '" + aStartYear + "' ";
				// Keeps stays admitted in or before the year and either not yet discharged or
				// discharged in or after it.
				itDuration = "AND DATEFORMAT(IWDATE,'YYYY') <= '" + aStartYear + "' AND (TWDATE IS NULL OR DATEFORMAT(TWDATE,'YYYY') >= '" + aStartYear + "') ";
				ymd = aStartYear + "-12-31";
				fymd = aStartYear + "-01-01";
			
				// For the current year the period ends today instead of December 31: on March 5,
				// ymd becomes year + "-03-05", with month and day zero-padded.
				if(System.DateTime.Now.ToString("yyyy") == aStartYear)
				{
					sDay = System.DateTime.Now.Day;
					if(System.DateTime.Now.Month < 10)
					{
						sStartYear = aStartYear + "-0" + System.DateTime.Now.Month.ToString();
						if(sDay < 10)				
							ymd = sStartYear + "-0" + System.Convert.ToString(sDay);
						else
							ymd = sStartYear + "-" + System.Convert.ToString(sDay);
					}
					else
					{
						sStartYear = aStartYear + "-" + System.DateTime.Now.Month.ToString();
						if(sDay < 10)				
							ymd = sStartYear + "-0" + System.Convert.ToString(sDay);
						else
							ymd = sStartYear + "-" + System.Convert.ToString(sDay);
					}
				}
			}
			else if (sTerm == "duDay")
			{
				// sDay is the number of days in StartDate's month, so ymd is that month's last
				// day: February of a leap year gives 29 and ymd "yyyy-02-29".
				sDay = System.DateTime.DaysInMonth(System.Convert.ToDateTime(m_Condi.StartDate).Year, System.Convert.ToDateTime(m_Condi.StartDate).Month);
				aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year.ToString(); 
				if(System.Convert.ToInt32(System.Convert.ToDateTime(m_Condi.StartDate).Month) < 10) 
				{
					sStartYear = aStartYear + "-0" + System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString();
					fymd = sStartYear + "-01";
					if(sDay < 10)				
						ymd =  sStartYear + "-0" + System.Convert.ToString(sDay);
					else
						ymd =  sStartYear + "-" + System.Convert.ToString(sDay);
				}
				else 
				{
					sStartYear = aStartYear + "-" + System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString();  
					fymd = sStartYear + "-01";
					if(sDay < 10)				
						ymd =  sStartYear + "-0" + System.Convert.ToString(sDay);
					else
						ymd =  sStartYear + "-" + System.Convert.ToString(sDay);
					
				}
				// Filters match the "yyyy-MM" of StartDate.
				jDuration = "WHERE DATEFORMAT(JSDATE,'YYYY-MM') = '" + sStartYear + "' ";
				iDuration = "AND DATEFORMAT(IWDATE,'YYYY-MM') = '" +  sStartYear + "' ";
				tDuration = "AND DATEFORMAT(TWDATE,'YYYY-MM') = '" + sStartYear + "' ";
				itDuration = "AND DATEFORMAT(IWDATE,'YYYY-MM') <= '" + sStartYear + "' AND (TWDATE IS NULL OR DATEFORMAT(TWDATE,'YYYY-MM') >= '" + sStartYear + "') ";
			}

			// The filter value is one less than what ConvEnumToInt returns for the chosen UDept.
			if(m_Condi.UDept != 0) 
				aUDept = "AND A.UDEPT = " + System.Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1 ) + " ";
			else
				aUDept = string.Empty;  
		}

		/// <summary>
		/// Query Execution
		/// </summary>
		public DataTable ExecuteLoad()
		{      
			// Returned empty when LoadData fails; otherwise replaced by the bound "Health" table.
			DataTable returnTable = new DataTable();
			DataTable colDataTable = new DataTable();
			
			if (LoadData())
			{
				// Binds the grid to the DataSet and picks the "Health" table as its member, so
				// grid columns follow the table's column order.
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.PersonNewPublicHealthCenterInfoList.DataTable.TableName;

				returnTable = this.PersonNewPublicHealthCenterInfoList.DataTable;
				// Rows of this table pair a column name in COL with a flag in AUTH.
				colDataTable = YSRQueryCom.GetColumnAuth(m_Condi);

				if(returnTable.Columns.Count > 0)
				{
					for (int i = 0; i < returnTable.Columns.Count; i++)
					{
						DataColumn col = returnTable.Columns[i];

						// Grid column i is matched to table column i by position; each column
						// starts read-only and hidden.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = col.Caption;
						m_Grid.Cols[i].Visible = false;

						// The three count columns are right-aligned and given a
						// thousands-separator format.
						if (col.ColumnName == PersonNewPublicHealthCenterInfoList.OUTWCNT.ColumnName || col.ColumnName == PersonNewPublicHealthCenterInfoList.IWCNT.ColumnName || col.ColumnName == PersonNewPublicHealthCenterInfoList.IWDURING.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

						if (col.ColumnName == PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName  
						 || col.ColumnName == PersonNewPublicHealthCenterInfoList.OUTWCNT.ColumnName
						 || col.ColumnName == PersonNewPublicHealthCenterInfoList.IWCNT.ColumnName
						 || col.ColumnName == PersonNewPublicHealthCenterInfoList.IWDURING.ColumnName)

						{
							// A column becomes visible only if some row has AUTH "1" and COL equal
							// to its name.
							for (int j = 0; j < colDataTable.Rows.Count; j++)
							{
								DataRow row = colDataTable.Rows[j];
								if (row["AUTH"].ToString() == "1" && row["COL"].ToString() == col.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
				string tmpLoad = string.Empty;
				int nwidth = 0; 
				System.Text.StringBuilder buf2 = new System.Text.StringBuilder(512);
				
				// Widths come from key <StatId>_WIDTH as space-separated integers, one per column
				// in order; the "NoData" default marks a missing key.
				CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH",
					"NoData", buf2, 512, m_IniFile);

				tmpLoad = buf2.ToString();

				if (tmpLoad != "NoData" && tmpLoad.Trim() != "")
				{
					for (int i = 0; i < returnTable.Columns.Count; i++)
					{
						// A token that fails to parse, or a missing grid column, leaves that
						// column's width unchanged.
						try
						{
							// Once no space is left the remaining text is not cleared, so its last
							// value repeats: "80 120" on four columns gives widths 80, 120, 120,
							// 120.
							int npos = tmpLoad.IndexOf(" ", 0, tmpLoad.Length);
							if (npos != -1)
							{
								nwidth = System.Convert.ToInt32(tmpLoad.Substring(0, npos));
								tmpLoad = tmpLoad.Remove(0, npos).Trim();
							}
							else
							{
								nwidth = System.Convert.ToInt32(tmpLoad);
							}

							m_Grid.Cols[i].Width = nwidth;
						}
						catch
						{}
					}
				}
			}
			return returnTable;
		}
		/// <summary>
		/// Query Execution
		/// </summary>
		private bool LoadData()
		{
		 	string	sQuery = null;
			
			if(m_DataSet != null)
			{    
				// First of four UNION ALL parts, giving outpatient rows; the result's column names
				// come from this SELECT, which is why CombineQuery reads OUTWCNT, IWDATE and
				// TWDATE on every row.
				sQuery	+= "SELECT J.UDEPT, J.CNO, J.JINRYOSIL, COUNT(*) AS OUTWCNT, 0 AS IWCNT, JSDATE AS IWDATE, '1950-01-01'  AS TWDATE ";
				// Outpatient data sits in per-year tables named by the four-digit year, joined on
				// WNO.
				sQuery	+= "FROM JSO" + aStartYear + " J, tsunabo" + aStartYear + " S ";
				sQuery	+= jDuration + " AND J.WNO = S.WNO ";
				// Keeps only doctors who share the current user's YOYANGNUM.
				sQuery	+= "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
				sQuery	+= "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				// The department filter is written for alias A, so it is renamed to J for this
				// part.
				sQuery	+= aUDept.Replace("A.UDEPT", "J.UDEPT");
				// Grouping by patient, day and room makes each result row one such combination,
				// with COUNT(*) as its visits.
				sQuery	+= "GROUP BY J.UDEPT, J.CNO, JSDATE, J.JINRYOSIL ";
				sQuery	+= "UNION ALL ";
				// Second part: admissions in the period, counted per department and patient; the
				// date columns are fixed text that CombineQuery never reads for these rows.
				sQuery	+= "SELECT  A.UDEPT, A.CNO, '진료실' AS JINRYOSIL, 0 AS WCNT , COUNT(*) AS IWCNT, '1950-01-01' AS IWDATEs, '1900-01-01' AS TWDATEs ";
				sQuery	+= "FROM ADM A ";
				// On PostgreSQL both sides are compared as date text (IWDATE is a timestamp), so a
				// same-day stay is left out. A null TWDATE is compared as '1900-01-01'.
				sQuery	+= "WHERE NEXTJS = 0 AND IWDATE" + (YSRConnect.UsingPostgreSql ? "::date::text" : string.Empty) + " <> coalesce(TWDATE" + (YSRConnect.UsingPostgreSql ? "::text" : string.Empty) + ",'1900-01-01') ";
				sQuery	+= "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
				sQuery	+= "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				sQuery	+= iDuration;
				sQuery	+= aUDept;
				sQuery	+= "GROUP BY UDEPT, A.CNO ";
				sQuery	+= "UNION ALL ";
				// Third part: discharges in the period, counted the same way, so IWCNT ends up as
				// admissions plus discharges.
				sQuery	+= "SELECT  A.UDEPT, A.CNO, '진료실' AS JINRYOSIL, 0 AS WCNT , COUNT(*) AS IWCNT, '1950-01-01' AS IWDATEs, '1900-01-01' AS TWDATEs ";
				sQuery	+= "FROM ADM A ";
				sQuery	+= "WHERE NEXTJS = 0 AND IWDATE" + (YSRConnect.UsingPostgreSql ? "::date::text" : string.Empty) + " <> coalesce(TWDATE" + (YSRConnect.UsingPostgreSql ? "::text" : string.Empty) + ",'1900-01-01') ";
				sQuery	+= "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
				sQuery	+= "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				sQuery	+= tDuration;
				sQuery	+= aUDept;
				sQuery	+= "GROUP BY UDEPT, A.CNO ";
				sQuery	+= "UNION ALL ";
				// Fourth part: stays overlapping the period, with both counts 0 and real dates; a
				// stay with no discharge date ends at ymd.
				sQuery	+= "SELECT  A.UDEPT, A.CNO, '진료실' AS JINRYOSIL, 0 AS WCNT , 0 AS IWCNT, IWDATE, coalesce(TWDATE" + (YSRConnect.UsingPostgreSql ? "::text" : string.Empty) + ",'" + ymd + "') ";
				sQuery	+= "FROM ADM A ";
				sQuery	+= "WHERE NEXTJS = 0 AND IWDATE" + (YSRConnect.UsingPostgreSql ? "::date::text" : string.Empty) + " <> coalesce(TWDATE" + (YSRConnect.UsingPostgreSql ? "::text" : string.Empty) + ",'1900-01-01') ";
				sQuery	+= "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
				sQuery	+= "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				sQuery	+= itDuration;
				sQuery	+= aUDept;
				// Sorting by UDEPT keeps each department's rows together, which CombineQuery
				// relies on when it starts a new summary row.
				sQuery	+= "ORDER BY 1 ";
		   
				// Clears earlier results so that repeated ExecuteLoad calls do not pile up rows.
				m_DataSet.Clear();
				m_PersonNewPublicHealthCenterInfoList.DataTable.Clear();

				CombineQuery(sQuery);

				// Captions are set and success is reported when Count is zero or more.
				if(m_PersonNewPublicHealthCenterInfoList.Count >= 0)
				{
					m_PersonNewPublicHealthCenterInfoList.SetColsCaption();
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}
		private void CombineQuery(string aQuery)
		{
			string sDeptFlag = string.Empty;   	
			string dDept = "0";    
			int uCount = 0;  

			// Runs the query and receives its rows as a table named "Health".
			DataTable table = YSRConnect.YSRExecuteFill(aQuery, PersonNewPublicHealthCenterInfoList.TableName);

		   	try
			{
				for(int j = 0; j < table.Rows.Count; j++)
				{
					DataRow row = table.Rows[j];
					// Maps raw UDEPT codes to five groups: 1 and 2, 3 and 4, 5, 6, and every other
					// code.
					if(row["UDEPT"].ToString() == "1" || row["UDEPT"].ToString() == "2")
						dDept = "1";
					else if (row["UDEPT"].ToString() == "3" || row["UDEPT"].ToString() == "4")
						dDept = "2";
					else if (row["UDEPT"].ToString() == "5")
						dDept = "3";
					else if (row["UDEPT"].ToString() == "6")
						dDept = "4";
					else
						dDept = "5";
				
					// A new zeroed summary row with the group's label starts whenever the group
					// differs from the previous row's group, so a group that reappears after
					// another group gets a second row.
					if(sDeptFlag != dDept)
					{        
						DataRow newRow = m_PersonNewPublicHealthCenterInfoList.DataTable.NewRow();

						if(row["UDEPT"].ToString() == "1" || row["UDEPT"].ToString() == "2")
						{
							newRow[PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName] = "건강보험";
							dDept = "1";
						}
						else if (row["UDEPT"].ToString() == "3" || row["UDEPT"].ToString() == "4")
						{
							newRow[PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName] = "의료급여";	
							dDept = "2";
						}
						else if (row["UDEPT"].ToString() == "5")
						{
							newRow[PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName] = "자동차보험";	
							dDept = "3";
						}
						else if (row["UDEPT"].ToString() == "6")
						{
							newRow[PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName] = "산재보험";	
							dDept = "4";
						}
						else
						{
							newRow[PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName] = "일반 및 기타";	
							dDept = "5";
						}

						newRow[PersonNewPublicHealthCenterInfoList.OUTWCNT.ColumnName] = "0";
						newRow[PersonNewPublicHealthCenterInfoList.IWCNT.ColumnName] = "0";
						newRow[PersonNewPublicHealthCenterInfoList.IWDURING.ColumnName] = "0";
						m_PersonNewPublicHealthCenterInfoList.DataTable.Rows.Add(newRow);
						uCount = uCount + 1;
						sDeptFlag = dDept;
					} 
					if(sDeptFlag == dDept)                          
					{
						// The summary row being filled is always the last one added.
						UBDataRowInfo rowInfo = m_PersonNewPublicHealthCenterInfoList.GetItem(uCount - 1);  
						rowInfo.SetValue(PersonNewPublicHealthCenterInfoList.IWCNT, System.Convert.ToString(System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.IWCNT)) + System.Convert.ToInt32(row["IWCNT"])));					
						
						// Each outpatient row adds 1, whatever its own visit count, so OUTWCNT
						// counts patient-day-room combinations.
						if (System.Convert.ToInt32(row["OUTWCNT"]) > 0)
						{
							if(System.Convert.ToInt32(row["OUTWCNT"]) > 1)
							{
								rowInfo.SetValue(PersonNewPublicHealthCenterInfoList.OUTWCNT, System.Convert.ToString(System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.OUTWCNT)) + 1));
							}
							else
							{
								rowInfo.SetValue(PersonNewPublicHealthCenterInfoList.OUTWCNT, System.Convert.ToString(System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.OUTWCNT)) + 1));
							}
							rowInfo.SetValue(PersonNewPublicHealthCenterInfoList.IWDURING, System.Convert.ToString(System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.IWDURING))));									
						}
						else if (System.Convert.ToInt32(row["IWCNT"]) > 0)
						{
							rowInfo.SetValue(PersonNewPublicHealthCenterInfoList.IWDURING, System.Convert.ToString(System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.IWDURING))));							
						}
						else
						{							
							// Only fourth-part rows get here, since rows from the other parts
							// always have a count of at least 1; this adds the stay's days that
							// fall inside the period.
							int iPos;
							// Date text without the time, used for comparing against the period
							// bounds.
							string dischargeDate = System.Convert.ToDateTime(row["TWDATE"]).ToString("yyyy-MM-dd");
							string admittedDate =System.Convert.ToDateTime(row["IWDATE"]).ToString("yyyy-MM-dd");
							string today = System.DateTime.Now.ToString("yyyy-MM-dd");
		
							try
							{
								// Example for a March period: admitted at midnight on the 10th and
								// not discharged, so TWDATE is ymd (the 31st); this case gives 31
								// minus 10, which is 21 days.
								if (System.Convert.ToDateTime(dischargeDate) >= System.Convert.ToDateTime(ymd) && System.Convert.ToDateTime(admittedDate) >= System.Convert.ToDateTime(fymd))	  // B(Tw) >= E AND D(Iw) >= F
								{	
									// TimeSpan text is "d.hh:mm:ss", and cutting at the first "."
									// keeps the day count; a span under one day has no ".", so
									// Remove throws and the catch counts 0.
									dischargeDate = System.Convert.ToString(System.Convert.ToDateTime(ymd) - System.Convert.ToDateTime(row["IWDATE"]));
									iPos = dischargeDate.IndexOf(".");
									dischargeDate = dischargeDate.Remove(iPos, dischargeDate.Length - iPos);
								}
								else if (System.Convert.ToDateTime(dischargeDate) >= System.Convert.ToDateTime(ymd) && System.Convert.ToDateTime(admittedDate) <= System.Convert.ToDateTime(fymd))	// B(Tw) >= E AND D(Iw) <= F
								{										
									// The stay covers the whole period, so its length is ymd minus
									// fymd, for example 30 for March.
									dischargeDate = System.Convert.ToString(System.Convert.ToDateTime(ymd) - System.Convert.ToDateTime(fymd));
									iPos = dischargeDate.IndexOf(".");
									dischargeDate = dischargeDate.Remove(iPos, dischargeDate.Length - iPos);
								}
								else if (System.Convert.ToDateTime(dischargeDate) <= System.Convert.ToDateTime(ymd) && System.Convert.ToDateTime(admittedDate) >= System.Convert.ToDateTime(fymd))     // B(Tw) <= E AND D(Iw) >= F
								{
									// Admitted and discharged inside the period: the full stay
									// counts.
									dischargeDate = System.Convert.ToString(System.Convert.ToDateTime(row["TWDATE"]) - System.Convert.ToDateTime(row["IWDATE"]));
									iPos = dischargeDate.IndexOf(".");
									dischargeDate = dischargeDate.Remove(iPos, dischargeDate.Length - iPos);
								}
								else if (System.Convert.ToDateTime(dischargeDate) <= System.Convert.ToDateTime(ymd) && System.Convert.ToDateTime(admittedDate) <= System.Convert.ToDateTime(fymd))   // B(Tw) <= E AND D(Iw) <= F
								{
									// Admitted before the period and discharged inside it: days
									// from the period start to discharge.
									dischargeDate = System.Convert.ToString(System.Convert.ToDateTime(row["TWDATE"]) - System.Convert.ToDateTime(fymd));
									iPos = dischargeDate.IndexOf(".");
									dischargeDate = dischargeDate.Remove(iPos, dischargeDate.Length - iPos);
								}
								else
								{	
									dischargeDate = System.Convert.ToString(System.Convert.ToDateTime(row["TWDATE"]) - System.Convert.ToDateTime(row["IWDATE"]));		    
									iPos = dischargeDate.IndexOf(".");
									dischargeDate = dischargeDate.Remove(iPos, dischargeDate.Length - iPos);
								}
							}
							catch
							{
								dischargeDate = "0";
							}
								
							rowInfo.SetValue(PersonNewPublicHealthCenterInfoList.IWDURING, System.Convert.ToString(System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.IWDURING)) + System.Convert.ToInt32(dischargeDate)));
						}
					}
				} // end for
			} 
			catch{}
			// An exception anywhere in the loop ends it silently; the summary rows added so far
			// are kept and totaled below.
			int tOutw = 0;
			int tIw = 0;
			int tIwDur = 0;

			// Sums the three counts over the group rows only.
			for(int i = 0; i < m_PersonNewPublicHealthCenterInfoList.DataTable.Rows.Count; ++i)
			{
				UBDataRowInfo rowInfo = m_PersonNewPublicHealthCenterInfoList.GetItem(i);
				tOutw = tOutw + System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.OUTWCNT));
				tIw = tIw + System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.IWCNT));
				tIwDur = tIwDur + System.Convert.ToInt32(rowInfo.GetValue(PersonNewPublicHealthCenterInfoList.IWDURING));
			}
				
			// The total row is added after summing, so it is not counted in its own sums.
			DataRow returnRow = m_PersonNewPublicHealthCenterInfoList.DataTable.NewRow();
			returnRow[PersonNewPublicHealthCenterInfoList.UDEPT.ColumnName] = "합계";
			returnRow[PersonNewPublicHealthCenterInfoList.OUTWCNT.ColumnName] = System.Convert.ToString(tOutw);		
			returnRow[PersonNewPublicHealthCenterInfoList.IWCNT.ColumnName] = System.Convert.ToString(tIw);		
			returnRow[PersonNewPublicHealthCenterInfoList.IWDURING.ColumnName] = System.Convert.ToString(tIwDur);		
			m_PersonNewPublicHealthCenterInfoList.DataTable.Rows.Add(returnRow);
		}
	}
}
