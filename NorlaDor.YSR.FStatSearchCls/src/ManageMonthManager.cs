/*
 * Builds a one-row monthly statistics summary for every doctor whose USERINFO row shares the
 * YOYANGNUM of the search condition's user, and shows it in an ActiveReports viewer. The
 * constructor parses the condition's start date once, which fixes the year suffix used to pick
 * tables and the month filter that most queries reuse. ExecuteLoad calls LoadData, which clears
 * earlier data and calls CombineQuery. CombineQuery has SetDataRow add a row of "0" values, has
 * QueryComp run aggregate SQL through GetDataRow into the shared m_Data array and derive totals
 * and ratios, then copies each slot into that row. The filled DataTable is bound to the report,
 * rendered into the viewer and returned.
 */
using System;
using System.Windows.Forms;
using System.Data;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// One instance serves one condition and one viewer. ExecuteLoad can run again, because
	/// LoadData clears the previous row and QueryComp clears m_Data before refilling it.
	/// </summary>
	public class ManageMonthManager
	{
		#region 멤버필드
		/// <summary>
		/// Built over m_DataSet. Its DataTable holds the single summary row that the report binds
		/// to and ExecuteLoad returns.
		/// </summary>
		private ManageMonthInfoList m_ManageMonthInfoList = null;
		/// <summary>
		/// Created once in InitDataValue. LoadData treats a null set as failure and clears this set
		/// before every load.
		/// </summary>
		private DataSet m_DataSet = null;
		/// <summary>
		/// Supplies StartDate, which is parsed with Convert.ToDateTime in many places. It also
		/// supplies UserId, whose YOYANGNUM selects the doctors counted in every query below.
		/// </summary>
		private YSRStatSearchCondi m_Condi = null;
		/// <summary>
		/// Calendar year of StartDate, appended to table names such as TSUNABO, JSO, JSI and
		/// TSUNABI. Most month filters carry no year, so the table suffix is what limits rows to
		/// one year.
		/// </summary>
		private int aStartYear, aEndYear;
		/// <summary>
		/// SQL fragment that matches the start month against J.JSDATE. Other queries reuse it by
		/// replacing the text J.JSDATE with T.PAYDATE or P.STARTDATE, so that column text must stay
		/// exactly as written in InitDataValue.
		/// </summary>
		private string aDuration;

		/// <summary>
		/// Receives the report's Document in ExecuteLoad.
		/// </summary>
		private DataDynamics.ActiveReports.Viewer.Viewer m_View = null;
		/// <summary>
		/// Scratch results, with 55 slots copied one-to-one into row columns by CombineQuery.
		/// Groups of four hold count, MONEY, TOTJINRYOBI and BONNGY: 5-8 for CHOJAE 1, 9-12 for
		/// CHOJAE 2, 13-16 and 17-20 for SECT 0 and 1, and 51-54 for CHOJAE 3 to 6. The other slots
		/// hold totals, averages, period comparisons and rates. A new slot needs the size raised
		/// here, a mapping in CombineQuery and a default in SetDataRow.
		/// </summary>
		private double[] m_Data;
		#endregion

		#region 생성자
		/// <summary>
		/// Stores the condition and viewer, then runs InitDataValue, which parses StartDate. A
		/// StartDate that Convert.ToDateTime cannot handle therefore makes the constructor throw,
		/// before any query runs.
		/// </summary>
		public ManageMonthManager(YSRStatSearchCondi aCondi, DataDynamics.ActiveReports.Viewer.Viewer aView)
		{
			m_Condi = aCondi;
			m_View = aView;
			m_SubQuery = string.Empty;
			InitDataValue();
		}
		#endregion
		#region 멤버메서드
		#region 속성
		public ManageMonthInfoList ManageMonthInfoList
		{
			get	{	return m_ManageMonthInfoList; }
		}

		/// <summary>
		/// Returns the set the info list was built on. Its contents are replaced on each
		/// ExecuteLoad.
		/// </summary>
		public DataSet DataSet
		{
			get	{ return m_DataSet; }
		}
		#endregion
		#region 보조
		/// <summary>
		/// Runs once per instance. aStartYear and aDuration are fixed here, while QueryComp
		/// re-reads StartDate directly, so both describe the same month only if the condition's
		/// StartDate is unchanged before ExecuteLoad.
		/// </summary>
		private void InitDataValue()
		{
            
			// The info list is constructed over this set, so the set must exist first.
			m_DataSet = new DataSet(m_DataSetName);
			m_ManageMonthInfoList = new ManageMonthInfoList(m_DataSet);

			// The loop only restates the default of a new double array. QueryComp clears the array
			// again before each fill anyway.
			m_Data = new double[55];
			for(int i = 0; i < 55; i++)
			{
				m_Data[i] = 0;
			}

			// Only the year is kept. A start date in year Y makes QueryComp read the Y tables for
			// the current month and the Y-1 tables for earlier periods that cross the year
			// boundary.
			aStartYear = System.Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = System.Convert.ToDateTime(m_Condi.EndDate).Year;
			// For a start date in month 3 this yields AND MONTH(J.JSDATE) = followed by the quoted
			// text 3. The trailing space lets further conditions be appended directly.
			aDuration = "AND MONTH(J.JSDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
		}
		#endregion
		#region ExecuteLoad()
		/// <summary>
		/// Returns the filled summary table after rendering it. When LoadData reports failure, it
		/// returns a new empty DataTable and leaves the viewer untouched.
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable m_table = new DataTable();
			if( LoadData())
			{
				// Each control below is bound to the column of the same name in the list's table.
				// A column renamed in ManageMonthInfoList must be renamed in the matching
				// DataField string too.
				DataDynamics.ActiveReports.ActiveReport report = new YSRPrint.rep_FStatReps_MNMonthMain();

				report.DataSource = this.ManageMonthInfoList.DataTable;
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblCHOCNT.DataField = "CHOCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblCNT.DataField = "CNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblINMIDCNT.DataField = "INMIDCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblINTWCNT.DataField = "INTWCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblJAECNT.DataField = "JAECNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblNEWINCNT.DataField = "NEWINCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblNEWPA.DataField = "NEWPA";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblOUTCNT.DataField = "OUTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblRATENEWPA.DataField = "RATENEWPA";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbBONNGY.DataField = "BONNGY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbCHOBONNGY.DataField = "CHOBONNGY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbCHOTOT.DataField = "CHOTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbCHOTOTBON.DataField = "CHOTOTBON";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbINMIDBONNGY.DataField = "INMIDBONNGY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbINMIDTOT.DataField = "INMIDTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbINMIDTOTBON.DataField = "INMIDTOTBON";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbINTWBONNGY.DataField = "INTWBONNGY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbINTWTOT.DataField = "INTWTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbINTWTOTBON.DataField = "INTWTOTBON";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbJAEBONNGY.DataField = "JAEBONNGY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbJAETOT.DataField = "JAETOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbJAETOTBON.DataField = "JAETOTBON";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbOUTPERBONNGY.DataField = "OUTPERBONNGY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbOUTPERTOT.DataField = "OUTPERTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbOUTPERTOTBON.DataField = "OUTPERTOTBON";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbTOT.DataField = "TOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbTOTBON.DataField = "TOTBON";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTOOUTCNT.DataField = "TOOUTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTOINCNT.DataField = "TOINCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTOTWCNT.DataField = "TOTWCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbTOTOT.DataField = "TOTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblYEOUTCNT.DataField = "YEOUTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblYEINCNT.DataField = "YEINCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblYETWCNT.DataField = "YETWCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbYETOT.DataField = "YETOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblYERATE.DataField = "YERATE";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblBFOUTCNT.DataField = "BFOUTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblBFINCNT.DataField = "BFINCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblBFTWCNT.DataField = "BFTWCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbBFTOT.DataField = "BFTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblBFRATE.DataField = "BFRATE";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTMOUTCNT.DataField = "TMOUTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTMINCNT.DataField = "TMINCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTMTWCNT.DataField = "TMTWCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).tbTMTOT.DataField = "TMTOT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblTMRATE.DataField = "TMRATE";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblDay.DataField = "DAY";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblLINCNT.DataField = "LINCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblLOUTCNT.DataField = "LOUTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblLRATE.DataField = "LRATE";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblLTCNT.DataField = "LTCNT";
				((YSRPrint.rep_FStatReps_MNMonthMain) report).lblLTOT.DataField = "LTOT";
				// The viewer is given the report's Document before Run fills it with the rendered
				// pages.
				m_View.Document = report.Document;
                report.Run(true);

				// The caller gets the same list table that the report was bound to.
				m_table = m_ManageMonthInfoList.DataTable;
			}
			return m_table;
		}
		#endregion
		#region Query 보조
		/// <summary>
		/// Returns false only when no DataSet exists. Otherwise it clears the set and the list
		/// table so that the table again holds only the row CombineQuery adds. CombineQuery relies
		/// on that row being at index 0.
		/// </summary>
		private bool LoadData()
		{
			if(m_DataSet == null)
			{ return false; }
			else
			{
				m_DataSet.Clear();
				m_ManageMonthInfoList.DataTable.Clear();

				// All queries run synchronously inside this call.
				CombineQuery();
				if( m_ManageMonthInfoList.Count >= 0)
				{ return true; }
				else
				{ return false; }
			}
		}

		/// <summary>
		/// The order matters. SetDataRow must add the zeroed row before QueryComp fills m_Data, and
		/// the row is fetched afterwards as item 0 and overwritten slot by slot.
		/// </summary>
		private void CombineQuery()
		{
			SetDataRow();
			QueryComp();
			UBDataRowInfo info = m_ManageMonthInfoList.GetItem(0);

			// Each double is stored as text via ToString, so fractional results keep their
			// decimals. For example, a three-month average of 100 cases is written as 33.33…
			// rather than 33.
			info.SetValue(ManageMonthInfoList.CNT,m_Data[0].ToString());
			info.SetValue(ManageMonthInfoList.TOT,m_Data[1].ToString());
			info.SetValue(ManageMonthInfoList.TOTBON,m_Data[2].ToString());
			info.SetValue(ManageMonthInfoList.BONNGY,m_Data[3].ToString());
			info.SetValue(ManageMonthInfoList.OUTCNT,m_Data[4].ToString());

			info.SetValue(ManageMonthInfoList.CHOCNT,m_Data[5].ToString());
			info.SetValue(ManageMonthInfoList.CHOTOT,m_Data[6].ToString());
			info.SetValue(ManageMonthInfoList.CHOTOTBON,m_Data[7].ToString());
			info.SetValue(ManageMonthInfoList.CHOBONNGY,m_Data[8].ToString());

			info.SetValue(ManageMonthInfoList.JAECNT,m_Data[9].ToString());
			info.SetValue(ManageMonthInfoList.JAETOT,m_Data[10].ToString());
			info.SetValue(ManageMonthInfoList.JAETOTBON,m_Data[11].ToString());
			info.SetValue(ManageMonthInfoList.JAEBONNGY,m_Data[12].ToString());

			info.SetValue(ManageMonthInfoList.INMIDCNT,m_Data[13].ToString());
			info.SetValue(ManageMonthInfoList.INMIDTOT,m_Data[14].ToString());
			info.SetValue(ManageMonthInfoList.INMIDTOTBON,m_Data[15].ToString());
			info.SetValue(ManageMonthInfoList.INMIDBONNGY,m_Data[16].ToString());

			info.SetValue(ManageMonthInfoList.INTWCNT,m_Data[17].ToString());
			info.SetValue(ManageMonthInfoList.INTWTOT,m_Data[18].ToString());
			info.SetValue(ManageMonthInfoList.INTWTOTBON,m_Data[19].ToString());
			info.SetValue(ManageMonthInfoList.INTWBONNGY,m_Data[20].ToString());

			info.SetValue(ManageMonthInfoList.OUTPERTOT,m_Data[21].ToString());
			info.SetValue(ManageMonthInfoList.OUTPERTOTBON,m_Data[22].ToString());
			info.SetValue(ManageMonthInfoList.OUTPERBONNGY,m_Data[23].ToString());

			// Slot 24 is the count from the STARTDATE-equals-visit query, and slot 25 is that
			// count as a percentage of slot 27.
			info.SetValue(ManageMonthInfoList.NEWPA,m_Data[24].ToString());
			info.SetValue(ManageMonthInfoList.RATENEWPA,m_Data[25].ToString());
			info.SetValue(ManageMonthInfoList.NEWINCNT,m_Data[26].ToString());

			info.SetValue(ManageMonthInfoList.TOOUTCNT,m_Data[27].ToString());
			info.SetValue(ManageMonthInfoList.TOINCNT,m_Data[28].ToString());
			info.SetValue(ManageMonthInfoList.TOTWCNT,m_Data[29].ToString());
			info.SetValue(ManageMonthInfoList.TOTOT,m_Data[30].ToString());

			info.SetValue(ManageMonthInfoList.YEOUTCNT,m_Data[31].ToString());
			info.SetValue(ManageMonthInfoList.YEINCNT,m_Data[32].ToString());
			info.SetValue(ManageMonthInfoList.YETWCNT,m_Data[33].ToString());
			info.SetValue(ManageMonthInfoList.YETOT,m_Data[34].ToString());
			info.SetValue(ManageMonthInfoList.YERATE,m_Data[35].ToString());

			info.SetValue(ManageMonthInfoList.BFOUTCNT,m_Data[36].ToString());
			info.SetValue(ManageMonthInfoList.BFINCNT,m_Data[37].ToString());
			info.SetValue(ManageMonthInfoList.BFTWCNT,m_Data[38].ToString());
			info.SetValue(ManageMonthInfoList.BFTOT,m_Data[39].ToString());
			info.SetValue(ManageMonthInfoList.BFRATE,m_Data[40].ToString());

			info.SetValue(ManageMonthInfoList.TMOUTCNT,m_Data[41].ToString());
			info.SetValue(ManageMonthInfoList.TMINCNT,m_Data[42].ToString());
			info.SetValue(ManageMonthInfoList.TMTWCNT,m_Data[43].ToString());
			info.SetValue(ManageMonthInfoList.TMTOT,m_Data[44].ToString());
			info.SetValue(ManageMonthInfoList.TMRATE,m_Data[45].ToString());

			info.SetValue(ManageMonthInfoList.LOUTCNT,m_Data[46].ToString());
			info.SetValue(ManageMonthInfoList.LINCNT,m_Data[47].ToString());
			info.SetValue(ManageMonthInfoList.LTCNT,m_Data[48].ToString());
			info.SetValue(ManageMonthInfoList.LTOT,m_Data[49].ToString());
			info.SetValue(ManageMonthInfoList.LRATE,m_Data[50].ToString());

			// The BHJ columns receive the CHOJAE 3 to 6 totals on their own. Those same totals are
			// also folded into the JAE columns above.
			info.SetValue(ManageMonthInfoList.BHJCNT,m_Data[51].ToString());
			info.SetValue(ManageMonthInfoList.BHJTOT,m_Data[52].ToString());
			info.SetValue(ManageMonthInfoList.BHJTOTBON,m_Data[53].ToString());
			info.SetValue(ManageMonthInfoList.BHJBONNGY,m_Data[54].ToString());

			// Overwrites the "0" placeholder that SetDataRow put in DAY with the start month as
			// yyyy-MM text.
			info.SetValue(ManageMonthInfoList.DAY, System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM"));
		}

		/// <summary>
		/// Builds a row with "0" in each listed column, so the row is complete when it is added.
		/// CombineQuery later replaces every one of these values, including DAY.
		/// </summary>
		private void SetDataRow()
		{
			DataRow aDataRow = m_ManageMonthInfoList.DataTable.NewRow();

			aDataRow[ManageMonthInfoList.CNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BONNGY.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.OUTCNT.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.CHOCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.CHOTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.CHOTOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.CHOBONNGY.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.JAECNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.JAETOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.JAETOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.JAEBONNGY.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.INMIDCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INMIDTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INMIDTOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INMIDBONNGY.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INTWCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INTWTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INTWTOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.INTWBONNGY.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.OUTPERTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.OUTPERTOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.OUTPERBONNGY.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.NEWPA.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.RATENEWPA.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.NEWINCNT.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.TOOUTCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TOINCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TOTWCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TOTOT.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.YEOUTCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.YEINCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.YETWCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.YETOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.YERATE.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.BFOUTCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BFINCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BFTWCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BFTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BFRATE.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.TMOUTCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TMINCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TMTWCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TMTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.TMRATE.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.DAY.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.LOUTCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.LINCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.LTCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.LTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.LRATE.ColumnName] = "0";

			aDataRow[ManageMonthInfoList.BHJCNT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BHJTOT.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BHJTOTBON.ColumnName] = "0";
			aDataRow[ManageMonthInfoList.BHJBONNGY.ColumnName] = "0";

			// The row enters the table here, before QueryComp runs any query. CombineQuery fetches
			// it back by index 0.
			m_ManageMonthInfoList.DataTable.Rows.Add(aDataRow);
		}

		/// <summary>
		/// Fills m_Data from a fixed sequence of aggregate queries, then derives totals, per-case
		/// averages and percentage comparisons. Every query is limited to doctors sharing the
		/// user's YOYANGNUM. Every query's text changes with YSRConnect.UsingPostgreSql: PostgreSQL
		/// uses COALESCE, CAST and quoted values, and the other engine uses ISNULL and CONVERT.
		/// </summary>
		private void QueryComp()
		{
			string aQuery = string.Empty;
			DataRow aDataRow;
			// Clearing first lets the += accumulation into slots 51-54 start from zero. It also
			// leaves at 0 any ratio whose guard fails on a repeated load.
			Array.Clear(m_Data, 0, m_Data.Length);
			#region 초진
			// Runs once for each CHOJAE value from 1 to 6 (i + 1). Value 1 fills slots 5-8, value
			// 2 fills slots 9-12, and values 3 to 6 are summed into slots 51-54.
			for(int i = 0; i < 6; i++)
			{
				aQuery = "SELECT COUNT(*) AS JSCNT, ";
				aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY, " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT,T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY, ");
				aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)), 0) AS TOTJINRYOBI, " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT,T.CHUNGGU)), 0) AS TOTJINRYOBI, ");
				aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)),0) AS BONNGY ");
				// TSUNABO is joined to JSO by WNO, both from the start year's tables. The year
				// comes from the table names and the month from aDuration.
				aQuery += " FROM dba.TSUNABO" + aStartYear + " T INNER JOIN dba.JSO" + aStartYear + " J ";
				aQuery += "ON T.WNO = J.WNO ";
				aQuery += "WHERE J.DOCTORUID IN ( ";
				aQuery += "SELECT USERID ";
				aQuery += "FROM dba.USERINFO ";
				aQuery += "WHERE YOYANGNUM = ( ";
				aQuery += "SELECT YOYANGNUM ";
				aQuery += "FROM dba.USERINFO ";
				aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aQuery += ") ";
				aQuery += ") ";
				// PostgreSQL compares CHOJAE to a quoted string and the other engine to a bare
				// number. For example, i = 2 gives CHOJAE 3.
				aQuery += "AND J.CHOJAE = " + (YSRConnect.UsingPostgreSql ? UBString.QuotedStr((i + 1).ToString()) : (i + 1).ToString()) + " ";
				aQuery += aDuration;
				aDataRow = GetDataRow(aQuery);
				if(i == 0)
				{
					m_Data[5] = System.Convert.ToDouble(aDataRow["JSCNT"]);
					m_Data[6] = System.Convert.ToDouble(aDataRow["MONEY"]);
					m_Data[7] = System.Convert.ToDouble(aDataRow["TOTJINRYOBI"]);
					m_Data[8] = System.Convert.ToDouble(aDataRow["BONNGY"]);
				}
				else if(i == 1)
				{
					m_Data[9] = System.Convert.ToDouble(aDataRow["JSCNT"]);
					m_Data[10] = System.Convert.ToDouble(aDataRow["MONEY"]);
					m_Data[11] = System.Convert.ToDouble(aDataRow["TOTJINRYOBI"]);
					m_Data[12] = System.Convert.ToDouble(aDataRow["BONNGY"]);
				}
				else
				{
					// CHOJAE 3 through 6 are accumulated with += into one group. That is why
					// m_Data is cleared at the top of this method.
					m_Data[51] += System.Convert.ToDouble(aDataRow["JSCNT"]);
					m_Data[52] += System.Convert.ToDouble(aDataRow["MONEY"]);
					m_Data[53] += System.Convert.ToDouble(aDataRow["TOTJINRYOBI"]);
					m_Data[54] += System.Convert.ToDouble(aDataRow["BONNGY"]);
				}
			}
			#endregion
			#region 입원
			// SECT 0 fills slots 13-16 and SECT 1 fills slots 17-20. The rows come from the start
			// year's TSUNABI joined to ADM by ADMNO.
			for(int i = 0; i < 2; i ++) // 0:입원 1: 통원
			{
				aQuery = "SELECT COUNT(*) AS JSCNT, ";
				aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY, " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY, ");
				aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT)), 0) AS TOTJINRYOBI, " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU)), 0) AS TOTJINRYOBI, ");
				aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONNGY as BIGINT)), 0) AS BONNGY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONNGY)), 0) AS BONNGY ");
				aQuery += "FROM dba.ADM A INNER JOIN dba.TSUNABI" + aStartYear + " T ";
				aQuery += "ON T.ADMNO = A.ADMNO ";
				aQuery += "WHERE A.DOCTORUID IN ( ";
				aQuery += "SELECT USERID ";
				aQuery += "FROM dba.USERINFO ";
				aQuery += "WHERE YOYANGNUM = ( ";
				aQuery += "SELECT YOYANGNUM ";
				aQuery += "FROM dba.USERINFO ";
				aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aQuery += ") ";
				aQuery += ") ";
				aQuery += "AND T.SECT = " + i + " ";
				// Keeps the same month number but tests it against the payment date.
				aQuery += aDuration.Replace("J.JSDATE","T.PAYDATE");
			
				aDataRow = GetDataRow(aQuery);

				if(i == 0)
				{
					m_Data[13] = System.Convert.ToDouble(aDataRow["JSCNT"]);
					m_Data[14] = System.Convert.ToDouble(aDataRow["MONEY"]);
					m_Data[15] = System.Convert.ToDouble(aDataRow["TOTJINRYOBI"]);
					m_Data[16] = System.Convert.ToDouble(aDataRow["BONNGY"]);
				}
				else
				{
					m_Data[17] = System.Convert.ToDouble(aDataRow["JSCNT"]);
					m_Data[18] = System.Convert.ToDouble(aDataRow["MONEY"]);
					m_Data[19] = System.Convert.ToDouble(aDataRow["TOTJINRYOBI"]);
					m_Data[20] = System.Convert.ToDouble(aDataRow["BONNGY"]);
				}
			}
			#endregion
			#region 신환 및 신환율 Query
			// Counts visits in the start month by patients whose STARTDATE equals the visit date,
			// in both JSO and JSI. UNION ALL keeps both one-row counts even when they are equal,
			// where UNION would merge them, and the outer SUM adds them.
			aQuery = "SELECT SUM(CNT) AS CNT FROM (";
			aQuery += "SELECT COUNT(*) AS CNT ";
			aQuery += "FROM dba.PATIENT1 P, dba.JSO" + aStartYear + " J ";
			aQuery += "WHERE P.CNO = J.CNO ";
			if(YSRConnect.UsingPostgreSql)
			{
				// Half-open range from the first of the start month to the first of the next
				// month. For month 12 of year Y the upper bound is month 1 of Y+1, because
				// AddMonths rolls the year.
				string PS_FD = System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-01");
				string PS_LD = System.Convert.ToDateTime(PS_FD).AddMonths(1).ToString("yyyy-MM-01");
				aQuery += "AND J.JSDATE >= " + UBString.QuotedStr(PS_FD) + " AND J.JSDATE < " + UBString.QuotedStr(PS_LD) + " ";
				aQuery += "AND P.STARTDATE >= " + UBString.QuotedStr(PS_FD) + " AND P.STARTDATE < " + UBString.QuotedStr(PS_LD);
			}
			else
			{
				// Compares year and month separately: YEAR on STARTDATE, then MONTH on STARTDATE
				// through Replace, then MONTH on JSDATE through aDuration.
				aQuery += "AND YEAR(P.STARTDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
				aQuery += aDuration.Replace("J.JSDATE","P.STARTDATE");
				aQuery += aDuration;
			}
			aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
			aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			// Counts only visits that fall on the patient's STARTDATE.
			aQuery += "AND J.JSDATE = P.STARTDATE ";
			aQuery += "UNION ALL ";
			aQuery += "SELECT COUNT(*) AS CNT ";
			// Second half of the union: the same filters applied to the JSI table for the start
			// year.
			aQuery += "FROM dba.PATIENT1 P, dba.JSI" + aStartYear + " J ";
			aQuery += "WHERE P.CNO = J.CNO ";
			if(YSRConnect.UsingPostgreSql)
			{
				string PS_FD = System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-01");
				string PS_LD = System.Convert.ToDateTime(PS_FD).AddMonths(1).ToString("yyyy-MM-01");
				aQuery += "AND J.JSDATE >= " + UBString.QuotedStr(PS_FD) + " AND J.JSDATE < " + UBString.QuotedStr(PS_LD) + " ";
				aQuery += "AND P.STARTDATE >= " + UBString.QuotedStr(PS_FD) + " AND P.STARTDATE < " + UBString.QuotedStr(PS_LD);
			}
			else
			{
				aQuery += "AND YEAR(P.STARTDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
				aQuery += aDuration.Replace("J.JSDATE","P.STARTDATE");
				aQuery += aDuration;
			}
			aQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
			aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			aQuery += "AND J.JSDATE = P.STARTDATE ";
			// Derived tables need an alias for the outer SELECT to be accepted.
			aQuery += ") AS B ";
			aDataRow = GetDataRow(aQuery);
			// The total of both halves goes to slot 24.
			m_Data[24] = System.Convert.ToDouble(aDataRow["CNT"]);
			#endregion

			for(int i = 0; i < 2; i++) // 입원 및 퇴원 // i == 0 입원 아니면 퇴원
			{
				// This admission and discharge count uses the same doctor filter as the per-period
				// counts further down.
				aQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				// IWDATE is used when i = 0 and TWDATE when i = 1, each limited to the start month
				// and year. ADM has no year suffix, so the year is filtered explicitly, unlike the
				// receipt queries.
				if(i == 0)
				{
					aQuery += "WHERE YEAR(IWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
					aQuery += "AND MONTH(IWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
				}
				else
				{
					aQuery += "WHERE YEAR(TWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
					aQuery += "AND MONTH(TWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
				}
				aQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

				aDataRow = GetDataRow(aQuery);
				if(i == 0)
				{
					// The admission count goes to both slot 26 and slot 28, which feed the
					// NEWINCNT and TOINCNT columns.
					m_Data[26] = m_Data[28] = System.Convert.ToDouble(aDataRow["CNT"]);
				}
				else
				{
					// The discharge count goes to slot 29, which feeds TOTWCNT.
					m_Data[29] = System.Convert.ToDouble(aDataRow["CNT"]);
				}
			}

			// Each pass fills one comparison period's receipt count, admissions, discharges and
			// money. Slots 31-34 are filled when i = 1, 36-39 when i = 2, 41-44 when i = 3
			// (averaged over three months) and 46-49 when i = 4.
			for(int i = 1; i <= 4; i++) // 1 : 전월 2 : 전전월, 3 : 전기, 4 : 전년 금액	
			{
				if(i == 3)
				{
					// Tests whether two months before the start falls in the previous year, which
					// happens for start months 1 and 2. In that case the three months span two
					// table years.
					if(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).Year != System.Convert.ToDateTime(m_Condi.StartDate).Year)
					{
						#region
						// Counts from Y-1 with a month at or after start-2 are added to counts
						// from Y with a month at or before the start. For example, start month 2
						// takes month 12 of Y-1 and months 1-2 of Y. Each inner row is already
						// non-null, so the outer SUM needs no COALESCE.
						aQuery = "SELECT SUM(CNT) AS CNT, ";
						aQuery += (YSRConnect.UsingPostgreSql ? "SUM(CAST(MONEY as BIGINT)) AS MONEY " : "SUM(CONVERT(BIGINT, MONEY)) AS MONEY ");
						aQuery += "FROM ( ";
						aQuery += "SELECT COUNT(*) AS CNT, ";
						aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						aQuery += " FROM dba.TSUNABO" + (aStartYear - 1) + " T INNER JOIN dba.JSO" + (aStartYear - 1) + " J ";
						aQuery += "ON T.WNO = J.WNO ";
						aQuery += "WHERE J.DOCTORUID IN ( ";
						aQuery += "SELECT USERID ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE YOYANGNUM = ( ";
						aQuery += "SELECT YOYANGNUM ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += "AND MONTH(J.JSDATE) >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).Month.ToString()) + " ";
						aQuery += "UNION ALL ";
						aQuery += "SELECT COUNT(*) AS CNT, ";
						aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY  as BIGINT) + CAST(T.CHUNGGU  as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						aQuery += " FROM dba.TSUNABO" + aStartYear + " T INNER JOIN dba.JSO" + aStartYear + " J ";
						aQuery += "ON T.WNO = J.WNO ";
						aQuery += "WHERE J.DOCTORUID IN ( ";
						aQuery += "SELECT USERID ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE YOYANGNUM = ( ";
						aQuery += "SELECT YOYANGNUM ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += "AND MONTH(J.JSDATE) <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
						aQuery += ") AS A ";
						#endregion
					}
					else
					{
						#region
						// Used when all three months are in one year: a single table with the
						// month between start-2 and the start. For example, start month 5 covers
						// months 3 to 5.
						aQuery = "SELECT COUNT(*) AS CNT, ";
						aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY  as BIGINT) + CAST(T.CHUNGGU  as BIGINT) + CAST(T.BONNGY  as BIGINT)), 0) AS MONEY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						aQuery += " FROM dba.TSUNABO" + aStartYear + " T INNER JOIN dba.JSO" + aStartYear + " J ";
						aQuery += "ON T.WNO = J.WNO ";
						aQuery += "WHERE J.DOCTORUID IN ( ";
						aQuery += "SELECT USERID ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE YOYANGNUM = ( ";
						aQuery += "SELECT YOYANGNUM ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += "AND MONTH(J.JSDATE) >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).Month.ToString()) + " ";
						aQuery += "AND MONTH(J.JSDATE) <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
						#endregion
					}
				}
				else if(i == 4)
				{
					// Same month as the start, read from the previous year's tables.
					aQuery ="SELECT COUNT(*) AS CNT, "; 
					aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
					aQuery += "FROM dba.TSUNABO" + (aStartYear - 1) + " T INNER JOIN dba.JSO" + (aStartYear - 1) + " J ";
					aQuery += "ON T.WNO = J.WNO ";
					aQuery += "WHERE J.DOCTORUID IN ( ";
					aQuery += "SELECT USERID ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE YOYANGNUM = ( ";
					aQuery += "SELECT YOYANGNUM ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += ") ";
					aQuery += ") ";
					aQuery += "AND MONTH(J.JSDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
				}
				else 
				{
					aQuery = "SELECT COUNT(*) AS CNT, ";
					aQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) +CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) +CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
					// The previous month (i = 1) lies in Y-1 only for a January start. Two months
					// back (i = 2) lies in Y-1 for a January or February start. The month itself
					// comes from AddMonths(-i), so February with i = 2 gives 12.
					if(i == 1 && System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString() == "1")
					{
						aQuery += "FROM dba.TSUNABO" + (aStartYear - 1) + " T INNER JOIN dba.JSO" + (aStartYear - 1) + " J ";
						aQuery += "ON T.WNO = J.WNO ";
					}
					else if(i == 2 && (System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString() == "1" || System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString() == "2"))
					{
						aQuery += "FROM dba.TSUNABO" + (aStartYear - 1) + " T INNER JOIN dba.JSO" + (aStartYear - 1) + " J ";
						aQuery += "ON T.WNO = J.WNO ";
					}
					else
					{
						aQuery += "FROM dba.TSUNABO" + aStartYear + " T INNER JOIN dba.JSO" + aStartYear + " J ";
						aQuery += "ON T.WNO = J.WNO ";
					}
					aQuery += "WHERE J.DOCTORUID IN ( ";
					aQuery += "SELECT USERID ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE YOYANGNUM = ( ";
					aQuery += "SELECT YOYANGNUM ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += ") ";
					aQuery += ") ";
					// Combined with the table choice above, this selects exactly one earlier
					// month.
					aQuery += "AND MONTH(J.JSDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-i).Month.ToString()) + " ";
				}
				aDataRow = GetDataRow(aQuery);
				// Slots 34, 39, 44 and 49 are assigned receipt MONEY here. The matching TSUNABI
				// money is added later in the same pass, so this assignment must come before that
				// addition.
				if(i == 1)
				{
					m_Data[31] = System.Convert.ToDouble(aDataRow["CNT"]);
					m_Data[34] = System.Convert.ToDouble(aDataRow["MONEY"]);
				}
				else if(i == 2)
				{
					m_Data[36] = System.Convert.ToDouble(aDataRow["CNT"]);
					m_Data[39] = System.Convert.ToDouble(aDataRow["MONEY"]);
				}
				else if(i == 3)
				{
					// Dividing by 3 turns the three-month total into a monthly average. For
					// example, 270 receipts give 90.
					m_Data[41] = System.Convert.ToDouble(aDataRow["CNT"]) / 3;
					m_Data[44] = System.Convert.ToDouble(aDataRow["MONEY"]) / 3;
				}
				else if(i == 4)
				{
					m_Data[46] = System.Convert.ToDouble(aDataRow["CNT"]);
					m_Data[49] = System.Convert.ToDouble(aDataRow["MONEY"]);
				}
				#region ## 입퇴원 건수
				// sDayCnt is the number of days in the start month. It builds that month's last
				// day as an upper bound: a 30-day month yields day 30 in the yyyy-MM- pattern.
				System.DateTime thisDate = System.Convert.ToDateTime(m_Condi.StartDate);
				int sDayCnt = System.DateTime.DaysInMonth(thisDate.Year, thisDate.Month);
				aQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				if(i == 3)
				{
					// For i = 3, admissions are counted over a date range from the first day of
					// the month two before the start to the last day of the start month. Because
					// full dates carry the year, this range also works across a year boundary.
					aQuery += "WHERE IWDATE >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).ToString("yyyy-MM-01")); 
					aQuery += "AND IWDATE <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-" + sDayCnt)); 

				}
				else if(i == 4)
				{
					// For i = 4 the year comes from AddYears(-1) and the month is unchanged.
					aQuery += "WHERE YEAR(IWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddYears(-1).Year.ToString());
					aQuery += "AND MONTH(IWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString());
				}
				else
				{
					// For i = 1 and 2, both year and month come from AddMonths(-i), so a January
					// start compares with month 12 of the year before.
					aQuery += "WHERE YEAR(IWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-i).Year.ToString());
					aQuery += "AND MONTH(IWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-i).Month.ToString());
				}
				aQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";

				aDataRow = GetDataRow(aQuery);

				if(i == 1)
				{
					m_Data[32] = System.Convert.ToDouble(aDataRow["CNT"]);
				}
				else if(i == 2)
				{
					m_Data[37] = System.Convert.ToDouble(aDataRow["CNT"]);
				}
				else if(i == 3)
				{
					// Averaged over three months, as the receipt counts are.
					m_Data[42] = System.Convert.ToDouble(aDataRow["CNT"]) / 3;
				}
				else if(i == 4)
				{
					m_Data[47]  = System.Convert.ToDouble(aDataRow["CNT"]);
				}

				// Discharges use TWDATE with the same period rules as the admissions above.
				aQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				if(i == 3)
				{
					aQuery += "WHERE TWDATE >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).ToString("yyyy-MM-01")); 
					aQuery += "AND TWDATE <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy-MM-" + sDayCnt)); 

				}
				else if(i == 4)
				{
					aQuery += "WHERE YEAR(TWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddYears(-1).Year.ToString());
					aQuery += "AND MONTH(TWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString());
				}
				else
				{
					aQuery += "WHERE YEAR(TWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-i).Year.ToString());
					aQuery += "AND MONTH(TWDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-i).Month.ToString());
				}
				aQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				aQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				

				aDataRow = GetDataRow(aQuery);
				if(i == 1)
				{
					m_Data[33] = System.Convert.ToDouble(aDataRow["CNT"]);
				}
				else if(i == 2)
				{
					m_Data[38] = System.Convert.ToDouble(aDataRow["CNT"]);
				}
				else if(i == 3)
				{
					// Averaged over three months, as the admission count is.
					m_Data[43] = System.Convert.ToDouble(aDataRow["CNT"]) / 3;
				}
				else if(i == 4)
				{
					m_Data[48]  = System.Convert.ToDouble(aDataRow["CNT"]);
				}
				#endregion
				
				#region ## 입원 금액
				// Money from TSUNABI joined to ADM by ADMNO, matched on the PAYDATE month. The
				// year-table choice follows the same rules as the receipt query in this pass.
				if(i == 3)
				{
					if(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).Year != System.Convert.ToDateTime(m_Condi.StartDate).Year)
					{
						// Sums the previous-year part and the current-year part of a three-month
						// span that crosses a year. Each inner SUM is wrapped in COALESCE or
						// ISNULL, so neither part is null.
						aQuery = (YSRConnect.UsingPostgreSql ? "SELECT SUM(CAST(MONEY as BIGINT)) AS MONEY " : "SELECT SUM(CONVERT(BIGINT, MONEY)) AS MONEY ");
						aQuery += "FROM ( ";
						aQuery += (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						aQuery += "FROM dba.TSUNABI" + (aStartYear-1) + " T INNER JOIN dba.ADM A ";
						aQuery += "ON T.ADMNO = A.ADMNO ";
						aQuery += "WHERE A.DOCTORUID IN ( ";
						aQuery += "SELECT USERID ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE YOYANGNUM = ( ";
						aQuery += "SELECT YOYANGNUM ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += "AND MONTH(T.PAYDATE) >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).Month.ToString()) + " ";
						aQuery += "UNION ALL ";
						aQuery += (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						aQuery += " FROM dba.TSUNABI" + aStartYear + " T INNER JOIN dba.ADM A ";
						aQuery += "ON T.ADMNO = A.ADMNO ";
						aQuery += "WHERE A.DOCTORUID IN ( ";
						aQuery += "SELECT USERID ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE YOYANGNUM = ( ";
						aQuery += "SELECT YOYANGNUM ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
						aQuery += ") AS A ";
					}
					else
					{
						// The three months lie in one year, so one TSUNABI table with a month
						// range is enough.
						aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
						aQuery += " FROM dba.TSUNABI" + aStartYear + " T INNER JOIN dba.ADM A ";
						aQuery += "ON T.ADMNO = A.ADMNO ";
						aQuery += "WHERE A.DOCTORUID IN ( ";
						aQuery += "SELECT USERID ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE YOYANGNUM = ( ";
						aQuery += "SELECT YOYANGNUM ";
						aQuery += " FROM dba.USERINFO ";
						aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
						aQuery += ") ";
						aQuery += ") ";
						aQuery += "AND MONTH(T.PAYDATE) >= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-2).Month.ToString()) + " ";
						aQuery += "AND MONTH(T.PAYDATE) <= " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
					}
				}
				else if(i == 4)
				{
					// Same month as the start, from the previous year's TSUNABI.
					aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
					aQuery += "FROM dba.TSUNABI" + (aStartYear-1) + " T INNER JOIN dba.ADM A ";
					aQuery += "ON T.ADMNO = A.ADMNO ";
					aQuery += "WHERE A.DOCTORUID IN ( ";
					aQuery += "SELECT USERID ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE YOYANGNUM = ( ";
					aQuery += "SELECT YOYANGNUM ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += ") ";
					aQuery += ") ";
					aQuery += "AND MONTH(T.PAYDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
				}
				else 
				{
					aQuery = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)), 0) AS MONEY " : "SELECT ISNULL(SUM(CONVERT(BIGINT, T.BONGY) + CONVERT(BIGINT, T.CHUNGGU) + CONVERT(BIGINT, T.BONNGY)), 0) AS MONEY ");
					// Year choice mirrors the receipt query: Y-1 for a January start with i = 1,
					// or for a January or February start with i = 2.
					if(i == 1 && System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString() == "1")
					{
						aQuery += "FROM dba.TSUNABI" + (aStartYear-1) + " T ";
					}
					else if(i == 2 && (System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString() == "1" || System.Convert.ToDateTime(m_Condi.StartDate).Month.ToString() == "2"))
					{
						aQuery += "FROM dba.TSUNABI" + (aStartYear-1) + " T ";
					}
					else
					{
						aQuery += "FROM dba.TSUNABI" + aStartYear + " T ";
					}
					// Every FROM variant above ends with the alias T only, so this shared join
					// text follows all of them.
					aQuery += " INNER JOIN dba.ADM A ";
					aQuery += "ON T.ADMNO = A.ADMNO ";
					aQuery += "WHERE A.DOCTORUID IN ( ";
					aQuery += "SELECT USERID ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE YOYANGNUM = ( ";
					aQuery += "SELECT YOYANGNUM ";
					aQuery += " FROM dba.USERINFO ";
					aQuery += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
					aQuery += ") ";
					aQuery += ") ";
					aQuery += "AND MONTH(T.PAYDATE) = " + UBString.QuotedStr(System.Convert.ToDateTime(m_Condi.StartDate).AddMonths(-i).Month.ToString()) + " ";
				}
				
				aDataRow = GetDataRow(aQuery);
				if(i == 1)
				{
					// Adds TSUNABI money to the receipt MONEY already in slot 34, making it the
					// combined total for the previous month.
					m_Data[34] = System.Convert.ToDouble(aDataRow["MONEY"]) +  m_Data[34];
				}
				else if(i == 2)
				{
					m_Data[39] = System.Convert.ToDouble(aDataRow["MONEY"]) +  m_Data[39];
				}
				else if(i == 3)
				{
					// Only the new part is divided by 3 here. Slot 44 already holds the averaged
					// receipt money.
					m_Data[44] = System.Convert.ToDouble(aDataRow["MONEY"]) / 3 +  m_Data[44];
				}
				else if(i == 4)
				{
					m_Data[49] = System.Convert.ToDouble(aDataRow["MONEY"]) +  m_Data[49];
				}
				#endregion
			}
			#region ## 보험협조 지원통계 
			// Folds CHOJAE 3 to 6 into the CHOJAE 2 group before any totals are derived. Slots
			// 9-12 then include them, while slots 51-54 keep them separately for the BHJ columns.
			m_Data[(9)] += m_Data[51];
			m_Data[(10)] += m_Data[52];
			m_Data[(11)] += m_Data[53];
			m_Data[(12)] += m_Data[54];

		
			// Slot 4 (also 27) is CHOJAE 1 plus the folded CHOJAE 2 count. Slot 0 adds both SECT
			// counts: for example, 200 + 100 gives 300, and with 30 and 20 the total is 350.
			m_Data[(4)] = m_Data[27] = m_Data[5] + m_Data[9];//총수납건수(입퇴원출력...)
			m_Data[(0)] = m_Data[4] + m_Data[13] + m_Data[17]; //수납건수합계
			// Slot 1 (also 30) sums MONEY across the four groups. Slot 30 is the numerator of
			// every comparison ratio below.
			m_Data[(1)] = m_Data[30] = m_Data[6] + m_Data[10] + m_Data[14] + m_Data[18]; //보험총액합계
			// TOTJINRYOBI summed across the same four groups.
			m_Data[(2)] = m_Data[7] + m_Data[11] + m_Data[15] + m_Data[19]; 
			// BONNGY summed across the same four groups.
			m_Data[(3)] = m_Data[8] + m_Data[12] + m_Data[16] + m_Data[20]; 
			//외래			
			if(m_Data[(4)] != 0)
			{
				// Per-case averages use the receipt groups only, divided by slot 4. For example,
				// MONEY of 900000 over 300 cases gives 3000. When slot 4 is 0, the guard leaves
				// slots 21-23 at 0 instead of letting the double division yield NaN or infinity.
				m_Data[(21)] = (m_Data[0 + 6] + m_Data[0 + 10]) / m_Data[(4)];
				m_Data[(22)] = (m_Data[0 + 7] + m_Data[0 + 11]) / m_Data[(4)];
				m_Data[(23)] = (m_Data[0 + 8] + m_Data[0 + 12]) / m_Data[(4)];
			}
			//신환
			if(m_Data[27] != 0 && m_Data[24] != 0)
			{
				// Percentage of new patients against receipt count. For example, 30 against 300
				// gives 10. The value stays 0 unless both inputs are nonzero.
				m_Data[(25)] = (m_Data[24] / m_Data[27]) * 100;
			}
			//전월
			if(m_Data[30] != 0 && m_Data[34] != 0)
			{
				// Current total as a percentage of the previous month's total. For example, 1500
				// against 1200 gives 125. A zero on either side leaves 0.
				m_Data[(35)] = (m_Data[30] / m_Data[34]) * 100;
			}
			//전전월
			if(m_Data[30] != 0 && m_Data[39] != 0)
			{
				// Same comparison against two months back, in slot 39.
				m_Data[(40)] = (m_Data[30] / m_Data[39]) * 100;
			}
			//전기
			if(m_Data[30] != 0 && m_Data[44] != 0)
			{
				// Compares against the three-month average in slot 44, so 100 means the current
				// month equals that average.
				m_Data[(45)] = (m_Data[30] / m_Data[44]) * 100;
			}
			//전년
			if(m_Data[30] != 0 && m_Data[49] != 0)
			{
				// Compares against the same month of the previous year, in slot 49.
				m_Data[(50)] = (m_Data[30] / m_Data[49]) * 100;
			}
			#endregion
		}

		/// <summary>
		/// Runs the query through YSRConnect.YSRExecuteFill into a table named PATIENT and returns
		/// the first row. Every query in QueryComp is an aggregate without GROUP BY, which yields
		/// exactly one row. A query that returned no rows would throw at Rows[0].
		/// </summary>
		private DataRow GetDataRow(string aQuery)
		{
			DataTable aTable = YSRConnect.YSRExecuteFill(aQuery,"PATIENT");
			return aTable.Rows[0];
		}

		#endregion
		#endregion

		#region 멤버변수
		string m_SubQuery = string.Empty;
		/// <summary>
		/// Name given to the DataSet created in InitDataValue.
		/// </summary>
		static string m_DataSetName = "ManageWeekInfoSet";
		#endregion
	}

}
