/*
 * Defines a DataTable named SCHED and attaches it to a DataSet. It can either create the table or
 * adopt one already in the set under that name. Thirteen static descriptors give each column's
 * name and type. A new table takes its columns, in order, from a space-separated list in an INI
 * file keyed by the condition's StatId. When that list is empty, it takes all thirteen in declared
 * order. SetColsCaption then sets display captions on whatever columns exist, and IsExistRowValue
 * searches the filled rows for a value.
 */
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonSchedInfoList : UBDataTableInfo
    {
        public static string TableName = "SCHED";
        /// <summary>
        /// Each descriptor holds a column name and a type name that SetColInfo resolves with
        /// Type.GetType. Only SDATE is a DateTime; every other column, counts and rate included, is
        /// a string.
        /// </summary>
        public static UBColumnInfo SDATE = new UBColumnInfo("SDATE", "System.DateTime", true);
        public static UBColumnInfo RESCNT = new UBColumnInfo("RESCNT", "System.String", true);
        public static UBColumnInfo SUCCNT = new UBColumnInfo("SUCCNT", "System.String", true);
        public static UBColumnInfo FAILCNT = new UBColumnInfo("FAILCNT", "System.String", true);
        public static UBColumnInfo SUCRATE = new UBColumnInfo("SUCRATE", "System.String", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo JINRYOSIL = new UBColumnInfo("JINRYOSIL", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
        public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
        public static UBColumnInfo SCHEK = new UBColumnInfo("SCHEK", "System.String", true);
        /// <summary>
        /// Supplies StatId, which picks the INI key SetColInfo reads.
        /// </summary>
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Path of the INI file that SetColInfo reads the column list from.
        /// </summary>
        public string m_IniFile = string.Empty;

        /// <summary>
        /// Creates a new SCHED table, adds it to the DataSet and then builds its columns. A null
        /// DataSet creates no table here. A DataSet that already holds a table named SCHED makes
        /// Tables.Add throw.
        /// </summary>
        public PersonSchedInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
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
        /// Adopts an existing table instead of creating one, and only when the table at aIndex is
        /// named SCHED; otherwise nothing is attached. aIndex must be less than the DataSet's table
        /// count.
        /// </summary>
        public PersonSchedInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Looks the table up by name instead of by index. DataTableCollection returns null for an
        /// unknown name, so the table must already be in the set for the TableName check to run.
        /// </summary>
        public PersonSchedInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        //-------------------------
        //메뉴별 테이블 필드 설정-
        //-------------------------
        private void SetColInfo()
        {
            StringBuilder sRtn = new StringBuilder(512);

            string sPosition = string.Empty;
            string sValue = string.Empty;
            int nIndex = -1;
            bool bFlag = false;

            // Reads key StatId_POSITION from section TwoGrid into a 512-character buffer, falling
            // back to an empty string when the key is missing.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sRtn, 512, m_IniFile);
            sPosition = sRtn.ToString();

            // Takes one space-separated token per pass and adds its column, so table order follows
            // the INI list. For the value CNO PATIENT TEL, the passes take CNO, then PATIENT, then
            // TEL, giving a table with just those three columns. A token that matches no
            // descriptor is skipped. A repeated token makes Columns.Add throw because that column
            // name already exists.
            while (sPosition != "")
            {
                nIndex = sPosition.IndexOf(" ", 0, sPosition.Length);
                if (nIndex != -1)
                {
                    sValue = sPosition.Substring(0, nIndex);
                    // Remove drops the token and Trim drops the spaces after it, so a run of
                    // spaces acts as one separator. A leading space only yields one empty token,
                    // which matches nothing.
                    sPosition = sPosition.Remove(0, nIndex).Trim();
                }
                else
                {
                    sValue = sPosition;
                    sPosition = "";
                }
                if (PersonSchedInfoList.SDATE.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.SDATE.ColumnName, System.Type.GetType(PersonSchedInfoList.SDATE.DataType));
                else if (PersonSchedInfoList.RESCNT.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.RESCNT.ColumnName, System.Type.GetType(PersonSchedInfoList.RESCNT.DataType));
                else if (PersonSchedInfoList.SUCCNT.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.SUCCNT.ColumnName, System.Type.GetType(PersonSchedInfoList.SUCCNT.DataType));
                else if (PersonSchedInfoList.FAILCNT.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.FAILCNT.ColumnName, System.Type.GetType(PersonSchedInfoList.FAILCNT.DataType));
                else if (PersonSchedInfoList.SUCRATE.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.SUCRATE.ColumnName, System.Type.GetType(PersonSchedInfoList.SUCRATE.DataType));
                else if (PersonSchedInfoList.CNO.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.CNO.ColumnName, System.Type.GetType(PersonSchedInfoList.CNO.DataType));
                else if (PersonSchedInfoList.PATIENT.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.PATIENT.ColumnName, System.Type.GetType(PersonSchedInfoList.PATIENT.DataType));
                else if (PersonSchedInfoList.UDEPT.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.UDEPT.ColumnName, System.Type.GetType(PersonSchedInfoList.UDEPT.DataType));
                else if (PersonSchedInfoList.JINRYOSIL.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.JINRYOSIL.ColumnName, System.Type.GetType(PersonSchedInfoList.JINRYOSIL.DataType));
                else if (PersonSchedInfoList.PREGI.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.PREGI.ColumnName, System.Type.GetType(PersonSchedInfoList.PREGI.DataType));
                else if (PersonSchedInfoList.TEL.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.TEL.ColumnName, System.Type.GetType(PersonSchedInfoList.TEL.DataType));
                else if (PersonSchedInfoList.ADDRESS.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.ADDRESS.ColumnName, System.Type.GetType(PersonSchedInfoList.ADDRESS.DataType));
                else if (PersonSchedInfoList.SCHEK.ColumnName == sValue)
                    m_DataTable.Columns.Add(PersonSchedInfoList.SCHEK.ColumnName, System.Type.GetType(PersonSchedInfoList.SCHEK.DataType));

                // Set on every pass, so the full column set below is used only when the INI value
                // was empty.
                bFlag = true;
            }

            // Adds all thirteen columns in declared order when the INI key is missing or blank.
            if (bFlag == false)
            {
                m_DataTable.Columns.Add(PersonSchedInfoList.SDATE.ColumnName, System.Type.GetType(PersonSchedInfoList.SDATE.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.RESCNT.ColumnName, System.Type.GetType(PersonSchedInfoList.RESCNT.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.SUCCNT.ColumnName, System.Type.GetType(PersonSchedInfoList.SUCCNT.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.FAILCNT.ColumnName, System.Type.GetType(PersonSchedInfoList.FAILCNT.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.SUCRATE.ColumnName, System.Type.GetType(PersonSchedInfoList.SUCRATE.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.CNO.ColumnName, System.Type.GetType(PersonSchedInfoList.CNO.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.PATIENT.ColumnName, System.Type.GetType(PersonSchedInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.UDEPT.ColumnName, System.Type.GetType(PersonSchedInfoList.UDEPT.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.JINRYOSIL.ColumnName, System.Type.GetType(PersonSchedInfoList.JINRYOSIL.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.PREGI.ColumnName, System.Type.GetType(PersonSchedInfoList.PREGI.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.TEL.ColumnName, System.Type.GetType(PersonSchedInfoList.TEL.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.ADDRESS.ColumnName, System.Type.GetType(PersonSchedInfoList.ADDRESS.DataType));
                m_DataTable.Columns.Add(PersonSchedInfoList.SCHEK.ColumnName, System.Type.GetType(PersonSchedInfoList.SCHEK.DataType));
            }
        }

        //-------------------------------
        //컬럼 캡션 설정
        //-------------------------------
        public override void SetColsCaption()
        {
            // Walks only the columns present, so a table limited by the INI list gets captions
            // just for its own columns. A column whose name has no match keeps its current
            // caption.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn C = m_DataTable.Columns[i];
                if (C.ColumnName == SDATE.ColumnName)
                    C.Caption = "예약일";
                else if (C.ColumnName == RESCNT.ColumnName)
                    C.Caption = "예약건수";
                else if (C.ColumnName == SUCCNT.ColumnName)
                    C.Caption = "이행건수";
                else if (C.ColumnName == FAILCNT.ColumnName)
                    C.Caption = "부도건수";
                else if (C.ColumnName == SUCRATE.ColumnName)
                    C.Caption = "예약이행률";
                else if (C.ColumnName == CNO.ColumnName)
                    C.Caption = "차트번호";
                else if (C.ColumnName == PATIENT.ColumnName)
                    C.Caption = "수진자";
                else if (C.ColumnName == UDEPT.ColumnName)
                    C.Caption = "보험구분";
                else if (C.ColumnName == JINRYOSIL.ColumnName)
                    C.Caption = "진료실";
                else if (C.ColumnName == PREGI.ColumnName)
                    C.Caption = "주민등록번호";
                else if (C.ColumnName == TEL.ColumnName)
                    C.Caption = "전화번호";
                else if (C.ColumnName == ADDRESS.ColumnName)
                    C.Caption = "주소";
                else if (C.ColumnName == SCHEK.ColumnName)
                    C.Caption = "방문여부";
            }
        }

        /// <summary>
        /// Scans rows in order and stops at the first whose trimmed aField text equals aValue
        /// exactly and case-sensitively. aValue itself is not trimmed, so a value with outer spaces
        /// never matches. DBNull cells read as an empty string, so an empty aValue matches them.
        /// aField must name an existing column, or the row indexer throws.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }
            return false;
        }
    }
}
