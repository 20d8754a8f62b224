/*
 * Defines the layout of a report table named "PATIENT": twenty-five static column descriptors, one
 * String day column followed by Int32 count columns and Double amount columns. One constructor
 * builds a fresh table inside the caller's DataSet and adds every column. The other two adopt a
 * table already in the DataSet, but only when its name matches. SetColsCaption then labels columns
 * by name and IsExistRowValue scans rows for a value; both read m_DataTable, so they need a
 * constructor that actually assigned it.
 */
using System;
using System.Data;

namespace NorlaDor.YSR.FStatSearchCls
{
	/// <summary>
	/// m_DataTable and the SetColsCaption hook come from UBDataTableInfo; this class supplies the
	/// column set and captions for one table.
	/// </summary>
	public class IncomeMonthTaxInfoList : NorlaDor.YSR.YSRComClass.UBDataTableInfo
	{
		#region "정의 및 선언"
		/// <summary>
		/// This name is given to the table the first constructor creates, and the other
		/// constructors require it before adopting a table. It is a public static field that is not
		/// readonly, so reassigning it changes the name for every later instance.
		/// </summary>
		public static string TableName						= "PATIENT";
		/// <summary>
		/// Each descriptor pairs a column name with a type-name string that SetColInfo passes to
		/// Type.GetType. The names used here are core types, such as "System.String", which
		/// Type.GetType resolves without an assembly qualifier.
		/// </summary>
		public static NorlaDor.YSR.YSRComClass.UBColumnInfo DAY					= new NorlaDor.YSR.YSRComClass.UBColumnInfo("DAY",					"System.String",	true);
        /// <summary>
        /// The six CNT descriptors starting here are Int32; every descriptor after them is Double.
        /// </summary>
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHUMCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHUMCNT", "System.Int32", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHOCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHOCNT", "System.Int32", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo JABOCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JABOCNT", "System.Int32", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo SANJAECNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SANJAECNT", "System.Int32", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo JAEHECNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JAEHECNT", "System.Int32", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo ILBANCNT = new NorlaDor.YSR.YSRComClass.UBColumnInfo("ILBANCNT", "System.Int32", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHUMCHUNGGU = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHUMCHUNGGU", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHUMBONGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHUMBONGY", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHUMBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHUMBONNGY", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHUMTOTJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHUMTOTJINRYOBI", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHOCHUNGGU = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHOCHUNGGU", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHOBONGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHOBONGY", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHOBONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHOBONNGY", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BOHOTOTJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BOHOTOTJINRYOBI", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo JABOTOTJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JABOTOTJINRYOBI", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo SANJAETOTJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SANJAETOTJINRYOBI", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo JAEHETOTJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JAEHETOTJINRYOBI", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo ILBANRECV = new NorlaDor.YSR.YSRComClass.UBColumnInfo("ILBANRECV", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo CHUNGGU = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CHUNGGU", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BONGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BONGY", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo BONNGY = new NorlaDor.YSR.YSRComClass.UBColumnInfo("BONNGY", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo TOTJINRYOBI = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TOTJINRYOBI", "System.Double", true);
        /// <summary>
        /// CHA and SUMCHA have no branch in SetColsCaption, so their caption ends up as an empty
        /// string.
        /// </summary>
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo CHA = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CHA", "System.Double", true);
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo SUMCHA = new NorlaDor.YSR.YSRComClass.UBColumnInfo("SUMCHA", "System.Double", true);
		#endregion
		
		#region "함수정의"
		public IncomeMonthTaxInfoList(System.Data.DataSet	    aDataSet)
		{
			// A null DataSet leaves m_DataTable unassigned, and later calls that touch it will
			// fail.
			if (aDataSet != null)
			{
				m_DataTable = new DataTable(TableName);
				// DataSet.Tables.Add throws DuplicateNameException if the DataSet already holds a
				// table with this name. So a DataSet can host only one table built through this
				// constructor.
				aDataSet.Tables.Add(m_DataTable);
				if (m_DataTable != null)
					SetColInfo();
			}
		}
		
		/// <summary>
		/// Adopts an existing table without calling SetColInfo, so its columns are taken as they
		/// are.
		/// </summary>
		public IncomeMonthTaxInfoList(DataSet aDataSet, int aIndex)
		{
			// Tables[aIndex] throws when the index is out of range. A table with another name is
			// silently rejected, leaving m_DataTable unset.
			if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
				m_DataTable = aDataSet.Tables[aIndex];
		}
		
		public IncomeMonthTaxInfoList(DataSet aDataSet, string aTableName)
		{
			// The name indexer returns null when no table matches, so the TableName access then
			// throws. The indexer can also match a name differing only in case; for example, a
			// table named "patient" is found, then rejected by the case-sensitive == check.
			if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
				m_DataTable = aDataSet.Tables[aTableName];
		}
		
		private void SetColInfo()
		{
			// The order of these Add calls fixes column ordinals: DAY is 0, the count columns
			// follow, and SUMCHA is 24. Code that reads cells by index depends on this order.
			m_DataTable.Columns.Add(DAY.ColumnName,						System.Type.GetType(DAY.DataType));
            m_DataTable.Columns.Add(BOHUMCNT.ColumnName, System.Type.GetType(BOHUMCNT.DataType));
            m_DataTable.Columns.Add(BOHOCNT.ColumnName, System.Type.GetType(BOHOCNT.DataType));
            m_DataTable.Columns.Add(JABOCNT.ColumnName, System.Type.GetType(JABOCNT.DataType));
            m_DataTable.Columns.Add(SANJAECNT.ColumnName, System.Type.GetType(SANJAECNT.DataType));
            m_DataTable.Columns.Add(JAEHECNT.ColumnName, System.Type.GetType(JAEHECNT.DataType));
            m_DataTable.Columns.Add(ILBANCNT.ColumnName, System.Type.GetType(ILBANCNT.DataType));
            m_DataTable.Columns.Add(BOHUMCHUNGGU.ColumnName, System.Type.GetType(BOHUMCHUNGGU.DataType));
            m_DataTable.Columns.Add(BOHUMBONGY.ColumnName, System.Type.GetType(BOHUMBONGY.DataType));
            m_DataTable.Columns.Add(BOHUMBONNGY.ColumnName, System.Type.GetType(BOHUMBONNGY.DataType));
            m_DataTable.Columns.Add(BOHUMTOTJINRYOBI.ColumnName, System.Type.GetType(BOHUMTOTJINRYOBI.DataType));
            m_DataTable.Columns.Add(BOHOCHUNGGU.ColumnName, System.Type.GetType(BOHOCHUNGGU.DataType));
            m_DataTable.Columns.Add(BOHOBONGY.ColumnName, System.Type.GetType(BOHOBONGY.DataType));
            m_DataTable.Columns.Add(BOHOBONNGY.ColumnName, System.Type.GetType(BOHOBONNGY.DataType));
            m_DataTable.Columns.Add(BOHOTOTJINRYOBI.ColumnName, System.Type.GetType(BOHOTOTJINRYOBI.DataType));
            m_DataTable.Columns.Add(JABOTOTJINRYOBI.ColumnName, System.Type.GetType(JABOTOTJINRYOBI.DataType));
            m_DataTable.Columns.Add(SANJAETOTJINRYOBI.ColumnName, System.Type.GetType(SANJAETOTJINRYOBI.DataType));
            m_DataTable.Columns.Add(JAEHETOTJINRYOBI.ColumnName, System.Type.GetType(JAEHETOTJINRYOBI.DataType));
            m_DataTable.Columns.Add(ILBANRECV.ColumnName, System.Type.GetType(ILBANRECV.DataType));
            m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
            m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
            m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
            m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
            m_DataTable.Columns.Add(CHA.ColumnName, System.Type.GetType(CHA.DataType));
            m_DataTable.Columns.Add(SUMCHA.ColumnName, System.Type.GetType(SUMCHA.DataType));
		}
		
		/// <summary>
		/// Assigns captions by matching each column's name, so it works on an adopted table whose
		/// columns are in a different order or include extra columns.
		/// </summary>
		public override void SetColsCaption()
		{
			int i;
			for (i = 0; i < m_DataTable.Columns.Count; i++)
			{
				DataColumn aCol = m_DataTable.Columns[i];
				// Several amount columns share identical caption text, so a caption alone does not
				// identify a column. Any column without a matching branch gets an empty caption.
				if (aCol.ColumnName == DAY.ColumnName)						{aCol.Caption	= "일자"; }
                else if (aCol.ColumnName == BOHUMCNT.ColumnName) { aCol.Caption = "보험"; }
                else if (aCol.ColumnName == BOHOCNT.ColumnName) { aCol.Caption = "보호"; }
                else if (aCol.ColumnName == JABOCNT.ColumnName) { aCol.Caption = "자보"; }
                else if (aCol.ColumnName == SANJAECNT.ColumnName) { aCol.Caption = "산재"; }
                else if (aCol.ColumnName == JAEHECNT.ColumnName) { aCol.Caption = "재해"; }
                else if (aCol.ColumnName == ILBANCNT.ColumnName) { aCol.Caption = "일반"; }
                else if (aCol.ColumnName == BOHUMCHUNGGU.ColumnName) { aCol.Caption = "청구액"; }
                else if (aCol.ColumnName == BOHUMBONGY.ColumnName) { aCol.Caption = "본인부담금"; }
                else if (aCol.ColumnName == BOHUMBONNGY.ColumnName) { aCol.Caption = "비급여"; }
                else if (aCol.ColumnName == BOHUMTOTJINRYOBI.ColumnName) { aCol.Caption = "총진료비"; }
                else if (aCol.ColumnName == BOHOCHUNGGU.ColumnName) { aCol.Caption = "청구액"; }
                else if (aCol.ColumnName == BOHOBONGY.ColumnName) { aCol.Caption = "본인부담금"; }
                else if (aCol.ColumnName == BOHOBONNGY.ColumnName) { aCol.Caption = "비급여"; }
                else if (aCol.ColumnName == BOHOTOTJINRYOBI.ColumnName) { aCol.Caption = "총진료비"; }
                else if (aCol.ColumnName == JABOTOTJINRYOBI.ColumnName) { aCol.Caption = "총진료비"; }
                else if (aCol.ColumnName == SANJAETOTJINRYOBI.ColumnName) {aCol.Caption = "총진료비"; }
                else if (aCol.ColumnName == ILBANRECV.ColumnName) { aCol.Caption = "영수액"; }
                else if (aCol.ColumnName == CHUNGGU.ColumnName) { aCol.Caption = "청구액"; }
                else if (aCol.ColumnName == BONGY.ColumnName) { aCol.Caption = "본인부담금"; }
                else if (aCol.ColumnName == BONNGY.ColumnName) { aCol.Caption = "비급여"; }
                else if (aCol.ColumnName == TOTJINRYOBI.ColumnName) { aCol.Caption = "총진료비"; }
                else
                    aCol.Caption	= "";
			}
		}
		
		//특정 Row에 대한 Column Value가 있다면 TRUE,없으면 FALSE
		public bool IsExistRowValue(string aField, string aValue)
		{
			// Linear scan over every row; it stops at the first match.
			int i;
			for (i = 0; i < m_DataTable.Rows.Count; i++)
			{
				// The cell is converted with ToString and trimmed, but aValue is not. A stored
				// "A01 " matches "A01", while an argument of " A01" never matches. DBNull converts
				// to an empty string, so an empty aValue matches null cells. The indexer throws
				// ArgumentException when aField is not a column, and the comparison is ordinal and
				// case-sensitive.
				if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
					return true;
			}
			// An empty table returns false here.
			return false;
		}
		#endregion
	}
}
