/*
 * Builds and runs age-based visit statistics for the search condition in m_Condi and shows the
 * result in a C1FlexGrid. Both constructors call InitDataValue, which turns the condition into SQL
 * fragments: the date range, department, selection condition and, in detail mode, an age filter. A
 * non-empty m_SubQuery means detail mode. ExecuteLoad (summary) and ExecuteLoadSub (detail) call
 * LoadData, which joins one SELECT per year with UNION ALL. It then fills PersonAgeJsInfoList's
 * table through CombineQuery or CombineSubQuery. The grid is then bound, columns are shown only
 * where the column-auth table allows, and widths are read from an ini file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 진료과별 신환/구환 현황~>진료과별 상세 현황~>상세 (YSRComPt/FStat_B) 
	/// 진료여부별 신환/구환 현황~>진료여부별 상세 (YSRComPt/FStat_C) 
	/// 의사별 신환/구환 현황~>의사별 상세 현황~>상세 (YSRComPt/FStat_E) 
	/// 연령별 진료 환자수~>연령별 상세 현황 (YSRComPt/FStat_Q) 
	/// </summary>

	// 1. 진료과별 신환/구환 현황(m_Filter = string.Empty,  m_SubQuery = string.Empty)
	// 2. 진료여부별 신환/구환 현황(m_Filter = string.Empty,  m_SubQuery = '123'(JINRYOSIL))
	// 3. 의사별 신환/구환 현황(m_Filter = string.Empty,  m_SubQuery = '0292'(DOCTORUID))
	// 4. 연령별 진료 환자수(m_Filter = " AND JS.UDEPT = " + aUDeptId + " ", m_SubQuery = (aSubCondi1 + aAgeSelect))

	public class PersonAgeJsManager
	{
		#region ----- Declare -----
		
		/// <summary>
		/// Full path of FStat_C.ini, set in InitDataValue; read there by PersonAgeJsInfoList and by
		/// both Execute methods for column widths.
		/// </summary>
		private string m_IniFile = string.Empty;										// FStat_C.ini File

		private PersonAgeJsInfoList m_PersonAgeJsInfoList = null;			// PersonAgeJsInfoList
		private DataSet m_DataSet = null;
		/// <summary>
		/// Empty selects summary mode; otherwise holds the clicked row label until InitDataValue
		/// rewrites it into an age filter clause.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Extra WHERE text appended after m_SubQuery; InitDataValue clears it in summary mode, so
		/// it only affects detail queries.
		/// </summary>
		private string m_Filter = string.Empty;
		#endregion

		#region ----- Constructor & Destructor -----
		/// <summary>
		/// Summary-mode constructor: with no subquery, InitDataValue also empties aFilter.
		/// </summary>
		public PersonAgeJsManager( 
			YSRStatSearchCondi aCondi, 
			C1FlexGrid aGrid,
			string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = string.Empty;
			aAddVal1 = string.Empty;
			this.InitDataValue();
		}
		/// <summary>
		/// Detail-mode constructor: aSubQuery is an age label from the summary grid, such as
		/// "11~20", "35", "71이상" or "합계".
		/// </summary>
		public PersonAgeJsManager(
			YSRStatSearchCondi aCondi,
			C1FlexGrid aGrid,
			string aSubQuery,
			string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = aSubQuery;
			aAddVal1 = string.Empty;
			this.InitDataValue();
		}
		#endregion

		#region ----- Property -----
		public PersonAgeJsInfoList PersonAgeJsInfoList 
		{
			get { return m_PersonAgeJsInfoList; }
		}
		public DataSet DataSet
		{
			get { return m_DataSet; }
		}
		#endregion

		#region ----- Variables -----
		private C1FlexGrid m_Grid = null;
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// First and last year covered by StartDate and EndDate; LoadData queries one per-year
		/// table pair for each year in this inclusive range.
		/// </summary>
		private int aStartYear = 0;
		private int aEndYear = 0;
		private string aSubCondi = string.Empty;
		private string aDuration = string.Empty;
		private string aUDept = string.Empty;

		private string aAddVal1 = string.Empty;
		/// <summary>
		/// Lower age of the chosen band from AddVal1; 1000 for "전체", and it stays 0 if AddVal1
		/// matches no case, which CombineQuery then treats like "0~10세".
		/// </summary>
		private int aSelectedAge = 0;
		/// <summary>
		/// Set by the AddVal1 switch but not read anywhere in this class.
		/// </summary>
		private int aAgeRange = 0;
		private static string m_DataSetName = "AgeJsInfoSet";
		#endregion

		#region ----- Private Methods -----
		/// <summary>
		/// Derives every query fragment from m_Condi once, so later LoadData calls reuse them. It
		/// must run before LoadData, because it creates m_DataSet and the list that the Combine
		/// methods fill.
		/// </summary>
		private void InitDataValue() {
			// Cuts StartupPath back to its parent folder and adds windows\FStat_C.ini. For
			// example, a start folder X\App\Bin gives X\App\windows\FStat_C.ini.
			int aPos = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(aPos + 1, System.Windows.Forms.Application.StartupPath.Length - aPos - 1);
			m_IniFile += @"windows\FStat_C.ini";		// Windows 폴더에 있는 "FStat_C.ini" File

			m_DataSet = new DataSet(m_DataSetName);
			m_PersonAgeJsInfoList = new PersonAgeJsInfoList(m_DataSet, m_Condi, m_IniFile);

			// Only the years are kept here; the exact day limits go into aDuration as quoted
			// strings.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			// The department filter uses the enum's integer value minus one. For example, an enum
			// value of 3 gives "AND JS.UDEPT = 2"; enUDept.All adds no filter.
			if (m_Condi.UDept != enUDept.All) {
				aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}else {
				aUDept = string.Empty;
			}

			// Picks the row restriction by the Cli mode. By department it keeps rooms whose PCINFO
			// entry shares the user's YOYANGNUM and SUBJECT. By room or doctor it matches SubValue
			// directly; any other mode adds nothing.
			if (m_Condi.Cli == enCli.진료과별) {
				aSubCondi = "AND JINRYOSIL IN (SELECT PCID FROM dba.PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM dba.USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}else if(m_Condi.Cli == enCli.진료실별){
				aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}else if (m_Condi.Cli == enCli.담당의별) {
				aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}else {
				aSubCondi = string.Empty;
			}

			#region // SwitchCase AddVal1
			// Maps the age band to the first age of the detail rows. The string cases must match
			// the AddVal1 values exactly, and the detail-mode filter below depends on them.
			switch (m_Condi.AddVal1)
			{
				case "전체" :
					aAddVal1 = string.Empty;
					aAgeRange = 9;
					aSelectedAge = 1000;
					break;
				case "0~10세" :
					aAgeRange = 1;
					aSelectedAge = 0;
					break;
				case "11~20세" :
					aAgeRange = 1;
					aSelectedAge = 11;
					break;
				case "21~30세" :
					aAgeRange = 1;
					aSelectedAge = 21;
					break;
				case "31~40세" :
					aAgeRange = 1;
					aSelectedAge = 31;
					break;
				case "41~50세" :
					aAgeRange = 1;
					aSelectedAge = 41;
					break;
				case "51~60세" :
					aAgeRange = 1;
					aSelectedAge = 51;
					break;
				case "61~70세" :
					aAgeRange = 1;
					aSelectedAge = 61;
					break;
				case "71세이상" :
					aAgeRange = 1;
					aSelectedAge = 71;
					break;
			}
			#endregion

			// SubQuery가 있는 경우 나이설정
			if (m_SubQuery != "") {
				// In "전체" mode the label is a band such as "11~20", which becomes "BETWEEN 11 AND
				// 20". "71이상" becomes 71 to 200, and "합계" becomes 0 to 200.
				if (m_Condi.AddVal1 == "전체") {
					// The first three characters of SubCols1 are compared as a number. On
					// PostgreSQL an explicit ::integer cast is added, because substring returns
					// text there.
					string aAges = m_SubQuery.Replace("~", " AND ");
					aAges = aAges.Replace("71이상", "71 AND 200 ");
					aAges = aAges.Replace("합계", "0 AND 200 ");
					m_SubQuery = "AND substring(" + m_Condi.SubCols1 + ", 1, 3)" + (YSRConnect.UsingPostgreSql ? "::integer" : "") + " BETWEEN " + aAges + " ";
				}else if (m_Condi.AddVal1 == "71세이상") {
					// For the 71-and-over band, the label and "합계" both reduce to 71, so the
					// filter becomes ">= 71".
					string aAges = m_SubQuery.Replace("세이상", "");
					aAges = aAges.Replace("합계", "71");
					m_SubQuery = "AND substring(" + m_Condi.SubCols1 + ", 1, 3)" + (YSRConnect.UsingPostgreSql ? "::integer" : "") + " >= " + aAges;
				}else {
					string aAgeStr = string.Empty;
					// Within a single band, "합계" covers the whole band, e.g. aSelectedAge 31 gives
					// BETWEEN 31 AND 40. The 0 band uses 0 AND 10, because SetDataRowDetail gives
					// it eleven ages.
					if (m_SubQuery == "합계") {
						aAgeStr = "AND substring(" + m_Condi.SubCols1 + ", 1, 3)" + (YSRConnect.UsingPostgreSql ? "::integer" : "") + " BETWEEN ";
						if (aSelectedAge == 0) {
							aAgeStr += " 0 AND 10 ";
						} else {
							aAgeStr += Convert.ToString(aSelectedAge) + " AND " + Convert.ToString(aSelectedAge + 9);
						}
						m_SubQuery = aAgeStr;
					}else {
						// Any other label is a single age row, so the filter is an exact match
						// such as "= 35".
						m_SubQuery = "AND substring(" + m_Condi.SubCols1 + ", 1, 3)" + (YSRConnect.UsingPostgreSql ? "::integer" : "") + " = " + m_SubQuery;
					}
				}
			} else {
				// Summary mode ignores the filter from the constructor, because the summary query
				// groups ages itself.
				m_Filter = string.Empty;
			}
		}
		#endregion

		#region ----- Public Methods -----
		
		// 집계 결과 조회 및 조회 쿼리 생성, 
		// 결과 리턴
		public DataTable ExecuteLoad() {
			// If LoadData fails, this empty table is returned; the width loop then runs zero
			// times, but the AGE, TOTJINRYOBI and BONNGY styling below still runs.
			DataTable aTable = new DataTable();
			DataTable aAuthTable = new DataTable();

			if (LoadData()) {
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.PersonAgeJsInfoList.DataTable.TableName;
				aTable = this.PersonAgeJsInfoList.DataTable;
				// The auth table lists rows of COL and AUTH. A column is shown only if some row
				// names it with AUTH "1".
				aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);
				
				#region // SetGridColumn
				// Each column is first hidden and locked. Only the eight summary columns in the
				// list below can become visible again, by grid position i, so grid columns must
				// line up with table columns.
				if (aTable.Columns.Count > 0) {
					for (int i = 0; i < aTable.Columns.Count; i++) {
						DataColumn aCol = aTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = aCol.Caption;
						m_Grid.Cols[i].Visible = false;
						
                        #region // if
						if (aCol.ColumnName == PersonAgeJsInfoList.AGE.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.CHO.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.JAE.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.MALE.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.FEMALE.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.SUM.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.TOTJINRYOBI.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.BONNGY.ColumnName) {

							for (int k = 0; k < aAuthTable.Rows.Count; k++) {
								DataRow aRow = aAuthTable.Rows[k];
								if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName) {
									m_Grid.Cols[i].Visible  = true;
									break;
								}
							}
						}
                        #endregion
					}
				}
				#endregion
			}

			#region // SetGridColumnWidth
			string strColWidth = string.Empty;
			int columnWidth = 0;

			StringBuilder sbColWidth = new StringBuilder(512);
			// Widths are stored under section TwoGrid with key StatId + "_WIDTH" as
			// space-separated numbers. "NoData" is the default returned when the key is missing.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", sbColWidth, 512, m_IniFile);
			strColWidth = sbColWidth.ToString();

			if (strColWidth != "NoData" && strColWidth.Trim() != "") {
				for (int i = 0; i < aTable.Columns.Count; i++) {
					// Takes one width per column from the front of the string. Once a single
					// number is left, it is reused for all remaining columns. For example, "40 80
					// 60" with five columns gives 40, 80, 60, 60, 60.
					int blank = strColWidth.IndexOf(" ", 0, strColWidth.Length);
					if (blank != -1) {
						columnWidth = Convert.ToInt32(strColWidth.Substring(0, blank));
						strColWidth = strColWidth.Remove(0, blank).Trim();
					} else {
						columnWidth = Convert.ToInt32(strColWidth);
					}
					m_Grid.Cols[i].Width = columnWidth;
				}
			}
			#endregion

			// These styles look columns up by name, so those three columns must exist in the bound
			// table.
			m_Grid.Cols[PersonAgeJsInfoList.AGE.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[PersonAgeJsInfoList.AGE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

			m_Grid.Cols[PersonAgeJsInfoList.TOTJINRYOBI.ColumnName].TextAlign = TextAlignEnum.RightCenter;
			m_Grid.Cols[PersonAgeJsInfoList.TOTJINRYOBI.ColumnName].Format = "#,##0";
			m_Grid.Cols[PersonAgeJsInfoList.BONNGY.ColumnName].TextAlign = TextAlignEnum.RightCenter;
			m_Grid.Cols[PersonAgeJsInfoList.BONNGY.ColumnName].Format = "#,##0";
			return aTable;
		}
        
		/// <summary>
		/// Detail-mode counterpart of ExecuteLoad: it shows the patient list columns and applies
		/// widths only when LoadData succeeded.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable aTable = new DataTable();
			DataTable aAuthTable = new DataTable();

 			if (LoadData()) {
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = this.PersonAgeJsInfoList.DataTable.TableName;
				aTable = this.PersonAgeJsInfoList.DataTable;
				aAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				#region // SetGridColumn
				if (aTable.Columns.Count > 0) {
					for (int i = 0; i < aTable.Columns.Count; i++) {
						DataColumn aCol = aTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = aCol.Caption;
						m_Grid.Cols[i].Visible = false;

						// Only these ten detail columns can be shown; every other column stays
						// hidden.
						if (
							aCol.ColumnName == PersonAgeJsInfoList.JSDATE.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.CNO.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.PATIENT.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.UDEPT.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.JINRYOSIL.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.PREGI.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.TEL.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.ADDRESS.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.TEL2.ColumnName ||
							aCol.ColumnName == PersonAgeJsInfoList.BIRTH.ColumnName
							)
						{
							for (int k = 0; k < aAuthTable.Rows.Count; k++) {
								DataRow aRow = aAuthTable.Rows[k];
								// The BIRTH column, which holds the computed age string, is shown
								// regardless of its AUTH value, but only if the auth table has at
								// least one row, since the test sits inside the row loop.
								if ((aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName) 
									|| aCol.ColumnName == PersonAgeJsInfoList.BIRTH.ColumnName) {
									m_Grid.Cols[i].Visible  = true;
									break;
								}
							}
						}
					}
				}
				#endregion

				#region // SetGridColumnWidth
				string strColWidth = string.Empty;
				int columnWidth = 0;

				StringBuilder sbColWidth = new StringBuilder(512);
				CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId + "_WIDTH", "NoData", sbColWidth, 512, m_IniFile);
				strColWidth = sbColWidth.ToString();

				if (strColWidth != "NoData" && strColWidth.Trim() != "") {
					for (int i = 0; i < aTable.Columns.Count; i++) {
						int blank = strColWidth.IndexOf(" ", 0, strColWidth.Length);
						if (blank != -1) {
							columnWidth = Convert.ToInt32(strColWidth.Substring(0, blank));
							strColWidth = strColWidth.Remove(0, blank).Trim();
						} else {
							columnWidth = Convert.ToInt32(strColWidth);
						}
						m_Grid.Cols[i].Width = columnWidth;
					}
				}
				#endregion
			}
 			return aTable;
 		}
		
		/// <summary>
		/// Builds one SELECT per year across the JSO and TSUNABO tables for that year. It clears
		/// earlier results, then fills the list through the mode's Combine method. It returns false
		/// only when m_DataSet is null.
		/// </summary>
		private bool LoadData() {
			// Starts as null; C# treats the null as empty in the first +=, so no initial value is
			// needed.
			string m_Query = null;
			if (m_DataSet != null) {
				// 쿼리 생성
				for (int i = aStartYear; i <= aEndYear; i++) {
					#region // SelectClause
					// Summary mode fetches only the fields CombineQuery counts: AGE, CHOJAE,
					// GENDER and the amount columns. Detail mode fetches patient fields that are
					// copied row by row.
					if (m_SubQuery == "") {
						m_Query += "SELECT substring(JS.AGE,1, 3) AS AGE, JS.CHOJAE, P.GENDER, ";
						m_Query += " (T.BONGY+T.CHUNGGU) AS TOTJINRYOBI, T.BONNGY ";
					}else {
						m_Query += "SELECT JS.JSDATE, P.CNO, P.PATIENT, P.BIRTHDAY, dba.GetUDeptToHan(JS.UDEPT) AS UDEPT, JS.JINRYOSIL, ";
						// Resident numbers are wrapped in GetRegiMasking when YSRQueryCom reports
						// masking is on; otherwise the raw PREGI is returned.
						m_Query += YSRQueryCom.UsingRegiMasking() ? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " :
						           "P.PREGI AS PREGI, ";
						m_Query += "substring(P.TEL,0,14) AS TEL, P.ADDRESS, ";
                        // An 11-character TEL2 is reformatted 3-4-4 with hyphens, using concat on
                        // PostgreSQL and + otherwise; any other length is returned as cut.
                        m_Query += "CASE WHEN Length(substring(P1.TEL2,0,14)) = 11 ";
                        m_Query += "THEN ";
                        m_Query += (YSRConnect.UsingPostgreSql ? "concat(substring(TEL2,1,3) , '-' , substring(TEL2,4,4) , '-' , substring(TEL2,8,4)) " : "substring(TEL2,1,3) + '-' + substring(TEL2,4,4) + '-' + substring(TEL2,8,4) ");
                        m_Query += "ELSE substring(P1.TEL2,0,14) ";
                        m_Query += "END AS TEL2 ";
					}
					#endregion
					// The year is part of the table names, so each SELECT in the UNION reads only
					// that year's visit and amount tables.
					m_Query += "FROM dba.JSO" + i.ToString() + " JS, dba.PATIENT P, dba.PATIENT1 P1, dba.TSUNABO" + i.ToString() + " T ";

					#region // WhereClause
					// Limits rows to doctors whose USERINFO shares the YOYANGNUM of the current
					// user, then appends the fragments prepared by InitDataValue.
					m_Query += "WHERE JS.CNO = P.CNO AND JS.WNO = T.WNO AND P.CNO = P1.CNO ";
					m_Query += "AND JS.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					m_Query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					m_Query += aDuration;
					m_Query += aSubCondi;
					m_Query += aUDept;
					m_Query += m_SubQuery;
					#endregion

					m_Query += m_Filter; 

					// UNION ALL goes between SELECTs only, so a single-year range produces one
					// plain SELECT.
					if (i != aEndYear) {
						m_Query += "UNION ALL ";
					}
				}
				// Sorts on the first column, which is AGE in summary mode and JSDATE in detail
				// mode.
				m_Query += "ORDER BY 1 ";

				// Both are cleared so that a repeated call does not add rows to the previous
				// result.
				m_DataSet.Clear();
				m_PersonAgeJsInfoList.DataTable.Clear();

				if (m_SubQuery == "") {
					this.CombineQuery(m_Query);
				}else {
					this.CombineSubQuery(m_Query);
				}

				// On success it applies the column captions before the caller binds the grid.
				if (m_PersonAgeJsInfoList.Count >= 0)
				{
					m_PersonAgeJsInfoList.SetColsCaption();

					return true;
				}else {
					return false; 
				}
			}else {
				return false;
			}
		}

		/// <summary>
		/// Copies each result row into the list's table; column lookups rely on the query aliases
		/// matching the list's column names.
		/// </summary>
		private void CombineSubQuery(string aQuery) {
			// 쿼리에 의한 결과
			DataTable aDt = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PERSONAGEJSSUB");

			for (int k = 0; k < aDt.Rows.Count; k++) {
				DataRow dr = m_PersonAgeJsInfoList.DataTable.NewRow();
				// JSDATE is parsed from its string form, so a null date would make
				// Convert.ToDateTime throw and stop the load.
				dr[PersonAgeJsInfoList.JSDATE.ColumnName] = System.Convert.ToDateTime(aDt.Rows[k][PersonAgeJsInfoList.JSDATE.ColumnName].ToString());
				dr[PersonAgeJsInfoList.CNO.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.CNO.ColumnName].ToString();
				dr[PersonAgeJsInfoList.PATIENT.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.PATIENT.ColumnName].ToString();
				// BIRTH is replaced by an age text computed at the visit date, not at today's
				// date.
				dr[PersonAgeJsInfoList.BIRTH.ColumnName] = this.GetAgeString(Convert.ToDateTime(aDt.Rows[k][PersonAgeJsInfoList.BIRTH.ColumnName]), Convert.ToDateTime(aDt.Rows[k][PersonAgeJsInfoList.JSDATE.ColumnName].ToString()));
				dr[PersonAgeJsInfoList.UDEPT.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.UDEPT.ColumnName].ToString();
				dr[PersonAgeJsInfoList.JINRYOSIL.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.JINRYOSIL.ColumnName].ToString();
				dr[PersonAgeJsInfoList.PREGI.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.PREGI.ColumnName].ToString();
				dr[PersonAgeJsInfoList.TEL.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.TEL.ColumnName].ToString();
				dr[PersonAgeJsInfoList.ADDRESS.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.ADDRESS.ColumnName].ToString();
				dr[PersonAgeJsInfoList.TEL2.ColumnName] = aDt.Rows[k][PersonAgeJsInfoList.TEL2.ColumnName].ToString();
				m_PersonAgeJsInfoList.DataTable.Rows.Add(dr);
			}
		}
		/// <summary>
		/// Pre-seeds one row per age plus a trailing total row, then adds each query row into its
		/// age row and into the total. aTable is the index of the last age row, so the total sits
		/// at aTable + 1.
		/// </summary>
		private void CombineQuery(string aQuery) {
			int aTable = 0;

			// For "0~10세" the band has eleven ages, rows 0 to 10, so the total is index 11. Other
			// bands have rows 0 to 9 with the total at 10. "71세이상" has one row at 0, so its total
			// is index 1, passed directly below.
			if (aSelectedAge == 0) {
				aTable = 10;
			}else if(m_Condi.AddVal1 == "71세이상"){
				aTable = 1;
			}else{
				aTable = 9;	
			}
			
			// Set Datarow
			if (m_Condi.AddVal1 == "전체") {
				// "전체" uses the nine fixed bands from SetDataRow, rows 0 to 8, so the total row is
				// index 9.
				aTable = 8;
				this.SetDataRow();
			}else {
				this.SetDataRowDetail(aTable);
			}
	
			// 쿼리에 의한 결과
			DataTable aDt = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			
			// 쿼리 결과 집계
			for (int k = 0; k < aDt.Rows.Count; k++) {
				DataRow aDr = aDt.Rows[k];
				UBDataRowInfo aDataRow;
				// In "전체" mode each row goes to a fixed band. Ages 61 to 64 and 65 to 70 are
				// split, matching SetDataRow's labels. Anything above 70, or below 0, falls into
				// row 8.
				if (m_Condi.AddVal1 == "전체") {
					if (Convert.ToInt32(aDr["AGE"].ToString()) >= 0 && Convert.ToInt32(aDr["AGE"].ToString()) <= 10) {
						aDataRow = this.PersonAgeJsInfoList.GetItem(0);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 11 && Convert.ToInt32(aDr["AGE"].ToString()) <= 20){
						aDataRow = this.PersonAgeJsInfoList.GetItem(1);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 21 && Convert.ToInt32(aDr["AGE"].ToString()) <= 30){
						aDataRow = this.PersonAgeJsInfoList.GetItem(2);
						this.CalcDataRow(aDataRow, aDr, (aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 31 && Convert.ToInt32(aDr["AGE"].ToString()) <= 40){
						aDataRow = this.PersonAgeJsInfoList.GetItem(3);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 41 && Convert.ToInt32(aDr["AGE"].ToString()) <= 50){
						aDataRow = this.PersonAgeJsInfoList.GetItem(4);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 51 && Convert.ToInt32(aDr["AGE"].ToString()) <= 60){
						aDataRow = this.PersonAgeJsInfoList.GetItem(5);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 61 && Convert.ToInt32(aDr["AGE"].ToString()) <= 64){
						aDataRow = this.PersonAgeJsInfoList.GetItem(6);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else if(Convert.ToInt32(aDr["AGE"].ToString()) >= 65 && Convert.ToInt32(aDr["AGE"].ToString()) <= 70){
						aDataRow = this.PersonAgeJsInfoList.GetItem(7);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}else{
						aDataRow = this.PersonAgeJsInfoList.GetItem(8);
						this.CalcDataRow(aDataRow, aDr,(aTable + 1));
					}
				}else if (m_Condi.AddVal1 == "71세이상") {
					// Rows younger than aSelectedAge (71) are skipped and not added to the total.
					if (Convert.ToInt32(aDr["AGE"].ToString()) >= aSelectedAge) {
						aDataRow = this.PersonAgeJsInfoList.GetItem(0);
						this.CalcDataRow(aDataRow, aDr, aTable);
					}
				}else {
					// Finds the row whose age equals aSelectedAge + j; ages outside the band are
					// not counted. For example, in band 11 an age of 15 goes to row 4.
					for (int j = 0; j <= aTable; j++) {
						if (Convert.ToInt32(aDr["AGE"].ToString()) == aSelectedAge + j) {
							aDataRow = this.PersonAgeJsInfoList.GetItem(j);
							this.CalcDataRow(aDataRow, aDr, (aTable + 1));
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the nine band rows and the "합계" total row with all counters at "0". CombineQuery's
		/// indexes 0 to 9 depend on this exact order.
		/// </summary>
		private void SetDataRow() {
			for (int i = 0; i < 10; i++) {
				string aAgeString = string.Empty;
				switch (i) {
					case 0:
						aAgeString = "0~10";
						break;
					case 1:
						aAgeString = "11~20";
						break;
					case 2:
						aAgeString = "21~30";
						break;
					case 3:
						aAgeString = "31~40";
						break;
					case 4:
						aAgeString = "41~50";
						break;
					case 5:
						aAgeString = "51~60";
						break;
					case 6:
						aAgeString = "61~64";
						break;
					case 7:
						aAgeString = "65~70";
						break;
					case 8:
						aAgeString = "71이상";
						break;
					case 9:
						aAgeString = "합계";
						break;
				}

				DataRow aDataRow = m_PersonAgeJsInfoList.DataTable.NewRow();
				aDataRow[PersonAgeJsInfoList.AGE.ColumnName] = aAgeString;
				aDataRow[PersonAgeJsInfoList.CHO.ColumnName] = "0";
				aDataRow[PersonAgeJsInfoList.JAE.ColumnName] = "0";
				aDataRow[PersonAgeJsInfoList.MALE.ColumnName] = "0";
				aDataRow[PersonAgeJsInfoList.FEMALE.ColumnName] = "0";
				aDataRow[PersonAgeJsInfoList.SUM.ColumnName] = "0";
				aDataRow[PersonAgeJsInfoList.TOTJINRYOBI.ColumnName] = "0";
				aDataRow[PersonAgeJsInfoList.BONNGY.ColumnName] = "0";
				m_PersonAgeJsInfoList.DataTable.Rows.Add(aDataRow);
			}
		}

		/// <summary>
		/// Builds the band's per-age rows, starting at aSelectedAge, for AValue + 1 ages, or a
		/// single "71세이상" row. It then adds "합계" last, so the total's index is always one past the
		/// last age row.
		/// </summary>
		private void SetDataRowDetail(int AValue) {
			string Age = string.Empty;

			if (m_Condi.AddVal1 == "71세이상") {
				DataRow aDataRow1 = m_PersonAgeJsInfoList.DataTable.NewRow();

				aDataRow1[PersonAgeJsInfoList.AGE.ColumnName] = m_Condi.AddVal1;
				aDataRow1[PersonAgeJsInfoList.CHO.ColumnName] = "0";
				aDataRow1[PersonAgeJsInfoList.JAE.ColumnName] = "0";
				aDataRow1[PersonAgeJsInfoList.MALE.ColumnName] = "0";
				aDataRow1[PersonAgeJsInfoList.FEMALE.ColumnName] = "0";
				aDataRow1[PersonAgeJsInfoList.SUM.ColumnName] = "0";
				aDataRow1[PersonAgeJsInfoList.TOTJINRYOBI.ColumnName] = "0";
				aDataRow1[PersonAgeJsInfoList.BONNGY.ColumnName] = "0";
				m_PersonAgeJsInfoList.DataTable.Rows.Add(aDataRow1);
			}else {
				// The loop is inclusive, so AValue 9 gives ten rows, e.g. 21 to 30, and AValue 10
				// gives eleven rows, 0 to 10.
				for (int i = 0; i <= AValue; i++) {
					Age = Convert.ToString(aSelectedAge + i);
					DataRow aDataRow = m_PersonAgeJsInfoList.DataTable.NewRow();
					aDataRow[PersonAgeJsInfoList.AGE.ColumnName] = Age;
					aDataRow[PersonAgeJsInfoList.CHO.ColumnName] = "0";
					aDataRow[PersonAgeJsInfoList.JAE.ColumnName] = "0";
					aDataRow[PersonAgeJsInfoList.MALE.ColumnName] = "0";
					aDataRow[PersonAgeJsInfoList.FEMALE.ColumnName] = "0";
					aDataRow[PersonAgeJsInfoList.SUM.ColumnName] = "0";
					aDataRow[PersonAgeJsInfoList.TOTJINRYOBI.ColumnName] = "0";
					aDataRow[PersonAgeJsInfoList.BONNGY.ColumnName] = "0";
					m_PersonAgeJsInfoList.DataTable.Rows.Add(aDataRow);
				}
			}

			DataRow aDataRow2 = m_PersonAgeJsInfoList.DataTable.NewRow();
			aDataRow2[PersonAgeJsInfoList.AGE.ColumnName] = "합계";
			aDataRow2[PersonAgeJsInfoList.CHO.ColumnName] = "0";
			aDataRow2[PersonAgeJsInfoList.JAE.ColumnName] = "0";
			aDataRow2[PersonAgeJsInfoList.MALE.ColumnName] = "0";
			aDataRow2[PersonAgeJsInfoList.FEMALE.ColumnName] = "0";
			aDataRow2[PersonAgeJsInfoList.SUM.ColumnName] = "0";
			aDataRow2[PersonAgeJsInfoList.TOTJINRYOBI.ColumnName] = "0";
			aDataRow2[PersonAgeJsInfoList.BONNGY.ColumnName] = "0";
			m_PersonAgeJsInfoList.DataTable.Rows.Add(aDataRow2);
		}

		/// <summary>
		/// Counters are stored as strings, so each update parses, adds and writes back. Every call
		/// changes both the age row and the total row at TotRow by the same amounts.
		/// </summary>
		private void CalcDataRow(UBDataRowInfo aDataRow, DataRow aRow, int TotRow) {
			UBDataRowInfo aTotDataRow = m_PersonAgeJsInfoList.GetItem(TotRow);

			// CHOJAE "1" is counted as CHO; every other value, including null, counts as JAE.
			if (Convert.ToString(aRow["CHOJAE"]) == "1") {
				aDataRow.SetValue(PersonAgeJsInfoList.CHO, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.CHO)) + 1));
				aTotDataRow.SetValue(PersonAgeJsInfoList.CHO, Convert.ToString(Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.CHO)) + 1));
			}else{
				aDataRow.SetValue(PersonAgeJsInfoList.JAE, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.JAE)) + 1));
				aTotDataRow.SetValue(PersonAgeJsInfoList.JAE, Convert.ToString(Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.JAE)) + 1));
			}

			// Only "M" counts as MALE; any other GENDER value counts as FEMALE.
			if (Convert.ToString(aRow["GENDER"]) == "M") {
				aDataRow.SetValue(PersonAgeJsInfoList.MALE, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.MALE)) + 1));
				aTotDataRow.SetValue(PersonAgeJsInfoList.MALE, Convert.ToString(Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.MALE)) + 1));
			}else{
				aDataRow.SetValue(PersonAgeJsInfoList.FEMALE, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.FEMALE)) + 1));
				aTotDataRow.SetValue(PersonAgeJsInfoList.FEMALE, Convert.ToString(Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.FEMALE)) + 1));
			}

			aDataRow.SetValue(PersonAgeJsInfoList.SUM, Convert.ToString(Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.SUM)) + 1));
			// The stored sums are read back through Int64 and then added as decimals to the query
			// amount.
			aDataRow.SetValue(PersonAgeJsInfoList.TOTJINRYOBI, Convert.ToString((Decimal)Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.TOTJINRYOBI)) + Convert.ToDecimal(aRow["TOTJINRYOBI"])));
			aDataRow.SetValue(PersonAgeJsInfoList.BONNGY, Convert.ToString((Decimal)Convert.ToInt64(aDataRow.GetValue(PersonAgeJsInfoList.BONNGY)) + Convert.ToDecimal(aRow["BONNGY"])));
			aTotDataRow.SetValue(PersonAgeJsInfoList.SUM, Convert.ToString(Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.SUM)) + 1));
			aTotDataRow.SetValue(PersonAgeJsInfoList.TOTJINRYOBI, Convert.ToString((Decimal)Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.TOTJINRYOBI)) + Convert.ToDecimal(aRow["TOTJINRYOBI"])));
			aTotDataRow.SetValue(PersonAgeJsInfoList.BONNGY, Convert.ToString((Decimal)Convert.ToInt64(aTotDataRow.GetValue(PersonAgeJsInfoList.BONNGY)) + Convert.ToDecimal(aRow["BONNGY"])));
		}

		/// <summary>
		/// Formats age at the visit for the detail grid. Under one year and one month it gives
		/// days, e.g. "20일". Under two years it gives months, e.g. 1 year 3 months gives "15개월".
		/// From 2 to 7 years it gives years plus months, e.g. "3세 4개월"; from 8 years it gives years
		/// only.
		/// </summary>
		private string GetAgeString(DateTime aBirthDay, DateTime aJSDate) {
			int yy, mm, dd;
			string aAge = "";
			string aGesan = "";

			GetAge(aBirthDay, aJSDate, out yy, out mm, out dd);
			if (yy < 2) {
				if (yy < 1 && mm < 1) {
					// Days come from the real date difference, not from the 30-day month used in
					// GetAge.
					aAge = Convert.ToString(aJSDate.Subtract(aBirthDay).Days) + "일";
				}else {
					aAge = Convert.ToString(yy * 12 + mm) + "개월";
				}
			}else if(yy >= 2 && yy < 8) {
				aGesan = Convert.ToString(yy) + "세";
				if (mm != 0) {
					aGesan = aGesan + " " + Convert.ToString(mm) + "개월";
				}
				aAge = aGesan;
			}else {
				aAge = Convert.ToString(yy) + "세";
			}
			return aAge;
		}

		/// <summary>
		/// Subtracts field by field and borrows when needed. A negative day borrows a fixed 30 days
		/// from the month, and a negative month borrows 12 months from the year. For example, born
		/// on day 20 and seen on day 5 two months later gives 0 years, 1 month, 15 days.
		/// </summary>
		private void GetAge(DateTime aBirthDay, DateTime aJSDate, out int yy, out int mm, out int dd) {
			int iY = 0; 
			int iM = 0; 
			int iD = 0; 

			iY = aJSDate.Year - aBirthDay.Year;
			iM = aJSDate.Month - aBirthDay.Month;
			iD = aJSDate.Day - aBirthDay.Day;

			if (iD < 0) { 
				iD = iD + 30;
				iM = iM - 1; 
			} 
			if (iM < 0) { 
				iM = iM + 12; 
				iY = iY - 1; 
			} 
			yy = iY;
			mm = iM;
			dd = iD;
		}
		#endregion
	}
}
