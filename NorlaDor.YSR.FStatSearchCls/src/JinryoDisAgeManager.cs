/*
 * Builds and runs statistics queries over yearly diagnosis tables and shows the results in a
 * C1FlexGrid at three levels: totals per SCODE/KNAME, counts per age band for one code, and
 * patient rows for one age band. Which level runs depends on whether the sub query and detail
 * query strings are empty. InitDataValue turns the search conditions into reusable SQL fragments.
 * LoadData joins per-year QueryOut parts and one QueryIn part with UNION ALL, and the ExecuteLoad
 * methods bind the filled table to the grid, apply column permissions and restore widths from the
 * INI file. The QueryIn parts read DISITEMP, which only the first constructor rebuilds from the
 * DISI tables.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using NorlaDor.YSR.FStatSearchCls;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class JinryoDisAgeManager
	{
		/// <summary>
		/// Holds the selected "code,name" pair until InitDataValue rewrites it into an SCODE/KNAME
		/// filter; empty means the per-code listing.
		/// </summary>
		private string		m_SubQuery		= string.Empty;
		/// <summary>
		/// Extra SQL appended at the end of each WHERE clause; InitDataValue clears it once a sub
		/// or detail query is in use.
		/// </summary>
		private string		m_Filter		= string.Empty;
		/// <summary>
		/// Holds an age band label such as "21~30" until InitDataValue turns it into a BETWEEN
		/// condition on the age column.
		/// </summary>
		private string		m_DetailQuery	= string.Empty;
		private string				m_IniFile		= string.Empty;
		static private string		m_DataSetName	= "DisAgeInfoSet";
		private JinryoDisAgeInfoList m_JinryoDisAgeInfoList;
		private DataSet				 m_DataSet;
		private C1FlexGrid	 m_Grid;
		private YSRStatSearchCondi  m_Condi;
		/// <summary>
		/// Year range taken from the condition dates; LoadData writes one QueryOut part per year in
		/// it, and QueryIn sums one TSUNABI table per year.
		/// </summary>
		private int			 aStartYear;
		private int			 aEndYear;
		/// <summary>
		/// These fragments are built once in InitDataValue and appended verbatim to each query
		/// part, so each starts with AND or is empty, except aInDuration, which is a bare
		/// condition.
		/// </summary>
		private string		 aSubCondi;
		private string		 aOutDuration;
		private string		 aInDuration;
		private string		 aUDept;
		private string		 aMainDis;
		/// <summary>
		/// JinryoDisAgeManager 생성자 입니다.
		/// </summary>
		public JinryoDisAgeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			m_DetailQuery = string.Empty;
			m_Filter = string.Empty;
			// DISITEMP is refilled before InitDataValue, so the QueryIn part of the per-code
			// listing sees the current DISI data.
			CreateDisTempTable();
			InitDataValue();
		}
		/// <summary>
		/// Used for the age-band level, with aSubQuery as a "code,name" pair; DISITEMP is read as
		/// it stands, without being rebuilt.
		/// </summary>
		public JinryoDisAgeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = string.Empty;
			m_Filter = aFilter;
			InitDataValue();
		}
		/// <summary>
		/// Used for the patient level: aDatailQuery is an age band label of the kind SetDataRow
		/// writes, paired with the same "code,name" sub query.
		/// </summary>
		public JinryoDisAgeManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aDatailQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = aDatailQuery;
			m_Filter = aFilter;
			InitDataValue();
		}
		public JinryoDisAgeInfoList JinryoDisAgeInfoList
		{
			get{ return m_JinryoDisAgeInfoList;}
		}
		public DataSet DataSet
		{
			get{return m_DataSet;}
		}
		private void InitDataValue()
		{
			//ini 파일 경로 구하기
			int nPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
			// Keeps everything up to and including the last backslash, so the INI file sits in a
			// windows folder beside the startup folder: X:\Root\Bin becomes X:\Root\ and then
			// X:\Root\windows\FStat_C.ini.
			m_IniFile = Application.StartupPath.Remove(nPos+1, Application.StartupPath.Length-nPos-1);
			m_IniFile += "windows\\FStat_C.ini"; 
			// Each instance gets a fresh DataSet and info list; the list's DataTable is the one
			// the grid binds to.
			m_DataSet = new DataSet(m_DataSetName);
			m_JinryoDisAgeInfoList = new JinryoDisAgeInfoList(m_DataSet, m_Condi, m_IniFile);
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			// The Out range includes both dates and is compared against J.JSDATE.
			aOutDuration = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aOutDuration += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
			// A stay matches when it has no TWDATE and IWDATE is before EndDate, or when TWDATE
			// falls in a later year than the start, or in the start year at or after the start
			// month; only the year and month of TWDATE are compared.
			aInDuration = "((( A.TWDATE IS NULL ) AND (A.IWDATE < " + UBString.QuotedStr(m_Condi.EndDate) + " )) ";
			aInDuration += "OR ((YEAR(A.TWDATE) > " + aStartYear.ToString() + ") ";
			aInDuration += "OR ((YEAR(A.TWDATE) = " + aStartYear.ToString() + ") ";
			aInDuration += "AND (MONTH(A.TWDATE) >= MONTH ( " + UBString.QuotedStr(m_Condi.StartDate) + " )))))";
			// The enum's integer is shifted down by one: a value that ConvEnumToInt maps to 2
			// yields "AND J.UDEPT = 1 ". QueryIn rewrites J to A for its own alias.
			if(m_Condi.UDept != enUDept.All) aUDept = "AND J.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			else aUDept = string.Empty;
			// Each of the three enCli cases narrows the search by JINRYOSIL or DOCTORUID. For
			// enCli.진료과별, the rooms are those of the user's YOYANGNUM whose SUBJECT equals
			// SubValue.
			if(m_Condi.Cli == enCli.진료과별) {
				aSubCondi = "AND JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			} else if(m_Condi.Cli == enCli.진료실별) {
				aSubCondi = "AND JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			} else if(m_Condi.Cli == enCli.담당의별) {
				aSubCondi = "AND DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			} else {
				aSubCondi = string.Empty;
			}
			// With SubCkb set, only diagnoses with D.ONO = 0 are counted.
			if(m_Condi.SubCkb == true) aMainDis = "AND D.ONO = 0 ";
			else aMainDis = string.Empty;
			if(m_SubQuery != "") {
				// The pair is split at the comma: "A01,Name" becomes conditions D.SCODE = A01 and
				// D.KNAME = Name, each value passed through QuotedStr.
				string[] aSplitStr = UBString.SplitterByComma2(m_SubQuery, 2);
				m_SubQuery = "AND D.SCODE = " + UBString.QuotedStr(aSplitStr[0]) + " ";
				m_SubQuery += "AND D.KNAME = " + UBString.QuotedStr(aSplitStr[1]) + " ";
				m_Filter = string.Empty;
			}
			if(m_DetailQuery != "") {
				// Age labels become numeric bounds: "21~30" gives 21 AND 30, "71이상" gives 71 AND
				// 200, and "합계" gives 0 AND 200. Both halves are parsed as integers, so the label
				// must follow one of these forms.
				string aTemp = m_DetailQuery.Replace("~", " AND ");
				aTemp = aTemp.Replace("71이상", "71 AND 200 ");
				aTemp = aTemp.Replace("합계", "0 AND 200 ");
				string[] aBounds = aTemp.Split(new string[] { " AND " }, StringSplitOptions.None);
				int aLowAge = Convert.ToInt32(aBounds[0].Trim());
				int aHighAge = Convert.ToInt32(aBounds[1].Trim());
				aTemp = aLowAge.ToString() + " AND " + aHighAge.ToString();
				// The bound applies to the first three characters of SubCols2 read through
				// STRTOINT; QueryIn swaps J. for A. in this text.
				m_DetailQuery = "AND STRTOINT(substring(" + m_Condi.SubCols2 + ", 1, 3)) BETWEEN " + aTemp + " ";
				m_Filter = string.Empty;
			}
		}
		private void InitTemp()
		{
			// 테이블 구조는 유지한 체 데이터만 제거한다.
			if(YSRConnect.UsingPostgreSql == false) {
				string aQuery = String.Empty;
				aQuery = "IF OBJECT_ID('DISITEMP') IS NOT NULL ";
				aQuery += " BEGIN ";
				aQuery += " DELETE FROM DISITEMP ";
				aQuery += "END";
				YSRConnect.YSRExecuteNonQuery(aQuery);
			} 
		}
		/// <summary>
		/// Copies every yearly DISI table, from the earliest one through the current calendar year,
		/// into DISITEMP so the QueryIn parts can join one table instead of one per year.
		/// </summary>
		private void CreateDisTempTable()
		{
			InitTemp();
			string	aQuery = string.Empty;
			// This local shadows the field of the same name, so the field set in InitDataValue is
			// left untouched.
			int		aStartYear = 0;
			// 상병코드 통합 연도별 테이블 시작연도 구하기
			if(YSRConnect.UsingPostgreSql) {
				// The year is read from characters 5 to 8 of each table name, so DISI followed by
				// four digits yields those digits, and MIN picks the earliest.
				aQuery = @"
select 
    min(substring(tablename, 5, 4)) 
from
    pg_tables
where 
    schemaname = 'dba' and
    tablename like 'disi%'";
			} else {
				aQuery =  "SELECT MIN(substring(TABLE_NAME, 5, 4)) ";
				aQuery += "FROM SYSTABLE ";
				aQuery += "WHERE TABLE_NAME LIKE "+UBString.QuotedStr("DISI%")+" ";
			}
			aStartYear = Convert.ToInt32(YSRConnect.YSRExecuteScalar(aQuery));
			// 임시테이블 생성
			if(YSRConnect.UsingPostgreSql) {
				aQuery = @"
CREATE TABLE IF NOT EXISTS DISITEMP (
    DNO INTEGER NOT NULL GENERATED BY DEFAULT AS IDENTITY ( INCREMENT 1 START 1 MINVALUE 1 MAXVALUE 2147483647 CACHE 1 ),
    WNO INTEGER DEFAULT 0,
    ONO SMALLINT DEFAULT 0,
    SCODE VARCHAR(10),
    KNAME VARCHAR(256),
    PRIMARY KEY (DNO)
);
DELETE FROM DISITEMP;";
			} else {
				// On this path the table is created only when it is absent, and the INSERT below
				// is appended to the same batch.
				aQuery =  "IF OBJECT_ID('DISITEMP') IS NULL ";
				aQuery += "BEGIN ";
				aQuery += "EXECUTE ( ";
				aQuery += "'Create Table DISITEMP ( ";
				aQuery += "DNO INTEGER NOT NULL DEFAULT AUTOINCREMENT, ";
				aQuery += "WNO INTEGER DEFAULT 0, ";
				aQuery += "ONO SMALLINT DEFAULT 0, ";
				aQuery += "SCODE varchar(10), ";
				aQuery += "KNAME varchar(256), ";
				aQuery += "PRIMARY KEY(DNO) )' ";
				aQuery += " ) END ";
			}
			// 임시테이블에 상병코드 데이터 생성
			aQuery += "INSERT INTO DISITEMP(WNO, ONO, SCODE, KNAME) ";
			aQuery += "( ";
			// One SELECT per year is written, joined by UNION ALL with none after the last:
			// earliest year Y and current year Y+2 give DISIY UNION ALL DISI(Y+1) UNION ALL
			// DISI(Y+2), so a DISI table must exist for every year in that span.
			while(aStartYear <= DateTime.Now.Year) {
				aQuery += "SELECT WNO, ONO, SCODE, KNAME FROM DISI" + aStartYear.ToString();
				if(aStartYear < DateTime.Now.Year) aQuery += " UNION ALL ";
				aStartYear++;
			}
			aQuery += ") ";
			YSRConnect.YSRExecuteNonQuery(aQuery);
		}
		/// <summary>
		/// Loads the per-code listing, binds the grid to the DataSet and returns the filled table.
		/// If LoadData returns false, an empty table comes back and the width step finds no
		/// columns.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable aDataTable = new DataTable();
			DataTable aColAuthTable = new DataTable();
			if(LoadData()) {
				m_Grid.DataSource		= DataSet;
				m_Grid.DataMember		= m_JinryoDisAgeInfoList.DataTable.TableName;
				
				aDataTable				= m_JinryoDisAgeInfoList.DataTable;
				aColAuthTable			= YSRQueryCom.GetColumnAuth(m_Condi);

				if(aDataTable.Columns.Count > 0) {
					for(int i = 0; i < aDataTable.Columns.Count; i++) {
						DataColumn aColumn			= aDataTable.Columns[i];
						// Every column starts read-only and hidden. Only SCODE, KNAME, PCNT and
						// the three money columns can be shown, and only when the permission table
						// has a row with AUTH "1" and COL equal to the column name.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption		= aColumn.Caption;
						m_Grid.Cols[i].Visible		= false;
						if(aColumn.ColumnName == JinryoDisAgeInfoList.TOTJINRYOBI.ColumnName || 
							aColumn.ColumnName == JinryoDisAgeInfoList.CHUNGGU.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.BONGY.ColumnName) {
							// The three money columns are right-aligned with thousands separators
							// and no decimals.
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}
						if(aColumn.ColumnName == JinryoDisAgeInfoList.SCODE.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.KNAME.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.PCNT.ColumnName  || 
							aColumn.ColumnName == JinryoDisAgeInfoList.TOTJINRYOBI.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.CHUNGGU.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.BONGY.ColumnName) {
							for(int j = 0; j < aColAuthTable.Rows.Count; j++) {
								DataRow aAuthDataRow = aColAuthTable.Rows[j];
								if(aAuthDataRow["AUTH"].ToString() == "1") {
									if(aAuthDataRow["COL"].ToString() == aColumn.ColumnName) {
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}
			}
			// 그리드를 INI 파일에 저장한 값대로 맞추어 준다.
			string	aColWidth			= string.Empty;
			int		aCol				= 0;
			StringBuilder aReturnString	= new StringBuilder(512);
			// 그리드너비
			CiniMgr.GetPrivateProfileString("ThreeGrid", Convert.ToString(m_Condi.StatId)+"_WIDTH", "NoData", aReturnString, 512, m_IniFile);
			aColWidth = aReturnString.ToString();
			if(aColWidth != "NoData" && aColWidth.Trim() != "") {
				// Each pass takes the first number off the list, and once one number is left it is
				// reused: "80 200 60" on four columns gives 80, 200, 60, 60.
				for(int iC = 0; iC < aDataTable.Columns.Count; iC++) {
					int iL = aColWidth.IndexOf(" ", 0, aColWidth.Length);
					if(iL != -1) {
						aCol = Convert.ToInt32(aColWidth.Substring(0, iL));
						aColWidth = aColWidth.Remove(0, iL).Trim();
					}
					else aCol = Convert.ToInt32(aColWidth);
					m_Grid.Cols[iC].Width = aCol;
				}
			}
			m_Grid.Cols[JinryoDisAgeInfoList.SCODE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoDisAgeInfoList.SCODE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;
			return aDataTable;
		}
		/// <summary>
		/// Same flow as ExecuteLoad, for the age-band table built by CombineQuery. AGE, CHO, JAE,
		/// MALE, FEMALE and SUM are the columns that can be shown, and AGE is highlighted instead
		/// of SCODE.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable aDataTable = new DataTable();
			DataTable aColAuthTable = new DataTable();
			if(LoadData()) {
				m_Grid.DataSource		= DataSet;
				m_Grid.DataMember		= m_JinryoDisAgeInfoList.DataTable.TableName;
				
				aDataTable				= m_JinryoDisAgeInfoList.DataTable;
				aColAuthTable			= YSRQueryCom.GetColumnAuth(m_Condi);
				
				if(aDataTable.Columns.Count > 0) {
					for(int i = 0; i < aDataTable.Columns.Count; i++) {
						DataColumn aColumn			= aDataTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption		= aColumn.Caption;
						m_Grid.Cols[i].Visible		= false;
						
						if(aColumn.ColumnName == JinryoDisAgeInfoList.AGE.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.CHO.ColumnName  ||
							aColumn.ColumnName == JinryoDisAgeInfoList.JAE.ColumnName  ||
							aColumn.ColumnName == JinryoDisAgeInfoList.MALE.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.FEMALE.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.SUM.ColumnName) 
						{
							for(int j = 0; j < aColAuthTable.Rows.Count; j++) 
							{
								DataRow aAuthDataRow = aColAuthTable.Rows[j];
								if(aAuthDataRow["AUTH"].ToString() == "1") 
								{
									if(aAuthDataRow["COL"].ToString() == aColumn.ColumnName) 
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
			// 그리드를 INI 파일에 저장한 값대로 맞추어 준다.
			string	aColWidth			= string.Empty;
			int		aCol				= 0;
			StringBuilder aReturnString	= new StringBuilder(512);
			// 그리드너비
			CiniMgr.GetPrivateProfileString("ThreeGrid", Convert.ToString(m_Condi.StatId)+"_WIDTH", "NoData", aReturnString, 512, m_IniFile);
			aColWidth = aReturnString.ToString();
			if(aColWidth != "NoData" && aColWidth.Trim() != "") {
				for(int iC = 0; iC < aDataTable.Columns.Count; iC++) {
					int iL = aColWidth.IndexOf(" ", 0, aColWidth.Length);
					if(iL != -1) {
						aCol = Convert.ToInt32(aColWidth.Substring(0, iL));
						aColWidth = aColWidth.Remove(0, iL).Trim();
					}
					else aCol = Convert.ToInt32(aColWidth);
					m_Grid.Cols[iC].Width = aCol;
				}
			}
			m_Grid.Cols[JinryoDisAgeInfoList.AGE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoDisAgeInfoList.AGE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;
			return aDataTable;
		}
		/// <summary>
		/// Patient-level load; unlike the other two loads, widths are restored only after LoadData
		/// succeeds, and only the patient columns CNO through LASTJINDATE can be shown.
		/// </summary>
		public DataTable ExecuteLoadDetail()
		{
			DataTable aDataTable = new DataTable();
			DataTable aColAuthTable = new DataTable();
			
			if(LoadData()) {
				m_Grid.DataSource		= DataSet;
				m_Grid.DataMember		= m_JinryoDisAgeInfoList.DataTable.TableName;

				aDataTable				= m_JinryoDisAgeInfoList.DataTable;
				aColAuthTable			= YSRQueryCom.GetColumnAuth(m_Condi);
				
				if(aDataTable.Columns.Count > 0) {
					for(int i = 0; i < aDataTable.Columns.Count; i++) {
						DataColumn aColumn			= aDataTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption		= aColumn.Caption;
						m_Grid.Cols[i].Visible		= false;
						if(aColumn.ColumnName == JinryoDisAgeInfoList.CNO.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.PATIENT.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.PREGI.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.TEL.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.ADDRESS.ColumnName ||
							aColumn.ColumnName == JinryoDisAgeInfoList.UNAME.ColumnName||
							aColumn.ColumnName == JinryoDisAgeInfoList.LASTJINDATE.ColumnName) {
							for(int j = 0; j < aColAuthTable.Rows.Count; j++) {
								DataRow aAuthDataRow = aColAuthTable.Rows[j];
								if(aAuthDataRow["AUTH"].ToString() == "1") {
									if(aAuthDataRow["COL"].ToString() == aColumn.ColumnName) {
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}
				string	aColWidth			= string.Empty;
				int		aCol				= 0;
				StringBuilder aReturnString	= new StringBuilder(512);
				// 그리드너비
				CiniMgr.GetPrivateProfileString("ThreeGrid", Convert.ToString(m_Condi.StatId)+"_WIDTH", "NoData", aReturnString, 512, m_IniFile);
				aColWidth = aReturnString.ToString();
				if(aColWidth != "NoData" && aColWidth.Trim() != "") {
					for(int iC = 0; iC < aDataTable.Columns.Count; iC++) {
						int iL = aColWidth.IndexOf(" ", 0, aColWidth.Length);
						if(iL != -1) {
							aCol = Convert.ToInt32(aColWidth.Substring(0, iL));
							aColWidth = aColWidth.Remove(0, iL).Trim();
						}
						else aCol = Convert.ToInt32(aColWidth);
						m_Grid.Cols[iC].Width = aCol;
					}
				}
			}
			return aDataTable;
		}
		private bool LoadData()
		{
			string  aQuery		= null;
			if(m_DataSet != null) {
				// Only the combined per-code listing is wrapped in an outer SELECT that re-sums
				// PCNT and the money columns across the UNION ALL parts, because the same code can
				// appear once per year and once more from QueryIn.
				if(m_Condi.OutIn == enOutIn.All && m_SubQuery == string.Empty && m_DetailQuery == string.Empty) {
					aQuery = "SELECT SCODE, KNAME, SUM(PCNT) AS PCNT, SUM(cast(TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, SUM(cast(CHUNGGU as BIGINT)) AS CHUNGGU, SUM(cast(BONGY as BIGINT)) AS BONGY ";
					aQuery += "FROM ( ";
				}
				// For years Y to Y+2 under enOutIn.All this writes Out(Y) UNION ALL Out(Y+1) UNION
				// ALL In UNION ALL Out(Y+2); enOutIn.In writes only the In part, at the last year,
				// and any other value writes only the Out parts.
				for(int i = aStartYear; i <= aEndYear; i++) {
					if(m_Condi.OutIn == enOutIn.All) {
						if(i == aEndYear) {
							QueryIn(ref aQuery);
							aQuery += "UNION ALL ";
						}
						QueryOut(i, ref aQuery);
					} else if(m_Condi.OutIn == enOutIn.In) {
						if(i == aEndYear) QueryIn(ref aQuery);
					} else {
						QueryOut(i, ref aQuery);
					}
					// A separator follows every year except the last; the In case is excluded
					// because it writes a single part.
					if(i < aEndYear && m_Condi.OutIn != enOutIn.In) aQuery += "UNION ALL ";
				}
				if(m_Condi.OutIn == enOutIn.All && m_SubQuery == string.Empty && m_DetailQuery == string.Empty) {
					aQuery += ") B ";
					aQuery += "GROUP BY SCODE, KNAME ";
					aQuery += "ORDER BY SCODE ";
				}
				else if(m_Condi.OutIn != enOutIn.All && m_SubQuery == string.Empty && m_DetailQuery == string.Empty) {
					aQuery += "ORDER BY SCODE ";
				}
				// Old rows are cleared before refilling, so repeated loads do not add rows to
				// earlier results.
				m_DataSet.Clear();
				m_JinryoDisAgeInfoList.DataTable.Clear();
				// The age-band level goes through CombineQuery, which builds its own rows; the
				// other levels fill the info list's table straight from the query.
				if(m_DetailQuery == string.Empty && m_SubQuery != string.Empty) CombineQuery(aQuery);
				else YSRConnect.YSRExecuteFill(aQuery, m_JinryoDisAgeInfoList.DataTable);
				
				if(m_JinryoDisAgeInfoList.Count >= 0) {
					m_JinryoDisAgeInfoList.SetColsCaption();
					return true;
				}
				return false;
			}
			return false;
		}
		/// <summary>
		/// Appends one year's part, reading the DISO, TSUNABO and JSO tables whose names end in
		/// that year. The parameter shadows the field, so each call uses the year it is given, and
		/// the sub and detail query states pick which of three SELECTs is written.
		/// </summary>
		private void QueryOut(int aStartYear, ref string aQuery)
		{
			if(m_SubQuery != string.Empty && m_DetailQuery != string.Empty) {
				aQuery += "SELECT J.CNO, P.PATIENT, ";
				// With masking on, PREGI is passed through GetRegiMasking but keeps the same
				// column name, so the grid layout does not change.
				aQuery += UBString.YSRIIF(YSRQueryCom.UsingRegiMasking(), "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ", 
										"P.PREGI AS PREGI, ");
				aQuery += "P.ADDRESS, P.TEL, U.UNAME ";
				aQuery += UBString.YSRIIF(YSRConnect.UsingPostgreSql, 
											", TO_CHAR(J.LASTJINDATE, 'YYYY-MM-DD') AS LASTJINDATE ", 
											", CONVERT(CHAR(10), J.LASTJINDATE, 140) AS LASTJINDATE ");
				aQuery += "FROM DISO" + aStartYear.ToString() + " D, TSUNABO" + aStartYear.ToString() + " T, ";
				aQuery += "JSO" + aStartYear.ToString() + " J, PATIENT P, USERINFO U ";
				aQuery += "WHERE D.WNO = T.WNO ";
				aQuery += "AND D.WNO = J.WNO AND J.CNO = P.CNO ";
				aQuery += "AND J.DOCTORUID = U.USERID ";
				// 원장, 봉직의에 의한 분기 없이 같은 요양기관의 의사를 모두 포함한다.
					aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
					aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = "+UBString.QuotedStr(m_Condi.UserId)+

						")) ";
				// The shared fragments each start with AND, so they can follow the join conditions
				// in any combination.
				aQuery += aOutDuration;
				aQuery += aSubCondi;
				aQuery += aUDept;
				aQuery += aMainDis;
				aQuery += m_SubQuery;
				aQuery += m_DetailQuery;
				aQuery += m_Filter;
			} else if(m_SubQuery != string.Empty && m_DetailQuery == string.Empty) {
				// Rows are grouped by patient, WNO, the age prefix, CHOJAE and gender, so SUM
				// counts diagnosis rows per group; CombineQuery later adds these counts into the
				// age bands.
				aQuery += "SELECT P.CNO AS CNO, D.WNO AS WNO, substring(J.AGE,1, 3) AS AGE, J.CHOJAE, GetSexStr(P.GENDER) AS GENDER, "; 
				aQuery += " count(*) AS SUM ";
				aQuery += "FROM DISO" + aStartYear.ToString() + " D, TSUNABO" + aStartYear.ToString() + " T, ";
				aQuery += "JSO" + aStartYear.ToString() + " J, PATIENT P ";
				aQuery += "WHERE D.WNO = T.WNO ";
				aQuery += "AND D.WNO = J.WNO AND J.CNO = P.CNO ";
				// 통합조회인 경우는 원장과 봉직의도 보여준다.
					aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
					aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = "+UBString.QuotedStr(m_Condi.UserId)+

						")) ";
				aQuery += aOutDuration;
				aQuery += aSubCondi;
				aQuery += aUDept;
				aQuery += aMainDis;
				aQuery += m_SubQuery;
				aQuery += m_Filter;
				
				aQuery += "GROUP BY P.CNO, D.WNO, AGE, CHOJAE, GENDER ";
			} else if(m_SubQuery == string.Empty && m_DetailQuery == string.Empty) {
				aQuery += "SELECT D.SCODE, D.KNAME, COUNT(*) AS PCNT, ";
				// TOTJINRYOBI is BONGY plus CHUNGGU, each cast to bigint before summing, so the
				// totals are computed as bigint.
				aQuery += "SUM(cast(T.BONGY as bigint) + cast(T.CHUNGGU as bigint)) AS TOTJINRYOBI, SUM(cast(T.CHUNGGU as bigint)) AS CHUNGGU, SUM(cast(T.BONGY as bigint)) AS BONGY ";
				aQuery += "FROM DISO" + aStartYear.ToString() + " D, TSUNABO" + aStartYear.ToString() + " T, ";
				aQuery += "JSO" + aStartYear.ToString() + " J ";
				aQuery += "WHERE D.WNO = T.WNO AND D.WNO = J.WNO ";
				// 통합조회인 경우는 원장과 봉직의도 보여준다.
					aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
					aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = "+UBString.QuotedStr(m_Condi.UserId)+

						")) ";
				aQuery += aOutDuration;
				aQuery += aSubCondi;
				aQuery += aUDept;
				aQuery += aMainDis;
				aQuery += m_Filter;
				aQuery += "GROUP BY SCODE, KNAME ";
			}
		}
		/// <summary>
		/// Appends the single part that reads ADM joined with DISITEMP. It covers the whole year
		/// range in one SELECT, which is why LoadData calls it only once.
		/// </summary>
		private void QueryIn(ref string aQuery)
		{
			int aYear = 0;
			if(m_SubQuery != string.Empty && m_DetailQuery != string.Empty) {
				aQuery += "SELECT P.CNO, P.PATIENT, ";
				aQuery += UBString.YSRIIF(YSRQueryCom.UsingRegiMasking(), "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ", 
										"P.PREGI AS PREGI, ");
				aQuery += "P.ADDRESS, P.TEL, U.UNAME ";
				aQuery += UBString.YSRIIF(YSRConnect.UsingPostgreSql, 
											", TO_CHAR(A.IWDATE, 'YYYY-MM-DD') AS LASTJINDATE ", 
											", CONVERT(CHAR(10), A.IWDATE, 140) AS LASTJINDATE ");
				aQuery += "FROM DISITEMP D, ";
				aQuery += "ADM A, PATIENT P, USERINFO U ";
				aQuery += "WHERE D.WNO = A.ADMNO ";
				aQuery += "AND P.CNO = A.CNO ";
				aQuery += "AND A.DOCTORUID = U.USERID ";
				// 통합조회인 경우는 원장과 봉직의도 보여준다.
					aQuery += "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
					aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = "+UBString.QuotedStr(m_Condi.UserId)+

						")) ";
				// This branch joins with commas, so the time condition needs a leading AND; the
				// other two branches put it right after WHERE.
				aQuery += " AND " + aInDuration;
				aQuery += aSubCondi;
				// Turns "AND J.UDEPT" into "AND A.UDEPT" so the department filter applies to the
				// ADM alias.
				aQuery += aUDept.Replace("J", "A");
				aQuery += aMainDis;
				aQuery += m_SubQuery;
				aQuery += m_DetailQuery.Replace("J.", "A.");
				aQuery += m_Filter;
			} else if(m_SubQuery != string.Empty && m_DetailQuery == string.Empty) {
				aQuery += "SELECT P.CNO AS CNO, D.WNO AS WNO, substring(A.AGE, 1, 3) AS AGE, A.CHOJAE, GetSexStr(P.GENDER) AS GENDER, "; 
				aQuery += "COUNT(*) AS SUM ";
				aQuery += "FROM ADM A INNER JOIN DISITEMP D ON A.ADMNO = D.WNO INNER JOIN PATIENT P ON A.CNO = P.CNO ";
				aQuery += "WHERE  ";
				aQuery += aInDuration;
				aQuery += aSubCondi;
				aQuery += aUDept.Replace("J", "A");
				aQuery += aMainDis;
				aQuery += m_SubQuery;
				aQuery += m_Filter;
				aQuery += "GROUP BY P.CNO, D.WNO, AGE, A.CHOJAE, GENDER ";
			}
			else if(m_SubQuery == string.Empty && m_DetailQuery == string.Empty) {
				// The inner query sums each ADMNO's charges over all yearly TSUNABI tables, and
				// the outer query counts ADMNO per code, so PCNT counts stays rather than charge
				// rows.
				aQuery += "SELECT SCODE, KNAME, COUNT(ADMNO) AS PCNT, SUM(cast(TOTJINRYOBI as BIGINT)) AS TOTJINRYOBI, SUM(cast(CHUNGGU as BIGINT)) AS CHUNGGU, SUM(cast(BONGY as BIGINT)) AS BONGY ";
				aQuery += "FROM ( ";
				aQuery += "     SELECT D.SCODE, D.KNAME, A.ADMNO, ";
				// 총진료비
				aQuery += "        SUM ( ";
				for(aYear = aStartYear; aYear <= aEndYear; aYear++){
					// For years Y and Y+1 the sum reads TY.BONGY + TY.CHUNGGU + T(Y+1).BONGY +
					// T(Y+1).CHUNGGU, each wrapped in coalesce and cast to bigint, so a year with
					// no matching row adds 0.
					aQuery += "           cast(coalesce(T"+aYear.ToString()+".BONGY, 0) as bigint) + cast(coalesce(T"+aYear.ToString()+".CHUNGGU, 0) as bigint) ";
					if(aYear != aEndYear) aQuery += "       + ";
				}
				aQuery += "            ) AS TOTJINRYOBI, ";
				// 청구액
				aQuery += "        SUM ( ";
				for(aYear = aStartYear; aYear <= aEndYear; aYear++){
					aQuery += "           cast(coalesce(T"+aYear.ToString()+".CHUNGGU, 0) as bigint) ";
					if(aYear != aEndYear) aQuery += "       + ";
				}
				aQuery += "            ) AS CHUNGGU, ";
				// 본인부담금
				aQuery += "        SUM ( ";
				for(aYear = aStartYear; aYear <= aEndYear; aYear++){
					aQuery += "           cast(coalesce(T"+aYear.ToString()+".BONGY, 0) as bigint) ";
					if(aYear != aEndYear) aQuery += "       + ";
				}
				aQuery += "            ) AS BONGY ";
				aQuery += "     FROM ADM A ";
				aQuery += "    INNER JOIN DISITEMP D ";
				aQuery += "       ON A.ADMNO = D.WNO ";
				for(aYear = aStartYear; aYear <= aEndYear; aYear++){
					// LEFT OUTER JOIN keeps a stay even when one year's table has no row for it.
					aQuery += "     LEFT OUTER JOIN TSUNABI" + aYear.ToString() + " T" + aYear.ToString() + " ";
					aQuery += "             ON A.ADMNO = T" + aYear.ToString() + ".ADMNO ";
				}
				aQuery += "     WHERE ";
				aQuery += aInDuration;
				aQuery += aSubCondi;
				aQuery += aUDept.Replace("J", "A");
				aQuery += aMainDis;
				aQuery += m_SubQuery;
				aQuery += m_Filter;
				// The inner result is aliased A, and the outer GROUP BY reduces the stays to one
				// row per code.
				aQuery += "GROUP BY D.SCODE, D.KNAME, A.ADMNO ) A ";
				aQuery += "GROUP BY SCODE, KNAME ";
			}
		}
		private void CombineQuery(string aQuery)
		{
			// Per-patient counts are added into nine fixed rows, the eight age bands plus the
			// total, that exist before any result row is read.
			SetDataRow(); //연령대별 행을 미리 만든다

			DataTable aDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			
			for(int iRow = 0; iRow < aDataTable.Rows.Count; iRow++)
			{
				DataRow aRow = aDataTable.Rows[iRow];
				UBDataRowInfo aDataRow;
				
				// Bands run 0–10, 11–20 and so on up to 61–70; anything else, negative ages
				// included, falls into index 7. For example, AGE 35 goes to index 3 (31~40) and
				// AGE 85 to index 7.
				if(Convert.ToInt32(aRow["AGE"].ToString()) >= 0 && Convert.ToInt32(aRow["AGE"].ToString()) <= 10)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(0);
					CalcDataRow(aDataRow, aRow);
				}
				else if(Convert.ToInt32(aRow["AGE"].ToString()) >= 11 && Convert.ToInt32(aRow["AGE"].ToString()) <= 20)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(1);
					CalcDataRow(aDataRow, aRow);
				}
				else if(Convert.ToInt32(aRow["AGE"].ToString()) >= 21 && Convert.ToInt32(aRow["AGE"].ToString()) <= 30)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(2);
					CalcDataRow(aDataRow, aRow);
				}
				else if(Convert.ToInt32(aRow["AGE"].ToString()) >= 31 && Convert.ToInt32(aRow["AGE"].ToString()) <= 40)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(3);
					CalcDataRow(aDataRow, aRow);
				}
				else if(Convert.ToInt32(aRow["AGE"].ToString()) >= 41 && Convert.ToInt32(aRow["AGE"].ToString()) <= 50)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(4);
					CalcDataRow(aDataRow, aRow);
				}
				else if(Convert.ToInt32(aRow["AGE"].ToString()) >= 51 && Convert.ToInt32(aRow["AGE"].ToString()) <= 60)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(5);
					CalcDataRow(aDataRow, aRow);
				}
				else if(Convert.ToInt32(aRow["AGE"].ToString()) >= 61 && Convert.ToInt32(aRow["AGE"].ToString()) <= 70)
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(6);
					CalcDataRow(aDataRow, aRow);
				}
				else 
				{
					aDataRow = m_JinryoDisAgeInfoList.GetItem(7);
					CalcDataRow(aDataRow, aRow);
				}
				
			}
		}
		/// <summary>
		/// Adds nine rows in a fixed order, indexes 0 to 7 for the age bands and 8 for the total,
		/// each with every counter at "0". CombineQuery and CalcDataRow address the rows by these
		/// indexes, and InitDataValue parses the same labels back into bounds.
		/// </summary>
		private void SetDataRow()
		{
			DataRow aRow;
			string aAge = string.Empty;
			for(int i = 0; i < 9; i++)
			{
				switch(i)
				{
					case 0 : aAge = "0~10";
						break;
					case 1 : aAge = "11~20";
						break;
					case 2 : aAge = "21~30";
						break;
					case 3 : aAge = "31~40";
						break;
					case 4 : aAge = "41~50";
						break;
					case 5 : aAge = "51~60";
						break;
					case 6 : aAge = "61~70";
						break;
					case 7 : aAge = "71이상";
						break;
					case 8 : aAge = "합계";
						break;
				}
				aRow = m_JinryoDisAgeInfoList.DataTable.NewRow();
				aRow[JinryoDisAgeInfoList.AGE.ColumnName] = aAge;
				aRow[JinryoDisAgeInfoList.CHO.ColumnName] = "0";
				aRow[JinryoDisAgeInfoList.JAE.ColumnName] = "0";
				aRow[JinryoDisAgeInfoList.MALE.ColumnName] = "0";
				aRow[JinryoDisAgeInfoList.FEMALE.ColumnName] = "0";
				aRow[JinryoDisAgeInfoList.SUM.ColumnName] = "0";
				m_JinryoDisAgeInfoList.DataTable.Rows.Add(aRow);
				
			}
		}
		/// <summary>
		/// Each result row adds its SUM three times, to CHO or JAE, to MALE or FEMALE, and to SUM,
		/// in both the band row and total row 8. As a result, in every row SUM equals CHO+JAE and
		/// also MALE+FEMALE.
		/// </summary>
		private void CalcDataRow(UBDataRowInfo aDataRow, DataRow aRow)
		{
			UBDataRowInfo aAllDataRow = m_JinryoDisAgeInfoList.GetItem(8);
			
			// CHOJAE "1" counts as CHO; any other value, empty included, counts as JAE.
			if(Convert.ToString(aRow["CHOJAE"]) == "1")
			{
				// Counters are stored as strings, so each update parses, adds and writes back: a
				// band holding "4" with a row SUM of 3 becomes "7".
				aDataRow.SetValue(JinryoDisAgeInfoList.CHO, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(JinryoDisAgeInfoList.CHO)) + Convert.ToInt32(aRow["SUM"])));
				aAllDataRow.SetValue(JinryoDisAgeInfoList.CHO, Convert.ToString(Convert.ToInt32(aAllDataRow.GetValue(JinryoDisAgeInfoList.CHO)) + Convert.ToInt32(aRow["SUM"])));
			}
			else 
			{
				aDataRow.SetValue(JinryoDisAgeInfoList.JAE, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(JinryoDisAgeInfoList.JAE)) + Convert.ToInt32(aRow["SUM"])));
				aAllDataRow.SetValue(JinryoDisAgeInfoList.JAE, Convert.ToString(Convert.ToInt32(aAllDataRow.GetValue(JinryoDisAgeInfoList.JAE)) + Convert.ToInt32(aRow["SUM"])));
			}
			
			// Only GENDER "남" goes to MALE; any other text goes to FEMALE.
			if(Convert.ToString(aRow["GENDER"]) == "남")
			{
				aDataRow.SetValue(JinryoDisAgeInfoList.MALE, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(JinryoDisAgeInfoList.MALE)) + Convert.ToInt32(aRow["SUM"])));
				aAllDataRow.SetValue(JinryoDisAgeInfoList.MALE, Convert.ToString(Convert.ToInt32(aAllDataRow.GetValue(JinryoDisAgeInfoList.MALE)) + Convert.ToInt32(aRow["SUM"])));
			}
			else 
			{
				aDataRow.SetValue(JinryoDisAgeInfoList.FEMALE, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(JinryoDisAgeInfoList.FEMALE)) + Convert.ToInt32(aRow["SUM"])));
				aAllDataRow.SetValue(JinryoDisAgeInfoList.FEMALE, Convert.ToString(Convert.ToInt32(aAllDataRow.GetValue(JinryoDisAgeInfoList.FEMALE)) + Convert.ToInt32(aRow["SUM"])));
			}

			aDataRow.SetValue(JinryoDisAgeInfoList.SUM, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(JinryoDisAgeInfoList.SUM)) + Convert.ToInt32(aRow["SUM"])));
			aAllDataRow.SetValue(JinryoDisAgeInfoList.SUM, Convert.ToString(Convert.ToInt32(aAllDataRow.GetValue(JinryoDisAgeInfoList.SUM)) + Convert.ToInt32(aRow["SUM"])));
		}
	}
}
