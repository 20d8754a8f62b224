/*
 * Builds a DataTable named UserDefineInfo whose columns and their order come from an INI setting,
 * then sets column captions and searches its rows. The first constructor creates the table, adds
 * it to the given DataSet and lays out its columns. The other two only attach a table that already
 * sits in a DataSet under that name, and leave its columns as they are. The column layout reads a
 * space-separated list of field names keyed by the statistics ID of the search condition. When
 * that list is empty it falls back to all nineteen columns, and SetColsCaption and IsExistRowValue
 * then work on whatever columns the table ended up with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class UserDefineInfoList : UBDataTableInfo
    {
        #region ColumnInfo
        /// <summary>
        /// Name given to a newly created table, and the name an existing table must carry before
        /// the other constructors attach it.
        /// </summary>
        public static string TableName = "UserDefineInfo";
        /// <summary>
        /// Each descriptor pairs a column name with a .NET type name that SetColInfo resolves
        /// through Type.GetType, so the type string must be a name that method can resolve, such as
        /// System.String or System.Double.
        /// </summary>
        public static UBColumnInfo FACECODE = new UBColumnInfo("FACECODE", "System.String", true);
        public static UBColumnInfo BEGINDATE = new UBColumnInfo("BEGINDATE", "System.String", true);
        public static UBColumnInfo YCODE = new UBColumnInfo("YCODE", "System.String", true);
        public static UBColumnInfo YNAME = new UBColumnInfo("YNAME", "System.String", true);
        public static UBColumnInfo TOTCNT = new UBColumnInfo("TOTCNT", "System.Double", true);
        public static UBColumnInfo TOTAMT = new UBColumnInfo("TOTAMT", "System.Double", true);
        public static UBColumnInfo CGCODE = new UBColumnInfo("CGCODE", "System.String", true);
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
        public static UBColumnInfo USECNT = new UBColumnInfo("USECNT", "System.Double", true);
        public static UBColumnInfo USEDAY = new UBColumnInfo("USEDAY", "System.Double", true);
        public static UBColumnInfo USEAMT = new UBColumnInfo("USEAMT", "System.Double", true);
        public static UBColumnInfo ORDERCNT = new UBColumnInfo("ORDERCNT", "System.Double", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo DJSDATE = new UBColumnInfo("DJSDATE", "System.String", true);
        public static UBColumnInfo DUSECNT = new UBColumnInfo("DUSECNT", "System.Double", true);
        public static UBColumnInfo DUSEDAY = new UBColumnInfo("DUSEDAY", "System.Double", true);
        public static UBColumnInfo DUSEAMT = new UBColumnInfo("DUSEAMT", "System.Double", true);
        #endregion

        /// <summary>
        /// Only its StatId is read, to build the INI key, so the first constructor needs a non-null
        /// condition whenever it is given a DataSet.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column list from.
        /// </summary>
        private string m_IniFile = string.Empty;
        /// <summary>
        /// With a null DataSet nothing is created. If the DataSet already holds a table of this
        /// name, the Tables.Add call throws before any columns are built.
        /// </summary>
        public UserDefineInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                    SetColInfo();
            }
        }

        /// <summary>
        /// Attaches the table at aIndex only if its name is UserDefineInfo; otherwise no table is
        /// attached here. An index outside the collection makes the DataTableCollection indexer
        /// throw. No columns are added, so the table keeps its existing layout.
        /// </summary>
        public UserDefineInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                if (aDataSet.Tables[aIndex].TableName == TableName)
                    m_DataTable = aDataSet.Tables[aIndex];
            }
        }
        /// <summary>
        /// Same rule as the index form, but the table is looked up by name, and the table found
        /// must itself be named UserDefineInfo.
        /// </summary>
        public UserDefineInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                // Tables[name] returns null for an unknown name, so that case is skipped.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                    m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Adds columns in the order the INI value names them, mapping each name to its descriptor.
        /// Names that match no descriptor are skipped.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder bIniStr = new StringBuilder(512);
            string aPosition = string.Empty;
            string aField = string.Empty;
            int aSeparAt = -1;

            bool bNotEndValue = false;

            // Reads section ThreeGrid, key StatId followed by _POSITION, into a 512-character
            // buffer; for StatId 7 the key is 7_POSITION. The "" default makes a missing key look
            // the same as an empty list.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", bIniStr, 512, m_IniFile);

            aPosition = bIniStr.ToString();
            // Each pass takes one name off the front of the remaining text until nothing is left.
            while (aPosition!="")
            {
                aSeparAt = aPosition.IndexOf(" ", 0, aPosition.Length);
                if (aSeparAt != -1)
                {
                    aField = aPosition.Substring(0, aSeparAt);
                    // Remove keeps the separating space, and Trim then drops it along with any run
                    // of extra spaces, so "YCODE   YNAME" yields YCODE and then YNAME. Only the
                    // space character separates names; a tab does not.
                    aPosition = aPosition.Remove(0, aSeparAt).Trim();
                }
                else
                {
                    aField = aPosition;
                    aPosition = "";
                }

                // Matching is exact and case-sensitive. A name listed twice makes Columns.Add
                // throw, because a DataTable rejects duplicate column names.
                if (FACECODE.ColumnName == aField)
                    m_DataTable.Columns.Add(FACECODE.ColumnName, System.Type.GetType(FACECODE.DataType));
                else if (BEGINDATE.ColumnName == aField)
                    m_DataTable.Columns.Add(BEGINDATE.ColumnName, System.Type.GetType(BEGINDATE.DataType));
                else if (YCODE.ColumnName == aField)
                    m_DataTable.Columns.Add(YCODE.ColumnName, System.Type.GetType(YCODE.DataType));
                else if (YNAME.ColumnName == aField)
                    m_DataTable.Columns.Add(YNAME.ColumnName, System.Type.GetType(YNAME.DataType));
                else if (TOTCNT.ColumnName == aField)
                    m_DataTable.Columns.Add(TOTCNT.ColumnName, System.Type.GetType(TOTCNT.DataType));
                else if (TOTAMT.ColumnName == aField)
                    m_DataTable.Columns.Add(TOTAMT.ColumnName, System.Type.GetType(TOTAMT.DataType));
                else if (CGCODE.ColumnName == aField)
                    m_DataTable.Columns.Add(CGCODE.ColumnName, System.Type.GetType(CGCODE.DataType));
                else if (JSDATE.ColumnName == aField)
                    m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                else if (USECNT.ColumnName == aField)
                    m_DataTable.Columns.Add(USECNT.ColumnName, System.Type.GetType(USECNT.DataType));
                else if (USEDAY.ColumnName == aField)
                    m_DataTable.Columns.Add(USEDAY.ColumnName, System.Type.GetType(USEDAY.DataType));
                else if (USEAMT.ColumnName == aField)
                    m_DataTable.Columns.Add(USEAMT.ColumnName, System.Type.GetType(USEAMT.DataType));
                else if (ORDERCNT.ColumnName == aField)
                    m_DataTable.Columns.Add(ORDERCNT.ColumnName, System.Type.GetType(ORDERCNT.DataType));
                else if (CNO.ColumnName == aField)
                    m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                else if (PATIENT.ColumnName == aField)
                    m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                else if (PREGI.ColumnName == aField)
                    m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                else if (DJSDATE.ColumnName == aField)
                    m_DataTable.Columns.Add(DJSDATE.ColumnName, System.Type.GetType(DJSDATE.DataType));
                else if (DUSECNT.ColumnName == aField)
                    m_DataTable.Columns.Add(DUSECNT.ColumnName, System.Type.GetType(DUSECNT.DataType));
                else if (DUSEDAY.ColumnName == aField)
                    m_DataTable.Columns.Add(DUSEDAY.ColumnName, System.Type.GetType(DUSEDAY.DataType));
                else if (DUSEAMT.ColumnName == aField)
                    m_DataTable.Columns.Add(DUSEAMT.ColumnName, System.Type.GetType(DUSEAMT.DataType));

                // Set once any name has been read, matched or not. So a non-empty value that names
                // no known column leaves the table with no columns rather than the defaults.
                bNotEndValue = true;
            }

            // Taken only when the INI value was empty or missing: all nineteen columns are added
            // in declaration order.
            if (!bNotEndValue)
            {
                m_DataTable.Columns.Add(FACECODE.ColumnName, System.Type.GetType(FACECODE.DataType));
                m_DataTable.Columns.Add(BEGINDATE.ColumnName, System.Type.GetType(BEGINDATE.DataType));
                m_DataTable.Columns.Add(YCODE.ColumnName, System.Type.GetType(YCODE.DataType));
                m_DataTable.Columns.Add(YNAME.ColumnName, System.Type.GetType(YNAME.DataType));
                m_DataTable.Columns.Add(TOTCNT.ColumnName, System.Type.GetType(TOTCNT.DataType));
                m_DataTable.Columns.Add(TOTAMT.ColumnName, System.Type.GetType(TOTAMT.DataType));
                m_DataTable.Columns.Add(CGCODE.ColumnName, System.Type.GetType(CGCODE.DataType));
                m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                m_DataTable.Columns.Add(USECNT.ColumnName, System.Type.GetType(USECNT.DataType));
                m_DataTable.Columns.Add(USEDAY.ColumnName, System.Type.GetType(USEDAY.DataType));
                m_DataTable.Columns.Add(USEAMT.ColumnName, System.Type.GetType(USEAMT.DataType));
                m_DataTable.Columns.Add(ORDERCNT.ColumnName, System.Type.GetType(ORDERCNT.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(DJSDATE.ColumnName, System.Type.GetType(DJSDATE.DataType));
                m_DataTable.Columns.Add(DUSECNT.ColumnName, System.Type.GetType(DUSECNT.DataType));
                m_DataTable.Columns.Add(DUSEDAY.ColumnName, System.Type.GetType(DUSEDAY.DataType));
                m_DataTable.Columns.Add(DUSEAMT.ColumnName, System.Type.GetType(DUSEAMT.DataType));
            }
        }

        /// <summary>
        /// Sets a display caption for each existing column by its name. BEGINDATE and any column
        /// not listed get an empty caption. Each D-prefixed column shares the caption of its
        /// counterpart without the prefix, and FACECODE shares the caption of YCODE.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aDc = m_DataTable.Columns[i];
                if (aDc.ColumnName == FACECODE.ColumnName)
                    aDc.Caption = "코드";
                else if (aDc.ColumnName == YCODE.ColumnName)
                    aDc.Caption = "코드";
                else if (aDc.ColumnName == YNAME.ColumnName)
                    aDc.Caption = "처방명칭";
                else if (aDc.ColumnName == TOTCNT.ColumnName)
                    aDc.Caption = "총투여량";
                else if (aDc.ColumnName == TOTAMT.ColumnName)
                    aDc.Caption = "총액";
                else if (aDc.ColumnName == CGCODE.ColumnName)
                    aDc.Caption = "청구코드";
                else if (aDc.ColumnName == JSDATE.ColumnName)
                    aDc.Caption = "내원일";
                else if (aDc.ColumnName == USECNT.ColumnName)
                    aDc.Caption = "투여량";
                else if (aDc.ColumnName == USEDAY.ColumnName)
                    aDc.Caption = "투여일수";
                else if (aDc.ColumnName == USEAMT.ColumnName)
                    aDc.Caption = "총투여량";
                else if (aDc.ColumnName == ORDERCNT.ColumnName)
                    aDc.Caption = "처방횟수";
                else if (aDc.ColumnName == CNO.ColumnName)
                    aDc.Caption = "차트번호";
                else if (aDc.ColumnName == PATIENT.ColumnName)
                    aDc.Caption = "수진자";
                else if (aDc.ColumnName == PREGI.ColumnName)
                    aDc.Caption = "주민등록번호";
                else if (aDc.ColumnName == DJSDATE.ColumnName)
                    aDc.Caption = "내원일";
                else if (aDc.ColumnName == DUSECNT.ColumnName)
                    aDc.Caption = "투여량";
                else if (aDc.ColumnName == DUSEDAY.ColumnName)
                    aDc.Caption = "투여일수";
                else if (aDc.ColumnName == DUSEAMT.ColumnName)
                    aDc.Caption = "총투여량";
                else
                    aDc.Caption = "";
            }
        }

        /// <summary>
        /// Scans the rows in order and returns true at the first row whose aField cell matches
        /// aValue.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The cell text is trimmed but aValue is not, and the comparison is
                // case-sensitive. A DBNull cell reads as an empty string, so an aValue of ""
                // matches it. An aField that names no column makes the row indexer throw.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }

            // Reached only when no row matches, which includes a table with no rows.
            return false;
        }
    }
}
