/*
 * Builds and labels a DataTable named "PATIENT" that holds per-patient rows for a statistics
 * search, using ten static column descriptors. The add-mode constructor creates the table inside
 * the supplied DataSet and calls SetColInfo. SetColInfo reads a space-separated column list from
 * an INI file, under a key built from the search condition's StatId, to decide which columns exist
 * and in what order; an empty value gives all ten in a fixed order. The other two constructors
 * instead attach a table already in the DataSet and add no columns. SetColsCaption then labels
 * whatever columns exist, and IsExistRowValue scans filled rows for a value.
 */
using NorlaDor.YSR.YSRComClass;
using System.Data;
using System;


namespace NorlaDor.YSR.FStatSearchCls
{
    #region Column Info
    #endregion
    
    #region 보훈진료별수진자

    public class IncomeGamAekInfoList : UBDataTableInfo
    {
        #region Field
        #endregion
        #region Property
        /// <summary>
        /// Used both as the name of the table created in add mode and for the name check the
        /// attaching constructors make; a table with any other name is not attached.
        /// </summary>
        public static string TableName = "PATIENT";        
        /// <summary>
        /// Each descriptor pairs a column name with a .NET type name that is later passed to
        /// Type.GetType when the column is created; the four identifying columns are strings and
        /// the six amount columns are doubles.
        /// </summary>
        public static UBColumnInfo JSDATE    = new UBColumnInfo("JSDATE",    "System.String",   true);         
        public static UBColumnInfo CNO       = new UBColumnInfo("CNO",       "System.String",   true);        
        public static UBColumnInfo PATIENT  = new UBColumnInfo("PATIENT",  "System.String",   true);         
        public static UBColumnInfo REDUCTIONRATE  = new UBColumnInfo("REDUCTIONRATE",  "System.String",   true);         
        public static UBColumnInfo TOTJINRYOBI      = new UBColumnInfo("TOTJINRYOBI",      "System.Double",   true);        
        public static UBColumnInfo CHUNGGU    = new UBColumnInfo("CHUNGGU",    "System.Double",   true);
        public static UBColumnInfo RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double",   true);
        public static UBColumnInfo BONGY   = new UBColumnInfo("BONGY",   "System.Double",   true);
        public static UBColumnInfo BONNGY   = new UBColumnInfo("BONNGY",   "System.Double",   true);
        public static UBColumnInfo DISCOUNTPRI  = new UBColumnInfo("DISCOUNTPRI",  "System.Double",   true);
        
        /// <summary>
        /// Only its StatId is read, to form the INI key in SetColInfo.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that holds the column layout for each statistics id.
        /// </summary>
        public string m_IniFile = string.Empty;
        #endregion
        #region Constructor-Destructor
        /// <summary>
        /// AddMode Constructor
        /// </summary>
        /// <param name="aDataSet"></param>
        /// <param name="aCondi"></param>
        public IncomeGamAekInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            // Both fields must be set before SetColInfo runs below, since it reads the StatId and
            // the INI path.
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            // With a null DataSet no table is created and SetColInfo is not called.
            if (aDataSet != null)
            {
                this.m_DataTable = new DataTable(TableName);
                // The table becomes part of the caller's DataSet; adding a second table named
                // PATIENT to the same DataSet throws DuplicateNameException.
                aDataSet.Tables.Add(this.m_DataTable);
                
                if (this.m_DataTable != null)
                {
                    SetColInfo();
                }
            }            
        }


        /// <summary>
        /// DataSet이 이미 잇을 때
        /// </summary>
        /// <param name="aDataSet"></param>
        /// <param name="aIndex">DataSet테이블 인덱스</param>
        /// <param name="aCondi"></param>
        public IncomeGamAekInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            // The table at aIndex is attached only if its name equals TableName, otherwise
            // m_DataTable is not assigned here; no columns are added, so the attached table keeps
            // its own.
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {                
                this.m_DataTable = aDataSet.Tables[aIndex];  
            }            
        }


        /// <summary>
        /// DataSet이 이미 잇을 때
        /// </summary>
        /// <param name="aDataSet"></param>
        /// <param name="aTableName">DataSet테이블 Name</param>
        /// <param name="aCondi"></param>
        public IncomeGamAekInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            // Same name check as the index overload, with the table looked up by name.
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {                
                this.m_DataTable = aDataSet.Tables[aTableName]; 
            }            
        }
        #endregion
        #region Method

        private void SetColInfo()
        {
            string aPosition = string.Empty;
            string aField = string.Empty;
            int    aNextPos = -1;

            bool IsExistField = false;
            
            // Receives up to 512 characters of the INI value; the empty default means a missing
            // key produces an empty layout string.
            System.Text.StringBuilder retVal = new System.Text.StringBuilder(512);

            // The key is the StatId followed by _POSITION in section OneGrid, so a StatId of 7
            // reads key 7_POSITION.
            NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", retVal, 512, m_IniFile);

            aPosition = retVal.ToString();

            // Consumes one name per pass: for "CNO  PATIENT CHUNGGU" the passes take CNO, then
            // PATIENT, then CHUNGGU, which has no following space and empties the string, giving
            // columns in that order.
            while (aPosition != "")
            {
                aNextPos = aPosition.IndexOf(" ", 0, aPosition.Length);

                if (aNextPos != -1)
                {
                    aField = aPosition.Substring(0, aNextPos);
                    // Remove keeps the separating space and Trim strips it along with any extra
                    // spaces, so runs of several spaces between names are tolerated.
                    aPosition = aPosition.Remove(0, aNextPos).Trim();
                }
                else
                {
                    aField = aPosition;
                    aPosition = "";
                }

                // Names are matched exactly and case-sensitively, and a token matching no
                // descriptor is skipped; since all names differ, at most one branch fires per
                // token. Listing a name twice adds the same column twice, which makes Columns.Add
                // throw DuplicateNameException.
                if (JSDATE.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                }

                if (CNO.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                
                else if (PATIENT.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }

                else if (REDUCTIONRATE.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(REDUCTIONRATE.ColumnName, System.Type.GetType(REDUCTIONRATE.DataType));
                }

                if (TOTJINRYOBI.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                }

                else if (CHUNGGU.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
                }

                else if (RECVMONEY.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
                }
                else if (BONNGY.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                }
                else if (BONGY.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(BONGY.ColumnName, System.Type.GetType(BONGY.DataType));
                }

                else if (DISCOUNTPRI.ColumnName == aField)
                {
                    this.m_DataTable.Columns.Add(DISCOUNTPRI.ColumnName, System.Type.GetType(DISCOUNTPRI.DataType));
                }
                // Set for every token, matched or not, so the default layout below is used only
                // when the INI value was empty.
                IsExistField = true;
            }

            // Fallback layout with all ten columns in this fixed order.
            if (IsExistField == false)
            {
                this.m_DataTable.Columns.Add(JSDATE.ColumnName,    System.Type.GetType(JSDATE.DataType));
                this.m_DataTable.Columns.Add(CNO.ColumnName   , System.Type.GetType(CNO.DataType)   );                
                this.m_DataTable.Columns.Add(PATIENT.ColumnName,  System.Type.GetType(PATIENT.DataType));                
                this.m_DataTable.Columns.Add(REDUCTIONRATE.ColumnName,  System.Type.GetType(REDUCTIONRATE.DataType));
                this.m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName,      System.Type.GetType(TOTJINRYOBI.DataType));
                this.m_DataTable.Columns.Add(CHUNGGU.ColumnName,    System.Type.GetType(CHUNGGU.DataType));
                this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, System.Type.GetType(RECVMONEY.DataType));
                this.m_DataTable.Columns.Add(BONGY.ColumnName,   System.Type.GetType(BONGY.DataType));
                this.m_DataTable.Columns.Add(BONNGY.ColumnName,   System.Type.GetType(BONNGY.DataType));
                this.m_DataTable.Columns.Add(DISCOUNTPRI.ColumnName,  System.Type.GetType(DISCOUNTPRI.DataType));
            }  
        }
        #endregion


        /// <summary>
        /// Set Column Caption
        /// </summary>
        public override void SetColsCaption()
        {
            // Walks the columns in table order, so it handles any layout SetColInfo produced; it
            // must run after the columns exist.
            for (int i = 0; i < this.m_DataTable.Columns.Count; i++)
            {
                System.Data.DataColumn cols = this.m_DataTable.Columns[i];

                if (cols.ColumnName == JSDATE.ColumnName)
                {
                    cols.Caption = "내원일";
                }
                else if (cols.ColumnName == CNO.ColumnName)
                {
                    cols.Caption = "차트번호";
                }
                else if (cols.ColumnName == PATIENT.ColumnName)
                {
                    cols.Caption = "수진자명";
                }
                else if (cols.ColumnName == REDUCTIONRATE.ColumnName)
                {
                    cols.Caption = "보훈감면율";
                }
                else if (cols.ColumnName == TOTJINRYOBI.ColumnName)
                {
                    cols.Caption = "급여총액";
                }
                else if (cols.ColumnName == CHUNGGU.ColumnName)
                {
                    cols.Caption = "청구액";
                }
                else if (cols.ColumnName == RECVMONEY.ColumnName)
                {
                    cols.Caption = "영수액";
                }
                else if (cols.ColumnName == BONGY.ColumnName)
                {
                    cols.Caption = "본인부담금";
                }
                else if (cols.ColumnName == BONNGY.ColumnName)
                {
                    cols.Caption = "비급여총액";
                }
                else if (cols.ColumnName == DISCOUNTPRI.ColumnName)
                {
                    cols.Caption = "감액";
                }
                else
                {
                    // Columns that are not one of the ten descriptors get an empty caption.
                    cols.Caption = "";
                }
            }



        }


        /// <summary>
        /// Returns true at the first row whose aField cell, converted to a string and trimmed,
        /// equals aValue exactly; aValue itself is not trimmed, so " 12" never matches. An empty
        /// table gives false, a DBNull cell compares as an empty string, and an aField that is not
        /// a column makes the row indexer throw ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < this.m_DataTable.Rows.Count; i++)
            {
                if (this.m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion
    
}
