/*
 * Defines and wraps a DataTable named PATIENT, holding a text column followed by six numbered
 * pairs of numeric columns. One constructor builds the table inside a given DataSet and lays down
 * its columns; the other two attach to a table already in the set, checking only its name.
 * SetColsCaption labels the columns for display, and IsExistRowValue scans rows for a matching
 * cell, so both need a table to have been attached first.
 */
using System;
using System.Data;

using NorlaDor.YSR.YSRComClass;

using NorlaDor.YSR.YSRPrint;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class IncomeUdeptSumInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Shared by every instance; the attaching constructors accept a table only when its name
        /// equals this value.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Each descriptor supplies the column name and the type name that SetColInfo resolves
        /// through Type.GetType; the pairs TOTJINRYOBI and BONNGY 1 to 6 differ only in their
        /// suffix.
        /// </summary>
        public static UBColumnInfo ITEM = new UBColumnInfo("ITEM", "System.String", true);

        public static UBColumnInfo TOTJINRYOBI1 = new UBColumnInfo("TOTJINRYOBI1", "System.Double", true);

        public static UBColumnInfo BONNGY1 = new UBColumnInfo("BONNGY1", "System.Double", true);

        public static UBColumnInfo TOTJINRYOBI2 = new UBColumnInfo("TOTJINRYOBI2", "System.Double", true);

        public static UBColumnInfo BONNGY2 = new UBColumnInfo("BONNGY2", "System.Double", true);

        public static UBColumnInfo TOTJINRYOBI3 = new UBColumnInfo("TOTJINRYOBI3", "System.Double", true);

        public static UBColumnInfo BONNGY3 = new UBColumnInfo("BONNGY3", "System.Double", true);

        public static UBColumnInfo TOTJINRYOBI4 = new UBColumnInfo("TOTJINRYOBI4", "System.Double", true);

        public static UBColumnInfo BONNGY4 = new UBColumnInfo("BONNGY4", "System.Double", true);

        public static UBColumnInfo TOTJINRYOBI5 = new UBColumnInfo("TOTJINRYOBI5", "System.Double", true);

        public static UBColumnInfo BONNGY5 = new UBColumnInfo("BONNGY5", "System.Double", true);

        public static UBColumnInfo TOTJINRYOBI6 = new UBColumnInfo("TOTJINRYOBI6", "System.Double", true);

        public static UBColumnInfo BONNGY6 = new UBColumnInfo("BONNGY6", "System.Double", true);

        /// <summary>
        /// Adds the new table to aDataSet before creating its columns, so the set owns it; a second
        /// instance on the same set fails at Add because a table named PATIENT is already there.
        /// When aDataSet is null nothing is created.
        /// </summary>
        public IncomeUdeptSumInfoList(DataSet aDataSet)
        {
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
        /// Reuses the table at aIndex only if it is named PATIENT; otherwise this constructor
        /// assigns no table. aIndex must be within the set's table count.
        /// </summary>
        public IncomeUdeptSumInfoList(DataSet aDataSet, int aIndex)
        {
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Looks the table up by aTableName, which must exist in the set, because a missing name
        /// yields no table whose TableName could be read.
        /// </summary>
        public IncomeUdeptSumInfoList(DataSet aDataSet, string aTableName)
        {
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }



        /// <summary>
        /// Column order is fixed: ITEM first, then TOTJINRYOBI and BONNGY alternating for 1 through
        /// 6, giving 13 columns in all.
        /// </summary>
        private void SetColInfo()
        {
            m_DataTable.Columns.Add(ITEM.ColumnName, Type.GetType(ITEM.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI1.ColumnName, Type.GetType(TOTJINRYOBI1.DataType));
            m_DataTable.Columns.Add(BONNGY1.ColumnName, Type.GetType(BONNGY1.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI2.ColumnName, Type.GetType(TOTJINRYOBI2.DataType));
            m_DataTable.Columns.Add(BONNGY2.ColumnName, Type.GetType(BONNGY2.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI3.ColumnName, Type.GetType(TOTJINRYOBI3.DataType));
            m_DataTable.Columns.Add(BONNGY3.ColumnName, Type.GetType(BONNGY3.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI4.ColumnName, Type.GetType(TOTJINRYOBI4.DataType));
            m_DataTable.Columns.Add(BONNGY4.ColumnName, Type.GetType(BONNGY4.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI5.ColumnName, Type.GetType(TOTJINRYOBI5.DataType));
            m_DataTable.Columns.Add(BONNGY5.ColumnName, Type.GetType(BONNGY5.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI6.ColumnName, Type.GetType(TOTJINRYOBI6.DataType));
            m_DataTable.Columns.Add(BONNGY6.ColumnName, Type.GetType(BONNGY6.DataType));
        }

        /// <summary>
        /// Matches each column by name rather than position, so it also labels an attached table
        /// whatever its column order; both columns of every numbered pair get the same two
        /// captions, and any column not listed here gets an empty caption.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aColumn = m_DataTable.Columns[i];
                if (aColumn.ColumnName == ITEM.ColumnName) { aColumn.Caption = "진료과"; }
                else if (aColumn.ColumnName == TOTJINRYOBI1.ColumnName) { aColumn.Caption = "총진료비"; }
                else if (aColumn.ColumnName == BONNGY1.ColumnName) { aColumn.Caption = "비급여"; }
                else if (aColumn.ColumnName == TOTJINRYOBI2.ColumnName) { aColumn.Caption = "총진료비"; }
                else if (aColumn.ColumnName == BONNGY2.ColumnName) { aColumn.Caption = "비급여"; }
                else if (aColumn.ColumnName == TOTJINRYOBI3.ColumnName) { aColumn.Caption = "총진료비"; }
                else if (aColumn.ColumnName == BONNGY3.ColumnName) { aColumn.Caption = "비급여"; }
                else if (aColumn.ColumnName == TOTJINRYOBI4.ColumnName) { aColumn.Caption = "총진료비"; }
                else if (aColumn.ColumnName == BONNGY4.ColumnName) { aColumn.Caption = "비급여"; }
                else if (aColumn.ColumnName == TOTJINRYOBI5.ColumnName) { aColumn.Caption = "총진료비"; }
                else if (aColumn.ColumnName == BONNGY5.ColumnName) { aColumn.Caption = "비급여"; }
                else if (aColumn.ColumnName == TOTJINRYOBI6.ColumnName) { aColumn.Caption = "총진료비"; }
                else if (aColumn.ColumnName == BONNGY6.ColumnName) { aColumn.Caption = "비급여"; }
                else { aColumn.Caption = ""; }
            }
        }

        /// <summary>
        /// Returns at the first row whose aField cell, converted to text and trimmed, equals aValue
        /// exactly and case-sensitively; for example a cell " X " matches "X" but not "x". aField
        /// must name a column of the table, and an empty table gives false.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
