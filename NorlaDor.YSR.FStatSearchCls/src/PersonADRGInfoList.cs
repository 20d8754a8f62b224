/*
 * Defines the column layout of an ADRG listing table held in a DataSet. The first constructor
 * creates a table named ADRGInfo, adds it to the given DataSet and builds its columns from a
 * space-separated list read from an INI file; when that list is empty it uses a fixed order of all
 * ten columns. The other two constructors only attach to an existing table of that name and add no
 * columns. SetColsCaption then gives each column its display caption, and IsExistRowValue scans
 * the rows for a value.
 */
using System;
using System.Data;
using System.Text;
using C1.Win.C1FlexGrid;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class PersonADRGInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Supplies StatId, which selects the INI key read by SetColInfo, so it must be non-null
        /// when the first constructor runs.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Name given to the created table, and the name the other two constructors require before
        /// they attach to an existing table.
        /// </summary>
        public static string TableName = "ADRGInfo";


        public static UBColumnInfo YHADRGNO = new UBColumnInfo("YHADRGNO", "System.String", true);
        public static UBColumnInfo YHADRGNAME = new UBColumnInfo("YHADRGNAME", "System.String", true);
        public static UBColumnInfo YHADRGCNT = new UBColumnInfo("YHADRGCNT", "System.Int32", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        public static UBColumnInfo IWDATE = new UBColumnInfo("IWDATE", "System.DateTime", true);
        public static UBColumnInfo TWDATE = new UBColumnInfo("TWDATE", "System.DateTime", true);

        /// <summary>
        /// This entry's column name is YHARDRGNO, not ADRGNO, so the INI list and any row lookup
        /// must use YHARDRGNO.
        /// </summary>
        public static UBColumnInfo ADRGNO = new UBColumnInfo("YHARDRGNO", "System.String", true);
        public static UBColumnInfo YYYYMM = new UBColumnInfo("YYYYMM", "System.String", true);

        /// <summary>
        /// Adding the new table throws if aDataSet already holds a table named ADRGInfo. With a
        /// null aDataSet no table is created and no columns are set.
        /// </summary>
        public PersonADRGInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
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
        /// Attaches to the table at aIndex only when its name is ADRGInfo; otherwise m_DataTable is
        /// not assigned here. An index outside the DataSet's tables throws. The existing table
        /// keeps its schema.
        /// </summary>
        public PersonADRGInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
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

        public PersonADRGInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                // The null check comes first because the DataSet's name indexer returns null for a
                // missing table.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        /// <summary>
        /// Reads section TwoGrid, key "&lt;StatId&gt;_POSITION", and adds one column per recognised
        /// name in the listed order. For "CNO PATIENT IWDATE", IndexOf finds the space at 3, so CNO
        /// is added and the rest trims to "PATIENT IWDATE". PATIENT is added next, then IWDATE,
        /// which has no space after it and so empties the string.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder sb = new StringBuilder(512);
            string tempStrs  = string.Empty;
            string colName   = string.Empty;
            int intLength    = -1;
            bool blnSetData = false;

            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 512, m_IniFile);

            tempStrs = sb.ToString();

            while (tempStrs != "")
            {
                intLength = tempStrs.IndexOf(" ", 0, tempStrs.Length);
                if (intLength != -1)
                {
                    colName = tempStrs.Substring(0, intLength);
                    // Remove keeps the separating space, and Trim drops it along with any extra
                    // spaces, so runs of spaces do not yield empty names.
                    tempStrs = tempStrs.Remove(0, intLength).Trim();
                }
                else
                {
                    colName = tempStrs;
                    tempStrs = "";
                }
                // Names that match no column are skipped. Listing a name twice makes Columns.Add
                // throw, because column names in a DataTable must be unique.
                if (YHADRGNO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(YHADRGNO.ColumnName, Type.GetType(YHADRGNO.DataType));
                }
                else if (YHADRGNAME.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(YHADRGNAME.ColumnName, Type.GetType(YHADRGNAME.DataType));
                }
                else if (YHADRGCNT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(YHADRGCNT.ColumnName, Type.GetType(YHADRGCNT.DataType));
                }
                else if (CNO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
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
                else if (ADRGNO.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(ADRGNO.ColumnName, Type.GetType(ADRGNO.DataType));
                }
                else if (YYYYMM.ColumnName == colName)
                {
                    m_DataTable.Columns.Add(YYYYMM.ColumnName, Type.GetType(YYYYMM.DataType));
                }
                // Set once any token is read, matched or not, so a list made only of unknown names
                // leaves the table with no columns.
                blnSetData = true;
            }

            // Only an empty or missing INI value reaches this default layout.
            if (!blnSetData)
            {
                m_DataTable.Columns.Add(YHADRGNO.ColumnName, Type.GetType(YHADRGNO.DataType));
                m_DataTable.Columns.Add(YHADRGNAME.ColumnName, Type.GetType(YHADRGNAME.DataType));
                m_DataTable.Columns.Add(YHADRGCNT.ColumnName, Type.GetType(YHADRGCNT.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(UDEPT.ColumnName, Type.GetType(UDEPT.DataType));
                m_DataTable.Columns.Add(IWDATE.ColumnName, Type.GetType(IWDATE.DataType));
                m_DataTable.Columns.Add(TWDATE.ColumnName, Type.GetType(TWDATE.DataType));
                m_DataTable.Columns.Add(ADRGNO.ColumnName, Type.GetType(ADRGNO.DataType));
                m_DataTable.Columns.Add(YYYYMM.ColumnName, Type.GetType(YYYYMM.DataType));
            }
        }

        /// <summary>
        /// Captions are matched by column name, so they follow whatever order SetColInfo produced.
        /// Any column not listed here gets an empty caption, and YHADRGNO and ADRGNO share the same
        /// caption.
        /// </summary>
        public override void SetColsCaption()
        { 
            DataColumn aCol = null;
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                aCol = m_DataTable.Columns[i];
                if (aCol.ColumnName == YHADRGNO.ColumnName)
                {
                    aCol.Caption = "ADRG번호";
                }
                else if (aCol.ColumnName == YHADRGNAME.ColumnName)
                {
                    aCol.Caption = "명칭";
                }
                else if (aCol.ColumnName == YHADRGCNT.ColumnName)
                {
                    aCol.Caption = "합계";
                }
                else if (aCol.ColumnName == CNO.ColumnName)
                {
                    aCol.Caption = "차트번호";
                }
                else if (aCol.ColumnName == PATIENT.ColumnName)
                {
                    aCol.Caption = "수진자";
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
                else if (aCol.ColumnName == ADRGNO.ColumnName)
                {
                    aCol.Caption = "ADRG번호";
                }
                else if (aCol.ColumnName == YYYYMM.ColumnName)
                {
                    aCol.Caption = "작성년월";
                }
                else
                {
                    aCol.Caption = "";
                }
            }
        }

        /// <summary>
        /// Linear scan over all rows. The cell text is trimmed but aValue is not, so aValue must
        /// already be trimmed to match. A DBNull cell reads as an empty string, and an aField that
        /// names no column throws from the row indexer.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                    return true;
            }
            return false;
        }       
    }

}
