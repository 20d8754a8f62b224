/*
 * Describes a monthly income table named by TableName: a month and a category string, integer
 * counts for six categories plus a count total, and double amounts for the same six plus an amount
 * total. One constructor creates the table, attaches it to the given DataSet and builds its
 * columns. The other two adopt a table already in the set, but only when its name equals
 * TableName, and add no columns. All members then work on the inherited m_DataTable, which stays
 * unassigned when a constructor's guard fails.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomeYearTaxInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Used both to name a new table and to check an adopted one, so changing it stops the
        /// adopting constructors from accepting tables made under the old name.
        /// </summary>
        public static String TableName = "PATIENT";

        /// <summary>
        /// Each DataType string is later resolved with Type.GetType in SetColInfo, so it must be a
        /// type name that call can find without an assembly name, as these core types are.
        /// </summary>
        public static UBColumnInfo MONTH = new UBColumnInfo("MONTH", "System.String", true);
        public static UBColumnInfo GUBUN = new UBColumnInfo("GUBUN", "System.String", true);

        public static UBColumnInfo BOHUMCNT = new UBColumnInfo("BOHUMCNT", "System.Int32", true);
        public static UBColumnInfo BOHOCNT = new UBColumnInfo("BOHOCNT", "System.Int32", true);
        public static UBColumnInfo JABOCNT = new UBColumnInfo("JABOCNT", "System.Int32", true);
        public static UBColumnInfo SANJAECNT = new UBColumnInfo("SANJAECNT", "System.Int32", true);
        public static UBColumnInfo JAEHECNT = new UBColumnInfo("JAEHECNT", "System.Int32", true);
        public static UBColumnInfo ILBANCNT = new UBColumnInfo("ILBANCNT", "System.Int32", true);
        public static UBColumnInfo CNTSUM = new UBColumnInfo("CNTSUM", "System.Int32", true);

        public static UBColumnInfo RECVBOHUM = new UBColumnInfo("RECVBOHUM", "System.Double", true);
        public static UBColumnInfo RECVBOHO = new UBColumnInfo("RECVBOHO", "System.Double", true);
        public static UBColumnInfo RECVJABO = new UBColumnInfo("RECVJABO", "System.Double", true);
        public static UBColumnInfo RECVSANJAE = new UBColumnInfo("RECVSANJAE", "System.Double", true);
        public static UBColumnInfo RECVJAEHE = new UBColumnInfo("RECVJAEHE", "System.Double", true);
        public static UBColumnInfo RECVILBAN = new UBColumnInfo("RECVILBAN", "System.Double", true);
        public static UBColumnInfo RECVSUM = new UBColumnInfo("RECVSUM", "System.Double", true);

        //------------------------------------------------------------------

        public IncomeYearTaxInfoList(DataSet aDataSet)
        {
            // A null DataSet leaves m_DataTable unassigned. DataSet.Tables.Add throws if the set
            // already holds a table with this name.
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
        /// The index must be valid for the set's Tables collection, or the indexer throws. When the
        /// name differs, nothing is adopted.
        /// </summary>
        public IncomeYearTaxInfoList(DataSet aDataSet, int aIndex)
        {
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// The name lookup is followed by a second check against TableName, so a table found under
        /// aTableName is adopted only if that name is also TableName.
        /// </summary>
        public IncomeYearTaxInfoList(DataSet aDataSet, string aTableName)
        {
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Add order fixes the ordinals: MONTH is 0, GUBUN 1, the seven count columns 2 to 8 and
        /// the seven amount columns 9 to 15, sixteen in all.
        /// </summary>
        private void SetColInfo()
        {
            m_DataTable.Columns.Add(MONTH.ColumnName, System.Type.GetType(MONTH.DataType));
            m_DataTable.Columns.Add(GUBUN.ColumnName, System.Type.GetType(GUBUN.DataType));

            m_DataTable.Columns.Add(BOHUMCNT.ColumnName, System.Type.GetType(BOHUMCNT.DataType));
            m_DataTable.Columns.Add(BOHOCNT.ColumnName, System.Type.GetType(BOHOCNT.DataType));
            m_DataTable.Columns.Add(JABOCNT.ColumnName, System.Type.GetType(JABOCNT.DataType));
            m_DataTable.Columns.Add(SANJAECNT.ColumnName, System.Type.GetType(SANJAECNT.DataType));
            m_DataTable.Columns.Add(JAEHECNT.ColumnName, System.Type.GetType(JAEHECNT.DataType));
            m_DataTable.Columns.Add(ILBANCNT.ColumnName, System.Type.GetType(ILBANCNT.DataType));
            m_DataTable.Columns.Add(CNTSUM.ColumnName, System.Type.GetType(CNTSUM.DataType));

            m_DataTable.Columns.Add(RECVBOHUM.ColumnName, System.Type.GetType(RECVBOHUM.DataType));
            m_DataTable.Columns.Add(RECVBOHO.ColumnName, System.Type.GetType(RECVBOHO.DataType));
            m_DataTable.Columns.Add(RECVJABO.ColumnName, System.Type.GetType(RECVJABO.DataType));
            m_DataTable.Columns.Add(RECVSANJAE.ColumnName, System.Type.GetType(RECVSANJAE.DataType));
            m_DataTable.Columns.Add(RECVJAEHE.ColumnName, System.Type.GetType(RECVJAEHE.DataType));
            m_DataTable.Columns.Add(RECVILBAN.ColumnName, System.Type.GetType(RECVILBAN.DataType));
            m_DataTable.Columns.Add(RECVSUM.ColumnName, System.Type.GetType(RECVSUM.DataType));
        }

        /// <summary>
        /// Matches each column by name rather than position, so it also works on adopted tables;
        /// any column not listed gets an empty caption. Each count column and the amount column of
        /// the same category get the same caption, and so do the two total columns, so captions
        /// alone cannot tell them apart.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn lDataColumn = m_DataTable.Columns[i];
                if (lDataColumn.ColumnName == MONTH.ColumnName)
                {
                    lDataColumn.Caption = "월";
                }
                else if (lDataColumn.ColumnName == GUBUN.ColumnName)
                {
                    lDataColumn.Caption = "구분";
                }
                else if (lDataColumn.ColumnName == BOHUMCNT.ColumnName)
                {
                    lDataColumn.Caption = "보험";
                }
                else if (lDataColumn.ColumnName == BOHOCNT.ColumnName)
                {
                    lDataColumn.Caption = "보호";
                }
                else if (lDataColumn.ColumnName == JABOCNT.ColumnName)
                {
                    lDataColumn.Caption = "자보";
                }
                else if (lDataColumn.ColumnName == SANJAECNT.ColumnName)
                {
                    lDataColumn.Caption = "산재";
                }
                else if (lDataColumn.ColumnName == JAEHECNT.ColumnName)
                {
                    lDataColumn.Caption = "재해";
                }
                else if (lDataColumn.ColumnName == ILBANCNT.ColumnName)
                {
                    lDataColumn.Caption = "일반";
                }
                else if (lDataColumn.ColumnName == CNTSUM.ColumnName)
                {
                    lDataColumn.Caption = "계";
                }
                else if (lDataColumn.ColumnName == RECVBOHUM.ColumnName)
                {
                    lDataColumn.Caption = "보험";
                }
                else if (lDataColumn.ColumnName == RECVBOHO.ColumnName)
                {
                    lDataColumn.Caption = "보호";
                }
                else if (lDataColumn.ColumnName == RECVJABO.ColumnName)
                {
                    lDataColumn.Caption = "자보";
                }
                else if (lDataColumn.ColumnName == RECVSANJAE.ColumnName)
                {
                    lDataColumn.Caption = "산재";
                }
                else if (lDataColumn.ColumnName == RECVJAEHE.ColumnName)
                {
                    lDataColumn.Caption = "재해";
                }
                else if (lDataColumn.ColumnName == RECVILBAN.ColumnName)
                {
                    lDataColumn.Caption = "일반";
                }
                else if (lDataColumn.ColumnName == RECVSUM.ColumnName)
                {
                    lDataColumn.Caption = "계";
                }
                else
                {
                    lDataColumn.Caption = "";
                }
            }
        }

        /// <summary>
        /// Returns true at the first row whose cell in aField matches and false for an empty table.
        /// A name that is not a column of the table makes the row indexer throw.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // Only the cell text is trimmed, not aValue, and the comparison is exact and
                // case-sensitive. A MONTH cell of " 03" matches "03" but not "3" or " 03". A
                // DBNull cell turns into an empty string, so aValue "" matches it. Numeric cells
                // are turned into text using the current culture's format.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
