/*
 * Defines the ADM result table for the inpatient list and gives its columns display captions. The
 * first constructor creates the table in the given DataSet and builds its columns from a
 * space-separated name list read from the INI file for the current statistic. If that list is
 * empty, it adds all thirteen columns instead. The other two constructors only attach to an
 * existing table named exactly ADM and add no columns. After rows are loaded, SetColsCaption
 * labels whichever columns exist, and IsExistRowValue searches the rows for a value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Summary: 퇴원날짜 리스트에 대한 열들을 정의한다.
    /// Created: 2008/01/14
    /// </summary>
    public class PersonAdmInInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Name of the table this class creates or accepts; the two attaching constructors compare
        /// against it exactly, so a table under any other name is left unbound.
        /// </summary>
        public static string TableName = "ADM";

        /// <summary>
        /// Each descriptor pairs a column name with a .NET type name that Type.GetType resolves
        /// when the column is added; the names are the same as the column aliases in the manager's
        /// SELECT statements.
        /// </summary>
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        public static UBColumnInfo GENDER = new UBColumnInfo("GENDER", "System.String", true);
        public static UBColumnInfo AGE = new UBColumnInfo("AGE", "System.String", true);
        public static UBColumnInfo PREGI = new UBColumnInfo("PREGI", "System.String", true);
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        /// <summary>
        /// IWDATE and TWDATE are typed DateTime and IWCNT Int32; every other column holds strings.
        /// </summary>
        public static UBColumnInfo IWDATE = new UBColumnInfo("IWDATE", "System.DateTime", true);
        public static UBColumnInfo TWDATE = new UBColumnInfo("TWDATE", "System.DateTime", true);
        public static UBColumnInfo IWCNT = new UBColumnInfo("IWCNT", "System.Int32", true);
        public static UBColumnInfo KNAME = new UBColumnInfo("KNAME", "System.String", true);
        public static UBColumnInfo WARD = new UBColumnInfo("WARD", "System.String", true);
        public static UBColumnInfo ROOMNO = new UBColumnInfo("ROOMNO", "System.String", true);
        public static UBColumnInfo UNAME = new UBColumnInfo("UNAME", "System.String", true);

        /// <summary>
        /// Search condition; only its StatId is read here, to form the INI key.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the INI file with the per-statistic column list; the first constructor assigns
        /// it before calling SetColInfo, which reads it.
        /// </summary>
        private string m_IniFile = string.Empty; 
        /// <summary>
        /// Creates a new ADM table, adds it to aDataSet and builds its columns. With a null
        /// aDataSet nothing is created. Adding fails if aDataSet already holds a table named ADM,
        /// since table names in a DataSet must be unique.
        /// </summary>
        public PersonAdmInInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                m_DataTable = new System.Data.DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);
                if (m_DataTable != null)
                {
                    SetColInfo();
                }
            }
        }

        /// <summary>
        /// Attaches to the table at aIndex only when it is named exactly ADM; its existing columns
        /// are kept and SetColInfo is not run. An index outside the collection throws from the
        /// Tables indexer.
        /// </summary>
        public PersonAdmInInfoList(DataSet aDataSet, Int32 aIndex, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                if (aDataSet.Tables[aIndex].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aIndex];
                }
            }
        }

        /// <summary>
        /// Like the index constructor, but looks the table up by name. The null test is needed
        /// because the name indexer returns null for an unknown name. The second test enforces the
        /// exact name ADM, because the indexer can also return a table whose name differs only in
        /// case.
        /// </summary>
        public PersonAdmInInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            this.m_Condi = aCondi;
            this.m_IniFile = _IniFile;
            if (aDataSet != null)
            {
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }

        /// <summary>
        /// Adds columns in the order listed under the OneGrid section, key
        /// '&lt;StatId&gt;_POSITION'. For example, the value 'CNO PATIENT  AGE' is split at each
        /// space: 'CNO' is taken and the rest trimmed to 'PATIENT  AGE', then 'PATIENT' is taken,
        /// then 'AGE' has no space and ends the loop. That gives three columns in that order.
        /// Unknown names are skipped, and a name listed twice makes Columns.Add throw a
        /// duplicate-name error.
        /// </summary>
        private void SetColInfo()
        {
            StringBuilder temp = new StringBuilder(512);
            string Col = string.Empty;
            string field = string.Empty;

            int pos = -1;
            bool result = false;
			
            // The empty string is passed as the default for a missing key; when Col comes back
            // empty the loop is skipped and the fallback adds every column.
            CiniMgr.GetPrivateProfileString("OneGrid", this.m_Condi.StatId.ToString() + "_POSITION", "", 
                temp, 512, this.m_IniFile);
            Col = temp.ToString();

            while (Col != "")
            {
                pos = Col.IndexOf(" ", 0, Col.Length);
                if (pos != -1)
                {
                    field = Col.Substring(0, pos);
                    // Remove keeps the space after the field, and Trim drops it along with any
                    // further spaces, so runs of spaces give no empty fields; only a leading space
                    // in the original value yields one empty, skipped field.
                    Col = Col.Remove(0, pos).Trim();
                }
                else
                {
                    field = Col;
                    Col = "";
                }

                if (PersonAdmInInfoList.CNO.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.CNO.ColumnName, Type.GetType(PersonAdmInInfoList.CNO.DataType));
                }
                else if (PersonAdmInInfoList.PATIENT.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.PATIENT.ColumnName, Type.GetType(PersonAdmInInfoList.PATIENT.DataType));
                }
                else if (PersonAdmInInfoList.GENDER.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.GENDER.ColumnName, Type.GetType(PersonAdmInInfoList.GENDER.DataType));
                }
                else if (PersonAdmInInfoList.AGE.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.AGE.ColumnName, Type.GetType(PersonAdmInInfoList.AGE.DataType));
                }
                else if (PersonAdmInInfoList.PREGI.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.PREGI.ColumnName, Type.GetType(PersonAdmInInfoList.PREGI.DataType));
                }
                else if (PersonAdmInInfoList.UDEPT.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.UDEPT.ColumnName, Type.GetType(PersonAdmInInfoList.UDEPT.DataType));
                }
                else if (PersonAdmInInfoList.IWDATE.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.IWDATE.ColumnName, Type.GetType(PersonAdmInInfoList.IWDATE.DataType));
                }
                else if (PersonAdmInInfoList.TWDATE.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.TWDATE.ColumnName, Type.GetType(PersonAdmInInfoList.TWDATE.DataType));
                }
                else if (PersonAdmInInfoList.IWCNT.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.IWCNT.ColumnName, Type.GetType(PersonAdmInInfoList.IWCNT.DataType));
                }
                else if (PersonAdmInInfoList.KNAME.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.KNAME.ColumnName, Type.GetType(PersonAdmInInfoList.KNAME.DataType));
                }
                else if (PersonAdmInInfoList.WARD.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.WARD.ColumnName, Type.GetType(PersonAdmInInfoList.WARD.DataType));
                }
                else if (PersonAdmInInfoList.ROOMNO.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.ROOMNO.ColumnName, Type.GetType(PersonAdmInInfoList.ROOMNO.DataType));
                }
                else if (PersonAdmInInfoList.UNAME.ColumnName == field)
                {
                    m_DataTable.Columns.Add(PersonAdmInInfoList.UNAME.ColumnName, Type.GetType(PersonAdmInInfoList.UNAME.DataType));
                }
                
                // Set for every token, matched or not, so a non-empty list made only of unknown
                // names leaves the table with no columns rather than taking the fallback.
                result = true;
            }

            // Fallback when the list is empty or missing: all thirteen columns in declaration
            // order.
            if (!result)
            {
                m_DataTable.Columns.Add(PersonAdmInInfoList.CNO.ColumnName, Type.GetType(PersonAdmInInfoList.CNO.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.PATIENT.ColumnName, Type.GetType(PersonAdmInInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.GENDER.ColumnName, Type.GetType(PersonAdmInInfoList.GENDER.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.AGE.ColumnName, Type.GetType(PersonAdmInInfoList.AGE.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.PREGI.ColumnName, Type.GetType(PersonAdmInInfoList.PREGI.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.UDEPT.ColumnName, Type.GetType(PersonAdmInInfoList.UDEPT.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.IWDATE.ColumnName, Type.GetType(PersonAdmInInfoList.IWDATE.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.TWDATE.ColumnName, Type.GetType(PersonAdmInInfoList.TWDATE.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.IWCNT.ColumnName, Type.GetType(PersonAdmInInfoList.IWCNT.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.KNAME.ColumnName, Type.GetType(PersonAdmInInfoList.KNAME.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.WARD.ColumnName, Type.GetType(PersonAdmInInfoList.WARD.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.ROOMNO.ColumnName, Type.GetType(PersonAdmInInfoList.ROOMNO.DataType));
                m_DataTable.Columns.Add(PersonAdmInInfoList.UNAME.ColumnName, Type.GetType(PersonAdmInInfoList.UNAME.DataType));
            }
        }

        /// <summary>
        /// Summary: Caption을 설정한다.
        /// Created: 2008-01-14
        /// </summary>
        public override void SetColsCaption()
        {
            // Labels each existing column by name with its display header; the manager calls this
            // after filling rows and then copies these captions into the grid header. A column
            // with any other name gets an empty caption.
            int intCnt = 0;

            intCnt = m_DataTable.Columns.Count;

            for (Int32 i = 0; i < intCnt; i++)
            {
                DataColumn Col = this.m_DataTable.Columns[i];

                if (Col.ColumnName == PersonAdmInInfoList.CNO.ColumnName)
                {
                    Col.Caption = "차트번호";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.PATIENT.ColumnName)
                {
                    Col.Caption = "수진자명";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.GENDER.ColumnName)
                {
                    Col.Caption = "성별";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.AGE.ColumnName)
                {
                    Col.Caption = "나이";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.PREGI.ColumnName)
                {
                    Col.Caption = "주민등록번호";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.UDEPT.ColumnName)
                {
                    Col.Caption = "보험구분";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.IWDATE.ColumnName)
                {
                    Col.Caption = "입원일";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.TWDATE.ColumnName)
                {
                    Col.Caption = "퇴원일";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.IWCNT.ColumnName)
                {
                    Col.Caption = "재원일수";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.KNAME.ColumnName)
                {
                    Col.Caption = "병명";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.WARD.ColumnName)
                {
                    Col.Caption = "병동";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.ROOMNO.ColumnName)
                {
                    Col.Caption = "병실";
                }
                else if (Col.ColumnName == PersonAdmInInfoList.UNAME.ColumnName)
                {
                    Col.Caption = "담당의";
                }
                else
                {
                    Col.Caption = "";
                }
            }
        }

        /// <summary>
        /// Linear scan that returns true at the first row whose aField value, converted to text and
        /// trimmed, equals aValue exactly and case-sensitively. A DBNull cell becomes an empty
        /// string, so an empty aValue matches null cells. An aField not in the table throws from
        /// the row indexer, and an empty table returns false.
        /// </summary>
        public bool IsExistRowValue(string aField, string aValue)
        {
            string value = string.Empty;
            Int32 rows = this.m_DataTable.Rows.Count;
            for (Int32 i = 0; i < rows; i++)
            {
                DataRow Row = this.m_DataTable.Rows[i];
                value = Row[aField].ToString().Trim();
                if (value == aValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
