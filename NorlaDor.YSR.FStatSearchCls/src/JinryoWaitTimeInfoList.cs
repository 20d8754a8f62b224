/*
 * Builds and wraps a DataTable named WaitTimeInfo for wait-time statistics. The public static
 * descriptors define every allowed column, and each one is string-typed. The first constructor
 * creates the table, registers it in the given DataSet and adds columns through SetColInfo. The
 * other two constructors adopt a table that already exists in the DataSet, but only if it carries
 * the same name. SetColInfo picks columns from a space-separated list read from an INI file keyed
 * by the search condition's StatId, and adds all eighteen columns when that entry is empty.
 * SetColsCaption later labels whatever columns exist, and IsExistRowValue scans the rows.
 */
using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class JinryoWaitTimeInfoList : UBDataTableInfo	
    {
        /// <summary>
        /// This name is given to newly created tables, and a table must carry it to be adopted. The
        /// field is public static and not readonly, so assigning it changes the name for every
        /// instance.
        /// </summary>
        public static string TableName = "WaitTimeInfo";

        /// <summary>
        /// Each descriptor pairs a column name with a type name string, which System.Type.GetType
        /// resolves when the column is added. The name is what INI tokens and SetColsCaption
        /// compare against.
        /// </summary>
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
        //진료일

        public static UBColumnInfo AVGTOTWAIT = new UBColumnInfo("AVGTOTWAIT", "System.String", true);
        //총진료대기평균
        public static UBColumnInfo MAXTOTWAIT = new UBColumnInfo("MAXTOTWAIT", "System.String", true);
        //총진료대기최대
        public static UBColumnInfo MINTOTWAIT = new UBColumnInfo("MINTOTWAIT", "System.String", true);
        //총진료대기최소
        public static UBColumnInfo AVGJINWAIT = new UBColumnInfo("AVGJINWAIT", "System.String", true);
        //진료대기평균
        public static UBColumnInfo MAXJINWAIT = new UBColumnInfo("MAXJINWAIT", "System.String", true);
        //진료대기최대
        public static UBColumnInfo MINJINWAIT = new UBColumnInfo("MINJINWAIT", "System.String", true);
        //진료대기최소
        public static UBColumnInfo AVGSUNABWAIT = new UBColumnInfo("AVGSUNABWAIT", "System.String", true);
        //수납대기평균
        public static UBColumnInfo MAXSUNABWAIT = new UBColumnInfo("MAXSUNABWAIT", "System.String", true);
        //수납대기최대
        public static UBColumnInfo MINSUNABWAIT = new UBColumnInfo("MINSUNABWAIT", "System.String", true);
        //수납대기최소
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        //차트번호
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        //수진자명
        public static UBColumnInfo JSOTIME = new UBColumnInfo("JSOTIME", "System.String", true);
        //접수시간
        public static UBColumnInfo TROTIME = new UBColumnInfo("TROTIME", "System.String", true);
        //진료시간
        public static UBColumnInfo SUNABOTIME = new UBColumnInfo("SUNABOTIME", "System.String", true);
        //수납시간
        public static UBColumnInfo TOTWAIT = new UBColumnInfo("TOTWAIT", "System.String", true);
        //총대기시간
        public static UBColumnInfo JINWAIT = new UBColumnInfo("JINWAIT", "System.String", true);
        //진료대기시간
        public static UBColumnInfo SUNABWAIT = new UBColumnInfo("SUNABWAIT", "System.String", true);
        //수납대기시간

        YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column list from; no other member uses
        /// it.
        /// </summary>
        string m_IniFile = String.Empty;

        /// <summary>
        /// Creates a fresh table, so m_Condi must be non-null here because SetColInfo reads its
        /// StatId. DataSet.Tables.Add throws DuplicateNameException if the set already holds a
        /// WaitTimeInfo table. A null DataSet skips table creation entirely.
        /// </summary>
        public JinryoWaitTimeInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, String _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // The table is registered before its columns are added, so the DataSet sees every
                // column SetColInfo adds.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Adopts the table at aIndex without adding or changing columns, so the existing schema is
        /// kept as is. The table is adopted only when its name equals TableName exactly. An index
        /// outside the collection makes Tables[aIndex] throw.
        /// </summary>
        public JinryoWaitTimeInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, String _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aIndex].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }

        }

        /// <summary>
        /// Same as the index overload, but looks the table up by name. The collection's name lookup
        /// is not strictly case-sensitive, so the exact == comparison against TableName still
        /// decides whether the table is adopted.
        /// </summary>
        public JinryoWaitTimeInfoList(DataSet aDataSet, String aTableName, YSRStatSearchCondi aCondi, String _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null && aDataSet.Tables[aTableName].TableName == TableName)
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }

        }

        /// <summary>
        /// Adds columns in the order the INI entry lists them, consuming the string one
        /// space-delimited token at a time.
        /// </summary>
        void SetColInfo()
        {
            System.Text.StringBuilder sbRtnStr = new System.Text.StringBuilder(512);
            String strSplit = string.Empty;
            String strSub = string.Empty ;
            int nlen = -1;
            bool retflag = false;

            // Reads key "<StatId>_POSITION" in section TwoGrid, with "" as the default. A missing
            // key therefore leads to the full column set, and values over the 512-character buffer
            // are cut short.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbRtnStr, 512, m_IniFile);
            strSplit = sbRtnStr.ToString();

            while (strSplit != "")
            {
                nlen = strSplit.IndexOf(" ", 0, strSplit.Length);

                if (nlen != -1)
                {
                    strSub = strSplit.Substring(0, nlen);
                    // Remove keeps the separating space, and Trim then strips it together with any
                    // run of extra spaces. For "JSDATE  CNO PATIENT", the first pass yields
                    // "JSDATE" and leaves "CNO PATIENT", the second yields "CNO", and the last
                    // pass finds no space and takes "PATIENT" whole. The resulting column order is
                    // JSDATE, CNO, PATIENT.
                    strSplit = strSplit.Remove(0, nlen).Trim();
                }
                else
                {
                    strSub = strSplit;
                    strSplit = "";
                }

                // Matching is exact and case-sensitive, and unrecognised tokens are skipped. A
                // name listed twice would make Columns.Add throw DuplicateNameException, so each
                // name may appear at most once.
                if (JSDATE.ColumnName == strSub)                    //진료일
                {
                    m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                }
                else if (AVGTOTWAIT.ColumnName == strSub)//총진료대기평균
                {
                    m_DataTable.Columns.Add(AVGTOTWAIT.ColumnName, System.Type.GetType(AVGTOTWAIT.DataType));
                }
                else if (MAXTOTWAIT.ColumnName == strSub)//총진료대기최대
                {
                    m_DataTable.Columns.Add(MAXTOTWAIT.ColumnName, System.Type.GetType(MAXTOTWAIT.DataType));
                }
                else if (MINTOTWAIT.ColumnName == strSub)//총진료대기최소
                {
                    m_DataTable.Columns.Add(MINTOTWAIT.ColumnName, System.Type.GetType(MINTOTWAIT.DataType));
                }
                else if (AVGJINWAIT.ColumnName == strSub)//진료대기평균
                {
                    m_DataTable.Columns.Add(AVGJINWAIT.ColumnName, System.Type.GetType(AVGJINWAIT.DataType));
                }
                else if (MAXJINWAIT.ColumnName == strSub)//진료대기최대
                {
                    m_DataTable.Columns.Add(MAXJINWAIT.ColumnName, System.Type.GetType(MAXJINWAIT.DataType));
                }
                else if (MINJINWAIT.ColumnName == strSub)//진료대기최소
                {
                    m_DataTable.Columns.Add(MINJINWAIT.ColumnName, System.Type.GetType(MINJINWAIT.DataType));
                }
                else if (AVGSUNABWAIT.ColumnName == strSub)//수납대기평균
                {
                    m_DataTable.Columns.Add(AVGSUNABWAIT.ColumnName, System.Type.GetType(AVGSUNABWAIT.DataType));
                }
                else if (MAXSUNABWAIT.ColumnName == strSub)//수납대기최대
                {
                    m_DataTable.Columns.Add(MAXSUNABWAIT.ColumnName, System.Type.GetType(MAXSUNABWAIT.DataType));
                }
                else if (MINSUNABWAIT.ColumnName == strSub)//수납대기최소
                {
                    m_DataTable.Columns.Add(MINSUNABWAIT.ColumnName, System.Type.GetType(MINSUNABWAIT.DataType));
                }
                else if (PATIENT.ColumnName == strSub)//수진자명
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (CNO.ColumnName == strSub)//차트번호
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (JSOTIME.ColumnName == strSub)//접수시간
                {
                    m_DataTable.Columns.Add(JSOTIME.ColumnName, System.Type.GetType(JSOTIME.DataType));
                }
                else if (TROTIME.ColumnName == strSub)//진료시간
                {
                    m_DataTable.Columns.Add(TROTIME.ColumnName, System.Type.GetType(TROTIME.DataType));
                }
                else if (SUNABOTIME.ColumnName == strSub)//수납시간
                {
                    m_DataTable.Columns.Add(SUNABOTIME.ColumnName, System.Type.GetType(SUNABOTIME.DataType));
                }
                else if (JINWAIT.ColumnName == strSub)//진료대기시간
                {
                    m_DataTable.Columns.Add(JINWAIT.ColumnName, System.Type.GetType(JINWAIT.DataType));
                }
                else if (SUNABWAIT.ColumnName == strSub)//수납대기시간
                {
                    m_DataTable.Columns.Add(SUNABWAIT.ColumnName, System.Type.GetType(SUNABWAIT.DataType));
                }
                else if (TOTWAIT.ColumnName == strSub)//총대기시간
                {
                    m_DataTable.Columns.Add(TOTWAIT.ColumnName, System.Type.GetType(TOTWAIT.DataType));
                }

                // Set after any token, recognised or not. A non-empty entry with no known names
                // therefore produces a table with no columns instead of the full set.
                retflag = true;   
            }

            // The full set is added only when the INI entry was empty from the start. In this
            // fixed order PATIENT comes before CNO, unlike the declaration order above.
            if (!retflag)
            {
                m_DataTable.Columns.Add(JSDATE.ColumnName, System.Type.GetType(JSDATE.DataType));
                m_DataTable.Columns.Add(AVGTOTWAIT.ColumnName, System.Type.GetType(AVGTOTWAIT.DataType));
                m_DataTable.Columns.Add(MAXTOTWAIT.ColumnName, System.Type.GetType(MAXTOTWAIT.DataType));
                m_DataTable.Columns.Add(MINTOTWAIT.ColumnName, System.Type.GetType(MINTOTWAIT.DataType));
                m_DataTable.Columns.Add(AVGJINWAIT.ColumnName, System.Type.GetType(AVGJINWAIT.DataType));
                m_DataTable.Columns.Add(MAXJINWAIT.ColumnName, System.Type.GetType(MAXJINWAIT.DataType));
                m_DataTable.Columns.Add(MINJINWAIT.ColumnName, System.Type.GetType(MINJINWAIT.DataType));
                m_DataTable.Columns.Add(AVGSUNABWAIT.ColumnName, System.Type.GetType(AVGSUNABWAIT.DataType));
                m_DataTable.Columns.Add(MAXSUNABWAIT.ColumnName, System.Type.GetType(MAXSUNABWAIT.DataType));
                m_DataTable.Columns.Add(MINSUNABWAIT.ColumnName, System.Type.GetType(MINSUNABWAIT.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(JSOTIME.ColumnName, System.Type.GetType(JSOTIME.DataType));
                m_DataTable.Columns.Add(TROTIME.ColumnName, System.Type.GetType(TROTIME.DataType));
                m_DataTable.Columns.Add(SUNABOTIME.ColumnName, System.Type.GetType(SUNABOTIME.DataType));
                m_DataTable.Columns.Add(TOTWAIT.ColumnName, System.Type.GetType(TOTWAIT.DataType));
                m_DataTable.Columns.Add(JINWAIT.ColumnName, System.Type.GetType(JINWAIT.DataType));
                m_DataTable.Columns.Add(SUNABWAIT.ColumnName, System.Type.GetType(SUNABWAIT.DataType));
            }
            
        }

        /// <summary>
        /// Labels only the columns that actually exist, so tables built from an INI subset or
        /// adopted from a DataSet get captions for just those columns.
        /// </summary>
        public override void SetColsCaption()
        {
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dc = m_DataTable.Columns[i];

                if (dc.ColumnName == JSDATE.ColumnName)
                {
                    dc.Caption = "진료일";
                }
                else if (dc.ColumnName == AVGTOTWAIT.ColumnName)
                {
                    dc.Caption = "총진료대기평균";
                }
                else if (dc.ColumnName == MAXTOTWAIT.ColumnName)
                {
                    dc.Caption = "총진료대기최대";
                }
                else if (dc.ColumnName == MINTOTWAIT.ColumnName)
                {
                    dc.Caption = "총진료대기최소";
                }
                else if (dc.ColumnName == AVGJINWAIT.ColumnName)
                {
                    dc.Caption = "진료대기평균";
                }
                else if (dc.ColumnName == MAXJINWAIT.ColumnName)
                {
                    dc.Caption = "진료대기최대";
                }
                else if (dc.ColumnName == MINJINWAIT.ColumnName)
                {
                    dc.Caption = "진료대기최소";
                }
                else if (dc.ColumnName == AVGSUNABWAIT.ColumnName)
                {
                    dc.Caption = "수납대기평균";
                }
                else if (dc.ColumnName == MAXSUNABWAIT.ColumnName)
                {
                    dc.Caption = "수납대기최대";
                }
                else if (dc.ColumnName == MINSUNABWAIT.ColumnName)
                {
                    dc.Caption = "수납대기최소";
                }
                else if (dc.ColumnName == PATIENT.ColumnName)
                {
                    dc.Caption = "수진자명";
                }
                else if (dc.ColumnName == JSOTIME.ColumnName)
                {
                    dc.Caption = "접수시간";
                }
                else if (dc.ColumnName == TROTIME.ColumnName)
                {
                    dc.Caption = "진료시간";
                }
                else if (dc.ColumnName == SUNABOTIME.ColumnName)
                {
                    dc.Caption = "수납시간";
                }
                else if (dc.ColumnName == JINWAIT.ColumnName)
                {
                    dc.Caption = "진료대기시간";
                }
                else if (dc.ColumnName == SUNABWAIT.ColumnName)
                {
                    dc.Caption = "수납대기시간";
                }
                else if (dc.ColumnName == CNO.ColumnName)
                {
                    dc.Caption = "차트번호";
                }
                else if (dc.ColumnName == TOTWAIT.ColumnName)
                {
                    dc.Caption = "총대기시간";
                }
                else
                {
                    // Columns not described by this class, such as ones added elsewhere to an
                    // adopted table, get a blank caption rather than keeping their previous one.
                    dc.Caption = "";
                }
            }
        }

        /// <summary>
        /// Linear scan that returns true at the first row whose cell in aField, converted to text
        /// and trimmed, equals aValue, and returns false for an empty table. Only the cell is
        /// trimmed, so a cell " 12345 " matches "12345" but not " 12345". A DBNull cell becomes ""
        /// and so matches an empty aValue. A column name the table lacks makes the row indexer
        /// throw ArgumentException.
        /// </summary>
        public bool IsExistRowValue(String aField, String aValue)
        {
            for (int i=0; i<m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }
            return false;
        }

    }
}
