/*
 * Loads the FStat20 claim counts for one month into a ChungguJungAekInfoList table and shows them
 * in a C1FlexGrid. The constructor works out the ini path and builds the table. ExecuteLoad then
 * runs LoadData, binds the grid, and sets each column's caption, format, visibility from column
 * authority and width from the ini. LoadData builds one UNION ALL query over the yearly claim
 * tables, CombineQuery seeds ten fixed rows (nine categories and a total), and CalcDataRow adds
 * each fetched row to its category row and to the total. The info list, data set and year range
 * are per-instance state, created once and reused on each ExecuteLoad.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// FStat20
	/// </summary>
	public class ChungguJungAekManager
	{
        #region Declare Variable
        /// <summary>
        /// Each manager keeps its own condition, grid and year range.
        /// </summary>
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        /// <summary>
        /// Name of the DataSet that holds the single info table.
        /// </summary>
        private static string m_DataSetName = "CgJinryobiInfoSet";

		private ChungguJungAekInfoList m_ChungguJungAekInfoList;

		private DataSet m_DataSet;

		private C1FlexGrid m_Grid;

        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Inclusive bounds: LoadData queries one table for each year from aStartYear to aEndYear.
        /// </summary>
        private Int32 aStartYear;
        private Int32 aEndYear;
        /// <summary>
        /// A WHERE clause on the month, shared by every SELECT and subquery that LoadData writes.
        /// </summary>
        private string aDuration;

        private string m_IniFile = string.Empty;

		#endregion

		/// <summary>
		/// 생성자
		/// </summary>
        public ChungguJungAekManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
            // The condition must be stored before InitDataValue runs, because that method reads
            // its dates and StatId.
            m_Condi = aCondi;
			m_Grid = aGrid;

			m_SubQuery = string.Empty;
			m_Filter = string.Empty;

            InitDataValue();
		}

		#region Property

		public ChungguJungAekInfoList ChungguJungAekInfoList
		{
			get{return m_ChungguJungAekInfoList;}
		}

		public DataSet DataSet
		{
			get{return m_DataSet;}
		}

		#endregion

		private void InitDataValue()
		{
			// Keeps the startup path up to and including its last backslash, so the ini file sits
			// in a windows folder beside the startup folder; for example "D:\Root\Bin" becomes
			// "D:\Root\windows\FStat_C.ini".
			Int32 nLastIndex = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
			m_IniFile = Application.StartupPath.Remove(nLastIndex + 1, Application.StartupPath.Length - nLastIndex - 1);
			m_IniFile += @"windows\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);

            // The table and its ini-driven columns are built once here; each load only clears and
            // refills the rows.
            m_ChungguJungAekInfoList = new ChungguJungAekInfoList(m_DataSet, m_Condi, m_IniFile);

            // Convert.ToDateTime throws if StartDate or EndDate cannot be parsed as a date, so
            // construction fails when the condition holds a bad date.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Only the start date's month is used, unpadded (March gives 3), and every year's
            // query filters on that same month.
            aDuration = "WHERE JRMM = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
		}

		/// <summary>
		/// 받은 조건에 따라서 쿼리 생성하여 리턴
		/// </summary>
		/// <returns></returns>
        public DataTable ExecuteLoad()
		{
            // These stay empty if LoadData fails, so the width loop below does nothing and an
            // empty table is returned.
            DataTable aSourceTable = new DataTable();
            DataTable aColumnAuth = new DataTable();

			if(LoadData())
			{
				// Binding through DataMember by table name makes the grid show the info table's
				// columns.
				m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = m_ChungguJungAekInfoList.DataTable.TableName;

                aSourceTable = m_ChungguJungAekInfoList.DataTable;
                aColumnAuth = YSRQueryCom.GetColumnAuth(m_Condi);
				
				if (aSourceTable.Columns.Count > 0)
				{
					// Grid column i is styled from table column i, which relies on the binding
					// laying out the grid columns in the table's order.
					for(int i = 0; i < aSourceTable.Columns.Count; i++)
					{
                        DataColumn aColumn = aSourceTable.Columns[i];

						m_Grid.Cols[i].AllowEditing = false;	//편집보호
						
						m_Grid.Cols[i].Caption = aColumn.Caption;

                        // Every column starts hidden and is shown only when the authority table
                        // has a row whose COL equals the column name and whose AUTH is "1"; with
                        // no such row the column stays hidden.
                        m_Grid.Cols[i].Visible = false;

                        // The four count columns get right alignment and thousands separators;
                        // UDEPT and ADMOPD keep the grid defaults.
                        if (aColumn.ColumnName == ChungguJungAekInfoList.SINJANG.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.YOOL.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.AEK.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.YOOLAEK.ColumnName)
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }

                        if (aColumn.ColumnName == ChungguJungAekInfoList.UDEPT.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.ADMOPD.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.SINJANG.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.YOOL.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.AEK.ColumnName ||
                            aColumn.ColumnName == ChungguJungAekInfoList.YOOLAEK.ColumnName)
                        {
                            for (Int32 j = 0; j < aColumnAuth.Rows.Count; j++)
                            {
                                DataRow aColumnAuthRow = aColumnAuth.Rows[j];

                                if (aColumnAuthRow["AUTH"].ToString() == "1" && aColumnAuthRow["COL"].ToString() == aColumn.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
					}
				}
			}

			string sWidthBuffer = string.Empty;
			Int32 nWidthIndex = 0;

			StringBuilder stbWidth = new StringBuilder(512);
			// Widths are a space-separated list of integers in column order, read from the
			// "<StatId>_WIDTH" key, with "NoData" standing for an absent key.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", stbWidth, 512, m_IniFile);
			sWidthBuffer = stbWidth.ToString();

			if (sWidthBuffer != "NoData" && sWidthBuffer.Trim() != "")
			{
				for (int i = 0; i <  aSourceTable.Columns.Count; i++)
				{
                    // A token that fails to parse throws before Remove runs, so it stays at the
                    // front and every later column fails the same way and keeps its current width;
                    // "80 x 60" sets only the first column.
                    try
                    {
                        // Takes one token per column; once only one token is left it is never
                        // removed, so every remaining column gets that width. For example, "80 60"
                        // over six columns gives 80 to the first and 60 to the other five.
                        Int32 nIndex = sWidthBuffer.IndexOf(" ", 0, sWidthBuffer.Length);
                        if (nIndex != -1)
                        {
                            nWidthIndex = Convert.ToInt32(sWidthBuffer.Substring(0, nIndex));
                            sWidthBuffer = sWidthBuffer.Remove(0, nIndex).Trim();
                        }
                        else
                        {
                            nWidthIndex = Convert.ToInt32(sWidthBuffer);
                        }

                        m_Grid.Cols[i].Width = nWidthIndex;
                    }
                    catch
                    {
                    }
				}
			}

            // The lookup is by name, so the category column gets its highlight and centring
            // wherever the ini placed it.
            m_Grid.Cols[ChungguJungAekInfoList.UDEPT.ColumnName].Style.BackColor = Color.LemonChiffon;
            m_Grid.Cols[ChungguJungAekInfoList.UDEPT.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

			// The returned table is the live info table bound to the grid.
			return aSourceTable;
		}

		#region Create DataSet

		/// <summary>
        /// 보험구분별 정율/정액 청구 건수 조회 쿼리를 생성하여 데이터를 채운다.
		/// </summary>
		/// <returns>성공 여부</returns>
        private bool LoadData()
        {
            // Starting from null does no harm, because string concatenation treats null as empty.
            string m_Query = null;

            if (m_DataSet != null)
            {
                string m_CGTable = string.Empty;

                // Example: a range covering two years writes four SELECTs, joined by three UNION
                // ALLs, and one closing ORDER BY.
                for (int i = aStartYear; i <= aEndYear; i++)
                {
                    // Each year has its own claim table, named by YSRBohumTable from the year and
                    // the user.
                    m_CGTable = YSRBohumTable.CGNormalTable(i.ToString(), 0, m_Condi.UserId);
                    if (m_Condi.OutIn == enOutIn.All)
                    {
                        // The first SELECT tags every row of the month 'il', and each is counted
                        // by its JJGUBUN. The second repeats, tagged 'JR', only those JJGUBUN 2
                        // rows whose CNO also has a JJGUBUN 3 or 4 row in the same table and
                        // month.
                        m_Query += "SELECT ADMOPD, UDEPT, JJGUBUN, 'il' as JR FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "UNION ALL ";
                        m_Query += "SELECT ADMOPD, UDEPT, JJGUBUN, 'JR' AS JR FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND JJGUBUN = 2 AND CNO IN(SELECT CNO FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND (JJGUBUN BETWEEN 3 AND 4)) ";
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        m_Query += "SELECT ADMOPD, UDEPT, JJGUBUN, 'il' as JR FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        // In and Out differ from All only in limiting the outer SELECTs to ADMOPD
                        // 0 or 1; the CNO subquery carries no such limit.
                        m_Query += "AND ADMOPD = 0 ";
                        m_Query += "UNION ALL ";
                        m_Query += "SELECT ADMOPD, UDEPT, JJGUBUN, 'JR' AS JR FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND ADMOPD = 0 AND JJGUBUN = 2 AND CNO IN(SELECT CNO FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND (JJGUBUN BETWEEN 3 AND 4)) ";
                    }
                    else if (m_Condi.OutIn == enOutIn.Out)
                    {
                        m_Query += "SELECT ADMOPD, UDEPT, JJGUBUN, 'il' as JR FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND ADMOPD = 1 ";
                        m_Query += "UNION ALL ";
                        m_Query += "SELECT ADMOPD, UDEPT, JJGUBUN, 'JR' AS JR FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND ADMOPD = 1 AND JJGUBUN = 2 AND CNO IN(SELECT CNO FROM " + m_CGTable + " ";
                        m_Query += aDuration;
                        m_Query += "AND (JJGUBUN BETWEEN 3 AND 4)) ";
                    }

                    // No UNION ALL follows the last year, so the ORDER BY comes straight after the
                    // final SELECT.
                    if (i != aEndYear)
                    {
                        m_Query += "UNION ALL ";
                    }
                }

                // Orders by the first selected column, ADMOPD; the tally below gives the same
                // counts in any row order.
                m_Query += "ORDER BY 1 ";

				// Clearing comes first because CombineQuery adds ten new summary rows on every
				// load; without it the rows would pile up across loads.
				m_DataSet.Clear();
				m_ChungguJungAekInfoList.DataTable.Clear();

				CombineQuery(m_Query);
				
				if(m_ChungguJungAekInfoList.Count >= 0)
				{
					// Captions are set again after each fill, and ExecuteLoad reads them into the
					// grid headers.
					m_ChungguJungAekInfoList.SetColsCaption();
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
        /// 받은 쿼리를 이용하여 DataTable을 채운다.
        /// </summary>
        /// <param name="aQuery">쿼리</param>
        private void CombineQuery(string aQuery)
        {
            // The ten summary rows must exist before the tally, which reaches them by position 0
            // to 9.
            SetDataRow();

            // Only the UDEPT, JJGUBUN and JR columns of the fetched rows are read below.
            DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");

            for (Int32 i = 0; i < aDt.Rows.Count; i++)
            {
                DataRow aRow = aDt.Rows[i];
                UBDataRowInfo rowInfo;

                // UDEPT codes 0 to 8 pick the summary row at the same position, and any other code
                // is skipped; a non-numeric or null UDEPT makes Convert.ToInt32 throw. Position 9
                // is never picked here because it holds the total.
                if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 0)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(0);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 1)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(1);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 2)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(2);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 3)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(3);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 4)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(4);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 5)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(5);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 6)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(6);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 7)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(7);
                    CalcDataRow(rowInfo, aRow);
                }
                else if (Convert.ToInt32(aRow["UDEPT"].ToString()) == 8)
                {
                    rowInfo = m_ChungguJungAekInfoList.GetItem(8);
                    CalcDataRow(rowInfo, aRow);
                }
            }
        }

        /// <summary>
        /// 데이터테이블에 기본행을 저장한다.
        /// </summary>
        private void SetDataRow()
        {
            // Rows are added in this fixed order so that each category code equals its row
            // position, with the total last at 9.
            for (int i = 0; i < 10; i++)
            {
                string sKey = string.Empty;
                switch (i)
                {
                    case 0:
                        sKey = "일반";
                        break;
                    case 1:
                        sKey = "직장조합";
                        break;
                    case 2:
                        sKey = "국민공단";
                        break;
                    case 3:
                        sKey = "의료급여1종";
                        break;
                    case 4:
                        sKey = "의료급여2종";
                        break;
                    case 5:
                        sKey = "자보";
                        break;
                    case 6:
                        sKey = "산재";
                        break;
                    case 7:
                        sKey = "공상";
                        break;
                    case 8:
                        sKey = "재해";
                        break;
                    case 9:
                        sKey = "합계";
                        break;
                }

                // All six columns are written, so the table must contain every one of them; a
                // position key that leaves one out makes this indexer throw.
                DataRow aRow = m_ChungguJungAekInfoList.DataTable.NewRow();
                aRow[ChungguJungAekInfoList.UDEPT.ColumnName] = sKey;
                // The text "0" is converted to the column's Double type when stored.
                aRow[ChungguJungAekInfoList.ADMOPD.ColumnName] = "0";
                aRow[ChungguJungAekInfoList.SINJANG.ColumnName] = "0";
                aRow[ChungguJungAekInfoList.YOOL.ColumnName] = "0";
                aRow[ChungguJungAekInfoList.AEK.ColumnName] = "0";
                aRow[ChungguJungAekInfoList.YOOLAEK.ColumnName] = "0";

                m_ChungguJungAekInfoList.DataTable.Rows.Add(aRow);
            }
        }

        /// <summary>
        /// 보험구분에 따라 카운트를 해준다.
        /// </summary>
        /// <param name="aDataRow">보험구분 행</param>
        /// <param name="aRow">조회된 행</param>
        private void CalcDataRow(UBDataRowInfo aDataRow, DataRow aRow)
        {
            // Every change below is applied to both the category row and the total row, so the
            // total equals the sum of rows 0 to 8.
            UBDataRowInfo dbDataRow = m_ChungguJungAekInfoList.GetItem(9);

            // A JR row repeats a JJGUBUN 2 row already counted in YOOL, for a CNO that also has an
            // AEK row, so it moves one from YOOL and one from AEK into YOOLAEK. Example: a CNO
            // with one JJGUBUN 2 row and one JJGUBUN 3 row first gives YOOL 1 and AEK 1, and its
            // JR row then leaves YOOL 0, AEK 0 and YOOLAEK 1.
            if (Convert.ToString(aRow["JR"]) == "JR")
            {
                // Each value is read, changed as an integer and written back as text, which the
                // Double column converts again.
                aDataRow.SetValue(ChungguJungAekInfoList.YOOLAEK, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.YOOLAEK)) + 1));
                dbDataRow.SetValue(ChungguJungAekInfoList.YOOLAEK, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.YOOLAEK)) + 1));

                aDataRow.SetValue(ChungguJungAekInfoList.YOOL, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.YOOL)) - 1));
                dbDataRow.SetValue(ChungguJungAekInfoList.YOOL, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.YOOL)) - 1));

                aDataRow.SetValue(ChungguJungAekInfoList.AEK, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.AEK)) - 1));
                dbDataRow.SetValue(ChungguJungAekInfoList.AEK, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.AEK)) - 1));
            }
            else
            {
                // JJGUBUN 0 counts into ADMOPD, 1 into SINJANG, 2 into YOOL, and both 3 and 4 into
                // AEK; any other code is not counted.
                if (Convert.ToInt32(aRow["JJGUBUN"]) == 0)
                {
                    aDataRow.SetValue(ChungguJungAekInfoList.ADMOPD, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.ADMOPD)) + 1));
                    dbDataRow.SetValue(ChungguJungAekInfoList.ADMOPD, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.ADMOPD)) + 1));
                }
                else if (Convert.ToInt32(aRow["JJGUBUN"]) == 1)
                {
                    aDataRow.SetValue(ChungguJungAekInfoList.SINJANG, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.SINJANG)) + 1));
                    dbDataRow.SetValue(ChungguJungAekInfoList.SINJANG, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.SINJANG)) + 1));
                }
                else if (Convert.ToInt32(aRow["JJGUBUN"]) == 2)
                {
                    aDataRow.SetValue(ChungguJungAekInfoList.YOOL, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.YOOL)) + 1));
                    dbDataRow.SetValue(ChungguJungAekInfoList.YOOL, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.YOOL)) + 1));
                }
                else if (Convert.ToInt32(aRow["JJGUBUN"]) == 3)
                {
                    aDataRow.SetValue(ChungguJungAekInfoList.AEK, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.AEK)) + 1));
                    dbDataRow.SetValue(ChungguJungAekInfoList.AEK, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.AEK)) + 1));
                }
                else if (Convert.ToInt32(aRow["JJGUBUN"]) == 4)
                {
                    aDataRow.SetValue(ChungguJungAekInfoList.AEK, Convert.ToString(Convert.ToInt32(aDataRow.GetValue(ChungguJungAekInfoList.AEK)) + 1));
                    dbDataRow.SetValue(ChungguJungAekInfoList.AEK, Convert.ToString(Convert.ToInt32(dbDataRow.GetValue(ChungguJungAekInfoList.AEK)) + 1));
                }
            }
        }

        #endregion
	}
}
