/*
 * Builds and manages a DataTable named by TableName inside a caller's DataSet, with columns for
 * grouped totals, per-code totals and per-patient claim amounts. The first constructor creates the
 * table, adds it to the DataSet and calls SetColInfo, which reads a space-separated column list
 * from an INI file under a key built from the search condition's StatId. The other two
 * constructors attach to a table that already exists in the DataSet. SetColsCaption then gives
 * Korean captions to whatever columns exist, and IsExistRowValue scans rows for a value. m_Condi
 * and m_IniFile must be set before SetColInfo runs, because it reads both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using NorlaDor.YSR.YSRComClass;



namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Wraps one DataTable held in the inherited m_DataTable; every member below reads or fills
    /// that table.
    /// </summary>
    public class ChungguMonthInfoList : NorlaDor.YSR.YSRComClass.UBDataTableInfo
    {
        #region Definition - table name
        /// <summary>
        /// Static and not readonly, so a change here affects every instance; the constructors use
        /// it both to name a new table and to accept an existing one.
        /// </summary>
        public static string TableName = "DisAgeInfo";
        #endregion

        #region Definition - "하단 Fixed Grid 용 Data Collec 생성 및 초기화 그리고 부모 데이터 Grid 에서 Appent 하기 위한 Column 초기화 Class "
        /// <summary>
        /// Each definition pairs a column name with a .NET type name held as a string, which
        /// System.Type.GetType resolves when the column is added; the names are also the exact,
        /// case-sensitive tokens SetColInfo looks for in the INI value.
        /// </summary>
        public static UBColumnInfo GUBUN = new UBColumnInfo("GUBUN", "System.String", true);
        public static UBColumnInfo AREA = new UBColumnInfo("AREA", "System.Double", true);
        public static UBColumnInfo PUBLIC = new UBColumnInfo("PUBLIC", "System.Double", true);
        public static UBColumnInfo AP = new UBColumnInfo("AP", "System.Double", true);
        public static UBColumnInfo BOHO = new UBColumnInfo("BOHO", "System.Double", true);
        public static UBColumnInfo SUM = new UBColumnInfo("SUM", "System.Double", true);
        public static UBColumnInfo UCODE = new UBColumnInfo("UCODE", "System.String", true);
        public static UBColumnInfo UNAME = new UBColumnInfo("UNAME", "System.String", true);
        public static UBColumnInfo CNTUCODE = new UBColumnInfo("CNTUCODE", "System.Int32", true);
        public static UBColumnInfo SUMJINRYOBI = new UBColumnInfo("SUMJINRYOBI", "System.Double", true);
        public static UBColumnInfo SUMBONIN = new UBColumnInfo("SUMBONIN", "System.Double", true);
        public static UBColumnInfo SUMJANGAE = new UBColumnInfo("SUMJANGAE", "System.Double", true);
        public static UBColumnInfo SUMCHUNGGU = new UBColumnInfo("SUMCHUNGGU", "System.Double", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo SERIAL = new UBColumnInfo("SERIAL", "System.String", true);
        public static UBColumnInfo CARDNUM = new UBColumnInfo("CARDNUM", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo JINRYOBI = new UBColumnInfo("JINRYOBI", "System.Double", true);
        public static UBColumnInfo BONIN = new UBColumnInfo("BONIN", "System.Double", true);
        public static UBColumnInfo CHUNGGU = new UBColumnInfo("CHUNGGU", "System.Double", true);
        #endregion

        #region Private variable
        /// <summary>
        /// Supplies StatId, which picks the INI key that SetColInfo reads.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo passes to GetPrivateProfileString.
        /// </summary>
        private string m_IniFile = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new table; if aDataSet is null nothing is created or added. Adding to a
        /// DataSet that already holds a table with this name makes DataTableCollection.Add throw
        /// DuplicateNameException.
        /// </summary>
        public ChungguMonthInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, String _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                this.m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (this.m_DataTable != null)
                {
                    // Runs only after m_Condi and m_IniFile are assigned above, since SetColInfo
                    // builds its INI key from m_Condi.StatId.
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Attaches to the table at aIndex only when its name equals TableName; otherwise
        /// m_DataTable is not assigned here and no columns are added. An out-of-range index makes
        /// the Tables indexer throw.
        /// </summary>
        public ChungguMonthInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, String _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                this.m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        /// <summary>
        /// Attaches by name under the same name check. If the DataSet has no table called
        /// aTableName, the string indexer returns null, and reading TableName on it throws
        /// NullReferenceException.
        /// </summary>
        public ChungguMonthInfoList(DataSet aDataSet, String aTableName, YSRStatSearchCondi aCondi, String _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                this.m_DataTable = aDataSet.Tables[aTableName];
            }
        }
        #endregion

        #region Set Column Info
        /// <summary>
        /// Adds columns in the order listed in the INI setting, or all twenty columns when the
        /// setting is empty.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder ReValue = new StringBuilder(512);
            string AllString = string.Empty;
            string AString = string.Empty;
            int MarkPosition = -1;
            bool bFlag = false;

            // Reads section "ThreeGrid", key StatId followed by "_POSITION" (StatId 7 gives
            // "7_POSITION"), with "" as the default, so a missing key or file leads to the default
            // column set. The buffer holds 512 characters, so a longer value is cut short.
            YSRComClass.CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", ReValue, 512, this.m_IniFile);
            AllString = ReValue.ToString();
            // Splits the value on spaces one token at a time. For "GUBUN AREA SUM": the space is
            // at 5, so the token is "GUBUN" and the rest, trimmed, is "AREA SUM"; then "AREA";
            // then "SUM" has no space, so it is the whole remainder and the loop ends.
            while (AllString != "")
            {
                MarkPosition = AllString.IndexOf(" ", 0, AllString.Length);
                if (MarkPosition != -1)
                {
                    AString = AllString.Substring(0, MarkPosition);
                    // Trim drops the leading space and any extra ones, so several spaces between
                    // names still yield one token each. A leading space in the value gives an
                    // empty first token, which matches no column.
                    AllString = AllString.Remove(0, MarkPosition).Trim();
                }
                else
                {
                    AString = AllString;
                    AllString = "";
                }

                // Tokens that match no definition are ignored. A name listed twice makes
                // Columns.Add throw DuplicateNameException, because a DataTable cannot hold two
                // columns with the same name.
                if (GUBUN.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(GUBUN.ColumnName, System.Type.GetType(GUBUN.DataType));
                }
                else if (AREA.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(AREA.ColumnName, System.Type.GetType(AREA.DataType));
                }
                else if (PUBLIC.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(PUBLIC.ColumnName, System.Type.GetType(PUBLIC.DataType));
                }
                else if (AP.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(AP.ColumnName, System.Type.GetType(AP.DataType));
                }
                else if (BOHO.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(BOHO.ColumnName, System.Type.GetType(BOHO.DataType));
                }
                else if (SUM.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(SUM.ColumnName, System.Type.GetType(SUM.DataType));
                }
                else if (UCODE.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(UCODE.ColumnName, System.Type.GetType(UCODE.DataType));
                }
                else if (UNAME.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(UNAME.ColumnName, System.Type.GetType(UNAME.DataType));
                }
                else if (CNTUCODE.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(CNTUCODE.ColumnName, System.Type.GetType(CNTUCODE.DataType));
                }
                else if (SUMJINRYOBI.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(SUMJINRYOBI.ColumnName, System.Type.GetType(SUMJINRYOBI.DataType));
                }
                else if (SUMBONIN.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(SUMBONIN.ColumnName, System.Type.GetType(SUMBONIN.DataType));
                }
                else if (SUMJANGAE.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(SUMJANGAE.ColumnName, System.Type.GetType(SUMJANGAE.DataType));
                }
                else if (SUMCHUNGGU.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(SUMCHUNGGU.ColumnName, System.Type.GetType(SUMCHUNGGU.DataType));
                }
                else if (CNO.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (SERIAL.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(SERIAL.ColumnName, System.Type.GetType(SERIAL.DataType));
                }
                else if (CARDNUM.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(CARDNUM.ColumnName, System.Type.GetType(CARDNUM.DataType));
                }
                else if (PATIENT.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (JINRYOBI.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(JINRYOBI.ColumnName, System.Type.GetType(JINRYOBI.DataType));
                }
                else if (BONIN.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(BONIN.ColumnName, System.Type.GetType(BONIN.DataType));
                }
                else if (CHUNGGU.ColumnName == AString)
                {
                    this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
                }

                // Set after every token, recognised or not, so a setting made only of unknown
                // names leaves the table with no columns; the default set below applies only when
                // the INI value is empty.
                bFlag = true;
            }

            // Default layout: all twenty columns in declaration order.
            if (!bFlag)
            {
                this.m_DataTable.Columns.Add(GUBUN.ColumnName, System.Type.GetType(GUBUN.DataType));
                this.m_DataTable.Columns.Add(AREA.ColumnName, System.Type.GetType(AREA.DataType));
                this.m_DataTable.Columns.Add(PUBLIC.ColumnName, System.Type.GetType(PUBLIC.DataType));
                this.m_DataTable.Columns.Add(AP.ColumnName, System.Type.GetType(AP.DataType));
                this.m_DataTable.Columns.Add(BOHO.ColumnName, System.Type.GetType(BOHO.DataType));
                this.m_DataTable.Columns.Add(SUM.ColumnName, System.Type.GetType(SUM.DataType));
                this.m_DataTable.Columns.Add(UCODE.ColumnName, System.Type.GetType(UCODE.DataType));
                this.m_DataTable.Columns.Add(UNAME.ColumnName, System.Type.GetType(UNAME.DataType));
                this.m_DataTable.Columns.Add(CNTUCODE.ColumnName, System.Type.GetType(CNTUCODE.DataType));
                this.m_DataTable.Columns.Add(SUMJINRYOBI.ColumnName, System.Type.GetType(SUMJINRYOBI.DataType));
                this.m_DataTable.Columns.Add(SUMBONIN.ColumnName, System.Type.GetType(SUMBONIN.DataType));
                this.m_DataTable.Columns.Add(SUMJANGAE.ColumnName, System.Type.GetType(SUMJANGAE.DataType));
                this.m_DataTable.Columns.Add(SUMCHUNGGU.ColumnName, System.Type.GetType(SUMCHUNGGU.DataType));
                this.m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                this.m_DataTable.Columns.Add(SERIAL.ColumnName, System.Type.GetType(SERIAL.DataType));
                this.m_DataTable.Columns.Add(CARDNUM.ColumnName, System.Type.GetType(CARDNUM.DataType));
                this.m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                this.m_DataTable.Columns.Add(JINRYOBI.ColumnName, System.Type.GetType(JINRYOBI.DataType));
                this.m_DataTable.Columns.Add(BONIN.ColumnName, System.Type.GetType(BONIN.DataType));
                this.m_DataTable.Columns.Add(CHUNGGU.ColumnName, System.Type.GetType(CHUNGGU.DataType));
            }
        }
        #endregion

        #region Set Column captions
        /// <summary>
        /// Walks the columns the table actually has, so it works for any subset or order that
        /// SetColInfo produced. It should run after the columns exist, or it does nothing.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn Acol = m_DataTable.Columns[i];
                if (Acol.ColumnName == GUBUN.ColumnName)
                {
                    Acol.Caption = "구분";
                }
                else if (Acol.ColumnName == AREA.ColumnName)
                {
                    Acol.Caption = "직장조합";
                }
                else if (Acol.ColumnName == PUBLIC.ColumnName)
                {
                    Acol.Caption = "국민공단";
                }
                else if (Acol.ColumnName == AP.ColumnName)
                {
                    Acol.Caption = "직장+국민";
                }
                else if (Acol.ColumnName == BOHO.ColumnName)
                {
                    Acol.Caption = "의료급여";
                }
                else if (Acol.ColumnName == SUM.ColumnName)
                {
                    Acol.Caption = "총계";
                }
                else if (Acol.ColumnName == UCODE.ColumnName)
                {
                    Acol.Caption = "조합기호";
                }
                else if (Acol.ColumnName == UNAME.ColumnName)
                {
                    Acol.Caption = "조합명칭";
                }
                else if (Acol.ColumnName == CNTUCODE.ColumnName)
                {
                    Acol.Caption = "건수";
                }
                else if (Acol.ColumnName == SUMJINRYOBI.ColumnName)
                {
                    // SUMJINRYOBI and JINRYOBI get the same caption, as do SUMBONIN and BONIN, and
                    // SUMCHUNGGU and CHUNGGU; code that needs to tell these apart must use
                    // ColumnName, not Caption.
                    Acol.Caption = "총진료비";
                }
                else if (Acol.ColumnName == SUMBONIN.ColumnName)
                {
                    Acol.Caption = "본인부담금";
                }
                else if (Acol.ColumnName == SUMJANGAE.ColumnName)
                {
                    Acol.Caption = "장애인기금";
                }
                else if (Acol.ColumnName == SUMCHUNGGU.ColumnName)
                {
                    Acol.Caption = "청구액";
                }
                else if (Acol.ColumnName == CNO.ColumnName)
                {
                    Acol.Caption = "차트번호";
                }
                else if (Acol.ColumnName == SERIAL.ColumnName)
                {
                    Acol.Caption = "명세서일련번호";
                }
                else if (Acol.ColumnName == CARDNUM.ColumnName)
                {
                    Acol.Caption = "증번호";
                }
                else if (Acol.ColumnName == PATIENT.ColumnName)
                {
                    Acol.Caption = "수진자명";
                }
                else if (Acol.ColumnName == JINRYOBI.ColumnName)
                {
                    Acol.Caption = "총진료비";
                }
                else if (Acol.ColumnName == BONIN.ColumnName)
                {
                    Acol.Caption = "본인부담금";
                }
                else if (Acol.ColumnName == CHUNGGU.ColumnName)
                {
                    Acol.Caption = "청구액";
                }
                else
                {
                    // Any column added outside the definitions above ends up with an empty caption
                    // rather than keeping its default caption, which is its column name.
                    Acol.Caption = "";
                }
            }
        }
        #endregion

        #region Check Row by Condition
        /// <summary>
        /// Linear scan that returns true at the first match and false for an empty table. A field
        /// name that is not a column makes the DataRow indexer throw ArgumentException.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // Only the cell text is trimmed, not aValue: a cell "  123 " matches "123" but not
                // " 123". A DBNull cell becomes "", so an empty aValue matches rows where the
                // field is null.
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
