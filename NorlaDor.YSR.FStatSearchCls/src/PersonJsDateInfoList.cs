/*
 * Builds the column layout of the "hisSunap" DataTable and sets its header captions. The first
 * constructor creates the table, adds it to the DataSet and calls SetColInfo, which reads a
 * space-separated column list from the INI file given by the caller under a key made from the
 * condition's StatId. The other two constructors only adopt an existing table, by index or by
 * name, and add no columns. SetColsCaption and IsExistRowValue then work on whichever table
 * m_DataTable holds, so it must be set before either is called.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Builds the "hisSunap" table layout. Column order comes from the INI key
    /// "&lt;StatId&gt;_POSITION" in section "TwoGrid", with a fixed default order otherwise.
    /// </summary>
    public class PersonJsDateInfoList : UBDataTableInfo
    {
        #region ========== Private field variables ==========

        /// <summary>
        /// Only SetColInfo reads this, to build the INI key, so the two adopting constructors store
        /// it without using it here.
        /// </summary>
        private YSRStatSearchCondi  m_Condi = null;
        /// <summary>
        /// Path of the INI file read by SetColInfo. It is passed straight through and never checked
        /// for existence.
        /// </summary>
        private string m_IniFile = string.Empty;

        #endregion
        
        #region ========== Fields's Name variables ==========

        /// <summary>
        /// This is a public static field that is not readonly, and every constructor compares
        /// against it at call time, so assigning a new value changes which tables are created or
        /// accepted.
        /// </summary>
        public static string TableName = "hisSunap";

		/// <summary>
		/// JSDATE is typed as a string column, so its values are held as text and not as DateTime.
		/// </summary>
		public static UBColumnInfo JSDATE   = new UBColumnInfo("JSDATE",    "System.String",    true);
		/// <summary>
		/// The type names are resolved by Type.GetType, which finds these core types without an
		/// assembly name. JSCNT and NEWCNT are the only integer columns.
		/// </summary>
		public static UBColumnInfo JSCNT    = new UBColumnInfo("JSCNT", "System.Int32",     true);
		public static UBColumnInfo NEWCNT   = new UBColumnInfo("NEWCNT",   "System.Int32",     true);
		public static UBColumnInfo GUBUN    = new UBColumnInfo("GUBUN",    "System.String",    true);
        public static UBColumnInfo CNO      = new UBColumnInfo("CNO",       "System.String",    true);
		public static UBColumnInfo PATIENT  = new UBColumnInfo("PATIENT",   "System.String",    true);
		public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo JINRYOSIL    = new UBColumnInfo("JINRYOSIL", "System.String",    true);
		public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);        
        public static UBColumnInfo TEL      = new UBColumnInfo("TEL",       "System.String",    true);        
		public static UBColumnInfo ADDRESS   = new UBColumnInfo("ADDRESS",    "System.String",   true);
		/// <summary>
		/// TEL2 is a separate column from TEL and gets a different caption.
		/// </summary>
		public static UBColumnInfo TEL2   = new UBColumnInfo("TEL2",    "System.String",   true);
		/// <summary>
		/// ISNEW is a string column, while NEWCNT, which shares its caption, is Int32.
		/// </summary>
		public static UBColumnInfo ISNEW = new UBColumnInfo("ISNEW", "System.String", true);

        #endregion

        #region ========== Constructors and Destructor ==========

        /// <summary>
        /// Creates a new table and adds it to aDataSet. Adding a second "hisSunap" table to the
        /// same DataSet throws.
        /// </summary>
        public PersonJsDateInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile) : base()
        {
            m_Condi     = aCondi;
            m_IniFile   = _IniFile;

            // With a null DataSet nothing is created and SetColInfo does not run, so m_DataTable
            // stays as the base constructor left it.
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);

                // The table is added before any column exists, so a duplicate-name exception here
                // is thrown before the INI file is read.
                aDataSet.Tables.Add(m_DataTable);

                // m_DataTable was assigned just above, so this test is always true and SetColInfo
                // always runs for a non-null DataSet.
                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Uses an existing table only when its name is "hisSunap". Otherwise m_DataTable is left
        /// unset.
        /// </summary>
        public PersonJsDateInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile) : base()
        {
            // Neither adopting constructor calls SetColInfo, so an adopted table keeps exactly the
            // columns it already had.
            m_Condi     = aCondi;
            m_IniFile   = _IniFile;

            if (aDataSet != null)
            {
                // An index outside the collection throws from Tables[aIndex]. The name comparison
                // is exact and case-sensitive.
                if (aDataSet.Tables[aIndex].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aIndex];
                }
            }
        }

        /// <summary>
        /// Looks the table up by name. A name that is not found returns null, which then throws on
        /// the TableName check.
        /// </summary>
        public PersonJsDateInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile) : base()
        {
            m_Condi     = aCondi;
            m_IniFile   = _IniFile;

            if (aDataSet != null)
            {
                // The null test runs first, so a missing name leaves m_DataTable unset without
                // throwing. The lookup can match a differently cased name, but a table named, for
                // example, "HISSUNAP" is then rejected by the case-sensitive comparison.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        #endregion

        #region ========== Private Functions ==========

        /// <summary>
        /// Column order follows the INI tokens, for example "CNO JSDATE" gives two columns in that
        /// order. Unknown tokens are skipped, and duplicates make Columns.Add throw.
        /// </summary>
        private void SetColInfo()
        {
			// The 512 here matches the size passed to GetPrivateProfileString, so a longer INI
			// value comes back cut short and its last token may be cut mid-name and then skipped
			// as unknown.
			StringBuilder stringBuilder = new StringBuilder(512);

			string strTempString = string.Empty;
			string strTempToken = string.Empty;
			int aIndex = -1;

			// Chooses between the INI order and the default order. It stays false only when the
			// loop never runs, meaning the value read was empty.
			bool aExist = false;

			// Grid column 구분 Tag
			CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", stringBuilder, 512, m_IniFile);
			// The key is StatId's string form followed by "_POSITION". The empty default means
			// that a missing key or section leaves this string empty.
			strTempString = stringBuilder.ToString();

			while (strTempString != "")
			{
				// The value is not trimmed before the loop. A leading space gives index 0 and an
				// empty token, so " " alone runs one pass with token "", sets aExist, and leaves
				// the table with no columns.
				aIndex = strTempString.IndexOf(" ", 0, strTempString.Length);

				if (aIndex != -1)
				{
					strTempToken = strTempString.Substring(0, aIndex);
					// Remove keeps the separating space, and Trim then clears it and any runs of
					// extra spaces.
					strTempString = strTempString.Remove(0, aIndex).Trim();
				}
				else
				{
					strTempToken = strTempString;
					strTempString = "";
				}

				// Matching is exact and case-sensitive, so "cno" or "Cno" counts as unknown and
				// adds nothing.
				if (JSDATE.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
				}
				else if (JSCNT.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(JSCNT.ColumnName, System.Type.GetType(JSCNT.DataType));
				}
				else if (NEWCNT.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(NEWCNT.ColumnName, System.Type.GetType(NEWCNT.DataType));
				}
				else if (GUBUN.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(GUBUN.ColumnName, System.Type.GetType(GUBUN.DataType));
				}
				else if (CNO.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				}
				else if (PATIENT.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
				}
				else if (UDEPT.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
				}
				else if (JINRYOSIL.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(JINRYOSIL.ColumnName, System.Type.GetType(JINRYOSIL.DataType));
				}
				else if (PREGI.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
				}
				else if (TEL.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
				}
				else if (ADDRESS.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
				}
				else if (TEL2.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
				}
				else if (ISNEW.ColumnName == strTempToken)
				{
					m_DataTable.Columns.Add(ISNEW.ColumnName, System.Type.GetType(ISNEW.DataType));
				}

				// Set for every token, including unknown ones, so a value holding only unknown
				// names gives an empty table.
				aExist = true;
			}

			// Runs only for an empty or missing INI value. This order then decides the grid column
			// order, because callers match grid columns to table columns by index.
			if (!aExist)
			{
				m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
				m_DataTable.Columns.Add(JSCNT.ColumnName, System.Type.GetType(JSCNT.DataType));
				m_DataTable.Columns.Add(NEWCNT.ColumnName, System.Type.GetType(NEWCNT.DataType));
				m_DataTable.Columns.Add(GUBUN.ColumnName, System.Type.GetType(GUBUN.DataType));
				m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
				m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
				m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
				m_DataTable.Columns.Add(JINRYOSIL.ColumnName, System.Type.GetType(JINRYOSIL.DataType));
				m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
				m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
				m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
				m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
				m_DataTable.Columns.Add(ISNEW.ColumnName, System.Type.GetType(ISNEW.DataType));
			}
        }

        #endregion

        #region ========== Override Functions ==========

        /// <summary>
        /// Captions are matched by name. NEWCNT and ISNEW share the same caption, so both columns
        /// show the same header text.
        /// </summary>
        public override void SetColsCaption()
        {
            // The loop covers whatever columns the table has, including those of an adopted table,
            // and sets one caption per column.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aDataColumn = m_DataTable.Columns[i];

                if (aDataColumn.ColumnName == GUBUN.ColumnName)
                {
                    aDataColumn.Caption = "구분";
                }
                else if (aDataColumn.ColumnName == JSDATE.ColumnName)
                {
                    aDataColumn.Caption = "내원일";
                }
                else if (aDataColumn.ColumnName == JSCNT.ColumnName)
                {
                    aDataColumn.Caption = "인원수";
                }
                else if (aDataColumn.ColumnName == NEWCNT.ColumnName)
                {
                    aDataColumn.Caption = "신규환자";
                }
                else if (aDataColumn.ColumnName == CNO.ColumnName)
                {
                    aDataColumn.Caption = "차트번호";
                }
                else if (aDataColumn.ColumnName == PATIENT.ColumnName)
                {
                    aDataColumn.Caption = "수진자명";
                }
                else if (aDataColumn.ColumnName == UDEPT.ColumnName)
                {
                    aDataColumn.Caption = "보험구분";
                }
                else if (aDataColumn.ColumnName == JINRYOSIL.ColumnName)
                {
                    aDataColumn.Caption = "진료실";
                }
                else if (aDataColumn.ColumnName == PREGI.ColumnName)
                {
                    aDataColumn.Caption = "주민등록번호";
                }
                else if (aDataColumn.ColumnName == TEL.ColumnName)
                {
                    aDataColumn.Caption = "전화번호";
                }
                else if (aDataColumn.ColumnName == ADDRESS.ColumnName)
                {
                    aDataColumn.Caption = "주소";
                }
                else if (aDataColumn.ColumnName == TEL2.ColumnName)
                {
                    aDataColumn.Caption = "휴대전화";
                }
                else if (aDataColumn.ColumnName == ISNEW.ColumnName)
                {
                    aDataColumn.Caption = "신규환자";
                }
                else
                {
                    // Any column not named above has its caption set to empty, which overwrites a
                    // caption an adopted table already carried.
                    aDataColumn.Caption = "";
                }
            }
        }

        #endregion
        
        #region ========== Public Functions ==========

        /// <summary>
        /// Compares the trimmed string form of each row's field with aValue, exactly and
        /// case-sensitively. DBNull becomes an empty string here.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // This is a linear scan that returns at the first match, so an empty table always
            // gives false.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // An unknown aField throws ArgumentException from the row indexer. A null aValue
                // never matches, because the left side is never null.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }           

            return false;
        }

        #endregion
    }
}
