/*
 * Builds one SQL query over yearly tables for a date range, turns the result into discount rows
 * with a closing total row, and shows them in a C1FlexGrid. The constructor reads the search
 * condition once and stores ready-made WHERE fragments, the ini path and the start and end years.
 * ExecuteLoad calls LoadData, which assembles the query and hands it to CombineQuery1.
 * CombineQuery1 fills the table inside m_IncomeGamAekInfoList. ExecuteLoad then binds m_DataSet to
 * the grid and sets each column's visibility from the column-authority table and its width from
 * the ini file.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
	using System;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
	using NorlaDor.YSR.YSRComClass;
	using C1.Win.C1FlexGrid;
	
	public class IncomeGamAekManager
	{
		private C1FlexGrid		m_Grid;
		private YSRStatSearchCondi		m_Condi;
		private IncomeGamAekInfoList	m_IncomeGamAekInfoList;
		private DataSet					m_DataSet;
		private string					m_IniFile = string.Empty;
		/// <summary>
		/// Extra clause chosen by m_Condi.Cli in InitDataValue. It is empty when no Cli mode
		/// matches.
		/// </summary>
		private string			aSubCondi;
		private string			m_SubQuery = string.Empty;
		private string			m_Filter = string.Empty;
		private static	string			m_DataSetName = "GamAekInfoSet";
		/// <summary>
		/// Date range on J.JSDATE, used by the TSUNABO/JSO SELECTs.
		/// </summary>
		private string			aDuration;
		/// <summary>
		/// Date range on T.PAYDATE, used by the TSUNABI/ADM SELECTs.
		/// </summary>
		private string			iDuration;
		private string			aUDept;
		private string			aBohun;
		/// <summary>
		/// The start and end years pick which yearly tables (TSUNABO2021, JSO2021 and so on)
		/// LoadData queries.
		/// </summary>
		private int				aStartYear;
		private int				aEndYear;

		public IncomeGamAekManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi		= aCondi;
			m_Grid		= aGrid;
			m_Filter	= aFilter;
			m_SubQuery	= string.Empty;

			// Every fragment and the list object are built here, so LoadData and ExecuteLoad can
			// rely on them being set.
			this.InitDataValue();
		}

		public IncomeGamAekInfoList IncomeGamAekInfoList
		{
			get{return m_IncomeGamAekInfoList;}
		}

		public DataSet DataSet
		{
			get{return m_DataSet;}
		}

		private void InitDataValue()
		{
			// The ini file sits in a "windows" folder beside the startup folder: a StartupPath of
			// "C:\App\bin" loses "bin" and becomes "C:\App\windows\FStat_C.ini".
			int iPos = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(iPos+1, Application.StartupPath.Length - iPos - 1);
			m_IniFile = m_IniFile + "windows\\FStat_C.ini";

			this.m_DataSet				= new DataSet(m_DataSetName);
			// The list receives the same DataSet, so its table lives inside m_DataSet and the grid
			// can bind to it by table name.
			this.m_IncomeGamAekInfoList	= new IncomeGamAekInfoList(m_DataSet, m_Condi, m_IniFile);
			aStartYear					= Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear					= Convert.ToDateTime(m_Condi.EndDate).Year;

			// Each fragment starts with "AND " and ends with a space, so LoadData can append them
			// one after another behind the DOCTORUID subquery.
			aDuration = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration = aDuration + "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
			
			iDuration = "AND T.PAYDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			iDuration = iDuration + "AND T.PAYDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			if(m_Condi.UDept != enUDept.All)
			{
				// The enum's integer from UBString.ConvEnumToInt, less one, is compared with
				// P.UDEPT; a value of 2 gives "AND P.UDEPT = 1 ".
				aUDept = "AND P.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			}
			else
			{
				aUDept = string.Empty;
			}

			if(m_Condi.Bohun)
			{
				// With Bohun set, only patients whose ITEMP is '6' or '7' are kept. These are the
				// only two values the REDUCTIONRATE CASE in LoadData turns into a rate.
				aBohun = "AND P1.ITEMP IN ('6', '7')";
			}
			else
			{
				aBohun = string.Empty;
			}

			if(m_Condi.Cli == enCli.진료과별)
			{
				// The room must be a PCINFO PCID under the YOYANGNUM of the USERINFO row that
				// matches both the user and the chosen SUBJECT.
				aSubCondi = "AND J.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi = aSubCondi + "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi = aSubCondi + "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi = aSubCondi + "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if(m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND J.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}			
			else if(m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND J.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}
		}

		/// <summary>
		/// 실행함수
		/// </summary>
		public DataTable ExecuteLoad()
		{
			// An empty table is returned if LoadData fails, and the grid binding is left
			// unchanged.
			DataTable	dtGamAekRatio = new DataTable();
			DataTable	dtTempColAuth = new DataTable();
		
			if(!LoadData())
			{
				return dtGamAekRatio;
			}

			// After binding, the loop below addresses grid columns by the table's column index i.
			m_Grid.DataSource	= this.DataSet;
			m_Grid.DataMember	= this.IncomeGamAekInfoList.DataTable.TableName;

			dtGamAekRatio	 = this.IncomeGamAekInfoList.DataTable;
			dtTempColAuth	 = YSRQueryCom.GetColumnAuth(m_Condi);

			if(dtGamAekRatio.Columns.Count > 0)
			{
				for(int i = 0; i < dtGamAekRatio.Columns.Count; i++)
				{
					DataColumn		dCol = dtGamAekRatio.Columns[i];

					// Every column starts read-only and hidden. Only the columns listed in the
					// second test can be shown again.
					m_Grid.Cols[i].AllowEditing	= false;
					m_Grid.Cols[i].Caption		= dCol.Caption;
					m_Grid.Cols[i].Visible		= false;

					if(dCol.ColumnName == IncomeGamAekInfoList.TOTJINRYOBI.ColumnName	||
						dCol.ColumnName == IncomeGamAekInfoList.BONNGY.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.CHUNGGU.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.RECVMONEY.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.BONGY.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.DISCOUNTPRI.ColumnName)
					{
						// Money columns are right-aligned and use thousands separators, so 1234567
						// shows as 1,234,567.
						m_Grid.Cols[i].TextAlign	= TextAlignEnum.RightCenter;
						m_Grid.Cols[i].Format		= "#,##0";
					}

					if(dCol.ColumnName == IncomeGamAekInfoList.BONNGY.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.CNO.ColumnName			||
						dCol.ColumnName == IncomeGamAekInfoList.REDUCTIONRATE.ColumnName	||
						dCol.ColumnName == IncomeGamAekInfoList.PATIENT.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.TOTJINRYOBI.ColumnName	||
						dCol.ColumnName == IncomeGamAekInfoList.CHUNGGU.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.RECVMONEY.ColumnName	||
						dCol.ColumnName == IncomeGamAekInfoList.BONGY.ColumnName		||
						dCol.ColumnName == IncomeGamAekInfoList.DISCOUNTPRI.ColumnName	||
						dCol.ColumnName == IncomeGamAekInfoList.JSDATE.ColumnName)
					{
						// A column becomes visible only if the authority table has a row whose COL
						// equals its name and whose AUTH is "1". With no such row it stays hidden.
						for(int j = 0; j < dtTempColAuth.Rows.Count; j++)
						{
							// REDUCTIONRATE stays hidden whenever Bohun is off, whatever the
							// authority rows say.
							if(!m_Condi.Bohun && dCol.ColumnName == IncomeGamAekInfoList.REDUCTIONRATE.ColumnName) {continue;}

							DataRow		dRowInfo	= dtTempColAuth.Rows[j];

							if(dRowInfo["AUTH"].ToString() == "1" &&
								dRowInfo["COL"].ToString() == dCol.ColumnName)
							{
								m_Grid.Cols[i].Visible	= true;
								break;				
							}
						}														
					}
				}
			}

			string			sWidth	= string.Empty;
			int				nWidth	= 0;
			StringBuilder	Temp	= new StringBuilder(512);

			// Widths come from section "OneGrid", key "<StatId>_WIDTH". "NoData" is the default
			// when the key is missing, and the block below is then skipped.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", Temp, 512, m_IniFile);
			sWidth	= Temp.ToString();

			if(sWidth != "NoData" && sWidth.Trim() != "")
			{
				// The value holds space-separated widths in column order. For "80 120 60", columns
				// 0 and 1 get 80 and 120. "60" has no space left, so it is reused for column 2 and
				// every later column.
				for(int k = 0; k < dtGamAekRatio.Columns.Count; k++)
				{
					try
					{
						int nPos = sWidth.IndexOf(" ", 0, sWidth.Length);

						if(nPos != -1)
						{
							nWidth	= Convert.ToInt32(sWidth.Substring(0, nPos));
							sWidth	= sWidth.Remove(0, nPos).Trim();
						}
						else
						{
							nWidth	= Convert.ToInt32(sWidth);
						}

						// If a token is not a number, the conversion throws before sWidth is
						// shortened. That column and every later one keep their current width.
						m_Grid.Cols[k].Width	= nWidth;
					}
					catch
					{
					}
				}
			}

			return dtGamAekRatio;
		}

		private bool LoadData()
		{
			// Starts as null; C# string concatenation treats null as empty, so the first += works.
			string	sQueryYoyang = null;

			if(m_DataSet != null)
			{
				// Adds one block per year to the text, joined by UNION ALL. For 2020–2022 that is
				// three blocks, each with two SELECTs when OutIn is All.
				for(int i = aStartYear; i <= aEndYear; i++)
				{
					// All joins the TSUNABO/JSO SELECT (dated by JSDATE) to the TSUNABI/ADM SELECT
					// (dated by PAYDATE). The In branch uses only the second; any other value uses
					// only the first.
					if(m_Condi.OutIn == enOutIn.All)
					{
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "J.JSDATE, ";
						sQueryYoyang	+= "P.CNO, ";
						sQueryYoyang	+= "P.UDEPT, ";
						sQueryYoyang	+= "P.PATIENT, ";
						// ITEMP '6' becomes '60' and '7' becomes '90'; any other value gives NULL.
						// CombineQuery1 adds the "%".
						sQueryYoyang	+= "(case P1.ITEMP when '6' then '60' when '7' then '90' end) REDUCTIONRATE, ";
						sQueryYoyang	+= "SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
						sQueryYoyang	+= "SUM(T.BONNGY) AS BONNGY, ";
						sQueryYoyang	+= "SUM(T.BONGY) AS BONGY, ";
						sQueryYoyang	+= "SUM(T.DISCOUNTPRI) AS DISCOUNTPRI, ";
						// RECVMONEY here includes ALRDRCPT, and ORDERPRI1 includes CUTPRICE.
						// CombineQuery1 later subtracts CUTPRICE again in one of its discount
						// cases.
						sQueryYoyang	+= "SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
						sQueryYoyang	+= "SUM(T.CHUNGGU) AS CHUNGGU, ";
						sQueryYoyang	+= "SUM(T.ORDERPRI1 + T.CUTPRICE) AS ORDERPRI1, ";
						sQueryYoyang	+= "SUM(T.ORDERPRI2) AS ORDERPRI2, ";
						sQueryYoyang	+= "SUM(T.CUTPRICE) AS CUTPRICE  ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "TSUNABO" + i.ToString() + " T ";
						sQueryYoyang	+= "INNER JOIN JSO" + i.ToString() + " J ";
						sQueryYoyang	+= "ON T.WNO = J.WNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT P ";
						sQueryYoyang	+= "ON J.CNO = P.CNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT1 P1 ";
						sQueryYoyang	+= "ON P.CNO = P1.CNO ";
						// Left-joins only the latest BOHOJINRYO row per WNO, the one with the
						// highest JINRYOID. Visits with no such row still come through with NULL B
						// columns.
						sQueryYoyang	+= "LEFT OUTER JOIN ";
						sQueryYoyang	+= "( ";
						sQueryYoyang	+= "SELECT * FROM ";
						sQueryYoyang	+= "BOHOJINRYO" + i.ToString() + " B ";
						sQueryYoyang	+= "WHERE JINRYOID IN ( ";
						sQueryYoyang	+= "SELECT MAX(JINRYOID) ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "BOHOJINRYO" + i.ToString() + " B ";
						sQueryYoyang	+= "GROUP BY WNO ";
						sQueryYoyang	+= ") ";
						sQueryYoyang	+= ") AS B ";
						sQueryYoyang	+= "ON B.WNO = T.WNO ";
						sQueryYoyang	+= "WHERE ";
						// Only rows whose received amount equals BILLPRI2 are kept.
						sQueryYoyang	+= "T.RECVMONEY = T.BILLPRI2 ";
						// Drops visits whose latest BOHOJINRYO row has KEEPCHUNGGU above '0'. The
						// IS NULL test keeps visits the left join found no row for.
						sQueryYoyang	+= "AND (NOT B.KEEPCHUNGGU > '0' OR B.KEEPCHUNGGU IS NULL) ";
						// Restricts doctors to users who share the YOYANGNUM of m_Condi.UserId.
						sQueryYoyang	+= "AND J.DOCTORUID IN ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "USERID ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "YOYANGNUM = ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "YOYANGNUM ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						sQueryYoyang	+= ") ";				
						sQueryYoyang	+= ") ";
						// The condition fragments go after the subquery's closing parenthesis, and
						// the filter goes last, all before GROUP BY.
						sQueryYoyang	+= aDuration;
						sQueryYoyang	+= aSubCondi;
						sQueryYoyang	+= aUDept;
						sQueryYoyang	+= aBohun;
						sQueryYoyang	+= m_Filter;
						sQueryYoyang	+= "GROUP BY J.JSDATE, P.CNO, P.PATIENT, P.UDEPT, P1.ITEMP ";
						sQueryYoyang	+= "UNION ALL ";
						sQueryYoyang	+= "SELECT ";
						// PAYDATE is renamed JSDATE, and CUTPRICE is the constant '0'. This gives
						// the second SELECT the same column names and order as the first, which
						// the UNION ALL and CombineQuery1 both rely on.
						sQueryYoyang	+= "T.PAYDATE AS JSDATE, ";
						sQueryYoyang	+= "P.CNO, ";
						sQueryYoyang	+= "P.UDEPT, ";
						sQueryYoyang	+= "P.PATIENT, ";
						sQueryYoyang	+= "(case P1.ITEMP when '6' then '60' when '7' then '90' end) REDUCTIONRATE, ";
						// For this table the total is computed as CHUNGGU plus BONGY, and
						// ORDERPRI1/ORDERPRI2 come from BILLPRI1/BILLPRI2.
						sQueryYoyang	+= "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
						sQueryYoyang	+= "SUM(T.BONNGY) AS BONNGY, ";
						sQueryYoyang	+= "SUM(T.BONGY) AS BONGY, ";
						sQueryYoyang	+= "SUM(T.DISCOUNTPRI) AS DISCOUNTPRI, ";
						sQueryYoyang	+= "SUM(T.RECVMONEY) AS RECVMONEY, ";
						sQueryYoyang	+= "SUM(T.CHUNGGU) AS CHUNGGU, ";
						sQueryYoyang	+= "SUM(T.BILLPRI1) AS ORDERPRI1, ";
						sQueryYoyang	+= "SUM(T.BILLPRI2) AS ORDERPRI2, ";
						sQueryYoyang	+= "'0' AS CUTPRICE ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "TSUNABI" + i.ToString() + " T ";
						sQueryYoyang	+= "INNER JOIN ADM J ";
						sQueryYoyang	+= "ON T.ADMNO = J.ADMNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT P ";
						sQueryYoyang	+= "ON J.CNO = P.CNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT1 P1 ";
						sQueryYoyang	+= "ON P.CNO = P1.CNO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "T.RECVMONEY = T.BILLPRI2 ";
						sQueryYoyang	+= "AND J.DOCTORUID IN ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "USERID ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "YOYANGNUM = ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "YOYANGNUM ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						sQueryYoyang	+= ") ";				
						sQueryYoyang	+= ") ";
						sQueryYoyang	+= iDuration;
						sQueryYoyang	+= aSubCondi;
						sQueryYoyang	+= aUDept;
						sQueryYoyang	+= aBohun;
						sQueryYoyang	+= m_Filter;
						sQueryYoyang	+= "GROUP BY T.PAYDATE, P.CNO, P.PATIENT, P.UDEPT, P1.ITEMP ";
					}
					else if(m_Condi.OutIn == enOutIn.In)
					{
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "T.PAYDATE AS JSDATE, ";
						sQueryYoyang	+= "P.CNO, ";
						sQueryYoyang	+= "P.UDEPT, ";
						sQueryYoyang	+= "P.PATIENT, ";
						sQueryYoyang	+= "(case P1.ITEMP when '6' then '60' when '7' then '90' end) REDUCTIONRATE, ";
						sQueryYoyang	+= "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
						sQueryYoyang	+= "SUM(T.BONNGY) AS BONNGY, ";
						sQueryYoyang	+= "SUM(T.BONGY) AS BONGY, ";
						sQueryYoyang	+= "SUM(T.DISCOUNTPRI) AS DISCOUNTPRI, ";
						sQueryYoyang	+= "SUM(T.RECVMONEY) AS RECVMONEY, ";
						sQueryYoyang	+= "SUM(T.CHUNGGU) AS CHUNGGU, ";
						sQueryYoyang	+= "SUM(T.BILLPRI1) AS ORDERPRI1, ";
						sQueryYoyang	+= "SUM(T.BILLPRI2) AS ORDERPRI2, ";
						sQueryYoyang	+= "'0' AS CUTPRICE ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "TSUNABI" + i.ToString() + " T ";
						sQueryYoyang	+= "INNER JOIN ADM J ";
						sQueryYoyang	+= "ON T.ADMNO = J.ADMNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT P ";
						sQueryYoyang	+= "ON J.CNO = P.CNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT1 P1 ";
						sQueryYoyang	+= "ON P.CNO = P1.CNO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "T.RECVMONEY = T.BILLPRI2 ";
						sQueryYoyang	+= "AND J.DOCTORUID IN ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "USERID ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "YOYANGNUM = ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "YOYANGNUM ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						sQueryYoyang	+= ") ";				
						sQueryYoyang	+= ") ";
						sQueryYoyang	+= iDuration;
						sQueryYoyang	+= aSubCondi;
						sQueryYoyang	+= aUDept;
						sQueryYoyang	+= aBohun;
						sQueryYoyang	+= m_Filter;
						sQueryYoyang	+= "GROUP BY T.PAYDATE, P.CNO, P.PATIENT, P.UDEPT, P1.ITEMP ";
					}
					else
					{
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "J.JSDATE, ";
						sQueryYoyang	+= "J.CNO, ";
						sQueryYoyang	+= "P.UDEPT, ";
						sQueryYoyang	+= "P.PATIENT, ";
						sQueryYoyang	+= "(case P1.ITEMP when '6' then '60' when '7' then '90' end) REDUCTIONRATE, ";
						sQueryYoyang	+= "SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ";
						sQueryYoyang	+= "SUM(T.BONNGY) AS BONNGY, ";
						sQueryYoyang	+= "SUM(T.BONGY) AS BONGY, ";
						sQueryYoyang	+= "SUM(T.DISCOUNTPRI) AS DISCOUNTPRI, ";
						sQueryYoyang	+= "SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
						sQueryYoyang	+= "SUM(T.CHUNGGU) AS CHUNGGU, ";
						sQueryYoyang	+= "SUM(T.ORDERPRI1 + T.CUTPRICE) AS ORDERPRI1, ";
						sQueryYoyang	+= "SUM(T.ORDERPRI2) AS ORDERPRI2, ";
						sQueryYoyang	+= "SUM(T.CUTPRICE) AS CUTPRICE ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "TSUNABO" + i.ToString() + " T ";
						sQueryYoyang	+= "INNER JOIN JSO" + i.ToString() + " J ";
						sQueryYoyang	+= "ON T.WNO = J.WNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT P ";
						sQueryYoyang	+= "ON J.CNO = P.CNO ";
						sQueryYoyang	+= "INNER JOIN PATIENT1 P1 ";
						sQueryYoyang	+= "ON P.CNO = P1.CNO ";
						sQueryYoyang	+= "LEFT OUTER JOIN ";
						sQueryYoyang	+= "( ";
						sQueryYoyang	+= "SELECT * FROM ";
						sQueryYoyang	+= "BOHOJINRYO" + i.ToString() + " B ";
						sQueryYoyang	+= "WHERE JINRYOID IN ( ";
						sQueryYoyang	+= "SELECT MAX(JINRYOID) ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "BOHOJINRYO" + i.ToString() + " B ";
						sQueryYoyang	+= "GROUP BY WNO ";
						sQueryYoyang	+= ")";
						sQueryYoyang	+= ") AS B ";
						sQueryYoyang	+= "ON B.WNO = T.WNO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "T.RECVMONEY = T.BILLPRI2 ";
						sQueryYoyang	+= "AND (NOT B.KEEPCHUNGGU > '0' OR B.KEEPCHUNGGU IS NULL) ";
						sQueryYoyang	+= "AND J.DOCTORUID IN ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "USERID ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "YOYANGNUM = ( ";
						sQueryYoyang	+= "SELECT ";
						sQueryYoyang	+= "YOYANGNUM ";
						sQueryYoyang	+= "FROM ";
						sQueryYoyang	+= "USERINFO ";
						sQueryYoyang	+= "WHERE ";
						sQueryYoyang	+= "USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						sQueryYoyang	+= ") ";				
						sQueryYoyang	+= ") ";
						sQueryYoyang	+= aDuration;
						sQueryYoyang	+= aSubCondi;
						sQueryYoyang	+= aUDept;
						sQueryYoyang	+= aBohun;
						sQueryYoyang	+= m_Filter;
						sQueryYoyang	+= "GROUP BY J.JSDATE, J.CNO, P.PATIENT, P.UDEPT, P1.ITEMP ";
					}

					// The last year gets no trailing UNION ALL, so ORDER BY follows the final
					// SELECT directly.
					if(i < aEndYear)
					{
						sQueryYoyang	+= "UNION ALL ";
					}
				}

				// Sorts the combined result by its first column, JSDATE.
				sQueryYoyang	+= "ORDER BY 1 ";

				// Both are cleared so that calling ExecuteLoad again replaces rows instead of
				// adding to them.
				m_DataSet.Clear();
				m_IncomeGamAekInfoList.DataTable.Clear();

				CombineQuery1(sQueryYoyang);
			
				if(m_IncomeGamAekInfoList.Count >= 0)
				{
					this.IncomeGamAekInfoList.SetColsCaption();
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

		private void CombineQuery1(string aQuery)
		{
			DataTable dt = new DataTable();

			// All rows come back in one table. Each kept row is copied into the list's table, and
			// the discount is worked out along the way.
			dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			// These running sums cover only rows that are added below. Skipped or zero-discount
			// rows do not count.
			double nTotJinRyo	= 0;
			double nChungGu		= 0;
			double nRecvMoney	= 0;
			double nBongY		= 0;
			double nBonnY		= 0;
			double nGamaekPri	= 0;

			for(int i = 0; i < dt.Rows.Count; i++)
			{
				DataRow row	 = dt.Rows[i];
				DataRow newrow = m_IncomeGamAekInfoList.DataTable.NewRow();

				// Keeps the first ten characters of the date's string form.
				newrow[IncomeGamAekInfoList.JSDATE.ColumnName]			= row["JSDATE"].ToString().Substring(0, 10);
				newrow[IncomeGamAekInfoList.CNO.ColumnName]				= row["CNO"].ToString();
				newrow[IncomeGamAekInfoList.PATIENT.ColumnName]			= row["PATIENT"].ToString();
				newrow[IncomeGamAekInfoList.TOTJINRYOBI.ColumnName]		= row["TOTJINRYOBI"].ToString();
				newrow[IncomeGamAekInfoList.CHUNGGU.ColumnName]			= row["CHUNGGU"].ToString();
				newrow[IncomeGamAekInfoList.RECVMONEY.ColumnName]		= row["RECVMONEY"].ToString();
				newrow[IncomeGamAekInfoList.BONGY.ColumnName]			= row["BONGY"].ToString();
				newrow[IncomeGamAekInfoList.BONNGY.ColumnName]			= row["BONNGY"].ToString();

				// A NULL rate stays blank; otherwise "60" becomes "60%".
				if(row["REDUCTIONRATE"].ToString() == "")
				{
					newrow[IncomeGamAekInfoList.REDUCTIONRATE.ColumnName]	= "";
				}
				else
				{
					newrow[IncomeGamAekInfoList.REDUCTIONRATE.ColumnName]	= row["REDUCTIONRATE"].ToString() + "%";
				}

				// Both halves require DISCOUNTPRI "0" and ORDERPRI1 different from RECVMONEY, and
				// differ only on RECVMONEY being "0". The whole test therefore reduces to those
				// two checks, compared as strings.
				if((row["DISCOUNTPRI"].ToString() == "0") &&
					(row["ORDERPRI1"].ToString() != row["RECVMONEY"].ToString()) &&
					(row["RECVMONEY"].ToString() != "0") ||
					
					(row["DISCOUNTPRI"].ToString() == "0") &&
					(row["ORDERPRI1"].ToString() != row["RECVMONEY"].ToString()) &&
					(row["RECVMONEY"].ToString() == "0"))
				{
					// A negative received amount skips the row entirely: it is not added and not
					// totalled.
					if(Convert.ToInt32(row["RECVMONEY"].ToString()) < 0) {continue;}
					// The discount becomes ORDERPRI1 minus RECVMONEY. With 15000 and 12000 it is
					// 3000. With 15000 and 14950 it is 50, which the check below turns into "0".
					newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]	= 
						Convert.ToString(Convert.ToInt32(row["ORDERPRI1"].ToString()) - Convert.ToInt32(row["RECVMONEY"].ToString()));

					if(Convert.ToInt32(newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]) < 100)
					{
						newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName] = "0";
					}
				}
				else if(row["ORDERPRI1"].ToString() != "0" && row["ORDERPRI2"].ToString() == "0")
				{
					if(Convert.ToInt32(row["RECVMONEY"].ToString()) < 0) {continue;}
					newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]	= 
						Convert.ToInt32(row["ORDERPRI1"].ToString()) - Convert.ToInt32(row["RECVMONEY"].ToString()) - Convert.ToDouble(row["CUTPRICE"].ToString());
				}
				else
				{
					// In every other case the database's DISCOUNTPRI is kept as it is.
					newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]	= row["DISCOUNTPRI"].ToString();
				}

				// Rows whose discount ends up as "0" are never added to the table. Only added rows
				// feed the totals.
				if(Convert.ToString(newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]) == "0")
				{
					m_IncomeGamAekInfoList.DataTable.NewRow().RejectChanges();
				}
				else
				{
					this.IncomeGamAekInfoList.DataTable.Rows.Add(newrow);

					// The totals use the query's columns, but the discount total uses the derived
					// value stored in newrow.
					nTotJinRyo	+= Convert.ToDouble(row["TOTJINRYOBI"]);
					nChungGu	+= Convert.ToDouble(row["CHUNGGU"]);
					nRecvMoney	+= Convert.ToDouble(row["RECVMONEY"]);
					nBongY		+= Convert.ToDouble(row["BONGY"]);
					nBonnY		+= Convert.ToDouble(row["BONNGY"]);
					nGamaekPri	+= Convert.ToDouble(Convert.ToString(newrow[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]));
				}
			}

			// The total row is labelled "합계" and has blank text columns. It is added after all
			// data rows, so it stays at the bottom of the sorted result.
			DataRow rowTot	 = this.IncomeGamAekInfoList.DataTable.NewRow();

			rowTot[IncomeGamAekInfoList.JSDATE.ColumnName]			= "합계";
			rowTot[IncomeGamAekInfoList.CNO.ColumnName]				= "";
			rowTot[IncomeGamAekInfoList.PATIENT.ColumnName]			= "";
			rowTot[IncomeGamAekInfoList.REDUCTIONRATE.ColumnName]	= "";
			rowTot[IncomeGamAekInfoList.TOTJINRYOBI.ColumnName]		= nTotJinRyo;
			rowTot[IncomeGamAekInfoList.CHUNGGU.ColumnName]			= nChungGu;
			rowTot[IncomeGamAekInfoList.RECVMONEY.ColumnName]		= nRecvMoney;
			rowTot[IncomeGamAekInfoList.BONGY.ColumnName]			= nBongY;
			rowTot[IncomeGamAekInfoList.BONNGY.ColumnName]			= nBonnY;
			rowTot[IncomeGamAekInfoList.DISCOUNTPRI.ColumnName]		= nGamaekPri;

			this.IncomeGamAekInfoList.DataTable.Rows.Add(rowTot);
		}
	}
}
