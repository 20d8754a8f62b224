/*
 * Declares the columns of a statistics table as static descriptors and builds the matching
 * DataTable, with Korean captions covering age band, first and repeat visits, male and female
 * counts, totals, fees, visit date and patient contact details. The first constructor creates the
 * table, adds it to the caller's data set and calls SetColInfo. SetColInfo reads a space-separated
 * column list from the TwoGrid section of the ini file, under the search's StatId plus
 * "_POSITION", and adds those columns in that order, or all of them in a default order. The other
 * two constructors adopt a table already in the data set under the same name and add no columns.
 * SetColsCaption labels whatever columns exist, and IsExistRowValue scans the rows for a text
 * value.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;


namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 인원별 내원일수 속성 클래스	
    /// </summary>
    public class PersonAgeJsInfoList : YSRComClass.UBDataTableInfo
    {
        #region ... Public Member Declarations

        /// <summary>
        /// 인원별 내원일수 DataTable 이다.
        /// </summary>
        public static string TableName = "AgeJsInfo";		
        #endregion

        #region ... Readonly Field Declarations

        /// <summary>
        /// 연령별
        /// </summary>
        public static UBColumnInfo AGE = new UBColumnInfo("AGE", "System.String", true);
        
        /// <summary>
        /// 초진
        /// </summary>
        public static UBColumnInfo CHO = new UBColumnInfo("CHO", "System.Int32", true);
        
        /// <summary>
        /// 재진
        /// </summary>
        public static UBColumnInfo JAE = new UBColumnInfo("JAE", "System.Int32", true);
        
        /// <summary>
        /// 남
        /// </summary>
        public static UBColumnInfo MALE = new UBColumnInfo("MALE", "System.Int32", true);

        /// <summary>
        /// 여
        /// </summary>
        public static UBColumnInfo FEMALE = new UBColumnInfo("FEMALE", "System.Int32", true);

        /// <summary>
        /// 합계
        /// </summary>
        public static UBColumnInfo SUM = new UBColumnInfo("SUM", "System.Int32", true);

        /// <summary>
        /// 총 진료비
        /// </summary>
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Decimal", true);

        /// <summary>
        /// 비급여이다.
        /// </summary>
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Decimal", true);

        /// <summary>
        /// 내원일
        /// </summary>
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.DateTime", true);

        /// <summary>
        /// CNO
        /// </summary>
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);

        /// <summary>
        /// 수진자
        /// </summary>
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);

        /// <summary>
        /// 생년월
        /// </summary>
        public static UBColumnInfo BIRTH = new UBColumnInfo("BIRTHDAY", "System.String", true);

        /// <summary>
        /// 보험구분
        /// </summary>
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);

        /// <summary>
        /// 진료실
        /// </summary>
        public static UBColumnInfo JINRYOSIL = new UBColumnInfo("JINRYOSIL", "System.String", true);

        /// <summary>
        /// 주민등록번호
        /// </summary>
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);

        /// <summary>
        /// 전화번호
        /// </summary>
        public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);

        /// <summary>
        /// 주소
        /// </summary>
        public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);

        /// <summary>
        /// 휴대폰번호
        /// </summary>
        public static UBColumnInfo TEL2 = new UBColumnInfo("TEL2", "System.String", true);

        #endregion

        #region ... Member Declarations

        /// <summary>
        /// Holds the search condition; SetColInfo reads its StatId to pick which ini key holds the
        /// column order.
        /// </summary>
        private YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the settings file supplied by the caller, read by SetColInfo for the column
        /// list.
        /// </summary>
        private string m_IniFile = string.Empty;

        #endregion		
		
        #region ... Constructors
       		
        /// <summary>
        /// 기본생성자이다.
        /// </summary>
        public PersonAgeJsInfoList(DataSet aDataSet, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
            // Both fields are stored before SetColInfo runs, because it reads StatId and the ini
            // path.
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            
			// With a null data set the table is never created, and m_DataTable stays whatever the
			// base class sets.
			if(aDataSet != null)
			{
				// The table takes the fixed name in TableName, and the other two constructors only
				// adopt a table whose name matches it.
				m_DataTable = new DataTable(TableName);
				// Adding the table to the same data set twice throws a DuplicateNameException, so
				// this constructor can be used only once per data set.
				aDataSet.Tables.Add(m_DataTable);
				
				if(m_DataTable != null)	
				{
					// Columns are added only after the table exists and is registered, so the
					// layout is in place before any rows are filled.
					SetColInfo();
				}
			}
		}

        /// <summary>
        /// aDataSet의 테이블 위치에 의해서 생성유무를 결정한다.
        /// </summary>
        /// <param name="aDataSet">DataSet 객체</param>
        /// <param name="aIndex">Table Index</param>
        public PersonAgeJsInfoList(DataSet aDataSet, int aIndex, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
            // This form and the next one skip SetColInfo, so the adopted table keeps the columns
            // it was built with.
            m_Condi = aCondi;
            m_IniFile = _IniFile;
			// Indexes Tables[aIndex] before comparing names, so an index out of range throws
			// rather than being skipped.
			if(aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)	
			{
				// Reuses the table in place. When the name does not match, m_DataTable is not
				// assigned here.
				m_DataTable = aDataSet.Tables[aIndex];						
			}
		}

        /// <summary>
        /// aDataSet의 테이블 위치에 의해서 생성유무를 결정한다.
        /// </summary>
        /// <param name="aDataSet">DataSet 객체</param>
        /// <param name="aTableName">Table Name</param>
        public PersonAgeJsInfoList(DataSet aDataSet, string aTableName, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
		{
            // The condition and ini path are stored even though this form reads neither during
            // construction.
            m_Condi = aCondi;
            m_IniFile = _IniFile;
			// Tables[aTableName] returns null for an unknown name, so that case is skipped.
			if(aDataSet != null && aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)	
			{
				// The table is looked up by name twice, once for the null check and once to adopt
				// it.
				m_DataTable = aDataSet.Tables[aTableName];						
			}
		}
        #endregion     		

        #region ... Private Methods

        /// <summary>
        /// 컬럼 정보를 설정하여 DataTable에 추가한다.
        /// </summary>
        private void SetColInfo()
        {
            // The buffer holds 512 characters, the same size passed to the ini read below.
            StringBuilder _RetVal = new StringBuilder(512);           
            string _LineInfo = string.Empty;
            string _PosInfo1 = string.Empty;
            int _PosStart = -1;
            // Becomes true once the loop has taken at least one token; it decides between the
            // configured layout and the default one.
            bool _IsWrite = false;

            // Reads a space-separated list of column names that sets both which columns exist and
            // their order. An empty value falls through to the full default layout below.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", _RetVal, 512, m_IniFile);

            // For example, "AGE CHO SUM" yields the columns AGE, CHO and SUM in that order, and no
            // others.
            _LineInfo = _RetVal.ToString();
            
            // Each pass takes one token off the front of the string until nothing remains.
            while (_LineInfo != "")
            {
                // Only a space counts as a separator. A leading space gives position 0 and an
                // empty token, which matches no column; the Trim below then removes the space.
                _PosStart = _LineInfo.IndexOf(" ", 0, _LineInfo.Length);
                if (_PosStart != -1)
                {
                    // Takes the text before the first space as the current column name.
                    _PosInfo1 = _LineInfo.Substring(0, _PosStart);
                    // Removes the taken token and trims the rest, so repeated spaces between names
                    // do not produce empty tokens.
                    _LineInfo = _LineInfo.Remove(0, _PosStart).Trim();
                }
                else
                {
                    // No space is left, so the rest is the last token and clearing the string ends
                    // the loop.
                    _PosInfo1 = _LineInfo;
                    _LineInfo = "";
                }

                // Names are compared exactly and with case, so "age" adds no column.
                if (AGE.ColumnName == _PosInfo1)
                {
                    // Type.GetType turns the descriptor's type name, here "System.String", into
                    // the column's data type.
                    m_DataTable.Columns.Add(AGE.ColumnName, Type.GetType(AGE.DataType));		                    
                }
                else if (CHO.ColumnName == _PosInfo1)
                {
                    // CHO and the other count columns are typed System.Int32, so values stored
                    // later must convert to integers.
                    m_DataTable.Columns.Add(CHO.ColumnName, Type.GetType(CHO.DataType));		                            
                }
                else if (JAE.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(JAE.ColumnName, Type.GetType(JAE.DataType));                
                }
                else if (SUM.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(SUM.ColumnName, Type.GetType(SUM.DataType));                 
                }
                else if (MALE.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(MALE.ColumnName, Type.GetType(MALE.DataType));                 
                }
                else if (FEMALE.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(FEMALE.ColumnName, Type.GetType(FEMALE.DataType));                 
                }
                else if (TOTJINRYOBI.ColumnName == _PosInfo1)
                {
                    // TOTJINRYOBI and BONNGY are typed System.Decimal.
                    m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));                 
                }
                else if (BONNGY.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));                 
                }                    
                else if (JSDATE.ColumnName == _PosInfo1)
                {
                    // JSDATE is the only System.DateTime column.
                    m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));
                }                
                else if (CNO.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));                
                }
                else if (PATIENT.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));                 
                }
                else if (BIRTH.ColumnName == _PosInfo1)
                {
                    // BIRTH's column name is "BIRTHDAY", so the setting must list BIRTHDAY for
                    // this column to appear.
                    m_DataTable.Columns.Add(BIRTH.ColumnName, Type.GetType(BIRTH.DataType));                 
                }
                else if (UDEPT.ColumnName == _PosInfo1)
                {
                    // UDEPT is a string column here, so it holds text rather than a numeric code.
                    m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));                 
                }                    
                else if (JINRYOSIL.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(JINRYOSIL.ColumnName, Type.GetType(JINRYOSIL.DataType));
                }
                else if (PREGI.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
                }
                else if (TEL.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));
                }
                else if (ADDRESS.ColumnName == _PosInfo1)
                {
                    m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));
                }
                else if (TEL2.ColumnName == _PosInfo1)
                {
                    // Names that match no descriptor add nothing and are dropped without error.
                    m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));
                }
                // Set even for unknown names, so a setting made only of unknown names gives a
                // table with no columns instead of the default layout. A name listed twice makes
                // Columns.Add throw.
                _IsWrite = true;
            }            

            // Default column order when the setting is missing or empty.
            if (_IsWrite == false)
            {
                // Adds all 18 descriptors, so AGE lands at index 0 and TEL2 at index 17.
                m_DataTable.Columns.Add(AGE.ColumnName, Type.GetType(AGE.DataType));
                m_DataTable.Columns.Add(CHO.ColumnName, Type.GetType(CHO.DataType));
                m_DataTable.Columns.Add(JAE.ColumnName, Type.GetType(JAE.DataType));
                // In this order MALE and FEMALE come before SUM, unlike the order of the matching
                // checks above.
                m_DataTable.Columns.Add(MALE.ColumnName, Type.GetType(MALE.DataType));
                m_DataTable.Columns.Add(FEMALE.ColumnName, Type.GetType(FEMALE.DataType));
                m_DataTable.Columns.Add(SUM.ColumnName, Type.GetType(SUM.DataType));
                m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                m_DataTable.Columns.Add(JSDATE.ColumnName, Type.GetType(JSDATE.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(BIRTH.ColumnName, Type.GetType(BIRTH.DataType));
                m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                m_DataTable.Columns.Add(JINRYOSIL.ColumnName, Type.GetType(JINRYOSIL.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));
                m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));
                // The default layout includes the contact columns PREGI, TEL, ADDRESS and TEL2 in
                // any case.
                m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));
            }
        }

        #endregion

        #region ... Public Methods

        /// <summary>
        /// 컬럼에 대한 Caption을 설정한다.
        /// </summary>
        public override void SetColsCaption()
        {
            // Captions are matched by column name rather than position, so they follow whatever
            // order and subset SetColInfo produced.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                // Each column is checked against every descriptor until one matches, and the match
                // sets its caption.
                DataColumn _DataColumn = m_DataTable.Columns[i];

                if (_DataColumn.ColumnName == AGE.ColumnName)
                {
                    // Sets the age-band caption; SetColsCaption can be called again and gives the
                    // same result.
                    _DataColumn.Caption = "연령별";
                }
                else if (_DataColumn.ColumnName == CHO.ColumnName)
                {
                    _DataColumn.Caption = "초진";
                }
                else if (_DataColumn.ColumnName == JAE.ColumnName)
                {
                    _DataColumn.Caption = "재진";
                }
                else if (_DataColumn.ColumnName == MALE.ColumnName)
                {
                    _DataColumn.Caption = "남";
                }
                else if (_DataColumn.ColumnName == FEMALE.ColumnName)
                {
                    _DataColumn.Caption = "여";
                }
                else if (_DataColumn.ColumnName == SUM.ColumnName)
                {
                    // The SUM column's caption is "합계"; it is only the header text shown for that
                    // column.
                    _DataColumn.Caption = "합계";
                }
                else if (_DataColumn.ColumnName == TOTJINRYOBI.ColumnName)
                {
                    _DataColumn.Caption = "총진료비";
                }
                else if (_DataColumn.ColumnName == BONNGY.ColumnName)
                {
                    _DataColumn.Caption = "비급여";
                }
                else if (_DataColumn.ColumnName == JSDATE.ColumnName)
                {
                    _DataColumn.Caption = "내원일";
                }
                else if (_DataColumn.ColumnName == CNO.ColumnName)
                {
                    // CNO is captioned as the chart number.
                    _DataColumn.Caption = "차트번호";
                }
                else if (_DataColumn.ColumnName == PATIENT.ColumnName)
                {
                    _DataColumn.Caption = "수진자";
                }
                else if (_DataColumn.ColumnName == BIRTH.ColumnName)
                {
                    // The BIRTH member maps to the BIRTHDAY column, but its caption reads "나이",
                    // meaning age.
                    _DataColumn.Caption = "나이";
                }
                else if (_DataColumn.ColumnName == UDEPT.ColumnName)
                {
                    _DataColumn.Caption = "보험구분";
                }
                else if (_DataColumn.ColumnName == JINRYOSIL.ColumnName)
                {
                    _DataColumn.Caption = "진료실";
                }
                else if (_DataColumn.ColumnName == PREGI.ColumnName)
                {
                    // PREGI is captioned as the resident registration number.
                    _DataColumn.Caption = "주민등록번호";
                }
                else if (_DataColumn.ColumnName == TEL.ColumnName)
                {
                    _DataColumn.Caption = "전화번호";
                }
                else if (_DataColumn.ColumnName == ADDRESS.ColumnName)
                {
                    _DataColumn.Caption = "주소";
                }
                else if (_DataColumn.ColumnName == TEL2.ColumnName)
                {
                    // TEL2 is captioned as the mobile phone number, separate from TEL.
                    _DataColumn.Caption = "휴대전화";
                }
                else
                {
                    // Columns with unrecognized names get an empty caption.
                    _DataColumn.Caption = "";
                }
           }
        }

        #endregion

        /// <summary>
        /// Compares the trimmed text of each row's value exactly, including case. aField must name
        /// an existing column or the indexer throws.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // A linear scan that stops at the first match; an empty table returns false at once.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // Only the cell text is trimmed, not aValue, so " 10" as aValue never matches. A
                // DBNull cell gives an empty string and so matches an empty aValue.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    // Returns on the first matching row, so duplicates do not change the result.
                    return true;
                }
            }

            // Reached when no row matched, including when the table has no rows.
            return false;
        }
    }
}
