/*
 * Builds and describes the DataTable named "JinryoInfo", which holds one row of counts for each
 * insurance category of the FStat20 statistic. A new table takes its columns, and their order,
 * from the space-separated "<StatId>_POSITION" key in the [OneGrid] section of the ini file. When
 * that key is empty it gets all six columns instead. The static UBColumnInfo fields supply the
 * column names and types to ChungguJungAekManager, which fills the rows, calls SetColsCaption and
 * binds the table to a grid. IsExistRowValue searches the filled rows one by one.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// FStat20
	/// </summary>
	public class ChungguJungAekInfoList : UBDataTableInfo
	{
        /// <summary>
        /// The second and third constructors adopt an existing table only when its name equals this
        /// value.
        /// </summary>
        public static string TableName = "JinryoInfo";

        /// <summary>
        /// SetColInfo passes each type name to Type.GetType when it adds the column, so the name
        /// must be a full one such as System.Double; UDEPT holds text and the other five hold
        /// numbers.
        /// </summary>
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo ADMOPD = new UBColumnInfo("ADMOPD", "System.Double", true);
        public static UBColumnInfo SINJANG = new UBColumnInfo("SINJANG", "System.Double", true);
        public static UBColumnInfo YOOL = new UBColumnInfo("YOOL", "System.Double", true);
        public static UBColumnInfo AEK = new UBColumnInfo("AEK", "System.Double", true);
        public static UBColumnInfo YOOLAEK = new UBColumnInfo("YOOLAEK", "System.Double", true);

        /// <summary>
        /// Supplies StatId, which chooses the ini keys read for this statistic.
        /// </summary>
        private YSRStatSearchCondi m_Condi;

        private string m_IniFile = string.Empty;

        /// <summary>
        /// Creates a fresh table, adds it to aDataSet and builds its columns; with a null aDataSet
        /// this constructor creates no table.
        /// </summary>
        public ChungguJungAekInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
		{
            m_Condi = aCondi;
            m_IniFile = _IniFile;

			if (aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				aDataSet.Tables.Add(m_DataTable);
				if (m_DataTable != null)
				{
					SetColInfo();
				}
			}
		}

        /// <summary>
        /// Adopts an existing table instead of building one, so SetColInfo is not called and the
        /// table keeps the columns it already has; if the table at aIndex has another name, this
        /// constructor assigns no table.
        /// </summary>
        public ChungguJungAekInfoList(DataSet aDataSet, Int32 aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
			{
				if(aDataSet.Tables[aIndex].TableName == TableName)
				{
					m_DataTable = aDataSet.Tables[aIndex];
				}
			}
		}

        /// <summary>
        /// Works like the index form, except that a lookup by name returns null for an absent
        /// table, and the first test catches that before the names are compared.
        /// </summary>
        public ChungguJungAekInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
		{
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
			{
				if(aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
				{
					m_DataTable = aDataSet.Tables[aTableName];
				}
			}
		}

        private void SetColInfo()
		{
			Int32 nIndex = -1;
			string sBuffer = string.Empty;
			string sCon = string.Empty;

			StringBuilder stbPosition = new StringBuilder(512);
			// Reads at most 512 characters; a missing key gives the empty default, which leads to
			// the full default column set below.
			CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", stbPosition, 512, m_IniFile);

			bool nInit = false;

            sBuffer = stbPosition.ToString();
            // Splits the buffer on spaces and adds a column for each recognized token, in the
            // order given; for example "UDEPT YOOL AEK" yields exactly those three columns in that
            // order. Each name should appear only once, because DataColumnCollection.Add throws on
            // a duplicate column name.
            while (sBuffer != "")
			{
				nIndex = sBuffer.IndexOf(" ", 0, sBuffer.Length);
				if (nIndex != -1)
				{
					sCon = sBuffer.Substring(0, nIndex);
					// Trim after Remove drops the separating space and any extra spaces, so the
					// next token starts at index 0; an empty token from a leading space matches no
					// column and is skipped.
					sBuffer = sBuffer.Remove(0, nIndex).Trim();
				}
				else
				{
					sCon = sBuffer;
					sBuffer = "";
				}

                if (ChungguJungAekInfoList.UDEPT.ColumnName == sCon)
				{
                    m_DataTable.Columns.Add(ChungguJungAekInfoList.UDEPT.ColumnName, Type.GetType(ChungguJungAekInfoList.UDEPT.DataType));
				}
                else if (ChungguJungAekInfoList.ADMOPD.ColumnName == sCon)
				{
                    m_DataTable.Columns.Add(ChungguJungAekInfoList.ADMOPD.ColumnName, Type.GetType(ChungguJungAekInfoList.ADMOPD.DataType));
				}
                else if (ChungguJungAekInfoList.SINJANG.ColumnName == sCon)
                {
                    m_DataTable.Columns.Add(ChungguJungAekInfoList.SINJANG.ColumnName, Type.GetType(ChungguJungAekInfoList.SINJANG.DataType));
                }
                else if (ChungguJungAekInfoList.YOOL.ColumnName == sCon)
                {
                    m_DataTable.Columns.Add(ChungguJungAekInfoList.YOOL.ColumnName, Type.GetType(ChungguJungAekInfoList.YOOL.DataType));
                }
                else if (ChungguJungAekInfoList.AEK.ColumnName == sCon)
                {
                    m_DataTable.Columns.Add(ChungguJungAekInfoList.AEK.ColumnName, Type.GetType(ChungguJungAekInfoList.AEK.DataType));
                }
                else if (ChungguJungAekInfoList.YOOLAEK.ColumnName == sCon)
                {
                    m_DataTable.Columns.Add(ChungguJungAekInfoList.YOOLAEK.ColumnName, Type.GetType(ChungguJungAekInfoList.YOOLAEK.DataType));
                }
                // Set for every token, recognized or not, so the default below runs only when the
                // key is empty; a key that holds only unknown names leaves the table with no
                // columns.
                nInit = true;
            }

			if(!nInit)
			{
                // Default layout, and the column order the grid shows when no position is
                // configured.
                m_DataTable.Columns.Add(ChungguJungAekInfoList.UDEPT.ColumnName, Type.GetType(ChungguJungAekInfoList.UDEPT.DataType));
                m_DataTable.Columns.Add(ChungguJungAekInfoList.ADMOPD.ColumnName, Type.GetType(ChungguJungAekInfoList.ADMOPD.DataType));
                m_DataTable.Columns.Add(ChungguJungAekInfoList.SINJANG.ColumnName, Type.GetType(ChungguJungAekInfoList.SINJANG.DataType));
                m_DataTable.Columns.Add(ChungguJungAekInfoList.YOOL.ColumnName, Type.GetType(ChungguJungAekInfoList.YOOL.DataType));
                m_DataTable.Columns.Add(ChungguJungAekInfoList.AEK.ColumnName, Type.GetType(ChungguJungAekInfoList.AEK.DataType));
                m_DataTable.Columns.Add(ChungguJungAekInfoList.YOOLAEK.ColumnName, Type.GetType(ChungguJungAekInfoList.YOOLAEK.DataType));
            }
		}

        /// <summary>
        /// 열 제목을 설정한다.
        /// </summary>
        public override void SetColsCaption()
        {
            // Captions are matched by name, not by position, so they hold for any column order
            // SetColInfo produced; any other column gets an empty caption, and ExecuteLoad copies
            // these captions into the grid headers.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dbColumn = m_DataTable.Columns[i];

                if (dbColumn.ColumnName == ChungguJungAekInfoList.UDEPT.ColumnName)
                {
                    dbColumn.Caption = "보험구분";
                }
                else if (dbColumn.ColumnName == ChungguJungAekInfoList.ADMOPD.ColumnName)
                {
                    dbColumn.Caption = "입원";
                }
                else if (dbColumn.ColumnName == ChungguJungAekInfoList.SINJANG.ColumnName)
                {
                    dbColumn.Caption = "신장투석";
                }
                else if (dbColumn.ColumnName == ChungguJungAekInfoList.YOOL.ColumnName)
                {
                    dbColumn.Caption = "정율";
                }
                else if (dbColumn.ColumnName == ChungguJungAekInfoList.AEK.ColumnName)
                {
                    dbColumn.Caption = "정액";
                }
                else if (dbColumn.ColumnName == ChungguJungAekInfoList.YOOLAEK.ColumnName)
                {
                    dbColumn.Caption = "정율/정액";
                }
                else
                {
                    dbColumn.Caption = "";
                }
            }
        }

        #region Public Method

        /// <summary>
        /// 해당 필드에 같은 값이 있는지 체크한다.
        /// </summary>
        /// <param name="aField">필드명</param>
        /// <param name="aValue">비교할 값</param>
        /// <returns>같은 값이 있으면 true</returns>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // Only the cell text is trimmed, not aValue, so a value with surrounding spaces never
            // matches; a null cell reads as an empty string, and a field name that is not in the
            // table throws.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
	}
}
