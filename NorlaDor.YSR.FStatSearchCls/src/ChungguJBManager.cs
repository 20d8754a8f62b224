using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 청구 > 자보 통계: 선택한 기간 동안 자동차보험으로 청구한 명세서를 보험회사(UCODE)별로 집계(Main)하고,
	/// 한 보험회사(또는 "합계")를 고르면 그 환자 명세서(Sub)를 보여준다.
	/// The claim statements are the car-insurance table of YSRBohumTable (kind 7, UDEPT 5), read month by
	/// month through JRMM for every year of the period.
	/// </summary>
	public class ChungguJBManager
	{
		private ChungguJBInfoList m_ChungguJBInfoList = null;
		private DataSet m_DataSet = null;
		private string m_IniFile = string.Empty;

		private C1FlexGrid m_Grid = null;
		private YSRStatSearchCondi m_Condi = null;
		private string m_SubQuery = string.Empty;
		private string m_Filter = string.Empty;
		private static string m_DataSetName = "CgJBInfoSet";
		private int aStartYear;
		private int aEndYear;

		/// <summary>
		/// With this constructor m_SubQuery stays empty, so only ExecuteLoad, the per-UCODE
		/// summary, gives a meaningful result.
		/// </summary>
		public ChungguJBManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = string.Empty;
			m_Filter = string.Empty;
			InitDataValue();
		}

		/// <summary>
		/// aSubQuery is the UCODE picked in the summary grid. The value "합계" (the total row) drops
		/// the UCODE filter, so every car-insurance statement is listed.
		/// </summary>
		public ChungguJBManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_SubQuery = aSubQuery;
			m_Filter = string.Empty;
			InitDataValue();
		}

		public ChungguJBInfoList ChungguJBInfoList
		{
			get { return m_ChungguJBInfoList; }
		}

		public DataSet DataSet
		{
			get { return m_DataSet; }
		}

		private void InitDataValue()
		{
			// The ini sits in a "windows" folder beside the startup folder: "C:\App\bin" becomes
			// "C:\App\windows\FStat_C.ini". With no backslash, intIndex is -1 and the path is just
			// "windows\FStat_C.ini".
			int intIndex = System.Windows.Forms.Application.StartupPath.LastIndexOf(@"\", System.Windows.Forms.Application.StartupPath.Length);
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(intIndex + 1, System.Windows.Forms.Application.StartupPath.Length - intIndex - 1);
			m_IniFile += @"windows\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);
			m_ChungguJBInfoList = new ChungguJBInfoList(m_DataSet, m_Condi, m_IniFile);

			// StartDate and EndDate must parse as dates. LoadData runs one SELECT per year from
			// aStartYear to aEndYear, so the start must not fall in a later year than the end.
			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
		}

		public DataTable ExecuteLoad()
		{
			if (LoadData(false))
				SetGrid(ChungguJBInfoList.MainCols);
			return m_ChungguJBInfoList.DataTable;
		}

		public DataTable ExecuteLoadSub()
		{
			if (LoadData(true))
				SetGrid(ChungguJBInfoList.SubCols);
			return m_ChungguJBInfoList.DataTable;
		}

		/// <summary>
		/// One SELECT per year and claim table, joined with UNION ALL. The first year runs from the start
		/// month, the last year to the end month, the years between over all twelve months.
		/// </summary>
		private bool LoadData(bool aSub)
		{
			if (m_DataSet == null) return false;

			// Placeholders are positional, so values must go into aValues in exactly the order
			// their "?" marks are appended.
			StringBuilder aUnion = new StringBuilder();
			List<object> aValues = new List<object>();
			for (int i = aStartYear; i <= aEndYear; i++)
			{
				List<string> aTables = new List<string>();
				foreach (int aKind in new int[] { 7 })	// 자동차보험
				{
					string aTable = YSRBohumTable.CGNormalTable(i.ToString(), aKind, m_Condi.UserId);
					// A table name is added once. If two kinds ever map to the same table, its
					// rows are not counted twice by UNION ALL.
					if (!aTables.Contains(aTable)) aTables.Add(aTable);
				}
				foreach (string aTable in aTables)
				{
					// UNION ALL keeps identical rows. UNION would merge equal statements and
					// undercount CNT and the sums.
					if (aUnion.Length > 0) aUnion.Append("UNION ALL ");
					if (aSub)
						aUnion.Append("SELECT CNO, PATIENT, SERIAL, TOTSERIAL, JRSDATE, ADMSDATE, ADMEDATE, JINRYOBI, BONIN, CHUNGGU ");
					else
						aUnion.Append("SELECT UCODE, JINRYOBI, BONIN, CHUNGGU ");
					aUnion.Append("FROM " + aTable + " ");
					aUnion.Append("WHERE UDEPT = 5 ");
					aUnion.Append("AND JRMM >= ? AND JRMM <= ? ");
					// Example: 2022-03-15 to 2024-05-10 reads 2022 months 3–12, 2023 months 1–12
					// and 2024 months 1–5. Within one year it reads start month to end month.
					aValues.Add(i == aStartYear ? Convert.ToDateTime(m_Condi.StartDate).Month : 1);
					aValues.Add(i == aEndYear ? Convert.ToDateTime(m_Condi.EndDate).Month : 12);
					if (aSub && m_SubQuery != "합계")
					{
						aUnion.Append("AND UCODE = ? ");
						aValues.Add(m_SubQuery);
					}
				}
			}

			string aQuery;
			if (aSub)
			{
				// Column 1 is CNO here and UCODE in the summary query.
				aQuery = aUnion.ToString() + "ORDER BY 1 ";
			}
			else
			{
				// Grouping over the whole union merges one UCODE's rows from all years into a
				// single row.
				aQuery = "SELECT A.UCODE, COUNT(*) AS CNT, SUM(A.JINRYOBI) AS SUMJINRYOBI, SUM(A.BONIN) AS SUMBONIN, SUM(A.CHUNGGU) AS SUMCHUNGGU ";
				aQuery += "FROM (" + aUnion.ToString() + ") A ";
				aQuery += "GROUP BY A.UCODE ORDER BY 1 ";
			}

			// Both are cleared so a reload replaces rows rather than appending to them.
			m_DataSet.Clear();
			m_ChungguJBInfoList.DataTable.Clear();
			DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "JB", aValues.ToArray());

			int aCnt = 0;
			double aPrice = 0, aBonin = 0, aChunggu = 0;
			foreach (DataRow aRow in aDt.Rows)
			{
				DataRow aNew = m_ChungguJBInfoList.DataTable.NewRow();
				if (aSub)
				{
					aNew[ChungguJBInfoList.CNO.ColumnName] = aRow["CNO"].ToString();
					aNew[ChungguJBInfoList.PATIENT.ColumnName] = aRow["PATIENT"].ToString();
					aNew[ChungguJBInfoList.SERIAL.ColumnName] = aRow["SERIAL"].ToString();
					aNew[ChungguJBInfoList.TOTSERIAL.ColumnName] = aRow["TOTSERIAL"].ToString();
					// Missing dates show as blank; all others are formatted as yyyy-MM-dd.
					aNew[ChungguJBInfoList.JSDATE.ColumnName] = aRow["JRSDATE"] == DBNull.Value ? "" : Convert.ToDateTime(aRow["JRSDATE"]).ToString("yyyy-MM-dd");
					aNew[ChungguJBInfoList.IWDATE.ColumnName] = aRow["ADMSDATE"] == DBNull.Value ? "" : Convert.ToDateTime(aRow["ADMSDATE"]).ToString("yyyy-MM-dd");
					aNew[ChungguJBInfoList.TWDATE.ColumnName] = aRow["ADMEDATE"] == DBNull.Value ? "" : Convert.ToDateTime(aRow["ADMEDATE"]).ToString("yyyy-MM-dd");
					aNew[ChungguJBInfoList.JINRYOBI.ColumnName] = Convert.ToDouble(aRow["JINRYOBI"]);
					aNew[ChungguJBInfoList.BONIN.ColumnName] = Convert.ToDouble(aRow["BONIN"]);
					aNew[ChungguJBInfoList.CHUNGGU.ColumnName] = Convert.ToDouble(aRow["CHUNGGU"]);
				}
				else
				{
					aNew[ChungguJBInfoList.UCODE.ColumnName] = aRow["UCODE"].ToString();
					aNew[ChungguJBInfoList.CNT.ColumnName] = Convert.ToInt32(aRow["CNT"]);
					aNew[ChungguJBInfoList.SUMJINRYOBI.ColumnName] = Convert.ToDouble(aRow["SUMJINRYOBI"]);
					aNew[ChungguJBInfoList.SUMBONIN.ColumnName] = Convert.ToDouble(aRow["SUMBONIN"]);
					aNew[ChungguJBInfoList.SUMCHUNGGU.ColumnName] = Convert.ToDouble(aRow["SUMCHUNGGU"]);
					// Running totals for the 합계 row are taken from the grouped rows, so they equal
					// the column sums shown.
					aCnt += Convert.ToInt32(aRow["CNT"]);
					aPrice += Convert.ToDouble(aRow["SUMJINRYOBI"]);
					aBonin += Convert.ToDouble(aRow["SUMBONIN"]);
					aChunggu += Convert.ToDouble(aRow["SUMCHUNGGU"]);
				}
				m_ChungguJBInfoList.DataTable.Rows.Add(aNew);
			}

			// 합계 행은 Main의 마지막 행; 이 행을 고르면 Sub는 모든 자보 명세서를 보여준다.
			if (!aSub)
			{
				// This row is added even when no rows came back, which gives a single 합계 row of
				// zeros.
				DataRow aSum = m_ChungguJBInfoList.DataTable.NewRow();
				aSum[ChungguJBInfoList.UCODE.ColumnName] = "합계";
				aSum[ChungguJBInfoList.CNT.ColumnName] = aCnt;
				aSum[ChungguJBInfoList.SUMJINRYOBI.ColumnName] = aPrice;
				aSum[ChungguJBInfoList.SUMBONIN.ColumnName] = aBonin;
				aSum[ChungguJBInfoList.SUMCHUNGGU.ColumnName] = aChunggu;
				m_ChungguJBInfoList.DataTable.Rows.Add(aSum);
			}

			m_ChungguJBInfoList.SetColsCaption();
			return true;
		}

		/// <summary>
		/// Binds the table; shows the columns of this level the user's group may see (STATAUTH), money
		/// right-aligned, widths from "&lt;StatId&gt;_WIDTH" under [TwoGrid].
		/// </summary>
		private void SetGrid(UBColumnInfo[] aLevelCols)
		{
			m_Grid.DataSource = DataSet;
			m_Grid.DataMember = m_ChungguJBInfoList.DataTable.TableName;
			DataTable aTable = m_ChungguJBInfoList.DataTable;
			DataTable aAuth = YSRQueryCom.GetColumnAuth(m_Condi);

			// Grid column i is taken to show table column i.
			for (int i = 0; i < aTable.Columns.Count; i++)
			{
				DataColumn aCol = aTable.Columns[i];
				m_Grid.Cols[i].AllowEditing = false;
				m_Grid.Cols[i].Caption = aCol.Caption;
				// A column shows only if it belongs to this level and the STATAUTH table has AUTH
				// "1" for it. The table also holds the other level's columns, and those stay
				// hidden.
				m_Grid.Cols[i].Visible = false;

				if (aCol.DataType == typeof(double) || aCol.DataType == typeof(int))
				{
					m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
					// Example: 1234567 shows as "1,234,567".
					m_Grid.Cols[i].Format = "#,##0";
				}

				foreach (UBColumnInfo aInfo in aLevelCols)
				{
					if (aInfo.ColumnName != aCol.ColumnName) continue;
					foreach (DataRow aRow in aAuth.Rows)
					{
						if (aRow["AUTH"].ToString() == "1" && aRow["COL"].ToString() == aCol.ColumnName)
						{
							m_Grid.Cols[i].Visible = true;
							break;
						}
					}
				}
			}

			StringBuilder sbWidth = new StringBuilder(512);
			// "NoData" marks a missing key. The value lists widths in column order, separated by
			// spaces, e.g. "80 120 90". Extra entries are ignored, and a non-number leaves that
			// column's width unchanged.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbWidth, 512, m_IniFile);
			string[] aWidths = sbWidth.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (sbWidth.ToString() != "NoData")
			{
				for (int i = 0; i < aTable.Columns.Count && i < aWidths.Length; i++)
				{
					int aWidth;
					if (int.TryParse(aWidths[i], out aWidth)) m_Grid.Cols[i].Width = aWidth;
				}
			}

			// aLevelCols must hold at least one column; the first one is the key column and is
			// highlighted.
			m_Grid.Cols[aLevelCols[0].ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
		}
	}
}
