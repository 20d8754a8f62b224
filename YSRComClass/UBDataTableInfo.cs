/*
 * Wraps a DataTable for result tables and gives row access through UBDataRowInfo, which reads and
 * writes one cell by the ColumnName of a UBColumnInfo. Values pass as strings both ways: a read
 * turns any cell into text, DBNull included, and a write turns empty text into DBNull for
 * non-string columns.
 */
using System;
using System.Data;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>형식이 있는 DataTable의 열 정보 (열 이름, .NET 형식 이름)</summary>
    public class UBColumnInfo
    {
        private string m_ColumnName;
        private string m_DataType;
        private bool m_Visible;

        public UBColumnInfo(string aColumnName, string aDataType, bool aVisible)
        {
            m_ColumnName = aColumnName;
            m_DataType = aDataType;
            m_Visible = aVisible;
        }

        public string ColumnName { get { return m_ColumnName; } }

        public string DataType { get { return m_DataType; } }
    }

    /// <summary>통계 결과 표(InfoList)의 바탕: DataTable 하나를 감싼다</summary>
    public class UBDataTableInfo
    {
        /// <summary>
        /// This class never assigns it. GetItem and NewRow dereference it, so it must be set before
        /// they are called; Count alone treats null as zero rows.
        /// </summary>
        protected DataTable m_DataTable;

        public DataTable DataTable { get { return m_DataTable; } }

        public int Count { get { return m_DataTable == null ? 0 : m_DataTable.Rows.Count; } }

        /// <summary>열 제목(Caption)을 정한다. 표마다 다시 쓴다.</summary>
        public virtual void SetColsCaption()
        {
        }

        public UBDataRowInfo GetItem(int aIndex)
        {
            return new UBDataRowInfo(m_DataTable.Rows[aIndex]);
        }

        public DataRow NewRow()
        {
            return m_DataTable.NewRow();
        }
    }

    /// <summary>DataRow 하나를 열 정보로 읽고 쓴다</summary>
    public class UBDataRowInfo
    {
        private DataRow m_DataRow;

        public UBDataRowInfo(DataRow aDataRow)
        {
            m_DataRow = aDataRow;
        }

        public string GetValue(UBColumnInfo aColumn)
        {
            return Convert.ToString(m_DataRow[aColumn.ColumnName]);
        }

        public void SetValue(UBColumnInfo aColumn, string aValue)
        {
            DataColumn col = m_DataRow.Table.Columns[aColumn.ColumnName];
            // Empty or null text cannot go into a typed column such as a number or date, so it is
            // stored as DBNull. String columns keep the text as given.
            if (col.DataType != typeof(string) && string.IsNullOrEmpty(aValue))
                m_DataRow[col] = DBNull.Value;
            else
                m_DataRow[col] = aValue;
        }
    }
}
