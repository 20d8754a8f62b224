/*
 * Builds an eight-row statistics table for a date range and binds it to a C1FlexGrid. The
 * constructor locates the INI file, creates the DataSet and its table, and turns the condition's
 * dates into a month filter. ExecuteLoad runs LoadData, which picks an SQL query by the
 * in/out-patient choice. CombineQuery then adds the query results and the patient counts into the
 * MonthGun matrix, derives totals and per-case averages, and copies the matrix into the table's
 * rows. Finally, ExecuteLoad sets grid captions and formats, shows only permitted columns, and
 * applies widths from the INI.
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
	public class JinryoMonthGunManager
	{
		/// <summary>
		/// Each manager keeps its own grid, condition and date filter.
		/// </summary>
		private string m_SubQuery = string.Empty;
		private string m_Filter = string.Empty;
		private string m_DetailQuery = string.Empty;
		
		/// <summary>
		/// Static, so every manager names its own DataSet with this same value.
		/// </summary>
		private static string m_DataSetName = "JrMonthGunSet";

		private JinryoMonthGunInfoList m_JinryoMonthGunInfoList;
		private DataSet m_DataSet;

		private C1FlexGrid m_Grid;
		private YSRStatSearchCondi m_Condi = null;

		/// <summary>
		/// Only the start year picks the year-suffixed tables in every query, so a range crossing a
		/// year end reads only the start year's tables.
		/// </summary>
		private int aStartYear;
		private int aEndYear;
		/// <summary>
		/// An SQL WHERE fragment on MONTH(JS.JSDATE) that ends in a space so more text can follow.
		/// LoadData reuses it with the column renamed to T.PAYDATE.
		/// </summary>
		private string aDuration;

		/// <summary>
		/// Rows 0–7 line up with the eight labelled rows from SetDataRow. Columns 0–8 are indexed
		/// by each source row's UDEPT and column 9 holds the row total. A UDEPT of 9 is overwritten
		/// by the totals, and a UDEPT of 10 or more throws IndexOutOfRangeException.
		/// </summary>
		private double[,] MonthGun = new double[8, 10];
		private string m_IniFile = string.Empty;				
		
		public JinryoMonthGunManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;			
			m_Grid = aGrid;			

			m_SubQuery = string.Empty;
			m_DetailQuery = string.Empty;
			m_Filter = string.Empty;
			
			this.InitDataValue();
		}

		public JinryoMonthGunInfoList JinryoMonthGunInfoList
		{
			get
			{
				return this.m_JinryoMonthGunInfoList;
			}
		}

		public DataSet DataSet
		{
			get
			{
				return this.m_DataSet;
			}
		}

		/// <summary>
		/// m_IniFile must be computed before the table object is created, because that constructor
		/// reads the column positions from the file.
		/// </summary>
		private void InitDataValue()
		{
			int i;
			// Keeps StartupPath up to and including its last backslash, dropping the final folder,
			// then appends windows\FStat_C.ini. For example, C:\App\Bin becomes
			// C:\App\windows\FStat_C.ini.
			i = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
			m_IniFile=Application.StartupPath.Remove(i+1, Application.StartupPath.Length-i-1);			
			m_IniFile += "windows\\FStat_C.ini";

			m_DataSet = new DataSet(JinryoMonthGunManager.m_DataSetName);						
			m_JinryoMonthGunInfoList = new JinryoMonthGunInfoList(m_DataSet, m_Condi, m_IniFile);			

			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

			// When both dates fall in the same year, the filter keeps the months from the start
			// month to the end month. For example, start month 2 and end month 5 give a lower
			// bound of 2 and an upper bound of 5.
			if (aStartYear == aEndYear)
			{
				aDuration = "MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
				aDuration += "AND MONTH(JS.JSDATE) <= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.EndDate).Month.ToString()) + " ";
			}
			else
			{
				// When the years differ, only the lower month bound is applied, against the start
				// year's tables.
				aDuration = "MONTH(JS.JSDATE) >= " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";				
			}
		}

		/// <summary>
		/// Returns the filled table, or a new table with no columns when LoadData returns false. In
		/// both cases the width step and the GUBUN styling below still run against the grid.
		/// </summary>
		public DataTable ExecuteLoad()
		{
            DataTable dt = new DataTable();
			
			DataTable dtColInfo = new DataTable();
            
			if(this.LoadData())
			{
				m_Grid.DataSource = this.DataSet;
				m_Grid.DataMember = this.JinryoMonthGunInfoList.DataTable.TableName;

                dt = this.JinryoMonthGunInfoList.DataTable;
                dtColInfo = YSRQueryCom.GetColumnAuth(m_Condi);
				
				if(dt.Columns.Count > 0)
				{
					for(int i=0; i<dt.Columns.Count; i++)
					{
						// Grid column i is paired with data column i by position. Every column
						// starts read-only and hidden, with the table's caption.
						DataColumn dc = dt.Columns[i];
						m_Grid.Cols[i].AllowEditing = false;
						m_Grid.Cols[i].Caption = dc.Caption;
						m_Grid.Cols[i].Visible = false;						
						
						// The amount columns are right-aligned and shown with thousands
						// separators.
						if(dc.ColumnName == JinryoMonthGunInfoList.ILBAN.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.AREA.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.PUBLIC.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.BOHOONE.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.BOHOTWO.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.JABO.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.SANJAE.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.JAEHAE.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.KONGSANG.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.SUM.ColumnName)
						{
							m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
							m_Grid.Cols[i].Format = "#,##0";												
						}

						// A column in this list becomes visible only if the permission table has a
						// row with AUTH "1" and COL equal to its name. Columns outside the list
						// stay hidden.
						if(dc.ColumnName == JinryoMonthGunInfoList.ILBAN.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.AREA.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.PUBLIC.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.BOHOONE.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.BOHOTWO.ColumnName 
							| dc.ColumnName == JinryoMonthGunInfoList.JABO.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.SANJAE.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.JAEHAE.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.KONGSANG.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.SUM.ColumnName
							| dc.ColumnName == JinryoMonthGunInfoList.GUBUN.ColumnName)
						{
							for(int j=0; j < dtColInfo.Rows.Count; j++)
							{
								System.Data.DataRow drow = dtColInfo.Rows[j];

								if(drow["AUTH"].ToString() == "1" && drow["COL"].ToString() == dc.ColumnName)
								{
									m_Grid.Cols[i].Visible = true;	
									break;
								}
							}
						}						
					}
				}
			}

			int aWidth = 0;
			string aPos = string.Empty;

			StringBuilder SB = new StringBuilder(512);
			// Widths come from key <StatId>_WIDTH as space-separated integers applied to the
			// columns in order. The "NoData" default tells a missing key apart from an empty one,
			// and both skip sizing.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", SB, 512, this.m_IniFile);
			aPos = SB.ToString();

			if(aPos != "NoData" && aPos.Trim() != "")
			{
				for(int i=0; i < dt.Columns.Count; i++)
				{						
					try
					{
						// When no space remains, aPos is not cleared, so the last number is reused
						// for every later column: "80 120" on three columns gives widths 80, 120
						// and 120. A token that Convert.ToInt32 rejects is swallowed by the catch,
						// and that column keeps its width.
						int iPos = aPos.IndexOf(" ", 0, aPos.Length);

						if(iPos != -1)
						{
							aWidth = Convert.ToInt32(aPos.Substring(0, iPos));
							aPos  = aPos.Remove(0, iPos).Trim();
						}
						else
						{
							aWidth = Convert.ToInt32(aPos);
						}

						m_Grid.Cols[i].Width = aWidth;
					}
					catch
					{}
				}
			}
		
			// GUBUN is looked up by name rather than index, so this styling follows the column
			// wherever the INI places it.
			m_Grid.Cols[JinryoMonthGunInfoList.GUBUN.ColumnName].Style.BackColor = Color.LemonChiffon;
			m_Grid.Cols[JinryoMonthGunInfoList.GUBUN.ColumnName].TextAlign = TextAlignEnum.CenterCenter;
			
			return dt;
		}

		/// <summary>
		/// Chooses the query by m_Condi.OutIn. All unions both parts, In takes only the inpatient
		/// totals, and any other value takes only the outpatient rows. Both parts return the same
		/// seven columns, so UNION ALL and CombineQuery can treat them alike.
		/// </summary>
		private bool LoadData()
		{			
			string aQuery = null;

			if(this.m_DataSet != null)
			{
				if(m_Condi.OutIn == enOutIn.All)
				{
					// Outpatient part: one row per record joined on WNO, where RECVMONEY includes
					// ALRDRCPT.
					aQuery = "SELECT ";
					aQuery += "JS.WNO, ";
					aQuery += "JS.UDEPT, ";					
					aQuery += "T.TOTJINRYOBI, ";
					aQuery += "T.CHUNGGU, ";
					aQuery += "(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
					aQuery += "T.BONGY, ";
					aQuery += "T.BONNGY ";					
					aQuery += "FROM ";
					aQuery += "JSO" + aStartYear.ToString() + " JS ";
					aQuery += "INNER JOIN TSUNABO" + aStartYear.ToString() + " T ";
					aQuery += "ON JS.WNO = T.WNO ";
					aQuery += "WHERE ";
					aQuery += aDuration;
					aQuery += "UNION ALL ";
					aQuery += "SELECT ";
					// Inpatient part: one total per UDEPT under a constant WNO of 0, which
					// CombineQuery uses to skip the DISO lookup. Here TOTJINRYOBI is CHUNGGU plus
					// BONGY, and the month filter applies to T.PAYDATE.
					aQuery += "0 AS WNO, ";
					aQuery += "A.UDEPT, ";
					aQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
					aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
					aQuery += "SUM(T.RECVMONEY) AS RECVMONEY, ";
					aQuery += "SUM(T.BONGY) AS BONGY, ";
					aQuery += "SUM(T.BONNGY) AS BONNGY ";
					aQuery += "FROM ";
					aQuery += "ADM A ";
					aQuery += "INNER JOIN TSUNABI" + aStartYear.ToString() + " T ";
					aQuery += "ON A.ADMNO = T.ADMNO ";
					aQuery += "WHERE ";
					aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
					aQuery += "GROUP BY A.UDEPT ";													
				}				
				else if(m_Condi.OutIn == enOutIn.In)
				{
					aQuery = "SELECT ";
					aQuery += "0 AS WNO, ";
					aQuery += "A.UDEPT, ";
					aQuery += "SUM(T.CHUNGGU + T.BONGY) AS TOTJINRYOBI, ";
					aQuery += "SUM(T.CHUNGGU) AS CHUNGGU, ";
					aQuery += "SUM(T.RECVMONEY) AS RECVMONEY, ";
					aQuery += "SUM(T.BONGY) AS BONGY, ";
					aQuery += "SUM(T.BONNGY) AS BONNGY ";
					aQuery += "FROM ";
					aQuery += "ADM A ";
					aQuery += "INNER JOIN TSUNABI" + aStartYear.ToString() + " T ";
					aQuery += "ON A.ADMNO = T.ADMNO ";
					aQuery += "WHERE ";
					aQuery += aDuration.Replace("JS.JSDATE", "T.PAYDATE");
					aQuery += "GROUP BY A.UDEPT ";					
				}
				else
				{
					aQuery = "SELECT ";
					aQuery += "JS.WNO, ";
					aQuery += "JS.UDEPT, ";					
					aQuery += "T.TOTJINRYOBI, ";
					aQuery += "T.CHUNGGU, ";
					aQuery += "(T.RECVMONEY + T.ALRDRCPT) AS RECVMONEY, ";
					aQuery += "T.BONGY, ";
					aQuery += "T.BONNGY ";					
					aQuery += "FROM ";
					aQuery += "JSO" + aStartYear.ToString() + " JS ";
					aQuery += "INNER JOIN TSUNABO" + aStartYear.ToString() + " T ";
					aQuery += "ON JS.WNO = T.WNO ";
					aQuery += "WHERE ";
					aQuery += aDuration;					
				}
				// Clearing is needed because SetDataRow appends eight new rows on each load;
				// without it, rows would pile up across loads.
				this.m_DataSet.Clear();
				this.m_JinryoMonthGunInfoList.DataTable.Clear();

				this.CombineQuery(aQuery);

                if (this.m_JinryoMonthGunInfoList.Count >= 0)
				{
					this.m_JinryoMonthGunInfoList.SetColsCaption();
					return true;
				}

                return false;
			}

            return false;
		}

		/// <summary>
		/// The steps must run in this order: counts must exist before GunDangSum divides by them,
		/// and CalcDataRow must copy the matrix last.
		/// </summary>
		private void CombineQuery(string aQuery)
		{
			string aPano = string.Empty;
			int index = 0;

			//matrix 초기화
			Array.Clear(this.MonthGun, 0, this.MonthGun.Length);
			this.SetDataRow();

			DataTable dtJinmst = YSRConnect.YSRExecuteFill(aQuery, "SUNAB");

			for (int i=0; i < dtJinmst.Rows.Count; i++) 
			{
				DataRow drow = dtJinmst.Rows[i];

				// A row with a real WNO is skipped when the first DISO row for that WNO has BSUSUL
				// "1", and it is counted when DISO has no row for it. aPano keeps its value across
				// iterations, but the test reads it only after reassigning it or when the row
				// count already decides.
				if (drow["WNO"].ToString() != "0")
				{
					//나의료보호 산정특례를 제외
					DataTable dtDiso = YSRConnect.YSRExecuteFill("SELECT "
						+ "BSUSUL "
						+ "FROM "
						+ "DISO" + aStartYear.ToString() + " "
						+ "WHERE "
						+ "WNO = " + drow["WNO"].ToString() + " ", "DISO");

					if (dtDiso.Rows.Count > 0)
					{
						aPano = dtDiso.Rows[0]["BSUSUL"].ToString();
					}

					if (dtDiso.Rows.Count == 0 | aPano != "1")
					{
						// UDEPT picks the matrix column. Convert.ToInt32 rounds any fractional
						// amount to a whole number before it is added.
						index = Convert.ToInt32(drow["UDEPT"].ToString());//index = 진료과 번호
						this.MonthGun[0, index] = this.MonthGun[0, index] + Convert.ToInt32(drow["TOTJINRYOBI"]);//급여총액
						this.MonthGun[1, index] = this.MonthGun[1, index] + Convert.ToInt32(drow["CHUNGGU"]);//청구액
						this.MonthGun[2, index] = this.MonthGun[2, index] + Convert.ToInt32(drow["RECVMONEY"]);//진료수납액
						this.MonthGun[3, index] = this.MonthGun[3, index] + Convert.ToInt32(drow["BONGY"]);//본인부담금						
						this.MonthGun[4, index] = this.MonthGun[4, index] + Convert.ToInt32(drow["BONNGY"]);//비급여
					}
				}
				else
				{
					index = Convert.ToInt32(drow["UDEPT"].ToString());//index = 진료과 번호
					this.MonthGun[0, index] = this.MonthGun[0, index] + Convert.ToInt32(drow["TOTJINRYOBI"]);//급여총액
					this.MonthGun[1, index] = this.MonthGun[1, index] + Convert.ToInt32(drow["CHUNGGU"]);//청구액
					this.MonthGun[2, index] = this.MonthGun[2, index] + Convert.ToInt32(drow["RECVMONEY"]);//진료수납액
					this.MonthGun[3, index] = this.MonthGun[3, index] + Convert.ToInt32(drow["BONGY"]);//본인부담금						
					this.MonthGun[4, index] = this.MonthGun[4, index] + Convert.ToInt32(drow["BONNGY"]);//비급여
				}
			}

			if(m_Condi.OutIn == enOutIn.All)
			{
				GunsuIn(); //건수	
				GunsuOut(); //건수							
			}
			else if(m_Condi.OutIn == enOutIn.In)
			{
				GunsuIn(); //건수					
			}
			else if(m_Condi.OutIn == enOutIn.Out)
			{
				GunsuOut(); //건수							
			}
    
			this.GunDangSum();							
			this.CalcDataRow();
		}

		/// <summary>
		/// First sums columns 0–8 into column 9 for every row; rows 6 and 7 are still zero at that
		/// point. Then, for each column including the total, it divides the amount and claim rows
		/// by the count. For example, 300000 over 3 and 200000 over 1 give 100000 and 200000, while
		/// the total column gives 500000 / 4 = 125000, not the sum of the averages.
		/// </summary>
		private void GunDangSum()
		{
			
			for (int i=0; i < 8; i++)
			{
				//합계
				this.MonthGun[i, 9] = this.MonthGun[i, 0] + this.MonthGun[i, 1] + this.MonthGun[i, 2] + this.MonthGun[i, 3]
					+ this.MonthGun[i, 4] + this.MonthGun[i, 5] + this.MonthGun[i, 6] + this.MonthGun[i, 7] + this.MonthGun[i, 8];
			}

			//건당 자료 분석
			//MonthGun[5] : 건수, MonthGun[0][1] : 급여총액, 청구액 - 건당 자료 분석
			for (int i=0; i < 10; i++)
			{
				// A zero count leaves both averages at 0 instead of dividing.
				if (this.MonthGun[5, i] != 0)
				{
					this.MonthGun[6, i] = this.MonthGun[0, i] / this.MonthGun[5, i];
					this.MonthGun[7, i] = this.MonthGun[1, i] / this.MonthGun[5, i];
				}
			}
		}

		/// <summary>
		/// Counts outpatient cases: each distinct group of CNO, UDEPT and JJGUBUN adds one to row 5
		/// of its UDEPT column. So one CNO with two JJGUBUN values in the same UDEPT counts twice.
		/// </summary>
		private void GunsuOut()
		{
			int index = 0;

			//외래환자
			DataTable dtJsno = YSRConnect.YSRExecuteFill(
				"SELECT "
				+ "CNO, "
				+ "UDEPT "
				+ "FROM "
				+ "JSO" + aStartYear.ToString() + " JS "
				+ "WHERE "
				+ aDuration
				+ "GROUP BY CNO, UDEPT, JJGUBUN ", "JSO");

			for (int i=0; i < dtJsno.Rows.Count; i++)
			{
				index = Convert.ToInt32(dtJsno.Rows[i]["UDEPT"].ToString());
				this.MonthGun[5, index] = this.MonthGun[5, index] + 1;
			}
		}

		/// <summary>
		/// Counts inpatient cases: each distinct pair of CNO and UDEPT found through ADM and the
		/// year's JSI table adds one to row 5. With OutIn All, these add to the outpatient counts
		/// in the same cells.
		/// </summary>
		private void GunsuIn()
		{
			int index = 0;

			//입원환자
			DataTable dtAdmno = YSRConnect.YSRExecuteFill("SELECT "
				+ "DISTINCT "
				+ "JS.CNO, "
				+ "A.UDEPT "
				+ "FROM "
				+ "ADM A "
				+ "INNER JOIN JSI" + aStartYear.ToString() + " JS "
				+ "ON A.ADMNO = JS.ADMNO "
				+ "WHERE "
				+ aDuration, "JSO");

			for (int i=0; i < dtAdmno.Rows.Count; i++)
			{
				index = Convert.ToInt32(dtAdmno.Rows[i]["UDEPT"].ToString());
				this.MonthGun[5, index] = this.MonthGun[5, index] + 1;
			}
		}

		/// <summary>
		/// Appends the eight labelled rows in the order of MonthGun rows 0–7, with each amount set
		/// to "0", which the Double columns convert. Each column is set by name, so the table must
		/// hold all eleven columns or the indexer throws.
		/// </summary>
		private void SetDataRow()
		{
			for(int i = 0; i < 8; i++)
			{
				string aGubun = string.Empty;

				switch(i)
				{
					case 0 :						
						aGubun = "급여총액";						
						break;
					case 1 :						
						aGubun = "청구액";						
						break;
					case 2 :						
						aGubun = "진료수납액";						
						break;
					case 3 :						
						aGubun = "본인부담금";						
						break;
					case 4 :						
						aGubun = "비급여";						
						break;
					case 5 :						
						aGubun = "건수";						
						break;
					case 6 :						
						aGubun = "건당진료비";						
						break;
					case 7 :						
						aGubun = "건당청구액";						
						break;
				}

				DataRow newRow = this.m_JinryoMonthGunInfoList.DataTable.NewRow();				

				newRow[JinryoMonthGunInfoList.GUBUN.ColumnName] = aGubun;
				newRow[JinryoMonthGunInfoList.ILBAN.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.AREA.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.PUBLIC.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.BOHOONE.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.BOHOTWO.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.JABO.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.SANJAE.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.JAEHAE.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.KONGSANG.ColumnName] = "0";
				newRow[JinryoMonthGunInfoList.SUM.ColumnName] = "0";

				this.m_JinryoMonthGunInfoList.DataTable.Rows.Add(newRow);
			}		
		}

		/// <summary>
		/// Copies MonthGun row i into GetItem(i). Matrix column j goes to the j-th of ILBAN through
		/// KONGSANG, and column 9 goes to SUM, so this relies on SetDataRow's row order.
		/// </summary>
		private void CalcDataRow()
		{
			for(int i = 0; i < 8; i++)
			{
				YSR.YSRComClass.UBDataRowInfo oDataRow = this.m_JinryoMonthGunInfoList.GetItem(i);
				oDataRow.SetValue(JinryoMonthGunInfoList.ILBAN, this.MonthGun[i, 0].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.AREA, this.MonthGun[i, 1].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.PUBLIC, this.MonthGun[i, 2].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.BOHOONE, this.MonthGun[i, 3].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.BOHOTWO, this.MonthGun[i, 4].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.JABO, this.MonthGun[i, 5].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.SANJAE, this.MonthGun[i, 6].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.JAEHAE, this.MonthGun[i, 7].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.KONGSANG, this.MonthGun[i, 8].ToString());
				oDataRow.SetValue(JinryoMonthGunInfoList.SUM, this.MonthGun[i, 9].ToString());
			}
		}
	}
}
