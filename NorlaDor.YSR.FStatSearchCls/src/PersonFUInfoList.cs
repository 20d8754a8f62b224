/*
 * Defines the FU DataTable wrapper for follow-up statistics, with nine static column descriptors
 * naming its columns. The first constructor creates the table inside the caller's DataSet. It then
 * builds the columns in the order listed by the ini key StatId_POSITION in section OneGrid, and
 * falls back to all nine when that key gives nothing. The other two constructors only attach to an
 * existing table named FU. After data is loaded, SetColsCaption fills display captions, and
 * IsExistRowValue scans rows for a matching trimmed value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// m_DataTable, the DataTable property and Count come from UBDataTableInfo, and every member
    /// here reads or writes that inherited table.
    /// </summary>
    public class PersonFUInfoList : UBDataTableInfo
    {
        #region ========== Private field variables ==========

        /// <summary>
        /// Supplies StatId, which picks the ini keys; only SetColInfo reads it, so a null condition
        /// fails only when the first constructor is given a DataSet.
        /// </summary>
        private YSRStatSearchCondi  m_Condi = null;
        /// <summary>
        /// Set by every constructor but used only by SetColInfo as the file passed to
        /// GetPrivateProfileString.
        /// </summary>
        private string m_IniFile = string.Empty;

        #endregion
        
        #region ========== Fields's Name variables ==========

        /// <summary>
        /// The first constructor names its new table with this value, and the other two attach only
        /// to a table already carrying this name.
        /// </summary>
        public static string TableName = "FU";

        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo resolves through
        /// Type.GetType; the name also matches the alias the loading query in PersonFUManager
        /// produces.
        /// </summary>
        public static UBColumnInfo FUDATE       = new UBColumnInfo("FUDATE",    "System.DateTime",  true);
        public static UBColumnInfo CNO          = new UBColumnInfo("CNO",       "System.String",    true);
        public static UBColumnInfo PATIENT      = new UBColumnInfo("PATIENT",   "System.String",    true);
        public static UBColumnInfo BIRTHDAY     = new UBColumnInfo("BIRTHDAY",  "System.DateTime",  true);
        public static UBColumnInfo TEL          = new UBColumnInfo("TEL",       "System.String",    true);
        public static UBColumnInfo WRITERUID    = new UBColumnInfo("WRITERUID", "System.String",    true);
        public static UBColumnInfo JINRYOSIL    = new UBColumnInfo("JINRYOSIL", "System.String",    true);
        public static UBColumnInfo MEMO         = new UBColumnInfo("MEMO",      "System.String",    true);
        public static UBColumnInfo ADDRESS      = new UBColumnInfo("ADDRESS",   "System.String",    true);
        
        #endregion

        #region ========== Constructors and Destructor ==========

        /// <summary>
        /// With a null DataSet nothing is created and SetColInfo does not run; adding a second
        /// table named FU to the same DataSet makes Tables.Add throw DuplicateNameException.
        /// </summary>
        public PersonFUInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) : base()
        {
            m_Condi     = aCondi;
            m_IniFile   = _IniFile;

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
        /// Reuses the table at aIndex only when it is named FU, otherwise m_DataTable is not
        /// assigned here; no columns are added, and an index outside the collection throws.
        /// </summary>
        public PersonFUInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile) : base()
        {
            m_Condi     = aCondi;
            m_IniFile   = _IniFile;

            if (aDataSet != null)
            {
                if (aDataSet.Tables[aIndex].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aIndex];
                }
            }
        }

        public PersonFUInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile) : base()
        {
            m_Condi     = aCondi;
            m_IniFile   = _IniFile;

            if (aDataSet != null)
            {
                // The name lookup returns null for a missing table, so the first test guards the
                // TableName read; a table found under any other name is ignored.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        #endregion

        #region ========== Private Functions ==========

        /// <summary>
        /// Builds columns in the order the POSITION entry lists them, e.g. the value "CNO PATIENT
        /// FUDATE" puts CNO at index 0, PATIENT at 1 and FUDATE at 2; tokens matching no descriptor
        /// add nothing.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder stringBuilder = new StringBuilder(512);

            string  strTempString   = string.Empty;
            string  strTempToken    = string.Empty;
            int     aIndex          = -1;

            bool    aExist          = false;

            // A missing key yields the empty default, so the loop is skipped and the full default
            // layout below is used; values longer than the 512-character buffer are cut off.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", stringBuilder, 512, m_IniFile);
            strTempString = stringBuilder.ToString();

            while (strTempString != "")
            {
                // Splits off one token per pass: for "CNO PATIENT FUDATE" the space is at 3, the
                // token is "CNO", and Remove plus Trim leaves "PATIENT FUDATE"; Trim also drops
                // runs of extra spaces, and the last token takes the else branch.
                aIndex = strTempString.IndexOf(" ", 0, strTempString.Length);

                if (aIndex != -1)
                {
                    strTempToken    = strTempString.Substring(0, aIndex);
                    strTempString   = strTempString.Remove(0, aIndex).Trim();
                }
                else
                {
                    strTempToken    = strTempString;
                    strTempString   = "";
                }

                // A name listed twice in the entry makes Columns.Add throw DuplicateNameException.
                if (FUDATE.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(FUDATE.ColumnName,      System.Type.GetType(FUDATE.DataType));
                }
                else if (CNO.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName,         System.Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName,     System.Type.GetType(PATIENT.DataType));
                }
                else if (BIRTHDAY.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(BIRTHDAY.ColumnName,    System.Type.GetType(BIRTHDAY.DataType));
                }
                else if (TEL.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(TEL.ColumnName,         System.Type.GetType(TEL.DataType));
                }
                else if (WRITERUID.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(WRITERUID.ColumnName,   System.Type.GetType(WRITERUID.DataType));
                }
                else if (JINRYOSIL.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(JINRYOSIL.ColumnName,    System.Type.GetType(JINRYOSIL.DataType));
                }
                else if (MEMO.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(MEMO.ColumnName,        System.Type.GetType(MEMO.DataType));
                }
                else if (ADDRESS.ColumnName == strTempToken)
                {
                    m_DataTable.Columns.Add(ADDRESS.ColumnName,     System.Type.GetType(ADDRESS.DataType));
                }

                // Set on every pass, even for unmatched tokens, so any non-empty entry disables
                // the fallback; an entry holding only unknown names leaves the table with no
                // columns.
                aExist = true;
            }

            // Default layout in descriptor order, used when the ini gives no entry.
            if (!aExist)
            {
                m_DataTable.Columns.Add(FUDATE.ColumnName,      System.Type.GetType(FUDATE.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName,         System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName,     System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(BIRTHDAY.ColumnName,    System.Type.GetType(BIRTHDAY.DataType));
                m_DataTable.Columns.Add(TEL.ColumnName,         System.Type.GetType(TEL.DataType));
                m_DataTable.Columns.Add(WRITERUID.ColumnName,   System.Type.GetType(WRITERUID.DataType));
                m_DataTable.Columns.Add(JINRYOSIL.ColumnName,    System.Type.GetType(JINRYOSIL.DataType));
                m_DataTable.Columns.Add(MEMO.ColumnName,        System.Type.GetType(MEMO.DataType));
                m_DataTable.Columns.Add(ADDRESS.ColumnName,     System.Type.GetType(ADDRESS.DataType));
            }
        }

        #endregion

        #region ========== Override Functions ==========

        /// <summary>
        /// Gives each recognised column its display caption and clears the caption of any other
        /// column; ExecuteLoad copies these captions onto the grid headers, so this must run after
        /// the columns exist.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aDataColumn = m_DataTable.Columns[i];

                if (aDataColumn.ColumnName == FUDATE.ColumnName)
                {
                    aDataColumn.Caption = "F/U일자";
                }
                else if (aDataColumn.ColumnName == CNO.ColumnName)
                {
                    aDataColumn.Caption = "차트번호";
                }
                else if (aDataColumn.ColumnName == PATIENT.ColumnName)
                {
                    aDataColumn.Caption = "수진자명";
                }
                else if (aDataColumn.ColumnName == BIRTHDAY.ColumnName)
                {
                    aDataColumn.Caption = "생년월일";
                }
                else if (aDataColumn.ColumnName == TEL.ColumnName)
                {
                    aDataColumn.Caption = "휴대전화";
                }
                else if (aDataColumn.ColumnName == WRITERUID.ColumnName)
                {
                    aDataColumn.Caption = "진료의";
                }
                else if (aDataColumn.ColumnName == JINRYOSIL.ColumnName)
                {
                    aDataColumn.Caption = "진료실";
                }
                else if (aDataColumn.ColumnName == MEMO.ColumnName)
                {
                    aDataColumn.Caption = "메모";
                }
                else if (aDataColumn.ColumnName == ADDRESS.ColumnName)
                {
                    aDataColumn.Caption = "주소";
                }
                else
                {
                    aDataColumn.Caption = "";
                }
            }
        }

        #endregion
        
        #region ========== Public Functions ==========

        /// <summary>
        /// Linear scan comparing each row's aField value, converted with ToString and trimmed, to
        /// aValue exactly; aValue is not trimmed, DBNull cells compare as an empty string, a name
        /// that is not a column makes the row indexer throw ArgumentException, and an empty table
        /// returns false.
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

        #endregion
    }
}
