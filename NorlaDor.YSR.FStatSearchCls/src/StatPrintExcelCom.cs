/*
 * Picks one report layout for a statistic and a view level, then hands it to the ubCRpt report
 * runner for Excel export or for printing. The layout is given the query result table, the search
 * conditions and a sub-caption. Both entry points first copy their arguments into static fields.
 * They then switch on the condition's StatId and test the view inside each case, so one call
 * creates at most one layout object. The two switches list the same statistics but differ in a few
 * branches: print takes a printer name from a freshly made ubMPrinter, swaps some captions and
 * layouts, and has one Excel-only view. Each method sets the wait cursor inside try and restores
 * it in finally.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorlaDor.YSR.YSRComClass;
using NorlaDor.YSR.YSRPrint;
using NorlaDorPack.SINAI.Ctrl.ubPrinter;

namespace NorlaDor.YSR.FStatSearchCls
{
    /// <summary>
    /// Maps a statistic id and view level (Main, Sub, Detail) to a report layout, then exports it
    /// to Excel or sends it to the printer. A combination with no matching branch does nothing.
    /// </summary>
    public class StatPrintExcelCom
    {
        ubMPrinter mPrinter = new ubMPrinter(m_Appname);
        /// <summary>
        /// Shared static state: each call to MakeExcel or MakePrint overwrites these fields, so
        /// they only hold the arguments of the latest call.
        /// </summary>
        static DataTable m_DataTable;
        /// <summary>
        /// Holds the view level for the current call. Branches compare it against Main, Sub and
        /// Detail. Apart from one else branch in MakePrint, any other enViewLarge value matches no
        /// branch and nothing is produced.
        /// </summary>
        static enViewLarge m_View;
        /// <summary>
        /// Supplies StatId, which selects the switch case, and the SubCkb and BigubCkb flags, which
        /// choose between plain and extended layouts. Most layout constructors receive this
        /// reference; a few receive aCondi, which is the same object for the whole call.
        /// </summary>
        static YSRStatSearchCondi m_Condi;
        /// <summary>
        /// Caption text passed to the layout constructors. MakePrint replaces it with string.Empty
        /// for two Main layouts, so a caption set by the caller does not reach those two printouts.
        /// </summary>
        static string m_SubCap;

        /// <summary>
        /// Taken from aCondi.UserId at the start of each call and passed unchanged as an argument
        /// to every ubCRpt constructor in both methods.
        /// </summary>
        static string m_UserId;
        /// <summary>
        /// Filled from YSRConnect.YSRLocalIPAddress on every call, not once at load time, so each
        /// report receives the value that property returns when the report is made.
        /// </summary>
        static string m_IpAddr;

        /// <summary>
        /// Passed as the last ubCRpt argument and to the ubMPrinter constructor. Being a static
        /// field with an initializer, it is set before either static method runs and before any
        /// instance field initializer reads it.
        /// </summary>
        static string m_Appname = "FStat.exe";

        /// <summary>
        /// Sets up nothing. Both public methods are static and fill the shared fields themselves,
        /// so callers need no instance of this class.
        /// </summary>
        public StatPrintExcelCom()
        { }


        /// <summary>
        /// Exports the report for aCondi.StatId and aView to Excel. The layouts get an empty
        /// printer name. aCondi must be non-null, because UserId is read from it before the try
        /// block.
        /// </summary>
        public static void MakeExcel(DataTable aDataTable, YSRStatSearchCondi aCondi, enViewLarge aView, string aSubCap)
        {
            // The switch reads StatId through m_Condi rather than aCondi, so this field must be
            // assigned before the try block. From here on both names point at the same object.
            m_Condi = aCondi;
            // Only the reference is stored. Every layout below is handed this same DataTable, and
            // the default case overwrites the field with null when no statistic matches.
            m_DataTable = aDataTable;
            // Each branch compares m_View rather than aView. The two stay equal for the whole call
            // because nothing inside the try block reassigns m_View.
            m_View = aView;
            // Stored as given, null included. Nothing in this method checks or trims the caption
            // before the layouts receive it.
            m_SubCap = aSubCap;

            // The user id and local IP address are passed to every report.
            m_UserId = aCondi.UserId;
            // Read before the try block. An exception from this property therefore leaves the
            // method directly: the wait cursor has not been set yet, and the error dialog in the
            // catch is not shown.
            m_IpAddr = YSRConnect.YSRLocalIPAddress;

            // Layout construction and the export call both sit inside this block. Any exception
            // thrown while building a layout or running ExecuteExcel ends in the generic error
            // dialog below.
            try
            {
                // The wait cursor is set inside try, so finally restores it on every exit path.
                Cursor.Current = Cursors.WaitCursor;

                // Most statistics only handle Main; a Sub or Detail view for them falls through
                // and does nothing.
                switch (m_Condi.StatId)
                {
                    // Handles Main and Sub only. A Detail request for this statistic leaves the
                    // case without creating any report, and the method ends silently after finally
                    // resets the cursor.
                    case enSubject.AgeJsManual:
                        #region 연령대별환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            // This branch and the Sub one pass aCondi where most cases pass
                            // m_Condi; both were set from the same argument, so the layout gets
                            // the same object. Every Excel branch passes string.Empty as the
                            // printer name and true as the fourth argument.
                            ubCRpt Rpt = new ubCRpt(new clsAgeJsMain(m_DataTable, aCondi, m_SubCap), "통계-연령대별환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // ExecuteExcel is the only call made on the report object in this
                            // method. MakePrint builds the same kind of object with a printer name
                            // and calls Excute on it instead.
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            // Same arguments as the Main branch except the Sub layout class and a
                            // longer title, so only those two values change between the views.
                            ubCRpt Rpt = new ubCRpt(new clsAgeJsSub(m_DataTable, aCondi, m_SubCap), "통계-연령대별환자현황-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        // C# forbids control from falling out of a non-empty switch section, so
                        // each case must end in break. Removing one is a compile error, not a
                        // silent fall-through.
                        break;

                    // Main and Sub only, built from aCondi like the age-group case. A Detail view
                    // produces nothing.
                    case enSubject.PsTimeJsManual:
                        #region 시간대별환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            // The Main title has no suffix; the Sub title below appends a
                            // per-visit-date segment, following the same pattern as the age-group
                            // case.
                            ubCRpt Rpt = new ubCRpt(new clsPSTimeJsMain(m_DataTable, aCondi, m_SubCap), "통계-시간대별환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSTimeJsSub(m_DataTable, aCondi, m_SubCap), "통계-시간대별환자현황-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // From here on most layouts receive m_Condi. The handled views are again Main
                    // and Sub.
                    case enSubject.PsJsDateManual:
                        #region 내원일별환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            // The layout receives m_Condi rather than aCondi. Both refer to the
                            // object passed in, so the choice does not change what the layout
                            // sees.
                            ubCRpt Rpt = new ubCRpt(new clsPSJsDateMain(m_DataTable, m_Condi, m_SubCap), "통계-내원일별환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            // The Sub title extends the Main title with a per-visit-date segment,
                            // the same suffix the two cases above use.
                            ubCRpt Rpt = new ubCRpt(new clsPSJsDateSub(m_DataTable, m_Condi, m_SubCap), "통계-내원일별환자현황-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub, same shape as the visit-date case above; only the layout
                    // classes and titles change.
                    case enSubject.PsDayJsManual:
                        #region 요일별환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSDayJsMain(m_DataTable, m_Condi, m_SubCap), "통계-요일별환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSDayJsSub(m_DataTable, m_Condi, m_SubCap), "통계-요일별환자현황-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Single-level statistic: only Main produces an export. Sub or Detail leave
                    // the switch without output.
                    case enSubject.PsIwDateManual:
                        #region 입원환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSIwDate(m_DataTable, m_Condi, m_SubCap), "통계-입원환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // ExecuteExcel is reached only when the view test above passes.
                            // Nothing else in this case can create a report object.
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, like the inpatient case before it. Neither method has a Sub
                    // layout for this statistic.
                    case enSubject.PsTwDateManual:
                        #region 퇴원환자현황(6)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSTwDate(m_DataTable, m_Condi, m_SubCap), "통계-퇴원환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub. The Sub title ends with a per-patient segment rather than the
                    // per-visit-date segment several cases above use.
                    case enSubject.PsSchedManual:
                        #region 예약환자통계(7)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSSchedMain(m_DataTable, m_Condi, m_SubCap), "통계-예약환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            // The Sub layout is a separate class from the Main one, so changes to
                            // the per-patient export go into clsPSSchedSub, not the Main layout.
                            ubCRpt Rpt = new ubCRpt(new clsPSSchedSub(m_DataTable, m_Condi, m_SubCap), "통계-예약환자통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only. This case and the next have separate enum values, layout classes
                    // and titles, so each is exported on its own.
                    case enSubject.PsNewPuHeCenManual:
                        #region 보건소통계(8)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSNewPuHeCen(m_DataTable, m_Condi, m_SubCap), "통계-보건소통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only; an independent statistic from the previous case, with its own
                    // layout class.
                    case enSubject.PsPuHeCenManual:
                        #region 보건소통계2(49)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSPuHeCen(m_DataTable, m_Condi, m_SubCap), "통계-보건소통계2", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // One of the three-level statistics: Main, Sub and Detail each have their own
                    // layout, and each title adds one more segment to the previous one.
                    case enSubject.JrOrderManual:
                        #region 기간별처방통계(9)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJROrderMain(m_DataTable, m_Condi, m_SubCap), "통계-기간별처방통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            // Sub is tested only after Main fails. The else-if chain builds
                            // exactly one of the three layouts for the three handled views.
                            ubCRpt Rpt = new ubCRpt(new clsJROrderSub(m_DataTable, m_Condi, m_SubCap), "통계-기간별처방통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            // Detail is reached only when m_View is neither Main nor Sub. Its
                            // title carries both the per-visit-date and the visiting-patient
                            // segments.
                            ubCRpt Rpt = new ubCRpt(new clsJROrderDetail(m_DataTable, m_Condi, m_SubCap), "통계-기간별처방통계-내원일별-내원환자", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub, both built from aCondi. For the Sub view, the print path uses
                    // a different layout class and title, so Excel and print output for this view
                    // come from different layouts.
                    case enSubject.JrMnameManual:
                        #region 제약사별통계(10)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRMNameMain(m_DataTable, aCondi, m_SubCap), "통계-제약사별통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            // This Sub layout is used for export only. MakePrint builds a
                            // different class for the same view.
                            ubCRpt Rpt = new ubCRpt(new clsJRMNameSub(m_DataTable, aCondi, m_SubCap), "통계-제약사별통계-제약사별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub title names a patient list.
                    case enSubject.JrVacStatManual:
                        #region 예방접종환자통계(11)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRVacStatMain(m_DataTable, m_Condi, m_SubCap), "통계-예방접종환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRVacStatSub(m_DataTable, m_Condi, m_SubCap), "통계-예방접종환자통계-환자목록", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only. A Sub or Detail view of this register exports nothing.
                    case enSubject.JrVacNoteManual:
                        #region 예방접종관리대장
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRVacNoteMain(m_DataTable, m_Condi, m_SubCap), "통계-예방접종관리대장", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, same shape as the previous register case.
                    case enSubject.JrMansungManual:
                        #region 만성질환관리대장(13)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRMansungMain(m_DataTable, m_Condi, m_SubCap), "통계-만성질환관리대장", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub, with a per-visit-date Sub layout.
                    case enSubject.JrSanjungManual:
                        #region 산정특례환자통계
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSanjungMain(m_DataTable, m_Condi, m_SubCap), "통계-산정특례환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSanjungSub(m_DataTable, m_Condi, m_SubCap), "통계-산정특례환자통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub, with a per-visit-date Sub layout, matching the case above.
                    case enSubject.JrSinjangManual:
                        #region 신장투석환자통계
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSinjangMain(m_DataTable, m_Condi, m_SubCap), "통계-신장투석환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSinjangSub(m_DataTable, m_Condi, m_SubCap), "통계-신장투석환자통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Three levels. The Sub title adds an age segment and the Detail title adds a
                    // visiting-patient segment after it.
                    case enSubject.JrDisManual:
                        #region 연령별상병통계(16)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDisMain(m_DataTable, m_Condi, m_SubCap), "통계-연령별상병통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDisSub(m_DataTable, m_Condi, m_SubCap), "통계-연령별상병통계-연령별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDisDetail(m_DataTable, m_Condi, m_SubCap), "통계-연령별상병통계-연령별-내원환자", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Excel handles only Main and Sub here, so a Detail request exports nothing.
                    // MakePrint sends every non-Main view to the Sub layout.
                    case enSubject.JrHyangJungManual:
                        #region 향정약품사용통계(17)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRHyangJungMain(m_DataTable, m_Condi, m_SubCap), "통계-향정약품사용통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRHyangJungSub(m_DataTable, m_Condi, m_SubCap), "통계-향정약품사용통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only. This is one of the cases whose print counterpart replaces the
                    // caption argument.
                    case enSubject.JrMonthGun:
                        #region 월별건당통계(43)
                        if (m_View == enViewLarge.Main)
                        {
                            // Here the layout receives m_SubCap like every other export branch;
                            // only the print path changes this argument.
                            ubCRpt Rpt = new ubCRpt(new clsJRMonthGunMain(m_DataTable, m_Condi, m_SubCap), "통계-월별건당통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, with a single layout and no view below it.
                    case enSubject.IcPaJsDateManual:
                        #region 환자별매출통계(18)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPaJsDateMain(m_DataTable, m_Condi, m_SubCap), "통계-환자별매출통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub layout lists per-patient rows under a per-patient
                    // title.
                    case enSubject.IcPerDayManual:
                        #region 일일수입통계(19)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPerDayMain(m_DataTable, m_Condi, m_SubCap), "통계-일일수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPerDaySub(m_DataTable, m_Condi, m_SubCap), "통계-일일수입통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Only Main is handled, but it has two layouts. A caller that wants the
                    // tax-inclusive version must set SubCkb on the condition before calling.
                    case enSubject.IcPerMonthManual:
                        #region 월간수입통계(20)
                        if (m_View == enViewLarge.Main)
                        {
                            // SubCkb selects the tax-inclusive layout and title.
                            if (m_Condi.SubCkb)
                            {
                                // Example: SubCkb true picks this layout and the title with the
                                // tax-inclusive suffix. BigubCkb is not read in this case.
                                ubCRpt Rpt = new ubCRpt(new clsICPerMonthIncludeTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-월간수입통계-과세포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else
                            {
                                // Reached when SubCkb is false. The title has no suffix and the
                                // plain monthly layout is used.
                                ubCRpt Rpt = new ubCRpt(new clsICPerMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월간수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                        }
                        #endregion
                        break;

                    // Same SubCkb choice as the monthly income case, applied to the daily layouts.
                    case enSubject.IcEachPerDayManual:
                        #region 일별수입통계(21)
                        if (m_View == enViewLarge.Main)
                        {
                            // Only SubCkb decides here. With it false, the plain daily layout
                            // below is used whatever BigubCkb holds.
                            if (m_Condi.SubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerDayIncludeTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-일별수입통계-과세포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerDayMain(m_DataTable, m_Condi, m_SubCap), "통계-일별수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                        }
                        #endregion
                        break;

                    // Same two-way SubCkb choice, applied to the per-month layouts.
                    case enSubject.IcEachPerMonthManual:
                        #region 월별수입통계(22)
                        if (m_View == enViewLarge.Main)
                        {
                            if (m_Condi.SubCkb)
                            {
                                // The layout class name is used exactly as declared. A rename of
                                // that class must be matched here and in the print path.
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerMonthIncludeTaxhMain(m_DataTable, m_Condi, m_SubCap), "통계-월별수입통계-과세포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월별수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                        }
                        #endregion
                        break;

                    // Main only. Every view test in this case and the next three compares against
                    // Main alone.
                    case enSubject.IcUdeptSumManual:
                        #region 보험구분별통계(23)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICUdeptSumMain(m_DataTable, m_Condi, m_SubCap), "통계-보험구분별통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.IcItemManual:
                        #region 항목별진료실적통계(24)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICItemMain(m_DataTable, m_Condi, m_SubCap), "통계-항목별진료실적통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.IcTwSumManual:
                        #region 퇴원환자수입통계(25)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICTwSumMain(m_DataTable, m_Condi, m_SubCap), "통계-퇴원환자수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.IcIwSumManual:
                        #region 재원환자수입통계(26)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICIwSumMain(m_DataTable, m_Condi, m_SubCap), "통계-재원환자수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view exports per-patient rows.
                    case enSubject.IcCreditCardManual:
                        #region 신용카드수납통계(27)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCreditCardMain(m_DataTable, m_Condi, m_SubCap), "통계-신용카드수납통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCreditCardSub(m_DataTable, m_Condi, m_SubCap), "통계-신용카드수납통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view exports per-patient rows, as in the card case
                    // above.
                    case enSubject.IcCashReceiptManual:
                        #region 현금영수증발급통계(28)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCashReceiptMain(m_DataTable, m_Condi, m_SubCap), "통계-현금영수증발급통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCashReceiptSub(m_DataTable, m_Condi, m_SubCap), "통계-현금영수증발급통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view exports per-patient rows.
                    case enSubject.IcDongManual:
                        #region 지역별매출통계(29)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICDongMain(m_DataTable, m_Condi, m_SubCap), "통계-지역별매출통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICDongSub(m_DataTable, m_Condi, m_SubCap), "통계-지역별매출통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Example: SubCkb true and BigubCkb false fail the first test and pass the
                    // second, so the Js layout and its title are selected. Both flags false reach
                    // the final else.
                    case enSubject.IcMonthTaxManual:
                        #region 월별세무통계(30)
                        if (m_View == enViewLarge.Main)
                        {
                            // The two flags give four layouts: both set, only SubCkb, only
                            // BigubCkb, or neither (the default layout).
                            if (m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                // The four flag conditions are mutually exclusive, so their order
                                // does not change which layout is chosen. Exactly one of the four
                                // reports is built for a Main view.
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxJsBMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계-자보산재비급여포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else if (m_Condi.SubCkb && !m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxJsMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계-자보산재포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else if (!m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                // Only BigubCkb set: the B layout. Its title carries a single
                                // suffix, unlike the double suffix of the first branch.
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxBMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계-비급여포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else
                            {
                                // Reached only when both flags are false, given the three explicit
                                // tests above.
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                        }
                        #endregion
                        break;

                    // The yearly tax case mirrors the monthly one, branch for branch, with Year
                    // layout classes and titles.
                    case enSubject.IcYearTaxManual:
                        #region 연별세무통계(31)
                        if (m_View == enViewLarge.Main)
                        {
                            // The same four-way flag choice as the monthly tax report.
                            if (m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                // Example: BigubCkb true with SubCkb false skips this test and the
                                // next one, then selects the B layout in the third branch.
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxJsBMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계-자보산재비급여포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else if (m_Condi.SubCkb && !m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxJsMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계-자보산재포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else if (!m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxBMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계-비급여포함", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                            else
                            {
                                // Both flags false: the plain yearly layout with the unsuffixed
                                // title.
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.ExecuteExcel();
                            }
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub title adds a per-insurer segment.
                    case enSubject.IcJaboSumManual:
                        #region 자보수입통계(42)
                        if (m_View == enViewLarge.Main)
                        {
                            // This export passes m_SubCap to the Main layout; the print path
                            // passes an empty caption for the same view.
                            ubCRpt Rpt = new ubCRpt(new clsICJaboMain(m_DataTable, m_Condi, m_SubCap), "통계-자보수입통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICJaboSub(m_DataTable, m_Condi, m_SubCap), "통계-자보수입통계-보험사별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Three levels, written as separate if statements instead of an else-if chain.
                    case enSubject.CgMonthManual:
                        #region 월별청구서(32)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월별청구서", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        // Separate ifs rather than else-if give the same result here, because
                        // m_View matches at most one value.
                        if (m_View == enViewLarge.Sub) // 보험구분별
                        {
                            // The Sub layout groups the claim by insurance type, per its title
                            // suffix.
                            ubCRpt Rpt = new ubCRpt(new clsCGMonthSub(m_DataTable, m_Condi, m_SubCap), "통계-월별청구서-보험구분별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        // Detail gets the per-patient claim layout. A view other than these three
                        // produces nothing here.
                        if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGMonthDetail(m_DataTable, m_Condi, m_SubCap), "통계-월별청구서-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.CgEachMonthManual:
                        #region 월별청구통계(33)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGEachMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월별청구통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view lists per-patient rows.
                    case enSubject.CgDisManual:
                        #region 기간별병명별청구통계(34)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDisMain(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDisSub(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.CgJinryoManual:
                        #region 진료비별청구통계(35)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJinryoMain(m_DataTable, m_Condi, m_SubCap), "통계-진료비별청구통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub title adds a per-prescription segment.
                    case enSubject.CgOrderManual:
                        #region 처방별청구통계(36)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGOrderMain(m_DataTable, m_Condi, m_SubCap), "통계-처방별청구통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGOrderSub(m_DataTable, m_Condi, m_SubCap), "통계-처방별청구통계-처방별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only. This case and the next three each map one enum value to one
                    // report layout.
                    case enSubject.MnDayManual:
                        #region 일일경영보고서(37)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNDayMain(m_DataTable, m_Condi, m_SubCap), "통계-일일경영보고서", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.MnWeekManual:
                        #region 주간경영보고서(38)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNWeekMain(m_DataTable, m_Condi, m_SubCap), "통계-주간경영보고서", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.MnMonthManual:
                        #region 월간경영보고서(39)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월간경영보고서", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.MnYearManual:
                        #region 연간경영보고서(40)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNYearMain(m_DataTable, m_Condi, m_SubCap), "통계-연간경영보고서", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub layout breaks the figures down per visit date.
                    case enSubject.MnWardRateManual:
                        #region 병상가동률(41)
                        if (m_View == enViewLarge.Main)  // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNWardRateMain(m_DataTable, m_Condi, m_SubCap), "통계-병상가동률", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNWardRateSub(m_DataTable, m_Condi, m_SubCap), "통계-병상가동률-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Three levels, with titles that nest per-visit-date and visiting-patient
                    // segments like the prescription case.
                    case enSubject.UsOrderManual:
                        #region 사용자통계(44)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsUSOrderMain(m_DataTable, m_Condi, m_SubCap), "통계-사용자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsUSOrderSub(m_DataTable, m_Condi, m_SubCap), "통계-사용자통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsUSOrderDetail(m_DataTable, m_Condi, m_SubCap), "통계-사용자통계-내원일별-내원환자", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.CgJungAekManual:
                        #region 정율정액통계(45)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJungAekMain(m_DataTable, m_Condi, m_SubCap), "통계-정율정액통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.JrJusaManual:
                        #region 주사제처방률(46)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRJusaMain(m_DataTable, m_Condi, m_SubCap), "통계-주사제처방률", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout, same shape as the previous case.
                    case enSubject.JrHangManual:
                        #region 항생제처방률(47)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRHangMain(m_DataTable, m_Condi, m_SubCap), "통계-항생제처방률", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only. In the print path this case passes an empty printer name, while
                    // the export here matches every other branch.
                    case enSubject.IcGamAekManual:
                        #region 감액환자통계(48)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICGamAekMain(m_DataTable, m_Condi, m_SubCap), "통계-감액환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view lists per-patient rows.
                    case enSubject.PsJsPrescripManual:
                        #region 원외처방전발행통계(51)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSJsPrescripMain(m_DataTable, m_Condi, m_SubCap), "통계-원외처방전발행통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSJsPrescripSub(m_DataTable, m_Condi, m_SubCap), "통계-원외처방전발행통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.CgEachWeekManual:
                        #region 주단위청구통계(50)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGEachWeekMain(m_DataTable, m_Condi, m_SubCap), "통계-주단위청구통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.LifeTurningManual:
                        #region 건강검진대상환자통계(52)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsLifeTurning(m_DataTable, m_Condi, m_SubCap), "통계-건강검진대상환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Three levels. The titles describe by-period, by-date and patient-list views
                    // rather than the visit-date naming used elsewhere.
                    case enSubject.PsAdmGradeManual:
                        #region 입원료차등제통계(53)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSADMGradeMain(m_DataTable, m_Condi, m_SubCap), "통계-입원료차등제통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSADMGradeSub(m_DataTable, m_Condi, m_SubCap), "통계-입원료차등제통계-날짜별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSADMGradeDetail(m_DataTable, m_Condi, m_SubCap), "통계-입원료차등제통계-환자목록", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub, titled by period and by date. Its print counterpart passes an
                    // empty printer name for both views.
                    case enSubject.JrWaitManual:
                        #region 진료대기시간(54)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRWaitMain(m_DataTable, m_Condi, m_SubCap), "통계-진료대기시간-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRWaitSub(m_DataTable, m_Condi, m_SubCap), "통계-진료대기시간-날짜별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view groups rows by DRG.
                    case enSubject.CgDrgManual:
                        #region DRG통계(55)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDRGMain(m_DataTable, m_Condi, m_SubCap), "통계-DRG통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if(m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDRGSub(m_DataTable, m_Condi, m_SubCap), "통계-DRG통계-DRG별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view groups rows by ADRG.
                    case enSubject.PsAdrgManual:
                        #region ADRG통계(56)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSAdrgMain(m_DataTable, m_Condi, m_SubCap), "통계-ADRG통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSAdrgSub(m_DataTable, m_Condi, m_SubCap), "통계-ADRG통계-ADRG별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub title adds a per-insurer segment.
                    case enSubject.CgJbManual:
                        #region 자보청구통계(58)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJBMain(m_DataTable, m_Condi, m_SubCap), "통계-자보통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJBSub(m_DataTable, m_Condi, m_SubCap), "통계-자보통계-보험사별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view breaks the period down by month.
                    case enSubject.IcVatMonthManual:
                        #region 부가세통계(57)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICVATMain(m_DataTable, m_Condi, m_SubCap), "통계-부가세통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICVATSub(m_DataTable, m_Condi, m_SubCap), "통계-부가세통계-월별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view lists per-patient rows.
                    case enSubject.IcNoclaimDate:
                        #region 비청구일내원일통계(59)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICBCGMain(m_DataTable, m_Condi, m_SubCap), "통계-비청구내원일통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICBCGSub(m_DataTable, m_Condi, m_SubCap), "통계-비청구내원일통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view lists per-patient rows.
                    case enSubject.JrJindanseoManual:
                        #region 진단서통계(60)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRJindanseoMain(m_DataTable, m_Condi, m_SubCap), "통계-진단서통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRJindanseoSub(m_DataTable, m_Condi, m_SubCap), "통계-진단서통계-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Three levels, with the same title nesting as the prescription and user
                    // statistics.
                    case enSubject.JrNgyManual:
                        #region 비급여 처방통계(61)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRNGYMain(m_DataTable, m_Condi, m_SubCap), "통계-비급여처방통계-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRNGYSub(m_DataTable, m_Condi, m_SubCap), "통계-비급여처방통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRNGYDetail(m_DataTable, m_Condi, m_SubCap), "통계-비급여처방통계-내원일별-내원환자", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub title names a patient list.
                    case enSubject.IcCswManual:
                        #region 차상위환자통계(63)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCSWMain(m_DataTable, m_Condi, m_SubCap), "통계-차상위환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCSWSub(m_DataTable, m_Condi, m_SubCap), "통계-차상위환자통계-환자목록", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub. This second by-period disease claim report has its own layout
                    // classes, separate from the earlier one.
                    case enSubject.CgDis2Manual:
                        #region 기간별병명별청구통계(2)(64)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDis2Main(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계(2)", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDis2Sub(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계(2)-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.PsFollowUp:
                        #region FollowUp대상환자현황(62)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSFU(m_DataTable, m_Condi, m_SubCap), "통계-FollowUp대상환자현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub title names a patient list.
                    case enSubject.IcPtGroupManual:
                        #region 환자그룹별통계(65)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPatientGroupMain(m_DataTable, m_Condi, m_SubCap), "통계-환자그룹별통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPatientGroupSub(m_DataTable, m_Condi, m_SubCap), "통계-환자그룹별통계-환자목록", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Claim and bill-detail statistics have no export layout, so the user only
                    // gets a notice and no file is written.
                    case enSubject.evalhyp:
                    case enSubject.evalhyp_month:
                    case enSubject.evaldia:
                    case enSubject.evaldia_month:
                        // Unlike the default branch, these cases leave m_DataTable as the caller
                        // passed it. The message is shown inside try, so finally resets the cursor
                        // only after the dialog closes.
                        MessageBox.Show(YSRMsgStr.Not_Assist_Excel, YSRMsgStr.Excel, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;

                    // Three levels, all built from aCondi. The Sub title names a date list and the
                    // Detail title names a patient list.
                    case enSubject.PSMobileJSManual:
                        #region 모바일접수통계(70)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSMobileJSMain(m_DataTable, aCondi, m_SubCap), "통계-모바일접수통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSMobileJSSub(m_DataTable, aCondi, m_SubCap), "통계-모바일접수통계-일자목록", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSMobileJSDetail(m_DataTable, aCondi, m_SubCap), "통계-모바일접수통계-수진자목록", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub view is per visit date.
                    case enSubject.JrDefiniteStat:
                        #region 확진검사환자통계(71)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDefiniteMain(m_DataTable, m_Condi, m_SubCap), "통계-확진검사환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDefiniteSub(m_DataTable, m_Condi, m_SubCap), "통계-확진검사환자통계-내원일별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.DeliverySCHE:
                        #region 분만일정통계(72)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsDeliverySCHE(m_DataTable, m_Condi, m_SubCap), "통계-분만일정현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main and Sub both export here. MakePrint prints only Main and answers a Sub
                    // request with an Excel-only notice.
                    case enSubject.Checkup:
                        #region 검진현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCheckupMain(m_DataTable, m_Condi, m_SubCap), "통계-검진현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCheckupSub(m_DataTable, m_Condi, m_SubCap), "통계-검진현황-환자별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    // Main only, single layout.
                    case enSubject.CheckupPeriod:
                        #region 기간별검진현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCheckupPeriodMain(m_DataTable, m_Condi, m_SubCap), "통계-기간별검진현황", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.ExecuteExcel();
                        }
                        #endregion
                        break;

                    default:
                        // An unmatched statistic sets the shared table to null and exports
                        // nothing, so a later call that reads this field before reassigning it
                        // would get null.
                        m_DataTable = null;
                        // The switch always ends with a break, so control reaches finally whether
                        // or not a report was built.
                        break;
                }
            }
            catch (Exception)
            {
                // Resetting here puts the normal cursor back before the dialog appears. The
                // exception object is discarded, so the user sees only the generic message and no
                // detail.
                Cursor.Current = Cursors.Default;
                // The Excel-side caption tells the user which action failed. MakePrint uses the
                // print caption for the same message.
                MessageBox.Show(YSRMsgStr.After_Search, YSRMsgStr.Excel, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Also runs after the catch block, so the cursor is reset even if showing the
                // message box throws.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Prints the report for aCondi.StatId and aView to the default printer that ubMPrinter
        /// reports. aCondi must be non-null, because UserId is read from it before the try block.
        /// </summary>
        public static void MakePrint(DataTable aDataTable, YSRStatSearchCondi aCondi, enViewLarge aView, string aSubCap)
        {
            // Same field setup as MakeExcel. A print call therefore replaces whatever an earlier
            // export left in the shared fields; the order differs slightly but nothing reads the
            // fields in between.
            m_Condi = aCondi;
            m_DataTable = aDataTable;
            m_SubCap = aSubCap;
            m_View = aView;

            // Dereferences aCondi before the try block. A null argument throws straight to the
            // caller, without either error dialog and before the cursor changes.
            m_UserId = aCondi.UserId;
            // Read fresh for this call, just as in MakeExcel, before the printer helper is
            // created.
            m_IpAddr = YSRConnect.YSRLocalIPAddress;

            // A new printer helper is created on each call, so the printer name is read at print
            // time.
            ubMPrinter mPrinter = new ubMPrinter(m_Appname);

            // The printer lookup through mPrinter.DPrinter also happens inside this block, as an
            // argument to each constructor, so a failure there lands in the catch as well.
            try
            {
                // Set after the printer helper is created, so the wait cursor covers only the
                // layout work and the Excute calls.
                Cursor.Current = Cursors.WaitCursor;

                // Switches on the same StatId values as MakeExcel. Each branch passes a printer
                // name where the Excel branches passed string.Empty.
                switch (m_Condi.StatId)
                {
                    // Main and Sub. Unlike the Excel branch, the layouts receive m_Condi, which
                    // holds the same reference as aCondi.
                    case enSubject.AgeJsManual:
                        #region 연령대별환자현황
                        if (m_View == enViewLarge.Main) // 요약본
                        {
                            // The printer name comes from the local mPrinter created above, so
                            // each print call asks a new helper for it. The remaining arguments
                            // match the Excel call.
                            ubCRpt Rpt = new ubCRpt(new clsAgeJsMain(m_DataTable, m_Condi, m_SubCap), "통계-연령대별환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // Excute is the print counterpart of ExecuteExcel and the only call
                            // made on the report object.
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub) // 내원일별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsAgeJsSub(m_DataTable, m_Condi, m_SubCap), "통계-연령대별환자현황-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub, again passing m_Condi where the Excel branch passed aCondi.
                    case enSubject.PsTimeJsManual:
                        #region 시간대별환자현황
                        if (m_View == enViewLarge.Main) // 요약본
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSTimeJsMain(m_DataTable, m_Condi, m_SubCap), "통계-시간대별환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub) // 내원일별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSTimeJsSub(m_DataTable, m_Condi, m_SubCap), "통계-시간대별환자현황-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub with per-visit-date Sub layout, identical to the export apart
                    // from the printer argument.
                    case enSubject.PsJsDateManual:
                        #region 내원일별환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSJsDateMain(m_DataTable, m_Condi, m_SubCap), "통계-내원일별환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSJsDateSub(m_DataTable, m_Condi, m_SubCap), "통계-내원일별환자현황-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub, same as the export apart from the printer argument.
                    case enSubject.PsDayJsManual:
                        #region 요일별환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSDayJsMain(m_DataTable, m_Condi, m_SubCap), "통계-요일별환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSDayJsSub(m_DataTable, m_Condi, m_SubCap), "통계-요일별환자현황-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only; other views print nothing.
                    case enSubject.PsIwDateManual:
                        #region 입원환자현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSIwDate(m_DataTable, m_Condi, m_SubCap), "통계-입원환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.PsTwDateManual:
                        #region 퇴원환자현황(6)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSTwDate(m_DataTable, m_Condi, m_SubCap), "통계-퇴원환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.PsSchedManual:
                        #region 예약환자통계(7)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSSchedMain(m_DataTable, m_Condi, m_SubCap), "통계-예약환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSSchedSub(m_DataTable, m_Condi, m_SubCap), "통계-예약환자통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.PsNewPuHeCenManual:
                        #region 보건소통계(8)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSNewPuHeCen(m_DataTable, m_Condi, m_SubCap), "통계-보건소통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.PsPuHeCenManual:
                        #region 보건소통계2(49)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSPuHeCen(m_DataTable, m_Condi, m_SubCap), "통계-보건소통계2", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Three levels, each sent to the printer named by the helper.
                    case enSubject.JrOrderManual:
                        #region 기간별처방통계(9)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJROrderMain(m_DataTable, m_Condi, m_SubCap), "통계-기간별처방통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJROrderSub(m_DataTable, m_Condi, m_SubCap), "통계-기간별처방통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJROrderDetail(m_DataTable, m_Condi, m_SubCap), "통계-기간별처방통계-내원일별-내원환자", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub, both built from aCondi as in the export.
                    case enSubject.JrMnameManual:
                        #region 제약사별통계(10)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRMNameMain(m_DataTable, aCondi, m_SubCap), "통계-제약사별통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub) // 제약사별
                        {
                            // Printing the Sub view uses the no-barcode layout and a different
                            // title from the Excel export of the same view.
                            ubCRpt Rpt = new ubCRpt(new clsJRMNameSubNoBarcode(m_DataTable, aCondi, m_SubCap), "통계-제약사별통계-제약사별(약품별)", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // The printed per-company view uses the no-barcode layout with a title
                            // that adds a per-drug segment.
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is a patient list.
                    case enSubject.JrVacStatManual:
                        #region 예방접종환자통계(11)
                        if (m_View == enViewLarge.Main)   // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRVacStatMain(m_DataTable, m_Condi, m_SubCap), "통계-예방접종환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRVacStatSub(m_DataTable, m_Condi, m_SubCap), "통계-예방접종환자통계-환자목록", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.JrVacNoteManual:
                        #region 예방접종관리대장
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRVacNoteMain(m_DataTable, m_Condi, m_SubCap), "통계-예방접종관리대장", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.JrMansungManual:
                        #region 만성질환관리대장(13)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRMansungMain(m_DataTable, m_Condi, m_SubCap), "통계-만성질환관리대장", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub, printed with the same layout classes as the export.
                    case enSubject.JrSanjungManual:
                        #region 산정특례환자통계
                        if (m_View == enViewLarge.Main)    // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSanjungMain(m_DataTable, m_Condi, m_SubCap), "통계-산정특례환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)   // 내원일별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSanjungSub(m_DataTable, m_Condi, m_SubCap), "통계-산정특례환자통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub, printed with the same layout classes as the export.
                    case enSubject.JrSinjangManual:
                        #region 신장투석환자통계
                        if (m_View == enViewLarge.Main)   // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSinjangMain(m_DataTable, m_Condi, m_SubCap), "통계-신장투석환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)  // 내원일별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRSinjangSub(m_DataTable, m_Condi, m_SubCap), "통계-신장투석환자통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Three levels, printed with the same layout classes as the export.
                    case enSubject.JrDisManual:
                        #region 연령별상병통계(16)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDisMain(m_DataTable, m_Condi, m_SubCap), "통계-연령별상병통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDisSub(m_DataTable, m_Condi, m_SubCap), "통계-연령별상병통계-연령별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDisDetail(m_DataTable, m_Condi, m_SubCap), "통계-연령별상병통계-연령별-내원환자", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main, plus a plain else for everything else, so every view value produces a
                    // printout here.
                    case enSubject.JrHyangJungManual:
                        #region 향정약품사용통계(17)
                        if (m_View == enViewLarge.Main)   // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRHyangJungMain(m_DataTable, m_Condi, m_SubCap), "통계-향정약품사용통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else // 내원일별
                        {
                            // Example: a Detail view, which MakeExcel ignores for this statistic,
                            // lands here and prints the Sub layout with the Sub title.
                            ubCRpt Rpt = new ubCRpt(new clsJRHyangJungSub(m_DataTable, m_Condi, m_SubCap), "통계-향정약품사용통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }

                        #endregion
                        break;

                    // Main only. The printout differs from the export in one constructor argument.
                    case enSubject.JrMonthGun:
                        #region 월별건당통계(43)
                        if (m_View == enViewLarge.Main)
                        {
                            // Printing passes an empty sub-caption to this layout, while the Excel
                            // export passes m_SubCap.
                            ubCRpt Rpt = new ubCRpt(new clsJRMonthGunMain(m_DataTable, m_Condi, string.Empty), "통계-월별건당통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // Apart from the caption, the arguments match the other print cases.
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.IcPaJsDateManual:
                        #region 환자별매출통계(18)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPaJsDateMain(m_DataTable, m_Condi, m_SubCap), "통계-환자별매출통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.IcPerDayManual:
                        #region 일일수입통계(19)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPerDayMain(m_DataTable, m_Condi, m_SubCap), "통계-일일수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPerDaySub(m_DataTable, m_Condi, m_SubCap), "통계-일일수입통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Same SubCkb choice as the export. With the flag set the tax-inclusive layout
                    // prints; without it the plain one does.
                    case enSubject.IcPerMonthManual:
                        #region 월간수입통계(20)
                        if (m_View == enViewLarge.Main)
                        {
                            if (m_Condi.SubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICPerMonthIncludeTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-월간수입통계-과세포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICPerMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월간수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }

                        }
                        #endregion
                        break;

                    // Same SubCkb choice as the export, for the daily layouts.
                    case enSubject.IcEachPerDayManual:
                        #region 일별수입통계(21)
                        if (m_View == enViewLarge.Main)
                        {
                            if (m_Condi.SubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerDayIncludeTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-일별수입통계-과세포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerDayMain(m_DataTable, m_Condi, m_SubCap), "통계-일별수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                        }
                        #endregion
                        break;

                    // Same SubCkb choice as the export, for the per-month layouts.
                    case enSubject.IcEachPerMonthManual:
                        #region 월별수입통계(22)
                        if (m_View == enViewLarge.Main)
                        {
                            if (m_Condi.SubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerMonthIncludeTaxhMain(m_DataTable, m_Condi, m_SubCap), "통계-월별수입통계-과세포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICEachPerMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월별수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                        }
                        #endregion
                        break;

                    // Main only. This case and the next three each print a single layout.
                    case enSubject.IcUdeptSumManual:
                        #region 보험구분별통계(23)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICUdeptSumMain(m_DataTable, m_Condi, m_SubCap), "통계-보험구분별통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.IcItemManual:
                        #region 항목별진료실적통계(24)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICItemMain(m_DataTable, m_Condi, m_SubCap), "통계-항목별진료실적통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.IcTwSumManual:
                        #region 퇴원환자수입통계(25)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICTwSumMain(m_DataTable, m_Condi, m_SubCap), "통계-퇴원환자수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.IcIwSumManual:
                        #region 재원환자수입통계(26)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICIwSumMain(m_DataTable, m_Condi, m_SubCap), "통계-재원환자수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.IcCreditCardManual:
                        #region 신용카드수납통계(27)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCreditCardMain(m_DataTable, m_Condi, m_SubCap), "통계-신용카드수납통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCreditCardSub(m_DataTable, m_Condi, m_SubCap), "통계-신용카드수납통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.IcCashReceiptManual:
                        #region 현금영수증발급통계(28)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCashReceiptMain(m_DataTable, m_Condi, m_SubCap), "통계-현금영수증발급통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCashReceiptSub(m_DataTable, m_Condi, m_SubCap), "통계-현금영수증발급통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.IcDongManual:
                        #region 지역별매출통계(29)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICDongMain(m_DataTable, m_Condi, m_SubCap), "통계-지역별매출통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICDongSub(m_DataTable, m_Condi, m_SubCap), "통계-지역별매출통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Same four-way flag choice as the export, each option sent to the printer.
                    case enSubject.IcMonthTaxManual:
                        #region 월별세무통계(30)
                        if (m_View == enViewLarge.Main)
                        {
                            // Example: both flags true pick the combined layout; neither flag set
                            // falls to the plain monthly tax layout at the end.
                            if (m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxJsBMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계-자보산재비급여포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else if (m_Condi.SubCkb && !m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxJsMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계-자보산재포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else if (!m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxBMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계-비급여포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICMonthTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-월별세무통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                        }
                        #endregion
                        break;

                    // Same four-way flag choice for the yearly layouts.
                    case enSubject.IcYearTaxManual:
                        #region 연별세무통계(31)
                        if (m_View == enViewLarge.Main)
                        {
                            // Example: SubCkb true and BigubCkb true select the combined yearly
                            // layout in this first branch.
                            if (m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxJsBMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계-자보산재비급여포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else if (m_Condi.SubCkb && !m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxJsMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계-자보산재포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else if (!m_Condi.SubCkb && m_Condi.BigubCkb)
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxBMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계-비급여포함", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                            else
                            {
                                ubCRpt Rpt = new ubCRpt(new clsICYearTaxMain(m_DataTable, m_Condi, m_SubCap), "통계-연별세무통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                                Rpt.Excute();
                            }
                        }
                        #endregion
                        break;

                    // Main and Sub, with one caption difference from the export.
                    case enSubject.IcJaboSumManual:
                        #region 자보수입통계(42)
                        if (m_View == enViewLarge.Main)
                        {
                            // Only the Main print layout gets an empty sub-caption; the Sub layout
                            // and the Excel export still receive m_SubCap.
                            ubCRpt Rpt = new ubCRpt(new clsICJaboMain(m_DataTable, m_Condi, string.Empty), "통계-자보수입통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // The report itself runs like any other print case; only the caption
                            // handed to the layout differs.
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICJaboSub(m_DataTable, m_Condi, m_SubCap), "통계-자보수입통계-보험사별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Three levels as separate if statements, mirroring the export.
                    case enSubject.CgMonthManual:
                        #region 월별청구서(32)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월별청구서", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        // Separate ifs rather than else-if give the same result here, because
                        // m_View matches at most one value.
                        if (m_View == enViewLarge.Sub) // 보험구분별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGMonthSub(m_DataTable, m_Condi, m_SubCap), "통계-월별청구서-보험구분별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        // Detail prints the per-patient claim layout.
                        if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGMonthDetail(m_DataTable, m_Condi, m_SubCap), "통계-월별청구서-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.CgEachMonthManual:
                        #region 월별청구통계(33)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGEachMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월별청구통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.CgDisManual:
                        #region 기간별병명별청구통계(34)

                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDisMain(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDisSub(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.CgJinryoManual:
                        #region 진료비별청구통계(35)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJinryoMain(m_DataTable, m_Condi, m_SubCap), "통계-진료비별청구통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per prescription.
                    case enSubject.CgOrderManual:
                        #region 처방별청구통계(36)

                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGOrderMain(m_DataTable, m_Condi, m_SubCap), "통계-처방별청구통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGOrderSub(m_DataTable, m_Condi, m_SubCap), "통계-처방별청구통계-처방별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only. This case and the next three each print one layout.
                    case enSubject.MnDayManual:
                        #region 일일경영보고서(37)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNDayMain(m_DataTable, m_Condi, m_SubCap), "통계-일일경영보고서", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.MnWeekManual:
                        #region 주간경영보고서(38)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNWeekMain(m_DataTable, m_Condi, m_SubCap), "통계-주간경영보고서", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.MnMonthManual:
                        #region 월간경영보고서(39)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNMonthMain(m_DataTable, m_Condi, m_SubCap), "통계-월간경영보고서", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.MnYearManual:
                        #region 연간경영보고서(40)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNYearMain(m_DataTable, m_Condi, m_SubCap), "통계-연간경영보고서", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per visit date.
                    case enSubject.MnWardRateManual:
                        #region 병상가동률(41)
                        if (m_View == enViewLarge.Main)  // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNWardRateMain(m_DataTable, m_Condi, m_SubCap), "통계-병상가동률", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsMNWardRateSub(m_DataTable, m_Condi, m_SubCap), "통계-병상가동률-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Three levels, printed with the same layouts as the export.
                    case enSubject.UsOrderManual:
                        #region 사용자통계(44)
                        if (m_View == enViewLarge.Main)   // 요약 
                        {
                            ubCRpt Rpt = new ubCRpt(new clsUSOrderMain(m_DataTable, m_Condi, m_SubCap), "통계-사용자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsUSOrderSub(m_DataTable, m_Condi, m_SubCap), "통계-사용자통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsUSOrderDetail(m_DataTable, m_Condi, m_SubCap), "통계-사용자통계-내원일별-내원환자", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.CgJungAekManual:
                        #region 정율정액통계(45)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJungAekMain(m_DataTable, m_Condi, m_SubCap), "통계-정율정액통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.JrJusaManual:
                        #region 주사제처방률(46)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRJusaMain(m_DataTable, m_Condi, m_SubCap), "통계-주사제처방률", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.JrHangManual:
                        #region 항생제처방률(47)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRHangMain(m_DataTable, m_Condi, m_SubCap), "통계-항생제처방률", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only; the printer argument differs from most cases.
                    case enSubject.IcGamAekManual:
                        #region 감액환자통계(48)
                        if (m_View == enViewLarge.Main)
                        {
                            // This print layout is built with an empty printer name instead of
                            // mPrinter.DPrinter, unlike most other print cases.
                            ubCRpt Rpt = new ubCRpt(new clsICGamAekMain(m_DataTable, m_Condi, m_SubCap), "통계-감액환자통계", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // The report runs through Excute as usual; only the printer name
                            // argument differs.
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.PsJsPrescripManual:
                        #region 원외처방전발행통계(51)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSJsPrescripMain(m_DataTable, m_Condi, m_SubCap), "통계-원외처방전발행통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSJsPrescripSub(m_DataTable, m_Condi, m_SubCap), "통계-원외처방전발행통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.CgEachWeekManual:
                        #region 주단위청구통계(50)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGEachWeekMain(m_DataTable, m_Condi, m_SubCap), "통계-주단위청구통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.LifeTurningManual:
                        #region 건강검진대상환자통계(52)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsLifeTurning(m_DataTable, m_Condi, m_SubCap), "통계-건강검진대상환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Three levels: by period, by date and patient list.
                    case enSubject.PsAdmGradeManual:
                        #region 입원료차등제통계(53)
                        if (m_View == enViewLarge.Main)  // 기간별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSADMGradeMain(m_DataTable, m_Condi, m_SubCap), "통계-입원료차등제통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub) // 날짜별
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSADMGradeSub(m_DataTable, m_Condi, m_SubCap), "통계-입원료차등제통계-날짜별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSADMGradeDetail(m_DataTable, m_Condi, m_SubCap), "통계-입원료차등제통계-환자목록", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub, both built without the helper's printer name.
                    case enSubject.JrWaitManual:
                        #region 진료대기시간(54)
                        if (m_View == enViewLarge.Main)
                        {
                            // This print layout and the one for the Sub view are built with an
                            // empty printer name instead of mPrinter.DPrinter.
                            ubCRpt Rpt = new ubCRpt(new clsJRWaitMain(m_DataTable, m_Condi, m_SubCap), "통계-진료대기시간-기간별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            // Apart from the printer name, the call is the same as in the other
                            // print cases.
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRWaitSub(m_DataTable, m_Condi, m_SubCap), "통계-진료대기시간-날짜별", string.Empty, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout groups rows by DRG.
                    case enSubject.CgDrgManual:
                        #region DRG통계(55)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDRGMain(m_DataTable, m_Condi, m_SubCap), "통계-DRG통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDRGSub(m_DataTable, m_Condi, m_SubCap), "통계-DRG통계-DRG별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout groups rows by ADRG.
                    case enSubject.PsAdrgManual:
                        #region ADRG통계(56)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSAdrgMain(m_DataTable, m_Condi, m_SubCap), "통계-ADRG통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSAdrgSub(m_DataTable, m_Condi, m_SubCap), "통계-ADRG통계-ADRG별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per insurer.
                    case enSubject.CgJbManual:
                        #region 자보청구통계(58)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJBMain(m_DataTable, m_Condi, m_SubCap), "통계-자보통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGJBSub(m_DataTable, m_Condi, m_SubCap), "통계-자보통계-보험사별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per month.
                    case enSubject.IcVatMonthManual:
                        #region 부가세통계(57)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICVATMain(m_DataTable, m_Condi, m_SubCap), "통계-부가세통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICVATSub(m_DataTable, m_Condi, m_SubCap), "통계-부가세통계-월별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.IcNoclaimDate:
                        #region 비청구일내원일통계(59)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICBCGMain(m_DataTable, m_Condi, m_SubCap), "통계-비청구내원일통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICBCGSub(m_DataTable, m_Condi, m_SubCap), "통계-비청구내원일통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per patient.
                    case enSubject.JrJindanseoManual:
                        #region 진단서통계(60)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRJindanseoMain(m_DataTable, m_Condi, m_SubCap), "통계-진단서통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRJindanseoSub(m_DataTable, m_Condi, m_SubCap), "통계-진단서통계-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Three levels, printed with the same layouts as the export.
                    case enSubject.JrNgyManual:
                        #region 비급여 처방통계(61)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRNGYMain(m_DataTable, m_Condi, m_SubCap), "통계-비급여처방통계-기간별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRNGYSub(m_DataTable, m_Condi, m_SubCap), "통계-비급여처방통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRNGYDetail(m_DataTable, m_Condi, m_SubCap), "통계-비급여처방통계-내원일별-내원환자", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }

                        #endregion
                        break;

                    // Main and Sub; the Sub printout is a patient list.
                    case enSubject.IcCswManual:
                        #region 차상위환자통계(63)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCSWMain(m_DataTable, m_Condi, m_SubCap), "통계-차상위환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICCSWSub(m_DataTable, m_Condi, m_SubCap), "통계-차상위환자통계-환자목록", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub of the second disease claim report.
                    case enSubject.CgDis2Manual:
                        #region 기간별병명별청구통계(2)(64)

                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDis2Main(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계(2)", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCGDis2Sub(m_DataTable, m_Condi, m_SubCap), "통계-기간별병명별청구통계(2)-환자별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.PsFollowUp:
                        #region FollowUp대상환자현황(62)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSFU(m_DataTable, m_Condi, m_SubCap), "통계-FollowUp대상환자현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is a patient list.
                    case enSubject.IcPtGroupManual:
                        #region 환자그룹별통계(65)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPatientGroupMain(m_DataTable, m_Condi, m_SubCap), "통계-환자그룹별통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsICPatientGroupSub(m_DataTable, m_Condi, m_SubCap), "통계-환자그룹별통계-환자목록", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Claim and bill-detail statistics have no print layout, so the user only gets
                    // a notice and nothing is sent to the printer.
                    case enSubject.evalhyp:
                    case enSubject.evalhyp_month:
                    case enSubject.evaldia:
                    case enSubject.evaldia_month:
                        // Uses the print-specific message and caption rather than the Excel ones,
                        // so the notice names the action the user chose.
                        MessageBox.Show(YSRMsgStr.Not_Assist_Print, YSRMsgStr.Print, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        break;

                    // Three levels, all built from aCondi as in the export.
                    case enSubject.PSMobileJSManual:
                        #region 모바일접수통계(70)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSMobileJSMain(m_DataTable, aCondi, m_SubCap), "통계-모바일접수통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSMobileJSSub(m_DataTable, aCondi, m_SubCap), "통계-모바일접수통계-일자목록", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Detail)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsPSMobileJSDetail(m_DataTable, aCondi, m_SubCap), "통계-모바일접수통계-수진자목록", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main and Sub; the Sub printout is per visit date.
                    case enSubject.JrDefiniteStat:
                        #region 확진검사환자통계(71)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDefiniteMain(m_DataTable, m_Condi, m_SubCap), "통계-확진검사환자통계", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsJRDefiniteSub(m_DataTable, m_Condi, m_SubCap), "통계-확진검사환자통계-내원일별", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;

                    // Main only.
                    case enSubject.DeliverySCHE:
                        #region 분만일정통계(72)
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsDeliverySCHE(m_DataTable, m_Condi, m_SubCap), "통계-분만일정현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;


                    // Main prints normally. Sub only shows a notice, so no report object is
                    // created for it.
                    case enSubject.Checkup:
                        #region 검진현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCheckupMain(m_DataTable, m_Condi, m_SubCap), "통계-검진현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        else if (m_View == enViewLarge.Sub)
                        {
                            // The patient-level checkup view has an Excel layout but no print
                            // layout, so the user is told to use Excel instead.
                            MessageBox.Show(YSRMsgStr.SupportOnlyExcel, YSRMsgStr.Stat, MessageBoxButtons.OK);
                        }
                        #endregion
                        // The Sub notice is shown inside try, so the cursor is reset by finally
                        // after the dialog closes.
                        break;


                    // Main only.
                    case enSubject.CheckupPeriod:
                        #region 기간별검진현황
                        if (m_View == enViewLarge.Main)
                        {
                            ubCRpt Rpt = new ubCRpt(new clsCheckupPeriodMain(m_DataTable, m_Condi, m_SubCap), "통계-기간별검진현황", mPrinter.DPrinter, true, aCondi.StatId, m_View, m_UserId, m_IpAddr, m_Appname);
                            Rpt.Excute();
                        }
                        #endregion
                        break;



                    default:
                        // An unmatched statistic sets the shared table to null and prints nothing,
                        // so a later call that reads this field before reassigning it would get
                        // null.
                        m_DataTable = null;
                        // Ends the switch; finally runs next and restores the default cursor.
                        break;
                }

            }
            catch (Exception ex)
            {
                // The exception text is shown first, then the generic retry hint, so the user sees
                // two dialogs.
                MessageBox.Show(ex.Message, YSRMsgStr.Print, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The cursor is reset between the two dialogs, so the generic message appears with
                // the normal cursor; finally sets it again afterwards.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(YSRMsgStr.After_Search, YSRMsgStr.Print, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // Runs on every exit from the try block, including the path where the catch's own
                // dialogs throw.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
