/*
 * Turns a statistics search condition into a SQL query over a per-year source table, loads the
 * result into a ChungguJinryobiInfoList table and binds that table to a C1FlexGrid. The
 * constructor must finish first: InitDataValue locates the ini file, creates the DataSet and its
 * table, and prepares the month filter. ExecuteLoad then calls LoadData, which rewrites the
 * condition's AddVal1 and AddVal2 choices into numeric codes in place, builds the query and hands
 * it to CombineQuery. CombineQuery and ExecuteLoad afterwards test the codes left in the shared
 * condition object to decide which date columns to fill and show.
 */
namespace NorlaDor.YSR.FStatSearchCls
{
    using C1.Win.C1FlexGrid;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using NorlaDor.YSR.YSRComClass;
    using NorlaDor.YSR.YSRPrint;

    /// <summary>
    /// Runs the amount-range query for one statistic, fills the table with a totals row followed by
    /// one row per record, and lays out the grid. Each manager keeps its own grid, condition and
    /// year/period fragments.
    /// </summary>
    public class ChungguJinryobiManager
    {
        /// <summary>
        /// Table wrapper created by InitDataValue; its DataTable lives inside m_DataSet and is
        /// refilled on each load.
        /// </summary>
        private ChungguJinryobiInfoList m_ChungguJinryobiInfoList;
        private DataSet m_DataSet;
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Year of the condition's start date; LoadData passes it on to pick the source table.
        /// </summary>
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// SQL fragment that limits rows by JRMM, appended after the amount range.
        /// </summary>
        private string aDuration;
        /// <summary>
        /// Ini path resolved by InitDataValue and read for both the column order and the column
        /// widths.
        /// </summary>
        private string m_IniFile;
        private string m_SubQuery = string.Empty;
        private string m_Filter = string.Empty;
        /// <summary>
        /// Name given to the DataSet this manager creates, which the grid is bound to.
        /// </summary>
        private static string m_DataSetName = "CgJinryobiInfoSet";

        /// <summary>
        /// Stores the condition and grid, then prepares everything LoadData needs. InitDataValue
        /// converts StartDate and EndDate with Convert.ToDateTime, so a condition whose dates do
        /// not parse makes construction throw.
        /// </summary>
        public ChungguJinryobiManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            this.m_IniFile = string.Empty;
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_SubQuery = string.Empty;
            m_Filter = string.Empty;
            this.InitDataValue();
        }

        /// <summary>
        /// Runs aQuery through YSRConnect.YSRExecuteFill and copies the returned rows into the
        /// table after a leading summary row. The summary row is added before the loop with zero
        /// amounts and blank text cells. Once every row is read, its three amount cells are
        /// overwritten with the sums. For example, two rows with JINRYOBI 12000 and 8000 leave
        /// 20000 in the first row's JINRYOBI cell.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            double jinryobiSum = 0.0;
            double chungguSum = 0.0;
            double boninSum = 0.0;
            DataRowCollection rows = YSRConnect.YSRExecuteFill(aQuery, "PATIENT").Rows;
            DataRow row = this.m_ChungguJinryobiInfoList.DataTable.NewRow();
            // The summary row's chart-number cell carries a text label instead of a chart number.
            row[ChungguJinryobiInfoList.CNO.ColumnName] = "합계";
            row[ChungguJinryobiInfoList.PATIENT.ColumnName] = " ";
            row[ChungguJinryobiInfoList.JINRYOBI.ColumnName] = "0";
            row[ChungguJinryobiInfoList.CHUNGGU.ColumnName] = "0";
            row[ChungguJinryobiInfoList.BONGY.ColumnName] = "0";
            row[ChungguJinryobiInfoList.JJGUBUN.ColumnName] = " ";
            row[ChungguJinryobiInfoList.UNAME.ColumnName] = " ";
            row[ChungguJinryobiInfoList.UCODE.ColumnName] = " ";
            row[ChungguJinryobiInfoList.SERIAL.ColumnName] = " ";
            row[ChungguJinryobiInfoList.TOTSERIAL.ColumnName] = " ";
            // The first ten columns are set by name on every row. The three date cells are set
            // only when the table holds more than those ten, as the default thirteen-column layout
            // does.
            if (this.m_ChungguJinryobiInfoList.DataTable.Columns.Count > 10)
            {
                row[ChungguJinryobiInfoList.JRSDATE.ColumnName] = " ";
                row[ChungguJinryobiInfoList.ADMSDATE.ColumnName] = " ";
                row[ChungguJinryobiInfoList.ADMEDATE.ColumnName] = " ";
            }
            this.m_ChungguJinryobiInfoList.DataTable.Rows.Add(row);
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow row2 = rows[i];
                DataRow row3 = this.m_ChungguJinryobiInfoList.DataTable.NewRow();
                row3[ChungguJinryobiInfoList.CNO.ColumnName] = row2["CNO"].ToString();
                row3[ChungguJinryobiInfoList.PATIENT.ColumnName] = row2["PATIENT"].ToString();
                // Amounts are copied as text and converted to Double by the column type. The
                // query's BONIN alias feeds the BONGY column.
                row3[ChungguJinryobiInfoList.JINRYOBI.ColumnName] = row2["JINRYOBI"].ToString();
                row3[ChungguJinryobiInfoList.CHUNGGU.ColumnName] = row2["CHUNGGU"].ToString();
                row3[ChungguJinryobiInfoList.BONGY.ColumnName] = row2["BONIN"].ToString();
                row3[ChungguJinryobiInfoList.JJGUBUN.ColumnName] = row2["JJGUBUN"].ToString();
                row3[ChungguJinryobiInfoList.UNAME.ColumnName] = row2["UNAME"].ToString();
                row3[ChungguJinryobiInfoList.UCODE.ColumnName] = row2["UCODE"].ToString();
                row3[ChungguJinryobiInfoList.SERIAL.ColumnName] = row2["SERIAL"].ToString();
                row3[ChungguJinryobiInfoList.TOTSERIAL.ColumnName] = row2["TOTSERIAL"].ToString();
                if (this.m_ChungguJinryobiInfoList.DataTable.Columns.Count > 10)
                {
                    if (((m_Condi.AddVal2 != "2") | (m_Condi.AddVal2 != "3")) | (m_Condi.AddVal2 != "6"))
                    {
                        row3[ChungguJinryobiInfoList.JRSDATE.ColumnName] = Convert.ToDateTime(row2["JRSDATE"]).ToString("yyyy-MM-dd");
                    }
                    // Codes 2, 3 and 6 are the only ones for which LoadData selects ADMSDATE and
                    // ADMEDATE, so this test must stay in step with the column list built there.
                    if (((m_Condi.AddVal2 == "2") | (m_Condi.AddVal2 == "3")) | (m_Condi.AddVal2 == "6"))
                    {
                        row3[ChungguJinryobiInfoList.ADMSDATE.ColumnName] = Convert.ToDateTime(row2["ADMSDATE"]).ToString("yyyy-MM-dd");
                        row3[ChungguJinryobiInfoList.ADMEDATE.ColumnName] = Convert.ToDateTime(row2["ADMEDATE"]).ToString("yyyy-MM-dd");
                    }
                }
                jinryobiSum += Convert.ToDouble(row2["JINRYOBI"]);
                chungguSum += Convert.ToDouble(row2["CHUNGGU"]);
                boninSum += Convert.ToDouble(row2["BONIN"]);
                this.m_ChungguJinryobiInfoList.DataTable.Rows.Add(row3);
            }
            // The summary row was added first, so index 0 reaches it; the sums are written back as
            // text.
            UBDataRowInfo item = this.m_ChungguJinryobiInfoList.GetItem(0);
            item.SetValue(ChungguJinryobiInfoList.JINRYOBI, Convert.ToString(jinryobiSum));
            item.SetValue(ChungguJinryobiInfoList.CHUNGGU, Convert.ToString(chungguSum));
            item.SetValue(ChungguJinryobiInfoList.BONGY, Convert.ToString(boninSum));
        }

        /// <summary>
        /// Derives the ini path, creates the DataSet and table, and precomputes the year and month
        /// fragments. The ini path replaces the last segment of the startup folder with
        /// windows\FStat_C.ini. For C:\App\bin, the last backslash is at 6, Remove(7, 3) leaves
        /// C:\App\, and the path becomes C:\App\windows\FStat_C.ini.
        /// </summary>
        private void InitDataValue()
        {
            int num = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            this.m_IniFile = Application.StartupPath.Remove(num + 1, (Application.StartupPath.Length - num) - 1);
            this.m_IniFile = this.m_IniFile + @"windows\FStat_C.ini";
            this.m_DataSet = new DataSet(m_DataSetName);
            // The table is built here, so its column layout is read from the ini file once per
            // manager, keyed by the condition's StatId.
            this.m_ChungguJinryobiInfoList = new ChungguJinryobiInfoList(this.m_DataSet, m_Condi, this.m_IniFile);
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;
            // A yearly period lists all twelve months. Any other period filters on the start
            // date's month, quoted as text, for example '3' for March.
            if (m_Condi.Duration == enDuration.년)
            {
                aDuration = "AND JRMM IN (1,2,3,4,5,6,7,8,9,10,11,12) ";
            }
            else
            {
                aDuration = "AND JRMM = " + UBString.QuotedStr(Convert.ToDateTime(m_Condi.StartDate).Month.ToString()) + " ";
            }
            if (m_SubQuery != string.Empty)
            {
                m_SubQuery = "AND SCODE = " + UBString.QuotedStr(m_SubQuery) + " ";
                m_Filter = string.Empty;
            }
        }

        /// <summary>
        /// Builds and runs the query, returning false only when there is no DataSet. Text choices
        /// in AddVal1 and AddVal2 are replaced with codes on the shared condition. A value that is
        /// already a code matches no label and is kept, so a second call sees the same codes. An
        /// AddVal2 that is neither a known label nor a numeric code makes Convert.ToInt32 throw
        /// when the source table is requested.
        /// </summary>
        private bool LoadData()
        {
            string str = null;
            if (this.m_DataSet == null)
            {
                return false;
            }
            // AddVal1 picks the amount the range applies to: 0 for JINRYOBI, 1 for CHUNGGU.
            if (m_Condi.AddVal1 == "진료비")
            {
                m_Condi.AddVal1 = "0";
            }
            else if (m_Condi.AddVal1 == "청구액")
            {
                m_Condi.AddVal1 = "1";
            }
            // AddVal2 becomes a code from 0 to 8. The code later picks the amount expressions, the
            // date columns, the ADMOPD/UDEPT filter and whether a second table is unioned in.
            switch (m_Condi.AddVal2)
            {
                case "보험외래":
                    m_Condi.AddVal2 = "0";
                    break;

                case "보호외래":
                    m_Condi.AddVal2 = "1";
                    break;

                case "보험입원":
                    m_Condi.AddVal2 = "2";
                    break;

                case "보호입원":
                    m_Condi.AddVal2 = "3";
                    break;

                case "산재전체":
                    m_Condi.AddVal2 = "4";
                    break;

                case "산재외래":
                    m_Condi.AddVal2 = "5";
                    break;

                case "산재입원":
                    m_Condi.AddVal2 = "6";
                    break;

                case "자동차보험":
                    m_Condi.AddVal2 = "7";
                    break;

                case "재해":
                    m_Condi.AddVal2 = "8";
                    break;
            }
            string aResult = string.Empty;
            // Read once; when true, codes 1 and 3 also read from the table named by
            // CGJNormalTable.
            bool aReturn = YSRBohumTable.GetPsy();
            int aCount = 1;
            // Only the start year is passed, so a range spanning two years still reads the start
            // year's table.
            aResult = YSRBohumTable.CGNormalTable(aStartYear.ToString(), Convert.ToInt32(m_Condi.AddVal2), m_Condi.UserId);
            // Runs once, or twice when the first pass raises aCount. Each pass appends a full
            // SELECT ending in FROM aResult. aResult is changed after the first FROM is written,
            // so the second SELECT reads the other table.
            for (int j = 1; j <= aCount; j++)
            {
                // A CASE without ELSE yields NULL for any JJGUBUN other than 2, 3 or 4, and 3 and
                // 4 get the same label.
                str = str + @"SELECT (CASE JJGUBUN WHEN 2 THEN '정률' WHEN 3 THEN '정액' WHEN 4 THEN '정액'END) AS JJGUBUN, ";
                str = str + @"CNO, PATIENT, ";
                switch (m_Condi.AddVal2)
                {
                    // For codes 0 and 2, each amount includes its UNDER100 counterpart; for
                    // example, JINRYOBI 10000 plus TOTUNDER100 500 gives 10500. Other codes use
                    // the stored amounts.
                    case "0":
                    case "2":
                        str = str + @"(JINRYOBI + TOTUNDER100 ) AS JINRYOBI, ";
                        str = str + @"(CHUNGGU + CHUNGGUUNDER100) AS CHUNGGU, ";
                        str = str + @"(BONIN + BONINUNDER100) AS BONIN, ";
                        break;

                    default:
                        str = str + @"(JINRYOBI) AS JINRYOBI, ";
                        str = str + @"(CHUNGGU) AS CHUNGGU, ";
                        str = str + @"(BONIN) AS BONIN, ";
                        break;
                }
                // The selected column list must match what CombineQuery reads: admission dates
                // only for codes 2, 3 and 6. Both passes of the loop produce the same list, as
                // UNION ALL requires.
                if (((m_Condi.AddVal2 == "2") | (m_Condi.AddVal2 == "3")) | (m_Condi.AddVal2 == "6"))
                {
                    str = str + @"UNAME, UCODE, SERIAL, TOTSERIAL, JRSDATE, ADMSDATE, ADMEDATE ";
                }
                else
                {
                    str = str + @"UNAME, UCODE, SERIAL, TOTSERIAL, JRSDATE ";
                }
                str = str + "FROM " + aResult + " ";
                // AddVal3 holds the range as low/high, split at the last slash. Each side is
                // parsed with the invariant culture and thousands separators allowed, then written
                // back as a plain number, so "10,000/50000" yields 10000 and 50000. A side that
                // fails to parse becomes 0, and a value without a slash makes Substring throw.
                int index = m_Condi.AddVal3.LastIndexOf("/");
                string str2 = m_Condi.AddVal3.Substring(0, index);
                string str3 = m_Condi.AddVal3.Substring(index + 1, m_Condi.AddVal3.Length - (index + 1));
                double aLowValue;
                double aHighValue;
                double.TryParse(str2, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out aLowValue);
                double.TryParse(str3, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out aHighValue);
                str2 = aLowValue.ToString(CultureInfo.InvariantCulture);
                str3 = aHighValue.ToString(CultureInfo.InvariantCulture);
                // Both bounds are inclusive.
                if (m_Condi.AddVal1 == "0")
                {
                    str = (str + "WHERE JINRYOBI >= " + str2 + " ") + "AND JINRYOBI <= " + str3 + " ";
                }
                else if (m_Condi.AddVal1 == "1")
                {
                    str = (str + "WHERE CHUNGGU >= " + str2 + " ") + "AND CHUNGGU <= " + str3 + " ";
                }
                str = str + aDuration;
                // Codes 0, 1 and 5 require ADMOPD = 1, and codes 2, 3 and 6 require ADMOPD = 0;
                // codes 4, 7 and 8 filter on UDEPT alone. UDEPT 1 or 2 goes with codes 0 and 2,
                // UDEPT 3 or 4 with codes 1 and 3, and UDEPT 6 with codes 4 to 6.
                switch (m_Condi.AddVal2)
                {
                    case "0":
                        str = (str + "AND ADMOPD = 1 ") + "AND (UDEPT = 1 OR UDEPT = 2) ";
                        break;

                    case "1":
                        str = (str + "AND ADMOPD = 1 ") + "AND (UDEPT = 3 OR UDEPT = 4) ";
                        break;

                    case "2":
                        str = (str + "AND ADMOPD = 0 ") + "AND (UDEPT = 1 OR UDEPT = 2) ";
                        break;

                    case "3":
                        str = (str + "AND ADMOPD = 0 ") + "AND (UDEPT = 3 OR UDEPT = 4) ";
                        break;

                    case "4":
                        str = str + "AND UDEPT = 6 ";
                        break;

                    case "5":
                        str = (str + "AND ADMOPD = 1 ") + "AND UDEPT = 6 ";
                        break;

                    case "6":
                        str = (str + "AND ADMOPD = 0 ") + "AND UDEPT = 6 ";
                        break;

                    case "7":
                        str = str + "AND UDEPT = 5 ";
                        break;

                    case "8":
                        str = str + "AND UDEPT = 7 ";
                        break;
                }
                // For codes 1 and 3 with GetPsy true, aResult switches to the CGJNormalTable name.
                // On the first pass, UNION ALL is appended and aCount rises to 2, so the loop adds
                // one more SELECT. The second pass does not append again, which keeps the
                // statement from ending in UNION ALL.
                if ((m_Condi.AddVal2 == "1") || (m_Condi.AddVal2 == "3"))
                {
                    if (aReturn)
                    {
                        aResult = YSRBohumTable.CGJNormalTable(aStartYear.ToString(), 1, m_Condi.UserId);
                        if (j == 1)
                        {
                            str = str + "UNION ALL ";
                            aCount++;
                        }
                    }
                }
            }
            // Earlier results are cleared so that a repeated load replaces rows instead of adding
            // to them.
            this.m_DataSet.Clear();
            this.m_ChungguJinryobiInfoList.DataTable.Clear();
            this.CombineQuery(str);
            // Captions are set after filling; ExecuteLoad copies them into the grid headers.
            if (this.m_ChungguJinryobiInfoList.Count >= 0)
            {
                this.m_ChungguJinryobiInfoList.SetColsCaption();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads data, binds the grid to the DataSet with the table's name as DataMember, and
        /// applies per-column settings. Returns the filled table, or a new empty table when
        /// LoadData fails, in which case the grid is left untouched.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable dataTable = new DataTable();
            DataTable table = new DataTable();
            if (this.LoadData())
            {
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.ChungguJinryobiInfoList.DataTable.TableName;
                dataTable = this.ChungguJinryobiInfoList.DataTable;
                // Each row of this table pairs a column name (COL) with an AUTH flag. A grid
                // column becomes visible only when some row names it with AUTH "1".
                table = YSRQueryCom.GetColumnAuth(m_Condi);
                if (dataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        DataColumn column = dataTable.Columns[i];
                        // Every column starts read-only and hidden with the table's caption; the
                        // checks below can only reveal it.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = column.Caption;
                        m_Grid.Cols[i].Visible = false;
                        // Amount columns are right-aligned with thousands grouping, so 1234567
                        // shows as 1,234,567.
                        if (((column.ColumnName == ChungguJinryobiInfoList.JINRYOBI.ColumnName) | (column.ColumnName == ChungguJinryobiInfoList.CHUNGGU.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.BONGY.ColumnName))
                        {
                            m_Grid.Cols[i].TextAlign = TextAlignEnum.RightCenter;
                            m_Grid.Cols[i].Format = "#,##0";
                        }
                        // The ten non-date columns are shown according to the permission table
                        // alone.
                        if ((((((((((column.ColumnName == ChungguJinryobiInfoList.CNO.ColumnName) | (column.ColumnName == ChungguJinryobiInfoList.PATIENT.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.JINRYOBI.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.CHUNGGU.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.BONGY.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.JJGUBUN.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.UNAME.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.UCODE.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.SERIAL.ColumnName)) | (column.ColumnName == ChungguJinryobiInfoList.TOTSERIAL.ColumnName))
                        {
                            for (int j = 0; j < table.Rows.Count; j++)
                            {
                                DataRow row = table.Rows[j];
                                if ((row["AUTH"].ToString() == "1") && (row["COL"].ToString() == column.ColumnName))
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                        // By now AddVal2 holds a code. For codes 2, 3 and 6, the admission start
                        // and end dates can be shown and JRSDATE stays hidden; for other codes,
                        // only JRSDATE can be shown.
                        if ((((m_Condi.AddVal2 == "2") | (m_Condi.AddVal2 == "3")) | (m_Condi.AddVal2 == "6")))
                        {
                            if ((column.ColumnName == ChungguJinryobiInfoList.ADMSDATE.ColumnName) | (column.ColumnName == ChungguJinryobiInfoList.ADMEDATE.ColumnName))
                            {
                                for (int k = 0; k < table.Rows.Count; k++)
                                {
                                    DataRow row2 = table.Rows[k];
                                    if ((row2["AUTH"].ToString() == "1") && (row2["COL"].ToString() == column.ColumnName))
                                    {
                                        m_Grid.Cols[i].Visible = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (column.ColumnName == ChungguJinryobiInfoList.JRSDATE.ColumnName)
                        {
                            for (int m = 0; m < table.Rows.Count; m++)
                            {
                                DataRow row3 = table.Rows[m];
                                if ((row3["AUTH"].ToString() == "1") && (row3["COL"].ToString() == column.ColumnName))
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                        
                    }
                }
                string aWidth = string.Empty;
                int aCalWidth = 0;
                StringBuilder lpReturnedString = new StringBuilder(0x200);
                // Widths come from the "<StatId>_WIDTH" key as space-separated integers, applied
                // to grid columns in order. Once the last token is read it is no longer removed,
                // so it repeats for the remaining columns: "80 120" over four columns gives 80,
                // 120, 120, 120. A token that is not an integer throws inside the try and leaves
                // that column's width unchanged. Since that token is not removed either, the same
                // happens for every later column.
                CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", lpReturnedString, 0x200, this.m_IniFile);
                aWidth = lpReturnedString.ToString();
                if ((aWidth != "NoData") && (aWidth.Trim() != ""))
                {
                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        try
                        {
                            int index = aWidth.IndexOf(" ", 0, aWidth.Length);
                            if (index != -1)
                            {
                                aCalWidth = Convert.ToInt32(aWidth.Substring(0, index));
                                aWidth = aWidth.Remove(0, index).Trim();
                            }
                            else
                            {
                                aCalWidth = Convert.ToInt32(aWidth);
                            }
                            m_Grid.Cols[j].Width = aCalWidth;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Exposes the table wrapper so that ExecuteLoad can read the bound table's name and
        /// columns.
        /// </summary>
        public ChungguJinryobiInfoList ChungguJinryobiInfoList
        {
            get
            {
                return this.m_ChungguJinryobiInfoList;
            }
        }

        /// <summary>
        /// The DataSet the grid is bound to.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                return this.m_DataSet;
            }
        }
    }
}
