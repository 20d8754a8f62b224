/*
 * Builds or binds the DataTable named JindanseoInfo inside a caller's DataSet, for statistics
 * search results. The first constructor creates the table, adds it to the DataSet and lays out its
 * columns from a saved layout in the given INI file, keyed by the search condition's StatId. The
 * other two constructors only adopt an existing table whose name matches TableName. SetColsCaption
 * then labels whatever columns exist, and IsExistRowValue scans the rows for a value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using NorlaDor.YSR.YSRComClass;



namespace NorlaDor.YSR.FStatSearchCls
{
    public class JinryoJindanseoInfoList : UBDataTableInfo
    {
        /// <summary>
        /// SetColInfo reads StatId from this condition, so it must not be null when the first
        /// constructor gets a non-null DataSet.
        /// </summary>
        private YSRStatSearchCondi m_Condi = null;

        private string m_IniFile = string.Empty;

        /// <summary>
        /// The index and name constructors compare against this name before adopting a table.
        /// </summary>
        public static string TableName = "JindanseoInfo";

        /// <summary>
        /// Each descriptor pairs a column name with a type name that Type.GetType resolves when the
        /// column is added.
        /// </summary>
        public static UBColumnInfo JDSCODE = new UBColumnInfo("JDSCODE", "System.String", true);
        public static UBColumnInfo JDSNAME = new UBColumnInfo("JDSNAME", "System.String", true);
        public static UBColumnInfo TOTCNT = new UBColumnInfo("TOTCNT", "System.Double", true);
        public static UBColumnInfo JDSID = new UBColumnInfo("JDSID", "System.String", true);
        public static UBColumnInfo BRKDATE = new UBColumnInfo("BRKDATE", "System.DateTime", true);
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo DOCTOR = new UBColumnInfo("DOCTOR", "System.String", true);

        #region "Create Method"

        public JinryoJindanseoInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                // The table joins the DataSet while it has no columns; SetColInfo adds them next.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        public JinryoJindanseoInfoList(DataSet aDataSet, Int32 aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // An out-of-range aIndex makes the Tables indexer throw; a table with another name
            // leaves m_DataTable unassigned here.
            if ((aDataSet != null) && (aDataSet.Tables[aIndex].TableName == TableName))
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        public JinryoJindanseoInfoList(DataSet aDataSet, String aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // The DataSet table indexer throws if aIndex is out of range. Here it returns null if
            // no table has that name, and m_DataTable is then not assigned.
            if ((aDataSet != null) && (aDataSet.Tables[aTableName] != null) && (aDataSet.Tables[aTableName].TableName == TableName))
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }
        #endregion

        private void SetColInfo()
        {
            //초기 화면 설정을 불러온다 없을경우에는 화면에 고정된 컬럼들을 사용해서 만든다.

            StringBuilder stbText = new StringBuilder(512);

            string LsTmp = string.Empty;
            string LsCol = string.Empty;
            int LiPos = -1;
            Boolean LbIsExists = false;

            // Reads the key "<StatId>_POSITION" in section ThreeGrid, up to 512 characters; a
            // missing key gives the empty default, which skips the loop.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", stbText, 512, m_IniFile);

            LsTmp = stbText.ToString();

            // Splits the layout on spaces. For "JDSCODE  TOTCNT", IndexOf gives 7, LsCol is
            // "JDSCODE", and Remove plus Trim leaves "TOTCNT". That has no space, so it becomes
            // the last token. Trim also drops repeated or trailing spaces.
            while (LsTmp != "")
            {
                LiPos = LsTmp.IndexOf(" ", 0, LsTmp.Length);

                if (LiPos != -1)
                {
                    LsCol = LsTmp.Substring(0, LiPos);

                    LsTmp = LsTmp.Remove(0, LiPos).Trim();
                }
                else
                {
                    LsCol = LsTmp;
                    LsTmp = "";
                }

                // Matching is case-sensitive and adds columns in layout order. Unknown tokens add
                // nothing, and a name listed twice makes Columns.Add throw DuplicateNameException.
                if (JDSCODE.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(JDSCODE.ColumnName, System.Type.GetType(JDSCODE.DataType));
                }
                else if (JDSNAME.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(JDSNAME.ColumnName, System.Type.GetType(JDSNAME.DataType));
                }
                else if (TOTCNT.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(TOTCNT.ColumnName, System.Type.GetType(TOTCNT.DataType));
                }
                else if (JDSID.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(JDSID.ColumnName, System.Type.GetType(JDSID.DataType));
                }
                else if (BRKDATE.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(BRKDATE.ColumnName, System.Type.GetType(BRKDATE.DataType));
                }
                else if (CNO.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                }
                else if (DOCTOR.ColumnName == LsCol)
                {
                    m_DataTable.Columns.Add(DOCTOR.ColumnName, System.Type.GetType(DOCTOR.DataType));
                }

                // This is set on every pass, so any non-empty saved layout suppresses the
                // defaults, even one naming no known column.
                LbIsExists = true;
            }

            if (!LbIsExists)
            {
                // With no saved layout, all eight columns are added in declaration order.
                m_DataTable.Columns.Add(JDSCODE.ColumnName, System.Type.GetType(JDSCODE.DataType));
                m_DataTable.Columns.Add(JDSNAME.ColumnName, System.Type.GetType(JDSNAME.DataType));
                m_DataTable.Columns.Add(TOTCNT.ColumnName, System.Type.GetType(TOTCNT.DataType));
                m_DataTable.Columns.Add(JDSID.ColumnName, System.Type.GetType(JDSID.DataType));
                m_DataTable.Columns.Add(BRKDATE.ColumnName, System.Type.GetType(BRKDATE.DataType));
                m_DataTable.Columns.Add(CNO.ColumnName, System.Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, System.Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(DOCTOR.ColumnName, System.Type.GetType(DOCTOR.DataType));
            }
        }

        public override void SetColsCaption()   //컬럼 Caption 설정
        {
            // Captions follow the table's actual columns, so a layout that left columns out simply
            // has fewer captions to set.
            for(Int32 i=0; i<m_DataTable.Columns.Count; i++)
            {
                DataColumn dataCol = m_DataTable.Columns[i];

                if (dataCol.ColumnName == JDSCODE.ColumnName)
                {
                    // The captions read code, certificate name, total issued count, issue number,
                    // issue date, chart number, patient and issuing doctor.
                    dataCol.Caption = "코드";
                }
                else if (dataCol.ColumnName == JDSNAME.ColumnName)
                {
                    dataCol.Caption = "진단서명";
                }
                else if (dataCol.ColumnName == TOTCNT.ColumnName)
                {
                    dataCol.Caption = "발행 총매수";
                }
                else if (dataCol.ColumnName == JDSID.ColumnName)
                {
                    dataCol.Caption = "발행번호";
                }
                else if (dataCol.ColumnName == BRKDATE.ColumnName)
                {
                    dataCol.Caption = "발행날짜";
                }
                else if (dataCol.ColumnName == CNO.ColumnName)
                {
                    dataCol.Caption = "차트번호";
                }
                else if (dataCol.ColumnName == PATIENT.ColumnName)
                {
                    dataCol.Caption = "수진자";
                }
                else if (dataCol.ColumnName == DOCTOR.ColumnName)
                {
                    dataCol.Caption = "발행의";
                }
                else
                {
                    // Any column not declared above gets a blank caption.
                    dataCol.Caption = "";
                }
            }
        }

        public bool IsExistRowValue(string aField, string aValue)   //해당값이 테이블내에 같은값이 있는지 확인한다.
        {
            // The scan is linear over all rows and returns on the first match.
            for (Int32 i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The cell is trimmed but aValue is not, so aValue with surrounding spaces never
                // matches. A DBNull cell reads as "", so an empty aValue matches it. A field name
                // not in the table throws.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
