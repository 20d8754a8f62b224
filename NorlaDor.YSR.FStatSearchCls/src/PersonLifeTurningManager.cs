/*
 * Builds and runs a report query that lists patients at or above a minimum age and shows the
 * result in a C1FlexGrid. The query can also filter by birth-year parity, department and
 * last-visit date range, and it is left-joined to yearly JSO tables. The constructor stores the
 * condition and grid, then InitDataValue works out the ini path, creates the DataSet with its
 * PersonLifeTurningInfoList table and turns the condition into SQL fragments. ExecuteLoad calls
 * LoadData, which assembles the SQL from those fragments and fills the table. ExecuteLoad then
 * binds the grid, shows only permitted columns and applies column widths saved in the ini file.
 */
using System;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonLifeTurningManager
    {

        #region // define

        /// <summary>
        /// Each manager keeps its own grid, condition and SQL fragments.
        /// </summary>
        private string m_Filter = String.Empty;
        /// <summary>
        /// Shared by all instances and used only as the name of the DataSet each instance creates.
        /// </summary>
        private static string m_DataSetName = "LifeTurningInfoSet";
        /// <summary>
        /// Minimum age in years, compared with a DATEDIFF on BIRTHDAY in the join condition; it is
        /// filled from m_Condi.AddVal2, not AddVal1.
        /// </summary>
        private string m_AddVal1 = string.Empty;
        /// <summary>
        /// "1" or "0" keeps only rows whose birthday digit is odd or even, and empty means no
        /// parity filter; it is filled from m_Condi.AddVal1.
        /// </summary>
        private string m_AddVal2 = string.Empty;

        // FlexGrid(사용자관리모듈)
        private C1.Win.C1FlexGrid.C1FlexGrid m_Grid;

        // 조회조건
        private YSRComClass.YSRStatSearchCondi m_Condi;

        private int aStartYear;
        private int aEndYear;
        private string aSubCondi;
        /// <summary>
        /// aDuration and aUDept are SQL fragments built in InitDataValue that start with AND and
        /// end with a space, so LoadData can append them directly inside the join condition.
        /// </summary>
        private string aDuration;
        private string aUDept;

        #endregion

        private PersonLifeTurningInfoList m_PersonLifeTurningInfoList;

        //Dataset
        private DataSet m_DataSet;

        /// <summary>
        /// Full path of the FStat_C.ini settings file, passed to PersonLifeTurningInfoList and read
        /// again for saved column widths.
        /// </summary>
        private string m_IniFile = String.Empty;

        #region // 생성자

        //기본 생성자
        public PersonLifeTurningManager(YSRComClass.YSRStatSearchCondi aCondi, C1.Win.C1FlexGrid.C1FlexGrid aGrid, string aFilter)
        {
            m_Condi = aCondi;
            m_Grid = aGrid;
            m_Filter = aFilter;

            // Runs after the fields are set because InitDataValue reads m_Condi; the DataSet and
            // its table exist only after this call.
            InitDataValue(); 
        }

        #endregion

        #region Properties

        public PersonLifeTurningInfoList PersonLifeTurningInfoList
        {
            get
            {
                return m_PersonLifeTurningInfoList;
            }
        }

        //데이터셋
        public DataSet DataSet
        {
            get
            {
                return m_DataSet;
            }
        }

        #endregion

        private void InitDataValue()
        {
            // Trims StartupPath back to its parent folder and appends windows\FStat_C.ini: for
            // D:\Prog\Bin, pos is 7, Remove keeps D:\Prog\, and the result is
            // D:\Prog\windows\FStat_C.ini.
            int pos = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
            m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(pos + 1, System.Windows.Forms.Application.StartupPath.Length - pos - 1);
            m_IniFile += "windows\\" + "FStat_C.ini";

            // 메모리객체 생성
            m_DataSet = new DataSet(m_DataSetName);

            // The list creates its table inside m_DataSet, so the DataSet must be created first;
            // the grid later binds to that table by name.
            m_PersonLifeTurningInfoList = new PersonLifeTurningInfoList(m_DataSet, m_Condi, m_IniFile);


            #region --type 별 설정--

            // The enum's integer is lowered by one to give the stored UDEPT code, so an integer of
            // 3 yields "AND P.UDEPT = 2 "; All adds no department filter.
            if (m_Condi.UDept != enUDept.All)
                aUDept = "AND P.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            else
                aUDept = string.Empty;

            // Both date bounds are inclusive and are quoted as strings.
            aDuration = "AND P.LASTVISIT >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND P.LASTVISIT <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";

            // 추가조건.
            // 1. 생산가능인구(만 15세~49세)            
            // 2. 평생전환기건강진단 (만 40세)
            // 3. 일반건강검진 전체연령            
            if (m_Condi.AddVal2 == String.Empty)
                m_AddVal1 = "40";
            else
            {
                int age;
                // A non-numeric age falls back to 40, so "45" gives 45 and "abc" gives 40.
                m_AddVal1 = int.TryParse(m_Condi.AddVal2, out age) ? age.ToString() : "40";
            }

            // 홀, 짝수 년도
            switch (m_Condi.AddVal1)
            {
                // 홀수년도 maps to remainder 1 and 짝수년도 to remainder 0; any other text disables the
                // parity filter.
                case "홀수년도":
                    m_AddVal2 = "1";
                    break;
                case "짝수년도":
                    m_AddVal2 = "0";
                    break;
                default:
                    m_AddVal2 = string.Empty;
                    break;
            }
            #endregion
        }


        public DataTable ExecuteLoad()
        {
            // Both tables start empty, so when LoadData returns false the caller gets an empty
            // table and the grid is left as it was.
            DataTable dtAutoCol = new DataTable();
            DataTable dtAuthCol = new DataTable();

            if (LoadData())
            {
                
                // The grid is bound through DataSet plus DataMember, and the loops below index
                // m_Grid.Cols by the table's column positions.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = this.PersonLifeTurningInfoList.DataTable.TableName;
                dtAutoCol = this.PersonLifeTurningInfoList.DataTable;
                dtAuthCol = YSRQueryCom.GetColumnAuth(m_Condi);
                if (dtAutoCol.Columns.Count > 0)
                {
                    for (int i = 0; i < dtAutoCol.Columns.Count; i++)
                    {
                        DataColumn dc = dtAutoCol.Columns[i];

                        // Every column starts read-only and hidden; only the identity and contact
                        // columns named below can become visible.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption = dc.Caption;
                        m_Grid.Cols[i].Visible = false;

                        if ((dc.ColumnName == PersonLifeTurningInfoList.CNO.ColumnName) || (dc.ColumnName == PersonLifeTurningInfoList.PATIENT.ColumnName)
                            || (dc.ColumnName == PersonLifeTurningInfoList.PREGI.ColumnName) || (dc.ColumnName == PersonLifeTurningInfoList.POSTNUM.ColumnName)
                            || (dc.ColumnName == PersonLifeTurningInfoList.TEL.ColumnName) || (dc.ColumnName == PersonLifeTurningInfoList.TEL2.ColumnName)
                            || (dc.ColumnName == PersonLifeTurningInfoList.ADDRESS.ColumnName) || (dc.ColumnName == PersonLifeTurningInfoList.GENDER.ColumnName)
                            || (dc.ColumnName == PersonLifeTurningInfoList.UDEPT.ColumnName)
                            //2016.10.7 기초정보 항목 추가
                            || (dc.ColumnName == PersonLifeTurningInfoList.GUMJIN.ColumnName) || (dc.ColumnName == PersonLifeTurningInfoList.KTFLAG.ColumnName))
                        {
                            for (int j = 0; j < dtAuthCol.Rows.Count; j++)
                            {
                                DataRow dr = dtAuthCol.Rows[j];
                                // A column is shown when GetColumnAuth returns a row with AUTH
                                // equal to "1" and COL equal to its name; the first such row ends
                                // the search.
                                if (dr["AUTH"].ToString() == "1" && dr["COL"].ToString() == dc.ColumnName)
                                {
                                    m_Grid.Cols[i].Visible = true;
                                    break;
                                }
                            }
                        }
                        
                    }

                    #region --저장된 컬럼넓이 이용--
                    string val = string.Empty;
                    int Width = 0;
                    StringBuilder sb = new StringBuilder(512);

                    // Widths come from section OneGrid, key "<StatId>_WIDTH", as a space-separated
                    // list in column order; "NoData" marks a missing key.
                    CiniMgr.GetPrivateProfileString("OneGrid", Convert.ToString(m_Condi.StatId) + "_WIDTH", "NoData", sb, 512, m_IniFile);
                    val = sb.ToString();
                    if (val != "NoData" && val.Trim() != "")
                    {
                        for (int i = 0; i < dtAutoCol.Columns.Count; i++)
                        {
                            try
                            {
                                // Each pass takes the leading number and drops it: "80 120 60"
                                // sets columns 0, 1 and 2 to 80, 120 and 60, and once no space is
                                // left every further column also gets the last number.
                                int spaceIndex = val.IndexOf(" ", 0, val.Length);

                                if (spaceIndex != -1)
                                {
                                    Width = Convert.ToInt32(val.Substring(0, spaceIndex));
                                    val = val.Remove(0, spaceIndex).Trim();
                                }
                                else
                                {
                                    Width = Convert.ToInt32(val);
                                }
                                // When a token is not a number, Convert throws before this
                                // assignment and the catch leaves that column's width unchanged.
                                m_Grid.Cols[i].Width = Width;
                            }
                            catch
                            {
                            }
                        }
                    }                    
                    #endregion
                }
            }
            return dtAutoCol;
        }


        //transaction or query
        private bool LoadData()
        {
            string aQStr = null;

            if (m_DataSet != null)
            {
                // 기본정보 선정
                aQStr  = " SELECT P.CNO, P.PATIENT, GetSexStr(P.GENDER) AS GENDER, GetUDeptToHan(P.UDept) As UDEPT, ";

                // 개인정보 마스킹 여부 파악
                if (YSRQueryCom.UsingRegiMasking())
                {
                    // Either branch yields a column named PREGI, which the visibility check in
                    // ExecuteLoad matches by name.
                    aQStr += "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, ";
                }
                else
                {
                    aQStr += "P.PREGI AS PREGI, ";
                }

                aQStr += " substring(PA.TEL2,0,14) AS TEL2, substring(P.TEL,0,14) AS TEL, P.ADDRESS, P.POSTNUM, ";
                //2016.10.7 기초정보 항목 추가
                aQStr += " (CASE JSO.GUMJIN ";
                // GUMJIN codes 1 to 4 become text labels, and any other code gives NULL.
                aQStr += " WHEN '1' THEN '일반검진'";
                aQStr += " WHEN '2' THEN '영유아검진'";
                aQStr += " WHEN '3' THEN '생애검진'";
                aQStr += " WHEN '4' THEN '암검진'";
                aQStr += " END) AS GUMJIN, ";
                // KTFLAG shows "v" only for code '0', otherwise NULL.
                aQStr += " (CASE JSO.KTFLAG WHEN '0' THEN 'v' END) AS KTFLAG ";

                aQStr += " FROM PATIENT AS P ";
                aQStr += " INNER JOIN PATIENT1 AS PA ";
                // Age, parity, department and date filters all sit in the ON clause of the inner
                // join, so any patient that fails them or has no PATIENT1 row is left out. The
                // DATEDIFF syntax differs between PostgreSQL and the other backend.
                aQStr += YSRConnect.UsingPostgreSql ? " ON (P.CNO = PA.CNO AND DATEDIFF('YEAR', BIRTHDAY::timestamp, now()::timestamp) >= " + m_AddVal1 + " " :
                                                      " ON (P.CNO = PA.CNO AND DATEDIFF(YEAR, BIRTHDAY, TODAY()) >= " + m_AddVal1 + " ";

                // Compares the fourth character of BIRTHDAY modulo 2 with m_AddVal2. When BIRTHDAY
                // starts with a four-digit year, that character is the year's last digit.
                if (m_AddVal2 != String.Empty)
                    aQStr += YSRConnect.UsingPostgreSql ? " AND MOD(substr(P.BIRTHDAY::text,4,1)::integer, 2) = " + m_AddVal2 + " "
                                                        : " AND MOD(substr(P.BIRTHDAY,4,1), 2) = " + m_AddVal2 + " ";

                aQStr += aUDept;
                aQStr += aDuration;

                // Closes the ON parenthesis opened at the join, so aUDept and aDuration must be
                // appended before it.
                aQStr += " ) ";

                int EndYear = DateTime.Now.Year;

                // Unions one JSO table per year from intCheckupBeginYear through the current year.
                // With begin year Y and current year Y+2, the left join reads JSOY UNION JSOY+1
                // UNION JSOY+2 under the alias JSO. The begin year must not be after the current
                // year, because the select list always reads JSO columns.
                for (int i = m_Condi.intCheckupBeginYear; i <= EndYear; i++)
                {
                    if (i == m_Condi.intCheckupBeginYear) aQStr += " LEFT OUTER JOIN ( ";

                    //2016.10.7 기초정보 검사항목 추가
                    aQStr += " SELECT CNO, GUMJIN, KTFLAG ";
                    aQStr += " FROM JSO" + Convert.ToString(i) + " ";
                    // Within each year, rows where either KTFLAG or GUMJIN differs from '0' are
                    // kept. UNION then drops rows that repeat across years.
                    aQStr += " WHERE KTFLAG <> '0' ";
                    aQStr += " OR GUMJIN <> '0' ";

                    if (i == EndYear)
                    {
                        aQStr += " ) JSO ";
                        aQStr += " ON (P.CNO = JSO.CNO)";
                    }
                    else aQStr += " UNION ";

                }

                // Sorts by the fourth select column, UDEPT.
                aQStr += " ORDER BY 4 ";

                // Clearing empties the rows but keeps the columns, so a repeated load replaces
                // rather than appends to earlier results.
                this.DataSet.Clear();
                this.PersonLifeTurningInfoList.DataTable.Clear();

                YSRConnect.YSRExecuteFill(aQStr, this.PersonLifeTurningInfoList.DataTable);

                if (this.PersonLifeTurningInfoList.Count >= 0)
                {
                    //컬럼리스트 타이틀캡션 생성
                    this.PersonLifeTurningInfoList.SetColsCaption();
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }
    }
}
