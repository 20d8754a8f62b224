/*
 * Builds a DataTable named by TableName for a statistics grid, either creating it inside the given
 * DataSet or attaching to an existing table of that name. When the table is created, SetColInfo
 * takes the column set and its order from a space-separated list stored in an INI file under
 * section "TwoGrid", keyed by the condition's StatId. An empty list falls back to all ten
 * catalogue columns. SetColsCaption and IsExistRowValue both work on whatever columns and rows
 * m_DataTable holds, so a constructor must have set it first.
 */
using System;
using System.Data;
using System.Text;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomeCashReceiptInfoList : YSRComClass.UBDataTableInfo
    {
        //table 정보
        public static string TableName = "PATIENT";

        /// <summary>
        /// Only StatId is read from this, to build the INI key in SetColInfo, so it must not be
        /// null when a table is being created.
        /// </summary>
        private YSRComClass.YSRStatSearchCondi m_Condi;
        private string m_IniFile = string.Empty;
        #region 컬럼정보
        /// <summary>
        /// Each descriptor pairs a column name with a type name, which SetColInfo resolves through
        /// Type.GetType when it adds the column.
        /// </summary>
        public static YSRComClass.UBColumnInfo DAY = new YSRComClass.UBColumnInfo("DAY", "System.String", true);                     //일자
        public static YSRComClass.UBColumnInfo ISSUECNT = new YSRComClass.UBColumnInfo("ISSUECNT", "System.Int32", true);           //발행건수
        public static YSRComClass.UBColumnInfo CASHAMT = new YSRComClass.UBColumnInfo("CASHAMT", "System.Double", true);             //발행금액
        public static YSRComClass.UBColumnInfo CNO = new YSRComClass.UBColumnInfo("CNO", "System.String", true);                     //차트번호
        public static YSRComClass.UBColumnInfo PATIENT = new YSRComClass.UBColumnInfo("PATIENT", "System.String", true);             //수진자명
        public static YSRComClass.UBColumnInfo ISSUEDATE = new YSRComClass.UBColumnInfo("ISSUEDATE", "System.DateTime", true);       //발행일
        public static YSRComClass.UBColumnInfo ISSUEAMT = new YSRComClass.UBColumnInfo("ISSUEAMT", "System.Double", true);           //발행금액
        public static YSRComClass.UBColumnInfo AUTHNUM = new YSRComClass.UBColumnInfo("AUTHNUM", "System.String", true);             //승인번호
        public static YSRComClass.UBColumnInfo BONGY = new YSRComClass.UBColumnInfo("BONGY", "System.Double", true);                 //본인부담금
        public static YSRComClass.UBColumnInfo BONNGY = new YSRComClass.UBColumnInfo("BONNGY", "System.Double", true);               //비급여
        #endregion

        #region Constructors
        /// <summary>
        /// A null DataSet leaves m_DataTable unset. DataSet.Tables.Add throws if a table with this
        /// name is already present.
        /// </summary>
        public IncomeCashReceiptInfoList(DataSet aDataSet, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                    SetColInfo();
            }
        }

        /// <summary>
        /// Reuses the existing table and its schema without adding columns. An index outside Tables
        /// throws, and a name mismatch leaves m_DataTable unset.
        /// </summary>
        public IncomeCashReceiptInfoList(DataSet aDataSet, int aIndex, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if ((aDataSet != null) && (aDataSet.Tables[aIndex].TableName == TableName))
                m_DataTable = aDataSet.Tables[aIndex];
        }

        public IncomeCashReceiptInfoList(DataSet aDataSet, string aTableName, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            // Tables[string] returns null for an unknown name, so that case is skipped.
            if ((aDataSet != null) && (aDataSet.Tables[aTableName] != null) && (aDataSet.Tables[aTableName].TableName == TableName))
                m_DataTable = aDataSet.Tables[aTableName];
        }
        #endregion

        #region 내부 Function
        /// <summary>
        /// Adds columns to the freshly created table in the order the INI list gives. For example,
        /// "CNO DAY" yields CNO first, then DAY.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder lStrBld = new StringBuilder(512);
            string lPositionTmp = string.Empty;
            string lPositionCol = string.Empty;
            int lIndex = -1;
            bool lPositionExist = false;

            //사용자 지정 컬럼 조회
            YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", lStrBld, Convert.ToUInt32(lStrBld.Capacity), m_IniFile);
            // The buffer holds 512 characters, so a longer stored list is cut short. A missing key
            // yields the empty default and skips the loop.
            lPositionTmp = lStrBld.ToString();

            //컬럼 추가
            while (lPositionTmp != string.Empty)
            {
                // Trace of "DAY  CNO": index 3 gives "DAY", and Remove plus Trim leaves "CNO".
                // With no space left, "CNO" is taken whole and the loop ends. Trim stops repeated
                // spaces from producing empty tokens.
                lIndex = lPositionTmp.IndexOf(" ", 0, lPositionTmp.Length);
                if (lIndex != -1)
                {
                    lPositionCol = lPositionTmp.Substring(0, lIndex);
                    lPositionTmp = lPositionTmp.Remove(0, lIndex).Trim();
                }
                else
                {
                    lPositionCol = lPositionTmp;
                    lPositionTmp = string.Empty;
                }

                // Matching is exact and case-sensitive, and a token that matches no descriptor is
                // ignored. The same name listed twice makes Columns.Add throw a duplicate-name
                // exception.
                if (DAY.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(DAY.ColumnName, Type.GetType(DAY.DataType));
                else if (ISSUECNT.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(ISSUECNT.ColumnName, Type.GetType(ISSUECNT.DataType));
                else if (CASHAMT.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(CASHAMT.ColumnName, Type.GetType(CASHAMT.DataType));
                else if (CNO.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                else if (PATIENT.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                else if (ISSUEDATE.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(ISSUEDATE.ColumnName, Type.GetType(ISSUEDATE.DataType));
                else if (ISSUEAMT.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(ISSUEAMT.ColumnName, Type.GetType(ISSUEAMT.DataType));
                else if (AUTHNUM.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(AUTHNUM.ColumnName, Type.GetType(AUTHNUM.DataType));
                else if (BONGY.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                else if (BONNGY.ColumnName == lPositionCol)
                    m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));

                // This is set for every token, even unrecognised ones, so a list of only unknown
                // names leaves the table with no columns instead of falling back to the defaults.
                lPositionExist = true;
            }


            //사용자 지정이없는 경우 모든 컬럼 추가
            if (!lPositionExist)
            {
                // Default order used when the INI value is empty.
                m_DataTable.Columns.Add(DAY.ColumnName, Type.GetType(DAY.DataType));
                m_DataTable.Columns.Add(ISSUECNT.ColumnName, Type.GetType(ISSUECNT.DataType));
                m_DataTable.Columns.Add(CASHAMT.ColumnName, Type.GetType(CASHAMT.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(ISSUEDATE.ColumnName, Type.GetType(ISSUEDATE.DataType));
                m_DataTable.Columns.Add(ISSUEAMT.ColumnName, Type.GetType(ISSUEAMT.DataType));
                m_DataTable.Columns.Add(AUTHNUM.ColumnName, Type.GetType(AUTHNUM.DataType));
                m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Columns outside the catalogue, which are possible on an attached table, get an empty
        /// caption. CASHAMT and ISSUEAMT receive the same caption text.
        /// </summary>
        public override void SetColsCaption()
        {
            DataColumn aCol;

            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                aCol = m_DataTable.Columns[i];

                if (aCol.ColumnName == DAY.ColumnName)
                    aCol.Caption = "일자";
                else if (aCol.ColumnName == ISSUECNT.ColumnName)
                    aCol.Caption = "발행건수";
                else if (aCol.ColumnName == CASHAMT.ColumnName)
                    aCol.Caption = "발행금액";
                else if (aCol.ColumnName == CNO.ColumnName)
                    aCol.Caption = "차트번호";
                else if (aCol.ColumnName == PATIENT.ColumnName)
                    aCol.Caption = "수진자명";
                else if (aCol.ColumnName == ISSUEDATE.ColumnName)
                    aCol.Caption = "발행일";
                else if (aCol.ColumnName == ISSUEAMT.ColumnName)
                    aCol.Caption = "발행금액";
                else if (aCol.ColumnName == AUTHNUM.ColumnName)
                    aCol.Caption = "승인번호";
                else if (aCol.ColumnName == BONGY.ColumnName)
                    aCol.Caption = "본인부담금";
                else if (aCol.ColumnName == BONNGY.ColumnName)
                    aCol.Caption = "비급여";
                else
                    aCol.Caption = "";
            }
        }

        /// <summary>
        /// Linear scan that returns on the first match. Each cell is converted with ToString and
        /// trimmed, but aValue is not, so " 12" never matches. A DBNull cell becomes "" and
        /// therefore matches an empty aValue. A field name that is not a column makes the indexer
        /// throw.
        /// </summary>
        public bool IsExistRowValue(String aField, String aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }

            // Also reached for an empty table.
            return false;
        }
        #endregion
    }
}
