/*
 * Builds a one-row yearly summary for the year of the search condition's start date and shows it
 * in an ActiveReports viewer. ExecuteLoad calls LoadData, which clears the data set and runs
 * CombineQuery. CombineQuery first adds a row of "0" placeholders, then QueryComp runs a fixed
 * series of aggregate SQL queries that fill a 50-slot double array, and finally each slot is
 * copied into its own column of that row. Most queries read tables whose names end in the start
 * year or one of the two years before it, and every query keeps only rows whose DOCTORUID belongs
 * to a user sharing YOYANGNUM with the condition's user. ExecuteLoad then binds the filled table
 * to the report's fields and returns it.
 */
using System;
using System.Data;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 운영관리: 연간실적
	/// </summary>
	public class ManageYearManager
	{
		//멤버필드
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Supplies StartDate, whose year selects every table and date filter, and UserId, whose
		/// YOYANGNUM selects the doctors counted.
		/// </summary>
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Wraps the table inside m_DataSet. It holds the single result row that CombineQuery
		/// writes through GetItem(0).
		/// </summary>
		private ManageYearInfoList m_ManageYearInfoList;

		private DataSet m_DataSet;
		static private string m_DataSetName = "ManageWeekInfoSet";

		/// <summary>
		/// Appended to table names such as TSUNABO, JSO, TSUNABI and JSI so each query reads that
		/// year's tables. It is reduced by 1 or 2 for the prior-year figures.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// SQL year filter on J.JSDATE. It is used only in the new-patient query, once as is and
		/// once rewritten for P.STARTDATE.
		/// </summary>
		private string aDuration;

		/// <summary>
		/// Receives the report document in ExecuteLoad.
		/// </summary>
		private DataDynamics.ActiveReports.Viewer.Viewer m_View;

		/// <summary>
		/// QueryComp fills these slots by index and CombineQuery maps each index to one column, so
		/// the two methods must use the same index-to-column pairing.
		/// </summary>
		private double[] m_Data ;

		/// <summary>
		/// aStartYear and aDuration are computed once here, while QueryComp and CombineQuery read
		/// m_Condi.StartDate again directly. Both sources agree only while the condition's
		/// StartDate stays unchanged.
		/// </summary>
		public ManageYearManager(YSRStatSearchCondi aCondi, DataDynamics.ActiveReports.Viewer.Viewer aView)
		{
			m_Condi = aCondi;
			m_View    = aView;

			m_SubQuery = string.Empty;

			InitDataValue(); // 멤버초기화
		}
		public ManageYearInfoList ManageYearInfoList  
		{
			get
			{
				return m_ManageYearInfoList;
			}
		}
		#region Initialize

		public DataSet DataSet
		{
			get { return m_DataSet; }
		}
		
		/// <summary>
		/// This resets the 50 accumulator slots and works out the years from the search condition.
		/// Each manager keeps its own fields.
		/// </summary>
		private void InitDataValue()
		{
			m_DataSet       = new DataSet(m_DataSetName);
			// The list is built over the new data set, so both share the table that LoadData
			// clears.
			m_ManageYearInfoList = new ManageYearInfoList(m_DataSet);
			m_Data = new double[50];
			for (int i = 0; i < 50 ; i++ )
			{
				m_Data[i]=0.0;
			}
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
			// The year is compared as a string literal quoted by UBString.QuotedStr, not as a
			// number.
			aDuration = "AND YEAR(J.JSDATE) = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
		}

		#endregion

		#region 데이터읽기
		/// <summary>
		/// Returns the filled table, or an empty new DataTable when LoadData returns false, which
		/// happens only when m_DataSet is null. Each DataField below must match a column name in
		/// ManageYearInfoList's table. The columns for slots 41–44 get no report field here but are
		/// still in the returned table.
		/// </summary>
		public System.Data.DataTable ExecuteLoad()
		{
			System.Data.DataTable resultTable = new System.Data.DataTable();

			if (LoadData())
			{
				YSR.YSRPrint.rep_FStatReps_MNYearMain rep = new YSR.YSRPrint.rep_FStatReps_MNYearMain();
				DataDynamics.ActiveReports.ActiveReport ar = new DataDynamics.ActiveReports.ActiveReport();
				rep.DataSource = ManageYearInfoList.DataTable;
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
				rep.lblDay.DataField = "DAY";

				ar = rep;

				// The viewer is given the report's document before Run fills it.
				m_View.Document = ar.Document;

				ar.Run(true);
				resultTable = ManageYearInfoList.DataTable;
			}
			return resultTable;
		}

		/// <summary>
		/// Clearing the data set and the table before CombineQuery leaves the table empty, so
		/// SetDataRow's row becomes row 0, which is the row GetItem(0) writes to. Without the
		/// clear, a second run would write into the first run's row and leave the new row at its
		/// zeros.
		/// </summary>
		private bool LoadData()
		{
			if(m_DataSet != null)
			{
				m_DataSet.Clear();
				m_ManageYearInfoList.DataTable.Clear();
				CombineQuery();

				if (m_ManageYearInfoList.Count >= 0)
				{
					return true;
				}
				return false;
			}
			return false;
		}
		#endregion

		#region CombineQuery
		/// <summary>
		/// 연간 실적 보고서 데이터 셋 만들기
		/// </summary>
		private void CombineQuery()
		{
			// Order matters here: SetDataRow must add the row before GetItem(0) can find it, and
			// QueryComp must finish before any slot is copied.
			SetDataRow();
			QueryComp();

			UBDataRowInfo item = m_ManageYearInfoList.GetItem(0);

			// Each double is stored through ToString(), so the column receives text in the current
			// culture's number format, for example 1234.5 or 1234,5.
			item.SetValue(ManageYearInfoList.CNT, m_Data[0].ToString());	//환자 총 수(내원수) 
			item.SetValue(ManageYearInfoList.TOT, m_Data[1].ToString());	//진료비 총합(총진료비)
			item.SetValue(ManageYearInfoList.TOTBON, m_Data[2].ToString()); //본인부담금 총액
			item.SetValue(ManageYearInfoList.BONNGY, m_Data[3].ToString()); //본인부담금 환자납부
			item.SetValue(ManageYearInfoList.OUTCNT, m_Data[4].ToString()); //외래 환자 총 수
			item.SetValue(ManageYearInfoList.CHOCNT, m_Data[5].ToString()); //외래 초진 환자 총 수
			item.SetValue(ManageYearInfoList.CHOTOT, m_Data[6].ToString()); //외래 초진 진료비 총 합
			item.SetValue(ManageYearInfoList.CHOTOTBON, m_Data[7].ToString()); //외래 초진 본인부담금 총액
			item.SetValue(ManageYearInfoList.CHOBONNGY, m_Data[8].ToString()); //외래 초진 본인부담금 환자납부
			item.SetValue(ManageYearInfoList.JAECNT, m_Data[9].ToString()); //외래 재진 환자 총 수
			item.SetValue(ManageYearInfoList.JAETOT, m_Data[10].ToString()); //외래 재진 진료비 총 합
			item.SetValue(ManageYearInfoList.JAETOTBON, m_Data[11].ToString()); //외래 재진 본인부담금 총액
			item.SetValue(ManageYearInfoList.JAEBONNGY, m_Data[12].ToString()); //외래 재진 본인부담금 환자납부
			item.SetValue(ManageYearInfoList.INMIDCNT, m_Data[13].ToString()); //입원퇴원 환자 총 수
			item.SetValue(ManageYearInfoList.INMIDTOT, m_Data[14].ToString()); //입원퇴원 진료비 총 합
			item.SetValue(ManageYearInfoList.INMIDTOTBON, m_Data[15].ToString()); //입원퇴원 본인부담금 총액
			item.SetValue(ManageYearInfoList.INMIDBONNGY, m_Data[16].ToString()); //입원퇴원 본인부담금 환자납부
			item.SetValue(ManageYearInfoList.INTWCNT, m_Data[17].ToString()); //입원재원 환자 총 수
			item.SetValue(ManageYearInfoList.INTWTOT, m_Data[18].ToString()); //입원재원 진료비 총 합
			item.SetValue(ManageYearInfoList.INTWTOTBON, m_Data[19].ToString()); //입원재원 본인부담금 총액
			item.SetValue(ManageYearInfoList.INTWBONNGY, m_Data[20].ToString()); //입원재원 본인부담금 환자납부
			item.SetValue(ManageYearInfoList.OUTPERTOT, m_Data[21].ToString()); //외래환자 1인당 평균 진료비
			item.SetValue(ManageYearInfoList.OUTPERTOTBON, m_Data[22].ToString()); //외래환자 1인당 평균 본인부담금 총액
			item.SetValue(ManageYearInfoList.OUTPERBONNGY, m_Data[23].ToString()); //외래환자 1인당 평균 본인부담금 환자납부
			item.SetValue(ManageYearInfoList.NEWPA, m_Data[24].ToString()); //신규환자 총 수
			item.SetValue(ManageYearInfoList.RATENEWPA, m_Data[25].ToString()); //신규 환자 비율
			item.SetValue(ManageYearInfoList.NEWINCNT, m_Data[26].ToString()); //신환자 입원 환자 총수
			item.SetValue(ManageYearInfoList.TOOUTCNT, m_Data[27].ToString()); //총합계 외래 환자 수
			item.SetValue(ManageYearInfoList.TOINCNT, m_Data[28].ToString()); //총합계 입퇴원 환자 수
			item.SetValue(ManageYearInfoList.TOTWCNT, m_Data[29].ToString()); //총합계 입원재원 환자 수
			item.SetValue(ManageYearInfoList.TOTOT, m_Data[30].ToString()); //총합계 진료비 총합
			item.SetValue(ManageYearInfoList.YEOUTCNT, m_Data[31].ToString()); //연도별 외래환자 수
			item.SetValue(ManageYearInfoList.YEINCNT, m_Data[32].ToString()); //연도별 입원환자 수
			item.SetValue(ManageYearInfoList.YETWCNT, m_Data[33].ToString()); //연도별 재원환자 수
			item.SetValue(ManageYearInfoList.YETOT, m_Data[34].ToString()); //연도별 진료비 총합
			item.SetValue(ManageYearInfoList.YERATE, m_Data[35].ToString()); //연도별 총합계 증감 비
			item.SetValue(ManageYearInfoList.BFOUTCNT, m_Data[36].ToString()); //전년도 외래환자 수
			item.SetValue(ManageYearInfoList.BFINCNT, m_Data[37].ToString()); //전년도 입원퇴원 환자 수
			item.SetValue(ManageYearInfoList.BFTWCNT, m_Data[38].ToString()); //전년도 입원 재원 환자 수
			item.SetValue(ManageYearInfoList.BFTOT, m_Data[39].ToString()); //전년도 진료비 총합
			item.SetValue(ManageYearInfoList.BFRATE, m_Data[40].ToString()); //전년도 총합계 증감 비
	
	// Slots 41–44 hold the summed CHOJAE 3 to 6 groups. They get their own columns even though
	// QueryComp has also added them into slots 9–12.
	item.SetValue(ManageYearInfoList.BHJCNT, m_Data[41].ToString()); //외래 보험정산 환자 총 수
	item.SetValue(ManageYearInfoList.BHJTOT, m_Data[42].ToString()); //외래 보험정산 진료비 총 합
	item.SetValue(ManageYearInfoList.BHJTOTBON, m_Data[43].ToString()); //외래 보험정산 본인부담금 총액
	item.SetValue(ManageYearInfoList.BHJBONNGY, m_Data[44].ToString()); //외래 보험정산 본인부담금 환자납부

			// Overwrites the "0" placeholder with the four-digit start year.
			item.SetValue(ManageYearInfoList.DAY, Convert.ToDateTime(m_Condi.StartDate).ToString("yyyy")); //기간
		}
			
		/// <summary>
		/// 데이터 필드에 DataRow만들기
		/// </summary>
		private void SetDataRow()
		{
			// Every column that CombineQuery later sets starts as "0", so a column that is not
			// overwritten still shows zero. Exactly one row is added per run.
			DataRow row = m_ManageYearInfoList.DataTable.NewRow();

			row[ManageYearInfoList.CNT.ColumnName] = "0";
			row[ManageYearInfoList.TOT.ColumnName] = "0";
			row[ManageYearInfoList.TOTBON.ColumnName] = "0";
			row[ManageYearInfoList.BONNGY.ColumnName] = "0";

			row[ManageYearInfoList.OUTCNT.ColumnName] = "0";
			row[ManageYearInfoList.CHOCNT.ColumnName] = "0";
			row[ManageYearInfoList.CHOTOT.ColumnName] = "0";
			row[ManageYearInfoList.CHOTOTBON.ColumnName] = "0";
			row[ManageYearInfoList.CHOBONNGY.ColumnName] = "0";
			row[ManageYearInfoList.JAECNT.ColumnName] = "0";
			row[ManageYearInfoList.JAETOT.ColumnName] = "0";
			row[ManageYearInfoList.JAETOTBON.ColumnName] = "0";
			row[ManageYearInfoList.JAEBONNGY.ColumnName] = "0";

			row[ManageYearInfoList.INMIDCNT.ColumnName] = "0";
			row[ManageYearInfoList.INMIDTOT.ColumnName] = "0";
			row[ManageYearInfoList.INMIDTOTBON.ColumnName] = "0";
			row[ManageYearInfoList.INMIDBONNGY.ColumnName] = "0";
			row[ManageYearInfoList.INTWCNT.ColumnName] = "0";
			row[ManageYearInfoList.INTWTOT.ColumnName] = "0";
			row[ManageYearInfoList.INTWTOTBON.ColumnName] = "0";
			row[ManageYearInfoList.INTWBONNGY.ColumnName] = "0";

			row[ManageYearInfoList.OUTPERTOT.ColumnName] = "0";
			row[ManageYearInfoList.OUTPERTOTBON.ColumnName] = "0";
			row[ManageYearInfoList.OUTPERBONNGY.ColumnName] = "0";
			row[ManageYearInfoList.NEWPA.ColumnName] = "0";
			row[ManageYearInfoList.RATENEWPA.ColumnName] = "0";
			row[ManageYearInfoList.NEWINCNT.ColumnName] = "0";

			row[ManageYearInfoList.TOOUTCNT.ColumnName] = "0";
			row[ManageYearInfoList.TOINCNT.ColumnName] = "0";
			row[ManageYearInfoList.TOTWCNT.ColumnName] = "0";
			row[ManageYearInfoList.TOTOT.ColumnName] = "0";
			row[ManageYearInfoList.YEOUTCNT.ColumnName] = "0";
			row[ManageYearInfoList.YEINCNT.ColumnName] = "0";
			row[ManageYearInfoList.YETWCNT.ColumnName] = "0";
			row[ManageYearInfoList.YETOT.ColumnName] = "0";
			row[ManageYearInfoList.YERATE.ColumnName] = "0";
			row[ManageYearInfoList.BFOUTCNT.ColumnName] = "0";
			row[ManageYearInfoList.BFINCNT.ColumnName] = "0";
			row[ManageYearInfoList.BFTWCNT.ColumnName] = "0";
			row[ManageYearInfoList.BFTOT.ColumnName] = "0";
			row[ManageYearInfoList.BFRATE.ColumnName] = "0";

			row[ManageYearInfoList.BHJCNT.ColumnName] = "0";
			row[ManageYearInfoList.BHJTOT.ColumnName] = "0";
			row[ManageYearInfoList.BHJTOTBON.ColumnName] = "0";
			row[ManageYearInfoList.BHJBONNGY.ColumnName] = "0";

			row[ManageYearInfoList.DAY.ColumnName] = "0";
			m_ManageYearInfoList.DataTable.Rows.Add(row);
		}

		/// <summary>
		/// 데이터 출력
		/// </summary>
		private void QueryComp()
		{
			// Later steps read slots set by earlier queries. The totals at the end need slots 5–20
			// and 41–44, and the ratios need slots 24, 34 and 39. Each query is an aggregate
			// without GROUP BY, so GetDataRow always finds one row.
			string strQuery = string.Empty;
			DataRow drTbInfo;

			//////////////////////////////////////////////////////////////////////////
			// 외래 환자의 진료비 요약
			m_Data[41] = m_Data[42] = m_Data[43] = m_Data[44] = 0.0;
			// Pass i filters J.CHOJAE to i+1. Value 1 fills slots 5–8, value 2 fills slots 9–12,
			// and values 3 to 6 are summed into slots 41–44. MONEY adds BONGY, CHUNGGU and BONNGY,
			// while TOTJINRYOBI adds only BONGY and CHUNGGU.
			for (int i = 0 ; i < 6 ; i++)
			{
				strQuery = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(convert(BIGINT,T.BONGY) + convert(BIGINT,T.CHUNGGU) + convert(BIGINT,T.BONNGY)),0) AS MONEY, ");
				strQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT)+CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(convert(BIGINT,T.BONGY)+convert(BIGINT,T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(convert(BIGINT,T.BONNGY)),0) AS BONNGY ");
				strQuery += "FROM dba.TSUNABO" + aStartYear.ToString() +" T, dba.JSO" + aStartYear.ToString() +" J ";
				strQuery += "WHERE T.WNO = J.WNO ";
				// DOCTORUID may be any user whose YOYANGNUM equals that of m_Condi.UserId, so the
				// figures cover all such doctors, not only the given user.
				strQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				// The CHOJAE literal is quoted only under PostgreSQL.
				strQuery += "AND J.CHOJAE = " + (YSRConnect.UsingPostgreSql ? UBString.QuotedStr((i+1).ToString()) : (i+1).ToString()) + " ";
				drTbInfo = GetDataRow(strQuery);

				if (i == 0)
				{
					m_Data[5] = Convert.ToDouble(drTbInfo["JSCNT"]);
					m_Data[6] = Convert.ToDouble(drTbInfo["MONEY"]);
					m_Data[7] = Convert.ToDouble(drTbInfo["TOTJINRYOBI"]);
					m_Data[8] = Convert.ToDouble(drTbInfo["BONNGY"]);
				}
				else if (i == 1)
				{
					m_Data[9] = Convert.ToDouble(drTbInfo["JSCNT"]);
					m_Data[10] = Convert.ToDouble(drTbInfo["MONEY"]);
					m_Data[11] = Convert.ToDouble(drTbInfo["TOTJINRYOBI"]);
					m_Data[12] = Convert.ToDouble(drTbInfo["BONNGY"]);
				}
				else
				{
					// These slots use += and are zeroed just before this loop.
					m_Data[41] += Convert.ToDouble(drTbInfo["JSCNT"]);
					m_Data[42] += Convert.ToDouble(drTbInfo["MONEY"]);
					m_Data[43] += Convert.ToDouble(drTbInfo["TOTJINRYOBI"]);
					m_Data[44] += Convert.ToDouble(drTbInfo["BONNGY"]);
				}
			}

			//////////////////////////////////////////////////////////////////////////
			// 입원 환자의 진료비 요약
			for (int i = 0 ; i < 2 ; i++)
			{
				// Inpatient pass: T.SECT 0 fills slots 13–16 and SECT 1 fills slots 17–20. ADM is
				// joined through ADMNO only to apply the doctor filter, and no date filter applies
				// beyond the year in the TSUNABI table name.
				strQuery = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS JSCNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)),0) AS MONEY, " : "SELECT COUNT(*) AS JSCNT, ISNULL(SUM(convert(BIGINT,T.BONGY) + convert(BIGINT,T.CHUNGGU) + convert(BIGINT,T.BONNGY)),0) AS MONEY, ");
				strQuery += (YSRConnect.UsingPostgreSql ? "COALESCE(SUM(CAST(T.BONGY as BIGINT)+CAST(T.CHUNGGU as BIGINT)),0) AS TOTJINRYOBI, COALESCE(SUM(CAST(T.BONNGY as BIGINT)),0) AS BONNGY " : "ISNULL(SUM(convert(BIGINT,T.BONGY)+convert(BIGINT,T.CHUNGGU)),0) AS TOTJINRYOBI, ISNULL(SUM(convert(BIGINT,T.BONNGY)),0) AS BONNGY ");
				strQuery += "FROM dba.TSUNABI" + aStartYear.ToString() +" T, dba.ADM A ";
				strQuery += "WHERE T.ADMNO = A.ADMNO ";
				strQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				strQuery += "AND T.SECT = " + i + " ";
				drTbInfo = GetDataRow(strQuery);

				if (i == 0)
				{
					m_Data[13] = Convert.ToDouble(drTbInfo["JSCNT"]);
					m_Data[14] = Convert.ToDouble(drTbInfo["MONEY"]);
					m_Data[15] = Convert.ToDouble(drTbInfo["TOTJINRYOBI"]);
					m_Data[16] = Convert.ToDouble(drTbInfo["BONNGY"]);
				}
				else
				{
					m_Data[17] = Convert.ToDouble(drTbInfo["JSCNT"]);
					m_Data[18] = Convert.ToDouble(drTbInfo["MONEY"]);
					m_Data[19] = Convert.ToDouble(drTbInfo["TOTJINRYOBI"]);
					m_Data[20] = Convert.ToDouble(drTbInfo["BONNGY"]);
				}
			}

			// Computes the new-patient count for slot 24. The outpatient (JSO) and inpatient (JSI)
			// halves each count rows where J.JSDATE equals P.STARTDATE and both dates fall in the
			// start year. UNION ALL keeps both counts even when they are equal, so SUM adds them;
			// for example, 25 and 5 give 30.
			strQuery = "SELECT SUM(CNT) AS CNT FROM (";
			strQuery += "SELECT COUNT(*) AS CNT ";
			strQuery += "FROM dba.PATIENT1 P, dba.JSO" + aStartYear.ToString() +" J ";
			strQuery += "WHERE P.CNO = J.CNO ";
			strQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
			strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			// Replace turns aDuration into the same year test on P.STARTDATE, and the unchanged
			// aDuration on the next line adds the test on J.JSDATE.
			strQuery += aDuration.Replace("J.JSDATE","P.STARTDATE");
			strQuery += aDuration;
			strQuery += "AND J.JSDATE = P.STARTDATE ";
			strQuery += "UNION ALL ";
			strQuery += "SELECT COUNT(*) AS CNT ";
			strQuery += "FROM dba.PATIENT1 P, dba.JSI" + aStartYear.ToString() +" J ";
			strQuery += "WHERE P.CNO = J.CNO ";
			strQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
			strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			strQuery += aDuration.Replace("J.JSDATE","P.STARTDATE");
			strQuery += aDuration;
			strQuery += "AND J.JSDATE = P.STARTDATE ";
			strQuery += ") AS B ";
			drTbInfo = GetDataRow(strQuery);
			m_Data[24] = Convert.ToDouble(drTbInfo["CNT"]);

			// Counts ADM rows whose IWDATE year (i = 0) or TWDATE year (i = 1) is the start year.
			for (int i = 0 ; i < 2 ; i++)
			{
				strQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				if (i == 0)
					strQuery += "WHERE YEAR(IWDATE) = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
				else
					strQuery += "WHERE YEAR(TWDATE) = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Year.ToString()) + " ";
				strQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = ?)) ";
				// UserId is passed to YSRExecuteFill as a separate argument alongside the ? in the
				// text instead of being quoted in. This call also bypasses GetDataRow.
				drTbInfo = YSRConnect.YSRExecuteFill(strQuery, "PATIENT", m_Condi.UserId).Rows[0];

				// The count of admissions goes into both slot 26 and slot 28. These two ADM counts
				// use the same doctor filter as the prior-year counts further down.
				if (i == 0)
					m_Data[26] = m_Data[28] = Convert.ToDouble(drTbInfo["CNT"]);
				else
					m_Data[29] = Convert.ToDouble(drTbInfo["CNT"]);
			}

			// Prior-year pass: i = 1 reads the year before the start year into slots 31–34, and i
			// = 2 reads the year before that into slots 36–39. The outpatient query has no CHOJAE
			// filter, so it counts every group.
			for (int i = 1 ; i <= 2 ; i++)
			{
				strQuery = (YSRConnect.UsingPostgreSql ? "SELECT COUNT(*) AS CNT, COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)) ,0) AS MONEY " : "SELECT COUNT(*) AS CNT, ISNULL(SUM(convert(BIGINT,T.BONGY) + convert(BIGINT,T.CHUNGGU) + convert(BIGINT,T.BONNGY)) ,0) AS MONEY ");
				strQuery += "FROM dba.TSUNABO" + Convert.ToString(Convert.ToInt32(aStartYear)-i) +" T, dba.JSO"+ Convert.ToString(Convert.ToInt32(aStartYear)-i) +" J ";
				strQuery += "WHERE T.WNO = J.WNO ";
				strQuery += "AND J.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				drTbInfo = GetDataRow(strQuery);

				if (i == 1)
				{
					m_Data[31] =  Convert.ToDouble(drTbInfo["CNT"]);
					m_Data[34] = Convert.ToDouble(drTbInfo["MONEY"]);
				}
				else if (i == 2)
				{
					m_Data[36] = Convert.ToDouble(drTbInfo["CNT"]);
					m_Data[39] = Convert.ToDouble(drTbInfo["MONEY"]);
				}

				// The IWDATE count for year minus i goes to slot 32 or 37, and the TWDATE count
				// below goes to slot 33 or 38.
				strQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				strQuery += "WHERE YEAR(IWDATE) = " + UBString.QuotedStr((Convert.ToDateTime(m_Condi.StartDate).AddYears(-i).Year).ToString());
				strQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				drTbInfo = GetDataRow(strQuery);

				if (i == 1)
				{
					m_Data[32] = Convert.ToDouble(drTbInfo["CNT"]);
				}
				else if (i == 2)
				{
					m_Data[37] = Convert.ToDouble(drTbInfo["CNT"]);
				}

				strQuery = "SELECT COUNT(*) AS CNT FROM dba.ADM ";
				strQuery += "WHERE YEAR(TWDATE) = " + UBString.QuotedStr((Convert.ToDateTime(m_Condi.StartDate).AddYears(-i).Year).ToString());
				strQuery += "AND DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				drTbInfo = GetDataRow(strQuery);

				if (i == 1)
				{
					m_Data[33] = Convert.ToDouble(drTbInfo["CNT"]);
				}
				else if (i == 2)
				{
					m_Data[38] = Convert.ToDouble(drTbInfo["CNT"]);
				}

				// This year's inpatient MONEY is added onto the outpatient MONEY already stored in
				// slot 34 or 39, so those slots end up holding the combined total for that year.
				// The first query of the pass must run before this addition.
				strQuery = (YSRConnect.UsingPostgreSql ? "SELECT COALESCE(SUM(CAST(T.BONGY as BIGINT) + CAST(T.CHUNGGU as BIGINT) + CAST(T.BONNGY as BIGINT)) ,0) AS MONEY " : "SELECT ISNULL(SUM(convert(BIGINT,T.BONGY) + convert(BIGINT,T.CHUNGGU) + convert(BIGINT,T.BONNGY)) ,0) AS MONEY ");
				strQuery += "FROM dba.TSUNABI" + Convert.ToString(Convert.ToInt32(aStartYear)-i) +" T, dba.ADM A ";
				strQuery += "WHERE T.ADMNO = A.ADMNO ";
				strQuery += "AND A.DOCTORUID IN(SELECT USERID FROM dba.USERINFO ";
				strQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM dba.USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
				drTbInfo = GetDataRow(strQuery);

				if (i == 1)
				{
					m_Data[34] =  Convert.ToDouble(drTbInfo["MONEY"]) + m_Data[34];
				}
				else if (i == 2)
				{
					m_Data[39] = Convert.ToDouble(drTbInfo["MONEY"]) + m_Data[39];
				}
			}

			// Folds the CHOJAE 3 to 6 totals into slots 9–12 once the loops are done, while slots
			// 41–44 keep their separate values. For example, slot 9 = 100 and slot 41 = 20 give
			// 120.
			m_Data[9] = m_Data[9] + m_Data[41];
	                      m_Data[10] = m_Data[10] + m_Data[42];
	                            m_Data[11] = m_Data[11] + m_Data[43];
	                                 m_Data[12] = m_Data[12] + m_Data[44];

			// Slot 4, copied to slot 27, is the outpatient count 5 + 9. Slot 0 adds the inpatient
			// counts 13 and 17. Slot 1, copied to slot 30, sums the MONEY slots 6, 10, 14 and 18.
			// Slots 2 and 3 sum the TOTJINRYOBI slots and the BONNGY slots.
			m_Data[4] = m_Data[27] = m_Data[5] + m_Data[9];
			m_Data[0] = m_Data[4] + m_Data[13] + m_Data[17];
			m_Data[1] = m_Data[30] = m_Data[6] + m_Data[10] + m_Data[14] + m_Data[18];
			m_Data[2] = m_Data[7] + m_Data[11] + m_Data[15] +  m_Data[19];
			m_Data[3] = m_Data[8] + m_Data[12] + m_Data[16] + m_Data[20];
			
			// The per-patient averages divide by slot 4 only when it is nonzero; otherwise slots
			// 21–23 are left as they are. For example, slots 6 + 10 = 6,000,000 over slot 4 = 300
			// gives 20,000.
			if (m_Data[4] != 0)
			{
				m_Data[21] = (m_Data[6]+m_Data[10]) / m_Data[4];
				m_Data[22] = (m_Data[7]+m_Data[11]) / m_Data[4];
				m_Data[23] = (m_Data[8]+m_Data[12]) / m_Data[4];
			}
			// Slot 25 is new patients as a percentage of the outpatient count. For example, slot
			// 24 = 30 and slot 27 = 200 give 15.
			if (m_Data[27] != 0 && m_Data[24] != 0)
				m_Data[25] = (m_Data[24] / m_Data[27]) * 100;

			// Slots 35 and 40 are the current total in slot 30 as a percentage of the total one
			// year earlier (slot 34) and two years earlier (slot 39). For example, 1,200,000 over
			// 1,000,000 gives 120.
			if (m_Data[30] != 0 && m_Data[34] != 0)
				m_Data[35] = (m_Data[30]/m_Data[34]) * 100;
	
			if (m_Data[30] != 0 && m_Data[39] != 0)
				m_Data[40] = (m_Data[30]/m_Data[39]) * 100;
		}

		/// <summary>
		/// Fills a table named PATIENT and returns its first row. Rows[0] throws when a query
		/// returns no rows, which the aggregate queries here do not do.
		/// </summary>
		private DataRow GetDataRow(String aQuery)
		{
			DataTable resultTable = new DataTable("PATIENT");

			resultTable =   YSRConnect.YSRExecuteFill(aQuery, resultTable.TableName);
			return resultTable.Rows[0];
		}
		#endregion
	}
}
