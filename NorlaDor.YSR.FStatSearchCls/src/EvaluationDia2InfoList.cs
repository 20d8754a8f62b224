/*
 * Builds the schema of a data table named Dia2Info for a statistics grid and attaches it to a
 * caller's DataSet. The constructor stores the search condition and INI path, creates and
 * registers the table, and then lays out its columns from the ThreeGrid section of that INI file,
 * keyed by the condition's StatId. Nine static column descriptors in three groups, each group with
 * its own year-month column, serve both as the names the INI value is matched against and as the
 * default layout. SetColsCaption works on the built table and maps each column that is present to
 * its display caption.
 */
using System;
using System.Data;
using System.Windows.Forms;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    public class EvaluationDia2InfoList : UBDataTableInfo
    {
        public static string TableName = "Dia2Info";

        /// <summary>
        /// Each descriptor pairs a column name with a type name that SetColInfo resolves through
        /// Type.GetType. YYMM1 is typed as string while YYMM2 and YYMM3 are Int32, so the three
        /// year-month columns hold different types.
        /// </summary>
        public static UBColumnInfo YYMM1 = new UBColumnInfo("YYMM1", "System.String", true);
        public static UBColumnInfo PACNT = new UBColumnInfo("PACNT", "System.Int32", true);

        public static UBColumnInfo YYMM2 = new UBColumnInfo("YYMM2", "System.Int32", true);
        public static UBColumnInfo DISCODE = new UBColumnInfo("DISCODE", "System.String", true);
        public static UBColumnInfo DISNAME = new UBColumnInfo("DISNAME", "System.String", true);
        public static UBColumnInfo DISCNT = new UBColumnInfo("DISCNT", "System.Int32", true);

        public static UBColumnInfo YYMM3 = new UBColumnInfo("YYMM3", "System.Int32", true);
        public static UBColumnInfo TRNAME = new UBColumnInfo("TRNAME", "System.String", true);
        public static UBColumnInfo TRCNT = new UBColumnInfo("TRCNT", "System.Int32", true);

        /// <summary>
        /// Supplies the StatId that selects which INI key drives the column layout.
        /// </summary>
        private YSRStatSearchCondi m_Condi;
        private string m_IniFile = string.Empty;

        public EvaluationDia2InfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string _IniFile)
        {
            m_Condi = aCondi;
            this.m_IniFile = _IniFile;

            // With a null DataSet no table is created and SetColInfo is not run.
            if (aDataSet != null)
            {
                m_DataTable = new DataTable(EvaluationDia2InfoList.TableName);
                // Registers the table under the name Dia2Info, so adding a second instance to the
                // same DataSet makes Tables.Add throw a DuplicateNameException.
                aDataSet.Tables.Add(m_DataTable);

                if (m_DataTable != null)
                {
                    this.SetColInfo();
                }
            }
        }

        private void SetColInfo()
        {
            System.Text.StringBuilder lpReturnedString = new System.Text.StringBuilder(512);

            string szPOSITION = string.Empty;
            string semiStr = string.Empty;
            int iFirstSpace = -1;
            bool blFound = false;


            // Reads up to the 512-character buffer from key <StatId>_POSITION, for example
            // 7_POSITION when StatId is 7. A missing key returns the empty default, which leads to
            // the full default layout below.
            CiniMgr.GetPrivateProfileString("ThreeGrid", m_Condi.StatId.ToString() + "_POSITION", "", lpReturnedString, 512, this.m_IniFile);
            szPOSITION = lpReturnedString.ToString();

            // Consumes the value one space-separated token per pass. For example, "YYMM2  DISCODE
            // DISCNT" yields YYMM2, then DISCODE (Trim drops the doubled space), then DISCNT, and
            // the loop stops when the remainder is empty.
            while (szPOSITION != "")
            {
                iFirstSpace = szPOSITION.IndexOf(" ", 0, szPOSITION.Length);
                if (iFirstSpace != -1)
                {
                    semiStr = szPOSITION.Substring(0, iFirstSpace);
                    szPOSITION = szPOSITION.Remove(0, iFirstSpace).Trim();
                }
                else
                {
                    semiStr = szPOSITION;
                    szPOSITION = "";
                }
                // Matching is exact and case-sensitive, and tokens that match no descriptor are
                // ignored. Columns appear in INI order rather than declaration order, and a name
                // listed twice makes Columns.Add throw a DuplicateNameException.
                if (EvaluationDia2InfoList.YYMM1.ColumnName == semiStr)					//YYMM
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.YYMM1.ColumnName, Type.GetType(EvaluationDia2InfoList.YYMM1.DataType));
                else if (EvaluationDia2InfoList.PACNT.ColumnName == semiStr)			//PACNT
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.PACNT.ColumnName, Type.GetType(EvaluationDia2InfoList.PACNT.DataType));

                else if (EvaluationDia2InfoList.YYMM2.ColumnName == semiStr)			//YYMM
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.YYMM2.ColumnName, Type.GetType(EvaluationDia2InfoList.YYMM2.DataType));
                else if (EvaluationDia2InfoList.DISCODE.ColumnName == semiStr)	//DISCODE
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.DISCODE.ColumnName, Type.GetType(EvaluationDia2InfoList.DISCODE.DataType));
                else if (EvaluationDia2InfoList.DISNAME.ColumnName == semiStr)	//DISNAME
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.DISNAME.ColumnName, Type.GetType(EvaluationDia2InfoList.DISNAME.DataType));
                else if (EvaluationDia2InfoList.DISCNT.ColumnName == semiStr)	//DISCNT
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.DISCNT.ColumnName, Type.GetType(EvaluationDia2InfoList.DISCNT.DataType));

                else if (EvaluationDia2InfoList.YYMM3.ColumnName == semiStr)			//YYMM
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.YYMM3.ColumnName, Type.GetType(EvaluationDia2InfoList.YYMM3.DataType));
                else if (EvaluationDia2InfoList.TRNAME.ColumnName == semiStr)	//TRNAME
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.TRNAME.ColumnName, Type.GetType(EvaluationDia2InfoList.TRNAME.DataType));
                else if (EvaluationDia2InfoList.TRCNT.ColumnName == semiStr)	//TRCNT
                    m_DataTable.Columns.Add(EvaluationDia2InfoList.TRCNT.ColumnName, Type.GetType(EvaluationDia2InfoList.TRCNT.DataType));
                // This flag is set after every token, matched or not, so any non-empty INI value
                // skips the default layout even if it adds no columns.
                blFound = true;
            }

            // The default layout adds all nine columns in declaration order.
            if (!blFound)
            {
                m_DataTable.Columns.Add(EvaluationDia2InfoList.YYMM1.ColumnName, Type.GetType(EvaluationDia2InfoList.YYMM1.DataType));
                m_DataTable.Columns.Add(EvaluationDia2InfoList.PACNT.ColumnName, Type.GetType(EvaluationDia2InfoList.PACNT.DataType));

                m_DataTable.Columns.Add(EvaluationDia2InfoList.YYMM2.ColumnName, Type.GetType(EvaluationDia2InfoList.YYMM2.DataType));
                m_DataTable.Columns.Add(EvaluationDia2InfoList.DISCODE.ColumnName, Type.GetType(EvaluationDia2InfoList.DISCODE.DataType));
                m_DataTable.Columns.Add(EvaluationDia2InfoList.DISNAME.ColumnName, Type.GetType(EvaluationDia2InfoList.DISNAME.DataType));
                m_DataTable.Columns.Add(EvaluationDia2InfoList.DISCNT.ColumnName, Type.GetType(EvaluationDia2InfoList.DISCNT.DataType));

                m_DataTable.Columns.Add(EvaluationDia2InfoList.YYMM3.ColumnName, Type.GetType(EvaluationDia2InfoList.YYMM3.DataType));
                m_DataTable.Columns.Add(EvaluationDia2InfoList.TRNAME.ColumnName, Type.GetType(EvaluationDia2InfoList.TRNAME.DataType));
                m_DataTable.Columns.Add(EvaluationDia2InfoList.TRCNT.ColumnName, Type.GetType(EvaluationDia2InfoList.TRCNT.DataType));
            }
        }

        /// <summary>
        /// Columns not among the nine get an empty caption instead of keeping the default caption,
        /// which is the column name.
        /// </summary>
        public override void SetColsCaption()
        {
            // Walks only the columns actually present, so the captions follow whatever layout
            // SetColInfo chose.
            for (int i = 0; i < m_DataTable.Columns.Count; i++)
            {
                DataColumn dc = m_DataTable.Columns[i];

                // The three year-month columns share one caption, so in a grid they are told apart
                // only by position.
                if (dc.ColumnName == EvaluationDia2InfoList.YYMM1.ColumnName)
                    dc.Caption = "청구년월";
                else if (dc.ColumnName == EvaluationDia2InfoList.PACNT.ColumnName)
                    dc.Caption = "대상환자수";

                else if (dc.ColumnName == EvaluationDia2InfoList.YYMM2.ColumnName)
                    dc.Caption = "청구년월";
                else if (dc.ColumnName == EvaluationDia2InfoList.DISCODE.ColumnName)
                    dc.Caption = "상병코드";
                else if (dc.ColumnName == EvaluationDia2InfoList.DISNAME.ColumnName)
                    dc.Caption = "상병명칭";
                else if (dc.ColumnName == EvaluationDia2InfoList.DISCNT.ColumnName)
                    dc.Caption = "발생상병건수";

                else if (dc.ColumnName == EvaluationDia2InfoList.YYMM3.ColumnName)
                    dc.Caption = "청구년월";
                else if (dc.ColumnName == EvaluationDia2InfoList.TRNAME.ColumnName)
                    dc.Caption = "이뇨제명칭";
                else if (dc.ColumnName == EvaluationDia2InfoList.TRCNT.ColumnName)
                    dc.Caption = "발생건수";

                else
                    dc.Caption = "";
            }
        }

    }
}
