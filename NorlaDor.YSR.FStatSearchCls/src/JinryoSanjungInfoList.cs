/*
 * Builds a per-date visit count statistic and its patient detail list, then shows either one in a
 * C1FlexGrid. JinryoSanjungManager turns the search conditions into SQL clause fragments once, in
 * InitDataValue, and stores them in fields. LoadData later joins those fragments into one UNION
 * ALL query that spans each year from the start date to the end date. With no sub-query the result
 * is grouped into one count row per date by CombineQuery. With a sub-query the detail rows are
 * filled straight into the table held by JinryoSanjungInfoList. That table's columns and their
 * order come from the "TwoGrid" section of an INI file, keyed by the statistic id.
 */
using System;
using System.Text;
using System.Data;
using NorlaDor.YSR.YSRComClass;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Wraps the "PATIENT" DataTable that this statistic fills, and holds the column descriptors
    /// that the manager and the grid code look up by name.
    /// </summary>
    public class JinryoSanjungInfoList : UBDataTableInfo
    {
        /// <summary>
        /// The name given to a newly built table, and the name that the index and name constructors
        /// require before they adopt an existing table.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo resolves through
        /// Type.GetType. CombineQuery and the grid code match columns by these names, so the names
        /// must equal the query's column names.
        /// </summary>
        public static UBColumnInfo JSDATE    = new UBColumnInfo("JSDATE", "System.DateTime", true);
		public static UBColumnInfo JSCNT     = new UBColumnInfo("JSCNT",  "System.Int32", true);
        public static UBColumnInfo CNO       = new UBColumnInfo("CNO",    "System.String", true);
        public static UBColumnInfo PATIENT   = new UBColumnInfo("PATIENT","System.String", true);
        public static UBColumnInfo FATHER    = new UBColumnInfo("FATHER", "System.String", true);
        public static UBColumnInfo PREGI     = new UBColumnInfo("PREGI",  "System.String", true);
        public static UBColumnInfo UDEPT     = new UBColumnInfo("UDEPT",  "System.String", true);
        public static UBColumnInfo TEL     = new UBColumnInfo("TEL",  "System.String", true);
        public static UBColumnInfo LASTVISIT     = new UBColumnInfo("LASTVISIT",  "System.DateTime", true);
        public static UBColumnInfo KNAME     = new UBColumnInfo("KNAME",  "System.String", true);

        /// <summary>
        /// Supplies StatId, which forms the "_POSITION" INI key read in SetColInfo.
        /// </summary>
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;

        private string m_IniFile = string.Empty;

        /// <summary>
        /// Builds a fresh table, adds it to the data set, and then defines its columns from the INI
        /// file. With a null data set no table is made and no columns are defined.
        /// </summary>
        public JinryoSanjungInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
			m_Condi = aCondi;
            m_IniFile   = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(JinryoSanjungInfoList.TableName);
                // The table joins the data set before SetColInfo runs, so the manager's data set
                // already holds the table when columns are added.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }

        }

        /// <summary>
        /// Adopts the table at aIndex only when its name is "PATIENT". Columns are not redefined,
        /// so the existing table's layout is used as is. An index outside the collection makes the
        /// Tables indexer throw.
        /// </summary>
        public JinryoSanjungInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile   = _IniFile;

            if (aDataSet != null)
            {
                if (aDataSet.Tables[aIndex].TableName == JinryoSanjungInfoList.TableName)
                {
                    m_DataTable = aDataSet.Tables[aIndex];
                }
            }
        }

        /// <summary>
        /// Adopts the table named aTableName only when it exists and its name is "PATIENT". As with
        /// the index constructor, no columns are added.
        /// </summary>
        public JinryoSanjungInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile   = _IniFile;
            
            if (aDataSet != null)
            {
                // The null test comes first because DataTableCollection returns null for a name it
                // does not hold.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == JinryoSanjungInfoList.TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }
        
        /// <summary>
        /// Adds columns in the order listed by the INI key "&lt;StatId&gt;_POSITION" in section
        /// "TwoGrid". When that key is missing or empty, it adds all ten columns in declaration
        /// order. A name listed twice would make Columns.Add throw a duplicate-name error.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder lpInitFileBuf = new StringBuilder(512);

            string lpPosition = string.Empty;
            string lpColName  = string.Empty;

            int valueSplitPosition = -1;

            bool lpLoadDesignInfo = false;

            // The empty default lets the loop below skip entirely when the key is absent, which
            // leaves lpLoadDesignInfo false and selects the full default layout.
            CiniMgr.GetPrivateProfileString("TwoGrid", (m_Condi.StatId.ToString() + "_POSITION"), "", lpInitFileBuf, 512, m_IniFile);

            lpPosition = lpInitFileBuf.ToString();

            // Splits the value on spaces one token per pass. For "JSDATE JSCNT", the first pass
            // takes "JSDATE" and leaves "JSCNT", and the second pass finds no space, takes "JSCNT"
            // and empties the string, which ends the loop.
            while (lpPosition != "")
            {
                valueSplitPosition = lpPosition.IndexOf(" ", 0, lpPosition.Length);

                if (valueSplitPosition != -1)
                {
                    lpColName  = lpPosition.Substring(0, valueSplitPosition);
                    // Remove drops the token and Trim drops the separating spaces, so runs of
                    // spaces such as "A   B" still yield "B" as the next token.
                    lpPosition = lpPosition.Remove(0, valueSplitPosition).Trim();
                }
                else
                {
                    lpColName  = lpPosition;
                    lpPosition = "";
                }

				// A token that matches no descriptor adds no column, but it still counts as loaded
				// design info below.
				if (JinryoSanjungInfoList.JSDATE.ColumnName == lpColName)
				{
					m_DataTable.Columns.Add(JinryoSanjungInfoList.JSDATE.ColumnName, Type.GetType(JinryoSanjungInfoList.JSDATE.DataType));
				}
                else if (JinryoSanjungInfoList.JSCNT.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.JSCNT.ColumnName, Type.GetType(JinryoSanjungInfoList.JSCNT.DataType));
                }
                else if (JinryoSanjungInfoList.CNO.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.CNO.ColumnName, Type.GetType(JinryoSanjungInfoList.CNO.DataType));
                }
                else if (JinryoSanjungInfoList.PATIENT.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.PATIENT.ColumnName, Type.GetType(JinryoSanjungInfoList.PATIENT.DataType));
                }
                else if (JinryoSanjungInfoList.FATHER.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.FATHER.ColumnName, Type.GetType(JinryoSanjungInfoList.FATHER.DataType));
                }
                else if (JinryoSanjungInfoList.PREGI.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.PREGI.ColumnName, Type.GetType(JinryoSanjungInfoList.PREGI.DataType));
                }
                else if (JinryoSanjungInfoList.UDEPT.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.UDEPT.ColumnName, Type.GetType(JinryoSanjungInfoList.UDEPT.DataType));
                }
                else if (JinryoSanjungInfoList.TEL.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.TEL.ColumnName, Type.GetType(JinryoSanjungInfoList.TEL.DataType));
                }
                else if (JinryoSanjungInfoList.LASTVISIT.ColumnName == lpColName)
                {
                    m_DataTable.Columns.Add(JinryoSanjungInfoList.LASTVISIT.ColumnName, Type.GetType(JinryoSanjungInfoList.LASTVISIT.DataType));
                }
				else if (JinryoSanjungInfoList.KNAME.ColumnName == lpColName)
				{
					m_DataTable.Columns.Add(JinryoSanjungInfoList.KNAME.ColumnName, Type.GetType(JinryoSanjungInfoList.KNAME.DataType));
				}
				// Set for any token read, so any non-empty INI value replaces the default layout,
				// even when none of its tokens match a column.
				lpLoadDesignInfo = true;
			}

            // The default layout puts JSDATE and JSCNT first, followed by the eight patient detail
            // columns.
            if (!lpLoadDesignInfo)
            {
				m_DataTable.Columns.Add(JinryoSanjungInfoList.JSDATE.ColumnName, Type.GetType(JinryoSanjungInfoList.JSDATE.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.JSCNT.ColumnName,  Type.GetType(JinryoSanjungInfoList.JSCNT.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.CNO.ColumnName,  Type.GetType(JinryoSanjungInfoList.CNO.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.PATIENT.ColumnName,  Type.GetType(JinryoSanjungInfoList.PATIENT.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.FATHER.ColumnName,  Type.GetType(JinryoSanjungInfoList.FATHER.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.PREGI.ColumnName,  Type.GetType(JinryoSanjungInfoList.PREGI.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.UDEPT.ColumnName,  Type.GetType(JinryoSanjungInfoList.UDEPT.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.TEL.ColumnName,  Type.GetType(JinryoSanjungInfoList.TEL.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.LASTVISIT.ColumnName,  Type.GetType(JinryoSanjungInfoList.LASTVISIT.DataType));
				m_DataTable.Columns.Add(JinryoSanjungInfoList.KNAME.ColumnName,  Type.GetType(JinryoSanjungInfoList.KNAME.DataType));
			}
		}

		/// <summary>
		/// Gives each column in the table a display caption by name, so it works whatever subset
		/// and order SetColInfo produced. LoadData calls it after every fill, and ExecuteLoad and
		/// ExecuteLoadSub then copy these captions onto the grid columns.
		/// </summary>
		public override void SetColsCaption()
		{
			DataColumn col;
			for(int i=0; i<m_DataTable.Columns.Count; i++)
			{
				col = m_DataTable.Columns[i];
				if (col.ColumnName == JinryoSanjungInfoList.CNO.ColumnName) 
				{
					col.Caption = "차트번호";
				} 
				else if (col.ColumnName == JinryoSanjungInfoList.PATIENT.ColumnName) 
				{
					col.Caption = "수진자명";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.FATHER.ColumnName) 
				{
					col.Caption = "피보험자";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.PREGI.ColumnName) 
				{
					col.Caption = "주민등록번호";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.UDEPT.ColumnName) 
				{
					col.Caption = "보험구분";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.KNAME.ColumnName) 
				{
					col.Caption = "병명";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.TEL.ColumnName) 
				{
					col.Caption = "전화번호";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.LASTVISIT.ColumnName) 
				{
					col.Caption = "최종내원일";
				}
				else if (col.ColumnName == JinryoSanjungInfoList.JSDATE.ColumnName) 
				{
					col.Caption = "내원일";
				}
                else if (col.ColumnName == JinryoSanjungInfoList.JSCNT.ColumnName)
                {
                    col.Caption = "인원수";
                }
                else
                {
                    // Any column without a descriptor match gets a blank caption rather than
                    // keeping its column name.
                    col.Caption = "";
                }
			}
		}

        /// <summary>
        /// Linear scan that returns true on the first row whose aField value, trimmed, equals
        /// aValue exactly and case-sensitively. aValue itself is not trimmed. DBNull converts to
        /// "", so an empty aValue matches null cells. An unknown field name makes the row indexer
        /// throw.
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
    /// Owns the data set, the info list and the SQL fragments for one search. Both constructors run
    /// InitDataValue, so the fragments are fixed at construction time. ExecuteLoad shows the
    /// per-date counts, and ExecuteLoadSub shows the detail rows for the date held in the
    /// sub-query.
    /// </summary>
    public class JinryoSanjungManager
    {
        private JinryoSanjungInfoList m_JinryoSanjungInfoList = null;

        private DataSet m_DataSet;

        private string m_IniFile = string.Empty;

        /// <summary>
        /// On input, a value whose first 10 characters are a date. InitDataValue rewrites it into
        /// an "AND J.JSDATE = ..." clause. Empty selects the grouped count mode in LoadData.
        /// </summary>
        private string       m_SubQuery   = String.Empty;
        /// <summary>
        /// Appended unchanged to every SELECT, so it must be empty or a complete clause beginning
        /// with AND and ending with a space.
        /// </summary>
        private string       m_Filter     = String.Empty;

        private C1FlexGrid   m_Grid       = null;

        private YSRStatSearchCondi m_Condi;

        private static string m_DataSetName = "SanjungInfoSet";

        /// <summary>
        /// The year span that LoadData walks, one pair of per-year tables for each year.
        /// </summary>
        private int    aStartYear  = 0;
        private int    aEndYear    = 0;

        /// <summary>
        /// SQL fragments that InitDataValue builds and each SELECT in LoadData appends. Each
        /// fragment is either empty or starts with AND.
        /// </summary>
        private string aSubCondi   = string.Empty;
        private string aDuration   = string.Empty;
        private string aUDept      = string.Empty;

        /// <summary>
        /// Count mode: the sub-query is empty, so LoadData groups rows per date through
        /// CombineQuery.
        /// </summary>
        public JinryoSanjungManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aFilter)
		{
			m_Condi   = aCondi;
			m_Grid    = aGrid;
            m_SubQuery = string.Empty;
            m_Filter  = aFilter;

		    InitDataValue();
		}

        /// <summary>
        /// Detail mode when aSubQuery is non-empty. It must then be at least 10 characters long, or
        /// the Substring call in InitDataValue throws.
        /// </summary>
        public JinryoSanjungManager(NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, C1FlexGrid aGrid, string aSubQuery, string aFilter)
		{
			m_Condi    = aCondi;
			m_Grid     = aGrid;
            m_Filter   = aFilter;

            m_SubQuery = aSubQuery;

		    InitDataValue();
		}

        public JinryoSanjungInfoList JinryoSanjungInfoList
        {
            get { return m_JinryoSanjungInfoList; }
        }

        public DataSet DataSet
        {
            get { return m_DataSet; }
        }

        /// <summary>
        /// Resolves the INI path, creates the data set and the info list, and builds the SQL
        /// fragments from m_Condi. It must run before LoadData, because LoadData only concatenates
        /// these fields.
        /// </summary>
        private void InitDataValue()
        {
            // Keeps the startup path up to and including its last backslash, replacing the last
            // folder. For "C:\A\Bin" the index is 4, Remove(5, 3) leaves "C:\A\", and the result
            // is "C:\A\windows\FStat_C.ini".
            int lpLastIndex = System.Windows.Forms.Application.StartupPath.LastIndexOf("\\", System.Windows.Forms.Application.StartupPath.Length);

            m_IniFile = System.Windows.Forms.Application.StartupPath.Remove((lpLastIndex + 1), (System.Windows.Forms.Application.StartupPath.Length - lpLastIndex) - 1);
            m_IniFile += "windows\\FStat_C.ini";

            m_DataSet = new DataSet(m_DataSetName);

            // Constructing the list here creates the "PATIENT" table and defines its columns from
            // the INI file right away.
            m_JinryoSanjungInfoList = new JinryoSanjungInfoList(m_DataSet, m_Condi, m_IniFile);

            // Only the years are kept for table selection. The full dates still bound the rows
            // through aDuration.
            aStartYear = Convert.ToDateTime(m_Condi.StartDate).Year;
            aEndYear   = Convert.ToDateTime(m_Condi.EndDate).Year;

            // An inclusive range on J.JSDATE. It is not rewritten for the admission SELECTs, so it
            // always filters the visit table's date.
            aDuration  = "AND J.JSDATE >= " + UBString.QuotedStr(m_Condi.StartDate) + " ";
            aDuration += "AND J.JSDATE <= " + UBString.QuotedStr(m_Condi.EndDate)   + " ";

            if (m_Condi.UDept != enUDept.All)
            {
                // The stored code is the enum's integer from ConvEnumToInt minus one. A value of
                // 3, for example, gives "AND J.UDEPT = 2 ".
                aUDept  = "AND J.UDEPT = " + Convert.ToString(UBString.ConvEnumToInt(m_Condi.UDept) - 1) + " ";
            }
            else
            {
                aUDept  = string.Empty;
            }

            // Chooses the scope filter: by room set for the user's YOYANGNUM and the SubValue
            // subject, by a single JINRYOSIL, or by DOCTORUID. Any other Cli value adds no filter.
            if (m_Condi.Cli == enCli.진료과별)
            {
                aSubCondi  = "AND J.JINRYOSIL IN (SELECT PCID FROM PCINFO ";
                aSubCondi += "WHERE YOYANGNUM = (SELECT YOYANGNUM FROM USERINFO ";
                aSubCondi += "WHERE USERID = "  + UBString.QuotedStr(m_Condi.UserId)   + " ";
                aSubCondi += "AND SUBJECT = "   + UBString.QuotedStr(m_Condi.SubValue) + ")) ";
            }
            else if (m_Condi.Cli == enCli.진료실별)
            {
                aSubCondi  = "AND J.JINRYOSIL = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else if (m_Condi.Cli == enCli.담당의별)
            {
                aSubCondi  = "AND J.DOCTORUID = " + UBString.QuotedStr(m_Condi.SubValue);
            }
            else
            {
                aSubCondi = string.Empty;
            }

            // Only the first 10 characters are kept, quoted as a single date, so the detail query
            // covers one day within the range.
            if (m_SubQuery != string.Empty)
            {
                m_SubQuery = "AND J.JSDATE = " + UBString.QuotedStr(m_SubQuery.Substring(0,10)) + " ";
            }
        }

        /// <summary>
        /// Loads the grouped counts and binds the grid to the data set. It shows only JSDATE and
        /// JSCNT, and only those granted by the column auth table. Saved widths then apply by
        /// position, and the JSDATE column is highlighted and centred.
        /// </summary>
        public DataTable ExecuteLoad()
        {
            DataTable lpOutSailBefitDt = new DataTable();
            DataTable lpDataColAuthDt  = new DataTable();

            if (LoadData())
            {
                // Binding through DataSource plus DataMember makes the grid use the "PATIENT"
                // table inside the data set.
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_JinryoSanjungInfoList.DataTable.TableName;

                lpOutSailBefitDt = this.JinryoSanjungInfoList.DataTable;
                // Rows of this table grant a column when AUTH is "1" and COL equals the column
                // name.
                lpDataColAuthDt  = YSRQueryCom.GetColumnAuth(m_Condi);

                if (lpOutSailBefitDt.Columns.Count > 0)
                {
                    for (int i=0; i<lpOutSailBefitDt.Columns.Count; i++)
                    {
                        DataColumn lpDataCol = lpOutSailBefitDt.Columns[i];

                        // Every column starts hidden and read-only. Visibility is then granted per
                        // column below, so columns outside the allowed set stay hidden.
                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption      = lpDataCol.Caption;
                        m_Grid.Cols[i].Visible      = false;

                        // Only the count columns can appear in this view. The detail columns
                        // remain hidden even when authorised.
                        if (lpDataCol.ColumnName == JinryoSanjungInfoList.JSDATE.ColumnName  ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.JSCNT.ColumnName)
                        {
                            for (int j=0; j<lpDataColAuthDt.Rows.Count; j++)
                            {
                                DataRow lpDataRow = lpDataColAuthDt.Rows[j];

                                if ((lpDataRow["AUTH"].ToString() == "1") && (lpDataRow["COL"].ToString() == lpDataCol.ColumnName))
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            string lpLoadColWidth = String.Empty;

            int lpBuffLength = 0;

            StringBuilder lpInitFileBuf = new StringBuilder(512);

            // The "NoData" default marks a missing key, so existing widths are left alone.
            CiniMgr.GetPrivateProfileString("TwoGrid", (m_Condi.StatId.ToString() + "_WIDTH"), "NoData", lpInitFileBuf, 512, m_IniFile);

            lpLoadColWidth = lpInitFileBuf.ToString();

            if (lpLoadColWidth != "NoData" && lpLoadColWidth.Trim() != "")
            {
                // Widths are applied by position. After the last token, that token stays in
                // lpLoadColWidth and repeats, so "80 120" over three columns gives 80, 120 and
                // 120. A non-numeric token makes Convert.ToInt32 throw.
                for (int i=0; i<lpOutSailBefitDt.Columns.Count; i++)
                {
                    int lpSplitPosition = lpLoadColWidth.IndexOf(" ", 0, lpLoadColWidth.Length);

                    if (lpSplitPosition != -1)
                    {
                        lpBuffLength = Convert.ToInt32(lpLoadColWidth.Substring(0, lpSplitPosition));
                        lpLoadColWidth = lpLoadColWidth.Remove(0, lpSplitPosition).Trim();           
                    }
                    else
                    {
                        lpBuffLength = Convert.ToInt32(lpLoadColWidth);
                    }

                    m_Grid.Cols[i].Width = lpBuffLength;
                }
            }              

            // Runs even when LoadData returned false. In that case the width loop above ran over
            // an empty table and did nothing.
            m_Grid.Cols[JinryoSanjungInfoList.JSDATE.ColumnName].Style.BackColor = System.Drawing.Color.LemonChiffon;
            m_Grid.Cols[JinryoSanjungInfoList.JSDATE.ColumnName].TextAlign = TextAlignEnum.CenterCenter;

            return lpOutSailBefitDt;
        }

        /// <summary>
        /// Loads the detail rows, which in detail mode bypass CombineQuery. It shows only the
        /// authorised patient columns, applies saved widths, and skips the JSDATE styling done by
        /// ExecuteLoad.
        /// </summary>
        public DataTable ExecuteLoadSub()
        {
            DataTable lpOutSailBefitDt = new DataTable();
            DataTable lpDataColAuthDt  = new DataTable();

            if (LoadData())
            {
                m_Grid.DataSource = DataSet;
                m_Grid.DataMember = m_JinryoSanjungInfoList.DataTable.TableName;

                lpOutSailBefitDt = this.JinryoSanjungInfoList.DataTable;
                lpDataColAuthDt  = YSRQueryCom.GetColumnAuth(m_Condi);

                if (lpOutSailBefitDt.Columns.Count > 0)
                {
                    for (int i=0; i<lpOutSailBefitDt.Columns.Count; i++)
                    {
                        DataColumn lpDataCol = lpOutSailBefitDt.Columns[i];

                        m_Grid.Cols[i].AllowEditing = false;
                        m_Grid.Cols[i].Caption      = lpDataCol.Caption;
                        m_Grid.Cols[i].Visible      = false;

                        // The date and count columns are excluded here, so they remain hidden in
                        // the detail view.
                        if (lpDataCol.ColumnName == JinryoSanjungInfoList.CNO.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.PATIENT.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.FATHER.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.PREGI.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.UDEPT.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.TEL.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.LASTVISIT.ColumnName ||
                            lpDataCol.ColumnName == JinryoSanjungInfoList.KNAME.ColumnName)
                        {
                            for (int j=0; j<lpDataColAuthDt.Rows.Count; j++)
                            {
                                DataRow lpDataRow = lpDataColAuthDt.Rows[j];

                                if ((lpDataRow["AUTH"].ToString() == "1") && (lpDataRow["COL"].ToString() == lpDataCol.ColumnName))
                                {
                                    m_Grid.Cols[i].Visible = true;

                                    break;
                                }
                            }
                        }
                    }
                }

                // Unlike ExecuteLoad, widths are read only after a successful load.
                string lpLoadColWidth = string.Empty;

                int lpBuffLength = 0;

                StringBuilder lpInitFileBuf = new StringBuilder(512);

                CiniMgr.GetPrivateProfileString("TwoGrid", (m_Condi.StatId.ToString() + "_WIDTH"), "NoData", lpInitFileBuf, 512, m_IniFile);

                lpLoadColWidth = lpInitFileBuf.ToString();

                if (lpLoadColWidth != "NoData" && lpLoadColWidth.Trim() != "")
                {
                    for (int i=0; i<lpOutSailBefitDt.Columns.Count; i++)
                    {
                        int lpSplitPosition = lpLoadColWidth.IndexOf(" ", 0, lpLoadColWidth.Length);

                        if (lpSplitPosition != -1)
                        {
                            lpBuffLength = Convert.ToInt32(lpLoadColWidth.Substring(0, lpSplitPosition));
                            lpLoadColWidth = lpLoadColWidth.Remove(0, lpSplitPosition).Trim();           
                        }
                        else
                        {
                            lpBuffLength = Convert.ToInt32(lpLoadColWidth);
                        }

                        m_Grid.Cols[i].Width = lpBuffLength;
                    }
                }    
            }            

            return lpOutSailBefitDt;
        }

        /// <summary>
        /// Builds one query spanning every year from aStartYear to aEndYear, clears the previous
        /// results, and fills the table either grouped by date or in detail. It returns true after
        /// setting captions, and false when there is no data set or the Count test fails.
        /// </summary>
        private bool LoadData()
        {
			// Starting at null is harmless because C# string concatenation treats null as empty.
			string lpQuery = null;

            if (m_DataSet != null)
            {
                // Each year reads its own tables by suffix. A 2019 to 2020 range produces SELECTs
                // over the 2019 tables, then UNION ALL, then the 2020 tables.
                for (int i=aStartYear; i<=aEndYear; i++)
			    {
                    // With enOutIn.Out, both the JSO/DISO SELECT and the JSI/DISI SELECT with ADM
                    // are combined by UNION ALL. enOutIn.In uses only JSI, and any other value
                    // uses only JSO.
                    if (m_Condi.OutIn == enOutIn.Out)
                    {
                        lpQuery += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
                        lpQuery += YSRQueryCom.UsingRegiMasking()? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
                        lpQuery += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME  ";
                        // The left join keeps visits that have no D row with ONO = 0, and KNAME is
                        // then null.
                        lpQuery += "FROM PATIENT P, JSO" + i.ToString() + " J LEFT OUTER JOIN DISO" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
                        lpQuery += "WHERE J.TBJINRYO = 1 AND P.CNO = J.CNO ";
                        lpQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						// Limits rows to doctors who share the current user's YOYANGNUM.
						lpQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						lpQuery += aDuration;
                        lpQuery += aSubCondi;
                        lpQuery += aUDept;
                        lpQuery += m_SubQuery;
                        lpQuery += m_Filter;
                        lpQuery += "UNION ALL ";

                        lpQuery += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
                        lpQuery += YSRQueryCom.UsingRegiMasking()? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
                        lpQuery += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME ";
                        lpQuery += "FROM PATIENT P, ADM A, JSI" + i.ToString() + " J LEFT OUTER JOIN DISI" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
                        lpQuery += "WHERE A.ADMNO = J.ADMNO AND A.TBJINRYO = 1 AND P.CNO = J.CNO ";
                        lpQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						lpQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						lpQuery += aDuration;
                        // In the admission SELECT the scope filter applies to ADM through alias A,
                        // while the date range and sub-query still test J.JSDATE.
                        lpQuery += aSubCondi.Replace("J.", "A.");
                        // Every "J" becomes "A", which is correct here because aUDept holds only
                        // one J, in its alias.
                        lpQuery += aUDept.Replace("J", "A");
                        lpQuery += m_SubQuery;
                        lpQuery += m_Filter;
                    }
                    else if (m_Condi.OutIn == enOutIn.In)
                    {
                        lpQuery += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
                        lpQuery += YSRQueryCom.UsingRegiMasking()? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
                        lpQuery += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME  ";
                        lpQuery += "FROM PATIENT P, ADM A, JSI" + i.ToString() + " J LEFT OUTER JOIN DISI" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
                        lpQuery += "WHERE A.ADMNO = J.ADMNO AND A.TBJINRYO = 1 AND P.CNO = J.CNO ";
                        lpQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						lpQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						lpQuery += aDuration;
                        lpQuery += aSubCondi.Replace("J.", "A.");
                        lpQuery += aUDept.Replace("J", "A");
                        lpQuery += m_SubQuery;
                        lpQuery += m_Filter;
                    }
                    else
                    {
                        lpQuery += "SELECT J.JSDATE, P.CNO, P.PATIENT, P.FATHER, ";
                        lpQuery += YSRQueryCom.UsingRegiMasking()? "GetRegiMasking(1, " + YSRConnect.GetSearchField("P.PREGI") + ") AS PREGI, " : "P.PREGI AS PREGI, ";
                        lpQuery += "GetUDeptToHan(P.UDEPT) AS UDEPT, P.TEL, P. LASTVISIT, D.KNAME  ";
                        lpQuery += "FROM PATIENT P, JSO" + i.ToString() + " J LEFT OUTER JOIN DISO" + i.ToString() + " D ON J.WNO = D.WNO AND D.ONO = 0 ";
                        lpQuery += "WHERE J.TBJINRYO = 1 AND P.CNO = J.CNO ";
                        lpQuery += "AND J.DOCTORUID IN(SELECT USERID FROM USERINFO ";
						lpQuery += "WHERE YOYANGNUM= (SELECT YOYANGNUM FROM USERINFO WHERE USERID = " + UBString.QuotedStr(m_Condi.UserId) + ")) ";
						lpQuery += aDuration;
                        lpQuery += aSubCondi;
                        lpQuery += aUDept;
                        lpQuery += m_SubQuery;
                        lpQuery += m_Filter;
                    }

                    // UNION ALL goes only between years, so the last block is followed directly by
                    // ORDER BY.
                    if (i != aEndYear)
                    {
                        lpQuery += "UNION ALL ";
                    }
                }

                // Sorts the whole union by its first column, JSDATE. CombineQuery depends on this,
                // because it only merges rows for the same date when they are adjacent.
                lpQuery += "ORDER BY 1 ";

                // Clearing both the data set and the table empties earlier results before each
                // reload.
                m_DataSet.Clear();
                m_JinryoSanjungInfoList.DataTable.Clear();

                // An empty sub-query means count mode. Otherwise the detail rows go straight into
                // the table and use its columns.
                if (m_SubQuery == "")
                {
                    CombineQuery(lpQuery);
                }
                else
                {
                    YSRConnect.YSRExecuteFill(lpQuery, this.JinryoSanjungInfoList.DataTable);
                }

                if (m_JinryoSanjungInfoList.Count >= 0)
				{
                    // Captions are set after the fill so that they cover whatever columns the
                    // table holds.
                    m_JinryoSanjungInfoList.SetColsCaption();
                    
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

        /// <summary>
        /// Counts the query's rows per calendar date into the info table, one row per date, with
        /// JSCNT as the count. The table must hold the JSDATE and JSCNT columns, or the named row
        /// assignments throw.
        /// </summary>
        private void CombineQuery(string aQuery)
        {
            string       lpCompareDt = string.Empty;
            DataRow      lpDataRow   = null;
            // The raw rows go into a separate table, so only the grouped rows reach the bound
            // table.
            DataTable    lpDataTable = YSRConnect.YSRExecuteFill(aQuery, "PATIENT");
            UBDataRowInfo lpOurSailBefitInfo;

            int          i           = 0;
            int lpCnt = 0;

            for (i=0; i<lpDataTable.Rows.Count; i++)
            {
                lpDataRow = lpDataTable.Rows[i];

                // Compares dates as "yyyy-MM-dd" text, so rows that differ only in time fall under
                // the same date.
                if (lpCompareDt != Convert.ToDateTime(lpDataRow["JSDATE"]).ToString("yyyy-MM-dd"))
                {
                    lpCompareDt = Convert.ToDateTime(lpDataRow["JSDATE"]).ToString("yyyy-MM-dd");
                    // For sorted input dated 03-01, 03-01 and 03-02, two rows result: 03-01 with a
                    // count of 2 and 03-02 with a count of 1.
                    DataRow lpUnionRow = m_JinryoSanjungInfoList.DataTable.NewRow();

                    // The date string and "0" are converted by the DataRow into the DateTime and
                    // Int32 column types.
                    lpUnionRow[JinryoSanjungInfoList.JSDATE.ColumnName]= lpCompareDt;
                    lpUnionRow[JinryoSanjungInfoList.JSCNT.ColumnName] = "0";

                    m_JinryoSanjungInfoList.DataTable.Rows.Add(lpUnionRow);

                    // lpCnt counts the date rows added so far, so its value before the increment
                    // is the index of the row just added.
                    lpOurSailBefitInfo = m_JinryoSanjungInfoList.GetItem(lpCnt); 
					lpCnt += 1;
				}
                else
                {
                    // A repeated date reuses the last added row, at index lpCnt - 1.
                    lpOurSailBefitInfo = m_JinryoSanjungInfoList.GetItem(lpCnt-1); 
                }

                // Reads the count, adds one and writes it back as text. Each source row therefore
                // adds exactly 1 to its date's JSCNT.
                lpOurSailBefitInfo.SetValue(JinryoSanjungInfoList.JSCNT, Convert.ToString(Convert.ToInt32(lpOurSailBefitInfo.GetValue(JinryoSanjungInfoList.JSCNT)) + 1));
            }
        }
    }
}
