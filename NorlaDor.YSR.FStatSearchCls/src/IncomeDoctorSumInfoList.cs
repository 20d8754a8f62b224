/*
 * Builds and wraps a DataTable named "PATIENT" holding one string column plus six pairs of double
 * columns, and sets the grid header captions for those columns. The first constructor creates the
 * table, adds it to the given DataSet and builds its columns through SetColInfo. SetColInfo
 * follows the column list returned by IncomeDoctorSumManager.ChageColsOne and falls back to a
 * fixed order of all thirteen columns when that list is empty. The other two constructors only
 * attach to a table already in the DataSet, and only when its name exactly equals TableName.
 */
using System;
using System.Text;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomeDoctorSumInfoList : UBDataTableInfo
    {
        #region Constructors

        /// <summary>
        /// Used both as the name of a newly created table and as the exact, case-sensitive name an
        /// existing table must carry before the index or name constructors will adopt it.
        /// </summary>
        static public string TableName = "PATIENT";

        /// <summary>
        /// The string column; SetColsCaption gives it its own caption, while the twelve double
        /// columns below share two captions.
        /// </summary>
        static public UBColumnInfo ITEM = new UBColumnInfo("ITEM", "System.String", true);

        /// <summary>
        /// Each numbered pair is one TOTJINRYOBI and one BONNGY column; pairs 1 through 6 are
        /// handled identically everywhere in this class.
        /// </summary>
        static public UBColumnInfo TOTJINRYOBI1 = new UBColumnInfo("TOTJINRYOBI1", "System.Double", true);
        static public UBColumnInfo BONNGY1 = new UBColumnInfo("BONNGY1", "System.Double", true);

        static public UBColumnInfo TOTJINRYOBI2 = new UBColumnInfo("TOTJINRYOBI2", "System.Double", true);
        static public UBColumnInfo BONNGY2 = new UBColumnInfo("BONNGY2", "System.Double", true);

        static public UBColumnInfo TOTJINRYOBI3 = new UBColumnInfo("TOTJINRYOBI3", "System.Double", true);
        static public UBColumnInfo BONNGY3 = new UBColumnInfo("BONNGY3", "System.Double", true);

        static public UBColumnInfo TOTJINRYOBI4 = new UBColumnInfo("TOTJINRYOBI4", "System.Double", true);
        static public UBColumnInfo BONNGY4 = new UBColumnInfo("BONNGY4", "System.Double", true);

        static public UBColumnInfo TOTJINRYOBI5 = new UBColumnInfo("TOTJINRYOBI5", "System.Double", true);
        static public UBColumnInfo BONNGY5 = new UBColumnInfo("BONNGY5", "System.Double", true);

        static public UBColumnInfo TOTJINRYOBI6 = new UBColumnInfo("TOTJINRYOBI6", "System.Double", true);
        static public UBColumnInfo BONNGY6 = new UBColumnInfo("BONNGY6", "System.Double", true);

        public IncomeDoctorSumInfoList(DataSet aDataSet)
        {
            // With a null DataSet nothing is created and the table field is left as the base class
            // has it.
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // Adding fails with a DuplicateNameException if the DataSet already holds a table
                // with this name, so this constructor cannot be used twice on the same DataSet.
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                {
                    SetColInfo();

                }
            }
        }

        /// <summary>
        /// A bad aIndex throws from the Tables indexer rather than being skipped; a table with a
        /// different name leaves the field unset.
        /// </summary>
        public IncomeDoctorSumInfoList(DataSet aDataSet, int aIndex)
        {
            if ((aDataSet != null) && aDataSet.Tables[aIndex].TableName == TableName)
                m_DataTable = aDataSet.Tables[aIndex];
        }

        public IncomeDoctorSumInfoList(DataSet aDataSet, string aTableName)
        {
            // A missing aTableName makes the indexer return null, so that case is skipped;
            // a name matching only case-insensitively also fails this check.
            if ((aDataSet != null) && aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                m_DataTable = aDataSet.Tables[aTableName];
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Columns are added in the order the reader returns them, so the table's column order
        /// follows that result rather than the field declarations.
        /// </summary>
        private void SetColInfo()
        {
            // The reader is consumed here and closed, with its connection, once reading ends.
            System.Data.Odbc.OdbcDataReader DReader = IncomeDoctorSumManager.ChageColsOne();

            bool b = false;
            try
            {
            while (DReader.Read())
            {
                // Only the text from index 12 onward of the third field is compared, so a value of
                // exactly twelve characters matches nothing and a shorter one throws
                // ArgumentOutOfRangeException.
                string ColumnName = DReader.GetString(2).Substring(12);
                
                // Each name is compared exactly; a name that matches none of the thirteen is
                // ignored, and a name returned twice throws DuplicateNameException on the second
                // Add.
                if (ITEM.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(ITEM.ColumnName, System.Type.GetType(ITEM.DataType));
                }
                else if (TOTJINRYOBI1.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI1.ColumnName, System.Type.GetType(TOTJINRYOBI1.DataType));
                }
                else if (BONNGY1.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(BONNGY1.ColumnName, System.Type.GetType(BONNGY1.DataType));
                }
                else if (TOTJINRYOBI2.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI2.ColumnName, System.Type.GetType(TOTJINRYOBI2.DataType));
                }
                else if (BONNGY2.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(BONNGY2.ColumnName, System.Type.GetType(BONNGY2.DataType));
                }
                else if (TOTJINRYOBI3.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI3.ColumnName, System.Type.GetType(TOTJINRYOBI3.DataType));
                }
                else if (BONNGY3.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(BONNGY3.ColumnName, System.Type.GetType(BONNGY3.DataType));
                }
                else if (TOTJINRYOBI4.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI4.ColumnName, System.Type.GetType(TOTJINRYOBI4.DataType));
                }
                else if (BONNGY4.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(BONNGY4.ColumnName, System.Type.GetType(BONNGY4.DataType));
                } 
                else if (TOTJINRYOBI5.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI5.ColumnName, System.Type.GetType(TOTJINRYOBI5.DataType));
                }
                else if (BONNGY5.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(BONNGY5.ColumnName, System.Type.GetType(BONNGY5.DataType));
                } 
                else if (TOTJINRYOBI6.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI6.ColumnName, System.Type.GetType(TOTJINRYOBI6.DataType));
                }
                else if (BONNGY6.ColumnName == ColumnName)
                {
                    m_DataTable.Columns.Add(BONNGY6.ColumnName, System.Type.GetType(BONNGY6.DataType));
                }

                // Set for every row read, matched or not, so the fallback below is skipped
                // whenever the reader returned at least one row, even if no column was added.
                b = true;
            }
            }
            finally
            {
                // Runs whether reading ends normally or throws, so the shared reader is closed
                // before any exception leaves this method.
                YSRConnect.CloseYSRExecuteReader();
            }

            // Only when the reader returned no rows at all: all thirteen columns are then added in
            // the fixed order ITEM, then pairs 1 to 6 with the TOTJINRYOBI column before the
            // BONNGY column.
            if (b == false)
            {
                m_DataTable.Columns.Add(ITEM.ColumnName, System.Type.GetType(ITEM.DataType));
                m_DataTable.Columns.Add(TOTJINRYOBI1.ColumnName, System.Type.GetType(TOTJINRYOBI1.DataType));
                m_DataTable.Columns.Add(BONNGY1.ColumnName, System.Type.GetType(BONNGY1.DataType));

                m_DataTable.Columns.Add(TOTJINRYOBI2.ColumnName, System.Type.GetType(TOTJINRYOBI2.DataType));
                m_DataTable.Columns.Add(BONNGY2.ColumnName, System.Type.GetType(BONNGY2.DataType));

                m_DataTable.Columns.Add(TOTJINRYOBI3.ColumnName, System.Type.GetType(TOTJINRYOBI3.DataType));
                m_DataTable.Columns.Add(BONNGY3.ColumnName, System.Type.GetType(BONNGY3.DataType));

                m_DataTable.Columns.Add(TOTJINRYOBI4.ColumnName, System.Type.GetType(TOTJINRYOBI4.DataType));
                m_DataTable.Columns.Add(BONNGY4.ColumnName, System.Type.GetType(BONNGY4.DataType));

                m_DataTable.Columns.Add(TOTJINRYOBI5.ColumnName, System.Type.GetType(TOTJINRYOBI5.DataType));
                m_DataTable.Columns.Add(BONNGY5.ColumnName, System.Type.GetType(BONNGY5.DataType));

                m_DataTable.Columns.Add(TOTJINRYOBI6.ColumnName, System.Type.GetType(TOTJINRYOBI6.DataType));
                m_DataTable.Columns.Add(BONNGY6.ColumnName, System.Type.GetType(BONNGY6.DataType));
            }
        }


        /// <summary>
        /// 해당 Table의 Columns을 필드에 알맞게 Caption을 설정(DataGridView에 나오는 Head 값의 Caption을 맞게 한다.)
        /// </summary>
        public override void SetColsCaption()
        {
            // Visits every column, so captions depend on names alone, not on position or on which
            // constructor built the table.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn column = m_DataTable.Columns[i];

                if (column.ColumnName == ITEM.ColumnName)
                {
                    column.Caption = "담당의";
                }
                else if (column.ColumnName == TOTJINRYOBI1.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == BONNGY1.ColumnName)
                {
                    // Every BONNGY column gets this same caption and every TOTJINRYOBI column gets
                    // the one above, so headers do not show which numbered pair a column belongs
                    // to.
                    column.Caption = "비급여";
                }
                else if (column.ColumnName == TOTJINRYOBI2.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == BONNGY2.ColumnName)
                {
                    column.Caption = "비급여";
                }
                else if (column.ColumnName == TOTJINRYOBI3.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == BONNGY3.ColumnName)
                {
                    column.Caption = "비급여";
                }
                else if (column.ColumnName == TOTJINRYOBI4.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == BONNGY4.ColumnName)
                {
                    column.Caption = "비급여"; 
                }
                else if (column.ColumnName == TOTJINRYOBI5.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == BONNGY5.ColumnName)
                {
                    column.Caption = "비급여";
                }
                else if (column.ColumnName == TOTJINRYOBI6.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == BONNGY6.ColumnName)
                {
                    column.Caption = "비급여";
                }
                else
                {
                    // Any column outside the thirteen known names gets an empty caption, replacing
                    // whatever caption it had.
                    column.Caption = "";
                }                
            }
        }

        /// <summary>
        /// 해당하는 Row 에 aField (Field명) = aValue(Field값) 유무 확인
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // A linear scan that stops at the first match; an empty table returns false, and an
            // aField not in the table throws ArgumentException.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The cell text is trimmed but aValue is not, and the comparison is exact: a cell
                // " 12 " matches "12" but not " 12", and a DBNull cell matches only the empty
                // string.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }
            return false;
        }

        #endregion
    }
}
