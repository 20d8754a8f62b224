/*
 * Builds SQL for a claims statistics search grouped by disease, runs it into a DataSet, and binds
 * the result to a C1FlexGrid with captions, permission-based visibility and saved column widths.
 * The constructors store the search condition and the grid, then call InitDataValue. InitDataValue
 * resolves the settings INI path, creates the DataSet and its ChungguDis2InfoList, fixes the month
 * WHERE clause, and turns an optional "code|name" sub-query into SQL filter text. ExecuteLoad
 * formats the per-disease summary columns, and ExecuteLoadSub formats the per-patient columns.
 * Both call LoadData, which picks its query by whether m_SubQuery is empty and rewrites AddVal1
 * and AddVal2 in the shared condition object from display text to numeric codes.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.FStatSearchCls;


namespace NorlaDor.YSR.FStatSearchCls
{
	// 질병(청구) 데이터셋 구축

	/// <summary>
	/// ChungguDis2 요약 리스트 관리
	/// </summary>
	public class ChungguDis2Manager
	{
		#region 선언영역
		/// <summary>
		/// These fields belong to each instance, so every manager keeps its own grid, condition,
		/// filter and duration.
		/// </summary>
		private string m_SubQuery = string.Empty;
		private string m_Filter = string.Empty;
		/// <summary>
		/// Static, so every instance names its DataSet the same way.
		/// </summary>
		private static string m_DataSetName = "CgDis2InfoSet";

		/// <summary>
		/// Created once in InitDataValue around m_DataSet. It is cleared and refilled on each
		/// LoadData, so the same table object stays bound to the grid across loads.
		/// </summary>
		private ChungguDis2InfoList m_ChungguDis2InfoList;
		private DataSet m_DataSet;
		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;

		/// <summary>
		/// Only the start year is passed to YSRBohumTable, so it picks which yearly tables are
		/// queried.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// Holds the leading "WHERE ..." clause that LoadData splices in right after the joins,
		/// before any "AND" conditions.
		/// </summary>
		private string aDuration;
		/// <summary>
		/// Path of the INI file that holds saved column widths; it is also handed to
		/// ChungguDis2InfoList.
		/// </summary>
		private string m_IniFile = string.Empty;
		#endregion

		#region 생성자 함수(2);
		/// <summary>
		/// 생성자 함수(1)
		/// </summary>
		/// <param name="aCondi"></param>
		/// <param name="aGrid"></param>
		/// <param name="aFilter"></param>
		public ChungguDis2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			// m_SubQuery stays empty here, so LoadData builds the per-disease summary query.
			m_Condi = aCondi;
			m_Grid = aGrid;

			m_SubQuery = string.Empty;
			m_Filter = string.Empty;
			
			InitDataValue();
		}

		/// <summary>
		/// 생성자 함수(2)
		/// </summary>
		/// <param name="aCondi"></param>
		/// <param name="aGrid"></param>
		/// <param name="aSubQuery"></param>
		/// <param name="aFilter"></param>
		public ChungguDis2Manager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;

			// aSubQuery is expected as "code|name"; InitDataValue rewrites it into SQL conditions.
			// A non-empty value switches LoadData to the per-patient query.
			m_SubQuery = aSubQuery;
			m_Filter = aFilter;
			
			// Must run after m_Condi is set, because it reads the condition's dates and duration.
			InitDataValue();
		}
		#endregion

		#region 프로퍼티

		/// <summary>
		/// ChungguDis2 요약 리스트를 읽어옴
		/// </summary>
		public ChungguDis2InfoList ChungguDis2InfoList
		{
			get { return m_ChungguDis2InfoList; }
		}

		/// <summary>
		/// 데이타 셋을 읽어옴
		/// </summary>
		public DataSet DataSet
		{
			get { return m_DataSet; }
		}
		#endregion

		/// <summary>
		/// 데이터 설정 값 프로그램 기본 값 세팅
		/// </summary>
		private void InitDataValue()
		{
			#region Common Initialize
			// Takes the folder above the startup folder. For example, "C:\A\bin" gives lastCharPos
			// 4, Remove keeps "C:\A\", and the result is "C:\A\windows\FStat_C.ini". With no
			// backslash, lastCharPos is -1, the whole string is removed, and the path becomes
			// relative.
			int lastCharPos = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length); 
			m_IniFile = Application.StartupPath.Remove(lastCharPos + 1, Application.StartupPath.Length - lastCharPos - 1);
			m_IniFile += @"windows\FStat_C.ini";
			#endregion

			#region Common Initialize 2
            // The DataSet must exist before the list is built, because the list receives it.
            m_DataSet       = new DataSet(m_DataSetName);

			m_ChungguDis2InfoList = new ChungguDis2InfoList(m_DataSet, m_Condi, m_IniFile);

			// Convert.ToDateTime throws FormatException if StartDate or EndDate is not a parseable
			// date.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// Year mode matches all twelve JRMM values, so it covers the whole year of StartDate.
			// Other durations match only StartDate's month, e.g. 2023-05-10 gives JRMM = '5'.
			if (m_Condi.Duration == enDuration.년)
			{
				aDuration = "WHERE BMNOR.JRMM IN (1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12) ";
			}
			else
			{
				aDuration = "WHERE BMNOR.JRMM = " + NorlaDor.YSR.YSRComClass.UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
			}

			if (m_SubQuery != string.Empty)
			{
				// "J20|name" gives splitTemp {"J20","name"}, and each part is passed through
				// UBString.QuotedStr into SCODE and KNAME conditions. Parts after the second are
				// ignored. Input without '|' makes splitTemp[1] throw IndexOutOfRangeException.
				string[] splitTemp = m_SubQuery.Split(new char[]{'|'});

				// The placeholder column names SCODE and KNAME are rewritten to DC.DISCODE and
				// DC.KNAME when LoadData appends this text.
				m_SubQuery = "AND SCODE = " + UBString.QuotedStr(splitTemp[0]) + " ";
				m_SubQuery += "AND KNAME = " + UBString.QuotedStr(splitTemp[1]) + " ";
				m_Filter = string.Empty;
			}
			#endregion
		}

		/// <summary>
		/// 데이터 Set 기본 값 세팅
		/// </summary>
		public DataTable ExecuteLoad()
		{
			DataTable mDt = new DataTable();
			DataTable dt = new DataTable();

			string sTemp;
			int nTemp;

			// When LoadData returns false, mDt stays a new empty table, so the caption loop and
			// the width loop below both do nothing.
			if (LoadData())
			{
				m_Grid.DataSource = DataSet;
				// DataMember selects the list's table inside the bound DataSet.
				m_Grid.DataMember = ChungguDis2InfoList.DataTable.TableName;

				#region 컬럼 캡션/권한세팅
				mDt = ChungguDis2InfoList.DataTable;

				// The returned rows carry COL and AUTH. A listed column is shown only when some
				// row names it with AUTH "1".
				dt = YSRQueryCom.GetColumnAuth(m_Condi);

				if (mDt.Columns.Count > 0)
				{
					for (int i=0; i<mDt.Columns.Count; i++)
					{
						DataColumn column = mDt.Columns[i];

						// Grid columns are matched to data columns by position i, not by name.
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = column.Caption;
						// Every column starts hidden, so a column absent from the list below, or
						// lacking permission, never shows.
						m_Grid.Cols[i].Visible = false;

						// Chungsu 나 Count 값
						if (column.ColumnName == ChungguDis2InfoList.SUMJINRYOBI.ColumnName || 
							column.ColumnName == ChungguDis2InfoList.AVGJRBCNT.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

						if ((column.ColumnName == ChungguDis2InfoList.KNAME.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.SCODE.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.PACNT.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.SUMJINRYOBI.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.AVGOPDCNT.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.AVGJRBCNT.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.AVGJRDCNT.ColumnName))
						{
							for (int k=0; k<dt.Rows.Count; k++)
							{
								DataRow row = dt.Rows[k];
								
								if (row["AUTH"].ToString() == "1" && 
									row["COL"].ToString() == column.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
				#endregion
			}

			#region Convert Saved Col-Width to Setting
			sTemp		= string.Empty;
			nTemp		= 0;

			StringBuilder returnedValue   = new StringBuilder(512);

			// Reads the key "<StatId>_WIDTH" from section [TwoGrid]. "NoData" comes back when the
			// key or the file is missing, and then the saved widths are skipped.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString()+"_WIDTH",  
											"NoData", returnedValue, 512,  m_IniFile);  

			sTemp = returnedValue.ToString();
			if(sTemp!="NoData" && sTemp.Trim()!="")
			{
				// The value is a space-separated width list. "80 120 60" sets 80, then 120, then
				// 60. When there are more columns than widths, sTemp stays "60" and each remaining
				// column also gets 60. A non-numeric entry makes Convert.ToInt32 throw
				// FormatException.
				for(int i=0; i<mDt.Columns.Count; i++)
				{
					int nBlankNowPos = sTemp.IndexOf(" ",0,sTemp.Length);
					if( nBlankNowPos != -1)
					{
						nTemp = Convert.ToInt32(sTemp.Substring(0, nBlankNowPos));
						sTemp = sTemp.Remove(0,nBlankNowPos).Trim();
					}
					else
					{
						nTemp = Convert.ToInt32(sTemp);
					}

					m_Grid.Cols[i].Width = nTemp;
				}
			}

			#endregion

			// Looks the KNAME column up by name and highlights it. This runs even when LoadData
			// returned false.
			m_Grid.Cols[ChungguDis2InfoList.KNAME.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[ChungguDis2InfoList.KNAME.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

			return mDt;
		}

		/// <summary>
		/// 데이터 Set 기본 값 세팅 (하위그리드)
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable mDt = new DataTable();
			DataTable dt = new DataTable();

			// Unlike ExecuteLoad, the width restore here runs only when LoadData succeeds.
			if (LoadData())
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = ChungguDis2InfoList.DataTable.TableName;

				#region 컬럼 캡션/권한세팅
				mDt = ChungguDis2InfoList.DataTable;

				dt = YSRQueryCom.GetColumnAuth(m_Condi);

				if (mDt.Columns.Count > 0)
				{
					for (int i=0; i<mDt.Columns.Count; i++)
					{
						DataColumn column = mDt.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = column.Caption;
						m_Grid.Cols[i].Visible = false;

						// Chungsu 나 count 값
						if (column.ColumnName == ChungguDis2InfoList.JINRYOBI.ColumnName || 
							column.ColumnName == ChungguDis2InfoList.CHUNGGU.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.AVGJRBJSCNT.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

						if ((column.ColumnName == ChungguDis2InfoList.CNO.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.PATIENT.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.JINRYOBI.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.CHUNGGU.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.JSCNT.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.JINRYODAY.ColumnName ||
							column.ColumnName == ChungguDis2InfoList.AVGJRBJSCNT.ColumnName))
						{
							for (int k=0; k<dt.Rows.Count; k++)
							{
								DataRow row = dt.Rows[k];
								
								if (row["AUTH"].ToString() == "1" && 
									row["COL"].ToString() == column.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;
									break;
								}
							}
						}
					}
				}
				#endregion

				#region Convert Saved Col-Width to Setting
				string sTemp		= string.Empty;
				int nTemp		= 0;

				StringBuilder returnedValue   = new StringBuilder(512);

				// Uses the same INI key as ExecuteLoad, so both grids share one saved width list
				// per StatId.
				CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString()+"_WIDTH",  
					"NoData", returnedValue, 512,  m_IniFile);  

				sTemp = returnedValue.ToString();
				if(sTemp!="NoData" && sTemp.Trim()!="")
				{
					for(int i=0; i<mDt.Columns.Count; i++)
					{
						int nBlankNowPos = sTemp.IndexOf(" ",0,sTemp.Length);
						if( nBlankNowPos != -1)
						{
							nTemp = Convert.ToInt32(sTemp.Substring(0, nBlankNowPos));
							sTemp = sTemp.Remove(0,nBlankNowPos).Trim();
						}
						else
						{
							nTemp = Convert.ToInt32(sTemp);
						}

						m_Grid.Cols[i].Width = nTemp;
					}
				}

				#endregion
			}
			return mDt;
		}

		/// <summary>
		/// 데이터 로드
		/// </summary>
		private bool LoadData()
		{
			// Starts null; C# string += treats null as empty, so the first append needs no special
			// case.
			string mstrSql=null;

			if (m_DataSet != null)
			{
				#region Condition Switch

				#region 주상병
				// Rewrites the shared condition object in place. On a later call AddVal1 already
				// holds "0" or "1", no branch matches, and the value is kept.
				if (m_Condi.AddVal1 == "주상병")
				{
					m_Condi.AddVal1 = "0";
				}
				else if (m_Condi.AddVal1 == "상병")
				{
					m_Condi.AddVal1 = "1";								
				}
				#endregion

				#region 외입원 구분
				// Values that match no case stay unchanged. A non-numeric leftover makes the later
				// Convert.ToInt32 throw FormatException.
				switch(m_Condi.AddVal2)
				{
					case "보험외래":		
						m_Condi.AddVal2 = "0";
						break;

					case "보호외래":			
						m_Condi.AddVal2 = "1";
						break;

					case "보험입원":		
						m_Condi.AddVal2 = "2";
						break;

					case "보호입원":			
						m_Condi.AddVal2 = "3";
						break;

					case "산재전체":			
						m_Condi.AddVal2 = "4";
						break;

					case "산재외래":
						m_Condi.AddVal2 = "5";
						break;

					case "산재입원":
						m_Condi.AddVal2 = "6";
						break;

					case "자동차보험":
						m_Condi.AddVal2 = "7";
						break;
				}
				#endregion

				#region 월일 조건
				string mstrNormalTable = string.Empty;
				string mstrDisTable = string.Empty;

				// 정신과 선행등록 여부
				bool bPsy = false;
				// When true, codes "1" and "3" get a second SELECT over the CGJ tables, joined by
				// UNION ALL.
				bPsy = YSRBohumTable.GetPsy();							// 정신과 선행등록 DATA 유/무 CHECK

				// Number of SELECT blocks the loops emit. It is raised to 2 on the first pass when
				// the psychiatric tables apply.
				int nInN = 1
				;
				#endregion

				#region 1) 조건 : 상세
				if (m_SubQuery != string.Empty)
				{
					// Table names depend on the start year, the numeric care-type code and the
					// user.
					mstrNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(),Convert.ToInt32(m_Condi.AddVal2), m_Condi.UserId);
					mstrDisTable = YSRBohumTable.CGDisTable(aStartYear.ToString(),Convert.ToInt32(m_Condi.AddVal2), m_Condi.UserId);

					for (var i=1; i<=nInN; i++)
					{

					#region Begin  Query 
					mstrSql += "SELECT ";
					mstrSql += "DISTINCT CNO, PATIENT, SUM(JINRYOBI) AS JINRYOBI, SUM(CHUNGGU) AS CHUNGGU,";
					mstrSql += "SUM(JSCNT) AS JSCNT, SUM(JINRYODAY) AS JINRYODAY, (SUM(A.JINRYOBI) / SUM(A.JSCNT)) AS AVGJRBJSCNT ";
					mstrSql += "FROM ";
					mstrSql += "( ";

					mstrSql += "SELECT ";
					mstrSql += "DISTINCT BMNOR.CNO AS CNO, ";
					mstrSql += "BMNOR.PATIENT AS PATIENT, ";

					// Codes "0" and "2" add the TOTUNDER100 and CHUNGGUUNDER100 amounts onto the
					// base amounts; other codes use the base amounts alone.
					switch(m_Condi.AddVal2)
					{
						case "0" :
						case "2" :
							mstrSql += "(BMNOR.JINRYOBI + BMNOR.TOTUNDER100) AS JINRYOBI, ";	
							mstrSql += "(BMNOR.CHUNGGU + BMNOR.CHUNGGUUNDER100) AS CHUNGGU, ";
							break;
						default :
							mstrSql += "(BMNOR.JINRYOBI) AS JINRYOBI, ";	
							mstrSql += "(BMNOR.CHUNGGU) AS CHUNGGU, ";
							break;
					}

					// JSCNT is the admission count for inpatient codes, their sum for "4" and "7",
					// and the outpatient count otherwise.
					switch(m_Condi.AddVal2)
					{
						case "2" :			// 보험입원
						case "3" :			// 보호입원
						case "6" :			// 산재입원
							mstrSql += "BMNOR.ADMCNT AS JSCNT, ";
							break;
						case "4" :			// 산재전체
						case "7" :			// 자동차보험
							mstrSql += "(BMNOR.OPDCNT+BMNOR.ADMCNT) AS JSCNT, ";
							break;
						default :			// 보험외래, 보호외래, 산재외래
							mstrSql += "BMNOR.OPDCNT AS JSCNT, ";
							break;
					}
			
					mstrSql += "BMNOR.TUYAKDAY AS JINRYODAY ";
					// Claim rows join diagnosis rows on both month and ONO. DISEACODE is
					// left-joined so rows without a name match are kept.
					mstrSql += "FROM " + mstrNormalTable + " BMNOR ";
					mstrSql += "INNER JOIN " + mstrDisTable + " BMDIS ";
					mstrSql += "ON BMNOR.JRMM = BMDIS.JRMM ";
					mstrSql += "AND BMNOR.ONO = BMDIS.ONO ";
					mstrSql += "LEFT OUTER JOIN DISEACODE DC ";
					mstrSql += "ON BMDIS.DISCODE = DC.UCODE ";

					// aDuration supplies the only WHERE, so it must come before the AND conditions
					// below.
					mstrSql += aDuration;

					// ADMOPD 1 goes with the codes mapped from the 외래 labels and 0 with the 입원
					// labels. UDEPT 1/2 goes with 보험, 3/4 with 보호, 6 with 산재 and 5 with 자동차보험.
					// Codes "4" and "7" do not filter on ADMOPD.
					switch(m_Condi.AddVal2)
					{
						case "0":
							mstrSql += "AND BMNOR.ADMOPD = 1 ";
							mstrSql += "AND ( ";
							mstrSql += "BMNOR.UDEPT = 1 ";
							mstrSql += "OR BMNOR.UDEPT = 2 ";
							mstrSql += ") ";
							break;
						case "1" :
							mstrSql += "AND BMNOR.ADMOPD = 1 ";
							mstrSql += "AND ( ";
							mstrSql += "BMNOR.UDEPT = 3 ";
							mstrSql += "OR BMNOR.UDEPT = 4 ";
							mstrSql += ") ";
							break;
						case "2" :
							mstrSql += "AND BMNOR.ADMOPD = 0 ";
							mstrSql += "AND ( ";
							mstrSql += "BMNOR.UDEPT = 1 ";
							mstrSql += "OR BMNOR.UDEPT = 2 ";
							mstrSql += ") ";
							break;
						case "3" :
							mstrSql += "AND BMNOR.ADMOPD = 0 ";
							mstrSql += "AND ( ";
							mstrSql += "BMNOR.UDEPT = 3 ";
							mstrSql += "OR BMNOR.UDEPT = 4 ";
							mstrSql += ") ";
							break;
                        case "4":
                            mstrSql += "AND BMNOR.UDEPT = 6 ";
                            break;
						case "5" :
							mstrSql += "AND BMNOR.ADMOPD = 1 ";
							mstrSql += "AND BMNOR.UDEPT = 6 ";
							break;
						case "6":
							mstrSql += "AND BMNOR.ADMOPD = 0 ";
							mstrSql += "AND BMNOR.UDEPT = 6 ";
							break;
						case "7":
							mstrSql += "AND BMNOR.UDEPT = 5 ";
							break;
					}
			
					// 주상병
					if (m_Condi.AddVal1 == "0")
					{
						mstrSql += "AND BMDIS.DONO = 1 ";
					}

					mstrSql += m_SubQuery.Replace("SCODE","DC.DISCODE").Replace("KNAME","DC.KNAME");
	
					mstrSql += ") AS A ";
					// Gives one row per patient. AVGJRBJSCNT is total amount over total count, for
					// example 30000 over 3 gives 10000.
					mstrSql += "GROUP BY CNO, PATIENT ";

					// On the first pass the table names switch to the CGJ tables for the second
					// SELECT. On the second pass i is 2, so no further UNION ALL is added and the
					// loop ends.
					if (m_Condi.AddVal2 == "1" || m_Condi.AddVal2 == "3")
					{
						if (bPsy)
						{
							mstrNormalTable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
							mstrDisTable = YSRBohumTable.CGJDisTable(aStartYear.ToString(), 1, m_Condi.UserId);
							
							if (i == 1)
							{
								mstrSql += "UNION ALL ";
								nInN = nInN + 1;
							}
						}
					}
					#endregion

					}

					// Appended after the loop, so it orders the whole UNION result.
					mstrSql += "ORDER BY CNO ";
				}
				#endregion

				#region 2) 조건 : 전체
				else
				{
					mstrNormalTable = YSRBohumTable.CGNormalTable(aStartYear.ToString(),Convert.ToInt32(m_Condi.AddVal2), m_Condi.UserId);
					mstrDisTable = YSRBohumTable.CGDisTable(aStartYear.ToString(),Convert.ToInt32(m_Condi.AddVal2), m_Condi.UserId);

					for (var i=1; i<=nInN; i++)
					{
						#region Begin  Query 
						mstrSql += "SELECT ";
						mstrSql += "DISTINCT SCODE, ";
						mstrSql += "DC.KNAME, ";
						// The inner query has one row per code, patient and disease code, so
						// COUNT(CNO) counts patient rows per disease and the AVGs are per-patient
						// averages.
						mstrSql += "COUNT(CNO) AS PACNT, ";

						mstrSql += "SUM(JINRYOBI) AS SUMJINRYOBI, ";
						mstrSql += "AVG(OPDCNT) AS AVGOPDCNT, ";
						mstrSql += "AVG(JINRYOBI) AS AVGJRBCNT, ";
						mstrSql += "AVG(TUYAKDAY) AS AVGJRDCNT ";

						mstrSql += "FROM ( ";
						mstrSql += "SELECT ";
						mstrSql += "DISTINCT BMDIS.SCODE AS SCODE, ";
						mstrSql += "BMNOR.CNO AS CNO, ";

						switch(m_Condi.AddVal2)
						{
							case "0" :
							case "2" :
								mstrSql += "SUM(BMNOR.JINRYOBI + BMNOR.TOTUNDER100) AS JINRYOBI, ";
								break;
							default :
								mstrSql += "SUM(BMNOR.JINRYOBI) AS JINRYOBI, ";	
								break;
						}

						switch(m_Condi.AddVal2)
						{
							case "2" :			// 보험입원
							case "3" :			// 보호입원
							case "6" :			// 산재입원
								mstrSql += "SUM(BMNOR.ADMCNT) AS OPDCNT, ";
								break;
							case "4" :			// 산재전체
							case "7" :			// 자동차보험
								mstrSql += "SUM(BMNOR.OPDCNT+BMNOR.ADMCNT) AS OPDCNT,  ";
								break;
							default :			// 보험외래, 보호외래, 산재외래
								mstrSql += "SUM(BMNOR.OPDCNT) AS OPDCNT, ";
								break;
						}


						mstrSql += "SUM(BMNOR.TUYAKDAY) AS TUYAKDAY, ";
						mstrSql += "BMDIS.DISCODE ";
						mstrSql += "FROM ";
						mstrSql += mstrNormalTable + " BMNOR ";
						mstrSql += "INNER JOIN " + mstrDisTable + " BMDIS ";
						mstrSql += "ON BMNOR.ONO = BMDIS.ONO ";
						mstrSql += "AND BMNOR.JRMM = BMDIS.JRMM ";
						
						mstrSql += aDuration;

						switch(m_Condi.AddVal2)
						{
							case "0" :
								mstrSql += "AND BMNOR.ADMOPD = 1 ";
								mstrSql += "AND ( ";
								mstrSql += "BMNOR.UDEPT = 1 ";
								mstrSql += "OR BMNOR.UDEPT = 2 ";
								mstrSql += ") ";
								break;
							case "1" :
								mstrSql += "AND BMNOR.ADMOPD = 1 ";
								mstrSql += "AND ( ";
								mstrSql += "BMNOR.UDEPT = 3 ";
								mstrSql += "OR BMNOR.UDEPT = 4 ";
								mstrSql += ") ";
								break;
							case "2" :
								mstrSql += "AND BMNOR.ADMOPD = 0 ";
								mstrSql += "AND ( ";
								mstrSql += "BMNOR.UDEPT = 1 ";
								mstrSql += "OR BMNOR.UDEPT = 2 ";
								mstrSql += ") ";
								break;
							case "3" :
								mstrSql += "AND BMNOR.ADMOPD = 0 ";
								mstrSql += "AND ( ";
								mstrSql += "BMNOR.UDEPT = 3 ";
								mstrSql += "OR BMNOR.UDEPT = 4 ";
								mstrSql += ") ";
								break;
							case "4" :
								mstrSql += "AND BMNOR.UDEPT = 6 ";
								break;
							case "5" :
								mstrSql += "AND BMNOR.ADMOPD = 1 ";
								mstrSql += "AND BMNOR.UDEPT = 6 ";
								break;
							case "6" :
								mstrSql += "AND BMNOR.ADMOPD = 0 ";
								mstrSql += "AND BMNOR.UDEPT = 6 ";
								break;
							case "7":
								mstrSql += "AND BMNOR.UDEPT = 5 ";
								break;
						}
			
						// 주상병
						if (m_Condi.AddVal1 == "0")
						{
							mstrSql += "AND BMDIS.DONO = 1 ";
						}
						
						// Sums each patient's amounts and counts per disease code before the outer
						// averages.
						mstrSql += "GROUP BY BMDIS.SCODE, BMNOR.CNO, DISCODE ";
						mstrSql += ") AS A ";
						mstrSql += "LEFT OUTER JOIN DISEACODE DC ";
						mstrSql += "ON A.DISCODE = DC.UCODE ";
						// The outer grouping gives one summary row per SCODE and disease name.
						mstrSql += "GROUP BY SCODE, DC.KNAME ";

						if (m_Condi.AddVal2 == "1" || m_Condi.AddVal2 == "3")
						{
							if (bPsy)
							{
								mstrNormalTable = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
								mstrDisTable = YSRBohumTable.CGJDisTable(aStartYear.ToString(), 1, m_Condi.UserId);

								if (i == 1)
								{
									mstrSql += "UNION ALL ";
									nInN = nInN + 1;
								}
							}
						}
						#endregion
					}

					// Sorts the combined result, including any UNION ALL block, by disease name.
					mstrSql += "ORDER BY KNAME ";
				}
				#endregion

				#endregion

				// Clears the old rows first, so repeated loads do not accumulate rows.
				m_DataSet.Clear();
				
				m_ChungguDis2InfoList.DataTable.Clear();

				// Fills the list's own table, which is the one the grid is bound to.
				YSRConnect.YSRExecuteFill(mstrSql, m_ChungguDis2InfoList.DataTable);
			
				if (m_ChungguDis2InfoList.Count >= 0)
				{
					// Captions are set after the fill, and the Execute methods copy them onto the
					// grid columns.
					m_ChungguDis2InfoList.SetColsCaption();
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
	}	
}
