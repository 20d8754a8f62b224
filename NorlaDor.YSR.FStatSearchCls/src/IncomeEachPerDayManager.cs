/*
 * Builds a per-day income report for a date range and shows it in a C1FlexGrid. The constructor
 * stores the search condition, grid and extra filter, then InitDataValue turns the condition into
 * an ini path, a year range and SQL filter fragments. ExecuteLoad calls LoadData, which joins one
 * SQL SELECT per calendar year (outpatient, inpatient or both) with UNION ALL, and hands the text
 * to CombineQuery. CombineQuery runs it, folds rows that share a date into one row of the info
 * list's DataTable, and appends a total row. ExecuteLoad then binds the grid to the DataSet, sets
 * formats and column visibility from the column-auth table and SubCkb, and applies stored column
 * widths.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	#region 일자별 수입조회
	/// <summary>
	/// Holds one query's condition, grid and filter. The fragment and year fields filled by
	/// InitDataValue are read by LoadData each time ExecuteLoad runs.
	/// </summary>
	public class IncomeEachPerDayManager
	{
		#region 변수선언

		/// <summary>
		/// The date, department and Cli choices are baked into string fragments here. OutIn, SubCkb
		/// and UserId are read from m_Condi again in LoadData, so later changes to those still take
		/// effect.
		/// </summary>
		public IncomeEachPerDayManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			// Appended raw right before each GROUP BY, in both outpatient and inpatient SELECTs. A
			// nonempty value therefore needs a leading AND and a trailing space to keep the SQL
			// valid.
			m_Filter = aFilter;

			// Must run before ExecuteLoad, because LoadData depends on the years, the fragments
			// and the DataSet created there.
			InitDataValue();
		}

		#endregion

		#region 컬럼설정

		/// <summary>
		/// Owns the result DataTable that the grid is bound to through m_DataSet. CombineQuery
		/// fills it and LoadData clears it.
		/// </summary>
		private IncomeEachPerDayInfoList m_IncomeEachPerDayInfoList;

		public IncomeEachPerDayInfoList IncomeEachPerDayInfoList
		{
			get{return this.m_IncomeEachPerDayInfoList;}
		}

		private DataSet m_DataSet;

		public DataSet DataSet
		{
			get{return this.m_DataSet;}
		}
		#endregion

		#region 데이터초기화
		/// <summary>
		/// Path of the ini file that ExecuteLoad reads column widths from. It is also passed to the
		/// info list.
		/// </summary>
		private string m_IniFile = string.Empty;

		private void InitDataValue()
		{
			// Cuts the startup path back to its parent folder, keeping the trailing backslash. For
			// example, "C:\App\Bin" gives i = 6, and Remove(7, 3) leaves "C:\App\", so the file
			// becomes "C:\App\windows\FStat_C.ini".
			int i = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
				
			this.m_IniFile = Application.StartupPath.Remove(i + 1, Application.StartupPath.Length - i - 1);
			this.m_IniFile = this.m_IniFile + "windows\\FStat_C.ini";

			// The DataSet is created before the info list, which receives it. ExecuteLoad later
			// binds the grid to this DataSet, using the list's table name as DataMember.
			m_DataSet = new DataSet(m_DataSetName);
			m_IncomeEachPerDayInfoList = new IncomeEachPerDayInfoList(m_DataSet, m_Condi, this.m_IniFile);

			// The years of the start and end dates bound LoadData's loop, one pass per year. A
			// range from 2019-12-01 to 2021-01-31 gives 2019, 2020 and 2021, so three sets of
			// year-suffixed tables are queried. Convert.ToDateTime throws if a date string does
			// not parse.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both bounds are inclusive. The inpatient SELECTs swap JS.JSDATE for T.PAYDATE, so
			// the same range filters on pay date there.
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

			// When a single department is chosen, the value compared is one less than the integer
			// ConvEnumToInt returns; for example, 2 gives "AND JS.UDEPT = 1". All departments adds
			// no condition.
			if (m_Condi.UDept != enUDept.All)
			{
				aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + 
							" ";	
			}
			else
			{
				aUDept = string.Empty;
			}  

			// For 진료과별, the room must be a PCID in PCINFO whose YOYANGNUM equals the one found in
			// USERINFO for this user with SUBJECT equal to SubValue.
			if (m_Condi.Cli == enCli.진료과별)
			{													
				aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + "))";
			}													
			else if (m_Condi.Cli == enCli.진료실별)						
			{													
				// For 진료실별 and 담당의별, SubValue is compared directly with the room or the doctor.
				// Any other Cli value adds no condition.
				aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}													
			else if (m_Condi.Cli == enCli.담당의별)					
			{													
				aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = string.Empty;
			}
		}

		#endregion

		#region 결과데이타 로드

		/// <summary>
		/// Returns the filled result table when LoadData succeeds, otherwise a new empty table.
		/// Width loading and DAY-column styling run in both cases; with the empty table the width
		/// loop has no columns to touch.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable aDt = new DataTable();

            // Column-permission rows. The loop below reads their AUTH and COL fields.
            DataTable dt = new DataTable();
			if (LoadData())
			{
				// DataSource is set before DataMember so the grid binds to the result table inside
				// the DataSet. The loop then uses the same index i for the table column and the
				// grid column, so it relies on their positions lining up.
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.m_IncomeEachPerDayInfoList.DataTable.TableName;

				aDt = this.m_IncomeEachPerDayInfoList.DataTable;

                dt = YSRQueryCom.GetColumnAuth(m_Condi);

				if (aDt.Columns.Count > 0)
				{
					for (int i = 0; i < aDt.Columns.Count; i++)
					{
						DataColumn dc = aDt.Columns[i];
						// Every column starts read-only and hidden. It becomes visible only
						// through an auth match below or the SubCkb override.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						m_Grid.Cols[i].Visible = false;
					
						// Money columns are right-aligned and shown with a thousands separator;
						// 1234567 displays as 1,234,567.
						if (dc.ColumnName == IncomeEachPerDayInfoList.BILLAMT.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.BONGY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.BONNGY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.RECVMONEY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.TOTJINRYOBI.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.CHUNGGU.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.CARDAMT.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.PERCHUNGGU.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.PERJINRYOBI.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.TOTPRICE.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.PERJINRYOBI.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.TOTPRICE.ColumnName ||
                            dc.ColumnName == IncomeEachPerDayInfoList.TAXBILL.ColumnName ||
                            dc.ColumnName == IncomeEachPerDayInfoList.TAXCARD.ColumnName ||
                            dc.ColumnName == IncomeEachPerDayInfoList.TOTTAXJINRYOBI.ColumnName) 
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
						}

                        // These columns, which add the count columns CHO, JAE, PACNT and DAY to
                        // the money ones, are shown only when the auth table has a row with AUTH
                        // "1" and COL equal to the column name. Columns outside this list stay
                        // hidden.
                        if (dc.ColumnName == IncomeEachPerDayInfoList.BILLAMT.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.BONGY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.BONNGY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.RECVMONEY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.TOTJINRYOBI.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.CHUNGGU.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.CARDAMT.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.PERCHUNGGU.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.PERJINRYOBI.ColumnName ||  
							dc.ColumnName == IncomeEachPerDayInfoList.CHO.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.JAE.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.PACNT.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.DAY.ColumnName ||
							dc.ColumnName == IncomeEachPerDayInfoList.TOTPRICE.ColumnName ||
                            dc.ColumnName == IncomeEachPerDayInfoList.TAXBILL.ColumnName ||
                            dc.ColumnName == IncomeEachPerDayInfoList.TAXCARD.ColumnName ||
                            dc.ColumnName == IncomeEachPerDayInfoList.TOTTAXJINRYOBI.ColumnName)
						{
                            // Linear scan of the auth rows. It stops at the first row that grants
                            // this column.
                            for (int colCnt = 0; colCnt < dt.Rows.Count; colCnt++)
                            {
                                DataRow dr = dt.Rows[colCnt];
                                if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
						}

                        // Sets the three tax columns by name after the auth check, so SubCkb
                        // decides their visibility whatever the auth table says. It runs on every
                        // pass of the column loop, which leaves the same final state.
                        if (m_Condi.SubCkb == true)
                        {
                            m_Grid.Cols[IncomeEachPerDayInfoList.TAXBILL.ColumnName].Visible = true;
                            m_Grid.Cols[IncomeEachPerDayInfoList.TAXCARD.ColumnName].Visible = true;
                            m_Grid.Cols[IncomeEachPerDayInfoList.TOTTAXJINRYOBI.ColumnName].Visible = true;
                        }
                        else
                        {
                            m_Grid.Cols[IncomeEachPerDayInfoList.TAXBILL.ColumnName].Visible = false;
                            m_Grid.Cols[IncomeEachPerDayInfoList.TAXCARD.ColumnName].Visible = false;
                            m_Grid.Cols[IncomeEachPerDayInfoList.TOTTAXJINRYOBI.ColumnName].Visible = false;
                        }
					}
				}
			}

			//칼럼별 가로길이 조회
			string aStr = string.Empty;
			// Widths are stored under section OneGrid, key "<StatId>_WIDTH", with "NoData" as the
			// default and a 512-character buffer.
			int aWidth = 0;
			StringBuilder aWidthValue = new System.Text.StringBuilder(512);
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", aWidthValue, 512, this.m_IniFile);
			aStr = aWidthValue.ToString();

			// Widths are space-separated and apply in column order. "80 120 60" sets columns 0 to
			// 2 to 80, 120 and 60; with no space left, later columns reuse the last token, 60. A
			// token that fails to parse throws before Remove, so it stays at the front and every
			// later column fails too, keeping its current width.
			if (aStr != "NoData" && aStr.Trim() != "")
			{
				for (int i = 0; i < aDt.Columns.Count; i++)
				{
					try
					{
						int aIndex = aStr.IndexOf(" ", 0, aStr.Length);
				
						if (aIndex != -1)
						{
							aWidth = Convert.ToInt32(aStr.Substring(0, aIndex));
							aStr = aStr.Remove(0, aIndex).Trim();
						}
						else
						{
							aWidth = Convert.ToInt32(aStr);
						}

						m_Grid.Cols[i].Width = aWidth;
					}
					catch 
					{}
				}
			}

			// Highlights and centres the date column, including the 합계 label of the total row.
			// This runs even when LoadData returned false.
			m_Grid.Cols[IncomeEachPerDayInfoList.DAY.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[IncomeEachPerDayInfoList.DAY.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

			return aDt;
		}

		private YSRStatSearchCondi m_Condi;
		private C1FlexGrid m_Grid;
		private string m_Filter = string.Empty;

		/// <summary>
		/// Inclusive year range for LoadData's loop, taken from the start and end dates.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// Filter fragments built once in InitDataValue. The inpatient SELECTs adapt them with
		/// Replace, retargeting the JS alias and date column.
		/// </summary>
		private string aSubCondi;
		private string aDuration;
		private string aUDept;
		private static string m_DataSetName = "EachPerDayInfoSet";

		/// <summary>
		/// Builds the whole SQL text, runs it through CombineQuery and sets captions. It returns
		/// false without querying when m_DataSet is null.
		/// </summary>
		private bool LoadData()
		{
			StringBuilder aSB = new StringBuilder();

			if (m_DataSet != null)
			{
				for (int i = aStartYear; i <= aEndYear; i++)
				{
					// All appends an outpatient SELECT, UNION ALL, then an inpatient SELECT for
					// this year. In gives only the inpatient part, and any other value only the
					// outpatient part.
					if (m_Condi.OutIn == enOutIn.All)
					{
						// Outpatient part. Every SELECT here must yield the same 16 columns in the
						// same order for UNION ALL: YEAR, MONTH, DAY, CHOJAE, CNTCHOJAE,
						// TOTJINRYOBI, CHUNGGU, BONGY, BONNGY, BILL, CARD, WNO, RECVMONEY,
						// TOTTAXJINRYOBI, TAXBILL, TAXCARD.
						aSB.Append("SELECT ");
						aSB.Append("YEAR(JS.JSDATE) AS YEAR, ");
						aSB.Append("MONTH(JS.JSDATE) AS MONTH, ");
						aSB.Append("DAY(JS.JSDATE) AS DAY, ");
						aSB.Append("JS.CHOJAE, ");
						aSB.Append("COUNT(JS.CHOJAE) AS CNTCHOJAE, ");
						aSB.Append("SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ");
						aSB.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
						aSB.Append("SUM(T.BONGY) AS BONGY, ");
						aSB.Append("SUM(T.BONNGY) AS BONNGY, ");
						aSB.Append("S.BILL, ");
						aSB.Append("S.CARD, ");
						aSB.Append("JS.WNO AS WNO, ");
						
                        // With SubCkb set, RECVMONEY adds the TAX subquery's amount (COALESCE
                        // turns a missing match into 0) and ALRDRCPT. Without it, literal zeros
                        // keep the three tax columns in place so the union shape holds.
                        if (m_Condi.SubCkb == true)
                        {
                            aSB.Append("SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ");
                            aSB.Append("SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI, ");
                            aSB.Append("SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL, ");
                            aSB.Append("SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ");
                        }
                        else
                        {
                            aSB.Append("SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ");
                            aSB.Append("0 AS TOTTAXJINRYOBI,");
                            aSB.Append("0 AS TAXBILL, ");
                            aSB.Append("0 AS TAXCARD ");
                        }
						aSB.Append("FROM ");
						// Tables carry the loop year as a suffix; for i = 2020 these are JSO2020
						// and TSUNABO2020.
						aSB.Append("JSO" + i.ToString() + " JS ");
						aSB.Append("INNER JOIN TSUNABO" + i.ToString() + " T ");
						aSB.Append("ON JS.WNO = T.WNO ");

						// S sums, per WNO, INCOMEO amounts with active rows into BILL or CARD by
						// PAYMETHOD code, for bills whose ATTACHEDYEAR is the loop year. Visits
						// without a match get null BILL and CARD, which CombineQuery treats as
						// empty and stores as 0.
						aSB.Append("LEFT OUTER JOIN ( ");
						aSB.Append("SELECT BI.WNO, ");
                        aSB.Append("SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILL, ");
                        aSB.Append("SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARD ");
						aSB.Append("FROM DBA.BILLO BI ");
                        aSB.Append("LEFT JOIN DBA.INCOMEO IO ON (BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        aSB.Append("WHERE BI.ATTACHEDYEAR = " + i.ToString() + " AND IO.ACTIVE = 1 ");
						aSB.Append("GROUP BY BI.WNO ");
						aSB.Append(") S ");
						aSB.Append("ON T.WNO = S.WNO ");
                        // TAX sums other PAYMETHOD codes per WNO into RECVMONEY, BILL, CARD and
                        // BANK. CASHRECEIPT for the same year is joined on WNO with GUBUN = 1 and
                        // ISTAX = 1.
                        if (m_Condi.SubCkb == true)    //부가세 발행여부에 체크되어있으면
                        {
                            aSB.Append("LEFT OUTER JOIN ( ");
                            aSB.Append(" SELECT ");
                            aSB.Append("     BI.WNO, ");
                            aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ");
                            aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL, ");
                            aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD, ");
                            aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            aSB.Append(" FROM DBA.BILLO BI ");
                            aSB.Append("    LEFT JOIN DBA.INCOMEO IO ");
                            aSB.Append("     ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            aSB.Append("    WHERE BI.ATTACHEDYEAR = '" + i.ToString() + "' AND IO.ACTIVE = 1 ");
                            aSB.Append(" GROUP BY BI.WNO, BI.RECVTAXAMOUNT ");
                            aSB.Append(") TAX ON JS.WNO = TAX.WNO ");
                            aSB.Append("LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ");
                            aSB.Append(" ON TAX.WNO = H.WNO AND GUBUN = 1 AND H.ISTAX = 1 ");
                        }
						// Keeps only doctors whose USERINFO YOYANGNUM equals the current user's.
						// The appended fragments each begin with AND so they chain after this
						// subquery.
						aSB.Append("WHERE ");
						aSB.Append("JS.DOCTORUID IN ( ");
						aSB.Append("SELECT ");
						aSB.Append("USERID ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("YOYANGNUM = ( ");
						aSB.Append("SELECT ");
						aSB.Append("YOYANGNUM ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
						aSB.Append(") ");
						aSB.Append(") ");
						aSB.Append(aDuration);
						aSB.Append(aSubCondi);
						aSB.Append(aUDept);
						aSB.Append(m_Filter);
						// Grouping includes WNO, so the database returns one row per visit and
						// payment-method sum. CombineQuery merges them into one row per date.
						aSB.Append("GROUP BY YEAR, MONTH, DAY, JS.CHOJAE, S.BILL, S.CARD, JS.WNO ");
						// UNION ALL keeps every row, so outpatient and inpatient rows for the same
						// day both reach CombineQuery and are added together.
						aSB.Append("UNION ALL ");

						///////////////////////////////////////////////////////////////////////////////
						// 입원
						aSB.Append("SELECT ");
						// Inpatient part. Dates come from T.PAYDATE, TOTJINRYOBI is computed as
						// CHUNGGU + BONGY, and ADMNO is returned under the alias WNO so the
						// columns match the outpatient SELECT.
						aSB.Append("YEAR(T.PAYDATE) AS YEAR, ");
						aSB.Append("MONTH(T.PAYDATE) AS MONTH, ");
						aSB.Append("DAY(T.PAYDATE) AS DAY, ");
						aSB.Append("A.CHOJAE, ");
						aSB.Append("COUNT(A.CHOJAE) AS CNTCHOJAE, ");
						aSB.Append("SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ");
						aSB.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
						aSB.Append("SUM(T.BONGY) AS BONGY, ");
						aSB.Append("SUM(T.BONNGY) AS BONNGY, ");
                        aSB.Append("SUM(C.BILLSNP) AS BILL, ");
                        aSB.Append("SUM(C.CARDSNP) AS CARD, ");
						aSB.Append("A.ADMNO AS WNO,");

                        if (m_Condi.SubCkb == true)
                        {
                            // C, 수표, 현금영수증 추가
                            aSB.Append("Sum(CAST(T.recvmoney AS BIGINT) + CAST(COALESCE(TAX.recvmoney, 0) AS BIGINT)) AS RECVMONEY, ");
                            aSB.Append("Sum(COALESCE(TAX.recvmoney, 0)) AS TOTTAXJINRYOBI,");
                            aSB.Append("Sum(COALESCE(TAX.bill + TAX.bank, 0)) AS TAXBILL, ");
                            aSB.Append("Sum(COALESCE(TAX.card, 0)) AS TAXCARD ");
                        }
                        else
                        {
                            aSB.Append("SUM(T.RECVMONEY) AS RECVMONEY, ");
                            aSB.Append("0 AS TOTTAXJINRYOBI,");
                            aSB.Append("0 AS TAXBILL,");
                            aSB.Append("0 AS TAXCARD ");
                        }

						aSB.Append("FROM ");
						aSB.Append("ADM A ");
						aSB.Append("INNER JOIN TSUNABI" + i.ToString() + " T ");
						aSB.Append("ON A.ADMNO = T.ADMNO ");
						// C sums BILLI/INCOMEI payments per admission and pay date. It is joined
						// on both ADMNO and PAYDATE, so payments land on the day they were paid.
						aSB.Append("LEFT OUTER JOIN ( ");
                        aSB.Append("             SELECT BI.ADMNO, BI.PAYDATE, ");
                        aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,");
                        aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ");
                        aSB.Append("             FROM DBA.BILLI BI ");
                        aSB.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                        aSB.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        aSB.Append("             WHERE BI.ATTACHEDYEAR = " + i.ToString());
						aSB.Append("                 AND IO.ACTIVE = 1 ");
						aSB.Append("             GROUP BY BI.ADMNO, BI.PAYDATE ");
						aSB.Append("\t\t\t\t  ) C ");
                        aSB.Append("ON T.ADMNO = C.ADMNO ");
						aSB.Append("AND C.PAYDATE = T.PAYDATE ");
                        // Inpatient TAX is keyed by ADMNO and PAYDATE. Cash receipts match when
                        // ISSUEDATE equals PAYDATE.
                        if (m_Condi.SubCkb == true)    //부가세 발행여부에 체크되어있으면
                        {
                            aSB.Append(" LEFT OUTER JOIN ( ");
                            aSB.Append("             SELECT BI.ADMNO, BI.PAYDATE, SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ");
                            aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                            aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,");
                            aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            aSB.Append("             FROM DBA.BILLI BI ");
                            aSB.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                            aSB.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            aSB.Append("             WHERE BI.ATTACHEDYEAR = " + i.ToString());
                            aSB.Append("                 AND IO.ACTIVE = 1 ");
                            aSB.Append("             GROUP BY BI.ADMNO, BI.PAYDATE, BI.RECVTAXAMOUNT ");
                            aSB.Append("             ) TAX ON T.ADMNO = TAX.ADMNO AND T.PAYDATE = TAX.PAYDATE ");
                            aSB.Append("LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ");
                            aSB.Append("ON T.ADMNO = H.ADMNO ");
                            aSB.Append("AND T.PAYDATE = H.ISSUEDATE ");
                            aSB.Append("AND GUBUN = 1 ");
                            aSB.Append("AND H.ISTAX = 1 ");
                        }
						aSB.Append("WHERE ");
						aSB.Append("A.DOCTORUID IN ( ");
						aSB.Append("SELECT ");
						aSB.Append("USERID ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("YOYANGNUM = ( ");
						aSB.Append("SELECT ");
						aSB.Append("YOYANGNUM ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
						aSB.Append(") ");
						aSB.Append(") ");
						// Reuses the outpatient fragments. The date bound moves to T.PAYDATE, and
						// every "JS" becomes "A" so the room, doctor and department filters apply
						// to ADM.
						aSB.Append(aDuration.Replace("JS.JSDATE", "T.PAYDATE"));
						aSB.Append(aSubCondi.Replace("JS", "A"));
						aSB.Append(aUDept.Replace("JS", "A"));
						aSB.Append(m_Filter);
						aSB.Append("GROUP BY YEAR, MONTH, DAY, A.CHOJAE, A.ADMNO ");
					}
					else if (m_Condi.OutIn == enOutIn.In)     //입원만 선택하었을때
					{
						///////////////////////////////////////////////////////////////////////////////
						// 입원
						aSB.Append("SELECT ");
						aSB.Append("YEAR(T.PAYDATE) AS YEAR, ");
						aSB.Append("MONTH(T.PAYDATE) AS MONTH, ");
						aSB.Append("DAY(T.PAYDATE) AS DAY, ");
						aSB.Append("A.CHOJAE, ");
						aSB.Append("COUNT(A.CHOJAE) AS CNTCHOJAE, ");
						aSB.Append("SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ");
						aSB.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
						aSB.Append("SUM(T.BONGY) AS BONGY, ");
						aSB.Append("SUM(T.BONNGY) AS BONNGY, ");
						aSB.Append("SUM(C.BILLSNP) AS BILL, ");
						aSB.Append("SUM(C.CARDSNP) AS CARD, ");
						aSB.Append("A.ADMNO AS WNO, ");
						
						if (m_Condi.SubCkb == true)
						{
							aSB.Append("Sum(CAST(T.recvmoney AS BIGINT) + CAST(COALESCE(TAX.recvmoney, 0) AS BIGINT)) AS RECVMONEY, ");
							aSB.Append("Sum(COALESCE(TAX.recvmoney, 0)) AS TOTTAXJINRYOBI,");
							aSB.Append("Sum(COALESCE(TAX.bill + TAX.bank, 0)) AS TAXBILL, ");
							aSB.Append("Sum(COALESCE(TAX.card, 0)) AS TAXCARD ");
						}
						else
						{
							aSB.Append("SUM(T.RECVMONEY) AS RECVMONEY, ");
							aSB.Append("0 AS TOTTAXJINRYOBI,");
							aSB.Append("0 AS TAXBILL,");
							aSB.Append("0 AS TAXCARD ");
						}
						aSB.Append("FROM ");
						aSB.Append("ADM A ");
						aSB.Append("INNER JOIN TSUNABI" + i.ToString() + " T ");
						aSB.Append("ON A.ADMNO = T.ADMNO ");
						aSB.Append("LEFT OUTER JOIN ( ");
                        aSB.Append("             SELECT BI.ADMNO, BI.PAYDATE, ");
                        aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILLSNP,");
                        aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARDSNP ");
                        aSB.Append("             FROM DBA.BILLI BI ");
                        aSB.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                        aSB.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        aSB.Append("             WHERE BI.ATTACHEDYEAR = " + i.ToString());
						aSB.Append("                 AND IO.ACTIVE = 1 ");
						aSB.Append("             GROUP BY BI.ADMNO, BI.PAYDATE ");
						aSB.Append("\t\t\t\t  ) C ");

						aSB.Append("ON T.ADMNO = C.ADMNO ");
						aSB.Append("AND C.PAYDATE = T.PAYDATE ");
                        if (m_Condi.SubCkb == true)    //부가세 발행여부에 체크되어있으면
                        {
                            aSB.Append(" LEFT OUTER JOIN ( ");
                            aSB.Append("             SELECT BI.ADMNO, BI.PAYDATE, SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ");
                            aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL,");
                            aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD,");
                            aSB.Append("                     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
                            aSB.Append("             FROM DBA.BILLI BI ");
                            aSB.Append("                     LEFT JOIN DBA.INCOMEI IO ");
                            aSB.Append("                         ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                            aSB.Append("             WHERE BI.ATTACHEDYEAR = " + i.ToString());
                            aSB.Append("                 AND IO.ACTIVE = 1 ");
                            aSB.Append("             GROUP BY BI.ADMNO, BI.PAYDATE, BI.RECVTAXAMOUNT ");
                            aSB.Append("             ) TAX ON T.ADMNO = TAX.ADMNO AND T.PAYDATE = TAX.PAYDATE ");
                            aSB.Append("LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ");
                            aSB.Append("ON T.ADMNO = H.ADMNO ");
                            aSB.Append("AND T.PAYDATE = H.ISSUEDATE ");
                            aSB.Append("AND GUBUN = 1 ");
                            aSB.Append("AND H.ISTAX = 1 ");
                        }
						aSB.Append("WHERE ");
						aSB.Append("A.DOCTORUID IN ( ");
						aSB.Append("SELECT ");
						aSB.Append("USERID ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("YOYANGNUM = ( ");
						aSB.Append("SELECT ");
						aSB.Append("YOYANGNUM ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
						aSB.Append(") ");
						aSB.Append(") ");
						aSB.Append(aDuration.Replace("JS.JSDATE", "T.PAYDATE"));
						aSB.Append(aSubCondi.Replace("JS", "A"));
						aSB.Append(aUDept.Replace("JS", "A"));
						aSB.Append(m_Filter);
						aSB.Append("GROUP BY YEAR, MONTH, DAY, A.CHOJAE, A.ADMNO ");
					}
					else
					{
						aSB.Append("SELECT ");
						aSB.Append("YEAR(JS.JSDATE) AS YEAR, ");
						aSB.Append("MONTH(JS.JSDATE) AS MONTH, ");
						aSB.Append("DAY(JS.JSDATE) AS DAY, ");
						aSB.Append("JS.CHOJAE, ");
						aSB.Append("COUNT(JS.CHOJAE) AS CNTCHOJAE, ");
						aSB.Append("SUM(T.TOTJINRYOBI) AS TOTJINRYOBI, ");
						aSB.Append("SUM(T.CHUNGGU) AS CHUNGGU, ");
						aSB.Append("SUM(T.BONGY) AS BONGY, ");
						aSB.Append("SUM(T.BONNGY) AS BONNGY, ");
						aSB.Append("S.BILL, ");
						aSB.Append("S.CARD, ");
						aSB.Append("  JS.WNO, ");
						if (m_Condi.SubCkb == true)
						{
							aSB.Append("SUM(T.RECVMONEY + coalesce(TAX.RECVMONEY,0) + T.ALRDRCPT) AS RECVMONEY, ");
							aSB.Append("SUM(coalesce(TAX.RECVMONEY, 0)) AS TOTTAXJINRYOBI, ");
							aSB.Append("SUM(coalesce(TAX.BILL + TAX.BANK, 0)) AS TAXBILL, ");
							aSB.Append("SUM(coalesce(TAX.CARD, 0)) AS TAXCARD ");
						}
						else
						{
							aSB.Append("SUM(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ");
							aSB.Append("0 AS TOTTAXJINRYOBI,");
							aSB.Append("0 AS TAXBILL, ");
							aSB.Append("0 AS TAXCARD ");
						}
						aSB.Append("FROM ");
						aSB.Append("JSO" + i.ToString() + " JS ");
						aSB.Append("INNER JOIN TSUNABO" + i.ToString() + " T ");
						aSB.Append("ON JS.WNO = T.WNO ");
						aSB.Append("LEFT OUTER JOIN ( ");
						aSB.Append("SELECT BI.WNO, ");
                        aSB.Append("SUM(CASE WHEN (IO.PAYMETHOD in ('1','5')) THEN IO.AMOUNT ELSE 0 END) AS BILL, ");
                        aSB.Append("SUM(CASE WHEN (IO.PAYMETHOD in ('2','9')) THEN IO.AMOUNT ELSE 0 END) AS CARD ");
						aSB.Append("FROM DBA.BILLO BI ");
                        aSB.Append("LEFT JOIN DBA.INCOMEO IO ON (BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
                        aSB.Append("WHERE BI.ATTACHEDYEAR = " + i.ToString() + " AND IO.ACTIVE = 1 ");
						aSB.Append("GROUP BY BI.WNO ");
						aSB.Append(") S ");
						aSB.Append("ON T.WNO = S.WNO ");
						if (m_Condi.SubCkb == true)    //부가세 발행여부에 체크되어있으면
						{
							aSB.Append("LEFT OUTER JOIN ( ");
							aSB.Append(" SELECT ");
							aSB.Append("     BI.WNO, ");
							aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('6','7','8','11')) THEN IO.AMOUNT ELSE 0 END) AS RECVMONEY, ");
							aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('6')) THEN IO.AMOUNT ELSE 0 END) AS BILL, ");
							aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('7', '11')) THEN IO.AMOUNT ELSE 0 END) AS CARD, ");
							aSB.Append("     SUM(CASE WHEN (IO.PAYMETHOD in ('8')) THEN IO.AMOUNT ELSE 0 END) AS BANK ");
							aSB.Append(" FROM DBA.BILLO BI ");
							aSB.Append("    LEFT JOIN DBA.INCOMEO IO ");
							aSB.Append("     ON(BI.BNO = IO.BNO AND BI.HOSPITALNO = IO.HOSPITALNO) ");
							aSB.Append("    WHERE BI.ATTACHEDYEAR = '" + i.ToString() + "' AND IO.ACTIVE = 1 ");
							aSB.Append(" GROUP BY BI.WNO, BI.RECVTAXAMOUNT ");
							aSB.Append(") TAX ON JS.WNO = TAX.WNO ");
							aSB.Append("LEFT OUTER JOIN CASHRECEIPT" + i.ToString() + " H ");
							aSB.Append(" ON TAX.WNO = H.WNO AND GUBUN = 1 AND H.ISTAX = 1 ");
						}
						aSB.Append("WHERE ");
						aSB.Append("JS.DOCTORUID IN ( ");
						aSB.Append("SELECT ");
						aSB.Append("USERID ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("YOYANGNUM = ( ");
						aSB.Append("SELECT ");
						aSB.Append("YOYANGNUM ");
						aSB.Append("FROM ");
						aSB.Append("USERINFO ");
						aSB.Append("WHERE ");
						aSB.Append("USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ");
						aSB.Append(") ");
						aSB.Append(") ");
						aSB.Append(aDuration);
						aSB.Append(aSubCondi);
						aSB.Append(aUDept);
						aSB.Append(m_Filter);
						aSB.Append("GROUP BY YEAR, MONTH, DAY, JS.CHOJAE, S.BILL, S.CARD, JS.WNO ");
					}

					// Joins the years with UNION ALL and adds none after the last year. For 2020
					// to 2021 the text is [2020 parts] UNION ALL [2021 parts], then ORDER BY.
					if (i < aEndYear)
					{
						aSB.Append("UNION ALL ");
					}
				}

				// Sorts the whole union by its first three columns, YEAR, MONTH and DAY.
				// CombineQuery merges only adjacent rows with the same date, so this ordering is
				// required.
				aSB.Append("ORDER BY 1, 2, 3 ");

				// Clears earlier results, including the previous total row, so a repeated
				// ExecuteLoad does not append to old data.
				m_DataSet.Clear();
				this.m_IncomeEachPerDayInfoList.DataTable.Clear();

				CombineQuery(aSB.ToString());

				if (this.m_IncomeEachPerDayInfoList.Count >= 0)
				{
					m_IncomeEachPerDayInfoList.SetColsCaption();
					
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}

		#region 칼럼설정

		/// <summary>
		/// 쿼리문으로 설정한 일자별 수입조회(부가세 포함)컬럼에 관한 클래스 
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			// comboItem is the previous row's date key, and cntDay counts day rows added so far.
			// cntDay - 1 is therefore the index of the row being merged into.
			string comboItem = string.Empty;
			int cntDay = 0;
			double aPerJinryobi = 0;
			double aPerChunggu  = 0;

			DataTable aDT = NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			for (int i = 0; i < aDT.Rows.Count; i++) // 대상조회
			{
				DataRow aRow = aDT.Rows[i];
				// Key without padding, such as "2021-3-5". It is only compared for equality with
				// the previous row.
				string aDayKey = aRow["YEAR"].ToString() + "-" + aRow["MONTH"].ToString() + "-" + aRow["DAY"].ToString();

				if (comboItem == aDayKey) //날짜가 같으면 값을 더함 
				{

					UBDataRowInfo aItem = m_IncomeEachPerDayInfoList.GetItem(cntDay - 1);
					aItem.SetValue(IncomeEachPerDayInfoList.TOTJINRYOBI, 
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTJINRYOBI)) + Convert.ToDouble(aRow["TOTJINRYOBI"]))); 
					
					aItem.SetValue(IncomeEachPerDayInfoList.CHUNGGU,    
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.CHUNGGU)) + Convert.ToDouble(aRow["CHUNGGU"]))); 
					
					aItem.SetValue(IncomeEachPerDayInfoList.RECVMONEY,  
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.RECVMONEY)) + Convert.ToDouble(aRow["RECVMONEY"])));
					
					aItem.SetValue(IncomeEachPerDayInfoList.BONGY,      
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BONGY)) + Convert.ToDouble(aRow["BONGY"])));
					
					aItem.SetValue(IncomeEachPerDayInfoList.BONNGY,     
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BONNGY)) + Convert.ToDouble(aRow["BONNGY"])));
					
					// TOTPRICE uses TOTJINRYOBI and BONNGY already updated above, plus the old
					// TOTTAXJINRYOBI and this row's tax, because TOTTAXJINRYOBI itself is only
					// updated further down. With 15000, 2000, 1000 and 500 the result is 18500.
					// Moving the tax update above this line would count this row's tax twice.
					aItem.SetValue(IncomeEachPerDayInfoList.TOTPRICE,    
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTJINRYOBI)) + Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BONNGY)) + Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTTAXJINRYOBI)) + Convert.ToDouble(aRow["TOTTAXJINRYOBI"])));

					// A null BILL or CARD reads as an empty string, and then the running value is
					// left unchanged.
					if(aRow["BILL"].ToString() != string.Empty)
					{
						aItem.SetValue(IncomeEachPerDayInfoList.BILLAMT,  
							Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BILLAMT)) + Convert.ToDouble(aRow["BILL"]))); 
					}

					if(aRow["CARD"].ToString() != string.Empty)
					{
						aItem.SetValue(IncomeEachPerDayInfoList.CARDAMT,     
							Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.CARDAMT)) + Convert.ToDouble(aRow["CARD"])));
					}

					// Rows with CHOJAE "1" count toward CHO and all others toward JAE; both count
					// toward PACNT.
					if(aRow["CHOJAE"].ToString() == "1")
					{
						aItem.SetValue(IncomeEachPerDayInfoList.CHO,
							Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomeEachPerDayInfoList.CHO)) + Convert.ToInt32(aRow["CNTCHOJAE"])));
						aItem.SetValue(IncomeEachPerDayInfoList.PACNT,
							Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomeEachPerDayInfoList.PACNT)) + Convert.ToInt32(aRow["CNTCHOJAE"])));
					}
					else
					{
						aItem.SetValue(IncomeEachPerDayInfoList.JAE, 
							Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomeEachPerDayInfoList.JAE)) + Convert.ToInt32(aRow["CNTCHOJAE"])));    
						aItem.SetValue(IncomeEachPerDayInfoList.PACNT,
							Convert.ToString(Convert.ToInt32(aItem.GetValue(IncomeEachPerDayInfoList.PACNT)) + Convert.ToInt32(aRow["CNTCHOJAE"])));
					}


					// Averages come from the day's running totals over PACNT, not from averaging
					// the rows. TOTJINRYOBI 30000 with PACNT 4 gives 7500 before MRound.
					aPerJinryobi = Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTJINRYOBI)) / Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.PACNT));
					aPerChunggu  = Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.CHUNGGU)) / Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.PACNT));

					aItem.SetValue(IncomeEachPerDayInfoList.PERJINRYOBI, Convert.ToString(UBMath.MRound(aPerJinryobi, 1, 0))); 
					aItem.SetValue(IncomeEachPerDayInfoList.PERCHUNGGU,    Convert.ToString(UBMath.MRound(aPerChunggu, 1, 0))); 
					
					aItem.SetValue(IncomeEachPerDayInfoList.TOTTAXJINRYOBI, 
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTTAXJINRYOBI)) + Convert.ToDouble(aRow["TOTTAXJINRYOBI"])));
					aItem.SetValue(IncomeEachPerDayInfoList.TAXBILL, 
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TAXBILL)) + Convert.ToDouble(aRow["TAXBILL"])));
					aItem.SetValue(IncomeEachPerDayInfoList.TAXCARD, 
						Convert.ToString(Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TAXCARD)) + Convert.ToDouble(aRow["TAXCARD"])));
				}
				else
				{
					DataRow aDR = m_IncomeEachPerDayInfoList.DataTable.NewRow();

					// Builds the day label from year, month and day, each passed through
					// StrFillBlank with widths 4, 2 and 2, followed by the 년, 월 and 일 markers.
					aDR[IncomeEachPerDayInfoList.DAY.ColumnName]          = UBString.StrFillBlank(aRow["YEAR"].ToString(), 4) + "년" 
						+ UBString.StrFillBlank(aRow["MONTH"].ToString(), 2) + "월" 
						+ UBString.StrFillBlank(aRow["DAY"].ToString(), 2) + "일";
					aDR[IncomeEachPerDayInfoList.TOTJINRYOBI.ColumnName] = aRow["TOTJINRYOBI"].ToString();
					aDR[IncomeEachPerDayInfoList.CHUNGGU.ColumnName]     = aRow["CHUNGGU"].ToString();
					aDR[IncomeEachPerDayInfoList.RECVMONEY.ColumnName]   = aRow["RECVMONEY"].ToString();
					aDR[IncomeEachPerDayInfoList.BONGY.ColumnName]       = aRow["BONGY"].ToString();
					aDR[IncomeEachPerDayInfoList.BONNGY.ColumnName]      = aRow["BONNGY"].ToString();
					// TOTPRICE = TOTJINRYOBI + BONNGY + TOTTAXJINRYOBI; for 10000, 2000 and 500
					// that gives 12500.
					aDR[IncomeEachPerDayInfoList.TOTPRICE.ColumnName]    = Convert.ToString(Convert.ToDouble(aRow["TOTJINRYOBI"]) + Convert.ToDouble(aRow["BONNGY"]) + Convert.ToDouble(aRow["TOTTAXJINRYOBI"]));
					
					if(aRow["CHOJAE"].ToString() == "1")
					{
						aDR[IncomeEachPerDayInfoList.CHO.ColumnName]         = aRow["CNTCHOJAE"].ToString();
						aDR[IncomeEachPerDayInfoList.JAE.ColumnName]         = "0";
						aDR[IncomeEachPerDayInfoList.PACNT.ColumnName]       = aRow["CNTCHOJAE"].ToString();
					}
					else
					{
						aDR[IncomeEachPerDayInfoList.CHO.ColumnName]         = "0";
						aDR[IncomeEachPerDayInfoList.JAE.ColumnName]         = aRow["CNTCHOJAE"].ToString();
						aDR[IncomeEachPerDayInfoList.PACNT.ColumnName]       = aRow["CNTCHOJAE"].ToString();
					}

					// The first row of a day averages over its own CNTCHOJAE. Later rows of the
					// same day recompute the averages in the merge branch.
					aPerJinryobi = Convert.ToDouble(aRow["TOTJINRYOBI"]) / Convert.ToDouble(aRow["CNTCHOJAE"]);
					aPerChunggu  = Convert.ToDouble(aRow["CHUNGGU"]) / Convert.ToDouble(aRow["CNTCHOJAE"]);

					aDR[IncomeEachPerDayInfoList.PERJINRYOBI.ColumnName] = Convert.ToString(UBMath.MRound(aPerJinryobi, 1, 0));
					aDR[IncomeEachPerDayInfoList.PERCHUNGGU.ColumnName]    = Convert.ToString(UBMath.MRound(aPerChunggu, 1, 0));

					if(aRow["BILL"].ToString() == string.Empty)
					{
						aDR[IncomeEachPerDayInfoList.BILLAMT.ColumnName]  = "0"; 
					}
					else
					{
						aDR[IncomeEachPerDayInfoList.BILLAMT.ColumnName]  = aRow["BILL"].ToString(); 
					}
					
					if(aRow["CARD"].ToString() == string.Empty)
					{
						aDR[IncomeEachPerDayInfoList.CARDAMT.ColumnName]     = "0"; 
					}
					else
					{
						aDR[IncomeEachPerDayInfoList.CARDAMT.ColumnName]     = aRow["CARD"].ToString(); 
					}
					// The tax columns get the same empty-to-"0" treatment as BILL and CARD.
					aDR[IncomeEachPerDayInfoList.TOTTAXJINRYOBI.ColumnName] = (aRow["TOTTAXJINRYOBI"].ToString() == string.Empty) ? "0" : aRow["TOTTAXJINRYOBI"].ToString();
					aDR[IncomeEachPerDayInfoList.TAXBILL.ColumnName] = (aRow["TAXBILL"].ToString() == string.Empty) ? "0" : aRow["TAXBILL"].ToString();
					aDR[IncomeEachPerDayInfoList.TAXCARD.ColumnName] = (aRow["TAXCARD"].ToString() == string.Empty) ? "0" : aRow["TAXCARD"].ToString();

					m_IncomeEachPerDayInfoList.DataTable.Rows.Add(aDR);
					// Advances only when a new day row is added, keeping cntDay - 1 pointed at the
					// latest day.
					cntDay = cntDay + 1;
				}
				
				// Remembered for comparison with the next row.
				comboItem = aDayKey; //날짜 초기화
			}

			double aTotPrice = 0;
			double aTotJinRyobi  = 0;
			double aTotChunggu = 0;
			double aTotRecvMoney  = 0;
			double aTotBongY = 0;
			double aTotBongN = 0;
			double aTotCho = 0;
			double aTotJae  = 0;
			double aTotPact = 0;
			double aTotPCho = 0;
			double aTotPJae = 0;
			
			double aTotBIll = 0;
			double aTotCard  = 0;
			double aTotTaxJinryobi = 0;
			double aTotTaxBill = 0;
			double aTotTaxCard = 0;

			// Runs before the total row is added, so only day rows are summed.
			for (int i = 0; i < m_IncomeEachPerDayInfoList.DataTable.Rows.Count; i++) // 대상조회
			{
				UBDataRowInfo aItem = m_IncomeEachPerDayInfoList.GetItem(i);

				// 합계계산
				aTotPrice += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTPRICE));
				aTotJinRyobi  += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTJINRYOBI));
				aTotChunggu += Convert.ToInt32(aItem.GetValue(IncomeEachPerDayInfoList.CHUNGGU));
				aTotRecvMoney += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.RECVMONEY));
				aTotBongY += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BONGY));
				aTotBongN += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BONNGY));
				aTotCho += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.CHO));
				aTotJae  += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.JAE));
				aTotPact += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.PACNT));
				// These accumulate the per-day averages, but the block below replaces them with
				// grand-total averages when the patient count is nonzero.
				aTotPCho += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.PERCHUNGGU));
				aTotPJae += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.PERJINRYOBI));
				
				aTotBIll += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.BILLAMT));
				aTotCard += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.CARDAMT));
				
				aTotTaxJinryobi += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TOTTAXJINRYOBI));
				aTotTaxBill += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TAXBILL));
				aTotTaxCard += Convert.ToDouble(aItem.GetValue(IncomeEachPerDayInfoList.TAXCARD));
			}

			// Recomputes the totals' averages from the grand totals. CHUNGGU 90000 over PACNT 30
			// gives 3000 for PERCHUNGGU.
			if (aTotPact != 0)
			{
				aTotPCho = aTotChunggu / aTotPact;
				aTotPJae = aTotJinRyobi / aTotPact;
			}

			// With no data rows the total row is still added, with every sum at 0.
			DataRow aTotalRow = m_IncomeEachPerDayInfoList.DataTable.NewRow();

			aTotalRow[IncomeEachPerDayInfoList.DAY.ColumnName]          = "합계";
			aTotalRow[IncomeEachPerDayInfoList.TOTPRICE.ColumnName]     = Convert.ToString(aTotPrice);
			aTotalRow[IncomeEachPerDayInfoList.TOTJINRYOBI.ColumnName]  = Convert.ToString(aTotJinRyobi);
			aTotalRow[IncomeEachPerDayInfoList.CHUNGGU.ColumnName]      = Convert.ToString(aTotChunggu);
			aTotalRow[IncomeEachPerDayInfoList.RECVMONEY.ColumnName]    = Convert.ToString(aTotRecvMoney);
			aTotalRow[IncomeEachPerDayInfoList.BONGY.ColumnName]        = Convert.ToString(aTotBongY);
			aTotalRow[IncomeEachPerDayInfoList.BONNGY.ColumnName]       = Convert.ToString(aTotBongN);
			aTotalRow[IncomeEachPerDayInfoList.CHO.ColumnName]          = Convert.ToString(aTotCho);
			aTotalRow[IncomeEachPerDayInfoList.JAE.ColumnName]          = Convert.ToString(aTotJae);
			aTotalRow[IncomeEachPerDayInfoList.PACNT.ColumnName]        = Convert.ToString(aTotPact);
			aTotalRow[IncomeEachPerDayInfoList.BILLAMT.ColumnName]      = Convert.ToString(aTotBIll);
			aTotalRow[IncomeEachPerDayInfoList.CARDAMT.ColumnName]      = Convert.ToString(aTotCard);
			
			aTotalRow[IncomeEachPerDayInfoList.TOTTAXJINRYOBI.ColumnName] = Convert.ToString(aTotTaxJinryobi);
			aTotalRow[IncomeEachPerDayInfoList.TAXBILL.ColumnName]        = Convert.ToString(aTotTaxBill);
			aTotalRow[IncomeEachPerDayInfoList.TAXCARD.ColumnName]        = Convert.ToString(aTotTaxCard);
			
			aTotalRow[IncomeEachPerDayInfoList.PERCHUNGGU.ColumnName]   = Convert.ToString(aTotPCho);
			aTotalRow[IncomeEachPerDayInfoList.PERJINRYOBI.ColumnName]    = Convert.ToString(aTotPJae);
			
			// Added last so it follows all day rows in the table and the bound grid.
			m_IncomeEachPerDayInfoList.DataTable.Rows.Add(aTotalRow); // 합계출력
		}

		#endregion

		#endregion
		
	}
	#endregion
}
