/*
 * Builds and runs period statistics SQL over per-year tables, then turns the result rows into a
 * grid report grouped by MNAME or, in detail mode, by item code. The constructors call
 * InitDataValue, which turns the search condition into reusable WHERE fragments and decides the
 * mode: empty m_SubQuery gives the MNAME summary, any other value the detail list. ExecuteLoad and
 * ExecuteLoadSub each call LoadData, which chains MainQuery or SubQuery for every year and in/out
 * part with UNION ALL. CombineQuery1 or CombineQuery2 then fills JinryoMNameInfoList.DataTable.
 * Finally the grid is bound, columns are shown by user authority and widths come from an ini file.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class JinryoMNameManager
	{
		/// <summary>
		/// Path of FStat_C.ini, derived from the startup folder in InitDataValue; both the column
		/// widths and the JinryoMNameInfoList constructor use it.
		/// </summary>
		string m_IniFile = string.Empty;
		private JinryoMNameInfoList m_JinryoMNameInfoList;
        private DataSet m_DataSet;
		/// <summary>
		/// After InitDataValue this is empty for the MNAME summary or an "AND S.MNAME ..." clause
		/// (possibly a single space) for detail mode; LoadData picks the mode by comparing it with
		/// string.Empty.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Raw SQL text appended as-is after all other WHERE conditions; InitDataValue clears it in
		/// detail mode.
		/// </summary>
		private string m_Filter = string.Empty;
		private string m_DetailQuery = string.Empty;
        private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;
		/// <summary>
		/// Calendar years of the start and end dates; LoadData queries one table set per year in
		/// this inclusive range.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		private string aSubCondi;
		private string aDuration;
		private string aUDept;
		private string aSetFACECode;
		private string m_AddVal1 = string.Empty;
		private string m_AddVal2 = string.Empty;
		private static string m_DataSetName = "JsDateOrderInfoSet";
		/// <summary>
		/// Set from YSRTrTable.IsExistFACECodeInBASECODE; in ExecuteLoadSub it decides whether the
		/// FACECODE column or the TRCODE column may be shown.
		/// </summary>
		private bool aIsExistFACECodeInBaseCode = false;

		/// <summary>
		/// No sub query is passed, so m_SubQuery stays empty and the summary (MNAME-grouped) path
		/// is used.
		/// </summary>
		public JinryoMNameManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = "";
			m_DetailQuery = "";
			m_Filter = aFilter;
			m_AddVal1 = "";
			InitDataValue();
		}

		/// <summary>
		/// aSubQuery selects detail mode: "합계" means filter by m_Condi.AddVal2 (or no MNAME filter
		/// if that is blank), any other non-empty text is used as the MNAME to match.
		/// </summary>
		public JinryoMNameManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_DetailQuery = "";
			m_Filter = aFilter;
			m_AddVal1 = "";
			InitDataValue();
		}

		public JinryoMNameInfoList JinryoMNameInfoList	 
		{
			get
			{
				return m_JinryoMNameInfoList;
			}
		}

        public DataSet DataSet
        {
            get
            {
                return m_DataSet;
            }
        }

		/// <summary>
		/// Must run before any load, since it fills the year range and the SQL fragments that
		/// MainQuery and SubQuery append.
		/// </summary>
		private void InitDataValue()
		{
			try
			{
				FileInfo aFileDLSoft;
				// If this file under the YSR Exe folder is missing, a tool executable is started
				// with the argument "1"; any exception here is only shown in a message box and
				// loading continues.
				aFileDLSoft = new FileInfo(UBString.GetYSRPath() + "\\Exe\\dls2dqr.dll");
				if (aFileDLSoft.Exists == false)
					System.Diagnostics.Process.Start(UBString.GetYSRPath() + @"\Tool\TBARCode200904.exe", "\"" + "1" + "\"");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			// Drops the last folder of the startup path and appends windows\FStat_C.ini; for
			// example a startup path D:\A\B gives iLoc 4 and D:\A\windows\FStat_C.ini.
			int iLoc = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(iLoc + 1, Application.StartupPath.Length - iLoc - 1);
            m_IniFile += @"windows\FStat_C.ini";
            
			
			m_DataSet = new DataSet(m_DataSetName);
            m_JinryoMNameInfoList = new JinryoMNameInfoList(m_DataSet, m_Condi, m_IniFile);

			// Convert.ToDateTime throws if StartDate or EndDate cannot be parsed, so the
			// constructor fails on a bad date.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// Both bounds are inclusive and compared on JS.JSDATE; inpatient queries keep this
			// alias because only aSubCondi and aUDept are re-aliased.
			aDuration = "AND JS.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration += "AND JS.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
			// The department code is the enum's converted integer minus one; enUDept.All adds no
			// condition.
			if (m_Condi.UDept != enUDept.All)
				aUDept = "AND JS.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
			else
				aUDept = "";
			
			// Only one room or doctor condition applies; for 진료과별 the rooms are those PCINFO rows
			// whose YOYANGNUM matches the user with the given SUBJECT.
			if(m_Condi.Cli == enCli.진료과별)
			{
				aSubCondi = "AND JS.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
				aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
				aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
				aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
			}
			else if(m_Condi.Cli == enCli.진료실별)
			{
				aSubCondi = "AND JS.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else if(m_Condi.Cli == enCli.담당의별)
			{
				aSubCondi = "AND JS.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
			}
			else
			{
				aSubCondi = "";
			}

			// "합계" keeps detail mode even with a blank AddVal2, because the single space is not
			// string.Empty and so LoadData still takes the SubQuery path.
			if(m_SubQuery.Equals("합계"))
			{
				if(m_Condi.AddVal2.Trim() != "")
					m_SubQuery = "AND S.MNAME = " + UBString.QuotedStr(m_Condi.AddVal2.Trim()) + " ";
				else
					m_SubQuery = " ";
				m_Filter = "";
			}
			else if(m_SubQuery != "")
			{
				m_SubQuery = "AND S.MNAME = " + UBString.QuotedStr(m_SubQuery) + " ";
				m_Filter = "";
			}
			
			// The LIKE fragment is appended only by MainQuery; it matches AddVal2 anywhere in
			// S.MNAME, wrapped in % on both sides.
			if(m_Condi.AddVal1.Trim() != "")
			{
				m_AddVal2 = "AND S.MNAME LIKE " + UBString.QuotedStr("%" + m_Condi.AddVal2 + "%") + " ";
			}
			else
			{
				m_AddVal2 = "";
			}

			aIsExistFACECodeInBaseCode = YSRTrTable.IsExistFACECodeInBASECODE();

		}


		/// <summary>
		/// Reads space-separated widths from key "&lt;StatId&gt;_WIDTH" in section TwoGrid and
		/// applies them to grid columns by position.
		/// </summary>
		private void AdjustWidthWithIni(DataTable dt)
		{
			string sValue = string.Empty;
			int iValue = 0;
			StringBuilder iniBuf = new StringBuilder(512);
			
			// "NoData" is the default returned when the key is missing, which leaves the widths
			// unchanged.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", iniBuf, 512, m_IniFile);
			sValue = iniBuf.ToString();

			if(sValue != "NoData" && sValue.Trim() != "")
			{
				for(int i = 0 ; i < dt.Columns.Count ; i++)
				{
					// Each pass takes the first token and trims it off; once no space remains, the
					// last number is reused, so "80 120" on four columns gives 80, 120, 120, 120.
					// A non-numeric token makes Convert.ToInt32 throw FormatException.
					int iFind = sValue.IndexOf(" ", 0, sValue.Length);
					if(iFind != -1)
					{
						iValue = Convert.ToInt32(sValue.Substring(0, iFind));
						sValue = sValue.Remove(0, iFind).Trim();
					}
					else
					{
						iValue = Convert.ToInt32(sValue);
					}

					m_Grid.Cols[i].Width = iValue;
				}
			}
		}
		
		/// <summary>
		/// Data loading for JinryoMName
		/// </summary>
		public DataTable ExecuteLoad()
		{
			// When LoadData returns false, dt stays an empty table, so the column loop and the
			// width step do nothing.
			DataTable dt = new DataTable();
			DataTable dtColumnsAuth = new DataTable();
			if( LoadData() == true)
			{
				// Grid columns are then addressed by the same index as the DataTable columns, so
				// both must stay in the same order.
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = JinryoMNameInfoList.DataTable.TableName;

				dt = JinryoMNameInfoList.DataTable;
				dtColumnsAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				if(dt.Columns.Count > 0)
				{
					for(int i = 0 ; i < dt.Columns.Count ; i++)
					{
						DataColumn dcType = dt.Columns[i];
						
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dcType.Caption;
						m_Grid.Cols[i].Visible = false;

						if(dcType.ColumnName == JinryoMNameInfoList.TOTAMT.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

							// Every column starts hidden; a listed column becomes visible only
							// when GetColumnAuth returns a row with AUTH "1" and COL equal to its
							// name, and unlisted columns stay hidden.
							if(dcType.ColumnName == JinryoMNameInfoList.MNAME.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.DRUGCNT.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.ORDERCNT.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.TOTCNT.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.TOTAMT.ColumnName
								)
							{
								for(int j=0; j<dtColumnsAuth.Rows.Count; j++)
								{
									DataRow dr = dtColumnsAuth.Rows[j];
									if(dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dcType.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}//for j
							}
						

					}
				}

			}
			AdjustWidthWithIni(dt);
			// These two lines look the MNAME column up by name and run even when LoadData returned
			// false.
			m_Grid.Cols[JinryoMNameInfoList.MNAME.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoMNameInfoList.MNAME.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;
			return dt;
		}

		/// <summary>
		/// Detail-mode counterpart of ExecuteLoad, for the FACECODE/TRCODE rows built by
		/// CombineQuery2.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable dt = new DataTable();
			DataTable dtColumnsAuth = new DataTable();
			if( LoadData() == true)
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = JinryoMNameInfoList.DataTable.TableName;

				dt = JinryoMNameInfoList.DataTable;
				dtColumnsAuth = YSRQueryCom.GetColumnAuth(m_Condi);

				if(dt.Columns.Count > 0)
				{
					for(int i = 0 ; i < dt.Columns.Count ; i++)
					{
						DataColumn dcType = dt.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dcType.Caption;
						m_Grid.Cols[i].Visible = false;

						if(dcType.ColumnName == JinryoMNameInfoList.USEAMT.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";
						}

							if(dcType.ColumnName == JinryoMNameInfoList.FACECODE.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.CGCODE.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.KNAME.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.SEPSYMBOL.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.ORDERCNT1.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.DANGA.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.USECNT.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.USEAMT.ColumnName ||
								dcType.ColumnName == JinryoMNameInfoList.TRCODE.ColumnName
								)
							{
								// Exactly one code column can be shown: TRCODE is skipped when
								// FACECODE exists in BASECODE, and FACECODE is skipped when it
								// does not.
								if(!(aIsExistFACECodeInBaseCode && dcType.ColumnName == JinryoMNameInfoList.TRCODE.ColumnName))
								{
									if(!(!aIsExistFACECodeInBaseCode && dcType.ColumnName == JinryoMNameInfoList.FACECODE.ColumnName))
									{
										for(int j=0; j<dtColumnsAuth.Rows.Count; j++)
								{
									DataRow dr = dtColumnsAuth.Rows[j];
									if(dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dcType.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}//for j
									}
								}
							}


						

					}
				}

				// Unlike ExecuteLoad, widths are only applied when data was loaded.
				AdjustWidthWithIni(dt);
			}
			return dt;
		}

	
		/// <summary>
		/// Builds one SQL string for all years, clears earlier results, then fills the table
		/// through the combine step that matches the mode.
		/// </summary>
		private bool LoadData()
		{
			string aQuery = null;

			if(DataSet != null)
			{
				// Example: 2022 to 2023 with enOutIn.All gives O2022 UNION ALL I2022 UNION ALL
				// O2023 UNION ALL I2023, then ORDER BY 1,2,3.
				for(int i = aStartYear ; i <= aEndYear ; i++)
				{
					if(m_Condi.OutIn == enOutIn.All)
					{
						if(m_SubQuery != string.Empty)
						{
							SubQuery(i, "O", ref aQuery);
							aQuery += "UNION ALL ";
							SubQuery(i, "I", ref aQuery);
						}
						else
						{
							MainQuery(i, "O", ref aQuery);
							aQuery += "UNION ALL ";
							MainQuery(i, "I", ref aQuery);
						}
					}
					else if(m_Condi.OutIn == enOutIn.In)
					{
						if(m_SubQuery != string.Empty)
						{
							SubQuery(i, "I", ref aQuery);
						}
						else
						{
							MainQuery(i, "I", ref aQuery);
						}
					}
					else
					{
						if(m_SubQuery != string.Empty)
						{
							SubQuery(i, "O", ref aQuery);
						}
						else
						{
							MainQuery(i, "O", ref aQuery);
						}
					}

					// The separator is left out after the last year so ORDER BY follows a complete
					// SELECT.
					if(i != aEndYear)
						aQuery += "UNION ALL ";
				}//for

				// Sorts by MNAME, UCODE, JSDATE in summary mode or FACECODE, TRCODE, JSDATE in
				// detail mode; both combine methods rely on equal keys being adjacent.
				aQuery += "ORDER BY 1,2,3 ";
				
				// Clearing first keeps rows from an earlier load from mixing with the new result.
				DataSet.Clear();
				JinryoMNameInfoList.DataTable.Clear();

				if(m_SubQuery == string.Empty)
				{
					CombineQuery1(aQuery);
				}
				else
				{
					CombineQuery2(aQuery);
				}

				if(JinryoMNameInfoList.Count >= 0)
				{
					JinryoMNameInfoList.SetColsCaption();
					return true;
				}
				
			}
			
			return false;
		}

		/// <summary>
		/// Appends one SELECT for a year and part (O or I) to AQuery; the columns match what
		/// CombineQuery1 reads.
		/// </summary>
		private void MainQuery(int MStartYear, string MInOut, ref string AQuery)
		{
			AQuery += "SELECT ";
			AQuery += "S.MNAME, ";
			AQuery += "S.UCODE, ";
			AQuery += "JS.JSDATE, ";
			AQuery += "TR.TRDOSE, ";
			AQuery += "TR.TRDAY, ";
			AQuery += "TR.SMETHOD, ";
			AQuery += "TR.ILSUGA, ";
			AQuery += "TR.CGSUGA,";
			AQuery += "TR.JBSUGA,";
			AQuery += "SUTAK.BUNUPGUBUN ";
			AQuery += "FROM ";
			// Table names are built from the part letter and year, for example JSO2023 and
			// TRO2023.
			AQuery += "JS" + MInOut + MStartYear.ToString() + " JS ";
			AQuery += "INNER JOIN ";
			AQuery += "TR" + MInOut + MStartYear.ToString() + " TR ";
			AQuery += "ON JS.WNO = TR.WNO ";
			// With PostgreSQL the CDGUBUN filter is also repeated in each join condition, on top
			// of the WHERE filter below.
			if(YSRConnect.UsingPostgreSql)
                        {
                                AQuery += " AND TR.CDGUBUN IN ('3', '4', '5') ";
                        }
			// Inpatient rows are joined to ADM so that room, doctor and department conditions can
			// be checked there.
			if(MInOut == "I")
			{
				AQuery += "INNER JOIN ";
				AQuery += "ADM A ";
				AQuery += "ON A.ADMNO = JS.ADMNO ";
			}
			AQuery += "LEFT OUTER JOIN ";
			AQuery += "(SELECT WNO, ONO, BUNUPGUBUN FROM SUTAKCODE" + MInOut + MStartYear.ToString() + ") SUTAK ";
			AQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
			if(YSRConnect.UsingPostgreSql)
                        {
                                AQuery += " AND TR.CDGUBUN IN ('3', '4', '5') ";
                        }
			AQuery += "INNER JOIN ";
			AQuery += "(SELECT UCODE,KNAME,MNAME FROM SUGACODE) S ";
			AQuery += "ON TR.TRCODE = S.UCODE ";
			if(YSRConnect.UsingPostgreSql)
                        {
                                AQuery += " AND TR.CDGUBUN IN ('3', '4', '5') ";
                        }
			AQuery += "WHERE ";
			AQuery += "TR.CDGUBUN IN ('3', '4', '5') ";
			AQuery += "AND ";
			// Counts orders from every user sharing m_Condi.UserId's YOYANGNUM, not just that
			// user.
			AQuery += "TR.USERID IN (SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			AQuery += "AND ";
			AQuery += "(S.MNAME <> '') ";
			AQuery += aDuration;
			// Replace turns every "JS" in the fragment into "A", so for inpatients JINRYOSIL,
			// DOCTORUID and UDEPT are read from ADM.
			if(MInOut == "I")
			{
				AQuery += aSubCondi.Replace("JS", "A");
				AQuery += aUDept.Replace("JS", "A");
			}
			else
			{
				AQuery += aSubCondi;
				AQuery += aUDept;
			}
			AQuery += m_AddVal2;
			AQuery += m_Filter;
		}

		/// <summary>
		/// Query of deatil data.
		/// </summary>
		private void SubQuery(int MStartYear, string MInOut, ref string AQuery)
		{
			AQuery += "SELECT ";
			// FACECODE falls back to TRCODE when null, so every row has a grouping code; the
			// column order puts FACECODE and TRCODE first to match the sort.
			AQuery += "(CASE WHEN TR.FACECODE IS NULL THEN TR.TRCODE ";
			AQuery += "ELSE TR.FACECODE ";
			AQuery += "END) AS FACECODE, ";
			AQuery += "TR.TRCODE, ";
			AQuery += "JS.JSDATE, ";
			AQuery += "TR.CGCODE, ";
			AQuery += "S.KNAME, ";
			AQuery += "TR.SEPSYMBOL, ";
			AQuery += "TR.TRDOSE, ";
			AQuery += "TR.TRDAY, ";
			AQuery += "TR.SMETHOD, ";
			AQuery += "TR.ILSUGA, ";
			AQuery += "TR.CGSUGA, ";
			AQuery += "TR.JBSUGA, ";
			AQuery += "SUTAK.BUNUPGUBUN ";
			AQuery += "FROM ";
			AQuery += "JS" + MInOut + MStartYear.ToString() + " JS ";
			AQuery += "INNER JOIN ";
			AQuery += "TR" + MInOut + MStartYear.ToString() + " TR ";
			AQuery += "ON JS.WNO = TR.WNO ";
			if(MInOut == "I")
			{
				AQuery += "INNER JOIN ";
				AQuery += "ADM A ";
				AQuery += "ON A.ADMNO = JS.ADMNO ";
			}
			AQuery += "LEFT OUTER JOIN ";
			AQuery += "(SELECT WNO, ONO, BUNUPGUBUN FROM SUTAKCODE" + MInOut + MStartYear.ToString() + ") SUTAK ";
			AQuery += "ON TR.WNO = SUTAK.WNO AND TR.ONO = SUTAK.ONO ";
			AQuery += "INNER JOIN ";
			AQuery += "(SELECT UCODE,KNAME,MNAME FROM SUGACODE) S ";
			AQuery += "ON TR.TRCODE = S.UCODE ";

			AQuery += "WHERE ";
			AQuery += "TR.CDGUBUN IN ('3', '4', '5') ";
			AQuery += "AND ";
			AQuery += "TR.USERID IN (SELECT USERID FROM USERINFO WHERE YOYANGNUM IN (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
			AQuery += "AND ";
			AQuery += "(S.MNAME <> '') ";
			AQuery += aDuration;

			if(MInOut == "I")
			{
				AQuery += aSubCondi.Replace("JS", "A");
				AQuery += aUDept.Replace("JS", "A");
			}
			else
			{
				AQuery += aSubCondi;
				AQuery += aUDept;
			}

			// Narrows the rows to one MNAME unless m_SubQuery is the single space kept for a blank
			// "합계" request.
			AQuery += m_SubQuery;
			AQuery += m_Filter;
		}

		/// <summary>
		/// Groups the sorted rows into one line per MNAME and then appends a "합계" row with the
		/// grand totals.
		/// </summary>
		private void CombineQuery1(string aQuery)
		{
			string aMName = string.Empty;
			string aUCode = string.Empty;
			string aJSDate = string.Empty;
			DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			UBDataRowInfo drType;
			DataRow dr;
			
			int iIndex = 0;
			int iOrderCnt = 0;
			double dSumDrugCnt = 0;
			double dSumOrderCnt = 0;
			double dSumTotCnt = 0;
			double dSumTotAmt = 0;

			for (int i = 0; i < dt.Rows.Count; i ++)
			{
				DataRow drData = dt.Rows[i];

				// "원내" keeps rows whose BUNUPGUBUN is not 1, and "원외" keeps only BUNUPGUBUN = 1.
				// Any other AddVal1 keeps every row. A null BUNUPGUBUN is treated as 0, so under
				// "원외" it is skipped.
				if (m_Condi.AddVal1 == "원내")
				{
					if (drData["BUNUPGUBUN"] != DBNull.Value && Convert.ToInt32(drData["BUNUPGUBUN"]) == 1)
					{
						continue;
					}
				}
				else if (m_Condi.AddVal1 == "원외")
				{
					if (drData["BUNUPGUBUN"] == DBNull.Value || Convert.ToInt32(drData["BUNUPGUBUN"]) != 1)
					{
						continue;
					}
				}

				// A new output row starts whenever MNAME differs from the last kept row; rows
				// skipped by the filter above do not update aMName or aUCode.
				if (aMName == drData["MNAME"].ToString())
				{
					iOrderCnt++;
				}
				else
				{
					
					// iIndex counts output rows added, so the current group's row is at iIndex -
					// 1.
					DataRow newRow = m_JinryoMNameInfoList.DataTable.NewRow();
					newRow[JinryoMNameInfoList.MNAME.ColumnName] = drData["MNAME"].ToString();
					newRow[JinryoMNameInfoList.DRUGCNT.ColumnName] = "0";
					newRow[JinryoMNameInfoList.ORDERCNT.ColumnName] = "0";
					newRow[JinryoMNameInfoList.TOTCNT.ColumnName] = "0";
					newRow[JinryoMNameInfoList.TOTAMT.ColumnName] = "0";
					m_JinryoMNameInfoList.DataTable.Rows.Add(newRow);
					iIndex ++;
					iOrderCnt = 1;
					
				}

				// dVal2 is TRDAY times TRDOSE, the quantity added to TOTCNT.
				double dSumAmt = 0;
				double dSerial = 0;
				
				double dVal = Convert.ToDouble(drData["TRDAY"]);
				dSerial = Convert.ToDouble(drData["TRDOSE"]);
				double dVal2 = Convert.ToDouble((dVal * dSerial).ToString());

				drType = m_JinryoMNameInfoList.GetItem(iIndex - 1);
				drType.SetValue(JinryoMNameInfoList.ORDERCNT, Convert.ToString(iOrderCnt));
				dSumOrderCnt ++;
				
				// DRUGCNT counts distinct UCODEs in a group, since rows are sorted by UCODE within
				// MNAME; the second branch also counts a group's first row when its UCODE equals
				// the previous group's last one.
				if (aUCode != drData["UCODE"].ToString())
				{
					drType.SetValue(JinryoMNameInfoList.DRUGCNT, Convert.ToString(Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.DRUGCNT)) + 1));
					dSumDrugCnt ++;
				}
				else if (aMName != drData["MNAME"].ToString())
				{
					drType.SetValue(JinryoMNameInfoList.DRUGCNT, Convert.ToString(Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.DRUGCNT)) + 1));
					dSumDrugCnt ++;
				}

				// Unit price: ILSUGA for SMETHOD 2, JBSUGA for SMETHOD 3 unless it is 0 (then
				// CGSUGA), otherwise CGSUGA. Example: SMETHOD 2, ILSUGA 100, TRDAY 3, TRDOSE 2
				// adds 6 to TOTCNT and 600 to TOTAMT.
				if (Convert.ToDouble(drData["SMETHOD"]) == 2)
				{
					dSumAmt = Convert.ToDouble(drData["ILSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
				}
				else if (Convert.ToDouble(drData["SMETHOD"]) == 3)
				{
					if (Convert.ToDouble(drData["JBSUGA"]) == 0)
					{
						dSumAmt = Convert.ToDouble(drData["CGSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
					}
					else
					{
						dSumAmt = Convert.ToDouble(drData["JBSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
					}
				}
				else
				{
					dSumAmt = Convert.ToDouble(drData["CGSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
				}

				drType.SetValue(JinryoMNameInfoList.TOTCNT, Convert.ToString(Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.TOTCNT)) + dVal2));
				drType.SetValue(JinryoMNameInfoList.TOTAMT, Convert.ToString(Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.TOTAMT)) + dSumAmt));
				dSumTotCnt = dSumTotCnt + dVal2;
				dSumTotAmt = dSumTotAmt + dSumAmt;

				aMName = drData["MNAME"].ToString();
				aUCode = drData["UCODE"].ToString();
				aJSDate = drData["JSDATE"].ToString();
			}
			
			// The total row is appended even when no rows were kept, with all totals "0".
			dr = m_JinryoMNameInfoList.DataTable.NewRow();
			dr[JinryoMNameInfoList.MNAME.ColumnName] = "합계";
			dr[JinryoMNameInfoList.DRUGCNT.ColumnName] = Convert.ToString(dSumDrugCnt);
			dr[JinryoMNameInfoList.ORDERCNT.ColumnName] = Convert.ToString(dSumOrderCnt);
			dr[JinryoMNameInfoList.TOTCNT.ColumnName] = Convert.ToString(dSumTotCnt);
			dr[JinryoMNameInfoList.TOTAMT.ColumnName] = Convert.ToString(dSumTotAmt);
			
			m_JinryoMNameInfoList.DataTable.Rows.Add(dr);
			
		}


		/// <summary>
		/// Groups the sorted detail rows by the pair TRCODE and FACECODE; the "합계" row is added
		/// first and filled in after the loop.
		/// </summary>
		private void CombineQuery2(string aQuery)
		{
			string aTrCode = string.Empty;
			string aFaceCode = string.Empty;
			string aJSDate = string.Empty;
			DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			UBDataRowInfo drType;
			int iIndex = 0;
			int iOrderCnt = 0;
			
			double dSumSerial = 0;
			double dSumUse = 0;
			double dSumUseAmt = 0;

			// Because this row occupies index 0, the current group's row is at iIndex, not iIndex
			// - 1 as in CombineQuery1.
			DataRow drSum = m_JinryoMNameInfoList.DataTable.NewRow();
			drSum[JinryoMNameInfoList.FACECODE.ColumnName] = "합계";
			drSum[JinryoMNameInfoList.TRCODE.ColumnName] = "합계";
			drSum[JinryoMNameInfoList.CGCODE.ColumnName] = "";
			drSum[JinryoMNameInfoList.KNAME.ColumnName] = "";
			drSum[JinryoMNameInfoList.SEPSYMBOL.ColumnName] = "";
			drSum[JinryoMNameInfoList.ORDERCNT1.ColumnName] = "0";
			drSum[JinryoMNameInfoList.DANGA.ColumnName] = "0";
			drSum[JinryoMNameInfoList.USECNT.ColumnName] = "0";
			drSum[JinryoMNameInfoList.USEAMT.ColumnName] = "0";
			m_JinryoMNameInfoList.DataTable.Rows.Add(drSum);

			for(int i = 0 ; i < dt.Rows.Count ; i++)
			{
				DataRow drData = dt.Rows[i];

				// Same BUNUPGUBUN filter as in CombineQuery1, keyed on m_Condi.AddVal1.
				if (m_Condi.AddVal1 == "원내")
				{
					if (drData["BUNUPGUBUN"] != DBNull.Value && Convert.ToInt32(drData["BUNUPGUBUN"]) == 1)
					{
						continue;
					}
				}
				else if (m_Condi.AddVal1 == "원외")
				{
					if (drData["BUNUPGUBUN"] == DBNull.Value || Convert.ToInt32(drData["BUNUPGUBUN"]) != 1)
					{
						continue;
					}
				}

				// A new row starts when either code differs from the previous kept row; ORDERCNT1
				// then counts the source rows in the group.
				if(aTrCode == drData["TRCODE"].ToString() && aFaceCode == drData["FACECODE"].ToString())
				{
					iOrderCnt ++;
				}
				else
				{
					DataRow newRow = m_JinryoMNameInfoList.DataTable.NewRow();
					newRow[JinryoMNameInfoList.FACECODE.ColumnName] = drData["FACECODE"].ToString();
					newRow[JinryoMNameInfoList.TRCODE.ColumnName] = drData["TRCODE"].ToString();
					newRow[JinryoMNameInfoList.CGCODE.ColumnName] = drData["CGCODE"].ToString();
					newRow[JinryoMNameInfoList.KNAME.ColumnName] = drData["KNAME"].ToString();
					newRow[JinryoMNameInfoList.SEPSYMBOL.ColumnName] = drData["SEPSYMBOL"].ToString();
					newRow[JinryoMNameInfoList.ORDERCNT1.ColumnName] = "0";
					newRow[JinryoMNameInfoList.DANGA.ColumnName] = "0";
					newRow[JinryoMNameInfoList.USECNT.ColumnName] = "0";
					newRow[JinryoMNameInfoList.USEAMT.ColumnName] = "0";
					m_JinryoMNameInfoList.DataTable.Rows.Add(newRow);
					iIndex ++;
					iOrderCnt = 1;
				}

				double dSumAmt = 0;
				double dSerial = 0;
				
				double dVal = Convert.ToDouble(drData["TRDAY"]);
				dSerial = Convert.ToDouble(drData["TRDOSE"]);
				double dVal2 = Convert.ToDouble((dVal * dSerial).ToString());

				drType = m_JinryoMNameInfoList.GetItem(iIndex);
				drType.SetValue(JinryoMNameInfoList.ORDERCNT1, Convert.ToString(iOrderCnt));
				// DANGA is overwritten on every row, so it holds the unit price of the group's
				// last row, chosen by the same SMETHOD rules as in CombineQuery1.
				if (Convert.ToDouble(drData["SMETHOD"]) == 2)
				{
					drType.SetValue(JinryoMNameInfoList.DANGA, Convert.ToString(Convert.ToDouble(drData["ILSUGA"])));
					dSumAmt = Convert.ToDouble(drData["ILSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
				}
				else if (Convert.ToDouble(drData["SMETHOD"]) == 3)
				{
					if (Convert.ToDouble(drData["JBSUGA"]) == 0)
					{
						drType.SetValue(JinryoMNameInfoList.DANGA, Convert.ToString(Convert.ToDouble(drData["CGSUGA"])));
						dSumAmt = Convert.ToDouble(drData["CGSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
					}
					else
					{
						drType.SetValue(JinryoMNameInfoList.DANGA, Convert.ToString(Convert.ToDouble(drData["JBSUGA"])));
						dSumAmt = Convert.ToDouble(drData["JBSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
					}
				}
				else
				{
					drType.SetValue(JinryoMNameInfoList.DANGA, Convert.ToString(Convert.ToDouble(drData["CGSUGA"])));
					dSumAmt = Convert.ToDouble(drData["CGSUGA"]) * Convert.ToDouble(drData["TRDAY"]) * Convert.ToDouble(drData["TRDOSE"]);
				}
				
				drType.SetValue(JinryoMNameInfoList.USECNT, Convert.ToString(Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.USECNT)) + dVal2));
				drType.SetValue(JinryoMNameInfoList.USEAMT, Convert.ToString(Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.USEAMT)) + dSumAmt));
				// The price is added to the total DANGA only when TRCODE changes, so a new
				// FACECODE under the same TRCODE adds no price.
				if(aTrCode != drData["TRCODE"].ToString())
				{
					dSumSerial += Convert.ToDouble(drType.GetValue(JinryoMNameInfoList.DANGA));
				}
				dSumUse = dSumUse + dVal2;
				dSumUseAmt = dSumUseAmt + dSumAmt;
				aTrCode = drData["TRCODE"].ToString();
				aFaceCode = drData["FACECODE"].ToString();

			}
			// Writes the totals into the first row; its ORDERCNT1 keeps the value "0".
			drType = m_JinryoMNameInfoList.GetItem(0);
			drType.SetValue(JinryoMNameInfoList.DANGA, Convert.ToString(dSumSerial));
			drType.SetValue(JinryoMNameInfoList.USECNT, Convert.ToString(dSumUse));
			drType.SetValue(JinryoMNameInfoList.USEAMT, Convert.ToString(dSumUseAmt));

		}
	}
}
