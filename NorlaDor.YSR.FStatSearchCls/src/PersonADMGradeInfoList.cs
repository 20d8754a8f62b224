/*
 * Builds the ADO.NET table behind a patient statistics grid, or adopts one that already exists,
 * and gives its columns display captions. The first constructor creates a table named TableName
 * inside the given DataSet, then calls SetColInfo. SetColInfo reads a space-separated column list
 * from an INI file under a key built from the search condition's StatId. It adds the matching
 * columns using the static UBColumnInfo descriptors at the bottom, or all of them when the setting
 * is empty. The other two constructors only adopt a table of that name that is already in a
 * DataSet. SetColsCaption and IsExistRowValue then work on whichever table was stored in the
 * inherited m_DataTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Every method past the constructors reads m_DataTable, which this class sets only when a
    /// DataSet was passed in and, for the two adopting constructors, a table with the expected name
    /// was found there.
    /// </summary>
    public class PersonADMGradeInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Search condition for the statistic; only its StatId is read here, to build the INI key,
        /// so it must be non-null before SetColInfo runs or that read throws a
        /// NullReferenceException.
        /// </summary>
        YSRStatSearchCondi m_Condi = null;
        /// <summary>
        /// Path of the INI file that SetColInfo reads the column layout from; an empty path is
        /// passed straight to the profile read.
        /// </summary>
        public string m_IniFile = string.Empty;

        /// <summary>
        /// 테이블 정보 생성
        /// </summary>
        /// <param name="aDataSet"></param>
        /// <param name="aCondi"></param>
        public PersonADMGradeInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // With a null DataSet nothing is created and m_DataTable is not assigned by this
            // constructor, so later calls that touch the table depend on it having been set some
            // other way.
            if (aDataSet != null)
            {
                this.m_DataTable = new DataTable(PersonADMGradeInfoList.TableName);

                // DataTableCollection.Add throws DuplicateNameException if the DataSet already
                // holds a table with this name, so this constructor can be used only once per
                // DataSet; the adopting constructors are for reusing that table.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    // Columns are laid out after the table is already in the DataSet; SetColInfo
                    // needs m_Condi and m_IniFile, which is why they are assigned first.
                    this.SetColInfo();
                }
            }
        }
     
		/// <summary>
        ///  DataSet에 있는 테이블 참조
		/// </summary>
        /// <param name="aDataSet"> DataSet</param>
        /// <param name="aIndex">테이블 인덱스</param>
        /// <param name="aCondi"></param>
        public PersonADMGradeInfoList(DataSet aDataSet, int aIndex, YSRStatSearchCondi aCondi, string _IniFile)
		{
            m_Condi = aCondi;
            m_IniFile = _IniFile;

			if(aDataSet != null)
			{
                // An index outside the collection makes the indexer throw
                // IndexOutOfRangeException, while a table with a different name is simply not
                // adopted and no error is raised.
                if (aDataSet.Tables[aIndex].TableName == PersonADMGradeInfoList.TableName)
				{
					m_DataTable = aDataSet.Tables[aIndex];
				}
			}
		}

        /// <summary>
        ///  DataSet에 있는 테이블 참조
        /// </summary>
        /// <param name="aDataSet"> DataSet</param>
        /// <param name="aTableName">테이블 이름</param>
        /// <param name="aCondi"></param>
        public PersonADMGradeInfoList(DataSet aDataSet, string aTableName, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            if (aDataSet != null)
            {
                // The string indexer returns null when no table has that name, so the null test
                // prevents a NullReferenceException; the second, exact comparison also rejects a
                // table whose name differs only in letter case.
                if (aDataSet.Tables[aTableName] != null && aDataSet.Tables[aTableName].TableName == PersonADMGradeInfoList.TableName)
                {
                    m_DataTable = aDataSet.Tables[aTableName];
                }
            }
        }
     
		/// <summary>
        ///  DataTableInfo 테이블 정보 설정
		/// </summary>
        private void SetColInfo()
        {
            // Receives the profile value; the setting that can be read is limited to this
            // 512-character buffer.
            StringBuilder sbuilder = new StringBuilder(512);
            string wRetPosition = string.Empty;
            string wColName = string.Empty;
            int wPosition = -1;
            // Records whether the parsing loop ran at least once, that is, whether the INI value
            // was non-empty; it decides whether the full default column set is used below.
            bool IsSet = false;

            // 컬럼 설정
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", sbuilder, 512, m_IniFile);
            wRetPosition = sbuilder.ToString();

            // Splits the value on spaces. For "JSDATE  WARD CNO", the first pass finds the space
            // at index 6, takes "JSDATE" and leaves "WARD CNO". The second pass takes "WARD" and
            // leaves "CNO". The third pass finds no space, takes "CNO" and ends the loop.
            while (wRetPosition != string.Empty)
            {
                // Only the space character separates names; a tab stays inside the token, so that
                // token matches no column.
                wPosition = wRetPosition.IndexOf(" ", 0, wRetPosition.Length);

                if (wPosition != -1)
                {
                    wColName = wRetPosition.Substring(0, wPosition);
                    // Remove drops the taken name but keeps the separator, and Trim then strips it
                    // and any run of extra spaces, so several spaces between names act as one; a
                    // leading space gives one empty token first, which matches nothing.
                    wRetPosition = wRetPosition.Remove(0, wPosition).Trim();
                }
                else
                {
                    // The last name, or the only one, has no trailing space; clearing the
                    // remainder here is what stops the loop.
                    wColName = wRetPosition;
                    wRetPosition = string.Empty;
                }

                // Matching is exact and case-sensitive against the descriptor names. An unknown
                // name is skipped silently, and columns appear in the order the names are listed.
                // A name listed twice makes Columns.Add throw DuplicateNameException on its second
                // occurrence.
                if (PersonADMGradeInfoList.JSDATE.ColumnName == wColName)
                {
                    // Type.GetType turns the descriptor's type string, either "System.String" or
                    // "System.Int32" here, into the column's data type; these core type names
                    // resolve without an assembly qualifier.
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.JSDATE.ColumnName, Type.GetType(PersonADMGradeInfoList.JSDATE.DataType));
                }
                else if (PersonADMGradeInfoList.UDEPT12.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT12.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT12.DataType));
                }
                else if (PersonADMGradeInfoList.UDEPT34.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT34.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT34.DataType));
                }
                else if (PersonADMGradeInfoList.UDEPT5.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT5.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT5.DataType));
                }
                else if (PersonADMGradeInfoList.UDEPT6.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT6.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT6.DataType));
                }
                else if (PersonADMGradeInfoList.UDEPT07.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT07.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT07.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEUDEPT12.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT12.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT12.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEUDEPT34.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT34.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT34.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEUDEPT5.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT5.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT5.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEUDEPT6.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT6.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT6.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEUDEPT07.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT07.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT07.DataType));
                }
                else if (PersonADMGradeInfoList.WARD.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.WARD.ColumnName, Type.GetType(PersonADMGradeInfoList.WARD.DataType));
                }
                else if (PersonADMGradeInfoList.OLDWARD.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.OLDWARD.ColumnName, Type.GetType(PersonADMGradeInfoList.OLDWARD.DataType));
                }
                else if (PersonADMGradeInfoList.ADMIN.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.ADMIN.ColumnName, Type.GetType(PersonADMGradeInfoList.ADMIN.DataType));
                }
                else if (PersonADMGradeInfoList.ADMOUT.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.ADMOUT.ColumnName, Type.GetType(PersonADMGradeInfoList.ADMOUT.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEWARD.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEWARD.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEWARD.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEADMIN.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEADMIN.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEADMIN.DataType));
                }
                else if (PersonADMGradeInfoList.DAYTIMEADMOUT.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEADMOUT.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEADMOUT.DataType));
                }
                else if (PersonADMGradeInfoList.CNO.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.CNO.ColumnName, Type.GetType(PersonADMGradeInfoList.CNO.DataType));
                }
                else if (PersonADMGradeInfoList.PATIENT.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.PATIENT.ColumnName, Type.GetType(PersonADMGradeInfoList.PATIENT.DataType));
                }
                else if (PersonADMGradeInfoList.GENDER.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.GENDER.ColumnName, Type.GetType(PersonADMGradeInfoList.GENDER.DataType));
                }
                else if (PersonADMGradeInfoList.AGE.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.AGE.ColumnName, Type.GetType(PersonADMGradeInfoList.AGE.DataType));
                }
                else if (PersonADMGradeInfoList.WARDNO.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.WARDNO.ColumnName, Type.GetType(PersonADMGradeInfoList.WARDNO.DataType));
                }
                else if (PersonADMGradeInfoList.UDEPT.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT.DataType));
                }
                else if (PersonADMGradeInfoList.ROOMNO.ColumnName == wColName)
                {
                    m_DataTable.Columns.Add(PersonADMGradeInfoList.ROOMNO.ColumnName, Type.GetType(PersonADMGradeInfoList.ROOMNO.DataType));
                }
                // Set for every token, even one that matched nothing, so a setting made only of
                // unknown names leaves the table with no columns instead of falling back to the
                // defaults.
                IsSet = true;
            }

            // Reached only when the INI value was empty; every descriptor below is added in this
            // fixed order, so the table gets all 24 columns.
            if (!IsSet)
            {
                m_DataTable.Columns.Add(PersonADMGradeInfoList.JSDATE.ColumnName, Type.GetType(PersonADMGradeInfoList.JSDATE.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT12.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT12.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT34.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT34.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT5.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT5.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT6.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT6.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT07.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT07.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT12.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT12.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT34.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT34.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT5.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT5.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT6.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT6.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEUDEPT07.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEUDEPT07.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.WARD.ColumnName, Type.GetType(PersonADMGradeInfoList.WARD.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.OLDWARD.ColumnName, Type.GetType(PersonADMGradeInfoList.OLDWARD.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.ADMIN.ColumnName, Type.GetType(PersonADMGradeInfoList.ADMIN.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.ADMOUT.ColumnName, Type.GetType(PersonADMGradeInfoList.ADMOUT.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEWARD.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEWARD.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEADMIN.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEADMIN.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.DAYTIMEADMOUT.ColumnName, Type.GetType(PersonADMGradeInfoList.DAYTIMEADMOUT.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.CNO.ColumnName, Type.GetType(PersonADMGradeInfoList.CNO.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.PATIENT.ColumnName, Type.GetType(PersonADMGradeInfoList.PATIENT.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.GENDER.ColumnName, Type.GetType(PersonADMGradeInfoList.GENDER.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.AGE.ColumnName, Type.GetType(PersonADMGradeInfoList.AGE.DataType));
                // In this default layout UDEPT comes before WARDNO, the reverse of the order
                // tested in the loop above; a configured list keeps whatever order it names them
                // in.
                m_DataTable.Columns.Add(PersonADMGradeInfoList.UDEPT.ColumnName, Type.GetType(PersonADMGradeInfoList.UDEPT.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.WARDNO.ColumnName, Type.GetType(PersonADMGradeInfoList.WARDNO.DataType));
                m_DataTable.Columns.Add(PersonADMGradeInfoList.ROOMNO.ColumnName, Type.GetType(PersonADMGradeInfoList.ROOMNO.DataType));
            }
        }

        /// <summary>
        /// 컬럼의 Caption.
        /// </summary>
        public override void SetColsCaption()
        {
            // Call this after the columns exist; because captions are chosen by column name, it
            // works for any subset and order that SetColInfo produced, or for an adopted table.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {

                DataColumn col = m_DataTable.Columns[i];

                if (col.ColumnName == PersonADMGradeInfoList.JSDATE.ColumnName)
                {
                    // Each branch compares the column's name with one static descriptor; only the
                    // first match applies, and the chain is checked again for every column.
                    col.Caption = "기간";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.UDEPT12.ColumnName)
                {
                    col.Caption = "건강보험";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.UDEPT34.ColumnName)
                {
                    col.Caption = "의료급여";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.UDEPT5.ColumnName)
                {
                    col.Caption = "자보";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.UDEPT6.ColumnName)
                {
                    col.Caption = "산재";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.UDEPT07.ColumnName)
                {
                    col.Caption = "기타";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT12.ColumnName)
                {
                     // The DAYTIME columns receive exactly the same captions as their counterparts
                     // above, so a caption alone cannot tell the two groups apart; code that must
                     // distinguish them has to use ColumnName.
                     col.Caption = "건강보험";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT34.ColumnName)
                {
                    col.Caption = "의료급여";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT5.ColumnName)
                {
                    col.Caption = "자보";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT6.ColumnName)
                {
                    col.Caption = "산재";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEUDEPT07.ColumnName)
                {
                    col.Caption = "기타";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.WARD.ColumnName)
                {
                    // WARD and DAYTIMEWARD share this caption, as do the admission and discharge
                    // pairs below, for the same reason as the insurance columns.
                    col.Caption = "재원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.OLDWARD.ColumnName)
                {
                    col.Caption = "기존재원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.ADMIN.ColumnName)
                {
                    col.Caption = "입원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.ADMOUT.ColumnName)
                {
                    col.Caption = "퇴원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEWARD.ColumnName)
                {
                    col.Caption = "재원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEADMIN.ColumnName)
                {
                    col.Caption = "입원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.DAYTIMEADMOUT.ColumnName)
                {
                     col.Caption = "퇴원환자수";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.CNO.ColumnName)
                {
                    col.Caption = "차트번호";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.PATIENT.ColumnName)
                {
                    col.Caption = "수진자명";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.GENDER.ColumnName)
                {
                    col.Caption = "성별";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.AGE.ColumnName)
                {
                    col.Caption = "나이";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.UDEPT.ColumnName)
                {
                    // UDEPT gets its own caption, separate from the numbered UDEPT columns, which
                    // are matched by their full names and never by this one.
                    col.Caption = "보험구분";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.WARDNO.ColumnName)
                {
                    col.Caption = "병동";
                }
                else if (col.ColumnName == PersonADMGradeInfoList.ROOMNO.ColumnName)
                {
                    col.Caption = "병실";
                }
                else
                {
                    // Any column not described by this class, for example one added to an adopted
                    // table elsewhere, gets an empty caption, and any caption it had before is
                    // overwritten.
                    col.Caption = "";
                }
            }
        }
        		        
		/// <summary>
        ///  원하는 필드에 원하는 값이 존재하는지 체크
		/// </summary>
		/// <returns></returns>
        public bool IsExistRowValue(string aField, string aValue)
        {
            // Linear scan over all rows that stops at the first match; an empty table returns
            // false without reading aField at all.
            for (int i = 0; i < m_DataTable.Rows.Count; i++)
            {
                // The cell is converted to text and trimmed, but aValue is compared as given, so a
                // value passed with surrounding spaces never matches. An Int32 cell holding 5
                // matches "5", and a DBNull cell becomes an empty string, so it matches "". A
                // field name that is not a column makes the row indexer throw ArgumentException.
                if (m_DataTable.Rows[i][aField].ToString().Trim() == aValue)
                {
                    return true;
                }
            }
            // Returned both for an empty table and when no row's trimmed text equals aValue
            // exactly.
            return false;
        }     

        // ================================테이블 및 컬럼 정보
        public static string TableName = "PATIENT";

        // 기간
        public static UBColumnInfo JSDATE = new UBColumnInfo("JSDATE", "System.String", true);
        // 건강보험 퇴원
        public static UBColumnInfo UDEPT12 = new UBColumnInfo("UDEPT12", "System.String", true);
        // 의료급여 퇴원
        public static UBColumnInfo UDEPT34 = new UBColumnInfo("UDEPT34", "System.String", true);
        // 자보 퇴원
        public static UBColumnInfo UDEPT5 = new UBColumnInfo("UDEPT5", "System.String", true);
        // 산재 퇴원
        public static UBColumnInfo UDEPT6 = new UBColumnInfo("UDEPT6", "System.String", true);
        // 기타 퇴원
        public static UBColumnInfo UDEPT07 = new UBColumnInfo("UDEPT07", "System.String", true);
        // 건강보험 재원
        public static UBColumnInfo DAYTIMEUDEPT12 = new UBColumnInfo("DAYTIMEUDEPT12", "System.String", true);
        // 의료급여 재원
        public static UBColumnInfo DAYTIMEUDEPT34 = new UBColumnInfo("DAYTIMEUDEPT34", "System.String", true);
        // 자보 재원
        public static UBColumnInfo DAYTIMEUDEPT5 = new UBColumnInfo("DAYTIMEUDEPT5", "System.String", true);
        // 산재 재원
        public static UBColumnInfo DAYTIMEUDEPT6 = new UBColumnInfo("DAYTIMEUDEPT6", "System.String", true);
        // 기타 재원
        public static UBColumnInfo DAYTIMEUDEPT07 = new UBColumnInfo("DAYTIMEUDEPT07", "System.String", true);
        // 재원환자수
        public static UBColumnInfo WARD = new UBColumnInfo("WARD", "System.Int32", true);
        // 기존재원환자수
        public static UBColumnInfo OLDWARD = new UBColumnInfo("OLDWARD", "System.Int32", true);
        // 입원환자수
        public static UBColumnInfo ADMIN = new UBColumnInfo("ADMIN", "System.Int32", true);
        // 퇴원환자수
        public static UBColumnInfo ADMOUT = new UBColumnInfo("ADMOUT", "System.Int32", true);
        // 재원환자수
        public static UBColumnInfo DAYTIMEWARD = new UBColumnInfo("DAYTIMEWARD", "System.Int32", true);
        // 입원환자수
        public static UBColumnInfo DAYTIMEADMIN = new UBColumnInfo("DAYTIMEADMIN", "System.Int32", true);
        // 퇴원환자수
        public static UBColumnInfo DAYTIMEADMOUT = new UBColumnInfo("DAYTIMEADMOUT", "System.Int32", true);
        // 차트번호
        public static UBColumnInfo CNO = new UBColumnInfo("CNO", "System.String", true);
        // 수진자명
        public static UBColumnInfo PATIENT = new UBColumnInfo("PATIENT", "System.String", true);
        // 성별
        public static UBColumnInfo GENDER = new UBColumnInfo("GENDER", "System.String", true);
        // 나이
        public static UBColumnInfo AGE = new UBColumnInfo("AGE", "System.String", true);
        // 보험구분
        public static UBColumnInfo UDEPT = new UBColumnInfo("UDEPT", "System.String", true);
        // 병동
        public static UBColumnInfo WARDNO = new UBColumnInfo("WARDNO", "System.String", true);
        // 병실
        public static UBColumnInfo ROOMNO = new UBColumnInfo("ROOMNO", "System.String", true);
    }
}
