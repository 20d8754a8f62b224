/*
 * Builds the column layout and captions of a DataTable named CheckupPeriodInfo that is added to a
 * DataSet the caller passes in. The constructor keeps the search condition and ini path, creates
 * the table and calls SetColInfo. SetColInfo reads a space-separated column order for the current
 * statistic from the ini file and adds only the names it recognizes, in that order, or all fifteen
 * defined columns when the entry yields nothing. SetColsCaption later walks whatever columns exist
 * and gives each a Korean caption. Both steps match on the static column descriptors, so a name
 * must agree in the ini entry, the descriptors and the caption chain.
 */
using System;
using System.Data;
using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
/// <summary>
/// Fills the inherited m_DataTable; which columns exist depends on the ini entry read at
/// construction time.
/// </summary>
public class CheckupPeriodInfoList:UBDataTableInfo
{

    /// <summary>
    /// Public and not readonly, so assigning it changes the name only for tables created
    /// afterwards.
    /// </summary>
    public static string TableName="CheckupPeriodInfo";

    /// <summary>
    /// Each descriptor pairs a name from the shared constants with a type name that SetColInfo
    /// passes to Type.GetType; System.String, System.Int32 and System.Decimal are core-library
    /// types, so they resolve without an assembly-qualified name.
    /// </summary>
    public static UBColumnInfo CheckupDate = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupDate, "System.String", true);
    public static UBColumnInfo NumberOfCheckup = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.NumberOfCheckup, "System.Int32", true);
    public static UBColumnInfo CheckupTotal = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupTotal, "System.Int32", true);
    public static UBColumnInfo GeneralFirst = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.GenaralFirst, "System.Int32", true);
    public static UBColumnInfo GeneralSecond = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.GeneralSecond, "System.Int32", true);
    public static UBColumnInfo StomachCancer = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.StomachCancer, "System.Int32", true);
    public static UBColumnInfo OccultBlood = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.OccultBlood, "System.Int32", true);
    public static UBColumnInfo Colonoscopy = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.Colonoscopy, "System.Int32", true);
    public static UBColumnInfo LiverCancerFirst = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.LiverCancerFirst, "System.Int32", true);
    public static UBColumnInfo LiverCancerSecond = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.LiverCancerSecond, "System.Int32", true);
    public static UBColumnInfo BreastCancer = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.BreastCancer, "System.Int32", true);
    public static UBColumnInfo CervicalCancer = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.CervicalCancer, "System.Int32", true);
    /// <summary>
    /// The three amount columns use decimal, while the count columns above use Int32.
    /// </summary>
    public static UBColumnInfo CheckupTotalPrice = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.CheckupTotalPrice, "System.Decimal", true);
    public static UBColumnInfo TotJinryoBi = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.TotJinryoBi, "System.Decimal", true);
    public static UBColumnInfo BoninBudam = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupPeriodInfo.ColumnName.BoninBudam, "System.Decimal", true);

    /// <summary>
    /// Only StatId is read here, to build the ini key; it must be non-null whenever a DataSet is
    /// passed, or SetColInfo fails on it.
    /// </summary>
    private readonly YSRStatSearchCondi _mCondi;
    private readonly string _mIniFile;

    public CheckupPeriodInfoList(DataSet aDataSet, YSRStatSearchCondi aCondi, string iniFile)
    {
        _mCondi = aCondi;
        _mIniFile = iniFile;
        // With a null DataSet, no table is created or added and no columns are defined; only the
        // two fields are stored.
        if (aDataSet == null) return;

        m_DataTable = new DataTable(TableName);
        // DataTableCollection.Add throws DuplicateNameException if the set already holds a table
        // with this name, so one DataSet can host only one such list.
        aDataSet.Tables.Add(m_DataTable);
            
        if(m_DataTable !=null) {
            SetColInfo();
        }
    }

    private void SetColInfo()
    {
        // The key is StatId followed by _POSITION in section OneGrid; for a StatId of S1 it reads
        // S1_POSITION. Since the default passed is empty, an absent key that yields an empty
        // string skips the loop and leads to the full layout below.
        var position = new StringBuilder(512);
        var isExist = false;
        CiniMgr.GetPrivateProfileString("OneGrid", _mCondi.StatId + "_POSITION", "", position,512, _mIniFile);
        var value = position.ToString();
        // Each pass takes one token off the front of value until nothing is left.
        while(value!="")
        {
            // Only the space character separates names; a tab stays inside a token and makes it
            // unmatched.
            var index  = value.IndexOf(" ", 0, value.Length, StringComparison.Ordinal);
            string sub;
            if(index  != -1)
            {
                sub = value.Substring(0,index);
                // Remove keeps the space at the front, and Trim drops it along with any extra
                // spaces. For "A  B C", the first pass yields A and leaves "B C", and the second
                // yields B and leaves "C". A leading space on the first pass gives index 0 and an
                // empty token that matches nothing.
                value = value.Remove(0,index).Trim();
            }
            else
            {
                // The last token has no trailing space, so it takes the rest and ends the loop.
                sub = value;
                value = "";
            }
            // Matching is exact and case-sensitive, and unknown tokens are skipped silently. A
            // name listed twice makes DataColumnCollection.Add throw DuplicateNameException, since
            // the column already exists.
            if(CheckupDate.ColumnName == sub )
            {
                m_DataTable.Columns.Add(CheckupDate.ColumnName, Type.GetType(CheckupDate.DataType));
            }
            else if(NumberOfCheckup.ColumnName == sub )
            {
                m_DataTable.Columns.Add(NumberOfCheckup.ColumnName, Type.GetType(NumberOfCheckup.DataType));
            }
            else if(CheckupTotal.ColumnName == sub )
            {
                m_DataTable.Columns.Add(CheckupTotal.ColumnName, Type.GetType(CheckupTotal.DataType));
            }
            else if(GeneralFirst.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(GeneralFirst.ColumnName, Type.GetType(GeneralFirst.DataType));
            } 
            else if(GeneralSecond.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(GeneralSecond.ColumnName, Type.GetType(GeneralSecond.DataType));
            }
            else if(StomachCancer.ColumnName   == sub )
            {
                m_DataTable.Columns.Add(StomachCancer.ColumnName, Type.GetType(StomachCancer.DataType));
            }
            else if(OccultBlood.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(OccultBlood.ColumnName, Type.GetType(OccultBlood.DataType));
            }
            else if(Colonoscopy.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(Colonoscopy.ColumnName, Type.GetType(Colonoscopy.DataType));
            }
            else if(LiverCancerFirst.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(LiverCancerFirst.ColumnName, Type.GetType(LiverCancerFirst.DataType));
            }
            else if(LiverCancerSecond.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(LiverCancerSecond.ColumnName, Type.GetType(LiverCancerSecond.DataType));
            }
            else if(BreastCancer.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(BreastCancer.ColumnName, Type.GetType(BreastCancer.DataType));
            }
            else if(CervicalCancer.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(CervicalCancer.ColumnName, Type.GetType(CervicalCancer.DataType));
            }
            else if(CheckupTotalPrice.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(CheckupTotalPrice.ColumnName, Type.GetType(CheckupTotalPrice.DataType));
            }
            else if(TotJinryoBi.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(TotJinryoBi.ColumnName, Type.GetType(TotJinryoBi.DataType));
            }
            else if(BoninBudam.ColumnName  == sub )
            {
                m_DataTable.Columns.Add(BoninBudam.ColumnName, Type.GetType(BoninBudam.DataType));
            }
            // Set for every token, matched or not, so an entry holding only unknown names leaves
            // the table with no columns instead of falling back.
            isExist = true;
        }
        // Reached only when the ini value was empty from the start; the columns are then added in
        // declaration order.
        if(isExist ==false)
        {
            m_DataTable.Columns.Add(CheckupDate.ColumnName, Type.GetType(CheckupDate.DataType));
            m_DataTable.Columns.Add(NumberOfCheckup.ColumnName, Type.GetType(NumberOfCheckup.DataType));
            m_DataTable.Columns.Add(CheckupTotal.ColumnName, Type.GetType(CheckupTotal.DataType));
            m_DataTable.Columns.Add(GeneralFirst.ColumnName, Type.GetType(GeneralFirst.DataType));
            m_DataTable.Columns.Add(GeneralSecond.ColumnName, Type.GetType(GeneralSecond.DataType));
            m_DataTable.Columns.Add(StomachCancer.ColumnName, Type.GetType(StomachCancer.DataType));
            m_DataTable.Columns.Add(OccultBlood.ColumnName, Type.GetType(OccultBlood.DataType));
            m_DataTable.Columns.Add(Colonoscopy.ColumnName, Type.GetType(Colonoscopy.DataType));
            m_DataTable.Columns.Add(LiverCancerFirst.ColumnName, Type.GetType(LiverCancerFirst.DataType));
            m_DataTable.Columns.Add(LiverCancerSecond.ColumnName, Type.GetType(LiverCancerSecond.DataType));
            m_DataTable.Columns.Add(BreastCancer.ColumnName, Type.GetType(BreastCancer.DataType));
            m_DataTable.Columns.Add(CervicalCancer.ColumnName, Type.GetType(CervicalCancer.DataType));
            m_DataTable.Columns.Add(CheckupTotalPrice.ColumnName, Type.GetType(CheckupTotalPrice.DataType));
            m_DataTable.Columns.Add(TotJinryoBi.ColumnName, Type.GetType(TotJinryoBi.DataType));
            m_DataTable.Columns.Add(BoninBudam.ColumnName, Type.GetType(BoninBudam.DataType));
        }   
    }

    /// <summary>
    /// Captions are chosen by column name rather than position, so they fit any order or subset
    /// SetColInfo produced. This relies on m_DataTable having been created by the constructor.
    /// </summary>
    public override void SetColsCaption()
    {
        for(int i =0 ; i < m_DataTable.Columns.Count; i++ )
        {
            var col = m_DataTable.Columns[i];
            // Compared against each descriptor in turn; the first match wins, and the chain
            // mirrors the one in SetColInfo.
            if(col.ColumnName == CheckupDate.ColumnName)
            {
                col.Caption = "검진일자";
            }
            else if(col.ColumnName == NumberOfCheckup.ColumnName)
            {
                col.Caption = "검진인원";
            }
            else if(col.ColumnName == CheckupTotal.ColumnName)
            {
                col.Caption = "검진건수";
            }
            else if(col.ColumnName == GeneralFirst.ColumnName)
            {
                col.Caption = "일반검진";
            }
            else if(col.ColumnName == GeneralSecond.ColumnName)
            {
                col.Caption = "생활습관";
            }
            else if(col.ColumnName == StomachCancer.ColumnName)
            {
                col.Caption = "위암";
            }
            else if(col.ColumnName == OccultBlood.ColumnName)
            {
                col.Caption = "대장암(분변)";
            }
            else if(col.ColumnName == Colonoscopy.ColumnName)
            {
                col.Caption = "대장암(내시경)";
            }
            else if(col.ColumnName == LiverCancerFirst.ColumnName)
            {
                col.Caption = "간암(상)";
            }
            else if(col.ColumnName == LiverCancerSecond.ColumnName)
            {
                col.Caption = "간암(하)";
            }
            else if(col.ColumnName == BreastCancer.ColumnName)
            {
                col.Caption = "유방암";
            }
            else if(col.ColumnName == CervicalCancer.ColumnName)
            {
                col.Caption = "자궁경부암";
            }
            else if(col.ColumnName == CheckupTotalPrice.ColumnName)
            {
                col.Caption = "검진금액";
            }
            else if(col.ColumnName == TotJinryoBi.ColumnName)
            {
                col.Caption = "검진청구액";
            }
            else if(col.ColumnName == BoninBudam.ColumnName)
            {
                col.Caption = "검진 본임부담금";
            }
            else{
                // Any column not defined in this class, for example one added to the table
                // elsewhere, gets an empty caption rather than keeping its previous one.
                col.Caption = "";
            }
        }
    }
}
}
