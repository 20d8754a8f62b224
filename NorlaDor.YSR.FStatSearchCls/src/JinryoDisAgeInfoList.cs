/*
 * Defines a DataTable named DisAgeInfo with up to nineteen typed columns, gives the columns
 * display captions, and checks whether any row holds a given value. The first constructor builds a
 * new table, adds it to the caller's DataSet, and picks its columns with SetColInfo. SetColInfo
 * reads the column list and its order from an INI entry chosen by the search condition's StatId.
 * The other two constructors adopt a table already in the DataSet and leave its columns as they
 * are. SetColsCaption and IsExistRowValue then work on whichever table is held in m_DataTable, so
 * one of the constructors must have set it first.
 */
#region using

using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

#endregion

namespace NorlaDor.YSR.FStatSearchCls
{
    public class JinryoDisAgeInfoList : UBDataTableInfo
    {
        #region Member Definitions

        /// <summary>
        /// Every constructor uses this name: the first gives it to the new table, and the other two
        /// adopt a table only if its name equals it.
        /// </summary>
        public static string TableName = "DisAgeInfo";
        /// <summary>
        /// Each descriptor pairs a column name with a CLR type name that SetColInfo passes to
        /// Type.GetType. The names double as the tokens looked for in the INI column list and as
        /// the keys SetColsCaption matches on.
        /// </summary>
        public static UBColumnInfo SCODE = new UBColumnInfo("SCODE", "System.String", true);
        public static UBColumnInfo KNAME = new UBColumnInfo("KNAME", "System.String", true);
        public static UBColumnInfo PCNT = new UBColumnInfo("PCNT", "System.Int64", true);
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Int64", true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Int64", true);
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Int64", true);
        public static UBColumnInfo AGE = new UBColumnInfo("AGE", "System.String", true);
        public static UBColumnInfo CHO = new UBColumnInfo("CHO", "System.Int32", true);
        public static UBColumnInfo JAE = new UBColumnInfo("JAE", "System.Int32", true);
        public static UBColumnInfo MALE = new UBColumnInfo("MALE", "System.Int32", true);
        public static UBColumnInfo FEMALE = new UBColumnInfo("FEMALE", "System.Int32", true);
        public static UBColumnInfo SUM = new UBColumnInfo("SUM", "System.Int64", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo TEL = new UBColumnInfo("TEL", "System.String", true);
        public static UBColumnInfo ADDRESS = new UBColumnInfo("ADDRESS", "System.String", true);
        public static UBColumnInfo UNAME = new UBColumnInfo("UNAME", "System.String", true);
        public static UBColumnInfo LASTJINDATE = new UBColumnInfo("LASTJINDATE", "System.String", true);

        #endregion

        /// <summary>
        /// Holds the search condition. In this class it is read only for its StatId, which
        /// SetColInfo uses to build the INI key, so it must be non-null when the first constructor
        /// gets a non-null DataSet.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column layout from.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Builds a fresh table and registers it in aDataSet before choosing its columns. If
        /// aDataSet is null, no table is made, SetColInfo never runs, and m_DataTable keeps
        /// whatever the base type gave it.
        /// </summary>
        public JinryoDisAgeInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(JinryoDisAgeInfoList.TableName);

                // DataSet.Tables.Add throws a DuplicateNameException if the set already holds a
                // table with this name, so one DataSet can take only one table built this way.
                aDataSet.Tables.Add(m_DataTable);

                // m_DataTable has just been assigned a new DataTable, so this test always passes.
                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }       
        }

        /// <summary>
        /// Adopts the table at position aIndex, keeping its existing columns and rows; SetColInfo
        /// is not called. The DataSet indexer throws if aIndex is outside the collection. If the
        /// name at that position is not DisAgeInfo, m_DataTable is left unset by this constructor.
        /// </summary>
        public JinryoDisAgeInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == JinryoDisAgeInfoList.TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Adopts the table with the given name, keeping its existing columns and SetColInfo is not
        /// called. The name check runs on the indexer's result, so aTableName must name a table
        /// already in aDataSet.
        /// </summary>
        public JinryoDisAgeInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == JinryoDisAgeInfoList.TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }
        /// <summary>
        /// Adds columns to the new table in the order listed by the INI entry, or all nineteen in
        /// declared order when the entry is empty or missing.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder sbTable1 = new StringBuilder(512);

            string sKeys = "";
            string sKey = "";

            int iPos = -1;
            bool bFlag = false;

            // Reads section "ThreeGrid", key StatId + "_POSITION", with an empty default, into a
            // 512-character buffer. For example, StatId 7 reads key "7_POSITION".
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbTable1, 512, m_IniFile);

            sKeys = sbTable1.ToString();

            // Splits the value on single spaces. For example, "KNAME SCODE PCNT" gives KNAME, then
            // SCODE, then PCNT, and the columns are added in that order. Trimming the remainder
            // folds runs of spaces into one break. A leading space gives one empty token that
            // matches nothing. Tabs are not split on.
            while (sKeys != "")
            {
                iPos = sKeys.IndexOf(" ", 0, sKeys.Length);

                if (iPos != -1)
                {
                    sKey = sKeys.Substring(0, iPos);
                    // Remove(0, iPos) keeps the space itself, and Trim then removes it together
                    // with any trailing blanks. For example, "A B " becomes "B".
                    sKeys = sKeys.Remove(0, iPos).Trim();
                }
                else
                {
                    sKey = sKeys;
                    sKeys = "";
                }

                #region 또는 IsValid

                // A token equal to no column name is skipped without error. Matching is exact and
                // case-sensitive, so "scode" adds nothing. A name listed twice makes Columns.Add
                // throw, because a DataTable cannot hold two columns with the same name.
                if (JinryoDisAgeInfoList.SCODE.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.SCODE.ColumnName, Type.GetType(JinryoDisAgeInfoList.SCODE.DataType));
                }
                else if (JinryoDisAgeInfoList.KNAME.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.KNAME.ColumnName, Type.GetType(JinryoDisAgeInfoList.KNAME.DataType));
                }
                else if (JinryoDisAgeInfoList.PCNT.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.PCNT.ColumnName, Type.GetType(JinryoDisAgeInfoList.PCNT.DataType));
                }
                else if (JinryoDisAgeInfoList.TOTJINRYOBI.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.TOTJINRYOBI.ColumnName, Type.GetType(JinryoDisAgeInfoList.TOTJINRYOBI.DataType));
                }
                else if (JinryoDisAgeInfoList.CHUNGGU.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.CHUNGGU.ColumnName, Type.GetType(JinryoDisAgeInfoList.CHUNGGU.DataType));
                }
                else if (JinryoDisAgeInfoList.BONGY.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.BONGY.ColumnName, Type.GetType(JinryoDisAgeInfoList.BONGY.DataType));
                }
                else if (JinryoDisAgeInfoList.AGE.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.AGE.ColumnName, Type.GetType(JinryoDisAgeInfoList.AGE.DataType));
                }
                else if (JinryoDisAgeInfoList.CHO.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.CHO.ColumnName, Type.GetType(JinryoDisAgeInfoList.CHO.DataType));
                }
                else if (JinryoDisAgeInfoList.JAE.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.JAE.ColumnName, Type.GetType(JinryoDisAgeInfoList.JAE.DataType));
                }
                else if (JinryoDisAgeInfoList.MALE.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.MALE.ColumnName, Type.GetType(JinryoDisAgeInfoList.MALE.DataType));
                }
                else if (JinryoDisAgeInfoList.FEMALE.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.FEMALE.ColumnName, Type.GetType(JinryoDisAgeInfoList.FEMALE.DataType));
                }
                else if (JinryoDisAgeInfoList.SUM.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.SUM.ColumnName, Type.GetType(JinryoDisAgeInfoList.SUM.DataType));
                }
                else if (JinryoDisAgeInfoList.CNO.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.CNO.ColumnName, Type.GetType(JinryoDisAgeInfoList.CNO.DataType));
                }
                else if (JinryoDisAgeInfoList.PATIENT.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.PATIENT.ColumnName, Type.GetType(JinryoDisAgeInfoList.PATIENT.DataType));
                }
                else if (JinryoDisAgeInfoList.PREGI.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.PREGI.ColumnName, Type.GetType(JinryoDisAgeInfoList.PREGI.DataType));
                }
                else if (JinryoDisAgeInfoList.TEL.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.TEL.ColumnName, Type.GetType(JinryoDisAgeInfoList.TEL.DataType));
                }
                else if (JinryoDisAgeInfoList.ADDRESS.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.ADDRESS.ColumnName, Type.GetType(JinryoDisAgeInfoList.ADDRESS.DataType));
                }
                else if (JinryoDisAgeInfoList.UNAME.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.UNAME.ColumnName, Type.GetType(JinryoDisAgeInfoList.UNAME.DataType));
                }
                else if (JinryoDisAgeInfoList.LASTJINDATE.ColumnName == sKey)
                {
                    m_DataTable.Columns.Add(JinryoDisAgeInfoList.LASTJINDATE.ColumnName, Type.GetType(JinryoDisAgeInfoList.LASTJINDATE.DataType));
                }

                #endregion

                // Set after any token is read, even one that matched no column. So an INI value
                // made only of unknown names leaves the table with no columns, instead of falling
                // back to the full default set.
                bFlag = true;
            }

            // Reached only when the INI value was empty. It adds all nineteen columns in the same
            // order as the static descriptors.
            if (! bFlag)
            {
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.SCODE.ColumnName, Type.GetType(JinryoDisAgeInfoList.SCODE.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.KNAME.ColumnName, Type.GetType(JinryoDisAgeInfoList.KNAME.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.PCNT.ColumnName, Type.GetType(JinryoDisAgeInfoList.PCNT.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.TOTJINRYOBI.ColumnName, Type.GetType(JinryoDisAgeInfoList.TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.CHUNGGU.ColumnName, Type.GetType(JinryoDisAgeInfoList.CHUNGGU.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.BONGY.ColumnName, Type.GetType(JinryoDisAgeInfoList.BONGY.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.AGE.ColumnName, Type.GetType(JinryoDisAgeInfoList.AGE.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.CHO.ColumnName, Type.GetType(JinryoDisAgeInfoList.CHO.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.JAE.ColumnName, Type.GetType(JinryoDisAgeInfoList.JAE.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.MALE.ColumnName, Type.GetType(JinryoDisAgeInfoList.MALE.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.FEMALE.ColumnName, Type.GetType(JinryoDisAgeInfoList.FEMALE.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.SUM.ColumnName, Type.GetType(JinryoDisAgeInfoList.SUM.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.CNO.ColumnName, Type.GetType(JinryoDisAgeInfoList.CNO.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.PATIENT.ColumnName, Type.GetType(JinryoDisAgeInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.PREGI.ColumnName, Type.GetType(JinryoDisAgeInfoList.PREGI.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.TEL.ColumnName, Type.GetType(JinryoDisAgeInfoList.TEL.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.ADDRESS.ColumnName, Type.GetType(JinryoDisAgeInfoList.ADDRESS.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.UNAME.ColumnName, Type.GetType(JinryoDisAgeInfoList.UNAME.DataType));
                m_DataTable.Columns.Add(JinryoDisAgeInfoList.LASTJINDATE.ColumnName, Type.GetType(JinryoDisAgeInfoList.LASTJINDATE.DataType));
            }
        }

        /// <summary>
        /// Gives each column a display caption by matching its name. Because it loops over the
        /// columns the table actually has, it works both for tables built by SetColInfo and for
        /// adopted ones. A column with any other name gets an empty caption, so a caption set
        /// earlier is overwritten. m_DataTable must be set before this is called.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dataColumn = m_DataTable.Columns[i];

                if (dataColumn.ColumnName == JinryoDisAgeInfoList.SCODE.ColumnName)
                {
                    dataColumn.Caption = "상병기호";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.KNAME.ColumnName)
                {
                    dataColumn.Caption = "명칭";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.PCNT.ColumnName)
                {
                    dataColumn.Caption = "환자수";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.TOTJINRYOBI.ColumnName)
                {
                    dataColumn.Caption = "총진료비";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.CHUNGGU.ColumnName)
                {
                    dataColumn.Caption = "청구액";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.BONGY.ColumnName)
                {
                    dataColumn.Caption = "본인부담금";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.AGE.ColumnName)
                {
                    dataColumn.Caption = "연령별";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.CHO.ColumnName)
                {
                    dataColumn.Caption = "초진";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.JAE.ColumnName)
                {
                    dataColumn.Caption = "재진";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.MALE.ColumnName)
                {
                    dataColumn.Caption = "남";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.FEMALE.ColumnName)
                {
                    dataColumn.Caption = "여";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.SUM.ColumnName)
                {
                    dataColumn.Caption = "합계";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.CNO.ColumnName)
                {
                    dataColumn.Caption = "차트번호";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.PATIENT.ColumnName)
                {
                    dataColumn.Caption = "수진자";
                }
                else if(dataColumn.ColumnName == JinryoDisAgeInfoList.PREGI.ColumnName)
                {
                    dataColumn.Caption = "주민등록번호";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.TEL.ColumnName)
                {
                    dataColumn.Caption = "전화번호";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.ADDRESS.ColumnName)
                {
                    dataColumn.Caption = "주소";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.UNAME.ColumnName)
                {
                    dataColumn.Caption = "담당의사";
                }
                else if (dataColumn.ColumnName == JinryoDisAgeInfoList.LASTJINDATE.ColumnName)
                {
                    dataColumn.Caption = "진료일자";
                }
                else
                {
                    // Clears the caption of any column not in the list above. It does not keep the
                    // caption DataColumn had before.
                    dataColumn.Caption = "";
                }
            }
        }

        /// <summary>
        /// Scans the rows in order and returns true at the first whose aField cell, converted to a
        /// string and trimmed, equals aValue exactly. aValue itself is not trimmed. For example, a
        /// cell "A01 " matches "A01" but not " A01". A DBNull cell converts to an empty string, so
        /// aValue "" matches rows with no value. aField must name an existing column, or the row
        /// indexer throws. An empty table returns false.
        /// </summary>
        public Boolean IsExistRowValue(String aField, String aValue)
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
