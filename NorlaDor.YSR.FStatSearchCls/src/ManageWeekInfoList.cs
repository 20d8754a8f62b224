/*
 * Defines and manages a DataTable named by TableName with 50 double columns and one string column,
 * DAY, each described by a static UBColumnInfo. The first constructor creates a new table, adds it
 * to the caller's DataSet and then builds its columns from those descriptors. The other two
 * constructors attach to a table already in the DataSet, but only when its name matches TableName
 * exactly, and they add no columns. IsExistRowValue then scans whichever table got bound, so a
 * constructor that bound nothing leaves it with no table to read.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using System;
    using System.Data;
    using NorlaDor.YSR.YSRComClass;

    public class ManageWeekInfoList : UBDataTableInfo
    {
        /// <summary>
        /// This field is public static and not readonly, so every instance shares it. Changing it
        /// alters the name given to tables created afterwards and the name the attaching
        /// constructors require.
        /// </summary>
        public static string TableName = "PATIENT";
        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo resolves through
        /// Type.GetType. "System.Double" resolves to double without an assembly qualifier. The
        /// column name is the key used by DataRow lookups such as the one in IsExistRowValue.
        /// </summary>
        public static UBColumnInfo CNT = new UBColumnInfo("CNT", "System.Double", true);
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
        /// DAY is the only string column. Its cells print as stored, while the double columns print
        /// through ToString and the current culture. So IsExistRowValue against DAY compares raw
        /// text, but against a double column it compares culture-formatted numbers.
        /// </summary>
        public static UBColumnInfo DAY = new UBColumnInfo("DAY", "System.String", true);

        /// <summary>
        /// With a null DataSet nothing is created or added, and the inherited m_DataTable keeps
        /// whatever value it had.
        /// </summary>
        public ManageWeekInfoList(DataSet aDataSet)
        {
            if (aDataSet != null)
            {
                this.m_DataTable = new DataTable(TableName);
                // The table is added before its columns are built, so it joins the DataSet empty.
                // DataTableCollection.Add throws DuplicateNameException if the DataSet already
                // holds a table with this name. A second instance on the same DataSet therefore
                // fails here, before SetColInfo runs.
                aDataSet.Tables.Add(this.m_DataTable);
                if (this.m_DataTable != null)
                {
                    // Columns are added in the order of the descriptor fields: CNT becomes ordinal
                    // 0 and DAY ordinal 50. Code reading rows by position depends on this order.
                    this.SetColInfo();
                }
            }
        }

        /// <summary>
        /// This constructor expects the schema to exist already and never calls SetColInfo. A bad
        /// aIndex throws IndexOutOfRangeException from the Tables indexer rather than leaving the
        /// object unbound. A table at that index with a different name, including one differing
        /// only in case, is silently ignored.
        /// </summary>
        public ManageWeekInfoList(DataSet aDataSet, int aIndex)
        {
            if ((aDataSet != null) && (aDataSet.Tables[aIndex].TableName == TableName))
            {
                this.m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        public ManageWeekInfoList(DataSet aDataSet, string aTableName)
        {
            // The Tables indexer by name returns null for a missing table, so an unknown
            // aTableName leaves the object unbound. A name that differs
            // only in case from TableName fails the ordinal check, even though the lookup itself
            // ignores case.
            if ((aDataSet != null) && (aDataSet.Tables[aTableName] != null) && (aDataSet.Tables[aTableName].TableName == TableName))
            {
                this.m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// This method returns true at the first row whose field, converted to text and trimmed,
        /// equals aValue ordinally and case-sensitively, and false after a full scan without a
        /// match. It needs a bound m_DataTable and an existing column named aField. An unknown
        /// column makes the row indexer throw ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < this.m_DataTable.Rows.Count; i++)
            {
                // Only the cell side is trimmed, so an aValue with leading or trailing spaces can
                // never match. A DBNull cell converts to an empty string, so passing "" matches
                // any null cell. For example, a CNT cell holding 3 yields "3" and matches "3" but
                // not "3.0". A row in the Deleted state makes the indexer throw
                // DeletedRowInaccessibleException.
                if (this.m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method is called only from the first constructor, after the new table is in the
        /// DataSet. Calling it again on the same table would throw DuplicateNameException on the
        /// first column, because each name can appear only once in a DataColumnCollection. The 51
        /// Add calls map one-to-one onto the descriptor fields. A new field needs its own line
        /// here, or it will not appear in created tables.
        /// </summary>
        private void SetColInfo()
        {
            // Type.GetType returns null for a type name it cannot resolve. Every name used here is
            // a core system type, so each call resolves.
            this.m_DataTable.Columns.Add(CNT.ColumnName, Type.GetType(CNT.DataType));
            this.m_DataTable.Columns.Add(TOT.ColumnName, Type.GetType(TOT.DataType));
            this.m_DataTable.Columns.Add(TOTBON.ColumnName, Type.GetType(TOTBON.DataType));
            this.m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
            this.m_DataTable.Columns.Add(OUTCNT.ColumnName, Type.GetType(OUTCNT.DataType));
            this.m_DataTable.Columns.Add(CHOCNT.ColumnName, Type.GetType(CHOCNT.DataType));
            this.m_DataTable.Columns.Add(CHOTOT.ColumnName, Type.GetType(CHOTOT.DataType));
            this.m_DataTable.Columns.Add(CHOTOTBON.ColumnName, Type.GetType(CHOTOTBON.DataType));
            this.m_DataTable.Columns.Add(CHOBONNGY.ColumnName, Type.GetType(CHOBONNGY.DataType));
            this.m_DataTable.Columns.Add(JAECNT.ColumnName, Type.GetType(JAECNT.DataType));
            this.m_DataTable.Columns.Add(JAETOT.ColumnName, Type.GetType(JAETOT.DataType));
            this.m_DataTable.Columns.Add(JAETOTBON.ColumnName, Type.GetType(JAETOTBON.DataType));
            this.m_DataTable.Columns.Add(JAEBONNGY.ColumnName, Type.GetType(JAEBONNGY.DataType));
            this.m_DataTable.Columns.Add(INMIDCNT.ColumnName, Type.GetType(INMIDCNT.DataType));
            this.m_DataTable.Columns.Add(INMIDTOT.ColumnName, Type.GetType(INMIDTOT.DataType));
            this.m_DataTable.Columns.Add(INMIDTOTBON.ColumnName, Type.GetType(INMIDTOTBON.DataType));
            this.m_DataTable.Columns.Add(INMIDBONNGY.ColumnName, Type.GetType(INMIDBONNGY.DataType));
            this.m_DataTable.Columns.Add(INTWCNT.ColumnName, Type.GetType(INTWCNT.DataType));
            this.m_DataTable.Columns.Add(INTWTOT.ColumnName, Type.GetType(INTWTOT.DataType));
            this.m_DataTable.Columns.Add(INTWTOTBON.ColumnName, Type.GetType(INTWTOTBON.DataType));
            this.m_DataTable.Columns.Add(INTWBONNGY.ColumnName, Type.GetType(INTWBONNGY.DataType));
            this.m_DataTable.Columns.Add(OUTPERTOT.ColumnName, Type.GetType(OUTPERTOT.DataType));
            this.m_DataTable.Columns.Add(OUTPERTOTBON.ColumnName, Type.GetType(OUTPERTOTBON.DataType));
            this.m_DataTable.Columns.Add(OUTPERBONNGY.ColumnName, Type.GetType(OUTPERBONNGY.DataType));
            this.m_DataTable.Columns.Add(NEWPA.ColumnName, Type.GetType(NEWPA.DataType));
            this.m_DataTable.Columns.Add(RATENEWPA.ColumnName, Type.GetType(RATENEWPA.DataType));
            this.m_DataTable.Columns.Add(NEWINCNT.ColumnName, Type.GetType(NEWINCNT.DataType));
            this.m_DataTable.Columns.Add(TOOUTCNT.ColumnName, Type.GetType(TOOUTCNT.DataType));
            this.m_DataTable.Columns.Add(TOINCNT.ColumnName, Type.GetType(TOINCNT.DataType));
            this.m_DataTable.Columns.Add(TOTWCNT.ColumnName, Type.GetType(TOTWCNT.DataType));
            this.m_DataTable.Columns.Add(TOTOT.ColumnName, Type.GetType(TOTOT.DataType));
            this.m_DataTable.Columns.Add(YEOUTCNT.ColumnName, Type.GetType(YEOUTCNT.DataType));
            this.m_DataTable.Columns.Add(YEINCNT.ColumnName, Type.GetType(YEINCNT.DataType));
            this.m_DataTable.Columns.Add(YETWCNT.ColumnName, Type.GetType(YETWCNT.DataType));
            this.m_DataTable.Columns.Add(YETOT.ColumnName, Type.GetType(YETOT.DataType));
            this.m_DataTable.Columns.Add(YERATE.ColumnName, Type.GetType(YERATE.DataType));
            this.m_DataTable.Columns.Add(BFOUTCNT.ColumnName, Type.GetType(BFOUTCNT.DataType));
            this.m_DataTable.Columns.Add(BFINCNT.ColumnName, Type.GetType(BFINCNT.DataType));
            this.m_DataTable.Columns.Add(BFTWCNT.ColumnName, Type.GetType(BFTWCNT.DataType));
            this.m_DataTable.Columns.Add(BFTOT.ColumnName, Type.GetType(BFTOT.DataType));
            this.m_DataTable.Columns.Add(BFRATE.ColumnName, Type.GetType(BFRATE.DataType));
            this.m_DataTable.Columns.Add(TMOUTCNT.ColumnName, Type.GetType(TMOUTCNT.DataType));
            this.m_DataTable.Columns.Add(TMINCNT.ColumnName, Type.GetType(TMINCNT.DataType));
            this.m_DataTable.Columns.Add(TMTWCNT.ColumnName, Type.GetType(TMTWCNT.DataType));
            this.m_DataTable.Columns.Add(TMTOT.ColumnName, Type.GetType(TMTOT.DataType));
            this.m_DataTable.Columns.Add(TMRATE.ColumnName, Type.GetType(TMRATE.DataType));
            this.m_DataTable.Columns.Add(BHJCNT.ColumnName, Type.GetType(BHJCNT.DataType));
            this.m_DataTable.Columns.Add(BHJTOT.ColumnName, Type.GetType(BHJTOT.DataType));
            this.m_DataTable.Columns.Add(BHJTOTBON.ColumnName, Type.GetType(BHJTOTBON.DataType));
            this.m_DataTable.Columns.Add(BHJBONNGY.ColumnName, Type.GetType(BHJBONNGY.DataType));
            // DAY is added last, after all 50 numeric columns. That places the only string column
            // at the highest ordinal.
            this.m_DataTable.Columns.Add(DAY.ColumnName, Type.GetType(DAY.DataType));
        }
    }
}
