/*
 * Builds a one-row table of weekly statistics for the condition's date range and user, then binds
 * that table to an ActiveReports report shown in the given viewer. The constructor parses the
 * start and end dates once, into two years and a reusable date-range SQL fragment. ExecuteLoad
 * calls LoadData, which clears the shared DataSet, table and 50-slot m_Data accumulator before
 * CombineQuery runs. CombineQuery adds one zero-filled row, lets QueryComp fill m_Data from many
 * aggregate queries against per-year tables, and copies each slot into the row through a fixed
 * index-to-column mapping. Every query keeps only rows whose DOCTORUID belongs to a USERINFO user
 * with the same YOYANGNUM as the condition's UserId, and YSRConnect.UsingPostgreSql picks the cast
 * and null-handling syntax where the two databases differ.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using NorlaDor.YSR.YSRComClass;

using DataDynamics.ActiveReports.Viewer;

namespace NorlaDor.YSR.FStatSearchCls 
{
	/// <summary>
	/// 주간업무통계 Manager Class
	/// </summary>
	public class ManageWeekManager 
	{
		/// <summary>
		/// 주간업무리스트
		/// </summary>
		private ManageWeekInfoList m_ManageWeekInfoList;

		/// <summary>
		/// DataSet Instance
		/// </summary>
		private System.Data.DataSet m_DataSet;

		/// <summary>
		/// 통계를 위한 조건값
		/// </summary>
		private YSRStatSearchCondi m_Condi;

		private string m_SubQuery = string.Empty;

		/// <summary>
		/// Name given to the DataSet created in InitDataValue; being static, it is shared by every
		/// instance.
		/// </summary>
		private static string m_DataSetName = "ManageWeekInfoSet";

		/// <summary>
		/// Calendar years of StartDate and EndDate; when they differ, QueryComp splits the
		/// current-range queries across the two yearly tables.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// SQL fragment "AND J.JSDATE BETWEEN start AND end " built once; later code swaps J.JSDATE
		/// for another column with string Replace, so that exact text must stay in the fragment.
		/// </summary>
		private string aDuration;
		/// <summary>
		/// Viewer that receives the rendered report document in ExecuteLoad.
		/// </summary>
		private Viewer m_View;
		/// <summary>
		/// Accumulator for every statistic; slot numbers are fixed by the mapping in CombineQuery,
		/// e.g. slots 5 to 8 hold the CHOJAE 1 count and sums and slot 0 the grand count.
		/// </summary>
		private double[] m_Data;


		/// <summary>
		/// Each instance keeps its own condition, viewer and year fields.
		/// </summary>
		public ManageWeekManager(YSRStatSearchCondi aCondi, Viewer aView) 
		{						
			// InitDataValue reads m_Condi, so the condition must be stored before that call.
			m_Condi = aCondi;
			m_View = aView;
			m_SubQuery = string.Empty;
			InitDataValue();
		}

		/// <summary>
		/// 주중업무 리스트
		/// </summary>
		public ManageWeekInfoList ManageWeekInfoList
		{
			// Exposes the list whose DataTable holds the single statistics row once ExecuteLoad
			// has run.
			get
			{
				return m_ManageWeekInfoList;
			}
		}

		/// <summary>
		/// 주간업무 리스트
		/// </summary>
		public System.Data.DataSet DataSet
		{
			// Exposes the DataSet that owns the list's table; it is cleared and refilled on each
			// ExecuteLoad.
			get
			{
				return m_DataSet;
			}
		}

		/// <summary>
		/// Creates the DataSet and the list that wraps its table, sizes m_Data, and derives the
		/// year fields and aDuration from the condition dates. Convert.ToDateTime throws
		/// FormatException on a date string it cannot parse, so construction fails on such a
		/// condition.
		/// </summary>
		private void InitDataValue()
		{
			m_DataSet = new System.Data.DataSet(m_DataSetName);
			m_ManageWeekInfoList = new ManageWeekInfoList(m_DataSet);

			// Fifty slots match indices 0 to 49 used by CombineQuery; a new statistic needs a
			// larger array and a matching SetValue line.
			m_Data = new double[50];

			for (int i=0; i<50; i++)
			{
				m_Data[i] = 0;
			}

			// Only the years are kept here; the week and month windows in QueryComp parse the date
			// strings again as they need them.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both dates pass through UBString.QuotedStr, and each clause ends with a space so
			// further AND clauses can be appended straight after it.
			aDuration = "AND J.JSDATE BETWEEN " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND " + UBString.QuotedStr(m_Condi.EndDate) + " ";
		}

		/// <summary>
		/// 조건에 의해서 데이터 조회.
		/// </summary>
		public System.Data.DataTable ExecuteLoad()
		{
			// Stays an empty table when LoadData returns false, so callers get an empty result
			// rather than null.
			System.Data.DataTable rtnDatatable = new System.Data.DataTable();
			if (LoadData() == true)
			{				
				NorlaDor.YSR.YSRPrint.rep_FStatReps_MNWeekMain rep = new NorlaDor.YSR.YSRPrint.rep_FStatReps_MNWeekMain();
				// This instance is replaced by rep at the assignment below; only rep's Document
				// reaches the viewer.
				DataDynamics.ActiveReports.ActiveReport view = new DataDynamics.ActiveReports.ActiveReport();

				// The report reads the list's table; each DataField below binds a control to the
				// column of the same name, so a column renamed in ManageWeekInfoList must be
				// renamed here as well to stay bound.
				rep.DataSource = ManageWeekInfoList.DataTable;
				rep.lblCHOCNT.DataField = "CHOCNT";
				rep.lblCNT.DataField = "CNT";
				rep.lblINMIDCNT.DataField = "INMIDCNT";
				rep.lblINTWCNT.DataField = "INTWCNT";
				rep.lblJAECNT.DataField = "JAECNT";
				rep.lblNEWINCNT.DataField = "NEWINCNT";
				rep.lblNEWPA.DataField = "NEWPA";
				rep.lblOUTCNT.DataField = "OUTCNT";
				rep.lblRATENEWPA.DataField = "RATENEWPA";
				rep.tbBONNGY.DataField = "BONNGY";
				rep.tbCHOBONNGY.DataField = "CHOBONNGY";
				rep.tbCHOTOT.DataField = "CHOTOT";
				rep.tbCHOTOTBON.DataField = "CHOTOTBON";
				rep.tbINMIDBONNGY.DataField = "INMIDBONNGY";
				rep.tbINMIDTOT.DataField = "INMIDTOT";
				rep.tbINMIDTOTBON.DataField = "INMIDTOTBON";
				rep.tbINTWBONNGY.DataField = "INTWBONNGY";
				rep.tbINTWTOT.DataField = "INTWTOT";
				rep.tbINTWTOTBON.DataField = "INTWTOTBON";
				rep.tbJAEBONNGY.DataField = "JAEBONNGY";
				rep.tbJAETOT.DataField = "JAETOT";
				rep.tbJAETOTBON.DataField = "JAETOTBON";
				rep.tbOUTPERBONNGY.DataField = "OUTPERBONNGY";
				rep.tbOUTPERTOT.DataField = "OUTPERTOT";
				rep.tbOUTPERTOTBON.DataField = "OUTPERTOTBON";
				rep.tbTOT.DataField = "TOT";
				rep.tbTOTBON.DataField = "TOTBON";
				rep.lblTOOUTCNT.DataField = "TOOUTCNT";
				rep.lblTOINCNT.DataField = "TOINCNT";
				rep.lblTOTWCNT.DataField = "TOTWCNT";
				rep.tbTOTOT.DataField = "TOTOT";
				rep.lblYEOUTCNT.DataField = "YEOUTCNT";
				rep.lblYEINCNT.DataField = "YEINCNT";
				rep.lblYETWCNT.DataField = "YETWCNT";
				rep.tbYETOT.DataField = "YETOT";
				rep.lblYERATE.DataField = "YERATE";
				rep.lblBFOUTCNT.DataField = "BFOUTCNT";
				rep.lblBFINCNT.DataField = "BFINCNT";
				rep.lblBFTWCNT.DataField = "BFTWCNT";
				rep.tbBFTOT.DataField = "BFTOT";
				rep.lblBFRATE.DataField = "BFRATE";
				rep.lblTMOUTCNT.DataField = "TMOUTCNT";
				rep.lblTMINCNT.DataField = "TMINCNT";
				rep.lblTMTWCNT.DataField = "TMTWCNT";
				rep.tbTMTOT.DataField = "TMTOT";
				rep.lblTMRATE.DataField = "TMRATE";
				rep.lblDay.DataField = "DAY";

				view = rep;
				// The viewer is pointed at the report's Document before Run(true) renders the
				// single row into it.
				m_View.Document = view.Document;
				view.Run(true);

				// Returns the same table the report is bound to, holding the one row built by
				// CombineQuery.
				rtnDatatable = ManageWeekInfoList.DataTable;
			}
			return rtnDatatable;
		}

		/// <summary>
		/// 로딩된 문서가 있는지 확인 
		/// </summary>
		private bool LoadData()
		{
			if (m_DataSet !=null)
			{
				// 재로딩을 위해서 DataSet을 Clear
				m_DataSet.Clear();
				// Emptying the table means the row SetDataRow adds next becomes item 0 for
				// CombineQuery.
				m_ManageWeekInfoList.DataTable.Clear();
				Array.Clear(m_Data, 0, m_Data.Length);
				CombineQuery();
				
				if (m_ManageWeekInfoList.Count >= 0)
					return true;
				else
					return false;
			}
			return false;
		}

		/// <summary>
		/// 쿼리 문장 해석 조회.
		/// </summary>
		private void CombineQuery()
		{
			SetDataRow();
			QueryComp();
			
			// Index 0 is the only row, added by SetDataRow after LoadData emptied the table.
			UBDataRowInfo info = m_ManageWeekInfoList.GetItem(0);
			
			// Each slot is written as text through double.ToString, e.g. a ratio of 25 becomes
			// "25" while a value divided by 12 keeps its fractional digits.
			info.SetValue(ManageWeekInfoList.CNT, m_Data[0].ToString());
			info.SetValue(ManageWeekInfoList.TOT, m_Data[1].ToString());
			info.SetValue(ManageWeekInfoList.TOTBON, m_Data[2].ToString());
			info.SetValue(ManageWeekInfoList.BONNGY, m_Data[3].ToString());
			info.SetValue(ManageWeekInfoList.OUTCNT, m_Data[4].ToString());
			info.SetValue(ManageWeekInfoList.CHOCNT, m_Data[5].ToString());
			info.SetValue(ManageWeekInfoList.CHOTOT, m_Data[6].ToString());
			info.SetValue(ManageWeekInfoList.CHOTOTBON, m_Data[7].ToString());
			info.SetValue(ManageWeekInfoList.CHOBONNGY, m_Data[8].ToString());
			info.SetValue(ManageWeekInfoList.JAECNT, m_Data[9].ToString());
			info.SetValue(ManageWeekInfoList.JAETOT, m_Data[10].ToString());
			info.SetValue(ManageWeekInfoList.JAETOTBON, m_Data[11].ToString());
			info.SetValue(ManageWeekInfoList.JAEBONNGY, m_Data[12].ToString());
			info.SetValue(ManageWeekInfoList.INMIDCNT, m_Data[13].ToString());
			info.SetValue(ManageWeekInfoList.INMIDTOT, m_Data[14].ToString());
			info.SetValue(ManageWeekInfoList.INMIDTOTBON, m_Data[15].ToString());
			info.SetValue(ManageWeekInfoList.INMIDBONNGY, m_Data[16].ToString());
			info.SetValue(ManageWeekInfoList.INTWCNT, m_Data[17].ToString());
			info.SetValue(ManageWeekInfoList.INTWTOT, m_Data[18].ToString());
			info.SetValue(ManageWeekInfoList.INTWTOTBON, m_Data[19].ToString());
			info.SetValue(ManageWeekInfoList.INTWBONNGY, m_Data[20].ToString());
			info.SetValue(ManageWeekInfoList.OUTPERTOT, m_Data[21].ToString());
			info.SetValue(ManageWeekInfoList.OUTPERTOTBON, m_Data[22].ToString());
			info.SetValue(ManageWeekInfoList.OUTPERBONNGY, m_Data[23].ToString());
			info.SetValue(ManageWeekInfoList.NEWPA, m_Data[24].ToString());
			info.SetValue(ManageWeekInfoList.RATENEWPA, m_Data[25].ToString());
			info.SetValue(ManageWeekInfoList.NEWINCNT, m_Data[26].ToString());
			info.SetValue(ManageWeekInfoList.TOOUTCNT, m_Data[27].ToString());
			info.SetValue(ManageWeekInfoList.TOINCNT, m_Data[28].ToString());
			info.SetValue(ManageWeekInfoList.TOTWCNT, m_Data[29].ToString());
			info.SetValue(ManageWeekInfoList.TOTOT, m_Data[30].ToString());
			info.SetValue(ManageWeekInfoList.YEOUTCNT, m_Data[31].ToString());
			info.SetValue(ManageWeekInfoList.YEINCNT, m_Data[32].ToString());
			info.SetValue(ManageWeekInfoList.YETWCNT, m_Data[33].ToString());
			info.SetValue(ManageWeekInfoList.YETOT, m_Data[34].ToString());
			info.SetValue(ManageWeekInfoList.YERATE, m_Data[35].ToString());
			info.SetValue(ManageWeekInfoList.BFOUTCNT, m_Data[36].ToString());
			info.SetValue(ManageWeekInfoList.BFINCNT, m_Data[37].ToString());
			info.SetValue(ManageWeekInfoList.BFTWCNT, m_Data[38].ToString());
			info.SetValue(ManageWeekInfoList.BFTOT, m_Data[39].ToString());
			info.SetValue(ManageWeekInfoList.BFRATE, m_Data[40].ToString());
			info.SetValue(ManageWeekInfoList.TMOUTCNT, m_Data[41].ToString());
			info.SetValue(ManageWeekInfoList.TMINCNT, m_Data[42].ToString());
			info.SetValue(ManageWeekInfoList.TMTWCNT, m_Data[43].ToString());
			info.SetValue(ManageWeekInfoList.TMTOT, m_Data[44].ToString());
			info.SetValue(ManageWeekInfoList.TMRATE, m_Data[45].ToString());
			info.SetValue(ManageWeekInfoList.BHJCNT, m_Data[46].ToString());
			info.SetValue(ManageWeekInfoList.BHJTOT, m_Data[47].ToString());
			info.SetValue(ManageWeekInfoList.BHJTOTBON, m_Data[48].ToString());
			info.SetValue(ManageWeekInfoList.BHJBONNGY, m_Data[49].ToString());
			// DAY shows the raw condition strings joined by a tilde, replacing the "0" placeholder
			// from SetDataRow.
			info.SetValue(ManageWeekInfoList.DAY, m_Condi.StartDate.ToString() + "~" + m_Condi.EndDate.ToString());
			
		}
		/// <summary>
		/// Adds one row with every statistic column preset to "0", so the row holds a value in each
		/// column before CombineQuery overwrites them.
		/// </summary>
		private void SetDataRow()
		{
			System.Data.DataRow row;
			row = m_ManageWeekInfoList.DataTable.NewRow();

			row[ManageWeekInfoList.CNT.ColumnName]				= "0";
			row[ManageWeekInfoList.TOT.ColumnName]				= "0";
			row[ManageWeekInfoList.TOTBON.ColumnName]			= "0";
			row[ManageWeekInfoList.BONNGY.ColumnName]			= "0";
			row[ManageWeekInfoList.OUTCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.CHOCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.CHOTOT.ColumnName]			= "0";			
			row[ManageWeekInfoList.CHOTOTBON.ColumnName]		= "0";
			row[ManageWeekInfoList.CHOBONNGY.ColumnName]		= "0";
			row[ManageWeekInfoList.JAECNT.ColumnName]			= "0";
			row[ManageWeekInfoList.JAETOT.ColumnName]			= "0";
			row[ManageWeekInfoList.JAETOTBON.ColumnName]		= "0";
			row[ManageWeekInfoList.JAEBONNGY.ColumnName]		= "0";
			row[ManageWeekInfoList.INMIDCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.INMIDTOT.ColumnName]			= "0";
			row[ManageWeekInfoList.INMIDTOTBON.ColumnName]		= "0";
			row[ManageWeekInfoList.INMIDBONNGY.ColumnName]		= "0";
			row[ManageWeekInfoList.INTWCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.INTWTOT.ColumnName]			= "0";
			row[ManageWeekInfoList.INTWTOTBON.ColumnName]		= "0";
			row[ManageWeekInfoList.INTWBONNGY.ColumnName]		= "0";
			row[ManageWeekInfoList.OUTPERTOT.ColumnName]		= "0";
			row[ManageWeekInfoList.OUTPERTOTBON.ColumnName]		= "0";
			row[ManageWeekInfoList.OUTPERBONNGY.ColumnName]		= "0";
			row[ManageWeekInfoList.NEWPA.ColumnName]			= "0";
			row[ManageWeekInfoList.RATENEWPA.ColumnName]		= "0";
			row[ManageWeekInfoList.NEWINCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TOOUTCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TOINCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TOTWCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TOTOT.ColumnName]			= "0";
			row[ManageWeekInfoList.YEOUTCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.YEINCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.YETWCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.YETOT.ColumnName]			= "0";
			row[ManageWeekInfoList.YERATE.ColumnName]			= "0";
			row[ManageWeekInfoList.BFOUTCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.BFINCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.BFTWCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.BFTOT.ColumnName]			= "0";
			row[ManageWeekInfoList.BFRATE.ColumnName]			= "0";
			row[ManageWeekInfoList.TMOUTCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TMINCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TMTWCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.TMTOT.ColumnName]			= "0";
			row[ManageWeekInfoList.TMRATE.ColumnName]			= "0";
			row[ManageWeekInfoList.BHJCNT.ColumnName]			= "0";
			row[ManageWeekInfoList.BHJTOT.ColumnName]			= "0";
			row[ManageWeekInfoList.BHJTOTBON.ColumnName]		= "0";
			row[ManageWeekInfoList.BHJBONNGY.ColumnName]		= "0";
			row[ManageWeekInfoList.DAY.ColumnName]				= "0";
				
			// Adding the row here makes it item 0 for CombineQuery.
			m_ManageWeekInfoList.DataTable.Rows.Add(row);

		}
		/// <summary>
		/// Fills m_Data in stages: TSUNABO/JSO sums by CHOJAE 1 to 6, TSUNABI/ADM sums by SECT 0
		/// and 1, a PATIENT1 count into slot 24, ADM counts by IWDATE and TWDATE, then three
		/// comparison periods; finally derives totals and ratios. MONEY sums BONGY, CHUNGGU and
		/// BONNGY cast to BIGINT, TOTJINRYOBI sums BONGY and CHUNGGU, and BONNGY sums alone; ISNULL
		/// or COALESCE turns an empty sum into 0.
		/// </summary>
		private void QueryComp()
		{
			string query = string.Empty;
			System.Data.DataRow drow;
			System.Data.DataTable dt;
			int i, j, k;

			// Six passes for CHOJAE 1 through 6: pass 0 feeds slots 5 to 8, pass 1 slots 9 to 12,
			// and passes 2 to 5 all accumulate into 46 to 49, which are folded into 9 to 12 at the
			// end.
			for (i = 0; i < 6; i++)
			{
				// When the range spans two calendar years, the query unions the start year's
				// tables filtered only by JSDATE >= start with the end year's tables filtered only
				// by JSDATE <= end; the split between yearly tables supplies the other bound. Only
				// the start and end years' tables are read.
				if (aStartYear != aEndYear)
				{
					query = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY, ")
						+ (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
					query += " FROM dba.TSUNABO" + aStartYear.ToString() + " T, dba.JSO" + aStartYear.ToString() + " J ";
					query += "WHERE T.WNO = J.WNO ";
					query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					query += "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate);
					// PostgreSQL receives the CHOJAE value as a quoted string literal and SQL
					// Server as a bare number, e.g. pass i = 0 gives '1' versus 1.
					query += " AND J.CHOJAE = " + (YSRConnect.UsingPostgreSql ? UBString.QuotedStr((i + 1).ToString()) : (i + 1).ToString()) + " ";
					query += "UNION ";
					query += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY, ")
						+ (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
					query += " FROM dba.TSUNABO" + aEndYear.ToString() + " T, dba.JSO" + aEndYear.ToString() + " J ";
					query += "WHERE T.WNO = J.WNO ";
					query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					query += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate);
					query += " AND J.CHOJAE = " + (YSRConnect.UsingPostgreSql ? UBString.QuotedStr((i + 1).ToString()) : (i + 1).ToString()) + " ";
				}
				else
				{
					query = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY, ")
						+ (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
					query += " FROM dba.TSUNABO" + aStartYear.ToString() + " T, dba.JSO" + aStartYear.ToString() + " J ";
					query += "WHERE T.WNO = J.WNO ";
					query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					// Same-year case applies the BETWEEN fragment unchanged, on J.JSDATE.
					query += aDuration;
					query += "AND J.CHOJAE = " + (YSRConnect.UsingPostgreSql ? UBString.QuotedStr((i + 1).ToString()) : (i + 1).ToString()) + " ";
				}
				// The result has one row per SELECT in the union, and the loop below adds every
				// returned row into the slots for this pass.
				dt = YSRConnect.YSRExecuteFill(query, "PATIENT");
				for (j = 0; j < dt.Rows.Count; j++)
				{
					drow = dt.Rows[j];
					if (i == 0)
					{												
						m_Data[5] = m_Data[5] + Convert.ToDouble(drow["JSCNT"]);
						m_Data[6] = m_Data[6] + Convert.ToDouble(drow["MONEY"]);
						m_Data[7] = m_Data[7] + Convert.ToDouble(drow["TOTJINRYOBI"]);
						m_Data[8] = m_Data[8] + Convert.ToDouble(drow["BONNGY"]);
					}
					else if (i == 1)
					{
						m_Data[9] = m_Data[9] + Convert.ToDouble(drow["JSCNT"]);
						m_Data[10] = m_Data[10] + Convert.ToDouble(drow["MONEY"]);
						m_Data[11] = m_Data[11] + Convert.ToDouble(drow["TOTJINRYOBI"]);
						m_Data[12] = m_Data[12] + Convert.ToDouble(drow["BONNGY"]);
					}
					else
					{
						m_Data[46] = m_Data[46] + Convert.ToDouble(drow["JSCNT"]);
						m_Data[47] = m_Data[47] + Convert.ToDouble(drow["MONEY"]);
						m_Data[48] = m_Data[48] + Convert.ToDouble(drow["TOTJINRYOBI"]);
						m_Data[49] = m_Data[49] + Convert.ToDouble(drow["BONNGY"]);
					}
				}
			}

			// Two passes over TSUNABI joined to ADM and filtered by PAYDATE: SECT 0 fills slots 13
			// to 16 and SECT 1 fills slots 17 to 20, with the same two-year split as above.
			for (i = 0; i < 2; i++)
			{
				if (aStartYear != aEndYear)
				{
					query = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY, ")
						+ (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
					query += " FROM dba.TSUNABI" + aStartYear.ToString() + " T, dba.ADM A ";
					query += "WHERE T.ADMNO = A.ADMNO ";
					query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					query += "AND T.PAYDATE >= " + UBString.QuotedStr(m_Condi.StartDate);
					// SECT is appended as a bare number on both databases, unlike CHOJAE above.
					query += " AND T.SECT = " + i + " ";
					query += "UNION ";
					query += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY, ")
						+ (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
					query += " FROM dba.TSUNABI" + aEndYear.ToString() + " T, dba.ADM A ";
					query += "WHERE T.ADMNO = A.ADMNO ";
					query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					query += "AND T.PAYDATE <= " + UBString.QuotedStr(m_Condi.EndDate);
					query += " AND T.SECT = " + i + " ";
				}
				else
				{
					query = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY, ")
						+ (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
					query += " FROM dba.TSUNABI" + aStartYear.ToString() + " T, dba.ADM A ";
					query += "WHERE T.ADMNO = A.ADMNO ";
					query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
					query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
					// Retargets the shared BETWEEN fragment from J.JSDATE to T.PAYDATE.
					query += aDuration.Replace("J.JSDATE", "T.PAYDATE");
					query += "AND T.SECT = " + i + " ";
				}
				dt = YSRConnect.YSRExecuteFill(query, "PATIENT");
				for (k = 0; k < dt.Rows.Count; k++)
				{
					drow = dt.Rows[k];
					if (i == 0)
					{
						m_Data[13] =  m_Data[13] + Convert.ToDouble(drow["JSCNT"]);
						m_Data[14] =  m_Data[14] + Convert.ToDouble(drow["MONEY"]);
						m_Data[15] =  m_Data[15] + Convert.ToDouble(drow["TOTJINRYOBI"]);
						m_Data[16] =  m_Data[16] + Convert.ToDouble(drow["BONNGY"]);
					}
					else
					{
						m_Data[17] =  m_Data[17] + Convert.ToDouble(drow["JSCNT"]);
						m_Data[18] =  m_Data[18] + Convert.ToDouble(drow["MONEY"]);
						m_Data[19] =  m_Data[19] + Convert.ToDouble(drow["TOTJINRYOBI"]);
						m_Data[20] =  m_Data[20] + Convert.ToDouble(drow["BONNGY"]);
					}
				}
			}

			// Counts PATIENT1 rows whose STARTDATE equals the JSDATE of a matching JSO or JSI row,
			// adding both tables' counts per year; the total lands in slot 24, NEWPA.
			if (aStartYear != aEndYear)
			{
				query = "(SELECT SUM(CNT) AS CNT FROM (";
				query += "SELECT COUNT(*) AS CNT ";
				query += " FROM dba.PATIENT1 P, dba.JSO" + aStartYear.ToString() + " J ";
				query += "WHERE P.CNO = J.CNO ";
				query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				// Both the STARTDATE and JSDATE BETWEEN clauses are appended, so the JSO half is
				// bounded on both sides while the JSI half of the cross-year query has only a
				// one-sided STARTDATE bound.
				query += aDuration.Replace("J.JSDATE", "P.STARTDATE");
				query += aDuration;
				query += "AND J.JSDATE = P.STARTDATE ";
				query += "UNION ALL ";
				query += "SELECT COUNT(*) AS CNT ";
				query += " FROM dba.PATIENT1 P, dba.JSI" + aStartYear.ToString() + " J ";
				query += "WHERE P.CNO = J.CNO ";
				query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				query += "AND P.STARTDATE >= " + UBString.QuotedStr(m_Condi.StartDate);
				query += " AND J.JSDATE = P.STARTDATE ";
				// Each per-year sum is wrapped in a derived table aliased B and parenthesised so
				// the two yearly sums can be joined with UNION.
				query += ") AS B) ";
				query += "UNION ";
				query += "(SELECT SUM(CNT) AS CNT FROM (";
				query += "SELECT COUNT(*) AS CNT ";
				query += " FROM dba.PATIENT1 P, dba.JSO" + aEndYear.ToString() + " J ";
				query += "WHERE P.CNO = J.CNO ";
				query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				query += aDuration.Replace("J.JSDATE", "P.STARTDATE");
				query += aDuration;
				query += "AND J.JSDATE = P.STARTDATE ";
				query += "UNION ALL ";
				query += "SELECT COUNT(*) AS CNT ";
				query += " FROM dba.PATIENT1 P, dba.JSI" + aEndYear.ToString() + " J ";
				query += "WHERE P.CNO = J.CNO ";
				query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				query += "AND P.STARTDATE <= " + UBString.QuotedStr(m_Condi.EndDate);
				query += " AND J.JSDATE = P.STARTDATE ";
				query += ") AS B) ";
			}
			else
			{
				query = "SELECT SUM(CNT) AS CNT FROM (";
				query += "SELECT COUNT(*) AS CNT ";
				query += " FROM dba.PATIENT1 P, dba.JSO" + aStartYear.ToString() + " J ";
				query += "WHERE P.CNO = J.CNO ";
				query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				query += aDuration.Replace("J.JSDATE", "P.STARTDATE");
				query += aDuration;
				query += "AND J.JSDATE = P.STARTDATE ";
				query += "UNION ALL ";
				query += "SELECT COUNT(*) AS CNT ";
				query += " FROM dba.PATIENT1 P, dba.JSI" + aStartYear.ToString() + " J ";
				query += "WHERE P.CNO = J.CNO ";
				query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				query += aDuration.Replace("J.JSDATE", "P.STARTDATE");
				query += aDuration;
				query += "AND J.JSDATE = P.STARTDATE ";
				query += ") AS B ";
			}

			// Every returned row is added into slot 24, so the two per-year rows of the cross-year
			// query add together.
			dt = YSRConnect.YSRExecuteFill(query, "PATIENT");
			for (j = 0; j < dt.Rows.Count; j++)
			{
				drow = dt.Rows[j];			
				m_Data[24] = m_Data[24] + Convert.ToDouble(drow["CNT"]);
			}

			// Pass 0 counts ADM rows with IWDATE in range and pass 1 rows with TWDATE in range;
			// both dates are reformatted to yyyy-MM-dd, which drops any time part of the condition
			// strings.
			for (i = 0; i < 2; i++)
			{
				query = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				if (i == 0)
				{					
					query += "WHERE IWDATE >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-dd")) + " ";
					query += "AND IWDATE <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.EndDate).ToString("yyyy-MM-dd")) + " ";
				}
				else
				{
					query += "WHERE TWDATE >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-dd")) + " ";
					query += "AND TWDATE <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.EndDate).ToString("yyyy-MM-dd")) + " ";
				}
				query += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

				drow = GetDataRow(query);

				if (i == 0)
				{
					// The IWDATE count fills both NEWINCNT (slot 26) and TOINCNT (slot 28).
					m_Data[26] = m_Data[28] = Convert.ToDouble(drow["CNT"]);
				}
				else
				{
					// The TWDATE count goes to TOTWCNT, slot 29.
					m_Data[29] = Convert.ToDouble(drow["CNT"]);
				}
			}

			// Three comparison periods: i = 1 and i = 2 shift the whole range back 7 and 14 days
			// and fill slots 31 to 34 and 36 to 39; i = 3 covers the three calendar months before
			// the start month and fills slots 41 to 44 with values divided by 12. Each pass runs
			// four queries: TSUNABO count and MONEY, ADM IWDATE count, ADM TWDATE count, and
			// TSUNABI MONEY added to the TSUNABO MONEY.
			for (i = 1; i <= 3; i++)
			{
				if (i == 3)
				{
					// The three-month window crosses a year boundary when three months before the
					// start falls in an earlier year than one month before it. The rows are then split
					// between two yearly tables by month number.
					if (Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Year != Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year)
					{
						// Example: start month 2 gives AddMonths(-3) in month 11 of the previous
						// year and AddMonths(-1) in month 1, so the previous year's tables supply
						// months 11 and 12 and the current year's supply month 1.
						query = "SELECT SUM(CNT) AS CNT, SUM(MONEY) AS MONEY FROM ( ";
						query += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						query += " FROM dba.TSUNABO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Year + " T, dba.JSO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Year + " J ";
						query += "WHERE T.WNO = J.WNO ";
						query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND MONTH(J.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
						query += "UNION ALL ";
						query += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						query += " FROM dba.TSUNABO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year + " T, dba.JSO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year + " J ";
						query += "WHERE T.WNO = J.WNO ";
						query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND MONTH(J.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
						query += ") AS A ";
					}
					else
					{
						// Same-year window reads one table, e.g. start month 5 keeps months 2
						// through 4 of that year.
						query = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						query += " FROM dba.TSUNABO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year + " T, dba.JSO" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year + " J ";
						query += "WHERE T.WNO = J.WNO ";
						query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND MONTH(J.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
						query += "AND MONTH(J.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
					}
				}
				else
				{
					// Both ends move back 7 times i days, e.g. i = 2 moves the whole range back 14
					// days.
					DateTime weekStart = Convert.ToDateTime(m_Condi.StartDate).AddDays(- (7 * i));
					DateTime weekEnd = Convert.ToDateTime(m_Condi.EndDate).AddDays(- (7 * i));
					query = "SELECT SUM(CNT) AS CNT, SUM(MONEY) AS MONEY FROM ( ";
					// One SELECT per calendar year touched by the shifted range, joined by UNION
					// ALL and summed by the outer query; a range inside one year yields a single
					// SELECT.
					for (int y = weekStart.Year; y <= weekEnd.Year; y++)
					{
						if (y != weekStart.Year)
							query += "UNION ALL ";
						query += (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						query += " FROM dba.TSUNABO" + y.ToString() + " T, dba.JSO" + y.ToString() + " J ";
						query += "WHERE T.WNO = J.WNO ";
						query += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND J.JSDATE >= " + UBString.QuotedStr(weekStart.ToString("yyyy-MM-dd"));
						query += "AND J.JSDATE <= "	+ UBString.QuotedStr(weekEnd.ToString("yyyy-MM-dd")) + " ";
					}
					query += ") AS A ";
				}
				// The outer SUM returns one row, read by GetDataRow.
				drow = GetDataRow(query);
				if (i == 1)
				{
					m_Data[31] = Convert.ToDouble(drow["CNT"]);
					m_Data[34] = Convert.ToDouble(drow["MONEY"]);
				}
				else if (i == 2)
				{
					m_Data[36] = Convert.ToDouble(drow["CNT"]);
					m_Data[39] = Convert.ToDouble(drow["MONEY"]);
				}
				else if (i == 3)
				{
					// Three-month values are divided by 12 before storage, and the same factor is
					// applied to the IWDATE, TWDATE and TSUNABI figures for i = 3.
					m_Data[41] = Convert.ToDouble(drow["CNT"]) / 12;
					m_Data[44] = Convert.ToDouble(drow["MONEY"]) / 12 ;
				}

				// Last day of the month before the start month; it enters the format string as
				// literal digits, e.g. a start in month 5 gives 30 and an upper bound on day 30 of
				// month 4.
				DateTime tempDate = Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1);
				int lastDay = DateTime.DaysInMonth(tempDate.Year, tempDate.Month);
				
				query = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				if (i == 3)
				{									
					// The "yyyy-MM-01" format pins the lower bound to the first day of the month
					// three months before the start.
					query += "WHERE IWDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).ToString("yyyy-MM-01"));
					query += "AND IWDATE <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).ToString("yyyy-MM-" + lastDay.ToString()));
				}
				else
				{					
					// Weekly passes use the same 7 times i day shift as the TSUNABO query above.
					query += "WHERE IWDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddDays(-7 * i).ToString("yyyy-MM-dd"));
					query += "AND IWDATE <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).AddDays(-7 * i).ToString("yyyy-MM-dd"));
				}
				query += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

				drow = GetDataRow(query);

				// IWDATE counts land in 32, 37 and 42 for the three periods.
				if (i == 1)
				{
					m_Data[32] = Convert.ToDouble(drow["CNT"]);
				}
				else if (i == 2)
				{
					m_Data[37] = Convert.ToDouble(drow["CNT"]);
				}
				else if (i == 3)
				{
					m_Data[42] = Convert.ToDouble(drow["CNT"]) / 12;
				}

				query = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				if (i == 3)
				{					
					query += "WHERE TWDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).ToString("yyyy-MM-01"));
					query += "AND TWDATE <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).ToString("yyyy-MM-" + lastDay.ToString()));
				}
				else
				{					
					query += "WHERE TWDATE >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddDays(-7 * i).ToString("yyyy-MM-dd"));
					query += "AND TWDATE <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).AddDays(-7 * i).ToString("yyyy-MM-dd"));
				}
				query += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

				drow = GetDataRow(query);

				// TWDATE counts land in 33, 38 and 43 for the three periods.
				if (i == 1)
				{
					m_Data[33] = Convert.ToDouble(drow["CNT"]);
				}
				else if (i == 2)
				{
					m_Data[38] = Convert.ToDouble(drow["CNT"]);
				}
				else if (i == 3)
				{
					m_Data[43] = Convert.ToDouble(drow["CNT"]) / 12;
				}

				if (i == 3)
				{
					// Crossing happens only for start months 2 and 3, where the month before the
					// start lies in the start year; so aStartYear - 1 and aStartYear name the
					// matching TSUNABI tables.
					if (Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Year != Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year)
					{
						query = "SELECT SUM(MONEY) AS MONEY FROM ( ";
						query += (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						query += " FROM dba.TSUNABI" + (aStartYear - 1) + " T, dba.ADM A ";
						query += "WHERE T.ADMNO = A.ADMNO ";
						query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND MONTH(T.PAYDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
						query += "UNION ALL ";
						query += (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						query += " FROM dba.TSUNABI" + aStartYear.ToString() + " T, dba.ADM A ";
						query += "WHERE T.ADMNO = A.ADMNO ";
						query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
						query += ") AS A ";
					}
					else
					{
						query = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						// Same-year window takes the year of the month before the start, e.g.
						// start month 1 reads the previous year's table for months 10 to 12.
						query += " FROM dba.TSUNABI" + Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Year + " T, dba.ADM A ";
						query += "WHERE T.ADMNO = A.ADMNO ";
						query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND MONTH(T.PAYDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-3).Month.ToString());
						query += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).AddMonths(-1).Month.ToString());
					}
				}
				else
				{
					DateTime weekStart = Convert.ToDateTime(m_Condi.StartDate).AddDays(- (7 * i));
					DateTime weekEnd = Convert.ToDateTime(m_Condi.EndDate).AddDays(- (7 * i));
					query = "SELECT SUM(MONEY) AS MONEY FROM ( ";
					for (int y = weekStart.Year; y <= weekEnd.Year; y++)
					{
						if (y != weekStart.Year)
							query += "UNION ALL ";
						query +=(YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)),0) AS MONEY ");
						query += " FROM dba.TSUNABI" + y.ToString() + " T, dba.ADM A ";
						query += "WHERE T.ADMNO = A.ADMNO ";
						query += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
						query += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						query += "AND T.PAYDATE >= " + UBString.QuotedStr(weekStart.ToString("yyyy-MM-dd"));
						query += "AND T.PAYDATE <= " + UBString.QuotedStr(weekEnd.ToString("yyyy-MM-dd")) + " ";
					}
					query += ") AS A ";
				}
				// Adds the TSUNABI MONEY to the TSUNABO MONEY already stored in slot 34, 39 or 44,
				// so those slots end as combined totals.
				drow = GetDataRow(query);
				if (i == 1)
				{
					m_Data[34] = Convert.ToDouble(drow["MONEY"]) + m_Data[34];
				}
				else if (i == 2)
				{
					m_Data[39] = Convert.ToDouble(drow["MONEY"]) + m_Data[39];
				}
				else if (i == 3)
				{
					m_Data[44] = Convert.ToDouble(drow["MONEY"]) / 12 + m_Data[44];
				}
			}
			// Folds the CHOJAE 3 to 6 sums (slots 46 to 49) into the CHOJAE 2 slots 9 to 12 before
			// the totals below read them.
			m_Data[9] = m_Data[9] + m_Data[46];
			m_Data[10] = m_Data[10] + m_Data[47];
			m_Data[11] = m_Data[11] + m_Data[48];
			m_Data[12] = m_Data[12] + m_Data[49];			
			// OUTCNT (slot 4) and TOOUTCNT (slot 27) are the CHOJAE 1 count plus the combined slot
			// 9 count; slot 0 adds the two SECT counts, slots 13 and 17.
			m_Data[4] = m_Data[27] = m_Data[5] + m_Data[9];
			m_Data[0] = m_Data[4] + m_Data[13] + m_Data[17];
			// Slot 1 and TOTOT (slot 30) total MONEY across the four groups; slots 2 and 3 total
			// TOTJINRYOBI and BONNGY the same way.
			m_Data[1] = m_Data[30] = m_Data[6] + m_Data[10] + m_Data[14] + m_Data[18];
			m_Data[2] = m_Data[7] + m_Data[11] + m_Data[15] + m_Data[19];
			m_Data[3] = m_Data[8] + m_Data[12] + m_Data[16] + m_Data[20];
			
			// Per-count averages over slot 4, skipped when it is zero, which leaves slots 21 to 23
			// at 0. Example: slot 6 = 300000, slot 10 = 200000 and slot 4 = 10 give slot 21 =
			// 50000.
			if (m_Data[4] != 0)
			{
				m_Data[21] = (m_Data[6] + m_Data[10]) / m_Data[4];
				m_Data[22] = (m_Data[7] + m_Data[11]) / m_Data[4];
				m_Data[23] = (m_Data[8] + m_Data[12]) / m_Data[4];
			}
				
			// RATENEWPA as a percentage of slot 27, e.g. slot 24 = 3 and slot 27 = 12 give 25; a
			// zero in either leaves 0.
			if (m_Data[27] != 0 && m_Data[24] != 0)
			{
				m_Data[25] = (m_Data[24] / m_Data[27]) * 100;
			}

			// Current MONEY total as a percentage of each comparison period: slot 35 against the
			// 7-day-back total, 40 against 14 days back, 45 against the divided three-month
			// figure. Example: slot 30 = 150000 and slot 34 = 120000 give 125. A zero operand
			// leaves the ratio at 0 and avoids division by zero.
			if (m_Data[30] != 0 && m_Data[34] != 0)
			{
				m_Data[35] = (m_Data[30] / m_Data[34]) * 100;
			}

			if (m_Data[30] != 0 && m_Data[39] != 0)
			{
				m_Data[40] = (m_Data[30] / m_Data[39]) * 100;
			}

			if (m_Data[30] != 0 && m_Data[44] != 0)
			{
				m_Data[45] = (m_Data[30]/ m_Data[44]) * 100;
			}			
		}
		/// <summary>
		/// Runs an aggregate query and returns its first row; an aggregate without GROUP BY yields
		/// one row even when nothing matches, while a result with no rows would make Rows[0] throw.
		/// </summary>
		private System.Data.DataRow GetDataRow(String aQuery)
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
			return dt.Rows[0];
		}
	}
}
