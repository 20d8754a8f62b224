/*
 * Defines the column layout for the delivery-due list ("분만예정자 명단") and builds it as a DataTable
 * named OBVITAL inside a caller's DataSet. The first constructor creates the table and adds
 * columns in an order read from an ini file, or in a fixed default order when that entry is empty.
 * The other two constructors reuse a table that already exists in the DataSet and leave its
 * columns as they are. After rows are filled, SetColsCaption gives each known column its Korean
 * display caption, and IsExistRowValue checks whether any row holds a given text value in one
 * field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace NorlaDor.YSR.FStatSearchCls
{
    #region 55. 자료추출 > 분만예정자 명단
    #region PersonDeliverySCHEInfoList (임산부정보 집합 클래스)
    /// <summary>
    /// Each static UBColumnInfo below pairs a column name with a .NET type name, and SetColInfo
    /// resolves that name with Type.GetType when it adds the column.
    /// </summary>
    public class PersonDeliverySCHEInfoList : NorlaDor.YSR.YSRComClass.UBDataTableInfo
    {
        #region 멤버 변수
        /// <summary>
        /// Used as the name of the table that the first constructor creates; the other constructors
        /// accept an existing table only if its name matches this value exactly.
        /// </summary>
        public static string TableName = "OBVITAL";
        #endregion
        #region 열 개체
        // #. 차트번호
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo CNO
       = new NorlaDor.YSR.YSRComClass.UBColumnInfo("CNO", "System.String", true);

        // #. 의사명
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo UNAME
        = new NorlaDor.YSR.YSRComClass.UBColumnInfo("UNAME", "System.String", true);

        // #. 진료실
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo JINRYOSIL
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("JINRYOSIL", "System.String", true);

        // #. 임신주차 - 분만예정자 나오는 차트 테이블에는 int형으로 나온다.
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo PGWEEK
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("PGWEEK", "System.Int32", true);

        // #. 수진자명
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo PATIENT
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("PATIENT", "System.String", true);

        // #. 피보험자
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo FATHER
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("FATHER", "System.String", true);

        // #. 주민번호
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo PREGI
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("PREGI", "System.String", true);

        // #. 휴대전화번호
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo TEL = new NorlaDor.YSR.YSRComClass.UBColumnInfo("TEL", "System.String", true);

        // #. 최종진료일
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo LASTVISIT
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LASTVISIT", "System.DateTime", true);

        // #. LMP - 분만예정자 나오는 차트 테이블에는 Datetime형으로 나온다.
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo LMP 
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("LMP", "System.DateTime", true);

        // #. EDC - 분만예정자 나오는 차트 테이블에는 datetime으로 나온다.
        public static NorlaDor.YSR.YSRComClass.UBColumnInfo EDC
            = new NorlaDor.YSR.YSRComClass.UBColumnInfo("EDC", "System.DateTime", true);

        #endregion

        /// <summary>
        /// SetColInfo reads StatId from this condition to choose the ini key, so it has to be
        /// assigned before columns are built.
        /// </summary>
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the ini file that SetColInfo reads the column order from.
        /// </summary>
        private string m_IniFile = string.Empty;

        #region 생성자
        // #. 생성자 1
        public PersonDeliverySCHEInfoList(DataSet aDataSet, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            // Both fields are set before SetColInfo runs, because it reads m_Condi.StatId and
            // m_IniFile.
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                // DataSet.Tables.Add throws if the DataSet already holds a table named OBVITAL, so
                // each DataSet can take this constructor only once.
                m_DataTable = new DataTable(TableName);
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    // #. 열 정보 설정
                    SetColInfo();
                }
            }
        }

        // #. 생성자 2
        public PersonDeliverySCHEInfoList(DataSet aDataSet, int aIndex, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // The table at aIndex is adopted only when its name is OBVITAL; otherwise this
            // constructor does not assign m_DataTable. No columns are added here, so the existing
            // schema is used as it is.
            if ((aDataSet != null) && (aDataSet.Tables[aIndex].TableName == TableName))
            {
                m_DataTable = aDataSet.Tables[aIndex];
            }
        }

        // #. 생성자 3
        public PersonDeliverySCHEInfoList(DataSet aDataSet, string aTableName, NorlaDor.YSR.YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // The DataTableCollection string indexer returns null for an unknown name, and the
            // middle check keeps the name comparison from running on that null.
            if ((aDataSet != null) && (aDataSet.Tables[aTableName] != null) && (aDataSet.Tables[aTableName].TableName == TableName))
            {
                m_DataTable = aDataSet.Tables[aTableName];
            }
        }
        #endregion

        #region 메서드

        // #. 열 정보 설정
        private void SetColInfo()
        {
            System.Text.StringBuilder aBuilder;
            aBuilder = new StringBuilder(512);
            string aPosition = string.Empty;
            string aName = string.Empty;
            int aPos = -1;

            bool SetCol = false;

            // Reads key "<StatId>_POSITION" from section OneGrid, with an empty default and a
            // 512-character buffer, so a missing key leads to the default column order below.
            NorlaDor.YSR.YSRComClass.CiniMgr.GetPrivateProfileString("OneGrid", m_Condi.StatId.ToString() + "_POSITION", "", aBuilder, 512, m_IniFile);//Ini파일에서 column순서 목록을 불러온다.

            aPosition = aBuilder.ToString();//ini파일 컬럼위치 목록을 얻어온다.

            // Splits the value on spaces, one name per pass. For "CNO PATIENT EDC", the first pass
            // takes "CNO" and leaves "PATIENT EDC", and the last pass finds no space, takes "EDC"
            // whole, and empties the string, which ends the loop.
            while (aPosition != "")
            {
                aPos = aPosition.IndexOf(" ", 0, aPosition.Length);

                if (aPos != -1)
                {
                    aName = aPosition.Substring(0, aPos);
                    // Remove keeps the separating space at the front, and Trim strips it together
                    // with any repeated spaces, so the next IndexOf finds the following separator.
                    aPosition = aPosition.Remove(0, aPos).Trim();
                }
                else
                {
                    aName = aPosition;
                    aPosition = "";
                }

                // 열 정보 추가
                if (PersonDeliverySCHEInfoList.CNO.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.CNO.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.CNO.DataType)); }
                else if (PersonDeliverySCHEInfoList.PATIENT.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.PATIENT.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.PATIENT.DataType)); }
                else if (PersonDeliverySCHEInfoList.FATHER.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.FATHER.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.FATHER.DataType)); }
                else if (PersonDeliverySCHEInfoList.PREGI.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.PREGI.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.PREGI.DataType)); }
                else if (PersonDeliverySCHEInfoList.TEL.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.TEL.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.TEL.DataType)); }
                else if (PersonDeliverySCHEInfoList.LASTVISIT.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.LASTVISIT.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.LASTVISIT.DataType)); }
                else if (PersonDeliverySCHEInfoList.PGWEEK.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.PGWEEK.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.PGWEEK.DataType)); }
                else if (PersonDeliverySCHEInfoList.LMP.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.LMP.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.LMP.DataType)); }
                else if (PersonDeliverySCHEInfoList.EDC.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.EDC.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.EDC.DataType)); }
                else if (PersonDeliverySCHEInfoList.UNAME.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.UNAME.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.UNAME.DataType)); }
                else if (PersonDeliverySCHEInfoList.JINRYOSIL.ColumnName == aName) { m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.JINRYOSIL.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.JINRYOSIL.DataType)); }

                // The flag is set for every token, whether or not it matched a column, so the
                // defaults below apply only when the ini value is empty. Unmatched names are
                // skipped. A name listed twice makes Columns.Add throw a DuplicateNameException.
                SetCol = true;
            }

            if (!SetCol)
            {
                // Default order when no position list was found: these eleven columns, from chart
                // number through last visit date.
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.CNO.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.CNO.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.PATIENT.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.PREGI.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.PREGI.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.FATHER.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.FATHER.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.TEL.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.TEL.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.PGWEEK.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.PGWEEK.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.LMP.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.LMP.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.EDC.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.EDC.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.UNAME.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.UNAME.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.JINRYOSIL.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.JINRYOSIL.DataType));
                m_DataTable.Columns.Add(PersonDeliverySCHEInfoList.LASTVISIT.ColumnName, Type.GetType(PersonDeliverySCHEInfoList.LASTVISIT.DataType));
            }
        }


        // #. 열 캡션 설정
        public override void SetColsCaption()
        {
            // Captions are set only on columns that exist in the table. A column whose name
            // matches none of the branches keeps DataColumn's default caption, which is its column
            // name.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn aCol = m_DataTable.Columns[i];

                if (aCol.ColumnName == PersonDeliverySCHEInfoList.CNO.ColumnName) { aCol.Caption = "차트번호"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.PATIENT.ColumnName) { aCol.Caption = "수진자명"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.FATHER.ColumnName) { aCol.Caption = "피보험자"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.PREGI.ColumnName) { aCol.Caption = "주민등록번호"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.TEL.ColumnName) { aCol.Caption = "휴대폰번호"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.LASTVISIT.ColumnName) { aCol.Caption = "최종진료일"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.PGWEEK.ColumnName) { aCol.Caption = "임신주차"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.LMP.ColumnName) { aCol.Caption = "LMP"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.EDC.ColumnName) { aCol.Caption = "EDC"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.UNAME.ColumnName) { aCol.Caption = "진료의"; }
                else if (aCol.ColumnName == PersonDeliverySCHEInfoList.JINRYOSIL.ColumnName) { aCol.Caption = "진료실"; }
            }
        }

        // #. 열 값의 유무 검색
        public bool IsExistRowValue(string aField, string aValue)
        {
            // Linear scan that returns on the first match; an empty table returns false.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The cell's string form is trimmed but aValue is not, so "123 " never matches. A
                // DBNull cell compares as an empty string, and a field name the table lacks makes
                // the indexer throw.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue) { return true; }
            }
            return false;
        }
        #endregion
    }
    #endregion
    #endregion
}
