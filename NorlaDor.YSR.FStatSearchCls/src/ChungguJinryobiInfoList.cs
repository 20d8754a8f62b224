/*
 * Describes the statistics result table. It holds a fixed set of typed column descriptors,
 * constructors that either create the table inside a caller's DataSet or adopt one already there,
 * and caption assignment. When this class creates the table, the column list and order come from
 * the ini entry keyed by the search condition's StatId. If that entry is empty, all thirteen
 * columns are used. Adopting an existing table adds no columns and succeeds only when the table's
 * name equals TableName; otherwise the wrapped table stays unset.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using NorlaDor.YSR.YSRComClass;

    public class ChungguJinryobiInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Search condition; its StatId selects the ini key that lists the columns to create.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the ini file that SetColInfo reads; it is read only when this object creates its
        /// own table.
        /// </summary>
        private string m_IniFile;
        /// <summary>
        /// Name given to a created table, and required of any table the other two constructors
        /// adopt.
        /// </summary>
        public static string TableName = "JinryoInfo";
        /// <summary>
        /// Shared column descriptors: a column name and a .NET type name that SetColInfo resolves
        /// with Type.GetType. Only JINRYOBI, CHUNGGU and BONGY are numeric (Double). The date
        /// columns are strings, which the manager fills with yyyy-MM-dd text.
        /// </summary>
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo JINRYOBI = new UBColumnInfo("JINRYOBI", "System.Double", true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double", true);
        public static UBColumnInfo JJGUBUN = new UBColumnInfo("JJGUBUN", "System.String", true);
        public static UBColumnInfo UNAME = new UBColumnInfo("UNAME", "System.String", true);
        public static UBColumnInfo UCODE = new UBColumnInfo("UCODE", "System.String", true);
        public static UBColumnInfo SERIAL = new UBColumnInfo("SERIAL", "System.String", true);
        public static UBColumnInfo TOTSERIAL = new UBColumnInfo("TOTSERIAL", "System.String", true);
        public static UBColumnInfo JRSDATE = new UBColumnInfo("JRSDATE", "System.String", true);
        public static UBColumnInfo ADMSDATE = new UBColumnInfo("ADMSDATE", "System.String", true);
        public static UBColumnInfo ADMEDATE = new UBColumnInfo("ADMEDATE", "System.String", true);

        /// <summary>
        /// Creates a new empty table named TableName, registers it in aDataSet and builds its
        /// columns. With a null DataSet nothing is created and the wrapped table stays unset. The
        /// DataSet rejects a second table of the same name, so one DataSet can hold only one table
        /// created this way.
        /// </summary>
        public ChungguJinryobiInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_IniFile = string.Empty;
            this.m_Condi = aCondi;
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
        /// Adopts the table at aIndex when its name equals TableName, taking its columns as they
        /// are and adding none. An index outside the collection makes the Tables indexer throw
        /// before the name is checked.
        /// </summary>
        public ChungguJinryobiInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_IniFile = string.Empty;
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if ((aDataSet != null) && (aDataSet.Tables[aIndex].TableName == TableName))
            {
                this.m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Adopts the table with the given name. The null check covers a name the DataSet does not
        /// contain, and the second check still requires that name to be TableName.
        /// </summary>
        public ChungguJinryobiInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_IniFile = string.Empty;
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if ((aDataSet != null) && (aDataSet.Tables[aTableName] != null) && (aDataSet.Tables[aTableName].TableName == TableName))
            {
                this.m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Scans rows in order and returns true at the first one whose value in aField, converted
        /// to text and trimmed, equals aValue exactly. aValue itself is not trimmed, and the match
        /// is case-sensitive. A null cell reads as an empty string, so an empty aValue matches it.
        /// An empty table returns false, and a field name the table lacks makes the row indexer
        /// throw.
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

        /// <summary>
        /// Adds columns in the order given by the OneGrid key "&lt;StatId&gt;_POSITION", a
        /// space-separated list of column names. For example, a value of "CNO PATIENT CHUNGGU"
        /// gives the table those three columns in that order. Tokens that match no descriptor are
        /// skipped, and a name listed twice makes Columns.Add throw on the second one.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder lpReturnedString = new StringBuilder(0x200);
            string aPos = string.Empty;
            string str2 = string.Empty;
            int index = -1;
            bool flag = false;
            // An absent key yields the empty default, which skips the loop entirely.
            CiniMgr.GetPrivateProfileString("OneGrid", this.m_Condi.StatId.ToString() + "_POSITION", "", lpReturnedString, 0x200, this.m_IniFile);
            aPos = lpReturnedString.ToString();
            while (aPos != "")
            {
                // Takes the text up to the first space as the token. Trim on the remainder drops
                // the separating spaces, so a run of spaces between names acts as one separator.
                index = aPos.IndexOf(" ", 0, aPos.Length);
                if (index != -1)
                {
                    str2 = aPos.Substring(0, index);
                    aPos = aPos.Remove(0, index).Trim();
                }
                else
                {
                    // No space is left, so the rest is the last token, and clearing aPos ends the
                    // loop.
                    str2 = aPos;
                    aPos = "";
                }
                if (CNO.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                }
                else if (JINRYOBI.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(JINRYOBI.ColumnName, Type.GetType(JINRYOBI.DataType));
                }
                else if (CHUNGGU.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
                }
                else if (BONGY.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                }
                else if (JJGUBUN.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(JJGUBUN.ColumnName, Type.GetType(JJGUBUN.DataType));
                }
                else if (UNAME.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));
                }
                else if (UCODE.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(UCODE.ColumnName, Type.GetType(UCODE.DataType));
                }
                else if (SERIAL.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(SERIAL.ColumnName, Type.GetType(SERIAL.DataType));
                }
                else if (TOTSERIAL.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(TOTSERIAL.ColumnName, Type.GetType(TOTSERIAL.DataType));
                }
                else if (JRSDATE.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(JRSDATE.ColumnName, Type.GetType(JRSDATE.DataType));
                }
                else if (ADMSDATE.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(ADMSDATE.ColumnName, Type.GetType(ADMSDATE.DataType));
                }
                else if (ADMEDATE.ColumnName == str2)
                {
                    this.m_DataTable.Columns.Add(ADMEDATE.ColumnName, Type.GetType(ADMEDATE.DataType));
                }
                // Set for any token, matched or not, so the default layout below is used only when
                // the ini value was empty.
                flag = true;
            }
            if (!flag)
            {
                // Default layout: all thirteen descriptors in declaration order.
                this.m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                this.m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                this.m_DataTable.Columns.Add(JINRYOBI.ColumnName, Type.GetType(JINRYOBI.DataType));
                this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
                this.m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                this.m_DataTable.Columns.Add(JJGUBUN.ColumnName, Type.GetType(JJGUBUN.DataType));
                this.m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));
                this.m_DataTable.Columns.Add(UCODE.ColumnName, Type.GetType(UCODE.DataType));
                this.m_DataTable.Columns.Add(SERIAL.ColumnName, Type.GetType(SERIAL.DataType));
                this.m_DataTable.Columns.Add(TOTSERIAL.ColumnName, Type.GetType(TOTSERIAL.DataType));
                this.m_DataTable.Columns.Add(JRSDATE.ColumnName, Type.GetType(JRSDATE.DataType));
                this.m_DataTable.Columns.Add(ADMSDATE.ColumnName, Type.GetType(ADMSDATE.DataType));
                this.m_DataTable.Columns.Add(ADMEDATE.ColumnName, Type.GetType(ADMEDATE.DataType));
            }
        }

        /// <summary>
        /// Sets each column's display caption by matching its name against the descriptors; a
        /// column not among them gets an empty caption. Because it walks only the columns that
        /// exist, it fits both ini-driven layouts and the default one, and it must run after the
        /// columns are built.
        /// </summary>
        public override void SetColsCaption()
        {
            DataColumn column;
            for (int i = 0; i < this.m_DataTable.Columns.Count; i++)
            {
                column = this.m_DataTable.Columns[i];
                if (column.ColumnName == CNO.ColumnName)
                {
                    column.Caption = "차트번호";
                }
                else if (column.ColumnName == PATIENT.ColumnName)
                {
                    column.Caption = "수진자명";
                }
                else if (column.ColumnName == JINRYOBI.ColumnName)
                {
                    column.Caption = "총진료비";
                }
                else if (column.ColumnName == CHUNGGU.ColumnName)
                {
                    column.Caption = "청구액";
                }
                else if (column.ColumnName == BONGY.ColumnName)
                {
                    column.Caption = "본인부담금";
                }
                else if (column.ColumnName == JJGUBUN.ColumnName)
                {
                    column.Caption = "정률/정액";
                }
                else if (column.ColumnName == UNAME.ColumnName)
                {
                    column.Caption = "조합명칭";
                }
                else if (column.ColumnName == UCODE.ColumnName)
                {
                    column.Caption = "조합코드";
                }
                else if (column.ColumnName == SERIAL.ColumnName)
                {
                    column.Caption = "명세서일련번호";
                }
                else if (column.ColumnName == TOTSERIAL.ColumnName)
                {
                    column.Caption = "명세서전체번호";
                }
                else if (column.ColumnName == JRSDATE.ColumnName)
                {
                    column.Caption = "진료일자";
                }
                else if (column.ColumnName == ADMSDATE.ColumnName)
                {
                    column.Caption = "시작일자";
                }
                else if (column.ColumnName == ADMEDATE.ColumnName)
                {
                    column.Caption = "종료일자";
                }
                else
                {
                    column.Caption = "";
                }
            }
        }
    }
}
