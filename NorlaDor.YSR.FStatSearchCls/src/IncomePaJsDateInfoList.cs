/*
 * Defines the PATIENT statistics table of a per-patient visit-count report, either creating it
 * inside a DataSet or adopting one already there. Only the creating constructor builds columns,
 * through SetColInfo, which takes their order and membership from a space-separated list in an ini
 * file and falls back to all six known columns. SetColsCaption then gives each known column its
 * Korean display caption, and IsExistRowValue searches the loaded rows by field. The constructor
 * stores the search condition and ini path before SetColInfo reads them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// 클 래 스 : IncomePaJsDateInfoList
    /// 클래스설명 : PATIENT 테이블 클래스,환자별 내원횟수 관리
    /// </summary>
    public class IncomePaJsDateInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Name given to a created table, and the name an existing table must carry before either
        /// adopting constructor takes it.
        /// </summary>
        public static string TableName = "PATIENT";

        /// <summary>
        /// Column descriptors: SetColInfo adds each by its ColumnName with the type resolved
        /// through Type.GetType on its DataType string, and other classes compare grid columns
        /// against these names.
        /// </summary>
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo TOTJINRYOBI = new UBColumnInfo("TOTJINRYOBI", "System.Double", true);
        public static UBColumnInfo BONNGY = new UBColumnInfo("BONNGY", "System.Double", true);
        public static UBColumnInfo AVGJINRYO = new UBColumnInfo("AVGJINRYO", "System.Double", true);
        public static UBColumnInfo JSCNT = new UBColumnInfo("JSCNT", "System.Int32", true);
        
        /// <summary>
        /// Supplies the StatId that forms the ini key read by SetColInfo, so it must not be null
        /// when the creating constructor runs.
        /// </summary>
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
        public string m_IniFile = String.Empty;

        /// <summary>
        /// 생 성 자 : IncomePaJsDateInfoList(System.Data.DataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi, string)
        /// 클래스설명 : 테이블 add, column셋팅
        /// </summary>
        public IncomePaJsDateInfoList(System.Data.DataSet aDataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // With a null DataSet no table is created and no columns are added.
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Adopts the table at aIndex only when its name is PATIENT; otherwise no table is assigned
        /// here and no columns are built. An index outside the collection throws from the
        /// DataTableCollection indexer.
        /// </summary>
        public IncomePaJsDateInfoList(System.Data.DataSet aDataSet, int aIndex, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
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

        public IncomePaJsDateInfoList(System.Data.DataSet aDataSet, String aTableName, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                // The name lookup returns null for a missing table, so that is checked before
                // TableName is read.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        private void SetColInfo()
        {
            //1. ini에서 칼럼셋팅을 읽어냄
            StringBuilder strNum = new StringBuilder(512);
            string strName = string.Empty;
            string Text = string.Empty;
            int idx = -1;
            bool s = false;

            // Reads key "<StatId>_POSITION" in section OneGrid; a missing key yields the empty
            // default, which skips the loop and leads to the default columns.
            CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", strNum, 512, m_IniFile);
            strName = strNum.ToString();

            //2. 읽어낸 칼럼셋팅으로 디비에서 칼럼추가
            while (strName != "")
            {
                // Splits off one token per pass at the first space; Trim after Remove drops the
                // separator and any extra spaces, so "PATIENT  CNO JSCNT" yields PATIENT, CNO,
                // JSCNT and the table's column order follows the ini list.
                idx = strName.IndexOf(" ", 0, strName.Length);

                if (idx != -1)
                {
                    Text = strName.Substring(0, idx);
                    strName = strName.Remove(0, idx).Trim();
                }
                else
                {
                    Text = strName;
                    strName = "";
                }

                // Matching is exact and case-sensitive; an unknown token adds nothing, and a
                // repeated known name makes Columns.Add throw DuplicateNameException.
                if (CNO.ColumnName == Text)
                {
                    m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                }
                else if (PATIENT.ColumnName == Text)
                {
                    m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                }
                else if (TOTJINRYOBI.ColumnName == Text)
                {
                    m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                }
                else if (BONNGY.ColumnName == Text)
                {
                    m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                }
                else if (AVGJINRYO.ColumnName == Text)
                {
                    m_DataTable.Columns.Add(AVGJINRYO.ColumnName, Type.GetType(AVGJINRYO.DataType));
                }
                else if (JSCNT.ColumnName == Text)
                {
                    m_DataTable.Columns.Add(JSCNT.ColumnName, Type.GetType(JSCNT.DataType));
                }

                // Set after any token, known or not, so a non-empty ini value whose tokens all
                // miss leaves the table with no columns rather than the defaults.
                s = true;
            }

            //3. ini에서의 칼럼셋팅이 없을때 디폴트의 컬럼셋팅으로 칼럼추가
            if (s == false)
            {
                // Default layout, used only when the ini value is empty.
                m_DataTable.Columns.Add(CNO.ColumnName, Type.GetType(CNO.DataType));
                m_DataTable.Columns.Add(PATIENT.ColumnName, Type.GetType(PATIENT.DataType));
                m_DataTable.Columns.Add(TOTJINRYOBI.ColumnName, Type.GetType(TOTJINRYOBI.DataType));
                m_DataTable.Columns.Add(BONNGY.ColumnName, Type.GetType(BONNGY.DataType));
                m_DataTable.Columns.Add(AVGJINRYO.ColumnName, Type.GetType(AVGJINRYO.DataType));
                m_DataTable.Columns.Add(JSCNT.ColumnName, Type.GetType(JSCNT.DataType));
            }
        }

        /// <summary>
        /// 함 수 명 : SetColsCaption()
        /// 함수설명 : Caption Setting
        /// </summary>
        public override void SetColsCaption()
        {
            // Walks the table's actual columns, so captions follow whatever SetColInfo added; a
            // column with any other name gets an empty caption.
            for (int i = 0; i < m_DataTable.Columns.Count; ++i)
            {
                DataColumn aColumn = m_DataTable.Columns[i];

                if (aColumn.ColumnName == CNO.ColumnName)
                {
                    aColumn.Caption = "차트번호";
                }
                else if (aColumn.ColumnName == PATIENT.ColumnName)
                {
                    aColumn.Caption = "수진자명";
                }
                else if (aColumn.ColumnName == TOTJINRYOBI.ColumnName)
                {
                    aColumn.Caption = "급여총액";
                }
                else if (aColumn.ColumnName == BONNGY.ColumnName)
                {
                    aColumn.Caption = "비급여총액";
                }
                else if (aColumn.ColumnName == AVGJINRYO.ColumnName)
                {
                    aColumn.Caption = "평균진료비";
                }
                else if (aColumn.ColumnName == JSCNT.ColumnName)
                {
                    aColumn.Caption = "내원횟수";
                }
                else
                {
                    aColumn.Caption = "";
                }
            }
        }

        /// <summary>
        /// 함수명 : IsExistRowValue(String aField, String aValue)
        /// 함수설명 : 그리드의 해당 Field에 aValue값이 존재하는지?
        /// </summary>
        public bool IsExistRowValue(String aField, String aValue)
        {
            // Linear scan; each cell is converted to text and trimmed before an exact,
            // case-sensitive comparison with the untrimmed aValue, so a DBNull cell matches an
            // empty aValue. An empty table returns false, and an aField that is not a column
            // throws from the row indexer.
            for (int i = 0; i < m_DataTable.Rows.Count; ++i)
            {
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
