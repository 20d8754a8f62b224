/*
 * Creates or adopts a DataTable named PATIENT whose columns are picked at run time from
 * twenty-seven fixed descriptors. The first constructor adds a new table to the given DataSet and
 * calls SetColInfo. SetColInfo reads a space-separated list of column names from an INI file,
 * under a key built from the search condition's StatId, and adds the matching columns in that
 * order. It adds all twenty-seven only when that value is empty. The other two constructors take
 * over an existing table whose name matches, and later calls set captions, search rows or run a
 * delete against FOPTION.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Wraps the inherited m_DataTable. Every member below reads or writes that table, so it must
    /// be assigned by one of the constructors before any of them is called.
    /// </summary>
    public class IncomePatientGroupInfoList : UBDataTableInfo
    {
        #region UBColumnInfo....
        /// <summary>
        /// Each descriptor pairs a column name with a .NET type name string, which SetColInfo turns
        /// into a Type through System.Type.GetType. Adding a descriptor here also needs a branch in
        /// SetColInfo, in its fallback list and in SetColsCaption, or the column will never appear
        /// or will get an empty caption.
        /// </summary>
        public static UBColumnInfo GROUPCODE = new UBColumnInfo("GROUPCODE", "System.String", true);
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double", true);
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
        public static UBColumnInfo RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double", true);
        public static UBColumnInfo BILLAMT = new UBColumnInfo("BILLAMT", "System.Double", true);
        public static UBColumnInfo CARDAMT = new UBColumnInfo("CARDAMT", "System.Double", true);
        public static UBColumnInfo CASHAMT = new UBColumnInfo("CASHAMT", "System.Double", true);
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Double", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo SGROUPCODE = new UBColumnInfo("SGROUPCODE", "System.String", true);
        public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.DateTime", true);
        public static UBColumnInfo IWDATE = new UBColumnInfo("IWDATE", "System.DateTime", true);
        public static UBColumnInfo TWDATE = new UBColumnInfo("TWDATE", "System.DateTime", true);
        public static UBColumnInfo STOTJINRYOBI = new UBColumnInfo("STOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo SCHUNGGU = new UBColumnInfo("SCHUNGGU", "System.Double", true);
        public static UBColumnInfo SBONGY = new UBColumnInfo("SBONGY", "System.Double", true);
        public static UBColumnInfo SBONNGY = new UBColumnInfo("SBONNGY", "System.Double", true);
        public static UBColumnInfo SRECVMONEY = new UBColumnInfo("SRECVMONEY", "System.Double", true);
        public static UBColumnInfo SBILL = new UBColumnInfo("SBILL", "System.Double", true);
        public static UBColumnInfo SCARD = new UBColumnInfo("SCARD", "System.Double", true);
        public static UBColumnInfo SCASH = new UBColumnInfo("SCASH", "System.Double", true);
        public static UBColumnInfo OUTIN = new UBColumnInfo("OUTIN", "System.String", true);
        #endregion

        /// <summary>
        /// The name given to new tables and checked by the adopting constructors. It is a static
        /// non-readonly field, so a change to it affects every instance.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Only its StatId is used, to pick the INI key holding this statistic's column layout.
        /// </summary>
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Path of the INI file that SetColInfo reads; it is stored untouched.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Builds a fresh table. With a null DataSet nothing is created and m_DataTable is not
        /// assigned here.
        /// </summary>
        public IncomePatientGroupInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // The table is attached to the DataSet before its columns exist. Adding it to a
                // DataSet that already holds a table named PATIENT makes DataTableCollection.Add
                // throw DuplicateNameException.
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Adopts the table at aIndex, but only when its name equals TableName; otherwise
        /// m_DataTable is not assigned here. The existing columns are kept and SetColInfo is not
        /// run.
        /// </summary>
        public IncomePatientGroupInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            // aIndex must be within the DataSet's table count, or the indexer throws before the
            // name check.
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Same as the index overload, but the table is found by name.
        /// </summary>
        public IncomePatientGroupInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            // The name indexer returns null for a table that is not present, so aTableName must
            // name an existing table before TableName is read.
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Adds columns chosen by the INI setting. With a value of "GROUPCODE PACNT CNO" the table
        /// gets exactly those three columns in that order, so the INI entry controls both which
        /// columns exist and their order.
        /// </summary>
        private void SetColInfo()
        {
            // The buffer and the 512 passed to the INI call must agree; a longer setting is cut
            // off at the buffer size.
            System.Text.StringBuilder temp = new System.Text.StringBuilder(512);
            string aString = string.Empty;
            string aCol = string.Empty;
            int aPosition = -1;

            // Becomes true after the first token is handled, whether or not it matched a
            // descriptor. An unknown token adds nothing, yet it still stops the full default set
            // below.
            bool IsSelCol = false;

            // The argument order follows Win32 GetPrivateProfileString: section "TwoGrid", key
            // "<StatId>_POSITION", an empty default, then buffer, size and file. A missing key
            // therefore leaves aString empty and skips the loop.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", temp, 512, m_IniFile);
            aString = temp.ToString();
            while (aString != "")
            {
                // The token runs up to the first space. The comparisons below are exact and
                // case-sensitive, so "pacnt" would match nothing.
                aPosition = aString.IndexOf(" ", 0, aString.Length);
                if (aPosition != -1)
                {
                    aCol = aString.Substring(0, aPosition);
                    // Remove leaves the separating spaces in front of the rest, and Trim drops
                    // them. Runs of spaces such as "A   B" therefore still give the two tokens "A"
                    // and "B".
                    aString = aString.Remove(0, aPosition).Trim();
                }
                else
                {
                    // The last token has no trailing space, so it takes the whole remainder and
                    // ends the loop.
                    aCol = aString;
                    aString = "";
                }
                // Each name is matched against one descriptor only, and its declared type is used.
                // A name listed twice makes Columns.Add throw DuplicateNameException on the second
                // add.
                if (GROUPCODE.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(GROUPCODE.ColumnName, System.Type.GetType(GROUPCODE.DataType));
                }
                else if (TOTJINRYOBI.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                }
                else if (CHUNGGU.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
                }
                else if (BONGY.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
                }
                else if (BONNGY.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                }
                else if (RECVMONEY.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
                }
                else if (BILLAMT.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(BILLAMT.ColumnName, System.Type.GetType(BILLAMT.DataType));
                }
                else if (CARDAMT.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(CARDAMT.ColumnName, System.Type.GetType(CARDAMT.DataType));
                }
                else if (CASHAMT.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(CASHAMT.ColumnName, System.Type.GetType(CASHAMT.DataType));
                }
                else if (PACNT.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
                }
                else if (CNO.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (PREGI.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                }
                else if (SGROUPCODE.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SGROUPCODE.ColumnName, System.Type.GetType(SGROUPCODE.DataType));
                }
                else if (TEL2.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                }
                else if (JSDATE.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                }
                else if (IWDATE.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(IWDATE.ColumnName, System.Type.GetType(IWDATE.DataType));
                }
                else if (TWDATE.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(TWDATE.ColumnName, System.Type.GetType(TWDATE.DataType));
                }
                else if (STOTJINRYOBI.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(STOTJINRYOBI.ColumnName, System.Type.GetType(STOTJINRYOBI.DataType));
                }
                else if (SCHUNGGU.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SCHUNGGU.ColumnName, System.Type.GetType(SCHUNGGU.DataType));
                }
                else if (SBONGY.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SBONGY.ColumnName, System.Type.GetType(SBONGY.DataType));
                }
                else if (SBONNGY.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SBONNGY.ColumnName, System.Type.GetType(SBONNGY.DataType));
                }
                else if (SRECVMONEY.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SRECVMONEY.ColumnName, System.Type.GetType(SRECVMONEY.DataType));
                }
                else if (SBILL.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SBILL.ColumnName, System.Type.GetType(SBILL.DataType));
                }
                else if (SCARD.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SCARD.ColumnName, System.Type.GetType(SCARD.DataType));
                }
                else if (SCASH.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(SCASH.ColumnName, System.Type.GetType(SCASH.DataType));
                }
                else if (OUTIN.ColumnName == aCol)
                {
                    m_DataTable.Columns.Add(OUTIN.ColumnName, System.Type.GetType(OUTIN.DataType));
                }
                // Set for every token parsed, including ones that matched nothing above.
                IsSelCol = true;
            }
            // Reached with false only when the INI value was empty. All twenty-seven descriptors
            // are then added in declaration order.
            if (IsSelCol == false)
            {
                m_DataTable.Columns.Add(GROUPCODE.ColumnName, System.Type.GetType(GROUPCODE.DataType));
                m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
                m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
                m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
                m_DataTable.Columns.Add(BILLAMT.ColumnName, System.Type.GetType(BILLAMT.DataType));
                m_DataTable.Columns.Add(CARDAMT.ColumnName, System.Type.GetType(CARDAMT.DataType));
                m_DataTable.Columns.Add(CASHAMT.ColumnName, System.Type.GetType(CASHAMT.DataType));
                m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(SGROUPCODE.ColumnName, System.Type.GetType(SGROUPCODE.DataType));
                m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                m_DataTable.Columns.Add(IWDATE.ColumnName, System.Type.GetType(IWDATE.DataType));
                m_DataTable.Columns.Add(TWDATE.ColumnName, System.Type.GetType(TWDATE.DataType));
                m_DataTable.Columns.Add(STOTJINRYOBI.ColumnName, System.Type.GetType(STOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(SCHUNGGU.ColumnName, System.Type.GetType(SCHUNGGU.DataType));
                m_DataTable.Columns.Add(SBONGY.ColumnName, System.Type.GetType(SBONGY.DataType));
                m_DataTable.Columns.Add(SBONNGY.ColumnName, System.Type.GetType(SBONNGY.DataType));
                m_DataTable.Columns.Add(SRECVMONEY.ColumnName, System.Type.GetType(SRECVMONEY.DataType));
                m_DataTable.Columns.Add(SBILL.ColumnName, System.Type.GetType(SBILL.DataType));
                m_DataTable.Columns.Add(SCARD.ColumnName, System.Type.GetType(SCARD.DataType));
                m_DataTable.Columns.Add(SCASH.ColumnName, System.Type.GetType(SCASH.DataType));
                m_DataTable.Columns.Add(OUTIN.ColumnName, System.Type.GetType(OUTIN.DataType));
            }
        }

        /// <summary>
        /// Gives every column of the current table a Korean display caption by its name, so it
        /// works the same on tables built here or adopted. It should run after the columns exist;
        /// columns added later keep their default caption.
        /// </summary>
        public override void SetColsCaption()
        {
            // Goes by position over whatever columns exist, so a table with only the INI-selected
            // columns simply skips the other branches.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aColumn = m_DataTable.Columns[i];
                if (aColumn.ColumnName == GROUPCODE.ColumnName)
                {
                    aColumn.Caption = "그룹구분";
                }
                else if (aColumn.ColumnName == TOTJINRYOBI.ColumnName)
                {
                    aColumn.Caption = "급여총액";
                }
                else if (aColumn.ColumnName == CHUNGGU.ColumnName)
                {
                    aColumn.Caption = "청구액";
                }
                else if (aColumn.ColumnName == BONGY.ColumnName)
                {
                    aColumn.Caption = "본인부담금";
                }
                else if (aColumn.ColumnName == BONNGY.ColumnName)
                {
                    aColumn.Caption = "비급여";
                }
                else if (aColumn.ColumnName == RECVMONEY.ColumnName)
                {
                    aColumn.Caption = "진료수납액";
                }
                else if (aColumn.ColumnName == BILLAMT.ColumnName)
                {
                    aColumn.Caption = "현금수납액";
                }
                else if (aColumn.ColumnName == CARDAMT.ColumnName)
                {
                    aColumn.Caption = "카드수납액";
                }
                else if (aColumn.ColumnName == CASHAMT.ColumnName)
                {
                    aColumn.Caption = "현금영수증수납액";
                }
                else if (aColumn.ColumnName == PACNT.ColumnName)
                {
                    aColumn.Caption = "인원";
                }
                else if (aColumn.ColumnName == CNO.ColumnName)
                {
                    aColumn.Caption = "차트번호";
                }
                else if (aColumn.ColumnName == PATIENT.ColumnName)
                {
                    aColumn.Caption = "수진자명";
                }
                else if (aColumn.ColumnName == PREGI.ColumnName)
                {
                    aColumn.Caption = "주민번호";
                }
                else if (aColumn.ColumnName == SGROUPCODE.ColumnName)
                {
                    // SGROUPCODE shares the caption of GROUPCODE. Likewise each S-prefixed amount
                    // column below repeats the caption of its unprefixed counterpart, so the two
                    // cannot be told apart by caption alone.
                    aColumn.Caption = "그룹구분";
                }
                else if (aColumn.ColumnName == TEL2.ColumnName)
                {
                    aColumn.Caption = "휴대전화";
                }
                else if (aColumn.ColumnName == JSDATE.ColumnName)
                {
                    aColumn.Caption = "내원일";
                }
                else if (aColumn.ColumnName == IWDATE.ColumnName)
                {
                    aColumn.Caption = "입원일";
                }
                else if (aColumn.ColumnName == TWDATE.ColumnName)
                {
                    aColumn.Caption = "퇴원일";
                }
                else if (aColumn.ColumnName == STOTJINRYOBI.ColumnName)
                {
                    aColumn.Caption = "급여총액";
                }
                else if (aColumn.ColumnName == SCHUNGGU.ColumnName)
                {
                    aColumn.Caption = "청구액";
                }
                else if (aColumn.ColumnName == SBONGY.ColumnName)
                {
                    aColumn.Caption = "본인부담금";
                }
                else if (aColumn.ColumnName == SBONNGY.ColumnName)
                {
                    aColumn.Caption = "비급여";
                }
                else if (aColumn.ColumnName == SRECVMONEY.ColumnName)
                {
                    aColumn.Caption = "진료수납액";
                }
                else if (aColumn.ColumnName == SBILL.ColumnName)
                {
                    aColumn.Caption = "현금수납액";
                }
                else if (aColumn.ColumnName == SCARD.ColumnName)
                {
                    aColumn.Caption = "카드수납액";
                }
                else if (aColumn.ColumnName == SCASH.ColumnName)
                {
                    aColumn.Caption = "현금영수증수납액";
                }
                else if (aColumn.ColumnName == OUTIN.ColumnName)
                {
                    aColumn.Caption = "구분";
                }
                else
                {
                    // A column with a name that matches no descriptor gets an empty caption rather
                    // than keeping its column name.
                    aColumn.Caption = "";
                }
            }
        }

        /// <summary>
        /// Scans the rows in order and stops at the first whose aField cell, turned into a string
        /// and trimmed, equals aValue exactly. It returns false for an empty table. aField must be
        /// a column of the table, or the row indexer throws ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; ++i)
            {
                // Only the cell is trimmed and aValue is not, so a value with surrounding spaces
                // never matches. A DBNull cell becomes an empty string, so an aValue of "" matches
                // rows whose field is null.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes no use of m_DataTable or the instance fields. It only runs the delete below
        /// through YSRConnect.
        /// </summary>
        public void ColumnChangeError()
        {
            // LIKE with a trailing % removes every FOPTION row whose SETUPSECT begins with
            // "sIcDay", however many there are.
            YSRConnect.YSRExecuteNonQuery("DELETE FROM FOPTION WHERE SETUPSECT LIKE 'sIcDay%'");
        }
    }
}
