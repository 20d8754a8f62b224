/*
 * Builds and labels the CheckupInfo DataTable that holds the rows for a two-grid checkup
 * statistics view, with Grid1 columns and Grid2 detail columns sharing one table. The constructor
 * creates the table inside a DataSet that the caller supplies and calls SetColInfo straight away.
 * SetColInfo reads a space-separated list of column names for the current statistic id from an ini
 * file and adds only the listed columns, in the listed order. When that list is empty, it adds all
 * 39 columns instead. The static UBColumnInfo descriptors are where both SetColInfo and
 * SetColsCaption get their column names and type names, so a descriptor handled in one method must
 * also be handled in the other. SetColsCaption labels only the columns that already exist, so it
 * has to run after the constructor has built them.
 */
using System;
using System.Data;
using System.Text;

using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Fills the m_DataTable field inherited from UBDataTableInfo and never returns it itself.
    /// Callers reach the table through the base type or through the DataSet it was added to.
    /// </summary>
    internal class CheckupInfoList : UBDataTableInfo
    {
        /// <summary>
        /// Name given to the new DataTable, and so its key inside the DataSet. This is a mutable
        /// public static, so changing it affects every instance created afterwards. Building two
        /// instances on one DataSet under the same name makes Tables.Add throw a
        /// DuplicateNameException.
        /// </summary>
        public static string TableName = "CheckupInfo";

        /// <summary>
        /// Grid1 columns. Each descriptor pairs a column name from the shared constants with a type
        /// name string. SetColInfo turns that string into a System.Type with Type.GetType, so the
        /// string must be a fully qualified name that resolves without naming an assembly, as the
        /// core System types used here do.
        /// </summary>
        public static UBColumnInfo CheckupDate = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.CheckupDate, "System.String", true);
        public static UBColumnInfo WorkPlaceAreaType = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.WorkPlaceAreaType, "System.String", true);
        /// <summary>
        /// The columns from NumberOfCheckup through CervicalCancer hold whole counts, so they are
        /// Int32.
        /// </summary>
        public static UBColumnInfo NumberOfCheckup = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.NumberOfCheckup, "System.Int32", true);
        public static UBColumnInfo CheckupTotal = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.CheckupTotal, "System.Int32", true);
        public static UBColumnInfo GeneralFirst = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.GeneralFirst, "System.Int32", true);
        public static UBColumnInfo GeneralSecond = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.GeneralSecond, "System.Int32", true);
        public static UBColumnInfo StomachCancer = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.StomachCancer, "System.Int32", true);
        public static UBColumnInfo OccultBlood = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.OccultBlood, "System.Int32", true);
        public static UBColumnInfo Colonoscopy = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.Colonoscopy, "System.Int32", true);
        public static UBColumnInfo LiverCancerFirst = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.LiverCancerFirst, "System.Int32", true);
        public static UBColumnInfo LiverCancerSecond = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.LiverCancerSecond, "System.Int32", true);
        public static UBColumnInfo BreastCancer = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.BreastCancer, "System.Int32", true);
        public static UBColumnInfo CervicalCancer = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.CervicalCancer, "System.Int32", true);
        /// <summary>
        /// The three amount columns are Decimal rather than a floating type, so stored sums keep
        /// exact decimal values.
        /// </summary>
        public static UBColumnInfo CheckupTotalPrice = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.CheckupTotalPrice, "System.Decimal", true);
        public static UBColumnInfo TotJinryoBi = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.TotJinryoBi, "System.Decimal", true);
        public static UBColumnInfo BoninBudam = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid1.BoninBudam, "System.Decimal", true);

        /// <summary>
        /// Grid2 detail columns follow. They carry the detail query's own names (CHECKUPDATE2, CNO, …),
        /// distinct from their Grid1 counterparts.
        /// </summary>
        public static UBColumnInfo RowNumber = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.RowNumber, "System.Int32", true);
        /// <summary>
        /// Each Sub field is the Grid2 copy of a Grid1 field, where one exists, and keeps the same
        /// type name. For example, CheckupDateSub is a String like CheckupDate. Grid2 adds
        /// identifying fields such as the patient and doctor columns, which have no Grid1 match.
        /// </summary>
        public static UBColumnInfo CheckupDateSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupDate, "System.String", true);
        public static UBColumnInfo PatientNumberSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientNumber, "System.String", true);
        public static UBColumnInfo PatientNameSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.PatientName, "System.String", true);
        public static UBColumnInfo RegistrationNumberSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.RegistrationNumber, "System.String", true);
        public static UBColumnInfo MobilePhoneNumberSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.MobilePhoneNumber, "System.String", true);
        public static UBColumnInfo DoctorNameSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.DoctorName, "System.String", true);
        public static UBColumnInfo WorkPlaceAreaTypeSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.WorkPlaceAreaType, "System.String", true);
        public static UBColumnInfo CheckupStatusSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupStatus, "System.String", true);
        public static UBColumnInfo NoticeDateSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeDate, "System.String", true);
        public static UBColumnInfo NoticeTypeSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.NoticeType, "System.String", true);

        /// <summary>
        /// The detail grid repeats the per-examination counts and amounts with the same types as
        /// their Grid1 counterparts: Int32 for counts and Decimal for the three amounts.
        /// </summary>
        public static UBColumnInfo GeneralFirstSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralFirst, "System.Int32", true);
        public static UBColumnInfo GeneralSecondSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.GeneralSecond, "System.Int32", true);
        public static UBColumnInfo StomachCancerSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.StomachCancer, "System.Int32", true);
        public static UBColumnInfo OccultBloodSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.OccultBlood, "System.Int32", true);
        public static UBColumnInfo ColonoscopySub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.Colonoscopy, "System.Int32", true);
        public static UBColumnInfo LiverCancerFirstSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerFirst, "System.Int32", true);
        public static UBColumnInfo LiverCancerSecondSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.LiverCancerSecond, "System.Int32", true);
        public static UBColumnInfo BreastCancerSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.BreastCancer, "System.Int32", true);
        public static UBColumnInfo CervicalCancerSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.CervicalCancer, "System.Int32", true);
        public static UBColumnInfo CheckupTotalPriceSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.CheckupTotalPrice, "System.Decimal", true);
        public static UBColumnInfo TotJinryoBiSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.TotJinryoBi, "System.Decimal", true);
        public static UBColumnInfo BoninBudamSub = new UBColumnInfo(global::YSRComClass.Constants.CheckupConstants.CheckupInfo.ColumnName.Grid2.BoninBudam, "System.Decimal", true);

        /// <summary>
        /// Search condition from the caller. Only its StatId is read here, to pick the ini key that
        /// holds the column layout.
        /// </summary>
        private NorlaDor.YSR.YSRComClass.YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Path of the ini file, passed unchanged to the profile read in SetColInfo.
        /// </summary>
        private string m_IniFile = string.Empty;

        /// <summary>
        /// Both fields are stored before the null check, so the object keeps its condition and ini
        /// path even when it builds no table.
        /// </summary>
        public CheckupInfoList(System.Data.DataSet aDataSet, YSRComClass.YSRStatSearchCondi aCondi, string _IniFile)
        {            
            m_Condi = aCondi;
            m_IniFile = _IniFile;

            // With no DataSet there is nowhere to register the table, so construction stops here.
            // It creates no table and no columns, and the layout is never read.
            if (aDataSet == null) {
                return;
            }

            // The table must exist before SetColInfo runs, because that method adds columns to
            // m_DataTable directly.
            m_DataTable = new DataTable(TableName);
            // A table may be added to the DataSet before it has columns. Registering it here means
            // the columns added below are already visible through the DataSet.
            aDataSet.Tables.Add(m_DataTable);
            if (m_DataTable != null) {
                // The column layout is fixed at construction. A later change to the ini file or to
                // m_Condi.StatId does not affect an instance that already exists.
                SetColInfo();
            }
        }

        /// <summary>
        /// Builds the column set from the ini layout string, or the full default set when that
        /// string is empty. Columns are appended in the order their names appear, so the ini string
        /// decides both which columns exist and their ordinal positions in the table.
        /// </summary>
        private void SetColInfo()
        {
            // Receives the profile value. The 1024 is both the starting capacity and the size
            // passed to the read, which caps how long a layout string can be.
            StringBuilder sb = new StringBuilder(1024);
            string sColInfo, sColName;
            // Records whether the parsing loop ran at least once. It decides between keeping the
            // parsed layout and falling back to the default one.
            bool blnDummy = false;

            // The key is the statistic id followed by _POSITION, in section TwoGrid. For a StatId
            // whose ToString() gives 12, the key is 12_POSITION. The empty default is passed for
            // the case where the key is absent.
            CiniMgr.GetPrivateProfileString("TwoGrid", m_Condi.StatId.ToString() + "_POSITION", "", sb, 1024, m_IniFile);
            sColInfo = sb.ToString();

            // Takes one space-delimited name per pass until nothing is left. Example: the value "A
            // B  C" yields A, then B, then C. Trim removes the doubled space before C, and
            // sColInfo is empty after C.
            while (sColInfo != "") {
                // Only the space character separates names, and the ordinal search ignores culture
                // rules. A tab or comma stays inside a name and makes that name match no
                // descriptor.
                int nPos = sColInfo.IndexOf(" ", 0, sColInfo.Length, StringComparison.Ordinal);
                if (nPos != -1) {
                    sColName = sColInfo.Substring(0, nPos);
                    // Remove drops the name but keeps the space at nPos. Trim then strips that
                    // space and any extra whitespace at both ends before the next pass.
                    sColInfo = sColInfo.Remove(0, nPos).Trim();
                } else {
                    // Handles the last name in the list, or the only one. Clearing sColInfo ends
                    // the loop after this pass.
                    sColName = sColInfo;
                    sColInfo = "";
                }

                // Compares the name exactly and case-sensitively against each descriptor in turn,
                // and the first match wins, so Grid1 names are tested before Grid2 names. A name
                // that matches nothing is skipped without an error. Listing the same name twice
                // makes Columns.Add throw a DuplicateNameException, because column names within a
                // table must be unique.
                if (CheckupDate.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CheckupDate.ColumnName, Type.GetType(CheckupDate.DataType));
                } else if (WorkPlaceAreaType.ColumnName == sColName) {
                    m_DataTable.Columns.Add(WorkPlaceAreaType.ColumnName, Type.GetType(WorkPlaceAreaType.DataType));
                } else if (NumberOfCheckup.ColumnName == sColName) {
                    m_DataTable.Columns.Add(NumberOfCheckup.ColumnName, Type.GetType(NumberOfCheckup.DataType));
                } else if (CheckupTotal.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CheckupTotal.ColumnName, Type.GetType(CheckupTotal.DataType));
                }  else if (GeneralFirst.ColumnName == sColName) {
                    m_DataTable.Columns.Add(GeneralFirst.ColumnName, Type.GetType(GeneralFirst.DataType));
                } else if (GeneralSecond.ColumnName == sColName) {
                    m_DataTable.Columns.Add(GeneralSecond.ColumnName, Type.GetType(GeneralSecond.DataType));
                } else if (StomachCancer.ColumnName == sColName) {
                    m_DataTable.Columns.Add(StomachCancer.ColumnName, Type.GetType(StomachCancer.DataType));
                } else if (OccultBlood.ColumnName == sColName) {
                    m_DataTable.Columns.Add(OccultBlood.ColumnName, Type.GetType(OccultBlood.DataType));
                } else if (Colonoscopy.ColumnName == sColName) {
                    m_DataTable.Columns.Add(Colonoscopy.ColumnName, Type.GetType(Colonoscopy.DataType));
                } else if (LiverCancerFirst.ColumnName == sColName) {
                    m_DataTable.Columns.Add(LiverCancerFirst.ColumnName, Type.GetType(LiverCancerFirst.DataType));
                } else if (LiverCancerSecond.ColumnName == sColName) {
                    m_DataTable.Columns.Add(LiverCancerSecond.ColumnName, Type.GetType(LiverCancerSecond.DataType));
                } else if (BreastCancer.ColumnName == sColName) {
                    m_DataTable.Columns.Add(BreastCancer.ColumnName, Type.GetType(BreastCancer.DataType));
                } else if (CervicalCancer.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CervicalCancer.ColumnName, Type.GetType(CervicalCancer.DataType));
                } else if (CheckupTotalPrice.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CheckupTotalPrice.ColumnName, Type.GetType(CheckupTotalPrice.DataType));
                } else if (TotJinryoBi.ColumnName == sColName) {
                    m_DataTable.Columns.Add(TotJinryoBi.ColumnName, Type.GetType(TotJinryoBi.DataType));
                } else if (BoninBudam.ColumnName == sColName) {
                    m_DataTable.Columns.Add(BoninBudam.ColumnName, Type.GetType(BoninBudam.DataType));

                } else if (RowNumber.ColumnName == sColName) {
                    m_DataTable.Columns.Add(RowNumber.ColumnName, Type.GetType(RowNumber.DataType));
                } else if (CheckupDateSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CheckupDateSub.ColumnName, Type.GetType(CheckupDateSub.DataType));
                } else if (PatientNumberSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(PatientNumberSub.ColumnName, Type.GetType(PatientNumberSub.DataType));
                } else if (PatientNameSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(PatientNameSub.ColumnName, Type.GetType(PatientNameSub.DataType));
                } else if (RegistrationNumberSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(RegistrationNumberSub.ColumnName, Type.GetType(RegistrationNumberSub.DataType));
                } else if (MobilePhoneNumberSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(MobilePhoneNumberSub.ColumnName, Type.GetType(MobilePhoneNumberSub.DataType));
                } else if (DoctorNameSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(DoctorNameSub.ColumnName, Type.GetType(DoctorNameSub.DataType));
                } else if (WorkPlaceAreaTypeSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(WorkPlaceAreaTypeSub.ColumnName, Type.GetType(WorkPlaceAreaTypeSub.DataType));
                } else if (CheckupStatusSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CheckupStatusSub.ColumnName, Type.GetType(CheckupStatusSub.DataType));
                } else if (NoticeDateSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(NoticeDateSub.ColumnName, Type.GetType(NoticeDateSub.DataType));
                } else if (NoticeTypeSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(NoticeTypeSub.ColumnName, Type.GetType(NoticeTypeSub.DataType));
                } else if (GeneralFirstSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(GeneralFirstSub.ColumnName, Type.GetType(GeneralFirstSub.DataType));
                } else if (GeneralSecondSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(GeneralSecondSub.ColumnName, Type.GetType(GeneralSecondSub.DataType));
                } else if (StomachCancerSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(StomachCancerSub.ColumnName, Type.GetType(StomachCancerSub.DataType));
                } else if (OccultBloodSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(OccultBloodSub.ColumnName, Type.GetType(OccultBloodSub.DataType));
                } else if (ColonoscopySub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(ColonoscopySub.ColumnName, Type.GetType(ColonoscopySub.DataType));
                } else if (LiverCancerFirstSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(LiverCancerFirstSub.ColumnName, Type.GetType(LiverCancerFirstSub.DataType));
                } else if (LiverCancerSecondSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(LiverCancerSecondSub.ColumnName, Type.GetType(LiverCancerSecondSub.DataType));
                } else if (BreastCancerSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(BreastCancerSub.ColumnName, Type.GetType(BreastCancerSub.DataType));
                } else if (CervicalCancerSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CervicalCancerSub.ColumnName, Type.GetType(CervicalCancerSub.DataType));
                } else if (CheckupTotalPriceSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(CheckupTotalPriceSub.ColumnName, Type.GetType(CheckupTotalPriceSub.DataType));
                } else if (TotJinryoBiSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(TotJinryoBiSub.ColumnName, Type.GetType(TotJinryoBiSub.DataType));
                } else if (BoninBudamSub.ColumnName == sColName) {
                    m_DataTable.Columns.Add(BoninBudamSub.ColumnName, Type.GetType(BoninBudamSub.DataType));                    
                }

                // Set on every pass, whether or not the token matched. Any non-empty layout string
                // therefore suppresses the default columns, even one whose names all fail to
                // match, which leaves the table with no columns.
                blnDummy = true;
            }

            // ini file 의 이상으로 ColInfo가 지정되지 못한 경우
            if (blnDummy == true) {
                // A layout string was present, so the parsed column set is final and the default
                // block below is skipped.
                return;
            }

            // Default layout: all 16 Grid1 columns in declaration order, then all 23 Grid2
            // columns, 39 in total. A new descriptor needs an entry here, in the parsing chain
            // above and in SetColsCaption, or it will be missing from one of them.
            m_DataTable.Columns.Add(CheckupDate.ColumnName, Type.GetType(CheckupDate.DataType));
            m_DataTable.Columns.Add(WorkPlaceAreaType.ColumnName, Type.GetType(WorkPlaceAreaType.DataType));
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

            // The Grid2 identifying and status columns begin here. In the default layout the Grid1
            // columns hold ordinals 0 to 15, so RowNumber lands at ordinal 16.
            m_DataTable.Columns.Add(RowNumber.ColumnName, Type.GetType(RowNumber.DataType));
            m_DataTable.Columns.Add(CheckupDateSub.ColumnName, Type.GetType(CheckupDateSub.DataType));
            m_DataTable.Columns.Add(PatientNumberSub.ColumnName, Type.GetType(PatientNumberSub.DataType));
            m_DataTable.Columns.Add(PatientNameSub.ColumnName, Type.GetType(PatientNameSub.DataType));
            m_DataTable.Columns.Add(RegistrationNumberSub.ColumnName, Type.GetType(RegistrationNumberSub.DataType));
            m_DataTable.Columns.Add(MobilePhoneNumberSub.ColumnName, Type.GetType(MobilePhoneNumberSub.DataType));
            m_DataTable.Columns.Add(DoctorNameSub.ColumnName, Type.GetType(DoctorNameSub.DataType));
            m_DataTable.Columns.Add(WorkPlaceAreaTypeSub.ColumnName, Type.GetType(WorkPlaceAreaTypeSub.DataType));
            m_DataTable.Columns.Add(CheckupStatusSub.ColumnName, Type.GetType(CheckupStatusSub.DataType));            
            m_DataTable.Columns.Add(NoticeDateSub.ColumnName, Type.GetType(NoticeDateSub.DataType));
            m_DataTable.Columns.Add(NoticeTypeSub.ColumnName, Type.GetType(NoticeTypeSub.DataType));

            // The Grid2 count and amount columns close the table, at ordinals 27 to 38 in the
            // default layout.
            m_DataTable.Columns.Add(GeneralFirstSub.ColumnName, Type.GetType(GeneralFirstSub.DataType));
            m_DataTable.Columns.Add(GeneralSecondSub.ColumnName, Type.GetType(GeneralSecondSub.DataType));
            m_DataTable.Columns.Add(StomachCancerSub.ColumnName, Type.GetType(StomachCancerSub.DataType));
            m_DataTable.Columns.Add(OccultBloodSub.ColumnName, Type.GetType(OccultBloodSub.DataType));
            m_DataTable.Columns.Add(ColonoscopySub.ColumnName, Type.GetType(ColonoscopySub.DataType));
            m_DataTable.Columns.Add(LiverCancerFirstSub.ColumnName, Type.GetType(LiverCancerFirstSub.DataType));
            m_DataTable.Columns.Add(LiverCancerSecondSub.ColumnName, Type.GetType(LiverCancerSecondSub.DataType));
            m_DataTable.Columns.Add(BreastCancerSub.ColumnName, Type.GetType(BreastCancerSub.DataType));
            m_DataTable.Columns.Add(CervicalCancerSub.ColumnName, Type.GetType(CervicalCancerSub.DataType));
            m_DataTable.Columns.Add(CheckupTotalPriceSub.ColumnName, Type.GetType(CheckupTotalPriceSub.DataType));
            m_DataTable.Columns.Add(TotJinryoBiSub.ColumnName, Type.GetType(TotJinryoBiSub.DataType));
            m_DataTable.Columns.Add(BoninBudamSub.ColumnName, Type.GetType(BoninBudamSub.DataType));            
        }

        /// <summary>
        /// Labels every column currently in m_DataTable by matching its name against the
        /// descriptors. It reads the table's actual columns, so it works with any subset or order
        /// that SetColInfo produced. Calling it again just assigns the same captions again.
        /// </summary>
        public override void SetColsCaption()
        {
            // Walks the columns by index and updates each DataColumn in place. No column is added
            // or removed, so the loop bound stays valid throughout.
            for (int i = 0; i < m_DataTable.Columns.Count; i++) {
                DataColumn dcCol = m_DataTable.Columns[i];

                // Matches by column name rather than by position, so the branch order here need
                // not follow the table order. BreastCancer is tested before OccultBlood here,
                // unlike in SetColInfo, and this does not change the result.
                if (dcCol.ColumnName == CheckupDate.ColumnName) {
                    dcCol.Caption = "검진년도";
                } else if (dcCol.ColumnName == WorkPlaceAreaType.ColumnName) {
                    dcCol.Caption = "직역";
                } else if (dcCol.ColumnName == NumberOfCheckup.ColumnName) {
                    dcCol.Caption = "검진인원";
                } else if (dcCol.ColumnName == CheckupTotal.ColumnName) {
                    dcCol.Caption = "검진건수 합계";
                } else if (dcCol.ColumnName == GeneralFirst.ColumnName) {
                    dcCol.Caption = "일반검진";
                } else if (dcCol.ColumnName == GeneralSecond.ColumnName) {
                    dcCol.Caption = "생활습관";
                } else if (dcCol.ColumnName == StomachCancer.ColumnName) {
                    dcCol.Caption = "위암";
                } else if (dcCol.ColumnName == BreastCancer.ColumnName) {
                    dcCol.Caption = "유방암";
                } else if (dcCol.ColumnName == OccultBlood.ColumnName) {
                    dcCol.Caption = "대장암(분변)";
                } else if (dcCol.ColumnName == Colonoscopy.ColumnName) {
                    dcCol.Caption = "대장암(내시경)";
                } else if (dcCol.ColumnName == LiverCancerFirst.ColumnName) {
                    dcCol.Caption = "간암(상반기)";
                } else if (dcCol.ColumnName == LiverCancerSecond.ColumnName) {
                    dcCol.Caption = "간암(하반기)";
                } else if (dcCol.ColumnName == CervicalCancer.ColumnName) {
                    dcCol.Caption = "자궁경부암";
                } else if (dcCol.ColumnName == CheckupTotalPrice.ColumnName) {
                    dcCol.Caption = "검진금액 합계";
                } else if (dcCol.ColumnName == TotJinryoBi.ColumnName) {
                    dcCol.Caption = "검진청구액";
                } else if (dcCol.ColumnName == BoninBudam.ColumnName) {
                    dcCol.Caption = "검진본인부담금";

                } else if (dcCol.ColumnName == RowNumber.ColumnName) {
                    dcCol.Caption = "순번";
                } else if (dcCol.ColumnName == CheckupDateSub.ColumnName) {
                    dcCol.Caption = "검진일자";
                } else if (dcCol.ColumnName == PatientNumberSub.ColumnName) {
                    dcCol.Caption = "차트번호";
                } else if (dcCol.ColumnName == PatientNameSub.ColumnName) {
                    dcCol.Caption = "수진자명";
                } else if (dcCol.ColumnName == RegistrationNumberSub.ColumnName) {
                    dcCol.Caption = "주민번호";
                } else if (dcCol.ColumnName == MobilePhoneNumberSub.ColumnName) {
                    dcCol.Caption = "핸드폰";
                } else if (dcCol.ColumnName == DoctorNameSub.ColumnName) {
                    dcCol.Caption = "진료의";
                } else if (dcCol.ColumnName == WorkPlaceAreaTypeSub.ColumnName) {
                    // This caption repeats the one given to the Grid1 WorkPlaceAreaType column.
                    // DataColumn captions need not be unique within a table, so the repeat is
                    // allowed.
                    dcCol.Caption = "직역";
                } else if (dcCol.ColumnName == CheckupStatusSub.ColumnName) {
                    dcCol.Caption = "진행상태";
                } else if (dcCol.ColumnName == NoticeDateSub.ColumnName) {
                    dcCol.Caption = "통보일자";
                } else if (dcCol.ColumnName == NoticeTypeSub.ColumnName) {
                    dcCol.Caption = "통보방법";
                } else if (dcCol.ColumnName == GeneralFirstSub.ColumnName) {
                    // Grid2 count and amount columns reuse the Grid1 wording. A column and its
                    // detail copy therefore show the same heading, even though their column names
                    // differ.
                    dcCol.Caption = "일반검진";
                } else if (dcCol.ColumnName == GeneralSecondSub.ColumnName) {
                    dcCol.Caption = "생활습관";
                } else if (dcCol.ColumnName == StomachCancerSub.ColumnName) {
                    dcCol.Caption = "위암";
                } else if (dcCol.ColumnName == BreastCancerSub.ColumnName) {
                    dcCol.Caption = "유방암";
                } else if (dcCol.ColumnName == OccultBloodSub.ColumnName) {
                    dcCol.Caption = "대장암(분변)";
                } else if (dcCol.ColumnName == ColonoscopySub.ColumnName) {
                    dcCol.Caption = "대장암(내시경)";
                } else if (dcCol.ColumnName == LiverCancerFirstSub.ColumnName) {
                    dcCol.Caption = "간암(상반기)";
                } else if (dcCol.ColumnName == LiverCancerSecondSub.ColumnName) {
                    dcCol.Caption = "간암(하반기)";
                } else if (dcCol.ColumnName == CervicalCancerSub.ColumnName) {
                    dcCol.Caption = "자궁경부암";
                } else if (dcCol.ColumnName == CheckupTotalPriceSub.ColumnName) {
                    dcCol.Caption = "검진금액 합계";
                } else if (dcCol.ColumnName == TotJinryoBiSub.ColumnName) {
                    dcCol.Caption = "검진청구액";
                } else if (dcCol.ColumnName == BoninBudamSub.ColumnName) {
                    dcCol.Caption = "검진본인부담금";
                } else {
                    // A column whose name matches no descriptor gets an empty caption. This
                    // replaces any caption it had before.
                    dcCol.Caption = "";
                }
            }
        }
    }
}
