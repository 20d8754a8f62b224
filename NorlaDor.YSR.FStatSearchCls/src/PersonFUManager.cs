/*
 * Loads follow-up records for a statistics search into the FU table and shows them in a
 * C1FlexGrid. The constructor stores the condition, grid and filter, then runs InitDataValue. That
 * method locates the ini file, creates the DataSet and PersonFUInfoList, and turns the condition
 * into SQL fragments held in fields. ExecuteLoad calls LoadData, which builds a UNION query from
 * those fragments and fills the table. ExecuteLoad then binds the grid and applies per-column
 * permissions from GetColumnAuth and widths from the ini file. The fragments are fixed at
 * construction, so a changed condition needs a new manager.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;

using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonFUManager
    {
        #region ========== Private field variables ==========
        
        /// <summary>
        /// Each manager keeps its own condition, grid and SQL fragments.
        /// </summary>
        private YSRStatSearchCondi      m_Condi             = null;
        /// <summary>
        /// ExecuteLoad assumes grid column i displays table column i when it sets captions,
        /// visibility and widths.
        /// </summary>
        private C1FlexGrid              m_Grid              = null;

        private PersonFUInfoList                m_PersonFUInfoList  = null;

        /// <summary>
        /// Calendar years of the start and end dates; LoadData emits one SELECT for each year in
        /// this inclusive range.
        /// </summary>
        private int                      aStartYear;
        private int                      aEndYear;

        /// <summary>
        /// Built once by InitDataValue and appended after WHERE F.ACTIVE = 1 in the order aUDept,
        /// aSubCondi, aDuration; each is empty or begins with AND.
        /// </summary>
        private string                   aSubCondi;
        private string                   aDuration;
        private string                   aUDept;

        private string                   m_Filter            = string.Empty;
        /// <summary>
        /// Static, so every manager gives its DataSet the same name.
        /// </summary>
        private static string                   m_DataSetName       = "FUfoSet";

        private DataSet                         m_DataSet           = null;

        private string m_IniFile = string.Empty;
        
        #endregion
        
        #region ========== Constructors ==========

        public PersonFUManager(YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
        {            
            m_Condi     = aCondi;
            m_Grid      = aGrid;
            m_Filter    = aFilter;

            InitDataValue();
        }

        #endregion
        
        #region ========== Public Properties ==========

        public PersonFUInfoList PersonFUInfoList
        {
            get { return m_PersonFUInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        #endregion

        #region ========== Private Functions ==========

        private void InitDataValue()
        {
            #region 초기값 구하기

            // Drops the last folder from the startup path: for D:\Prog\Bin the last backslash is
            // at 7, Remove keeps D:\Prog\, and the ini path becomes D:\Prog\windows\FStat_C.ini.
            int PathLength = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);
            m_IniFile = System.Windows.Forms.Application.StartupPath.Remove(PathLength + 1, System.Windows.Forms.Application.StartupPath.Length - PathLength - 1);
            m_IniFile += "windows\\FStat_C.ini";
            m_DataSet               = new DataSet(m_DataSetName);
            // Must follow the m_IniFile assignment, because this constructor reads the POSITION
            // entry from that file to build the table's columns.
            m_PersonFUInfoList      = new PersonFUInfoList(m_DataSet, m_Condi, m_IniFile);
            
            // Only the years are kept here, while the exact bounds go into aDuration; a range
            // spanning three calendar years yields three SELECTs joined by two UNIONs.
            aStartYear              = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear                = Convert.ToDateTime(m_Condi.EndDate).Year;

            // Both bounds are inclusive and are compared with F.FUDATE as quoted literals made
            // from the condition's date values.
            aDuration               = "AND F.FUDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration               += "AND F.FUDATE <= " + UBString.QuotedStr(m_Condi.EndDate) + " ";
                        
            if (m_Condi.UDept == enUDept.All)
            {
                aUDept = string.Empty;
            }
            else
            {
                // Uses the enum's integer value minus one, e.g. a value converting to 2 produces
                // P.UDEPT = 1.
                aUDept              = "AND P.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }

            // The first branch accepts any JINRYOSIL whose PCINFO row shares YOYANGNUM with the
            // user's USERINFO row for SubValue as SUBJECT; the next two match the room or the
            // writer directly against SubValue, and any other choice adds no filter.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi               = "AND F.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi               += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi               += "WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + " ";
                aSubCondi               += "AND SUBJECT = " + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi               = "AND F.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi               = "AND F.WRITERUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi               = string.Empty;
            }

            #endregion
        }

        #endregion

        #region ========== Public Functions ==========
        
        /// <summary>
        /// Returns the filled FU table, or a new empty table when LoadData fails, in which case the
        /// grid is left untouched.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable aTempTable    = new DataTable();
            DataTable aAuthTable    = new DataTable();

            if (LoadData())
            {
                // Binding DataSet plus DataMember makes the grid show the FU table, and the loops
                // below rely on the grid columns generated from it.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = PersonFUInfoList.DataTable.TableName;

                aTempTable  = PersonFUInfoList.DataTable;
                aAuthTable  = YSRQueryCom.GetColumnAuth(m_Condi);

                #region 권한에따른 Grid Column Visible 처리

                if (aTempTable.Columns.Count > 0)
                {
                    for (int i = 0; i < aTempTable.Columns.Count; i++)
                    {
                        DataColumn aColumn = aTempTable.Columns[i];

                        // Every column is made read-only and hidden first; a known FU column is
                        // shown again only if some permission row has AUTH "1" and COL equal to
                        // its name, so a column absent from that table stays hidden.
                        m_Grid.Cols[i].AllowEditing = false;

                        m_Grid.Cols[i].Caption = aColumn.Caption;

                        m_Grid.Cols[i].Visible  = false;
                        if ((aColumn.ColumnName == PersonFUInfoList.FUDATE.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.CNO.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.PATIENT.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.BIRTHDAY.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.TEL.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.WRITERUID.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.JINRYOSIL.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.MEMO.ColumnName) ||
							(aColumn.ColumnName == PersonFUInfoList.ADDRESS.ColumnName))                        
				        {
					        for (int j = 0; j < aAuthTable.Rows.Count; j++)
					        {
						        DataRow aRow = aAuthTable.Rows[j];

						        if ((aRow["AUTH"].ToString() == "1") && (aRow["COL"].ToString() == aColumn.ColumnName))
						        {
							        m_Grid.Cols[i].Visible = true;
							        break;
						        }
					        }
				        }
                    }
                }

                #endregion

                #region INI파일 Width설정 정보 읽어오기

                string aTempString = string.Empty;
                int aTempInt = 0;
                StringBuilder StringBuilder = new StringBuilder(512);

                // Widths come from StatId_WIDTH as space-separated integers applied in column
                // order; the NoData default or an empty value leaves the bound widths unchanged.
                CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_WIDTH", "NoData", StringBuilder, 512, m_IniFile); 
		        aTempString = StringBuilder.ToString();

                if (aTempString != "NoData" && aTempString.Trim() != "")
                {
                    for (int i = 0; i < aTempTable.Columns.Count; i++)
                    {                        
                        // A non-numeric token throws before it is removed, so the empty catch
                        // leaves that column and every later one at its bound width.
                        try
                        {
                            // For "80 120 60" the first pass takes 80 and leaves "120 60"; the
                            // last token is parsed without being removed, so with five columns the
                            // fourth and fifth also get 60.
                            int sIndex = aTempString.IndexOf(" ", 0, aTempString.Length);
                                                            
                            if (sIndex != -1)
                            {
                                aTempInt = Convert.ToInt32(aTempString.Substring(0, sIndex));
                                aTempString = aTempString.Remove(0, sIndex).Trim();
                            }
                            else
                            {
                                aTempInt = Convert.ToInt32(aTempString);
                            }

                            m_Grid.Cols[i].Width = aTempInt;
                        }
                        catch
                        {
                        }
                    }
                }

                #endregion
            }

            return aTempTable;
        }

        /// <summary>
        /// Returns true after a successful fill, since Count &gt;= 0 always holds. Any exception is
        /// shown with its message and returns false.
        /// </summary>
        private bool LoadData()
        {
            #region 기본 SELECT 질의 만들기

            string SelectString = null;

            try
            {
                if (m_DataSet != null)
                {
                    // Adds one identical SELECT per year from start to end, joined by UNION, so a
                    // period across years still lists each follow-up once.
                    for (int i = aStartYear; i <= aEndYear; i++)
                    {
                        #region ★★★ UNION 할 SQL 문장을 구성하자! ★★★

                        SelectString += "SELECT ";
                        // The aliases TEL and WRITERUID give the result the FU descriptor names,
                        // so the WRITERUID column shows the writer's UNAME rather than the id.
                        SelectString += "F.FUDATE, F.CNO, P.PATIENT, P.BIRTHDAY, P1.TEL2 AS TEL, ";
                        SelectString += "U.UNAME AS WRITERUID, F.JINRYOSIL, F.MEMO, P.ADDRESS ";
                        SelectString += "FROM PATIENTFOLLOWUP F ";
                        SelectString += "LEFT OUTER JOIN PATIENT P ";
                        SelectString += "ON F.CNO = P.CNO ";
                        SelectString += "LEFT OUTER JOIN PATIENT1 P1 ";
                        SelectString += "ON F.CNO = P1.CNO ";
                        // The inner join drops follow-ups whose writer has no USERINFO row, while
                        // the outer joins keep follow-ups lacking a PATIENT or PATIENT1 row,
                        // leaving those fields null.
                        SelectString += "INNER JOIN USERINFO U ";
                        SelectString += "ON F.WRITERUID = U.USERID ";
                        SelectString += "WHERE F.ACTIVE = 1 ";
                        SelectString += aUDept;
                        SelectString += aSubCondi;
                        SelectString += aDuration;

                        // UNION goes only between SELECTs, so the last one is followed directly by
                        // ORDER BY.
                        if (i != aEndYear)
                        {
							SelectString += "UNION ";
						}
						
						#endregion
                    }
                    // Applies to the combined UNION result, so it names the output column FUDATE
                    // instead of F.FUDATE.
                    SelectString += "ORDER BY FUDATE ";

                    #region Select Query 수행

                    // Clears earlier rows so each load starts from an empty table.
                    m_DataSet.Clear();
                    m_PersonFUInfoList.DataTable.Clear();
               
                    YSRConnect.YSRExecuteFill(SelectString, m_PersonFUInfoList.DataTable);

                    if (m_PersonFUInfoList.Count >= 0)
                    {
                        // Captions are set after the fill so ExecuteLoad can copy them to the grid
                        // headers.
                        m_PersonFUInfoList.SetColsCaption();
                                                
                        return true;
                    }
                    return false;

                    #endregion
                }
                else
                {
                    return false;
                }
                
            }
            catch (Exception ex)
            {
                // A failure while building or running the query, including one from
                // YSRExecuteFill, is reported in a message box instead of reaching the caller.
                MessageBox.Show(ex.Message, YSRMsgStr.Stat, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            #endregion
        }
        
        #endregion
    }
}
