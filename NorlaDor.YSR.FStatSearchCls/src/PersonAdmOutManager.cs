/*
 * Loads a per-patient admission list for a period into a C1FlexGrid. PersonAdmOutInfoList defines
 * the ADM table's columns and captions, and takes the column order from the OneGrid section of an
 * INI file. PersonAdmOutManager builds the INI path and the SQL filter fragments once in its
 * constructor. ExecuteLoad then calls LoadData, which finds the year span of matching admissions,
 * unions one query per year over the yearly tables and fills the table. Last, ExecuteLoad binds
 * the grid, hides the columns the user has no authority for and applies column widths from the INI
 * file.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Follows the same pattern as the ADRG list, but for the ADM table and with the layout read
    /// from section OneGrid instead of TwoGrid.
    /// </summary>
    public class PersonAdmOutInfoList : UBDataTableInfo
    {
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file read by SetColInfo. Each constructor assigns it before any reading
        /// takes place.
        /// </summary>
        public string m_IniFile = string.Empty;

        public static string TableName = "ADM";
        
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo GENDER = new UBColumnInfo("GENDER", "System.String", true);
        public static UBColumnInfo AGE = new UBColumnInfo("AGE", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo IWDATE = new UBColumnInfo("IWDATE", "System.DateTime", true);
        public static UBColumnInfo TWDATE = new UBColumnInfo("TWDATE", "System.DateTime", true);
        public static UBColumnInfo IWCNT = new UBColumnInfo("IWCNT", "System.Int32", true);
        public static UBColumnInfo KNAME = new UBColumnInfo("KNAME", "System.String", true);
        public static UBColumnInfo WARD = new UBColumnInfo("WARD", "System.String", true);
        public static UBColumnInfo ROOMNO = new UBColumnInfo("ROOMNO", "System.String", true);
        public static UBColumnInfo UNAME = new UBColumnInfo("UNAME", "System.String", true);

        /// <summary>
        /// Creates the ADM table in aDataSet and builds its columns at once, so m_Condi and
        /// m_IniFile are assigned first because SetColInfo reads them. Adding throws if aDataSet
        /// already has a table named ADM.
        /// </summary>
        public PersonAdmOutInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi,  string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);

                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    this.SetColInfo();
                }
            }
        }

        /// <summary>
        /// Attaches only if the table at aIndex is named ADM. No columns are added, and an index
        /// out of range throws.
        /// </summary>
        public PersonAdmOutInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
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

        public PersonAdmOutInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        /// <summary>
        /// Reads key "&lt;StatId&gt;_POSITION" from section OneGrid. The value is a space-separated
        /// list of column names, added in that order; for example, "PATIENT AGE" gives a two-column
        /// table with PATIENT first.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder sb = new StringBuilder(512);
            string tempStrs  = string.Empty;
            string colName   = string.Empty;
            int intLength    = -1;
            bool blnSetData  = false;

            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 512, m_IniFile);


            tempStrs = sb.ToString();

            while (tempStrs != "")
            {
                intLength = tempStrs.IndexOf(" ", 0, tempStrs.Length);
                if (intLength != -1)
                {
                    colName = tempStrs.Substring(0, intLength);
                    tempStrs = tempStrs.Remove(0, intLength).Trim();
                }
                else
                {
                    colName = tempStrs;
                    tempStrs = "";
                }
                // Unknown names are skipped, and a repeated name makes Columns.Add throw.
                if (CNO.ColumnName == colName)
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
                else if (AGE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(AGE.ColumnName, Type.GetType(AGE.DataType));
                }
                else if (PREGI.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
                }
                else if (UDEPT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                }
                else if (IWDATE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(IWDATE.ColumnName, Type.GetType(IWDATE.DataType));
                }
                else if (TWDATE.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(TWDATE.ColumnName, Type.GetType(TWDATE.DataType));
                }
                else if (IWCNT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(IWCNT.ColumnName, Type.GetType(IWCNT.DataType));
                }
                else if (KNAME.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(KNAME.ColumnName, Type.GetType(KNAME.DataType));
                }
                else if (WARD.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(WARD.ColumnName, Type.GetType(WARD.DataType));
                }
                else if (ROOMNO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(ROOMNO.ColumnName, Type.GetType(ROOMNO.DataType));
                }
                else if (UNAME.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));
                }
                // Any token that is read counts here, so the default layout below applies only
                // when the INI value is empty.
                blnSetData = true;
            }

            if (!blnSetData)
            {
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(GENDER.ColumnName, Type.GetType(GENDER.DataType));
                m_DataTable.Columns.Add(AGE.ColumnName, Type.GetType(AGE.DataType));
                m_DataTable.Columns.Add(PREGI.ColumnName, Type.GetType(PREGI.DataType));
                m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                m_DataTable.Columns.Add(IWDATE.ColumnName, Type.GetType(IWDATE.DataType));
                m_DataTable.Columns.Add(TWDATE.ColumnName, Type.GetType(TWDATE.DataType));
                m_DataTable.Columns.Add(IWCNT.ColumnName, Type.GetType(IWCNT.DataType));
                m_DataTable.Columns.Add(KNAME.ColumnName, Type.GetType(KNAME.DataType));
                m_DataTable.Columns.Add(WARD.ColumnName, Type.GetType(WARD.DataType));
                m_DataTable.Columns.Add(ROOMNO.ColumnName, Type.GetType(ROOMNO.DataType));
                m_DataTable.Columns.Add(UNAME.ColumnName, Type.GetType(UNAME.DataType));
            }
        }

        /// <summary>
        /// Assigns captions by column name. ExecuteLoad copies these captions to the grid columns,
        /// so this must run before binding.
        /// </summary>
        public override void SetColsCaption()
        {
            DataColumn aCol = null;
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                aCol = m_DataTable.Columns[i];
                if (aCol.ColumnName == CNO.ColumnName)
                {
                    aCol.Caption = "차트번호";
                }
                else if (aCol.ColumnName == PATIENT.ColumnName)
                {
                    aCol.Caption = "수진자명";
                }
                else if (aCol.ColumnName == GENDER.ColumnName)
                {
                    aCol.Caption = "성별";
                }
                else if (aCol.ColumnName == AGE.ColumnName)
                {
                    aCol.Caption = "나이";
                }
                else if (aCol.ColumnName == PREGI.ColumnName)
                {
                    aCol.Caption = "주민등록번호";
                }
                else if (aCol.ColumnName == UDEPT.ColumnName)
                {
                    aCol.Caption = "보험구분";
                }
                else if (aCol.ColumnName == IWDATE.ColumnName)
                {
                    aCol.Caption = "입원일";
                }
                else if (aCol.ColumnName == TWDATE.ColumnName)
                {
                    aCol.Caption = "퇴원일";
                }
                else if (aCol.ColumnName == IWCNT.ColumnName)
                {
                    aCol.Caption = "재원일수";
                }
                else if (aCol.ColumnName == KNAME.ColumnName)
                {
                    aCol.Caption = "병명";
                }
                else if (aCol.ColumnName == WARD.ColumnName)
                {
                    aCol.Caption = "병동";
                }
                else if (aCol.ColumnName == ROOMNO.ColumnName)
                {
                    aCol.Caption = "병실";
                }
                else if (aCol.ColumnName == UNAME.ColumnName)
                {
                    aCol.Caption = "담당의";
                }
                else
                {
                    aCol.Caption = "";
                }
            }
        }

        /// <summary>
        /// Each cell is trimmed but aValue is not. An aField that is not a column throws from the
        /// row indexer.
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
    }

    /// <summary>
    /// Owns the DataSet, the ADM table and the grid binding for one search condition. Every filter
    /// fragment is built once in the constructor, so later changes to the condition object do not
    /// reach them.
    /// </summary>
    public class PersonAdmOutManager
    {
        private PersonAdmOutInfoList m_PersonAdmOutInfoList;
        private DataSet m_DataSet;
      
        private C1FlexGrid m_Grid;
        private YSRStatSearchCondi m_Condi;
        private string m_Filter = string.Empty;
        private static string m_DataSetName    = "AdmInfoSet";
        
        private string m_IniFile = string.Empty;
        
        private int aStartYear;
        private int aEndYear;
        /// <summary>
        /// SQL fragments appended to every per-year query in LoadData. Each one begins with AND or
        /// is empty.
        /// </summary>
        private string aSubCondi;
        private string aDuration;
        private string aUDept;

        /// <summary>
        /// aFilter is appended verbatim to each per-year WHERE clause after the other fragments, so
        /// it must be empty or SQL that continues that clause.
        /// </summary>
        public PersonAdmOutManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid  = aGrid;
            m_Filter = aFilter;

            this.InitDataValue();
        }

        public PersonAdmOutInfoList PersonAdmOutInfoList
        {
            get { return m_PersonAdmOutInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// The INI path must be built before the info list is created, because that constructor
        /// reads the column positions from it straight away.
        /// </summary>
        private void InitDataValue()
        {
             // Takes the parent of the startup folder. For "C:\App\Bin" the last backslash is at
             // 6, so Remove(7, 3) leaves "C:\App\" and the path becomes
             // "C:\App\windows\FStat_C.ini".
             int intLen  = Application.StartupPath.LastIndexOf("\\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(intLen + 1, (Application.StartupPath.Length - intLen - 1));
            m_IniFile += @"windows\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            m_PersonAdmOutInfoList = new PersonAdmOutInfoList(m_DataSet, m_Condi, m_IniFile);

            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Filters on the discharge date TWDATE, inclusive at both ends, with both dates
            // inserted as quoted strings.
            aDuration = "AND A.TWDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND A.TWDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // Compares A.UDEPT with ConvEnumToInt of the selection minus one, so a value of 3
            // becomes "A.UDEPT = 2". The All selection adds no condition.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND A.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // Each enCli choice narrows the rows by a different ADM column using SubValue. 진료과별
            // matches JINRYOSIL against PCINFO rows that share the user's YOYANGNUM and have
            // SUBJECT equal to SubValue. 진료실별 compares JINRYOSIL directly and 담당의별 compares
            // DOCTORUID. Any other choice adds nothing.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = "AND A.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = "AND A.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = "AND A.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
        }

        /// <summary>
        /// Returns the filled ADM table after binding. When LoadData returns false, it returns an
        /// empty new DataTable and leaves the grid untouched.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aDataTable = new DataTable();
            DataTable aColAuthDataTable = new DataTable();

            if (this.LoadData() == true)
            {
                // Binding to the DataSet with DataMember set to the table name makes the grid show
                // the ADM table. The loops below use the data column index i directly as the grid
                // column index.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.PersonAdmOutInfoList.DataTable.TableName;

                aDataTable = this.PersonAdmOutInfoList.DataTable;
                aColAuthDataTable = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aDataTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        DataColumn aDataRow = aDataTable.Columns[i];

                        // Every column starts hidden and read-only. Only the thirteen listed names
                        // can be shown below, so any other column stays hidden.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = aDataRow.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if (aDataRow.ColumnName == PersonAdmOutInfoList.AGE.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.CNO.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.GENDER.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.IWCNT.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.IWDATE.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.KNAME.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.PATIENT.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.PREGI.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.ROOMNO.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.TWDATE.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.UDEPT.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.UNAME.ColumnName
                            || aDataRow.ColumnName == PersonAdmOutInfoList.WARD.ColumnName)
                        {
                            // Shows the column only if the authority table from GetColumnAuth has
                            // a row with AUTH "1" and COL equal to the column name. Without such a
                            // row the column stays hidden.
                            for (int j = 0; j < aColAuthDataTable.Rows.Count; j++)
                            {
                                DataRow aAuthRow = aColAuthDataTable.Rows[j];

                                if (aAuthRow["AUTH"].ToString() == "1"
                                    && aAuthRow["COL"].ToString() == aDataRow.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                string strWidth = string.Empty;
                int intWidth    = 0;
                
                StringBuilder sb = new StringBuilder(512);

                // Widths come from key "<StatId>_WIDTH" in section OneGrid, and the "NoData"
                // default marks a missing key.
                CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", sb, 512, m_IniFile);
                
                strWidth = sb.ToString();

                if (strWidth != "NoData"
                    && strWidth.Trim() != "")
                {
                    // Widths are used in column order. With "80 120" and four columns, column 0
                    // gets 80. No space is then left, so 120 is parsed for column 1, and because
                    // the string is not emptied, 120 is used again for columns 2 and 3.
                    for (int i = 0; i < aDataTable.Columns.Count; i++)
                    {
                        // A non-numeric token throws, and the empty catch leaves that column's
                        // width unchanged. Because the token is not removed, every later column
                        // meets the same token and also keeps its width.
                        try
                        {
                            int intLen = strWidth.IndexOf(" ", 0, strWidth.Length);

                            if (intLen != -1)
                            {
                                intWidth = Convert.ToInt32(strWidth.Substring(0, intLen));
                                strWidth = strWidth.Remove(0, intLen).Trim();
                            }
                            else
                            {
                                intWidth = Convert.ToInt32(strWidth);
                            }
                            m_Grid.Cols[i].Width = intWidth;
                        }
                        catch { }                        
                    }
                }
            }
            return aDataTable;
        }

        /// <summary>
        /// Returns false only when m_DataSet is null. Otherwise it refills the ADM table, possibly
        /// with no rows, and returns true.
        /// </summary>
        private bool LoadData()
        {
            int strStartYear = 0;
            int strEndYear   = 0;
            string strQueryMin = null;
            string strQueryMax = null;
            DataTable aDataTable = new DataTable();

            if (m_DataSet != null)
            {
                // The first query finds the earliest admission date and the latest discharge date
                // among admissions discharged in the period. Their years set the range of yearly
                // JSI and DISI tables to union.
                strQueryMin += "SELECT MIN(IWDATE) AS IWDATE ,MAX(TWDATE)  ";
                strQueryMin += "FROM ADM ";
                strQueryMin += "WHERE TWDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
                strQueryMin += "AND TWDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

                YSRConnect.YSRExecuteFill(strQueryMin, aDataTable);

                if (aDataTable.Rows.Count >= 1)
                {
                    try
                    {
                        // When no admission matches, both aggregates are NULL and the conversion
                        // throws. The catch then returns true with an emptied table and the
                        // captions set.
                        strStartYear = Convert.ToDateTime(aDataTable.Rows[0][0]).Year;
                        strEndYear = Convert.ToDateTime(aDataTable.Rows[0][1]).Year;
                    }
                    catch
                    {
                        m_DataSet.Clear();
                        m_PersonAdmOutInfoList.DataTable.Clear();
                        m_PersonAdmOutInfoList.SetColsCaption();
                        return true;
                    }
                }

                strQueryMax += "SELECT  MAX(IWDATE) AS IWDATE, MAX(ADMNO) AS ADMNO, MAX(CNO) AS CNO, MAX(PATIENT) AS PATIENT,  MAX(GENDER) AS GENDER";
                strQueryMax += ", MAX(AGE) AS AGE, MAX(PREGI) AS PREGI, MAX(UDEPT) AS UDEPT, MAX(TWDATE) AS TWDATE, SUM(IWCNT) AS IWCNT";
                strQueryMax += ", MAX(KNAME) AS KNAME, MAX(WARD) AS WARD, MAX(ROOMNO) AS ROOMNO, MAX(UNAME) AS UNAME ";
                strQueryMax += "FROM (";
                // Builds one SELECT per year. UNION ALL goes only between blocks, so a start year
                // N and end year N+2 give three blocks joined by two UNION ALLs.
                for (int i = strStartYear; i <= strEndYear; i++)
                {
                    strQueryMax += "SELECT A.IWDATE, A.ADMNO, A.CNO, P.PATIENT, GetSexStr(P.GENDER) AS GENDER, ";
                    strQueryMax += "GetYSRAgeToAge(A.AGE) AS AGE, ";
                    // When masking is on, PREGI is selected through GetRegiMasking on the
                    // search-field form of P.PREGI; otherwise the raw column is selected.
                    if (YSRQueryCom.UsingRegiMasking())
                        strQueryMax += "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                    else
                        strQueryMax += "P.PREGI AS PREGI, ";

                    strQueryMax += "GETUDEPTTOHAN(A.UDEPT) AS UDEPT, A.TWDATE,  ";
                    // IWCNT counts the rows in that year's JSI table for the admission, and the
                    // outer SUM adds these counts across years.
                    strQueryMax += "(SELECT COUNT(*) FROM JSI" + i.ToString() + " WHERE ADMNO = A.ADMNO) AS IWCNT, ";
                    strQueryMax += "D.KNAME, A.WARD, A.ROOMNO, U.UNAME ";
                    // The left join keeps admissions that have no DISI row with ONO 0 in that
                    // year, and leaves KNAME null for them.
                    strQueryMax += "FROM PATIENT P, USERINFO U, ADM A LEFT OUTER JOIN DISI" + i.ToString() + " D ";
                    strQueryMax += "ON A.ADMNO = D.WNO AND D.ONO = 0 ";
                    // Keeps only admissions with STATE 1 whose doctor shares the requesting user's
                    // YOYANGNUM. The constructor's fragments and m_Filter then narrow the rows
                    // further, in that order.
                    strQueryMax += "WHERE A.CNO = P.CNO AND U.USERID = A.DOCTORUID AND A.STATE = 1 ";
                    strQueryMax += "AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                    strQueryMax += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                    strQueryMax += aDuration;
                    strQueryMax += aSubCondi;
                    strQueryMax += aUDept;
                    strQueryMax += m_Filter;

                    strQueryMax += "GROUP BY A.ADMNO, A.CNO, P.PATIENT, P.GENDER, A.AGE, ";
                    // The GROUP BY uses the same PREGI field expression the SELECT passes to the
                    // masking call, so it follows the same UsingRegiMasking switch.
                    strQueryMax += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : "P.PREGI";
                    strQueryMax += ", A.UDEPT, ";
                    strQueryMax += "A.IWDATE, A.TWDATE, D.KNAME, A.WARD, A.ROOMNO, U.UNAME ";
                    if (i < strEndYear)
                    {
                        strQueryMax += "UNION ALL ";
                    }
                }
                // The outer query merges an admission's rows from different years into one row per
                // ADMNO, taking MAX of each column and SUM of IWCNT. ORDER BY 1 sorts on IWDATE.
                strQueryMax += ")A ";
                strQueryMax += "GROUP BY  A.ADMNO ";
                strQueryMax += "ORDER BY 1 ";

                // Clears the rows left from a previous load in every table of the DataSet before
                // the fill.
                m_DataSet.Clear();
                m_PersonAdmOutInfoList.DataTable.Clear();
                YSRConnect.YSRExecuteFill(strQueryMax, m_PersonAdmOutInfoList.DataTable);

                // Both branches set the captions and return true, so a query that succeeds with no
                // rows still reports success.
                if (m_PersonAdmOutInfoList.Count >= 0)
                {
                    m_PersonAdmOutInfoList.SetColsCaption();
                    return true;
                }
                else
                {
                    m_DataSet.Clear();
                    m_PersonAdmOutInfoList.DataTable.Clear();
                    m_PersonAdmOutInfoList.SetColsCaption();
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
