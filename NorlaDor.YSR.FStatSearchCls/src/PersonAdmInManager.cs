/*
 * Runs the inpatient list query and shows its result in a C1FlexGrid. The constructor stores the
 * condition, grid and extra filter in static fields and builds the INI path. It then creates the
 * DataSet with its ADM table and precomputes the year range and the SQL fragments for date range,
 * UDEPT and Cli scope. ExecuteLoad calls LoadData, which joins those fragments into one UNION ALL
 * query and fills the table. ExecuteLoad then binds the grid, hides columns the user lacks
 * permission for and applies widths from the INI file. Because these values are static, each new
 * instance overwrites them for older instances and for ChageColsOne.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Summary: 퇴원날짜 리스트의 비즈니스 클래스
    /// Created: 2008.01.14
    /// </summary>
    public class PersonAdmInManager
    {
        private PersonAdmInInfoList m_PersonAdmInInfoList;

        /// <summary>
        /// Holds only the ADM table; ExecuteLoad binds the grid to it with ADM as the data member.
        /// </summary>
        private DataSet m_DataSet;
        
        /// <summary>
        /// Appended unchanged to every SELECT, between the WHERE conditions and GROUP BY, so a
        /// non-empty value needs to begin with AND and end with a space.
        /// </summary>
        private static string m_Filter = string.Empty;
        private static string m_DataSetName = "AdmInfoSet";
        
        /// <summary>
        /// These statics hold the last constructor's grid and condition plus the values
        /// InitDataValue derives from them; aStartYear and aEndYear bound the year loop in
        /// LoadData.
        /// </summary>
        private static C1FlexGrid m_Grid;
        private static YSRStatSearchCondi m_Condi;
        private static Int32 aStartYear;
        private static Int32 aEndYear;
        private static String aSubCondi;
        private static String aDuration;
        private static String aUDept;

        private string m_IniFile = string.Empty;

        /// <summary>
        /// Summary: PersonAdmInManager 인스턴스를 생성한다.
        /// Created: 2008/01/14
        /// </summary>
        /// <param name="aCondi">YSR 비급여 통계의 조회 조건</param>
        /// <param name="aGrid">출력할 정보의 Grid</param>
        /// <param name="aFilter">멀티 필터링</param>
        public PersonAdmInManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {
            // These assignments come first because InitDataValue reads m_Condi.
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            this.InitDataValue();
        }

        /// <summary>
        /// Summary: 퇴원환자 리스트를 반환한다.
        /// </summary>
        public PersonAdmInInfoList PersonAdmInInfoList
        {
            get { return m_PersonAdmInInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Summary : 조회에 사용되는 맴버 변수를 초기화 한다. 
        /// Created : 2008/01/14 
        /// </summary>
        private void InitDataValue()
        {
            // Builds the INI path in the parent of the startup folder. For 'C:\App\bin' the last
            // backslash is at index 6, and Remove(7, 3) leaves 'C:\App\', giving
            // 'C:\App\windows\FStat_C.ini'. The path is built before the info list because that
            // constructor reads its column order from this file.
            Int32 index = Application.StartupPath.LastIndexOf(@"\", Application.StartupPath.Length);
            m_IniFile = Application.StartupPath.Remove(index + 1, Application.StartupPath.Length - index - 1);
            m_IniFile += @"windows\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);
            m_PersonAdmInInfoList = new PersonAdmInInfoList(m_DataSet, m_Condi, this.m_IniFile);

            // StartDate and EndDate must convert to DateTime; only their years drive the per-year
            // loop, while the full values go into aDuration.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear   = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Inclusive admission-date range, used only by the per-year query; the
            // current-inpatient branch ignores it.
            aDuration  = "AND A.IWDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND A.IWDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // Stores the UDEPT filter as ConvEnumToInt's value less one, so a value converting to
            // 3 yields 'AND A.UDEPT = 2 '; All adds no filter.
            if (m_Condi.UDept != enUDept.All)
            {
                aUDept = "AND A.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept = string.Empty;
            }

            // Scope by Cli. The first branch accepts any JINRYOSIL whose PCINFO row shares
            // YOYANGNUM with the user's USERINFO row for SUBJECT = SubValue. The next two match
            // JINRYOSIL or DOCTORUID directly against SubValue, and any other value adds nothing.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi = @"AND A.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += @"WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += @"WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi += @"AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi = @"AND A.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi = @"AND A.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }
        }


        /// <summary>
        /// Summary: 퇴원환자 리스트에 대한 조회를 수행한 후 DataTable을 반환한다.
        /// Created: 2008/01/14
        /// </summary>
        public DataTable ExecuteLoad()
        {
            // Returns the filled ADM table, or an empty new table when LoadData fails.
            DataTable aResult = new DataTable();
            DataTable viewAuth = new DataTable();
            if (LoadData() == true)
            {
                // Binding uses the table's column order from SetColInfo, and the loop below pairs
                // grid column i with table column i.
                m_Grid.DataSource = this.DataSet;
                m_Grid.DataMember = this.PersonAdmInInfoList.DataTable.TableName;

                aResult = this.PersonAdmInInfoList.DataTable;

                // Permission rows for the condition: a column becomes visible only when some row
                // has AUTH '1' and COL equal to its name.
                viewAuth = YSRQueryCom.GetColumnAuth(m_Condi);

                if (aResult.Columns.Count > 0)
                {
                    for (Int32 i = 0; i < aResult.Columns.Count; i++)
                    {
                        DataColumn Col = aResult.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = Col.Caption;
                        // Every column starts hidden and read-only; a column outside the thirteen
                        // known names stays hidden.
                        m_Grid.Cols[i].Visible = false;

                        if (Col.ColumnName == PersonAdmInInfoList.AGE.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.CNO.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.GENDER.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.IWCNT.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.IWDATE.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.KNAME.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.PATIENT.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.PREGI.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.ROOMNO.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.TWDATE.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.UDEPT.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.UNAME.ColumnName |
                            Col.ColumnName == PersonAdmInInfoList.WARD.ColumnName  
                            )
                        {
                            for (Int32 j = 0; j < viewAuth.Rows.Count; j++)
                            {
                                DataRow Row = viewAuth.Rows[j];
                                if (Row["AUTH"].ToString() == "1" && Row["COL"].ToString() == Col.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                string temp = string.Empty;
                Int32 width = 0;

                StringBuilder str = new StringBuilder(512);
                // Widths come from '<StatId>_WIDTH' in the OneGrid section, as space-separated
                // integers applied to columns in order; 'NoData' marks a missing key.
                CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData",
                    str, 512, this.m_IniFile);
                temp = str.ToString();

                if (temp != "NoData" && temp.Trim() != "")
                {
                    for (Int32 i = 0; i < aResult.Columns.Count; i++)
                    {
                        try
                        {
                            Int32 pos = temp.IndexOf(" ", 0, temp.Length);
                            if (pos != -1)
                            {
                                // After the last token, temp is not emptied, so '80 120' over four
                                // columns gives 80, 120, 120, 120. A token that is not a number
                                // throws in Convert before temp advances, so that column and every
                                // later one keep their current width.
                                width = Convert.ToInt32(temp.Substring(0, pos));
                                temp = temp.Remove(0, pos).Trim();
                            }
                            else
                            {
                                width = Convert.ToInt32(temp);
                            }

                            m_Grid.Cols[i].Width = width;
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return aResult;
        }

        /// <summary>
        /// Summary: 환자의 퇴원 리스트를 조회한다.
        /// Created: 2008/01/14
        /// </summary>
        private bool LoadData()
        {
            // loadString starts null, and C# concatenation treats null as empty, so the first +=
            // works. All SELECTs end up in one query with a single trailing ORDER BY 1, which
            // sorts the whole UNION result by IWDATE.
            string loadString = null;
            try
            {
                if (m_DataSet != null)
                {
                    for (Int32 i = aStartYear; i <= aEndYear; i++)
                    {
                        // SubCkb selects admissions with TWDATE null, whatever the date range.
                        // This branch builds the whole query in one pass, and the break after it
                        // ends the year loop.
                        if (m_Condi.SubCkb == true)
                        {
                            OdbcDataReader dsTemp = null;

                            string diSttYear = string.Empty;

                            Int32 diEndYear = System.DateTime.Now.Year;
                            Int32 aYEAR = System.DateTime.Now.Year + 1;
                            string strSearchStt = @"SELECT max(IWDATE) FROM ADM WHERE TWDATE IS NULL ORDER BY 1";

                            // diEndYear is the year of the latest open admission. With no open
                            // admission the value read is null, the typed read throws, and the
                            // catch reports that no patient is currently admitted.
                            dsTemp = YSRConnect.YSRExecuteReader(strSearchStt);
                            dsTemp.Read();
                            diEndYear = dsTemp.GetDate(0).Year;

                            // Open admissions ordered by date; this is read once to seed diSttYear
                            // with the first year, then run again to walk every row.
                            string strSearchEnd = @"SELECT IWDATE FROM ADM WHERE TWDATE IS NULL ORDER BY 1";

                            dsTemp = YSRConnect.YSRExecuteReader(strSearchEnd);
                            if (dsTemp.Read())
                            {
                                aYEAR = dsTemp.GetDate(0).Year;
                                diSttYear = Convert.ToString(aYEAR);
                            }
                            Int32 aCnt = 0;
                            dsTemp = YSRConnect.YSRExecuteReader(strSearchEnd);
                            while (dsTemp.Read())
                            {
                                aYEAR = dsTemp.GetDate(0).Year;
                                string aYEARTOSTR = Convert.ToString(aYEAR);

                                // A SELECT is added for the first row and whenever the year
                                // changes, so each distinct admission year gets one SELECT joined
                                // to that year's DISI table. Rows from two distinct years give two
                                // SELECTs with one UNION ALL, since only the earlier year is below
                                // diEndYear.
                                if (diSttYear != aYEARTOSTR || aCnt == 0)
                                {
                                    diSttYear = aYEARTOSTR;

                                    loadString += @"SELECT DISTINCT A.IWDATE, A.ADMNO, A.CNO, P.PATIENT, GetSexStr(P.GENDER) AS GENDER, ";
                                    loadString += @"GetYSRAgeToAge(A.AGE) AS AGE, ";
                                    loadString += YSRQueryCom.UsingRegiMasking()
                                                        ? @"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, "
                                                        : @"P.PREGI AS PREGI, ";
                                    loadString += @"GETUDEPTTOHAN(A.UDEPT) AS UDEPT, A.TWDATE, ";
                                    // IWCNT counts days from admission to now, since TWDATE is
                                    // null for every row in this branch.
                                    loadString += YSRConnect.UsingPostgreSql
                                                        ? @"DATEDIFF('DD',A.IWDATE,GETDATE()) AS IWCNT, "
                                                        : @"DATEDIFF(DD,A.IWDATE,GETDATE()) AS IWCNT, ";
                                    loadString += @"D.KNAME, A.WARD, A.ROOMNO, U.UNAME ";
                                    loadString += @"FROM PATIENT P, USERINFO U, ADM A ";
                                    loadString += @"LEFT OUTER JOIN ";
                                    loadString += @" (SELECT D.* FROM DISI" + aYEARTOSTR + " D WHERE D.ONO = 0 ) ";
                                    loadString += @"D ON A.ADMNO = D.WNO ";
                                    loadString += @"WHERE A.CNO = P.CNO AND ";
                                    // Year match on the text of IWDATE; PostgreSQL needs the cast
                                    // to text and a quoted year.
                                    loadString += NorlaDor.YSR.YSRComClass.YSRConnect.UsingPostgreSql 
                                                        ? @"SUBSTRING(A.IWDATE::text,1,4) = '" + aYEARTOSTR + "'"
                                                        :@"SUBSTRING(A.IWDATE,1,4) = " + aYEARTOSTR;
                                    loadString += @" AND A.NEXTJS = 0 AND U.USERID = A.DOCTORUID ";
                                    loadString += @"AND A.TWDATE IS NULL ";
                                    loadString += aSubCondi;
                                    loadString += aUDept;
                                    loadString += m_Filter;
                                    loadString += @"GROUP BY A.ADMNO, A.CNO, P.PATIENT, P.GENDER, A.AGE, ";

                                    loadString += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : @"P.PREGI";
                                    loadString += @", A.UDEPT, ";
                                    loadString += @"A.IWDATE, A.TWDATE, D.KNAME, A.WARD, A.ROOMNO, U.UNAME ";

                                    if (aYEAR < diEndYear)
                                    {
                                        loadString += @"UNION ALL ";
                                    }
                                    aCnt ++;
                                }
                            }
                            break;
                        }
                        else
                        {
                            // Per-year branch: one SELECT for year i, joined to DISI<i> and
                            // limited to doctors sharing the user's YOYANGNUM, the date range and
                            // YEAR(IWDATE) = i. A range spanning two years yields two SELECTs,
                            // with UNION ALL omitted after the last. If the start year exceeds the
                            // end year the loop never runs and the query is only the ORDER BY
                            // clause.
                            loadString += @"SELECT A.IWDATE, A.ADMNO, A.CNO, P.PATIENT, GetSexStr(P.GENDER) AS GENDER, ";
                            loadString += @"GetYSRAgeToAge(A.AGE) AS AGE, ";
                            loadString += YSRQueryCom.UsingRegiMasking()
                                                ? @"GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, "
                                                : @"P.PREGI AS PREGI, ";

                            loadString += @"GETUDEPTTOHAN(A.UDEPT) AS UDEPT, A.TWDATE, ";
                            loadString += NorlaDor.YSR.YSRComClass.YSRConnect.UsingPostgreSql
                                                ? @"DATEDIFF('DD', A.IWDATE, coalesce(A.TWDATE,GETDATE())) AS IWCNT, "
                                                : @"(coalesce(A.TWDATE,GETDATE()) - A.IWDATE) AS IWCNT, ";
                            loadString += @"D.KNAME, A.WARD, A.ROOMNO, U.UNAME ";
                            // D.ONO = 0 sits in the ON clause, so admissions with no matching DISI
                            // row are kept with a null KNAME.
                            loadString += @"FROM PATIENT P, USERINFO U, ADM A LEFT OUTER JOIN DISI" + i.ToString() + " D ";
                            loadString += @"ON A.ADMNO = D.WNO AND D.ONO = 0 ";
                            loadString += @"WHERE A.CNO = P.CNO AND U.USERID = A.DOCTORUID  AND A.NEXTJS = 0 ";
                            loadString += @"AND A.DOCTORUID IN(SELECT USERID FROM USERINFO ";
                            loadString += @"WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
                            loadString += aDuration;
                            loadString += aSubCondi;
                            loadString += aUDept;
                            loadString += m_Filter;
                            loadString += @"AND YEAR(A.IWDATE) = " + i.ToString() + " ";
                            loadString += @"GROUP BY A.ADMNO, A.CNO, P.PATIENT, P.GENDER, A.AGE, ";
                            loadString += YSRQueryCom.UsingRegiMasking() ? YSRConnect.GetSearchField("P.PREGI") : @"P.PREGI";
                            loadString += @", A.UDEPT, ";
                            loadString += @"A.IWDATE, A.TWDATE, D.KNAME, A.WARD, A.ROOMNO, U.UNAME ";
                            if (i != aEndYear)
                            {
                                loadString += @"UNION ALL ";
                            }
                        }
                    }
                    loadString += @"ORDER BY 1 ";

                    // Rows from a previous load are removed before filling; the columns set by
                    // SetColInfo remain.
                    m_DataSet.Clear();
                    this.m_PersonAdmInInfoList.DataTable.Clear();

                    NorlaDor.YSR.YSRComClass.YSRConnect.YSRExecuteFill(loadString, this.m_PersonAdmInInfoList.DataTable);

                    // Captions are set after the fill so that ExecuteLoad can copy them into the
                    // grid header.
                    if (this.PersonAdmInInfoList.Count >= 0)
                    {
                        this.m_PersonAdmInInfoList.SetColsCaption();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch 
            {
                // Any failure, whether a query error or the no-open-admission case, shows this
                // same message and returns false, so ExecuteLoad skips binding and returns an
                // empty table.
                MessageBox.Show("현재 입원하고 있는 환자가 없습니다."
                        , YSRMsgStr.Stat, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Static, yet it reads the static m_Condi, so a manager must have been constructed first.
        /// It returns this user's FOPTION rows whose SETUPSECT is 'sPaIwOne' plus at least one
        /// character, since _ is a one-character LIKE wildcard. Rows are ordered by the first two
        /// characters of SETUPVALUE. The returned reader is left open for the caller.
        /// </summary>
        public static OdbcDataReader ChageColsOne()
        {
            string mySelectQuery = string.Empty;

            {
                mySelectQuery = "SELECT * FROM FOPTION WHERE (SETUPSECT LIKE 'sPaIwOne_%') " +
                                "AND SETUPUSER = " + UBString.QuotedStr(m_Condi.UserId) + " " +
                                " order by substring(setupvalue,1,2)";
            }

            return YSRConnect.YSRExecuteReader(mySelectQuery);
        }
    }
}
