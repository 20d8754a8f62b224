using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 청구 > 주단위 청구통계: 주 단위 청구를 하는 요양기관이 선택한 기간의 청구내역을 주(월요일~일요일)별로
	/// 집계해 보는 통계. The weekly counterpart of ChungguEachMonthManager: the claim statements of every
	/// claim table of YSRBohumTable (kinds 0-8) are summed by their treatment start date (JRSDATE), the days
	/// are gathered into weeks, and a "합계" row closes the list.
	/// </summary>
	public class ChungguEachWeekManager
	{
		private ChungguEachWeekInfoList m_ChungguEachWeekInfoList = null;
		private DataSet m_DataSet = null;
		private string m_IniFile = string.Empty;

		private C1FlexGrid m_Grid = null;
		private YSRStatSearchCondi m_Condi = null;
		private string m_Filter = string.Empty;
		private static string m_DataSetName = "CgEachWeekInfoSet";
		private int aStartYear;
		private int aEndYear;

		public ChungguEachWeekManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi = aCondi;
			m_Grid = aGrid;
			m_Filter = string.Empty;
			InitDataValue();
		}

		public ChungguEachWeekInfoList ChungguEachWeekInfoList
		{
			get { return m_ChungguEachWeekInfoList; }
		}

		public DataSet DataSet
		{
			get { return m_DataSet; }
		}

		private void InitDataValue()
		{
			int intIndex = System.Windows.Forms.Application.StartupPath.LastIndexOf(@"\", System.Windows.Forms.Application.StartupPath.Length);
			m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(intIndex + 1, System.Windows.Forms.Application.StartupPath.Length - intIndex - 1);
			m_IniFile += @"windows\FStat_C.ini";

			m_DataSet = new DataSet(m_DataSetName);
			m_ChungguEachWeekInfoList = new ChungguEachWeekInfoList(m_DataSet, m_Condi, m_IniFile);

			aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
			aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
		}

		public DataTable ExecuteLoad()
		{
			// The table is taken before loading; LoadData clears it rather than replacing it, so
			// this reference stays valid.
			DataTable oDataTable = m_ChungguEachWeekInfoList.DataTable;

			if (LoadData())
			{
				m_Grid.DataSource = DataSet;
				m_Grid.DataMember = oDataTable.TableName;
				DataTable oDataColumns = YSRQueryCom.GetColumnAuth(m_Condi);

				for (int i = 0; i < oDataTable.Columns.Count; i++)
				{
					DataColumn oDataColumn = oDataTable.Columns[i];
					m_Grid.Cols[i].AllowEditing = false;
					m_Grid.Cols[i].Caption = oDataColumn.Caption;
					m_Grid.Cols[i].Visible = false;
					// Every column except WEEK is numeric, so all others are right-aligned with
					// thousands separators.
					if (oDataColumn.ColumnName != ChungguEachWeekInfoList.WEEK.ColumnName)
					{
						m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
						m_Grid.Cols[i].Format = "#,##0";
					}
					foreach (DataRow oColumn in oDataColumns.Rows)
					{
						if (oColumn["AUTH"].ToString() == "1" && oColumn["COL"].ToString() == oDataColumn.ColumnName)
						{
							m_Grid.Cols[i].Visible = true;
							break;
						}
					}
				}
			}

			// Widths come from [OneGrid] and are applied even when LoadData returned false.
			StringBuilder sbWidthValue = new StringBuilder(512);
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sbWidthValue, 512, m_IniFile);
			if (sbWidthValue.ToString() != "NoData")
			{
				string[] aWidths = sbWidthValue.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < oDataTable.Columns.Count && i < aWidths.Length; i++)
				{
					int aWidth;
					if (int.TryParse(aWidths[i], out aWidth)) m_Grid.Cols[i].Width = aWidth;
				}
			}

			m_Grid.Cols[ChungguEachWeekInfoList.WEEK.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
			// This runs after the loop, so WEEK is centred whatever alignment it had.
			m_Grid.Cols[ChungguEachWeekInfoList.WEEK.ColumnName].TextAlign = TextAlignEnum.GeneralCenter;

			return oDataTable;
		}

		private bool LoadData()
		{
			if (m_DataSet == null) return false;

			DateTime aStart = Convert.ToDateTime(m_Condi.StartDate).Date;
			DateTime aEnd = Convert.ToDateTime(m_Condi.EndDate).Date;

			StringBuilder aUnion = new StringBuilder();
			List<object> aValues = new List<object>();
			for (int i = aStartYear; i <= aEndYear; i++)
			{
				List<string> aTables = new List<string>();
				// Kinds 0 to 8 cover every claim table. Tables that resolve to the same name are
				// read only once.
				for (int aKind = 0; aKind <= 8; aKind++)
				{
					string aTable = YSRBohumTable.CGNormalTable(i.ToString(), aKind, m_Condi.UserId);
					if (!aTables.Contains(aTable)) aTables.Add(aTable);
				}
				foreach (string aTable in aTables)
				{
					if (aUnion.Length > 0) aUnion.Append("UNION ALL ");
					aUnion.Append("SELECT JRSDATE, JINRYOBI, BONIN, CHUNGGU, GRADECGAEK FROM " + aTable + " ");
					// Both bounds are date-only and inclusive.
					aUnion.Append("WHERE JRSDATE >= ? AND JRSDATE <= ? ");
					aValues.Add(aStart);
					aValues.Add(aEnd);
					// 외래/입원: ADMOPD 0 은 입원, 1 은 외래
					if (m_Condi.OutIn != enOutIn.All)
					{
						aUnion.Append("AND ADMOPD = ? ");
						// In filters on 0; any other value except All filters on 1.
						aValues.Add(m_Condi.OutIn == enOutIn.In ? 0 : 1);
					}
					if (m_Condi.UDept != enUDept.All)
					{
						aUnion.Append("AND UDEPT = ? ");
						// The stored UDEPT value is the converted enum value minus one.
						aValues.Add(UBString.ConvEnumToInt(m_Condi.UDept) - 1);
					}
				}
			}

			string aQuery = "SELECT A.JRSDATE, COUNT(*) AS GUNSU, SUM(A.JINRYOBI) AS JINRYOBI, SUM(A.BONIN) AS BONIN, ";
			// coalesce counts a null GRADECGAEK as 0 in the sum.
			aQuery += "SUM(A.CHUNGGU) AS CHUNGGU, SUM(coalesce(A.GRADECGAEK, 0)) AS GRADECGAEK ";
			// Ascending date order is required. The week loop starts a new row whenever the Monday
			// changes, so unsorted days would split one week into several rows.
			aQuery += "FROM (" + aUnion.ToString() + ") A GROUP BY A.JRSDATE ORDER BY 1 ";

			m_DataSet.Clear();
			m_ChungguEachWeekInfoList.DataTable.Clear();
			DataTable aDt = YSRConnect.YSRExecuteFill(aQuery, "EACHWEEK", aValues.ToArray());

			// 일자별 합을 주(월요일 시작)로 모은다; 주의 처음과 끝은 조회기간 안으로 자른다.
			DataRow oWeek = null;
			DateTime aWeekStart = DateTime.MinValue;
			long lngGUNSU = 0;
			double dblJINRYOBI = 0, dblBONIN = 0, dblCHUNGGU = 0, dblGRADE = 0;
			foreach (DataRow aRow in aDt.Rows)
			{
				DateTime aDay = Convert.ToDateTime(aRow["JRSDATE"]).Date;
				// The Monday of the row's week. A Sunday (DayOfWeek 0) steps back (0+6)%7 = 6
				// days; a Wednesday (3) steps back 2.
				DateTime aMonday = aDay.AddDays(-(((int)aDay.DayOfWeek + 6) % 7));
				// Weeks with no claims get no row.
				if (oWeek == null || aMonday != aWeekStart)
				{
					aWeekStart = aMonday;
					// Labels are clipped to the period. A period starting on a Thursday labels its
					// first week from that Thursday, and the last week ends at the end date.
					DateTime aFrom = aMonday < aStart ? aStart : aMonday;
					DateTime aTo = aMonday.AddDays(6) > aEnd ? aEnd : aMonday.AddDays(6);
					oWeek = m_ChungguEachWeekInfoList.DataTable.NewRow();
					oWeek[ChungguEachWeekInfoList.WEEK.ColumnName] = aFrom.ToString("yyyy-MM-dd") + " ~ " + aTo.ToString("yyyy-MM-dd");
					// Zeroed first so the additions below start from a number, not DBNull.
					oWeek[ChungguEachWeekInfoList.GUNSU.ColumnName] = 0;
					oWeek[ChungguEachWeekInfoList.JINRYOBI.ColumnName] = 0;
					oWeek[ChungguEachWeekInfoList.BONIN.ColumnName] = 0;
					oWeek[ChungguEachWeekInfoList.CHUNGGU.ColumnName] = 0;
					oWeek[ChungguEachWeekInfoList.GRADECGAEK.ColumnName] = 0;
					m_ChungguEachWeekInfoList.DataTable.Rows.Add(oWeek);
				}
				oWeek[ChungguEachWeekInfoList.GUNSU.ColumnName] = Convert.ToInt32(oWeek[ChungguEachWeekInfoList.GUNSU.ColumnName]) + Convert.ToInt32(aRow["GUNSU"]);
				oWeek[ChungguEachWeekInfoList.JINRYOBI.ColumnName] = Convert.ToDouble(oWeek[ChungguEachWeekInfoList.JINRYOBI.ColumnName]) + Convert.ToDouble(aRow["JINRYOBI"]);
				oWeek[ChungguEachWeekInfoList.BONIN.ColumnName] = Convert.ToDouble(oWeek[ChungguEachWeekInfoList.BONIN.ColumnName]) + Convert.ToDouble(aRow["BONIN"]);
				oWeek[ChungguEachWeekInfoList.CHUNGGU.ColumnName] = Convert.ToDouble(oWeek[ChungguEachWeekInfoList.CHUNGGU.ColumnName]) + Convert.ToDouble(aRow["CHUNGGU"]);
				oWeek[ChungguEachWeekInfoList.GRADECGAEK.ColumnName] = Convert.ToDouble(oWeek[ChungguEachWeekInfoList.GRADECGAEK.ColumnName]) + Convert.ToDouble(aRow["GRADECGAEK"]);
				// The grand total is summed from the daily rows, so it equals the sum of the week
				// rows.
				lngGUNSU += Convert.ToInt32(aRow["GUNSU"]);
				dblJINRYOBI += Convert.ToDouble(aRow["JINRYOBI"]);
				dblBONIN += Convert.ToDouble(aRow["BONIN"]);
				dblCHUNGGU += Convert.ToDouble(aRow["CHUNGGU"]);
				dblGRADE += Convert.ToDouble(aRow["GRADECGAEK"]);
			}

			// The total row is always added, with zeros when no rows came back.
			DataRow oSubDataRow = m_ChungguEachWeekInfoList.DataTable.NewRow();
			oSubDataRow[ChungguEachWeekInfoList.WEEK.ColumnName] = "합계";
			oSubDataRow[ChungguEachWeekInfoList.GUNSU.ColumnName] = lngGUNSU;
			oSubDataRow[ChungguEachWeekInfoList.JINRYOBI.ColumnName] = dblJINRYOBI;
			oSubDataRow[ChungguEachWeekInfoList.BONIN.ColumnName] = dblBONIN;
			oSubDataRow[ChungguEachWeekInfoList.CHUNGGU.ColumnName] = dblCHUNGGU;
			oSubDataRow[ChungguEachWeekInfoList.GRADECGAEK.ColumnName] = dblGRADE;
			m_ChungguEachWeekInfoList.DataTable.Rows.Add(oSubDataRow);

			m_ChungguEachWeekInfoList.SetColsCaption();
			return true;
		}
	}
}
