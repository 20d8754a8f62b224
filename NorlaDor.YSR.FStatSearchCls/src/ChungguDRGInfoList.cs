/*
 * Defines the layout of one DataTable that holds both levels of the DRG claim statistics: a
 * per-DRG summary and a per-statement detail. The constructor creates the table, adds it to the
 * given DataSet and orders its columns from an INI entry keyed by the statistic id. Any column not
 * named there is then appended in declared order. SetColsCaption gives each column its Korean
 * header, so it must run after the columns exist. When no DataSet is given, no table is created.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// DRG 청구 통계: DRG번호별 집계(Main)와 그 DRG로 청구한 환자(Sub)의 열 정보.
	/// Column order follows "&lt;StatId&gt;_POSITION" under [TwoGrid]; without it every column in declared order.
	/// </summary>
	public class ChungguDRGInfoList : UBDataTableInfo
	{
		/// <summary>
		/// The manager uses this name as the grid's DataMember to bind to this table inside its
		/// DataSet.
		/// </summary>
		public static string TableName = "DRGInfo";

		// Main
		public static UBColumnInfo DRGNO      = new UBColumnInfo("DRGNO",      "System.String", true);
		public static UBColumnInfo DRGNAME    = new UBColumnInfo("DRGNAME",    "System.String", true);
		public static UBColumnInfo DRGCNT     = new UBColumnInfo("DRGCNT",     "System.Int32",  true);
		public static UBColumnInfo TOTPRICE   = new UBColumnInfo("TOTPRICE",   "System.Double", true);
		public static UBColumnInfo TOTBONIN   = new UBColumnInfo("TOTBONIN",   "System.Double", true);
		public static UBColumnInfo TOTCHUNGGU = new UBColumnInfo("TOTCHUNGGU", "System.Double", true);
		// Sub
		public static UBColumnInfo CNO        = new UBColumnInfo("CNO",        "System.String", true);
		public static UBColumnInfo ONO        = new UBColumnInfo("ONO",        "System.String", true);
		public static UBColumnInfo CARDNUM    = new UBColumnInfo("CARDNUM",    "System.String", true);
		public static UBColumnInfo PATIENT    = new UBColumnInfo("PATIENT",    "System.String", true);
		public static UBColumnInfo IWDATE     = new UBColumnInfo("IWDATE",     "System.String", true);
		public static UBColumnInfo TWDATE     = new UBColumnInfo("TWDATE",     "System.String", true);
		public static UBColumnInfo PRICE      = new UBColumnInfo("PRICE",      "System.Double", true);
		public static UBColumnInfo BONIN      = new UBColumnInfo("BONIN",      "System.Double", true);
		public static UBColumnInfo CHUNGGU    = new UBColumnInfo("CHUNGGU",    "System.Double", true);

		/// <summary>
		/// These arrays decide which columns belong to each level. The manager passes one of them
		/// to SetGrid, which shows only that level's columns and highlights its first entry (DRGNO
		/// or CNO).
		/// </summary>
		public static UBColumnInfo[] MainCols = { DRGNO, DRGNAME, DRGCNT, TOTPRICE, TOTBONIN, TOTCHUNGGU };
		public static UBColumnInfo[] SubCols  = { CNO, ONO, CARDNUM, PATIENT, IWDATE, TWDATE, PRICE, BONIN, CHUNGGU };

		private YSRStatSearchCondi m_Condi = null;
		private string m_IniFile = string.Empty;

		public ChungguDRGInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			if (aDataSet != null)
			{
				// With a null DataSet, m_DataTable is never created and SetColInfo is skipped, so
				// later table access has nothing to work on.
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				SetColInfo();
			}
		}

		private void SetColInfo()
		{
			StringBuilder sbPos = new StringBuilder(512);
			// The entry is a space-separated list of column names; the empty default means there
			// is no saved order.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbPos, 512, m_IniFile);

			// Example: "PATIENT DRGNO FOO" adds PATIENT first and then DRGNO. FOO matches no
			// column and is ignored, and a repeated name is skipped by the Contains check.
			foreach (string aName in sbPos.ToString().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				foreach (UBColumnInfo aCol in MainCols)
					if (aCol.ColumnName == aName && !m_DataTable.Columns.Contains(aName)) m_DataTable.Columns.Add(aCol.ColumnName, Type.GetType(aCol.DataType));
				foreach (UBColumnInfo aCol in SubCols)
					if (aCol.ColumnName == aName && !m_DataTable.Columns.Contains(aName)) m_DataTable.Columns.Add(aCol.ColumnName, Type.GetType(aCol.DataType));
			}
			// 저장된 위치가 없거나 빠진 열은 선언 순서대로 추가
			foreach (UBColumnInfo aCol in MainCols)
				if (!m_DataTable.Columns.Contains(aCol.ColumnName)) m_DataTable.Columns.Add(aCol.ColumnName, Type.GetType(aCol.DataType));
			// After the saved names, every remaining Main column and then every Sub column is
			// added, so the table always ends with all 15 columns whatever the INI holds.
			foreach (UBColumnInfo aCol in SubCols)
				if (!m_DataTable.Columns.Contains(aCol.ColumnName)) m_DataTable.Columns.Add(aCol.ColumnName, Type.GetType(aCol.DataType));
		}

		/// <summary>
		/// Headers are set by column name over whatever columns exist. TOTBONIN and BONIN share one
		/// header text, as do TOTCHUNGGU and CHUNGGU.
		/// </summary>
		public override void SetColsCaption()
		{
			foreach (DataColumn oColumn in m_DataTable.Columns)
			{
				switch (oColumn.ColumnName)
				{
					case "DRGNO":      oColumn.Caption = "DRG번호"; break;
					case "DRGNAME":    oColumn.Caption = "DRG명"; break;
					case "DRGCNT":     oColumn.Caption = "건수"; break;
					case "TOTPRICE":   oColumn.Caption = "총진료비"; break;
					case "TOTBONIN":   oColumn.Caption = "본인부담금"; break;
					case "TOTCHUNGGU": oColumn.Caption = "청구액"; break;
					case "CNO":        oColumn.Caption = "차트번호"; break;
					case "ONO":        oColumn.Caption = "명세서번호"; break;
					case "CARDNUM":    oColumn.Caption = "증번호"; break;
					case "PATIENT":    oColumn.Caption = "환자명"; break;
					case "IWDATE":     oColumn.Caption = "입원일"; break;
					case "TWDATE":     oColumn.Caption = "퇴원일"; break;
					case "PRICE":      oColumn.Caption = "진료비"; break;
					case "BONIN":      oColumn.Caption = "본인부담금"; break;
					case "CHUNGGU":    oColumn.Caption = "청구액"; break;
				}
			}
		}
	}
}
