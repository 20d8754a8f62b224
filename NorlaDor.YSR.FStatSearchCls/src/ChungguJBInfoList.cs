using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// 자보 청구 통계: 자동차보험회사(UCODE)별 청구 집계(Main)와 그 회사로 청구한 환자(Sub)의 열 정보.
	/// Column order follows "&lt;StatId&gt;_POSITION" under [TwoGrid]; without it every column in declared order.
	/// </summary>
	public class ChungguJBInfoList : UBDataTableInfo
	{
		/// <summary>
		/// Used as the DataTable name, which is also the DataMember the grid binds to.
		/// </summary>
		public static string TableName = "JBInfo";

		// Main
		public static UBColumnInfo UCODE       = new UBColumnInfo("UCODE",       "System.String", true);
		public static UBColumnInfo CNT         = new UBColumnInfo("CNT",         "System.Int32",  true);
		public static UBColumnInfo SUMJINRYOBI = new UBColumnInfo("SUMJINRYOBI", "System.Double", true);
		public static UBColumnInfo SUMBONIN    = new UBColumnInfo("SUMBONIN",    "System.Double", true);
		public static UBColumnInfo SUMCHUNGGU  = new UBColumnInfo("SUMCHUNGGU",  "System.Double", true);
		// Sub
		public static UBColumnInfo CNO         = new UBColumnInfo("CNO",         "System.String", true);
		public static UBColumnInfo PATIENT     = new UBColumnInfo("PATIENT",     "System.String", true);
		public static UBColumnInfo SERIAL      = new UBColumnInfo("SERIAL",      "System.String", true);
		public static UBColumnInfo TOTSERIAL   = new UBColumnInfo("TOTSERIAL",   "System.String", true);
		public static UBColumnInfo JSDATE      = new UBColumnInfo("JSDATE",      "System.String", true);
		public static UBColumnInfo IWDATE      = new UBColumnInfo("IWDATE",      "System.String", true);
		public static UBColumnInfo TWDATE      = new UBColumnInfo("TWDATE",      "System.String", true);
		public static UBColumnInfo JINRYOBI    = new UBColumnInfo("JINRYOBI",    "System.Double", true);
		public static UBColumnInfo BONIN       = new UBColumnInfo("BONIN",       "System.Double", true);
		public static UBColumnInfo CHUNGGU     = new UBColumnInfo("CHUNGGU",     "System.Double", true);

		/// <summary>
		/// Main and Sub columns live in one table. These lists tell the levels apart and give the
		/// fallback order for columns not placed by the ini.
		/// </summary>
		public static UBColumnInfo[] MainCols = { UCODE, CNT, SUMJINRYOBI, SUMBONIN, SUMCHUNGGU };
		public static UBColumnInfo[] SubCols  = { CNO, PATIENT, SERIAL, TOTSERIAL, JSDATE, IWDATE, TWDATE, JINRYOBI, BONIN, CHUNGGU };

		private YSRStatSearchCondi m_Condi = null;
		private string m_IniFile = string.Empty;

		public ChungguJBInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
			m_Condi = aCondi;
			m_IniFile = _IniFile;

			// With a null DataSet no table is created and no columns are added.
			if (aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				SetColInfo();
			}
		}

		private void SetColInfo()
		{
			StringBuilder sbPos = new StringBuilder(512);
			// An empty default means that with no key, every column is added in declared order.
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbPos, 512, m_IniFile);

			// Names are separated by spaces. Names not in either list are ignored, and a repeated
			// name is added once. For example, "CNO UCODE" puts CNO first and UCODE second, then
			// the rest follow in declared order.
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
			foreach (UBColumnInfo aCol in SubCols)
				if (!m_DataTable.Columns.Contains(aCol.ColumnName)) m_DataTable.Columns.Add(aCol.ColumnName, Type.GetType(aCol.DataType));
		}

		/// <summary>
		/// Captions are matched by column name. An unlisted column keeps its name as its caption.
		/// SUMBONIN and BONIN, and SUMCHUNGGU and CHUNGGU, share captions.
		/// </summary>
		public override void SetColsCaption()
		{
			foreach (DataColumn oColumn in m_DataTable.Columns)
			{
				switch (oColumn.ColumnName)
				{
					case "UCODE":       oColumn.Caption = "보험회사"; break;
					case "CNT":         oColumn.Caption = "건수"; break;
					case "SUMJINRYOBI": oColumn.Caption = "총진료비"; break;
					case "SUMBONIN":    oColumn.Caption = "본인부담금"; break;
					case "SUMCHUNGGU":  oColumn.Caption = "청구액"; break;
					case "CNO":         oColumn.Caption = "차트번호"; break;
					case "PATIENT":     oColumn.Caption = "환자명"; break;
					case "SERIAL":      oColumn.Caption = "일련번호"; break;
					case "TOTSERIAL":   oColumn.Caption = "총일련번호"; break;
					case "JSDATE":      oColumn.Caption = "진료개시일"; break;
					case "IWDATE":      oColumn.Caption = "입원일"; break;
					case "TWDATE":      oColumn.Caption = "퇴원일"; break;
					case "JINRYOBI":    oColumn.Caption = "진료비"; break;
					case "BONIN":       oColumn.Caption = "본인부담금"; break;
					case "CHUNGGU":     oColumn.Caption = "청구액"; break;
				}
			}
		}
	}
}
