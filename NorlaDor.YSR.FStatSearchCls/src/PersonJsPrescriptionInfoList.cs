/*
 * Wraps a DataTable named JsPrescriptionInfo that holds one row per prescription record, with
 * money columns as Int32 and the rest as strings. The first constructor creates the table inside
 * the given DataSet and builds its columns from an INI setting, while the other two only reattach
 * an existing table whose name matches. The column layout comes from the key "<StatId>_POSITION"
 * in the INI file's "TwoGrid" section, so the same statistic always produces the same column
 * order. SetColsCaption fills display captions afterwards, and IsExistRowValue searches the filled
 * rows.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Column definitions are static UBColumnInfo objects, so every instance shares the same names
    /// and type strings, and only the set and order of columns differs between statistics.
    /// </summary>
    public class PersonJsPrescriptionInfoList : UBDataTableInfo
    {

        /// <summary>
        /// Only StatId is read from the search condition; it picks the INI key that lists the
        /// columns.
        /// </summary>
        private YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Path of the INI file read by SetColInfo; it is stored before the table is built because
        /// SetColInfo needs it.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Builds a fresh table and registers it in aDataSet before adding columns. When aDataSet
        /// is null, no table is created and the columns are never built.
        /// </summary>
        public PersonJsPrescriptionInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(PersonJsPrescriptionInfoList.TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null) SetColInfo();
            }
        }

        /// <summary>
        /// Reuses the table at aIndex only when its name is JsPrescriptionInfo, and adds no columns
        /// because the table already has them. An index outside the collection makes the
        /// DataTableCollection indexer throw.
        /// </summary>
        public PersonJsPrescriptionInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null &&
                aDataSet.Tables[aIndex].TableName == PersonJsPrescriptionInfoList.TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Looks up the table by name and checks for null first, because the name indexer returns
        /// null for a missing table. The name must also equal TableName before the table is
        /// adopted.
        /// </summary>
        public PersonJsPrescriptionInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null &&
                aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == PersonJsPrescriptionInfoList.TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

		#region 필드 설정

        public static string TableName = "JsPrescriptionInfo";
		/// <summary>
		/// Each DataType string is resolved later with Type.GetType, so it must stay a full type
		/// name such as "System.Int32".
		/// </summary>
		public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
		public static UBColumnInfo CNT = new UBColumnInfo("CNT", "System.Int32", true);
		public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Int32", true);
		public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Int32", true);
		public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Int32", true);
		public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Int32", true);
		public static UBColumnInfo GYOBUNUM = new UBColumnInfo("GYOBUNUM", "System.String", true);
		public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
		public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
		public static UBColumnInfo GENDER = new UBColumnInfo("GENDER", "System.String", true);
		public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
		public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
		public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
		public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
		public static UBColumnInfo TRDAY = new UBColumnInfo("TRDAY", "System.String", true);
        /// <summary>
        /// Reads a space-separated list of column names and adds them in that order. For example,
        /// "CNT JSDATE" gives the table CNT as column 0 and JSDATE as column 1, and the other
        /// thirteen columns are left out. A name listed twice makes Columns.Add throw on the second
        /// Add.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder lsPosition = new StringBuilder(512);
            string lsWkStr = string.Empty;
            string lsWkStr2 = string.Empty;
            int liFind = -1;
            bool NormalOutMenuSetted = false;
            // The 512-character buffer caps how much of the INI value is read. A missing key
            // returns the empty default, so the loop below does not run.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", lsPosition, 512, m_IniFile);
            lsWkStr = lsPosition.ToString();
            while (lsWkStr != "")
            {
                // Splits off the text before the first space. With "JSDATE  CNT" the token is
                // "JSDATE" and the remainder is "  CNT".
                liFind = lsWkStr.IndexOf(" ", 0, lsWkStr.Length);
                if (liFind != -1)
                {
                    lsWkStr2 = lsWkStr.Substring(0, liFind);
                    // Remove keeps the separating spaces, and Trim drops them. Runs of spaces
                    // therefore do not produce empty tokens; the remainder "  CNT" becomes "CNT".
                    lsWkStr = lsWkStr.Remove(0, liFind).Trim();
                }
                else
                {
                    // The last token has no space after it, so the remainder is cleared and the
                    // loop ends.
                    lsWkStr2 = lsWkStr;
                    lsWkStr = "";
                }   

				// Matching is exact and case-sensitive, and a token that matches no column adds
				// nothing.
				if(JSDATE.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.JSDATE.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.JSDATE.DataType));
				}
				else if(CNT.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.CNT.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.CNT.DataType));
				}
				else if(TOTJINRYOBI.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.TOTJINRYOBI.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.TOTJINRYOBI.DataType));
				}
				else if(BONGY.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.BONGY.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.BONGY.DataType));
				}
				else if(BONNGY.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.BONNGY.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.BONNGY.DataType));
				}
				else if(CHUNGGU.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.CHUNGGU.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.CHUNGGU.DataType));
				}
				else if(GYOBUNUM.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.GYOBUNUM.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.GYOBUNUM.DataType));
				}
				else if(CNO.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.CNO.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.CNO.DataType));
				}
				else if(PATIENT.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.PATIENT.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.PATIENT.DataType));
				}
				else if(GENDER.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.GENDER.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.GENDER.DataType));
				}
				else if(UDEPT.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.UDEPT.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.UDEPT.DataType));
				}
				else if(PREGI.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.PREGI.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.PREGI.DataType));
				}
				else if(TEL.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.TEL.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.TEL.DataType));
				}
				else if(ADDRESS.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.ADDRESS.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.ADDRESS.DataType));
				}
				else if(TRDAY.ColumnName == lsWkStr2)
				{
					m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.TRDAY.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.TRDAY.DataType));
				}

                // The flag is set for every token, including unrecognised ones. An INI value made
                // only of unknown names therefore leaves the table with no columns and skips the
                // fallback.
                NormalOutMenuSetted = true;
            }
            // When the key is missing or empty, all fifteen columns are added in declaration
            // order.
            if (!NormalOutMenuSetted)
            {
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.JSDATE.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.JSDATE.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.CNT.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.CNT.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.TOTJINRYOBI.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.TOTJINRYOBI.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.BONGY.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.BONGY.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.BONNGY.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.BONNGY.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.CHUNGGU.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.CHUNGGU.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.GYOBUNUM.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.GYOBUNUM.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.CNO.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.CNO.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.PATIENT.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.PATIENT.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.GENDER.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.GENDER.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.UDEPT.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.UDEPT.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.PREGI.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.PREGI.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.TEL.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.TEL.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.ADDRESS.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.ADDRESS.DataType));
				m_DataTable.Columns.Add(PersonJsPrescriptionInfoList.TRDAY.ColumnName, Type.GetType(PersonJsPrescriptionInfoList.TRDAY.DataType));
            }
        }
        
        /// <summary>
        /// Assigns Korean display captions by column name, so it works with any subset or order
        /// that SetColInfo produced. Columns not in the list get an empty caption.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn lDC = m_DataTable.Columns[i];
                if (lDC.ColumnName == PersonJsPrescriptionInfoList.JSDATE.ColumnName) 
                    lDC.Caption = "발행날짜";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.CNT.ColumnName) 
                    lDC.Caption = "건수";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.TOTJINRYOBI.ColumnName) 
                    lDC.Caption = "총진료비";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.BONGY.ColumnName) 
                    lDC.Caption = "본인부담";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.BONNGY.ColumnName) 
                    lDC.Caption = "비급여";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.CHUNGGU.ColumnName) 
                    lDC.Caption = "청구액";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.GYOBUNUM.ColumnName) 
                    lDC.Caption = "교부번호";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.CNO.ColumnName) 
                    lDC.Caption = "차트번호";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.PATIENT.ColumnName) 
                    lDC.Caption = "수진자명";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.GENDER.ColumnName) 
                    lDC.Caption = "성별";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.UDEPT.ColumnName) 
                    lDC.Caption = "보험구분";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.PREGI.ColumnName) 
                    lDC.Caption = "주민등록번호";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.TEL.ColumnName) 
                    lDC.Caption = "전화번호";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.ADDRESS.ColumnName) 
                    lDC.Caption = "주소";
                else if (lDC.ColumnName == PersonJsPrescriptionInfoList.TRDAY.ColumnName) 
                    lDC.Caption = "내복약처방일수";
                else lDC.Caption = "";
            }
        }
        
        /// <summary>
        /// Scans the rows in order and returns true on the first match, so an empty table returns
        /// false.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The cell is converted to a string and trimmed, but aValue is not, so a value
                // with surrounding spaces never matches. A DBNull cell becomes "" and matches an
                // empty aValue. A field name absent from the table makes the row indexer throw.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue) return true;
            }
            return false;
        }

        #endregion

    }
}
