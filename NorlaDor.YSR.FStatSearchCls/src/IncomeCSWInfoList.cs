/*
 * Builds or attaches the DataTable named "CSW" inside a caller's DataSet and describes its columns
 * through static UBColumnInfo entries. The creating constructor adds the table and then calls
 * SetColInfo, which takes the column list and its order from an INI setting keyed by the search
 * condition's StatId, falling back to every column when that setting is empty. The other two
 * constructors only reuse an existing table whose name matches. SetColsCaption and IsExistRowValue
 * then work on whatever columns and rows the inherited m_DataTable holds.
 */
using System;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomeCSWInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Name given to a newly created table, and the name an existing table must have before the
        /// reading constructors attach to it.
        /// </summary>
        public static string TableName = "CSW";

        /// <summary>
        /// Each entry pairs a column name with a type-name string that is turned into a System.Type
        /// through Type.GetType when the column is added. The names are also matched against INI
        /// tokens and checked again when captions are assigned.
        /// </summary>
        public static UBColumnInfo CSWGUBUN = new UBColumnInfo("CSWGUBUN", "System.String", true);
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.UInt32", true);
        public static UBColumnInfo SUMTOTJINRYOBI = new UBColumnInfo("SUMTOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo SUMCHUNGGU = new UBColumnInfo("SUMCHUNGGU", "System.Double", true);
        public static UBColumnInfo SUMBONNGY = new UBColumnInfo("SUMBONNGY", "System.Double", true);
        public static UBColumnInfo SUMBONGY = new UBColumnInfo("SUMBONGY", "System.Double", true);
        public static UBColumnInfo SUMRECVMONEY = new UBColumnInfo("SUMRECVMONEY", "System.Double", true);

        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
        public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);
        public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
        public static UBColumnInfo OUTIN = new UBColumnInfo("OUTIN", "System.String", true);
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double", true);
        public static UBColumnInfo RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double", true);

        /// <summary>
        /// Only StatId is read from this, to build the INI key that decides the column layout.
        /// </summary>
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Path of the INI file that SetColInfo reads the column layout from.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// 차상위 현황 DB 생성
        /// </summary>
        public IncomeCSWInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            // Both values must be stored before SetColInfo runs below, because it reads them.
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;

            // With a null DataSet no table is created or added here, and m_DataTable keeps
            // whatever the base class gave it.
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // Adding the table to the DataSet first means a DataSet that already holds a "CSW"
                // table makes this call throw DuplicateNameException before any columns are
                // defined.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    // Columns are defined while the table is still empty, so their order and types
                    // come from the INI setting or from the full default list.
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// 차상위 현황 DB 읽기
        /// </summary>
        public IncomeCSWInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;

            // Attaches only when the table at that position is named "CSW". An out-of-range index
            // makes the Tables indexer throw, and a table with another name leaves m_DataTable
            // unchanged.
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName) m_DataTable = aDataSet.Tables[aIndex];
        }

        public IncomeCSWInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;

            // Same rule as the index overload, but the table is looked up by name; the reference
            // is kept only when its TableName equals TableName.
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName) m_DataTable = aDataSet.Tables[aTableName];
        }

        private void SetColInfo()
        {
            StringBuilder sbPosition = new StringBuilder(512);

            string remainStr = string.Empty;
            string colName = string.Empty;
            int posSpace = -1;

            bool isExist = false;

            // Reads section "TwoGrid", key StatId followed by "_POSITION" (for example
            // "7_POSITION" when StatId renders as 7), into a 512-character buffer. A missing key
            // yields the empty default, which leads to the fallback layout.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbPosition, 512, m_IniFile);

            remainStr = sbPosition.ToString();

            // Splits the setting on spaces. For "CNO PATIENT  TEL", the first pass finds a space
            // at 3, takes "CNO", and Trim leaves "PATIENT  TEL", so runs of spaces do not produce
            // empty tokens after the first one.
            while (remainStr != "")
            {
                posSpace = remainStr.IndexOf(" ", 0, remainStr.Length);

                if (posSpace != -1)
                {
                    colName = remainStr.Substring(0, posSpace);
                    remainStr = remainStr.Remove(0, posSpace).Trim();
                }
                else
                {
                    // The last token has no following space, so it is taken whole and the loop
                    // ends.
                    colName = remainStr;
                    remainStr = "";
                }

                // Columns are added in the order the tokens appear, and tokens matching no known
                // name are skipped. A name listed twice reaches Columns.Add twice and throws
                // DuplicateNameException.
                if (CSWGUBUN.ColumnName == colName) m_DataTable.Columns.Add(CSWGUBUN.ColumnName, System.Type.GetType(CSWGUBUN.DataType));
                else if (PACNT.ColumnName == colName) m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
                else if (SUMTOTJINRYOBI.ColumnName == colName) m_DataTable.Columns.Add(SUMTOTJINRYOBI.ColumnName, System.Type.GetType(SUMTOTJINRYOBI.DataType));
                else if (SUMCHUNGGU.ColumnName == colName) m_DataTable.Columns.Add(SUMCHUNGGU.ColumnName, System.Type.GetType(SUMCHUNGGU.DataType));
                else if (SUMBONNGY.ColumnName == colName) m_DataTable.Columns.Add(SUMBONNGY.ColumnName, System.Type.GetType(SUMBONNGY.DataType));
                else if (SUMBONGY.ColumnName == colName) m_DataTable.Columns.Add(SUMBONGY.ColumnName, System.Type.GetType(SUMBONGY.DataType));
                else if (SUMRECVMONEY.ColumnName == colName) m_DataTable.Columns.Add(SUMRECVMONEY.ColumnName, System.Type.GetType(SUMRECVMONEY.DataType));

                else if (CNO.ColumnName == colName) m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                else if (PATIENT.ColumnName == colName) m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                else if (PREGI.ColumnName == colName) m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                else if (TEL.ColumnName == colName) m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
                else if (TEL2.ColumnName == colName) m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                else if (ADDRESS.ColumnName == colName) m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
                else if (OUTIN.ColumnName == colName) m_DataTable.Columns.Add(OUTIN.ColumnName, System.Type.GetType(OUTIN.DataType));
                else if (TOTJINRYOBI.ColumnName == colName) m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                else if (CHUNGGU.ColumnName == colName) m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
                else if (BONNGY.ColumnName == colName) m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                else if (BONGY.ColumnName == colName) m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
                else if (RECVMONEY.ColumnName == colName) m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));

                // Set for every token processed, recognized or not. A non-empty setting whose
                // tokens all miss therefore leaves the table without columns, and the default list
                // below is used only when the setting is empty.
                isExist = true;
            }

            // Default layout: every known column in a fixed order, the summed columns first and
            // then the per-row columns.
            if (!isExist)
            {
                m_DataTable.Columns.Add(CSWGUBUN.ColumnName, System.Type.GetType(CSWGUBUN.DataType));
                m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
                m_DataTable.Columns.Add(SUMTOTJINRYOBI.ColumnName, System.Type.GetType(SUMTOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(SUMCHUNGGU.ColumnName, System.Type.GetType(SUMCHUNGGU.DataType));
                m_DataTable.Columns.Add(SUMBONNGY.ColumnName, System.Type.GetType(SUMBONNGY.DataType));
                m_DataTable.Columns.Add(SUMBONGY.ColumnName, System.Type.GetType(SUMBONGY.DataType));
                m_DataTable.Columns.Add(SUMRECVMONEY.ColumnName, System.Type.GetType(SUMRECVMONEY.DataType));

                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
                m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
                m_DataTable.Columns.Add(OUTIN.ColumnName, System.Type.GetType(OUTIN.DataType));
                m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
                m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
                m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
            }
        }

        /// <summary>
        /// Walks only the columns actually present, so it also works for a table built from an INI
        /// subset or attached by a reading constructor. Any column not listed here gets an empty
        /// caption.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn temdc = m_DataTable.Columns[i];

                // Each summed column and its per-row counterpart, such as SUMCHUNGGU and CHUNGGU,
                // receive the same caption text.
                if (temdc.ColumnName == CSWGUBUN.ColumnName) temdc.Caption = "차상위구분";
                else if (temdc.ColumnName == PACNT.ColumnName) temdc.Caption = "인원수";
                else if (temdc.ColumnName == SUMTOTJINRYOBI.ColumnName) temdc.Caption = "총진료비";
                else if (temdc.ColumnName == SUMCHUNGGU.ColumnName) temdc.Caption = "청구액";
                else if (temdc.ColumnName == SUMBONNGY.ColumnName) temdc.Caption = "비급여";
                else if (temdc.ColumnName == SUMBONGY.ColumnName) temdc.Caption = "본인부담금";
                else if (temdc.ColumnName == SUMRECVMONEY.ColumnName) temdc.Caption = "진료수납액";

                else if (temdc.ColumnName == CNO.ColumnName) temdc.Caption = "차트번호";
                else if (temdc.ColumnName == PATIENT.ColumnName) temdc.Caption = "수진자명";
                else if (temdc.ColumnName == PREGI.ColumnName) temdc.Caption = "주민번호";
                else if (temdc.ColumnName == TEL.ColumnName) temdc.Caption = "전화번호";
                else if (temdc.ColumnName == TEL2.ColumnName) temdc.Caption = "휴대전화";
                else if (temdc.ColumnName == ADDRESS.ColumnName) temdc.Caption = "주소";
                else if (temdc.ColumnName == OUTIN.ColumnName) temdc.Caption = "구분";
                else if (temdc.ColumnName == TOTJINRYOBI.ColumnName) temdc.Caption = "총진료비";
                else if (temdc.ColumnName == CHUNGGU.ColumnName) temdc.Caption = "청구액";
                else if (temdc.ColumnName == BONNGY.ColumnName) temdc.Caption = "비급여";
                else if (temdc.ColumnName == BONGY.ColumnName) temdc.Caption = "본인부담금";
                else if (temdc.ColumnName == RECVMONEY.ColumnName) temdc.Caption = "진료수납액";
                else temdc.Caption = "";
            }
        }

        /// <summary>
        /// Linear scan that returns true at the first row whose value in aField, converted with
        /// ToString and trimmed, equals aValue exactly and case-sensitively. A DBNull cell converts
        /// to an empty string, so aValue "" matches it. A field name not in the table makes the row
        /// indexer throw, and an empty table returns false.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
