/*
 * Builds or attaches a DataTable named "PATIENT" whose columns are all doubles except a final
 * string DAY column, held in the m_DataTable field inherited from UBDataTableInfo. The
 * DataSet-only constructor creates the table, adds it to the DataSet, and then calls SetColInfo to
 * define the columns. The index and name constructors instead adopt a table already in the
 * DataSet, but only if its name equals TableName; they never add columns. IsExistRowValue then
 * searches whichever table was attached for a text match in one column.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class ManageYearInfoList : UBDataTableInfo
    {
        /// <summary>
        /// This is a public static field and not readonly. The new table's name and the name check
        /// in both adopting constructors read it at call time, so reassigning it changes which
        /// tables later constructors accept.
        /// </summary>
        public static String TableName = "PATIENT";

        /// <summary>
        /// The second argument is a type name that SetColInfo passes to System.Type.GetType, so it
        /// must be a name that call can resolve, such as "System.Double".
        /// </summary>
        public static UBColumnInfo CNT        = new UBColumnInfo("CNT"    , "System.Double", true);
        public static UBColumnInfo TOT        = new UBColumnInfo("TOT"    , "System.Double", true);
        public static UBColumnInfo TOTBON     = new UBColumnInfo("TOTBON" , "System.Double", true);
        public static UBColumnInfo BONNGY     = new UBColumnInfo("BONNGY" , "System.Double", true);
        public static UBColumnInfo OUTCNT     = new UBColumnInfo("OUTCNT" , "System.Double", true);
        public static UBColumnInfo CHOCNT     = new UBColumnInfo("CHOCNT" , "System.Double", true);
        public static UBColumnInfo CHOTOT     = new UBColumnInfo("CHOTOT" , "System.Double", true);
        public static UBColumnInfo CHOTOTBON  = new UBColumnInfo("CHOTOTBON", "System.Double", true);
        public static UBColumnInfo CHOBONNGY  = new UBColumnInfo("CHOBONNGY", "System.Double", true);
        public static UBColumnInfo JAECNT     = new UBColumnInfo("JAECNT" , "System.Double", true);
        public static UBColumnInfo JAETOT     = new UBColumnInfo("JAETOT" , "System.Double", true);
        public static UBColumnInfo JAETOTBON  = new UBColumnInfo("JAETOTBON" , "System.Double", true);
        public static UBColumnInfo JAEBONNGY  = new UBColumnInfo("JAEBONNGY", "System.Double", true);
        public static UBColumnInfo INMIDCNT   = new UBColumnInfo("INMIDCNT" , "System.Double", true);
        public static UBColumnInfo INMIDTOT   = new UBColumnInfo("INMIDTOT" , "System.Double", true);
        public static UBColumnInfo INMIDTOTBON= new UBColumnInfo("INMIDTOTBON" , "System.Double", true);
        public static UBColumnInfo INMIDBONNGY= new UBColumnInfo("INMIDBONNGY", "System.Double", true);
        public static UBColumnInfo INTWCNT    = new UBColumnInfo("INTWCNT"  , "System.Double", true);
        public static UBColumnInfo INTWTOT    = new UBColumnInfo("INTWTOT"  , "System.Double", true);
        public static UBColumnInfo INTWTOTBON = new UBColumnInfo("INTWTOTBON"  , "System.Double", true);
        public static UBColumnInfo INTWBONNGY = new UBColumnInfo("INTWBONNGY", "System.Double", true);
        public static UBColumnInfo OUTPERTOT  = new UBColumnInfo("OUTPERTOT", "System.Double", true);
        public static UBColumnInfo OUTPERTOTBON  = new UBColumnInfo("OUTPERTOTBON", "System.Double", true);
        public static UBColumnInfo OUTPERBONNGY  = new UBColumnInfo("OUTPERBONNGY", "System.Double", true);
        public static UBColumnInfo NEWPA      = new UBColumnInfo("NEWPA", "System.Double", true);
        public static UBColumnInfo RATENEWPA  = new UBColumnInfo("RATENEWPA" , "System.Double", true);
        public static UBColumnInfo NEWINCNT   = new UBColumnInfo("NEWINCNT" , "System.Double", true);
        public static UBColumnInfo TOOUTCNT   = new UBColumnInfo("TOOUTCNT" , "System.Double", true);
        public static UBColumnInfo TOINCNT    = new UBColumnInfo("TOINCNT"  , "System.Double", true);
        public static UBColumnInfo TOTWCNT    = new UBColumnInfo("TOTWCNT"  , "System.Double", true);
        public static UBColumnInfo TOTOT      = new UBColumnInfo("TOTOT"    , "System.Double", true);
        public static UBColumnInfo YEOUTCNT   = new UBColumnInfo("YEOUTCNT" , "System.Double", true);
        public static UBColumnInfo YEINCNT    = new UBColumnInfo("YEINCNT" , "System.Double", true);
        public static UBColumnInfo YETWCNT    = new UBColumnInfo("YETWCNT" , "System.Double", true);
        public static UBColumnInfo YETOT      = new UBColumnInfo("YETOT" , "System.Double", true);
        public static UBColumnInfo YERATE     = new UBColumnInfo("YERATE" , "System.Double", true);
        public static UBColumnInfo BFOUTCNT   = new UBColumnInfo("BFOUTCNT" , "System.Double", true);
        public static UBColumnInfo BFINCNT    = new UBColumnInfo("BFINCNT" , "System.Double", true);
        public static UBColumnInfo BFTWCNT    = new UBColumnInfo("BFTWCNT" , "System.Double", true);
        public static UBColumnInfo BFTOT      = new UBColumnInfo("BFTOT" , "System.Double", true);
        public static UBColumnInfo BFRATE     = new UBColumnInfo("BFRATE" , "System.Double", true);
        public static UBColumnInfo BHJCNT     = new UBColumnInfo("BHJCNT" , "System.Double", true);
        public static UBColumnInfo BHJTOT     = new UBColumnInfo("BHJTOT" , "System.Double", true);
        public static UBColumnInfo BHJTOTBON  = new UBColumnInfo("BHJTOTBON" , "System.Double", true);
        public static UBColumnInfo BHJBONNGY  = new UBColumnInfo("BHJBONNGY" , "System.Double", true);
        /// <summary>
        /// DAY is the only column typed as a string; every column above it holds a double.
        /// </summary>
        public static UBColumnInfo DAY        = new UBColumnInfo("DAY"    , "System.String", true);

        /// <summary>
        /// If aDataSet is null, no table is created and m_DataTable keeps whatever value the base
        /// class gave it.
        /// </summary>
        public ManageYearInfoList(System.Data.DataSet aDataSet)
        {
            if(aDataSet != null)
            {
                m_DataTable = new System.Data.DataTable(TableName);   
                // DataTableCollection.Add throws DuplicateNameException if the DataSet already
                // holds a table with this name in the same namespace, so this constructor can run
                // only once per DataSet.
                aDataSet.Tables.Add(m_DataTable);
                if(m_DataTable != null)
                {
                    // Columns are defined only here; the other two constructors rely on the schema
                    // the existing table already has.
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// The DataTableCollection indexer throws IndexOutOfRangeException when aIndex is outside
        /// the collection. A table with a different name is quietly ignored, and m_DataTable is
        /// left unassigned.
        /// </summary>
        public ManageYearInfoList(System.Data.DataSet aDataSet, int aIndex)
        {
            if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// The Tables[string] indexer returns null when no table has that name, so .TableName
        /// throws NullReferenceException in that case. The check compares the found table's own
        /// name, not aTableName. For example, a lookup of "patient" that falls back to a
        /// case-insensitive match finds "PATIENT", whose name equals TableName, so that table is
        /// adopted.
        /// </summary>
        public ManageYearInfoList(System.Data.DataSet aDataSet, String aTableName)
        {
            if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Column ordinals follow the order of the Add calls, so the 45 double columns take
        /// ordinals 0 to 44 and DAY ends at ordinal 45. Changing this order shifts the ordinal of
        /// every later column.
        /// </summary>
        private void SetColInfo()
        {
            // Each Add call turns the stored type-name string into a Type at runtime, so a
            // mistyped name shows up here when the table is built, not at compile time.
            m_DataTable.Columns.Add(CNT.ColumnName , System.Type.GetType(CNT.DataType));
            m_DataTable.Columns.Add(TOT.ColumnName , System.Type.GetType(TOT.DataType));
            m_DataTable.Columns.Add(TOTBON.ColumnName , System.Type.GetType(TOTBON.DataType));
            m_DataTable.Columns.Add(BONNGY.ColumnName , System.Type.GetType(BONNGY.DataType));

            m_DataTable.Columns.Add(OUTCNT.ColumnName , System.Type.GetType(OUTCNT.DataType));

            m_DataTable.Columns.Add(CHOCNT.ColumnName , System.Type.GetType(CHOCNT.DataType));
            m_DataTable.Columns.Add(CHOTOT.ColumnName , System.Type.GetType(CHOTOT.DataType));
            m_DataTable.Columns.Add(CHOTOTBON.ColumnName , System.Type.GetType(CHOTOTBON.DataType));
            m_DataTable.Columns.Add(CHOBONNGY.ColumnName , System.Type.GetType(CHOBONNGY.DataType));

            m_DataTable.Columns.Add(JAECNT.ColumnName , System.Type.GetType(JAECNT.DataType));
            m_DataTable.Columns.Add(JAETOT.ColumnName , System.Type.GetType(JAETOT.DataType));
            m_DataTable.Columns.Add(JAETOTBON.ColumnName , System.Type.GetType(JAETOTBON.DataType));
            m_DataTable.Columns.Add(JAEBONNGY.ColumnName , System.Type.GetType(JAEBONNGY.DataType));

            m_DataTable.Columns.Add(INMIDCNT.ColumnName , System.Type.GetType(INMIDCNT.DataType));
            m_DataTable.Columns.Add(INMIDTOT.ColumnName , System.Type.GetType(INMIDTOT.DataType));
            m_DataTable.Columns.Add(INMIDTOTBON.ColumnName , System.Type.GetType(INMIDTOTBON.DataType));
            m_DataTable.Columns.Add(INMIDBONNGY.ColumnName , System.Type.GetType(INMIDBONNGY.DataType));

            m_DataTable.Columns.Add(INTWCNT.ColumnName , System.Type.GetType(INTWCNT.DataType));
            m_DataTable.Columns.Add(INTWTOT.ColumnName , System.Type.GetType(INTWTOT.DataType));
            m_DataTable.Columns.Add(INTWTOTBON.ColumnName , System.Type.GetType(INTWTOTBON.DataType));
            m_DataTable.Columns.Add(INTWBONNGY.ColumnName , System.Type.GetType(INTWBONNGY.DataType));

            m_DataTable.Columns.Add(OUTPERTOT.ColumnName , System.Type.GetType(OUTPERTOT.DataType));
            m_DataTable.Columns.Add(OUTPERTOTBON.ColumnName , System.Type.GetType(OUTPERTOTBON.DataType));
            m_DataTable.Columns.Add(OUTPERBONNGY.ColumnName , System.Type.GetType(OUTPERBONNGY.DataType));

            m_DataTable.Columns.Add(NEWPA.ColumnName , System.Type.GetType(NEWPA.DataType));
            m_DataTable.Columns.Add(RATENEWPA.ColumnName , System.Type.GetType(RATENEWPA.DataType));

            m_DataTable.Columns.Add(NEWINCNT.ColumnName , System.Type.GetType(NEWINCNT.DataType));
            m_DataTable.Columns.Add(TOOUTCNT.ColumnName , System.Type.GetType(TOOUTCNT.DataType));
            m_DataTable.Columns.Add(TOINCNT.ColumnName , System.Type.GetType(TOINCNT.DataType));
            m_DataTable.Columns.Add(TOTWCNT.ColumnName , System.Type.GetType(TOTWCNT.DataType));
            m_DataTable.Columns.Add(TOTOT.ColumnName , System.Type.GetType(TOTOT.DataType));

            m_DataTable.Columns.Add(YEOUTCNT.ColumnName , System.Type.GetType(YEOUTCNT.DataType));
            m_DataTable.Columns.Add(YEINCNT.ColumnName , System.Type.GetType(YEINCNT.DataType));
            m_DataTable.Columns.Add(YETWCNT.ColumnName , System.Type.GetType(YETWCNT.DataType));
            m_DataTable.Columns.Add(YETOT.ColumnName , System.Type.GetType(YETOT.DataType));
            m_DataTable.Columns.Add(YERATE.ColumnName , System.Type.GetType(YERATE.DataType));

            m_DataTable.Columns.Add(BFOUTCNT.ColumnName , System.Type.GetType(BFOUTCNT.DataType));
            m_DataTable.Columns.Add(BFINCNT.ColumnName , System.Type.GetType(BFINCNT.DataType));
            m_DataTable.Columns.Add(BFTWCNT.ColumnName , System.Type.GetType(BFTWCNT.DataType));
            m_DataTable.Columns.Add(BFTOT.ColumnName , System.Type.GetType(BFTOT.DataType));
            m_DataTable.Columns.Add(BFRATE.ColumnName , System.Type.GetType(BFRATE.DataType));

            m_DataTable.Columns.Add(BHJCNT.ColumnName , System.Type.GetType(BHJCNT.DataType));
            m_DataTable.Columns.Add(BHJTOT.ColumnName , System.Type.GetType(BHJTOT.DataType));
            m_DataTable.Columns.Add(BHJTOTBON.ColumnName , System.Type.GetType(BHJTOTBON.DataType));
            m_DataTable.Columns.Add(BHJBONNGY.ColumnName , System.Type.GetType(BHJBONNGY.DataType));

            // Appending DAY last keeps it after every numeric column in the schema.
            m_DataTable.Columns.Add(DAY.ColumnName    , System.Type.GetType(DAY.DataType));
        }

        /// <summary>
        /// Scans the rows in order and returns on the first row whose aField cell, turned to a
        /// string and trimmed, equals aValue exactly. An unknown aField makes the row indexer throw
        /// ArgumentException, but only once there is at least one row.
        /// </summary>
        public Boolean IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0 ; i < m_DataTable.Rows.Count ; i++)
            {
                // The comparison uses each cell's string form, which for the double columns
                // depends on how Double.ToString formats the value under the current culture. A
                // stored 3.0 formats as "3", so an aValue of "3.0" does not match it. DBNull
                // converts to an empty string, so an empty aValue matches null cells. Only the
                // cell is trimmed, not aValue, so " 3" never matches.
                if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            // Reached when no row matches, which includes a table with no rows.
            return false;
        }


    }
}
