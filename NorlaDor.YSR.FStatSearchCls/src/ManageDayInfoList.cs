/*
 * Describes one DataTable named PATIENT inside a caller's DataSet and gives typed access to it.
 * Each constructor either creates that table and defines its columns, or attaches to a table with
 * that name that already exists in the set. The static UBColumnInfo fields are the single list of
 * column names and type names, and SetColInfo adds one DataTable column per field. IsExistRowValue
 * then scans the wrapped table for a row whose field holds a given text value.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;


namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Wraps one PATIENT table through the inherited m_DataTable field, which every member here
    /// reads or sets.
    /// </summary>
    public class ManageDayInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Used both to name a newly created table and to check that an existing table may be
        /// adopted, so changing it affects all three constructors at once.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Creation path: builds a new empty table in the given set. A null set leaves m_DataTable
        /// as set by the base class and defines no columns.
        /// </summary>
        public ManageDayInfoList(DataSet aDataSet)
        {
            if(aDataSet != null)
            {
                // The table takes the shared name, so later calls to the other two constructors
                // can find and accept it.
                m_DataTable = new DataTable(TableName);
                // DataTableCollection.Add throws DuplicateNameException if the set already holds a
                // table named PATIENT, so this constructor must run only once per DataSet; use an
                // attaching constructor after that.
                aDataSet.Tables.Add(m_DataTable);

                if(m_DataTable != null)
                {
                    // Columns are defined here and only here; tables adopted by the other
                    // constructors are expected to already carry them.
                    SetColInfo();
                }
            }
        }
        
        /// <summary>
        /// Attach path by position: adopts an existing table without adding columns or rows.
        /// </summary>
        public ManageDayInfoList(DataSet aDataSet, int aIndex)
        {
            // The int indexer throws IndexOutOfRangeException for a position outside the
            // collection. A table at a valid position but with another name is not adopted, and
            // m_DataTable is left unset here.
            if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }
        
        /// <summary>
        /// Attach path by name: the same as the index constructor, but the table is looked up by
        /// its name.
        /// </summary>
        public ManageDayInfoList(DataSet aDataSet, string aTableName)
        {
            // The string indexer returns null for a name not in the set, so aTableName must name
            // an existing table; a name that matches only in a different letter case may still
            // resolve, and it passes the check as long as the returned table's own name equals
            // PATIENT.
            if(aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        //Data Set¿¡ DataTable ¿Í ÄÃ·³ ¹× Â÷Àû°ü·Ã ÀÎÀÚ ¼³Á¤
        private void SetColInfo()
        {
            // Columns are added in field order, so their ordinals are fixed: CNT is 0 and DAY, the
            // last of 51, is 50. Reordering these lines changes any position-based access.
            m_DataTable.Columns.Add(CNT.ColumnName, Type.GetType(CNT.DataType));
            m_DataTable.Columns.Add(TOT.ColumnName, Type.GetType(TOT.DataType));
            m_DataTable.Columns.Add(TOTBON.ColumnName, Type.GetType(TOTBON.DataType));
            m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
            m_DataTable.Columns.Add(OUTCNT.ColumnName, Type.GetType(OUTCNT.DataType));
            m_DataTable.Columns.Add(CHOCNT.ColumnName, Type.GetType(CHOCNT.DataType));
            m_DataTable.Columns.Add(CHOTOT.ColumnName, Type.GetType(CHOTOT.DataType));
            m_DataTable.Columns.Add(CHOTOTBON.ColumnName, Type.GetType(CHOTOTBON.DataType));
            m_DataTable.Columns.Add(CHOBONNGY.ColumnName, Type.GetType(CHOBONNGY.DataType));
            m_DataTable.Columns.Add(JAECNT.ColumnName, Type.GetType(JAECNT.DataType));
            m_DataTable.Columns.Add(JAETOT.ColumnName, Type.GetType(JAETOT.DataType));
            m_DataTable.Columns.Add(JAETOTBON.ColumnName, Type.GetType(JAETOTBON.DataType));
            m_DataTable.Columns.Add(JAEBONNGY.ColumnName, Type.GetType(JAEBONNGY.DataType));
            m_DataTable.Columns.Add(INMIDCNT.ColumnName, Type.GetType(INMIDCNT.DataType));
            m_DataTable.Columns.Add(INMIDTOT.ColumnName, Type.GetType(INMIDTOT.DataType));
            m_DataTable.Columns.Add(INMIDTOTBON.ColumnName, Type.GetType(INMIDTOTBON.DataType));
            m_DataTable.Columns.Add(INMIDBONNGY.ColumnName, Type.GetType(INMIDBONNGY.DataType));
            m_DataTable.Columns.Add(INTWCNT.ColumnName, Type.GetType(INTWCNT.DataType));
            m_DataTable.Columns.Add(INTWTOT.ColumnName, Type.GetType(INTWTOT.DataType));
            m_DataTable.Columns.Add(INTWTOTBON.ColumnName, Type.GetType(INTWTOTBON.DataType));
            m_DataTable.Columns.Add(INTWBONNGY.ColumnName, Type.GetType(INTWBONNGY.DataType));
            m_DataTable.Columns.Add(OUTPERTOT.ColumnName, Type.GetType(OUTPERTOT.DataType));
            m_DataTable.Columns.Add(OUTPERTOTBON.ColumnName, Type.GetType(OUTPERTOTBON.DataType));
            m_DataTable.Columns.Add(OUTPERBONNGY.ColumnName, Type.GetType(OUTPERBONNGY.DataType));
            m_DataTable.Columns.Add(NEWPA.ColumnName, Type.GetType(NEWPA.DataType));
            m_DataTable.Columns.Add(RATENEWPA.ColumnName, Type.GetType(RATENEWPA.DataType));
            m_DataTable.Columns.Add(NEWINCNT.ColumnName, Type.GetType(NEWINCNT.DataType));
            m_DataTable.Columns.Add(TOOUTCNT.ColumnName, Type.GetType(TOOUTCNT.DataType));
            m_DataTable.Columns.Add(TOINCNT.ColumnName, Type.GetType(TOINCNT.DataType));
            m_DataTable.Columns.Add(TOTWCNT.ColumnName, Type.GetType(TOTWCNT.DataType));
            m_DataTable.Columns.Add(TOTOT.ColumnName, Type.GetType(TOTOT.DataType));
            m_DataTable.Columns.Add(YEOUTCNT.ColumnName, Type.GetType(YEOUTCNT.DataType));
            m_DataTable.Columns.Add(YEINCNT.ColumnName, Type.GetType(YEINCNT.DataType));
            m_DataTable.Columns.Add(YETWCNT.ColumnName, Type.GetType(YETWCNT.DataType));
            m_DataTable.Columns.Add(YETOT.ColumnName, Type.GetType(YETOT.DataType));
            m_DataTable.Columns.Add(YERATE.ColumnName, Type.GetType(YERATE.DataType));
            m_DataTable.Columns.Add(BFOUTCNT.ColumnName, Type.GetType(BFOUTCNT.DataType));
            m_DataTable.Columns.Add(BFINCNT.ColumnName, Type.GetType(BFINCNT.DataType));
            m_DataTable.Columns.Add(BFTWCNT.ColumnName, Type.GetType(BFTWCNT.DataType));
            m_DataTable.Columns.Add(BFTOT.ColumnName, Type.GetType(BFTOT.DataType));
            m_DataTable.Columns.Add(BFRATE.ColumnName, Type.GetType(BFRATE.DataType));
            m_DataTable.Columns.Add(TMOUTCNT.ColumnName, Type.GetType(TMOUTCNT.DataType));
            m_DataTable.Columns.Add(TMINCNT.ColumnName, Type.GetType(TMINCNT.DataType));
            m_DataTable.Columns.Add(TMTWCNT.ColumnName, Type.GetType(TMTWCNT.DataType));
            m_DataTable.Columns.Add(TMTOT.ColumnName, Type.GetType(TMTOT.DataType));
            m_DataTable.Columns.Add(TMRATE.ColumnName, Type.GetType(TMRATE.DataType));
            m_DataTable.Columns.Add(BHJCNT.ColumnName, Type.GetType(BHJCNT.DataType));
            m_DataTable.Columns.Add(BHJTOT.ColumnName, Type.GetType(BHJTOT.DataType));
            m_DataTable.Columns.Add(BHJTOTBON.ColumnName, Type.GetType(BHJTOTBON.DataType));
            m_DataTable.Columns.Add(BHJBONNGY.ColumnName, Type.GetType(BHJBONNGY.DataType));
            // Type.GetType resolves "System.Double" and "System.String" from the core library, so
            // no assembly-qualified name is needed; a misspelled type name would return null here.
            m_DataTable.Columns.Add(DAY.ColumnName, Type.GetType(DAY.DataType));
        }
        //Data Set¿¡ DataTable ¿Í ÄÃ·³ ¹× Â÷Àû°ü·Ã ÀÎÀÚ ¼³Á¤

        //ÄÃ·³ Á¤º¸
        public static UBColumnInfo CNT = new UBColumnInfo("CNT", "System.Double", true);
        /// <summary>
        /// All columns except DAY are declared as System.Double, so counts and totals alike are
        /// held as floating-point values in the table.
        /// </summary>
        public static UBColumnInfo TOT = new UBColumnInfo("TOT", "System.Double", true);
        public static UBColumnInfo TOTBON = new UBColumnInfo("TOTBON", "System.Double", true);
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
        public static UBColumnInfo OUTCNT = new UBColumnInfo("OUTCNT", "System.Double", true);
        public static UBColumnInfo CHOCNT = new UBColumnInfo("CHOCNT", "System.Double", true);
        public static UBColumnInfo CHOTOT = new UBColumnInfo("CHOTOT", "System.Double", true);
        public static UBColumnInfo CHOTOTBON = new UBColumnInfo("CHOTOTBON", "System.Double", true);
        public static UBColumnInfo CHOBONNGY = new UBColumnInfo("CHOBONNGY", "System.Double", true);
        public static UBColumnInfo JAECNT = new UBColumnInfo("JAECNT", "System.Double", true);
        public static UBColumnInfo JAETOT = new UBColumnInfo("JAETOT", "System.Double", true);
        public static UBColumnInfo JAETOTBON = new UBColumnInfo("JAETOTBON", "System.Double", true);
        public static UBColumnInfo JAEBONNGY = new UBColumnInfo("JAEBONNGY", "System.Double", true);
        public static UBColumnInfo INMIDCNT = new UBColumnInfo("INMIDCNT", "System.Double", true);
        public static UBColumnInfo INMIDTOT = new UBColumnInfo("INMIDTOT", "System.Double", true);
        public static UBColumnInfo INMIDTOTBON = new UBColumnInfo("INMIDTOTBON", "System.Double", true);
        public static UBColumnInfo INMIDBONNGY = new UBColumnInfo("INMIDBONNGY", "System.Double", true);
        public static UBColumnInfo INTWCNT = new UBColumnInfo("INTWCNT", "System.Double", true);
        public static UBColumnInfo INTWTOT = new UBColumnInfo("INTWTOT", "System.Double", true);
        public static UBColumnInfo INTWTOTBON = new UBColumnInfo("INTWTOTBON", "System.Double", true);
        public static UBColumnInfo INTWBONNGY = new UBColumnInfo("INTWBONNGY", "System.Double", true);
        public static UBColumnInfo OUTPERTOT = new UBColumnInfo("OUTPERTOT", "System.Double", true);
        public static UBColumnInfo OUTPERTOTBON = new UBColumnInfo("OUTPERTOTBON", "System.Double", true);
        public static UBColumnInfo OUTPERBONNGY = new UBColumnInfo("OUTPERBONNGY", "System.Double", true);
        public static UBColumnInfo NEWPA = new UBColumnInfo("NEWPA", "System.Double", true);
        public static UBColumnInfo RATENEWPA = new UBColumnInfo("RATENEWPA", "System.Double", true);
        public static UBColumnInfo NEWINCNT = new UBColumnInfo("NEWINCNT", "System.Double", true);
        public static UBColumnInfo TOOUTCNT = new UBColumnInfo("TOOUTCNT", "System.Double", true);
        public static UBColumnInfo TOINCNT = new UBColumnInfo("TOINCNT", "System.Double", true);
        public static UBColumnInfo TOTWCNT = new UBColumnInfo("TOTWCNT", "System.Double", true);
        public static UBColumnInfo TOTOT = new UBColumnInfo("TOTOT", "System.Double", true);
        public static UBColumnInfo YEOUTCNT = new UBColumnInfo("YEOUTCNT", "System.Double", true);
        public static UBColumnInfo YEINCNT = new UBColumnInfo("YEINCNT", "System.Double", true);
        public static UBColumnInfo YETWCNT = new UBColumnInfo("YETWCNT", "System.Double", true);
        public static UBColumnInfo YETOT = new UBColumnInfo("YETOT", "System.Double", true);
        public static UBColumnInfo YERATE = new UBColumnInfo("YERATE", "System.Double", true);
        public static UBColumnInfo BFOUTCNT = new UBColumnInfo("BFOUTCNT", "System.Double", true);
        public static UBColumnInfo BFINCNT = new UBColumnInfo("BFINCNT", "System.Double", true);
        public static UBColumnInfo BFTWCNT = new UBColumnInfo("BFTWCNT", "System.Double", true);
        public static UBColumnInfo BFTOT = new UBColumnInfo("BFTOT", "System.Double", true);
        public static UBColumnInfo BFRATE = new UBColumnInfo("BFRATE", "System.Double", true);
        public static UBColumnInfo TMOUTCNT = new UBColumnInfo("TMOUTCNT", "System.Double", true);
        public static UBColumnInfo TMINCNT = new UBColumnInfo("TMINCNT", "System.Double", true);
        public static UBColumnInfo TMTWCNT = new UBColumnInfo("TMTWCNT", "System.Double", true);
        public static UBColumnInfo TMTOT = new UBColumnInfo("TMTOT", "System.Double", true);
        public static UBColumnInfo TMRATE = new UBColumnInfo("TMRATE", "System.Double", true);
        public static UBColumnInfo BHJCNT = new UBColumnInfo("BHJCNT", "System.Double", true);
        public static UBColumnInfo BHJTOT = new UBColumnInfo("BHJTOT", "System.Double", true);
        public static UBColumnInfo BHJTOTBON = new UBColumnInfo("BHJTOTBON", "System.Double", true);
        public static UBColumnInfo BHJBONNGY = new UBColumnInfo("BHJBONNGY", "System.Double", true);
        /// <summary>
        /// DAY is the only text column, which is why IsExistRowValue compares cell text rather than
        /// typed values.
        /// </summary>
        public static UBColumnInfo DAY = new UBColumnInfo("DAY", "System.String", true);
        //ÄÃ·³ Á¤º¸

        public bool IsExistRowValue(string aField, string aValue)
        {
            // Linear scan in row order that returns at the first match; an empty table returns
            // false without reading any column.
            for(int i=0; i<m_DataTable.Rows.Count; i++)
            {
                // The cell's text is trimmed but aValue is not, and the comparison is ordinal and
                // case-sensitive. For example, a DAY cell holding " 15 " matches "15" but not "
                // 15". A Double cell holding 3.0 converts to "3", so it matches "3" and not "3.0".
                // A field name that is not a column throws ArgumentException.
                if(m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            // Reached only when no row's trimmed text equals aValue, including when the table has
            // no rows.
            return false;
        }
    }
}
