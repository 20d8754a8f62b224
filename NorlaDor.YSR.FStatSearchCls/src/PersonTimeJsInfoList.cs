/*
 * Defines the columns, captions and a row lookup for a table named JSO, using seventeen static
 * UBColumnInfo descriptors. The constructor that takes only a DataSet creates the table, adds it
 * to the DataSet and builds its columns through SetColInfo. SetColInfo takes the order and choice
 * of columns from the TwoGrid section of the ini file when a value is present. The other two
 * constructors attach to an existing table only when its name is JSO, and they add no columns.
 * SetColsCaption then sets display captions by column name, and IsExistRowValue searches the
 * loaded rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonTimeJsInfoList : YSRComClass.UBDataTableInfo
    {
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Public, static and not readonly, so an assignment changes the name used by every later
        /// construction and by the name checks in the other two constructors.
        /// </summary>
        public static string TableName = "JSO";

        /// <summary>
        /// Name and .NET type name for each column; SetColInfo passes DataType to
        /// System.Type.GetType, so it has to be a full type name such as System.Int32.
        /// </summary>
        public static YSRComClass.UBColumnInfo JSTIME = new YSRComClass.UBColumnInfo("JSTIME", "System.String", true);
        public static YSRComClass.UBColumnInfo CHO    = new YSRComClass.UBColumnInfo("CHO", "System.Int32", true);
        public static YSRComClass.UBColumnInfo JAE    = new YSRComClass.UBColumnInfo("JAE", "System.Int32", true);
        public static YSRComClass.UBColumnInfo MALE   = new YSRComClass.UBColumnInfo("MALE", "System.Int32", true);
        public static YSRComClass.UBColumnInfo FEMALE = new YSRComClass.UBColumnInfo("FEMALE", "System.Int32", true);
        public static YSRComClass.UBColumnInfo SUM    = new YSRComClass.UBColumnInfo("SUM", "System.Int32", true);
        public static YSRComClass.UBColumnInfo TOTJINRYOBI = new YSRComClass.UBColumnInfo("TOTJINRYOBI", "System.Decimal", true);
        public static YSRComClass.UBColumnInfo BONNGY = new YSRComClass.UBColumnInfo("BONNGY", "System.Decimal", true);
        public static YSRComClass.UBColumnInfo JSDATE = new YSRComClass.UBColumnInfo("JSDATE", "System.DateTime", true);
        public static YSRComClass.UBColumnInfo CNO = new YSRComClass.UBColumnInfo("CNO", "System.String", true);
        public static YSRComClass.UBColumnInfo PATIENT = new YSRComClass.UBColumnInfo("PATIENT", "System.String", true);
        public static YSRComClass.UBColumnInfo UDEPT = new YSRComClass.UBColumnInfo("UDEPT", "System.String", true);
        public static YSRComClass.UBColumnInfo JINRYOSIL = new YSRComClass.UBColumnInfo("JINRYOSIL", "System.String", true);
        public static YSRComClass.UBColumnInfo PREGI = new YSRComClass.UBColumnInfo("PREGI", "System.String", true);
        public static YSRComClass.UBColumnInfo TEL = new YSRComClass.UBColumnInfo("TEL", "System.String", true);
        public static YSRComClass.UBColumnInfo ADDRESS = new YSRComClass.UBColumnInfo("ADDRESS", "System.String", true);
        public static YSRComClass.UBColumnInfo TEL2 = new YSRComClass.UBColumnInfo("TEL2", "System.String", true);

        /// <summary>
        /// Read in SetColInfo, where StatId forms the ini key.
        /// </summary>
        YSRComClass.YSRStatSearchCondi m_Condi;

        /// <summary>
        /// Columns are built only when aDataSet is non-null; with a null DataSet this constructor
        /// does not set the table. The table is added to the DataSet before it has any columns.
        /// </summary>
        public PersonTimeJsInfoList(System.Data.DataSet aDataSet,
                                    YSRComClass.YSRStatSearchCondi aCondi,
                                    string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (this.m_DataTable != null)
                {
                    this.SetColInfo();
                }
            }
        }

        /// <summary>
        /// Reuses the table at aIndex without changing its columns; if that table has a different
        /// name, m_DataTable is not set here. An index outside the DataSet's tables throws.
        /// </summary>
        public PersonTimeJsInfoList(System.Data.DataSet aDataSet, int aIndex,
                                    YSRComClass.YSRStatSearchCondi aCondi,
                                    string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Same check, done by name; DataSet.Tables returns null for an unknown name, so reading
        /// TableName then throws.
        /// </summary>
        public PersonTimeJsInfoList(System.Data.DataSet aDataSet, string aTableName,
                                    YSRComClass.YSRStatSearchCondi aCondi,
                                    string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Builds the columns either in the order listed under TwoGrid, key StatId followed by
        /// _POSITION, or, when that value is empty, as all seventeen columns in declaration order.
        /// </summary>
        private void SetColInfo()
        {
            System.Text.StringBuilder aPostionSB = new System.Text.StringBuilder(0x200);

            string aCombineString = String.Empty;
            string aPosition = String.Empty;
            int aIndex = -1;
            bool aUseCiniPosition = false;
            YSRComClass.CiniMgr.GetPrivateProfileString("TwoGrid"
                                                       , this.m_Condi.StatId.ToString() + "_POSITION"
                                                       , ""
                                                       , aPostionSB, 0x200, this.m_IniFile);

            aCombineString = aPostionSB.ToString();
            // Space-separated names are taken one at a time and an unknown name adds nothing. A
            // name listed twice makes Columns.Add throw, because a DataTable cannot hold two
            // columns with the same name. With "CNO PATIENT XYZ" the table gets CNO and then
            // PATIENT.
            while (aCombineString != "")
            {
                aIndex = aCombineString.IndexOf(" ", 0, aCombineString.Length);
                if (aIndex != -1)
                {
                    aPosition = aCombineString.Substring(0, aIndex);
                    // Trim after Remove skips the separator and any repeated spaces.
                    aCombineString = aCombineString.Remove(0, aIndex).Trim();
                }
                else
                {
                    aPosition = aCombineString;
                    aCombineString = "";
                }

                if (JSTIME.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(JSTIME.ColumnName, System.Type.GetType(JSTIME.DataType));
                }
                else if (CHO.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(CHO.ColumnName, System.Type.GetType(CHO.DataType));
                }
                else if (JAE.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(JAE.ColumnName, System.Type.GetType(JAE.DataType));
                }
                else if (MALE.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(MALE.ColumnName, System.Type.GetType(MALE.DataType));
                }
                else if (FEMALE.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(FEMALE.ColumnName, System.Type.GetType(FEMALE.DataType));
                }
                else if (SUM.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(SUM.ColumnName, System.Type.GetType(SUM.DataType));
                }
                else if (TOTJINRYOBI.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                }
                else if (BONNGY.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                }
                else if (JSDATE.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                }
                else if (CNO.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (UDEPT.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
                }
                else if (JINRYOSIL.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(JINRYOSIL.ColumnName, System.Type.GetType(JINRYOSIL.DataType));
                }
                else if (PREGI.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                }
                else if (TEL.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
                }
                else if (ADDRESS.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
                }
                else if (TEL2.ColumnName == aPosition)
                {
                    this.m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
                }
                // Set after any token, known or not, so a value made only of unknown names leaves
                // the table with no columns.
                aUseCiniPosition = true;
            }

            // Default layout, used when the ini value is missing or empty.
            if (!aUseCiniPosition)
            {
                this.m_DataTable.Columns.Add(JSTIME.ColumnName, System.Type.GetType(JSTIME.DataType));
                this.m_DataTable.Columns.Add(CHO.ColumnName, System.Type.GetType(CHO.DataType));
                this.m_DataTable.Columns.Add(JAE.ColumnName, System.Type.GetType(JAE.DataType));
                this.m_DataTable.Columns.Add(MALE.ColumnName, System.Type.GetType(MALE.DataType));
                this.m_DataTable.Columns.Add(FEMALE.ColumnName, System.Type.GetType(FEMALE.DataType));
                this.m_DataTable.Columns.Add(SUM.ColumnName, System.Type.GetType(SUM.DataType));
                this.m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, System.Type.GetType(TOTJINRYOBI.DataType));
                this.m_DataTable.Columns.Add(BONNGY.ColumnName, System.Type.GetType(BONNGY.DataType));
                this.m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                this.m_DataTable.Columns.Add(UDEPT.ColumnName, System.Type.GetType(UDEPT.DataType));
                this.m_DataTable.Columns.Add(JINRYOSIL.ColumnName, System.Type.GetType(JINRYOSIL.DataType));
                this.m_DataTable.Columns.Add(PREGI.ColumnName, System.Type.GetType(PREGI.DataType));
                this.m_DataTable.Columns.Add(TEL.ColumnName, System.Type.GetType(TEL.DataType));
                this.m_DataTable.Columns.Add(ADDRESS.ColumnName, System.Type.GetType(ADDRESS.DataType));
                this.m_DataTable.Columns.Add(TEL2.ColumnName, System.Type.GetType(TEL2.DataType));
            }
        }

        /// <summary>
        /// 기본 클래스의 SetColsCaption 함수를 Override한다.
        /// </summary>       
        public override void SetColsCaption()
        {
            // Only columns present in the table get a caption; a column whose name is outside the
            // seventeen keeps DataColumn's default caption, which is its column name.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aColumn = m_DataTable.Columns[i];
                if (aColumn.ColumnName == JSTIME.ColumnName)
                {
                    aColumn.Caption = "시간"; 
                }
                else if(aColumn.ColumnName == CHO.ColumnName)
                {
                    aColumn.Caption = "초진";
                }
                else if (aColumn.ColumnName == JAE.ColumnName)
                {
                    aColumn.Caption = "재진";
                }
                else if (aColumn.ColumnName == MALE.ColumnName)
                {
                    aColumn.Caption = "남";
                }
                else if (aColumn.ColumnName == FEMALE.ColumnName)
                {
                    aColumn.Caption = "여";
                }
                else if (aColumn.ColumnName == SUM.ColumnName)
                {
                    aColumn.Caption = "합계";
                }
                else if (aColumn.ColumnName == TOTJINRYOBI.ColumnName)
                {
                    aColumn.Caption = "총진료비";
                }
                else if (aColumn.ColumnName == BONNGY.ColumnName)
                {
                    aColumn.Caption = "비급여";
                }
                else if (aColumn.ColumnName == JSDATE.ColumnName)
                {
                    aColumn.Caption = "내원일";
                }
                else if (aColumn.ColumnName == CNO.ColumnName)
                {
                    aColumn.Caption = "차트번호";
                }
                else if (aColumn.ColumnName == PATIENT.ColumnName)
                {
                    aColumn.Caption = "수진자";
                }
                else if (aColumn.ColumnName == UDEPT.ColumnName)
                {
                    aColumn.Caption = "보험구분";
                }
                else if (aColumn.ColumnName == JINRYOSIL.ColumnName)
                {
                    aColumn.Caption = "진료실";
                }

                else if (aColumn.ColumnName == PREGI.ColumnName)
                {
                    aColumn.Caption = "주민등록번호";
                }
                else if (aColumn.ColumnName == TEL.ColumnName)
                {
                    aColumn.Caption = "전화번호";
                }
                else if (aColumn.ColumnName == ADDRESS.ColumnName)
                {
                    aColumn.Caption = "주소";
                }
                else if (aColumn.ColumnName == TEL2.ColumnName)
                {
                    aColumn.Caption = "휴대전화";
                }
            }
        }

        #region 기능함수

        /// <summary>
        /// Scans the rows in order and returns true at the first row whose value in aField, as text
        /// with spaces trimmed, equals aValue. aValue itself is not trimmed, so a stored " 12 "
        /// matches "12", but a stored "12" does not match " 12". A null value reads as an empty
        /// string. An empty table returns false, and a field name that is not in the table throws.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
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
        #endregion    
    }
}
