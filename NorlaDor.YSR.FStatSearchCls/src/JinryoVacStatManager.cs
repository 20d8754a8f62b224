/*
 * Builds a vaccination statistics grid from VACCINE records inside the date range of a search
 * condition, in one of two modes. Without a vaccine code it runs a grouped count query, and
 * CombineQuery folds the result into one row per vaccine code with per-dose count columns and a
 * total. With a code it lists the patients who received that vaccine instead. Both constructors
 * run InitDataValue first, which builds the date clause, the code clause and the ini path that
 * LoadData and the load methods read. ExecuteLoad or ExecuteLoadSub then calls LoadData, binds the
 * shared DataSet to the grid, shows only the columns the column-auth table permits, and applies
 * saved widths from the ini file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	public class JinryoVacStatManager
	{
		/// <summary>
		///	!!QerySource!! : [접종관리현황통계 / YSR.Z_StatSearch.....]
		/// 관리 화면 컬럼 확인 [접종구분 : VACCINE]
		/// </summary>
		//All Query(Patient, ...)
		private JinryoVacStatInfoList m_JinryoVacStatInfoList;
        private DataSet m_DataSet;
		/// <summary>
		/// Holds the raw vaccine code until InitDataValue rewrites it into an AND V.VCODE clause; a
		/// non-empty value switches LoadData to the patient list query.
		/// </summary>
		private string m_SubQuery = string.Empty;
		/// <summary>
		/// Extra SQL text appended after the date clause; it is cleared when a vaccine code is
		/// given, so in patient mode only the date range and the code restrict the rows.
		/// </summary>
		private string m_Filter = string.Empty;
		private static string m_DataSetName = "VacStatInfoSet";
		private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi;

		//Start, End Date Year
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// AND clause bounding V.VDATE inclusively by the condition's start and end dates; both
		/// queries in LoadData append it.
		/// </summary>
		private string aDuration;
		/// <summary>
		/// Path of the ini file that supplies grid widths; it is also handed to the info list.
		/// </summary>
		private string m_IniFile = string.Empty;

		/// <summary>
		/// Summary-mode constructor: the sub query is empty, so LoadData builds grouped per-vaccine
		/// counts.
		/// </summary>
		public JinryoVacStatManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = aFilter;
			m_SubQuery = string.Empty;

			this.InitDataValue();
		}

		/// <summary>
		/// Patient-mode constructor when aSubQuery is non-empty; an empty aSubQuery behaves exactly
		/// like the three-argument constructor.
		/// </summary>
		public JinryoVacStatManager(YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_Filter = aFilter;

			this.InitDataValue();
		}
		public JinryoVacStatInfoList JinryoVacStatInfoList
		{
			get
			{
				return m_JinryoVacStatInfoList;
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
		/// Memeber
		/// </summary>
		private void InitDataValue()
		{
			// Cuts the startup path after its last backslash and appends the ini name, e.g.
			// X:\A\Bin becomes X:\A\windows\FStat_C.ini.
			int i = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(i + 1, Application.StartupPath.Length - i - 1);
			m_IniFile += @"windows\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);
			m_JinryoVacStatInfoList = new JinryoVacStatInfoList(m_DataSet, m_Condi, m_IniFile);

			// The condition's dates must be strings Convert.ToDateTime can parse, otherwise
			// construction throws a FormatException.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			//년까지 구분
			aDuration = "AND V.VDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
			aDuration +="AND V.VDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
			
			// A vaccine code turns into its own quoted filter clause and replaces the caller's
			// filter entirely.
			if (m_SubQuery != "")
			{
				m_SubQuery = "AND V.VCODE = " + UBString.QuotedStr(m_SubQuery) + " ";
				m_Filter = string.Empty;
			}
		}

		public DataTable ExecuteLoad()
		{
			DataTable tmpTable = new DataTable();
			DataTable tmpColumnAuthTable = new DataTable();

			if (this.LoadData())
			{
				// Binding by DataMember makes grid column i correspond to table column i, which
				// the index-based loops below depend on.
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.JinryoVacStatInfoList.DataTable.TableName;
				tmpTable = this.JinryoVacStatInfoList.DataTable;
				tmpColumnAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);

				//Column Caption & Column Visible[Default]
				if (tmpTable.Columns.Count > 0)
				{
					for (int i = 0; i < tmpTable.Columns.Count; i++)
					{
						DataColumn tmpCol = tmpTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = tmpCol.Caption;
						// Every column starts hidden; only the listed summary columns can become
						// visible, and only when the auth table grants them.
						m_Grid.Cols[i].Visible = false;

						if (tmpCol.ColumnName == JinryoVacStatInfoList.VCODE.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.VNAME.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.ETC.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.ONE.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.TWO.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.THREE.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.FOUR.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.FIVE.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.SIX.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.SEVEN.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.EIGHT.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.NINE.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.SUM.ColumnName)
						{
							// Scans the auth rows for one whose AUTH is "1" and whose COL matches
							// this column name; the first match shows the column and ends the
							// scan.
							for (int z = 0; z < tmpColumnAuthTable.Rows.Count; z++)
							{
								DataRow dr = tmpColumnAuthTable.Rows[z];

								if (dr["AUTH"].ToString() == "1")
								{
									if (dr["COL"].ToString() == tmpCol.ColumnName)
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

			//Grid Width Set
			string tmpWidth = string.Empty;
			int nWidth = 0;
			StringBuilder sb = new StringBuilder(512);

			// Reads the width list from section TwoGrid, key StatId_WIDTH; "NoData" is the default
			// returned when the key is missing.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
			tmpWidth = sb.ToString();

			if (tmpWidth != "NoData" && tmpWidth.Trim() != "")
			{
				// Widths are space-separated integers consumed left to right; for "80 120 60" on
				// five columns the result is 80, 120, 60, 60, 60, because the last token stays in
				// tmpWidth and is reused. A non-numeric token throws a FormatException.
				for (int i = 0; i < tmpTable.Columns.Count; i++)
				{
					int iSpace = tmpWidth.IndexOf(" ", 0, tmpWidth.Length);

					if (iSpace != -1)
					{
						nWidth = Convert.ToInt32(tmpWidth.Substring(0, iSpace));
						tmpWidth = tmpWidth.Remove(0, iSpace).Trim();
					}
					else
					{
						nWidth = Convert.ToInt32(tmpWidth);
					}

					m_Grid.Cols[i].Width = nWidth;
				}
			}

			//Forced Setting
			m_Grid.Cols[JinryoVacStatInfoList.VCODE.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoVacStatInfoList.VCODE.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

			//Return Table
			return tmpTable;
		}

		/// <summary>
		/// Patient-list counterpart of ExecuteLoad: same binding, auth and width steps, but it
		/// exposes the patient columns and skips the VCODE styling.
		/// </summary>
		public DataTable ExecuteLoadSub()
		{
			DataTable tmpTable = new DataTable();
			DataTable tmpColumnAuthTable = new DataTable();

			if (this.LoadData())
			{
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.JinryoVacStatInfoList.DataTable.TableName;
				tmpTable = this.JinryoVacStatInfoList.DataTable;
				tmpColumnAuthTable = YSRQueryCom.GetColumnAuth(m_Condi);
				
				//Column Caption & Column Visible[Default]
				if (tmpTable.Columns.Count > 0)
				{
					for (int i = 0; i < tmpTable.Columns.Count; i++)
					{
						DataColumn tmpCol = tmpTable.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = tmpCol.Caption;
						m_Grid.Cols[i].Visible = false;

						// Only patient columns are candidates for display here, so the vaccine
						// count columns stay hidden in this mode.
						if (tmpCol.ColumnName == JinryoVacStatInfoList.CNO.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.PATIENT.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.GENDER.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.BIRTHDAY.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.PREGI.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.TEL2.ColumnName || 
							tmpCol.ColumnName == JinryoVacStatInfoList.ADDRESS.ColumnName || tmpCol.ColumnName == JinryoVacStatInfoList.TEL.ColumnName)
						{
							for (int z = 0; z < tmpColumnAuthTable.Rows.Count; z++)
							{
								DataRow dr = tmpColumnAuthTable.Rows[z];

								if (dr["AUTH"].ToString() == "1")
								{
									if (dr["COL"].ToString() == tmpCol.ColumnName)
									{
										m_Grid.Cols[i].Visible = true;
										break;
									}
								}
							}
						}
					}
				}

				//Grid Width Set
				string tmpWidth = string.Empty;
				int nWidth = 0;
				StringBuilder sb = new StringBuilder(512);

				// Uses the same ini key as ExecuteLoad, so both modes share one width list for the
				// same StatId.
				CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
				tmpWidth = sb.ToString();

				if (tmpWidth != "NoData" && tmpWidth.Trim() != "")
				{
					for (int i = 0; i < tmpTable.Columns.Count; i++)
					{
						int iSpace = tmpWidth.IndexOf(" ", 0, tmpWidth.Length);

						if (iSpace != -1)
						{
							nWidth = Convert.ToInt32(tmpWidth.Substring(0, iSpace));
							tmpWidth = tmpWidth.Remove(0, iSpace).Trim();
						}
						else
						{
							nWidth = Convert.ToInt32(tmpWidth);
						}

						m_Grid.Cols[i].Width = nWidth;
					}
				}
			}
			return tmpTable;
		}
		/// <summary>
		/// 기준 : 접종코드
		/// </summary>
		/// <returns></returns>
		///２권환자(신규):Patient + Vaccine, 가족관계(추가) : Patient1
		///２권(신규)리스트: VCODE(VACCINE.VCODE), 코드(VACCINE.VNAME), 예방백신 횟수, 0차, 1차，‥…, 9차，기타
		///２권환자(추가)리스트: 빈칸,성명(PATIENT.PATIENT)，성별(PATIENT.GENDER),생년월일(PATIENT.BIRTHDAY),
		///		주민번호(PATIENT.PREGI),전화(PATIENT.TEL),핸드폰(PATIENT.TEL2),예방접종섭취횟수(VCODE.VNAME)
		private bool LoadData()
		{
			// Starting from null is harmless because C# string concatenation treats null as empty.
			string tmpQuery = null;

			if (m_DataSet != null)
			{
				if (m_SubQuery != string.Empty)
				{
					tmpQuery += "SELECT P.CNO, P.PATIENT, GetSexStr(P.GENDER) AS GENDER, P.BIRTHDAY, ";
					// When masking is enabled, the registration number is passed through
					// GetRegiMasking instead of being selected raw.
					tmpQuery += YSRQueryCom.UsingRegiMasking() == true ?
					"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " :
					"P.PREGI AS PREGI, ";
					// The LEFT JOIN to PATIENT1 keeps patients that have no PATIENT1 row; TEL2 is
					// then null for them.
					tmpQuery += "P.ADDRESS, substring(P.TEL,0,14) AS TEL, substring(P1.TEL2,0,14) AS TEL2, V.CHASU ";
					tmpQuery += "FROM PATIENT P ";
					tmpQuery += "INNER JOIN VACCINE V ";
					tmpQuery += "ON P.CNO = V.CNO ";
					tmpQuery += "LEFT OUTER JOIN PATIENT1 P1 ";
					tmpQuery += "ON P.CNO = P1.CNO ";
					tmpQuery += "WHERE V.EXPFLAG = 0 ";
					tmpQuery += aDuration;
					tmpQuery += m_SubQuery;
					tmpQuery += m_Filter;
				}
				else
				{
					// Groups by code, name and dose number, so each result row is one (VCODE,
					// CHASU) count that CombineQuery pivots into columns.
					tmpQuery += "SELECT VCODE, VNAME, CHASU, COUNT(VCODE) AS CNTVCODE FROM VACCINE V ";
					tmpQuery += "WHERE EXPFLAG = 0 ";
					tmpQuery += aDuration;
					tmpQuery += m_Filter;
					tmpQuery += "GROUP BY VCODE, VNAME, CHASU ";
				}

				// Sorts by the first selected column, CNO in patient mode and VCODE in summary
				// mode; CombineQuery relies on equal codes arriving next to each other.
				tmpQuery += "ORDER BY 1 ";

                // Clears earlier results so that repeated loads replace the rows instead of
                // appending to them.
                m_DataSet.Clear();
				m_JinryoVacStatInfoList.DataTable.Clear();

                if (m_SubQuery != string.Empty)
                {
                    YSRConnect.YSRExecuteFill(tmpQuery, m_JinryoVacStatInfoList.DataTable);
                }
                else
                {
                    this.CombineQuery(tmpQuery);
                }

				if (m_JinryoVacStatInfoList.Count >= 0)
				{
					m_JinryoVacStatInfoList.SetColsCaption();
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

		/// <summary>
		/// Pivots the grouped rows into one table row per vaccine code. The first row of a code
		/// creates a zeroed row; later rows with the same code add their counts to the matching
		/// dose column and to SUM.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			string vcode = string.Empty;
			int row = 0;

			DataTable dt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

			foreach (DataRow tmpRow in dt.Rows)
			{
				// Only compares with the previous row's code, so a code is merged only when its
				// rows are consecutive, which ORDER BY 1 guarantees.
				if (vcode == tmpRow["VCODE"].ToString())
				{
					// 합계
					UBDataRowInfo dwItem = m_JinryoVacStatInfoList.GetItem(row - 1);

					// CHASU values 1 to 9 map to their own columns; any other value, including 0,
					// is added to ETC.
					switch (tmpRow["CHASU"].ToString())
					{
						case "1":
							dwItem.SetValue(JinryoVacStatInfoList.ONE, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.ONE)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "2":
							dwItem.SetValue(JinryoVacStatInfoList.TWO, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.TWO)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "3":
							dwItem.SetValue(JinryoVacStatInfoList.THREE, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.THREE)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "4":
							dwItem.SetValue(JinryoVacStatInfoList.FOUR, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.FOUR)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "5":
							dwItem.SetValue(JinryoVacStatInfoList.FIVE, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.FIVE)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "6":
							dwItem.SetValue(JinryoVacStatInfoList.SIX, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.SIX)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "7":
							dwItem.SetValue(JinryoVacStatInfoList.SEVEN, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.SEVEN)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "8":
							dwItem.SetValue(JinryoVacStatInfoList.EIGHT, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.EIGHT)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						case "9":
							dwItem.SetValue(JinryoVacStatInfoList.NINE, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.NINE)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
						default:
							dwItem.SetValue(JinryoVacStatInfoList.ETC, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.ETC)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
							break;
					}
					// Counts are stored as strings, so each addition parses the stored and
					// incoming values, adds them, and writes the sum back as text.
					dwItem.SetValue(JinryoVacStatInfoList.SUM, Convert.ToString(Convert.ToInt32(dwItem.GetValue(JinryoVacStatInfoList.SUM)) + Convert.ToInt32(tmpRow["CNTVCODE"])));
				}
				else
				{// Insert New Item
					// Example: rows (A,1,3), (A,2,5), (B,0,2) produce A with ONE=3, TWO=5, SUM=8,
					// and B with ETC=2, SUM=2.
					DataRow dr = m_JinryoVacStatInfoList.DataTable.NewRow();
					dr[JinryoVacStatInfoList.VCODE.ColumnName] = tmpRow["VCODE"].ToString();
					dr[JinryoVacStatInfoList.VNAME.ColumnName] = tmpRow["VNAME"].ToString();
					dr[JinryoVacStatInfoList.ONE.ColumnName] = "0";
					dr[JinryoVacStatInfoList.TWO.ColumnName] = "0";
					dr[JinryoVacStatInfoList.THREE.ColumnName] = "0";
					dr[JinryoVacStatInfoList.FOUR.ColumnName] = "0";
					dr[JinryoVacStatInfoList.FIVE.ColumnName] = "0";
					dr[JinryoVacStatInfoList.SIX.ColumnName] = "0";
					dr[JinryoVacStatInfoList.SEVEN.ColumnName] = "0";
					dr[JinryoVacStatInfoList.EIGHT.ColumnName] = "0";
					dr[JinryoVacStatInfoList.NINE.ColumnName] = "0";
					dr[JinryoVacStatInfoList.ETC.ColumnName] = "0";
					dr[JinryoVacStatInfoList.SUM.ColumnName] = "0";

					switch (tmpRow["CHASU"].ToString())
					{
						case "1":
							dr[JinryoVacStatInfoList.ONE.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "2":
							dr[JinryoVacStatInfoList.TWO.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "3":
							dr[JinryoVacStatInfoList.THREE.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "4":
							dr[JinryoVacStatInfoList.FOUR.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "5":
							dr[JinryoVacStatInfoList.FIVE.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "6":
							dr[JinryoVacStatInfoList.SIX.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "7":
							dr[JinryoVacStatInfoList.SEVEN.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "8":
							dr[JinryoVacStatInfoList.EIGHT.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						case "9":
							dr[JinryoVacStatInfoList.NINE.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
						default:
							dr[JinryoVacStatInfoList.ETC.ColumnName] = tmpRow["CNTVCODE"].ToString();
							break;
					}
					dr[JinryoVacStatInfoList.SUM.ColumnName] = tmpRow["CNTVCODE"].ToString();

					m_JinryoVacStatInfoList.DataTable.Rows.Add(dr);
					row++;
				}

				// Remembers this code so the next row can decide whether to merge or to start a
				// new row.
				vcode = tmpRow["VCODE"].ToString();
			}
		}
	}
}
