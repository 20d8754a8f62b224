/*
 * Sets up a DataTable named PATIENT with a fixed set of columns, either by building it inside a
 * given DataSet or by attaching to one already there. The first constructor creates the table,
 * adds it to the DataSet and then lays out the columns through SetColInfo. The other two
 * constructors only take over an existing table whose name matches exactly, found by position or
 * by name, and add no columns to it. Column names and types come from the static UBColumnInfo
 * fields, so SetColInfo and any caller share one name and one type string for each column.
 * IsExistRowValue searches whatever table m_DataTable refers to, so it needs one of the
 * constructors to have set that field first.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Keeps its table in m_DataTable, which is used here but declared outside this file, in
    /// UBDataTableInfo. Each constructor leaves that field alone when it gets a null DataSet.
    /// </summary>
    public class ManageMonthInfoList : NorlaDor.YSR.YSRComClass.UBDataTableInfo
    {
        /// <summary>
        /// Builds a new table rather than wrapping one. Because the table is added under TableName,
        /// a DataSet that already holds a table of that name makes Tables.Add throw, and SetColInfo
        /// is not reached.
        /// </summary>
        public ManageMonthInfoList(System.Data.DataSet aDataSet)
        {
            if (aDataSet != null)
            {
                // TableName is read at this point, so the new table takes whatever value the
                // static field holds when the constructor runs.
                m_DataTable = new System.Data.DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    // The columns are added after the table has joined the DataSet, so the
                    // DataSet's table already has every column defined when the constructor
                    // returns.
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Attaches to an existing table by position. An index outside the DataSet's table range
        /// makes the Tables indexer throw before any name check. When the name at that position
        /// differs from TableName, even only in letter case, m_DataTable is not assigned here.
        /// </summary>
        public ManageMonthInfoList(System.Data.DataSet aDataSet, int aIndex)
        {
            if (aDataSet != null)
            {
                // The string == is ordinal and case-sensitive. With TableName "PATIENT", a table
                // named "Patient" at aIndex is not taken.
                if (aDataSet.Tables[aIndex].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aIndex];
                }
            }
        }

        /// <summary>
        /// Attaches to an existing table by name. Like the index form, it takes over the table as
        /// it is and does not run SetColInfo, so the table keeps only the columns it already has.
        /// </summary>
        public ManageMonthInfoList(System.Data.DataSet aDataSet, string aTableName)
        {
            if (aDataSet != null)
            {
                // DataTableCollection looks the name up case-insensitively when there is no exact
                // match, so a table named "patient" is found here. The == below is case-sensitive
                // and then rejects it, leaving m_DataTable unassigned. An unknown name makes the
                // indexer return null, and that case is skipped as well.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

       
        /// <summary>
        /// Defines the 56 columns in a fixed order, so ordinal positions follow these lines: CNT is
        /// column 0, TOT is column 1 and DAY is column 55. The constructor that builds a new table
        /// is the only caller. Running this on a table that already has any of these names makes
        /// Columns.Add throw a DuplicateNameException.
        /// </summary>
        private void SetColInfo()
        {
            // Type.GetType turns the type string held by the UBColumnInfo into a Type. The core
            // types named by these fields, "System.Double" and "System.String", resolve without an
            // assembly-qualified name, giving double and string columns.
            m_DataTable.Columns.Add(CNT.ColumnName, System.Type.GetType(CNT.DataType));
            m_DataTable.Columns.Add(TOT.ColumnName, System.Type.GetType(TOT.DataType));
            m_DataTable.Columns.Add(TOTBON.ColumnName, System.Type.GetType(TOTBON.DataType));
            m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
            m_DataTable.Columns.Add(OUTCNT.ColumnName, System.Type.GetType(OUTCNT.DataType));
            m_DataTable.Columns.Add(CHOCNT.ColumnName, System.Type.GetType(CHOCNT.DataType));
            m_DataTable.Columns.Add(CHOTOT.ColumnName, System.Type.GetType(CHOTOT.DataType));
            m_DataTable.Columns.Add(CHOTOTBON.ColumnName, System.Type.GetType(CHOTOTBON.DataType));
            m_DataTable.Columns.Add(CHOBONNGY.ColumnName, System.Type.GetType(CHOBONNGY.DataType));
            m_DataTable.Columns.Add(JAECNT.ColumnName, System.Type.GetType(JAECNT.DataType));
            m_DataTable.Columns.Add(JAETOT.ColumnName, System.Type.GetType(JAETOT.DataType));
            m_DataTable.Columns.Add(JAETOTBON.ColumnName, System.Type.GetType(JAETOTBON.DataType));
            m_DataTable.Columns.Add(JAEBONNGY.ColumnName, System.Type.GetType(JAEBONNGY.DataType));
            m_DataTable.Columns.Add(INMIDCNT.ColumnName, System.Type.GetType(INMIDCNT.DataType));
            m_DataTable.Columns.Add(INMIDTOT.ColumnName, System.Type.GetType(INMIDTOT.DataType));
            m_DataTable.Columns.Add(INMIDTOTBON.ColumnName, System.Type.GetType(INMIDTOTBON.DataType));
            m_DataTable.Columns.Add(INMIDBONNGY.ColumnName, System.Type.GetType(INMIDBONNGY.DataType));
            m_DataTable.Columns.Add(INTWCNT.ColumnName, System.Type.GetType(INTWCNT.DataType));
            m_DataTable.Columns.Add(INTWTOT.ColumnName, System.Type.GetType(INTWTOT.DataType));
            m_DataTable.Columns.Add(INTWTOTBON.ColumnName, System.Type.GetType(INTWTOTBON.DataType));
            m_DataTable.Columns.Add(INTWBONNGY.ColumnName, System.Type.GetType(INTWBONNGY.DataType));
            m_DataTable.Columns.Add(OUTPERTOT.ColumnName, System.Type.GetType(OUTPERTOT.DataType));
            m_DataTable.Columns.Add(OUTPERTOTBON.ColumnName, System.Type.GetType(OUTPERTOTBON.DataType));
            m_DataTable.Columns.Add(OUTPERBONNGY.ColumnName, System.Type.GetType(OUTPERBONNGY.DataType));
            m_DataTable.Columns.Add(NEWPA.ColumnName, System.Type.GetType(NEWPA.DataType));
            m_DataTable.Columns.Add(RATENEWPA.ColumnName, System.Type.GetType(RATENEWPA.DataType));
            m_DataTable.Columns.Add(NEWINCNT.ColumnName, System.Type.GetType(NEWINCNT.DataType));
            m_DataTable.Columns.Add(TOOUTCNT.ColumnName, System.Type.GetType(TOOUTCNT.DataType));
            m_DataTable.Columns.Add(TOINCNT.ColumnName, System.Type.GetType(TOINCNT.DataType));
            m_DataTable.Columns.Add(TOTWCNT.ColumnName, System.Type.GetType(TOTWCNT.DataType));
            m_DataTable.Columns.Add(TOTOT.ColumnName, System.Type.GetType(TOTOT.DataType));
            m_DataTable.Columns.Add(YEOUTCNT.ColumnName, System.Type.GetType(YEOUTCNT.DataType));
            m_DataTable.Columns.Add(YEINCNT.ColumnName, System.Type.GetType(YEINCNT.DataType));
            m_DataTable.Columns.Add(YETWCNT.ColumnName, System.Type.GetType(YETWCNT.DataType));
            m_DataTable.Columns.Add(YETOT.ColumnName, System.Type.GetType(YETOT.DataType));
            m_DataTable.Columns.Add(YERATE.ColumnName, System.Type.GetType(YERATE.DataType));
            m_DataTable.Columns.Add(BFOUTCNT.ColumnName, System.Type.GetType(BFOUTCNT.DataType));
            m_DataTable.Columns.Add(BFINCNT.ColumnName, System.Type.GetType(BFINCNT.DataType));
            m_DataTable.Columns.Add(BFTWCNT.ColumnName, System.Type.GetType(BFTWCNT.DataType));
            m_DataTable.Columns.Add(BFTOT.ColumnName, System.Type.GetType(BFTOT.DataType));
            m_DataTable.Columns.Add(BFRATE.ColumnName, System.Type.GetType(BFRATE.DataType));
            m_DataTable.Columns.Add(TMOUTCNT.ColumnName, System.Type.GetType(TMOUTCNT.DataType));
            m_DataTable.Columns.Add(TMINCNT.ColumnName, System.Type.GetType(TMINCNT.DataType));
            m_DataTable.Columns.Add(TMTWCNT.ColumnName, System.Type.GetType(TMTWCNT.DataType));
            m_DataTable.Columns.Add(TMTOT.ColumnName, System.Type.GetType(TMTOT.DataType));
            m_DataTable.Columns.Add(TMRATE.ColumnName, System.Type.GetType(TMRATE.DataType));
            m_DataTable.Columns.Add(LOUTCNT.ColumnName, System.Type.GetType(LOUTCNT.DataType));
            m_DataTable.Columns.Add(LINCNT.ColumnName, System.Type.GetType(LINCNT.DataType));
            m_DataTable.Columns.Add(LTCNT.ColumnName, System.Type.GetType(LTCNT.DataType));
            m_DataTable.Columns.Add(LTOT.ColumnName, System.Type.GetType(LTOT.DataType));
            m_DataTable.Columns.Add(LRATE.ColumnName, System.Type.GetType(LRATE.DataType));
            m_DataTable.Columns.Add(BHJCNT.ColumnName, System.Type.GetType(BHJCNT.DataType));
            m_DataTable.Columns.Add(BHJTOT.ColumnName, System.Type.GetType(BHJTOT.DataType));
            m_DataTable.Columns.Add(BHJTOTBON.ColumnName, System.Type.GetType(BHJTOTBON.DataType));
            m_DataTable.Columns.Add(BHJBONNGY.ColumnName, System.Type.GetType(BHJBONNGY.DataType));
            // DAY is the only column whose type string is "System.String". All 55 other columns
            // are added as doubles.
            m_DataTable.Columns.Add(DAY.ColumnName, System.Type.GetType(DAY.DataType));
        }

        /// <summary>
        /// Returns true as soon as any row holds aValue in column aField. The search is a linear
        /// scan in row order, so its cost grows with the row count. An aField that names no column
        /// makes the row indexer throw an ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // Reads m_DataTable directly, so this method needs a table to have been attached or
            // built first.
            for (int i = 0; i < m_DataTable.Rows.Count; ++i)
            {
                // Only the cell text is trimmed, not aValue. A cell holding "  A12 " matches
                // "A12", but an aValue of " A12" matches nothing. For the double columns the
                // comparison uses the value's ToString text. A stored 3.0 becomes "3", so "3.0"
                // does not match, and a value such as 1.5 is written with the current culture's
                // decimal separator.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            // Also reached at once when the table has no rows.
            return false;
        }

        /// <summary>
        /// This is a public static field, not a constant. Assigning it changes the name used by
        /// every later construction, both for naming a new table and for matching an existing one.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Each column is described once as a shared static UBColumnInfo, holding a name, a type
        /// string for Type.GetType, and a flag that this file passes but never reads. Code
        /// elsewhere can use these fields to get the same column name and type that SetColInfo
        /// uses.
        /// </summary>
        public static YSRComClass.UBColumnInfo CNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo BONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BONNGY", "System.Double", true);
        public static YSRComClass.UBColumnInfo OUTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("OUTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo CHOCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CHOCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo CHOTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CHOTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo CHOTOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CHOTOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo CHOBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CHOBONNGY", "System.Double", true);
        public static YSRComClass.UBColumnInfo JAECNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JAECNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo JAETOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JAETOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo JAETOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JAETOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo JAEBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JAEBONNGY", "System.Double", true);
        public static YSRComClass.UBColumnInfo INMIDCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INMIDCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo INMIDTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INMIDTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo INMIDTOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INMIDTOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo INMIDBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INMIDBONNGY", "System.Double", true);
        public static YSRComClass.UBColumnInfo INTWCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INTWCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo INTWTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INTWTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo INTWTOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INTWTOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo INTWBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("INTWBONNGY", "System.Double", true);
        public static YSRComClass.UBColumnInfo OUTPERTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("OUTPERTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo OUTPERTOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("OUTPERTOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo OUTPERBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("OUTPERBONNGY", "System.Double", true);
        public static YSRComClass.UBColumnInfo NEWPA = new NorlaDor.YSR.YSRComClass.UBColumnInfo("NEWPA", "System.Double", true);
        public static YSRComClass.UBColumnInfo RATENEWPA = new NorlaDor.YSR.YSRComClass.UBColumnInfo("RATENEWPA", "System.Double", true);
        public static YSRComClass.UBColumnInfo NEWINCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("NEWINCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TOOUTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOOUTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TOINCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOINCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TOTWCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOTWCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TOTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo YEOUTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("YEOUTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo YEINCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("YEINCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo YETWCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("YETWCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo YETOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("YETOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo YERATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("YERATE", "System.Double", true);
        public static YSRComClass.UBColumnInfo BFOUTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BFOUTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo BFINCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BFINCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo BFTWCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BFTWCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo BFTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BFTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo BFRATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BFRATE", "System.Double", true);
        public static YSRComClass.UBColumnInfo TMOUTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TMOUTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TMINCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TMINCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TMTWCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TMTWCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TMTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TMTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo TMRATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TMRATE", "System.Double", true);
        public static YSRComClass.UBColumnInfo LOUTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LOUTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo LINCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LINCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo LTCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LTCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo LTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo LRATE = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LRATE", "System.Double", true);
        public static YSRComClass.UBColumnInfo BHJCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BHJCNT", "System.Double", true);
        public static YSRComClass.UBColumnInfo BHJTOT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BHJTOT", "System.Double", true);
        public static YSRComClass.UBColumnInfo BHJTOTBON = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BHJTOTBON", "System.Double", true);
        public static YSRComClass.UBColumnInfo BHJBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BHJBONNGY", "System.Double", true);
        /// <summary>
        /// DAY is the last field and the last column added by SetColInfo, and it is the only one
        /// declared with "System.String".
        /// </summary>
        public static YSRComClass.UBColumnInfo DAY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("DAY", "System.String", true);        
    }
}
