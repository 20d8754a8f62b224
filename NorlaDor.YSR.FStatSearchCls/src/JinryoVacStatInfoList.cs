/*
 * Builds and describes the PATIENT table for a vaccination statistics result, with per-vaccine
 * dose counts (first through ninth, ten or more, and a total) next to patient details. The first
 * constructor creates the table inside the caller's DataSet and adds its columns in the order an
 * INI file lists for the current statistic, falling back to a fixed full layout when none is
 * listed. The other two constructors adopt an existing table from the DataSet only when its name
 * matches, and they leave its columns untouched. SetColsCaption then gives Korean headers to
 * whatever columns the table has, and IsExistRowValue checks whether any row already holds a given
 * value in a column.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Keeps the column descriptors as static fields shared by every instance, and works on the
    /// table held in m_DataTable, which this class assigns but does not declare.
    /// </summary>
    public class JinryoVacStatInfoList : UBDataTableInfo
    {
        #region Field

        /// <summary>
        /// The constructors that adopt an existing table accept it only if its name equals this
        /// value exactly.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo turns into a
        /// runtime type through Type.GetType.
        /// </summary>
        public static UBColumnInfo VNAME = new YSRComClass.UBColumnInfo("VNAME", "System.String", true);
        public static UBColumnInfo VCODE = new YSRComClass.UBColumnInfo("VCODE", "System.String", true);

        /// <summary>
        /// ONE through NINE, ETC and SUM are the integer count columns; the rest hold text, except
        /// BIRTHDAY, which holds a DateTime.
        /// </summary>
        public static UBColumnInfo ONE = new YSRComClass.UBColumnInfo("ONE", "System.Int32", true);
        public static UBColumnInfo TWO = new YSRComClass.UBColumnInfo("TWO", "System.Int32", true);        
        public static UBColumnInfo THREE = new YSRComClass.UBColumnInfo("THREE", "System.Int32", true);
        public static UBColumnInfo FOUR = new YSRComClass.UBColumnInfo("FOUR", "System.Int32", true);
        public static UBColumnInfo FIVE = new YSRComClass.UBColumnInfo("FIVE", "System.Int32", true);
        public static UBColumnInfo SIX = new YSRComClass.UBColumnInfo("SIX", "System.Int32", true);
        public static UBColumnInfo SEVEN = new YSRComClass.UBColumnInfo("SEVEN", "System.Int32", true);
        public static UBColumnInfo EIGHT = new YSRComClass.UBColumnInfo("EIGHT", "System.Int32", true);
        public static UBColumnInfo NINE = new YSRComClass.UBColumnInfo("NINE", "System.Int32", true);
        public static UBColumnInfo ETC = new YSRComClass.UBColumnInfo("ETC", "System.Int32", true);
        public static UBColumnInfo SUM = new YSRComClass.UBColumnInfo("SUM", "System.Int32", true);
        public static UBColumnInfo CNO = new YSRComClass.UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new YSRComClass.UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo GENDER = new YSRComClass.UBColumnInfo("GENDER", "System.String", true);
        public static UBColumnInfo BIRTHDAY = new YSRComClass.UBColumnInfo("BIRTHDAY", "System.DateTime", true);
        public static UBColumnInfo PREGI = new YSRComClass.UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo ADDRESS = new YSRComClass.UBColumnInfo("ADDRESS", "System.String", true);
        public static UBColumnInfo TEL = new YSRComClass.UBColumnInfo("TEL", "System.String", true);
        public static UBColumnInfo TEL2 = new YSRComClass.UBColumnInfo("TEL2", "System.String", true);

        #endregion Field

        #region MemberVariable

        /// <summary>
        /// Only its StatId is read, and only in SetColInfo, where it picks the INI key.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column order from.
        /// </summary>
        private string m_IniFile = string.Empty;

        #endregion MemberVariable

        #region Constructor

        /// <summary>
        /// Creates a new PATIENT table, adds it to aDataSet and builds its columns at once, so the
        /// table is ready for rows when the constructor returns.
        /// </summary>
        public JinryoVacStatInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            // With a null DataSet no table is created and m_DataTable keeps whatever value it
            // already had.
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // The DataSet throws DuplicateNameException if it already holds a table named
                // PATIENT.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    // Columns are built here, so aCondi must be non-null on this path, because
                    // SetColInfo reads its StatId.
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Adopts the table at aIndex as it is, without adding columns; an index outside the
        /// collection throws, and a table with another name leaves m_DataTable unset.
        /// </summary>
        public JinryoVacStatInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                if (aDataSet.Tables[aIndex].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aIndex];
                }
            }
        }

        /// <summary>
        /// Adopts the named table as it is, without adding columns, and only when it is found and
        /// is named PATIENT.
        /// </summary>
        public JinryoVacStatInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                // The collection's name lookup can fall back to a case-insensitive match, but the
                // exact comparison that follows rejects a table whose name differs only in case.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        #endregion Constructor


        #region Method
        #region 메모리 전용

        /// <summary>
        /// Adds columns in the order given by a space-separated list in the INI file, so each
        /// statistic can have its own column order, and adds the full default layout when the list
        /// is empty.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder str = new StringBuilder(512);
            string allCol = string.Empty;
            string colName = string.Empty;
            int initPosIndex = -1;
            bool isAdd = false;

            // Reads section TwoGrid, key StatId followed by "_POSITION" (for example "7_POSITION"
            // when StatId prints as 7), into a 512-character buffer; a missing key gives the empty
            // default.
            YSR.YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", str, 512, m_IniFile);
            allCol = str.ToString();
            // Takes one token per pass. For example, "VCODE  VNAME ONE" gives "VCODE" with
            // remainder "VNAME ONE" after Trim, then "VNAME" with remainder "ONE", then "ONE" with
            // an empty remainder, which ends the loop.
            while (allCol != "")
            {
                initPosIndex = allCol.IndexOf(" ", 0, allCol.Length);
                if (initPosIndex != -1)
                {
                    colName = allCol.Substring(0, initPosIndex);
                    // Trim removes the leading separator and any run of extra spaces. Only the
                    // space character splits tokens, so a tab stays inside a token and that token
                    // then matches no column.
                    allCol = allCol.Remove(0, initPosIndex).Trim();
                }
                else
                {
                    colName = allCol;
                    allCol = "";
                }

                // Matching is exact and case-sensitive, and a token that names no known column
                // adds nothing. If the list names the same column twice, the second Add throws
                // DuplicateNameException.
                if (VCODE.ColumnName == colName)
                {
                    // Type.GetType can resolve names such as "System.String" and "System.Int32"
                    // without an assembly name because they live in the core library.
                    m_DataTable.Columns.Add(VCODE.ColumnName, Type.GetType(VCODE.DataType));
                }
                else if (VNAME.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(VNAME.ColumnName, Type.GetType(VNAME.DataType));
                }
                else if (ONE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(ONE.ColumnName, Type.GetType(ONE.DataType));
                }
                else if (TWO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(TWO.ColumnName, Type.GetType(TWO.DataType));
                }
                else if (THREE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(THREE.ColumnName, Type.GetType(THREE.DataType));
                }
                else if (FOUR.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(FOUR.ColumnName, Type.GetType(FOUR.DataType));
                }
                else if (FIVE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(FIVE.ColumnName, Type.GetType(FIVE.DataType));
                }
                else if (SIX.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(SIX.ColumnName, Type.GetType(SIX.DataType));
                }
                else if (SEVEN.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(SEVEN.ColumnName, Type.GetType(SEVEN.DataType));
                }
                else if (EIGHT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(EIGHT.ColumnName, Type.GetType(EIGHT.DataType));
                }
                else if (NINE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(NINE.ColumnName, Type.GetType(NINE.DataType));
                }
                else if (ETC.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(ETC.ColumnName, Type.GetType(ETC.DataType));
                }
                else if (SUM.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(SUM.ColumnName, Type.GetType(SUM.DataType));
                }
                else if (CNO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                }
                else if (GENDER.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(GENDER.ColumnName, Type.GetType(GENDER.DataType));
                }
                else if (BIRTHDAY.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(BIRTHDAY.ColumnName, Type.GetType(BIRTHDAY.DataType));
                }
                else if (PREGI.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
                }
                else if (ADDRESS.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));
                }
                else if (TEL.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));
                }
                else if (TEL2.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));
                }
                // Set after every token, even one that matched no column, so the default layout
                // below is used only when the INI value is empty.
                isAdd = true;
            }

            // The default layout puts VCODE before VNAME, even though the fields declare VNAME
            // first.
            if (!isAdd)
            {
                m_DataTable.Columns.Add(VCODE.ColumnName, Type.GetType(VCODE.DataType));
                m_DataTable.Columns.Add(VNAME.ColumnName, Type.GetType(VNAME.DataType));
                m_DataTable.Columns.Add(ONE.ColumnName, Type.GetType(ONE.DataType));
                m_DataTable.Columns.Add(TWO.ColumnName, Type.GetType(TWO.DataType));
                m_DataTable.Columns.Add(THREE.ColumnName, Type.GetType(THREE.DataType));
                m_DataTable.Columns.Add(FOUR.ColumnName, Type.GetType(FOUR.DataType));
                m_DataTable.Columns.Add(FIVE.ColumnName, Type.GetType(FIVE.DataType));
                m_DataTable.Columns.Add(SIX.ColumnName, Type.GetType(SIX.DataType));
                m_DataTable.Columns.Add(SEVEN.ColumnName, Type.GetType(SEVEN.DataType));
                m_DataTable.Columns.Add(EIGHT.ColumnName, Type.GetType(EIGHT.DataType));
                m_DataTable.Columns.Add(NINE.ColumnName, Type.GetType(NINE.DataType));
                m_DataTable.Columns.Add(ETC.ColumnName, Type.GetType(ETC.DataType));
                m_DataTable.Columns.Add(SUM.ColumnName, Type.GetType(SUM.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(GENDER.ColumnName, Type.GetType(GENDER.DataType));
                m_DataTable.Columns.Add(BIRTHDAY.ColumnName, Type.GetType(BIRTHDAY.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(ADDRESS.ColumnName, Type.GetType(ADDRESS.DataType));
                m_DataTable.Columns.Add(TEL.ColumnName, Type.GetType(TEL.DataType));
                m_DataTable.Columns.Add(TEL2.ColumnName, Type.GetType(TEL2.DataType));
            }
        }

        /// <summary>
        /// Goes over the columns the table actually has, so it works with any INI-chosen subset or
        /// order, and it overwrites every caption, including ones set earlier.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dataColumn = m_DataTable.Columns[i];

                if (dataColumn.ColumnName == CNO.ColumnName)
                {
                    dataColumn.Caption = "차트번호";
                }
                else if (dataColumn.ColumnName == PATIENT.ColumnName)
                {
                    dataColumn.Caption = "수진자명";
                }
                else if (dataColumn.ColumnName == GENDER.ColumnName)
                {
                    dataColumn.Caption = "성별";
                }
                else if (dataColumn.ColumnName == BIRTHDAY.ColumnName)
                {
                    dataColumn.Caption = "생년월일";
                }
                else if (dataColumn.ColumnName == PREGI.ColumnName)
                {
                    dataColumn.Caption = "주민등록번호";
                }
                else if (dataColumn.ColumnName == ADDRESS.ColumnName)
                {
                    dataColumn.Caption = "주소";
                }
                else if (dataColumn.ColumnName == TEL.ColumnName)
                {
                    dataColumn.Caption = "전화번호";
                }
                else if (dataColumn.ColumnName == TEL2.ColumnName)
                {
                    dataColumn.Caption = "휴대전화";
                }
                else if (dataColumn.ColumnName == VNAME.ColumnName)
                {
                    dataColumn.Caption = "예방주사명";
                }
                else if (dataColumn.ColumnName == VCODE.ColumnName)
                {
                    dataColumn.Caption = "예방주사코드";
                }
                else if (dataColumn.ColumnName == ONE.ColumnName)
                {
                    // ONE through NINE are labelled as the first through ninth dose.
                    dataColumn.Caption = "1차";
                }
                else if (dataColumn.ColumnName == TWO.ColumnName)
                {
                    dataColumn.Caption = "2차";
                }
                else if (dataColumn.ColumnName == THREE.ColumnName)
                {
                    dataColumn.Caption = "3차";
                }
                else if (dataColumn.ColumnName == FOUR.ColumnName)
                {
                    dataColumn.Caption = "4차";
                }
                else if (dataColumn.ColumnName == FIVE.ColumnName)
                {
                    dataColumn.Caption = "5차";
                }
                else if (dataColumn.ColumnName == SIX.ColumnName)
                {
                    dataColumn.Caption = "6차";
                }
                else if (dataColumn.ColumnName == SEVEN.ColumnName)
                {
                    dataColumn.Caption = "7차";
                }
                else if (dataColumn.ColumnName == EIGHT.ColumnName)
                {
                    dataColumn.Caption = "8차";
                }
                else if (dataColumn.ColumnName == NINE.ColumnName)
                {
                    dataColumn.Caption = "9차";
                }
                else if (dataColumn.ColumnName == ETC.ColumnName)
                {
                    // ETC is labelled as the tenth dose and later.
                    dataColumn.Caption = "10차이상";
                }
                else if (dataColumn.ColumnName == SUM.ColumnName)
                {
                    // SUM is labelled as the total.
                    dataColumn.Caption = "합계";
                }
                else
                {
                    // A column that matches no descriptor gets an empty caption rather than
                    // keeping its default, which is its column name.
                    dataColumn.Caption = "";
                }
            }
        }


        /// <summary>
        /// Scans rows in order and stops at the first match; an empty table returns false.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // Each cell is turned into a string and trimmed, but aValue is not, so padded
                // input never matches. A null cell becomes an empty string and so matches an empty
                // aValue. A field name that is not a column throws ArgumentException.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue) return true;
            }
            return false;
        }
        #endregion 메모리 전용

        #endregion Method

    }
}
