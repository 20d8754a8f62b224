/*
 * Creates, adopts and labels a DataTable named PATIENT inside a caller's DataSet. One constructor
 * creates the table and lays out its columns from a space-separated list of column names read from
 * an INI file, under a key built from the search condition's StatId. If that list is empty, it
 * adds all seventeen columns in a fixed order. The other two constructors only attach to a table
 * already in the DataSet whose name matches, and they leave its schema as it is. Column names and
 * types come from the shared static UBColumnInfo descriptors, which SetColsCaption matches again
 * to give each column its display caption.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using System;
    using System.Data;
    using System.Text;
    using NorlaDor.YSR.YSRComClass;

    /// <summary>
    /// The table this object manages is m_DataTable, which is not declared here and so comes from
    /// UBDataTableInfo; every method below works on it, so a constructor must have set it before
    /// they run.
    /// </summary>
    public class IncomePerMonthInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column layout from; each constructor
        /// stores it, but only the creating constructor goes on to read it.
        /// </summary>
        public string m_IniFile = string.Empty;
        /// <summary>
        /// Search condition whose StatId picks the INI key, e.g. StatId 7 reads key "7_POSITION"; a
        /// null condition makes the creating constructor throw when SetColInfo reads StatId.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Name given to a newly created table and required of an existing one by the two attaching
        /// constructors, so a DataSet table with any other name is never adopted.
        /// </summary>
        public static string TableName = "PATIENT";
        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo resolves with
        /// Type.GetType; the same ColumnName values are matched against INI tokens and again in
        /// SetColsCaption, so renaming one here changes all three places together.
        /// </summary>
        public static UBColumnInfo UDEPTHAN = new UBColumnInfo("UDEPTHAN", "System.String", true);
        public static UBColumnInfo TOTPRICE = new UBColumnInfo("TOTPRICE", "System.Double", true);
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
        public static UBColumnInfo RECVMONEY = new UBColumnInfo("RECVMONEY", "System.Double", true);
        public static UBColumnInfo BONGY = new UBColumnInfo("BONGY", "System.Double", true);
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
        public static UBColumnInfo CHO = new UBColumnInfo("CHO", "System.Int32", true);
        public static UBColumnInfo JAE = new UBColumnInfo("JAE", "System.Int32", true);
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32", true);
        public static UBColumnInfo PERJINRYOBI = new UBColumnInfo("PERJINRYOBI", "System.Double", true);
        public static UBColumnInfo PERCHUNGGU = new UBColumnInfo("PERCHUNGGU", "System.Double", true);
        public static UBColumnInfo BILLAMT = new UBColumnInfo("BILLAMT", "System.Double", true);
        public static UBColumnInfo CARDAMT = new UBColumnInfo("CARDAMT", "System.Double", true);
        public static UBColumnInfo TOTTAXJINRYOBI = new UBColumnInfo("TOTTAXJINRYOBI", "System.Double", true);
        public static UBColumnInfo TAXBILL = new UBColumnInfo("TAXBILL", "System.Double", true);
        public static UBColumnInfo TAXCARD = new UBColumnInfo("TAXCARD", "System.Double", true);

        /// <summary>
        /// Creates a fresh PATIENT table, adds it to aDataSet and builds its columns; with a null
        /// DataSet nothing is created, and a DataSet already holding a PATIENT table makes
        /// Tables.Add throw.
        /// </summary>
        public IncomePerMonthInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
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
        /// Adopts the table at aIndex only when its name is exactly PATIENT, leaving m_DataTable
        /// untouched otherwise; columns are not rebuilt, and an index outside the collection throws
        /// instead of being skipped.
        /// </summary>
        public IncomePerMonthInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if ((aDataSet != null) && (aDataSet.Tables[aIndex].TableName == TableName))
            {
                this.m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Same as the index form but looks the table up by name; Tables[aTableName] gives null for
        /// an unknown name, and the null check catches that before TableName is read.
        /// </summary>
        public IncomePerMonthInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if ((aDataSet != null) && (aDataSet.Tables[aTableName] != null) && (aDataSet.Tables[aTableName].TableName == TableName))
            {
                this.m_DataTable = aDataSet.Tables[aTableName];
            }
        }

        /// <summary>
        /// Linear scan that returns true at the first row whose cell in aField, turned into text
        /// and trimmed, equals aValue exactly and case-sensitively; aValue itself is not trimmed,
        /// so " A" never matches. A DBNull cell becomes an empty string, so searching for ""
        /// matches null cells, and an unknown column name throws.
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
        /// Builds the column set in the order the INI value lists it; when that value is empty or
        /// missing, it adds the full default list instead.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder lstr_Buffer = new StringBuilder(512);
            string lstr_SP = string.Empty;
            string lstr_TEMP = string.Empty;
            int li_H = -1;
            bool lb_IsExist = false;
            // Reads up to 0x200 (512) characters from section OneGrid; the empty default makes a
            // missing key skip the parsing loop and fall through to the defaults.
            CiniMgr.GetPrivateProfileString("OneGrid", this.m_Condi.StatId.ToString() + "_POSITION", "", lstr_Buffer, 0x200, this.m_IniFile);
            lstr_SP = lstr_Buffer.ToString();
            // Splits the value on spaces: the text before the first space is the token, and the
            // rest is trimmed so runs of spaces collapse. E.g. "CHO  JAE TAXBILL" yields CHO, then
            // JAE, then TAXBILL, and adds those three columns in that order.
            while (lstr_SP != "")
            {
                li_H = lstr_SP.IndexOf(" ", 0, lstr_SP.Length);
                if (li_H != -1)
                {
                    lstr_TEMP = lstr_SP.Substring(0, li_H);
                    lstr_SP = lstr_SP.Remove(0, li_H).Trim();
                }
                else
                {
                    lstr_TEMP = lstr_SP;
                    lstr_SP = "";
                }
                // Matching is exact and case-sensitive; tokens that match no descriptor are
                // ignored, while a repeated token adds the same column twice, which DataTable
                // rejects with an exception.
                if (UDEPTHAN.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(UDEPTHAN.ColumnName, Type.GetType(UDEPTHAN.DataType));
                }
                else if (TOTPRICE.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(TOTPRICE.ColumnName, Type.GetType(TOTPRICE.DataType));
                }
                else if (TOTJINRYOBI.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                }
                else if (CHUNGGU.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
                }
                else if (RECVMONEY.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, Type.GetType(RECVMONEY.DataType));
                }
                else if (BONGY.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                }
                else if (BONNGY.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                }
                else if (CHO.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(CHO.ColumnName, Type.GetType(CHO.DataType));
                }
                else if (JAE.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(JAE.ColumnName, Type.GetType(JAE.DataType));
                }
                else if (PACNT.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
                }
                else if (PERJINRYOBI.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(PERJINRYOBI.ColumnName, Type.GetType(PERJINRYOBI.DataType));
                }
                else if (PERCHUNGGU.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(PERCHUNGGU.ColumnName, Type.GetType(PERCHUNGGU.DataType));
                }
                else if (BILLAMT.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(BILLAMT.ColumnName, Type.GetType(BILLAMT.DataType));
                }
                else if (CARDAMT.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(CARDAMT.ColumnName, Type.GetType(CARDAMT.DataType));
                }
                else if (TOTTAXJINRYOBI.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(TOTTAXJINRYOBI.ColumnName, Type.GetType(TOTTAXJINRYOBI.DataType));
                }
                else if (TAXBILL.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(TAXBILL.ColumnName, Type.GetType(TAXBILL.DataType));
                }
                else if (TAXCARD.ColumnName == lstr_TEMP)
                {
                    this.m_DataTable.Columns.Add(TAXCARD.ColumnName, Type.GetType(TAXCARD.DataType));
                }
                // Set after any token, known or not, so a value holding only unknown names leaves
                // the table with no columns rather than falling back to the defaults.
                lb_IsExist = true;
            }
            // Still false only when the INI value was empty, in which case all seventeen columns
            // are added in their declaration order.
            if (!lb_IsExist)
            {
                this.m_DataTable.Columns.Add(UDEPTHAN.ColumnName, Type.GetType(UDEPTHAN.DataType));
                this.m_DataTable.Columns.Add(TOTPRICE.ColumnName, Type.GetType(TOTPRICE.DataType));
                this.m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, Type.GetType(CHUNGGU.DataType));
                this.m_DataTable.Columns.Add(RECVMONEY.ColumnName, Type.GetType(RECVMONEY.DataType));
                this.m_DataTable.Columns.Add(BONGY.ColumnName, Type.GetType(BONGY.DataType));
                this.m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                this.m_DataTable.Columns.Add(CHO.ColumnName, Type.GetType(CHO.DataType));
                this.m_DataTable.Columns.Add(JAE.ColumnName, Type.GetType(JAE.DataType));
                this.m_DataTable.Columns.Add(PACNT.ColumnName, Type.GetType(PACNT.DataType));
                this.m_DataTable.Columns.Add(PERJINRYOBI.ColumnName, Type.GetType(PERJINRYOBI.DataType));
                this.m_DataTable.Columns.Add(PERCHUNGGU.ColumnName, Type.GetType(PERCHUNGGU.DataType));
                this.m_DataTable.Columns.Add(BILLAMT.ColumnName, Type.GetType(BILLAMT.DataType));
                this.m_DataTable.Columns.Add(CARDAMT.ColumnName, Type.GetType(CARDAMT.DataType));
                this.m_DataTable.Columns.Add(TOTTAXJINRYOBI.ColumnName, Type.GetType(TOTTAXJINRYOBI.DataType));
                this.m_DataTable.Columns.Add(TAXBILL.ColumnName, Type.GetType(TAXBILL.DataType));
                this.m_DataTable.Columns.Add(TAXCARD.ColumnName, Type.GetType(TAXCARD.DataType));
            }
        }

        /// <summary>
        /// Gives each column a Korean display caption looked up by its name, so it works for
        /// whatever subset and order SetColInfo built or an adopted table already has; call it only
        /// after the columns exist.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < this.m_DataTable.Columns.Count; i++)
            {
                DataColumn lclm_Column = this.m_DataTable.Columns[i];
                if (lclm_Column.ColumnName == UDEPTHAN.ColumnName)
                {
                    lclm_Column.Caption = "보험구분";
                }
                else if (lclm_Column.ColumnName == TOTPRICE.ColumnName)
                {
                    lclm_Column.Caption = "총진료비";
                }
                else if (lclm_Column.ColumnName == TOTJINRYOBI.ColumnName)
                {
                    lclm_Column.Caption = "급여총액";
                }
                else if (lclm_Column.ColumnName == CHUNGGU.ColumnName)
                {
                    lclm_Column.Caption = "청구액";
                }
                else if (lclm_Column.ColumnName == RECVMONEY.ColumnName)
                {
                    lclm_Column.Caption = "진료수납액";
                }
                else if (lclm_Column.ColumnName == BONGY.ColumnName)
                {
                    lclm_Column.Caption = "본인부담금";
                }
                else if (lclm_Column.ColumnName == BONNGY.ColumnName)
                {
                    lclm_Column.Caption = "비급여";
                }
                else if (lclm_Column.ColumnName == CHO.ColumnName)
                {
                    lclm_Column.Caption = "초진수";
                }
                else if (lclm_Column.ColumnName == JAE.ColumnName)
                {
                    lclm_Column.Caption = "재진수";
                }
                else if (lclm_Column.ColumnName == PACNT.ColumnName)
                {
                    lclm_Column.Caption = "인원계";
                }
                else if (lclm_Column.ColumnName == PERJINRYOBI.ColumnName)
                {
                    lclm_Column.Caption = "방문당진료비";
                }
                else if (lclm_Column.ColumnName == PERCHUNGGU.ColumnName)
                {
                    lclm_Column.Caption = "방문당청구액";
                }
                else if (lclm_Column.ColumnName == BILLAMT.ColumnName)
                {
                    lclm_Column.Caption = "현금수납액";
                }
                else if (lclm_Column.ColumnName == CARDAMT.ColumnName)
                {
                    lclm_Column.Caption = "카드수납액";
                }
                else if (lclm_Column.ColumnName == TOTTAXJINRYOBI.ColumnName)
                {
                    lclm_Column.Caption = "과세총액";
                }
                else if (lclm_Column.ColumnName == TAXBILL.ColumnName)
                {
                    lclm_Column.Caption = "과세현금수납액";
                }
                else if (lclm_Column.ColumnName == TAXCARD.ColumnName)
                {
                    lclm_Column.Caption = "과세카드수납액";
                }
                else
                {
                    // A column whose name matches no descriptor gets a blank caption, which
                    // overwrites any caption it already had.
                    lclm_Column.Caption = "";
                }
            }
        }
    }
}
