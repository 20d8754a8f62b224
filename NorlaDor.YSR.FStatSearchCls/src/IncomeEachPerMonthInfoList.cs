/*
 * Builds and reads a monthly income statistics table inside a DataSet. The first constructor
 * creates a table named TableName, adds it to the DataSet and lays out its columns, while the
 * other two only attach to an existing table of that name. SetColInfo takes the column set and
 * order from an INI value keyed by the search condition's StatId, and falls back to all fourteen
 * columns when that value is empty. The static UBColumnInfo fields supply every column name and
 * type name that the methods match against. SetColsCaption then gives each present column a Korean
 * grid header, and IsExistRowValue scans rows for a value.
 */
using System;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    #region View FS_STATSEARCH 에 대한 자료
    /// <summary>   View FS_STATSEARCH 에 대한 자료
    /// </summary>
    /// <remarks>   IncomeEachPerMonthInfoList 정의
    ///     <list type="bullet">
    ///     <item>
    ///         <description>    SetColInfo   : Column 생성</description>
    ///     </item>
    ///     <item>
    ///         <description>    SetColsCaption : Column Caption 설정 </description>
    ///     </item>
    ///     <item>
    ///         <description>    IsExistRowValue : 같은 Row 값 존재여부</description>
    ///     </item>
    ///     </list>
    /// </remarks>
    public class IncomeEachPerMonthInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Search condition; only its StatId is read here, to build the INI key in SetColInfo.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column layout from; every constructor
        /// sets it.
        /// </summary>
        public string m_IniFile = string.Empty;
        #region 생성자
        /// <summary> 생성자
        /// </summary>
        public IncomeEachPerMonthInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, String _IniFile)
        {
            // Both fields are stored before SetColInfo runs, because it reads m_Condi.StatId and
            // m_IniFile.
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if ( aDataSet != null )
            {
                // The table is added to the DataSet before its columns are defined;
                // DataTableCollection.Add throws DuplicateNameException if the DataSet already
                // holds a table with this name.
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                    SetColInfo();
            }
        }

        /// <summary> 생성자
        /// </summary>
        public IncomeEachPerMonthInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, String _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            // Attaches only when the table at aIndex is named exactly TableName; otherwise this
            // constructor does not assign m_DataTable and sets up no columns. An out-of-range
            // aIndex throws from the Tables indexer.
            if ( aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName )
                m_DataTable = aDataSet.Tables[aIndex];
        }

        /// <summary> 생성자
        /// </summary>
        public IncomeEachPerMonthInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, String _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            // Same name rule as above. The DataTableCollection string indexer returns null for a
            // name it cannot find, so reading TableName then throws NullReferenceException.
            if ( aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName )
                m_DataTable = aDataSet.Tables[aTableName];
        }
        #endregion

        #region SetColInfo : 컬럼 정의
        /// <summary> SetColInfo : 컬럼 정의
        /// </summary>		
        private void SetColInfo()
        {
            StringBuilder sb = new StringBuilder(512);
            string ColPosition = string.Empty;
            string aCol = string.Empty;
            int SpacePos = -1;
            bool flag = false;
            // Reads section OneGrid, key StatId followed by _POSITION, into a 512-character buffer
            // with an empty default. The value is a space-separated list of column names in
            // display order.
            YSR.YSRComClass.CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 512, m_IniFile);			
			ColPosition = sb.ToString();
			// Each pass cuts off one token. For "MONTH CHO  PACNT", SpacePos is 5, aCol is MONTH,
			// and Remove plus Trim leave "CHO  PACNT". The next pass takes CHO, and the last finds
			// no space, takes PACNT and empties the string, which ends the loop.
			while (ColPosition!= "")
			{
				SpacePos = ColPosition.IndexOf(" ",0,ColPosition.Length);
				if ( SpacePos != -1)
				{
					aCol = ColPosition.Substring(0, SpacePos);
					// Trim drops the separator and any extra spaces, so a run of spaces between
					// names yields no empty token.
					ColPosition = ColPosition.Remove(0,SpacePos).Trim();
				}
				else
				{
					aCol = ColPosition;
					ColPosition = "";
				}

                // A token that matches no known column name is skipped. A name listed twice makes
                // Columns.Add throw DuplicateNameException.
                if (MONTH.ColumnName == aCol)
                    m_DataTable.Columns.Add(MONTH.ColumnName, Type.GetType(MONTH.DataType));
                else if (CHO.ColumnName == aCol)
                    m_DataTable.Columns.Add(CHO.ColumnName, Type.GetType(CHO.DataType));
                else if (JAE.ColumnName == aCol)
                    m_DataTable.Columns.Add(JAE.ColumnName, Type.GetType(JAE.DataType));
                else if (PACNT.ColumnName == aCol)
                    m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
                else if (TOTPRICE.ColumnName == aCol)
                    m_DataTable.Columns.Add(TOTPRICE.ColumnName, Type.GetType(TOTPRICE.DataType));
                else if (TOTJINRYOBI.ColumnName == aCol)
                    m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                else if (CHUNGGU.ColumnName == aCol)
                    m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
                else if (RECVMONEY.ColumnName == aCol)
                    m_DataTable.Columns.Add(RECVMONEY.ColumnName, Type.GetType(RECVMONEY.DataType));
                else if (BONGY.ColumnName == aCol)
                    m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                else if (BONNGY.ColumnName == aCol)
                    m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                else if (PERJINRYOBI.ColumnName == aCol)
                    m_DataTable.Columns.Add(PERJINRYOBI.ColumnName, Type.GetType(PERJINRYOBI.DataType));
                else if (TOTTAXJINRYOBI.ColumnName == aCol)
                    m_DataTable.Columns.Add(TOTTAXJINRYOBI.ColumnName, Type.GetType(TOTTAXJINRYOBI.DataType));
                else if (TAXBILL.ColumnName == aCol)
                    m_DataTable.Columns.Add(TAXBILL.ColumnName, Type.GetType(TAXBILL.DataType));
                else if (TAXCARD.ColumnName == aCol)
                    m_DataTable.Columns.Add(TAXCARD.ColumnName, Type.GetType(TAXCARD.DataType));

                // Set after any token, matched or not, so the full default layout below is used
                // only when the INI value is empty.
                flag = true;
			}            
            if (flag == false)
            {
                // Default layout: all fourteen columns in a fixed order, used when no position
                // list was read.
                m_DataTable.Columns.Add(MONTH.ColumnName, Type.GetType(MONTH.DataType));
                m_DataTable.Columns.Add(CHO.ColumnName, Type.GetType(CHO.DataType));
                m_DataTable.Columns.Add(JAE.ColumnName, Type.GetType(JAE.DataType));
                m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
                m_DataTable.Columns.Add(TOTPRICE.ColumnName, Type.GetType(TOTPRICE.DataType));
                m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
                m_DataTable.Columns.Add(RECVMONEY.ColumnName, Type.GetType(RECVMONEY.DataType));
                m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                m_DataTable.Columns.Add(PERJINRYOBI.ColumnName, Type.GetType(PERJINRYOBI.DataType));
                m_DataTable.Columns.Add(TOTTAXJINRYOBI.ColumnName, Type.GetType(TOTTAXJINRYOBI.DataType));
                m_DataTable.Columns.Add(TAXBILL.ColumnName, Type.GetType(TAXBILL.DataType));
                m_DataTable.Columns.Add(TAXCARD.ColumnName, Type.GetType(TAXCARD.DataType));
            }
        }
        #endregion

        #region SetColsCaption : 그리드 Header 텍스트 설정
        /// <summary> 그리드 Header 텍스트 설정
        /// </summary>		
        public override void SetColsCaption() 
        {
            int i;

            // Captions are set only for columns actually in the table, so a layout chosen by the
            // INI list gets headers only for its own columns. Any column name not listed below
            // gets an empty caption.
            for ( i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dataColumn = m_DataTable.Columns[i];
                if (dataColumn.ColumnName == MONTH.ColumnName)
                    dataColumn.Caption = "월별";
                else if (dataColumn.ColumnName == TOTPRICE.ColumnName)
                    dataColumn.Caption = "총진료비";
                else if (dataColumn.ColumnName == TOTJINRYOBI.ColumnName)
                    dataColumn.Caption = "급여총액";
                else if (dataColumn.ColumnName == RECVMONEY.ColumnName)
                    dataColumn.Caption = "진료수납액";
                else if (dataColumn.ColumnName == BONGY.ColumnName)
                    dataColumn.Caption = "본인부담금";
                else if (dataColumn.ColumnName == BONNGY.ColumnName)
                    dataColumn.Caption = "비급여";
                else if (dataColumn.ColumnName == CHO.ColumnName)
                    dataColumn.Caption = "초진수";
                else if (dataColumn.ColumnName == JAE.ColumnName)
                    dataColumn.Caption = "재진수";
                else if (dataColumn.ColumnName == PACNT.ColumnName)
                    dataColumn.Caption = "인원계";
                else if (dataColumn.ColumnName == PERJINRYOBI.ColumnName)
                    dataColumn.Caption = "방문당진료비";
                else if (dataColumn.ColumnName == CHUNGGU.ColumnName)
                    dataColumn.Caption = "청구액";
                else if (dataColumn.ColumnName == TOTTAXJINRYOBI.ColumnName)
                    dataColumn.Caption = "과세총액";
                else if (dataColumn.ColumnName == TAXBILL.ColumnName)
                    dataColumn.Caption = "과세현금수납액";
                else if (dataColumn.ColumnName == TAXCARD.ColumnName)
                    dataColumn.Caption = "과세카드수납액";
                else 
                    dataColumn.Caption = "";
            }
        }
        #endregion  

        #region IsExistRowValue
        /// <summary> 같은 Row 값이 존재여부
        /// </summary>
        /// <param name="aField">비교할 Column</param>
        /// <param name="aValue">비교할 값</param>	
        /// <returns>있으면 true, 없으면 false</returns>
        public bool IsExistRowValue(string aField, string aValue)
        {
            int aPos;

            for (aPos = 0; aPos < m_DataTable.Rows.Count; aPos++)
            {
                // The cell is converted with ToString and trimmed, but aValue is not. A cell
                // holding " 03 " therefore matches "03", a DBNull cell matches an empty aValue,
                // and an aValue with surrounding spaces never matches. An unknown aField throws
                // from the DataRow indexer. The method returns at the first match.
                if (m_DataTable.Rows[aPos][aField].ToString().Trim() == aValue )
                    return true;
            }

            return false;
        }
        #endregion  

        #region 자료의 Column 정보
        /// <summary>
        /// Table name used both to create the table and to check an existing one in the other two
        /// constructors.
        /// </summary>
        public static string        TableName = "PATIENT";
        /// <summary>
        /// Each column info pairs a column name with a type name that SetColInfo passes to
        /// Type.GetType. MONTH is the only String column; CHO, JAE and PACNT are Int32, and the
        /// rest are Double.
        /// </summary>
        public static UBColumnInfo  MONTH = new UBColumnInfo("MONTH", "System.String", true);
        public static UBColumnInfo  TOTPRICE = new UBColumnInfo("TOTPRICE", "System.Double", true);
        public static UBColumnInfo  TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo  RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double", true);
        public static UBColumnInfo  BONGY = new UBColumnInfo("BONGY", "System.Double", true);
        public static UBColumnInfo  BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
        public static UBColumnInfo  CHO = new UBColumnInfo("CHO", "System.Int32", true);        
        public static UBColumnInfo  JAE = new UBColumnInfo("JAE", "System.Int32", true);
        public static UBColumnInfo  PACNT = new UBColumnInfo("PACNT", "System.Int32", true);
        public static UBColumnInfo  PERJINRYOBI = new UBColumnInfo("PERJINRYOBI", "System.Double", true);
        public static UBColumnInfo  CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
        public static UBColumnInfo  TOTTAXJINRYOBI = new UBColumnInfo("TOTTAXJINRYOBI", "System.Double", true);        
        public static UBColumnInfo  TAXBILL = new UBColumnInfo("TAXBILL", "System.Double", true);
        public static UBColumnInfo  TAXCARD = new UBColumnInfo("TAXCARD", "System.Double", true);
        #endregion
    }
    #endregion
}
