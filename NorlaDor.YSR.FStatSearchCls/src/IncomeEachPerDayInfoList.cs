/*
 * Builds a DataTable named PATIENT that holds one row of income statistics per day, and sets
 * captions on its columns. The class derives from UBDataTableInfo and describes each column with a
 * static UBColumnInfo. The first constructor creates a new table, adds it to the DataSet and picks
 * its columns from an INI entry keyed by the search condition's StatId. If that entry is empty, it
 * adds a fixed set of all seventeen columns instead. The other two constructors adopt an existing
 * table, but only when its name matches. SetColsCaption and IsExistRowValue then work on whichever
 * table was set up.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
	//수납일별 수입현황(합계)
    public class IncomeEachPerDayInfoList : UBDataTableInfo
    {
        /// <summary>
        /// The second and third constructors compare against this name, so a table stored under any
        /// other name is not adopted.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Each descriptor pairs a column name with a type name string, which System.Type.GetType
        /// resolves when the column is added, so the string must be a full type name such as
        /// "System.Double". DAY is a string, CHO, JAE and PACNT are Int32 counts, and the rest are
        /// Double amounts.
        /// </summary>
        public static UBColumnInfo DAY = new UBColumnInfo("DAY", "System.String", true);		//일자
        public static UBColumnInfo TOTPRICE = new UBColumnInfo("TOTPRICE", "System.Double", true);	//총진료비
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);	//급여총액
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);	//청구액
        public static UBColumnInfo RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double", true);//진료수납액    	
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double", true);	//본인부담금
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);    //비급여
        public static UBColumnInfo CHO = new UBColumnInfo("CHO", "System.Int32", true);	//초진수
        public static UBColumnInfo JAE = new UBColumnInfo("JAE", "System.Int32", true);	//재진수
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32", true);	//인원계
        public static UBColumnInfo PERJINRYOBI = new UBColumnInfo("PERJINRYOBI", "System.Double", true);//방문당진료비
        public static UBColumnInfo PERCHUNGGU = new UBColumnInfo("PERCHUNGGU", "System.Double", true);	//방문당청구액
        public static UBColumnInfo BILLAMT = new UBColumnInfo("BILLAMT", "System.Double", true);	//현금수납액    	
        public static UBColumnInfo CARDAMT = new UBColumnInfo("CARDAMT", "System.Double", true);	//카드수납액        
        public static UBColumnInfo TOTTAXJINRYOBI = new UBColumnInfo("TOTTAXJINRYOBI", "System.Double", true);	//과세총액
        public static UBColumnInfo TAXBILL = new UBColumnInfo("TAXBILL", "System.Double", true);	//과세현금수납액  
        public static UBColumnInfo TAXCARD = new UBColumnInfo("TAXCARD", "System.Double", true);	//과세카드수납액  

        
        /// <summary>
        /// Only StatId is read here, to build the INI key. It must be non-null whenever the first
        /// constructor gets a DataSet, or SetColInfo throws.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        
        /// <summary>
        /// The INI file path that SetColInfo reads the column layout from.
        /// </summary>
        public string m_IniFile = String.Empty;
        

        /// <summary>
        /// Creates a fresh PATIENT table and builds its columns. If the DataSet already holds a
        /// table named PATIENT, DataTableCollection.Add throws DuplicateNameException. With a null
        /// DataSet, no table is created here.
        /// </summary>
        public IncomeEachPerDayInfoList(System.Data.DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
        	m_Condi = aCondi;
        	this.m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                this.m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(this.m_DataTable);
                if (this.m_DataTable != null)
                {
                    this.SetColInfo();
                }
            }
        }
        /// <summary>
        /// Adopts the table at aIndex without changing its columns, so its existing schema is kept.
        /// An index out of range throws.
        /// </summary>
        public IncomeEachPerDayInfoList(System.Data.DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
        	m_Condi = aCondi;
        	this.m_IniFile = _IniFile;
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                this.m_DataTable = aDataSet.Tables[aIndex];
            }
        }
        /// <summary>
        /// Adopts the named table as it is. If no table has that name, the indexer returns null and
        /// reading TableName throws NullReferenceException.
        /// </summary>
        public IncomeEachPerDayInfoList(System.Data.DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
        	m_Condi = aCondi;
        	this.m_IniFile = _IniFile;
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                this.m_DataTable = aDataSet.Tables[aTableName];
            }
        }
        /// <summary>
        /// Adds columns either in the order listed in the INI entry or, if the entry is empty, in a
        /// fixed order. Column order therefore follows the configured layout.
        /// </summary>
        private void SetColInfo()
        {
        	
        	// The buffer's capacity is passed as its size, so the entry is read into at most 512
        	// characters.
        	StringBuilder RetVal1 = new StringBuilder(512);
        	string oColCaption = String.Empty, sThisColName = String.Empty;        	
        	int oPos1 = -1;
        	
        	bool WasExistGridInfo = false;
        	
        	// Reads section "OneGrid" with a key such as "7_POSITION" for StatId 7. The default ""
        	// leaves the loop below skipped when the key is absent.
        	CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", RetVal1, RetVal1.Capacity, m_IniFile);
        	oColCaption = RetVal1.ToString();
        	// Takes one space-separated token per pass. For "DAY CHO  TOTPRICE", the first pass
        	// takes "DAY" and trims the rest to "CHO  TOTPRICE". The second takes "CHO" and leaves
        	// "TOTPRICE", and the last token has no space, so it is taken whole and the loop ends.
        	while (oColCaption != "")
        	{
        		
        		oPos1 = oColCaption.IndexOf(" ", 0, oColCaption.Length);        		
        		if (oPos1 != -1)
        		{
        			sThisColName = oColCaption.Substring(0, oPos1);
        			// Trim removes the run of spaces after the token, so repeated separators do
        			// not produce empty tokens. A leading space yields one empty token, which
        			// matches no column.
        			oColCaption = oColCaption.Remove(0, oPos1).Trim();
        		}
        		else
        		{
        			sThisColName = oColCaption;
        			oColCaption = "";
        		}
        		// A token that matches no descriptor adds nothing. A name listed twice makes
        		// Columns.Add throw DuplicateNameException.
        		if (DAY.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(DAY.ColumnName, System.Type.GetType(DAY.DataType));
        		}
        		else if (CHO.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(CHO.ColumnName, System.Type.GetType(CHO.DataType));
        		}
        		else if (JAE.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(JAE.ColumnName, System.Type.GetType(JAE.DataType));
        		}
        		else if (PACNT.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
        		}
        		
        		else if (TOTPRICE.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(TOTPRICE.ColumnName, System.Type.GetType(TOTPRICE.DataType));
        		}
        		else if (TOTJINRYOBI.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
        		}
        		else if (CHUNGGU.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
        		}
        		else if (RECVMONEY.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
        		}
        		else if (BONGY.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
        		}
        		else if (BONNGY.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
        		}
        		
        		else if (PERJINRYOBI.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(PERJINRYOBI.ColumnName, System.Type.GetType(PERJINRYOBI.DataType));
        		}
        		else if (PERCHUNGGU.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(PERCHUNGGU.ColumnName, System.Type.GetType(PERCHUNGGU.DataType));
        		}
        		else if (BILLAMT.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(BILLAMT.ColumnName, System.Type.GetType(BILLAMT.DataType));
        		}
        		else if (CARDAMT.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(CARDAMT.ColumnName, System.Type.GetType(CARDAMT.DataType));
        		}
        		else if (TOTTAXJINRYOBI.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(TOTTAXJINRYOBI.ColumnName, System.Type.GetType(TOTTAXJINRYOBI.DataType));
        		}
        		else if (TAXBILL.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(TAXBILL.ColumnName, System.Type.GetType(TAXBILL.DataType));
        		}
        		else if (TAXCARD.ColumnName == sThisColName)
        		{
        			m_DataTable.Columns.Add(TAXCARD.ColumnName, System.Type.GetType(TAXCARD.DataType));
        		}
        		
        		// This is set for every token, matched or not, so the fallback runs only when the
        		// INI entry was empty.
        		WasExistGridInfo = true;
        	}
        	// Fallback layout: day, visit counts, charge and payment amounts, per-visit figures,
        	// then cash, card and taxed amounts.
        	if (!WasExistGridInfo)
        	{
        		m_DataTable.Columns.Add(DAY.ColumnName, System.Type.GetType(DAY.DataType));
        		m_DataTable.Columns.Add(CHO.ColumnName, System.Type.GetType(CHO.DataType));
        		m_DataTable.Columns.Add(JAE.ColumnName, System.Type.GetType(JAE.DataType));
        		m_DataTable.Columns.Add(PACNT.ColumnName, System.Type.GetType(PACNT.DataType));
        		
        		m_DataTable.Columns.Add(TOTPRICE.ColumnName, System.Type.GetType(TOTPRICE.DataType));
        		m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
        		m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
        		m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
        		m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
        		m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));

        		
        		m_DataTable.Columns.Add(PERJINRYOBI.ColumnName, System.Type.GetType(PERJINRYOBI.DataType));
        		m_DataTable.Columns.Add(PERCHUNGGU.ColumnName, System.Type.GetType(PERCHUNGGU.DataType));
        		m_DataTable.Columns.Add(BILLAMT.ColumnName, System.Type.GetType(BILLAMT.DataType));
        		m_DataTable.Columns.Add(CARDAMT.ColumnName, System.Type.GetType(CARDAMT.DataType));
        		m_DataTable.Columns.Add(TOTTAXJINRYOBI.ColumnName, System.Type.GetType(TOTTAXJINRYOBI.DataType));
        		m_DataTable.Columns.Add(TAXBILL.ColumnName, System.Type.GetType(TAXBILL.DataType));
        		m_DataTable.Columns.Add(TAXCARD.ColumnName, System.Type.GetType(TAXCARD.DataType));
        	}

        }
        
        
        
        
        /// <summary>
        /// Walks whatever columns the table has, including an adopted table's. Each known name gets
        /// its Korean caption and any other column gets an empty caption.
        /// </summary>
        public override void SetColsCaption()
        {
        	
        	DataColumn oCol = null;
        	
            for (int i = 0; i < m_DataTable.Columns.Count ; i++ )
            {
                oCol = m_DataTable.Columns[i];
                if (oCol.ColumnName == DAY.ColumnName)
                {
                    oCol.Caption = "일자";
                }
                else if (oCol.ColumnName == TOTPRICE.ColumnName)
                {
                	oCol.Caption = "총진료비";
                }
                else if (oCol.ColumnName == TOTJINRYOBI.ColumnName)
                {
                	oCol.Caption = "급여총액";
                }
                else if (oCol.ColumnName == CHUNGGU.ColumnName)
                {
                	oCol.Caption = "청구액";
                }
                else if (oCol.ColumnName == RECVMONEY.ColumnName)
                {
                	oCol.Caption = "진료수납액";
                }
                else if (oCol.ColumnName == BONGY.ColumnName)
                {
                	oCol.Caption = "본인부담금";
                }
                else if (oCol.ColumnName == BONNGY.ColumnName)
                {
                	oCol.Caption = "비급여";
                }
                else if (oCol.ColumnName == CHO.ColumnName)
                {
                	oCol.Caption = "초진수";
                }
                else if (oCol.ColumnName == JAE.ColumnName)
                {
                	oCol.Caption = "재진수";
                }
                else if (oCol.ColumnName == PACNT.ColumnName)
                {
                	oCol.Caption = "인원계";
                }
                else if (oCol.ColumnName == PERJINRYOBI.ColumnName)
                {
                	oCol.Caption = "방문당진료비";
                }
                else if (oCol.ColumnName == PERCHUNGGU.ColumnName)
                {
                	oCol.Caption = "방문당청구액";
                }
                else if (oCol.ColumnName == BILLAMT.ColumnName)
                {
                	oCol.Caption = "현금수납액";
                }
                else if (oCol.ColumnName == CARDAMT.ColumnName)
                {
                	oCol.Caption = "카드수납액";
                }
                else if (oCol.ColumnName == TOTTAXJINRYOBI.ColumnName)
                {
                	oCol.Caption = "과세총액";
                }
                else if (oCol.ColumnName == TAXBILL.ColumnName)
                {
                	oCol.Caption = "과세현금수납액";
                }
                else if (oCol.ColumnName == TAXCARD.ColumnName)
                {
                	oCol.Caption = "과세카드수납액";
                }
                else 
                {
                	oCol.Caption = "";
                }
            }
        }
        
        
        
        /// <summary>
        /// Returns true as soon as a row's value in aField, converted to string and trimmed, equals
        /// aValue. Only the cell is trimmed, so aValue " 01" never matches a cell "01". A DBNull
        /// cell becomes "", so aValue "" matches it. An unknown aField makes the row indexer throw
        /// ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0 ; i < m_DataTable.Rows.Count ; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue) return true;
            }
            // An empty table, or no matching row, gives false.
            return false;
        }
    }
}
