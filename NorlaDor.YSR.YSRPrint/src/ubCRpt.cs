/*
 * Chooses, builds and runs a statistics report. A caller constructs ubCRpt with a data object or a
 * ready ActiveReport, a report name, a printer and an optional preview flag. One of the Excute
 * methods, ExecuteExcel or ExcutePrintout then asks GetReportManager for a fresh YSRGenReport
 * subclass chosen by the name, and previews it, prints it, exports it to Excel or prints it
 * through fPrinter. State flows through instance fields for data, name, printer and preview, and
 * through five static fields that the nine-argument constructor overwrites for all instances. An
 * unmatched name yields null and the run methods then do nothing. Exceptions are caught and shown
 * in a message box only on the paths through Excute() and ExecuteExcel.
 */
using System;

using System.Data;
using NorlaDor.YSR.YSRComClass;
using DataDynamics.ActiveReports;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Editor;
using C1.Win.C1FlexGrid.Util;


namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Maps a statistics screen name to its report manager, then previews, prints or exports the
    /// report to Excel. The name must match a case label in GetReportManager exactly, or every
    /// Excute method silently does nothing.
    /// </summary>
    public class ubCRpt
    {
        /// <summary>
        /// Holds the same reference as userData when a DataSet constructor runs. The Object and
        /// ActiveReport constructors leave it null, so report building goes through userData rather
        /// than this field.
        /// </summary>
        DataSet Ds_use;
        /// <summary>
        /// The report name. It is the switch key in GetReportManager and is also handed as the
        /// second argument to every report class constructor there, so the report object receives
        /// the same name that chose it.
        /// </summary>
        string s_Position;
        /// <summary>
        /// Starts true, and the three-argument constructors do not touch it. An instance built with
        /// them previews under Excute() unless Excute(bool) or Excute(string, bool) later sets it
        /// false.
        /// </summary>
        Boolean isPreview = true;
        /// <summary>
        /// Every constructor assigns this from its _printer argument, so the empty initializer is
        /// always replaced. A null or empty printer from the caller reaches PrintPreview and Print
        /// as it is.
        /// </summary>
        string usePrinter = string.Empty;
        /// <summary>
        /// The object given to the report class constructors. It stays null for the ActiveReport
        /// constructor, which does no harm there because GetReportManager returns before the switch
        /// whenever userRpt is set.
        /// </summary>
        object userData;
        /// <summary>
        /// These five values are static, so all instances share them. Only the nine-argument
        /// constructor sets them, and they keep the last values set, even for an instance built
        /// with another constructor.
        /// </summary>
        static string UserId;
        static string IpAddr;
        static string AppName;
        /// <summary>
        /// Until some nine-argument constructor has run in the process, the three strings are null
        /// and the two enum fields hold the enum's zero value, and these defaults are what every
        /// report then receives.
        /// </summary>
        static enSubject StatId;
        static enViewLarge GridOrder;
        /// <summary>
        /// Set only by the ActiveReport constructor. When it is non-null it wins over userData and
        /// s_Position, because GetReportManager checks it before looking at the name.
        /// </summary>
        ActiveReport userRpt;
        /// <summary>
        /// The DataSet constructors store the data in Ds_use and in userData.
        /// GetReportManager passes userData to the report.
        /// </summary>
        public ubCRpt(DataSet _inDs, string _position, string _printer)
        {
            // This constructor leaves isPreview at its default of true, so a plain Excute() on
            // such an instance opens a preview rather than printing.
            this.usePrinter = _printer;
            this.s_Position = _position;
            this.Ds_use = _inDs;
            // The report classes take an object, so the DataSet reaches them through this field.
            // Ds_use and userData point at the same DataSet.
            this.userData = _inDs;
        }

        public ubCRpt(DataSet _inDs, string _position, string _printer, Boolean _preview)
        {
            // Same as the three-argument DataSet constructor, except that _preview decides the
            // mode: false makes Excute() go straight to Print instead of PrintPreview.
            this.usePrinter = _printer;
            this.isPreview = _preview;
            this.s_Position = _position;
            this.Ds_use = _inDs;
            this.userData = _inDs;
        }
        /// <summary>
        /// The data object is passed unchanged to the report manager chosen by _position, so its
        /// shape must be what that report class expects.
        /// </summary>
        public ubCRpt(Object _inDs, string _position, string _printer)
        {
            // No type check is made here. Whatever object arrives is stored, and only the chosen
            // report class finds out whether it fits. Ds_use stays null for this constructor.
            this.usePrinter = _printer;
            this.s_Position = _position;
            this.userData = _inDs;
        }

        public ubCRpt(Object _inDs, string _position, string _printer, Boolean _preview)
        {
            // Mirrors the three-argument Object constructor but fixes the preview mode at
            // construction.
            this.usePrinter = _printer;
            this.isPreview = _preview;
            this.s_Position = _position;
            this.userData = _inDs;
        }

        /// <summary>
        /// Use this constructor when the Excel export or the report needs the statistic id, grid
        /// order and user, IP and application name. It overwrites the shared static values for
        /// every instance.
        /// </summary>
        public ubCRpt(Object _inDs, string _position, string _printer, Boolean _preview,
                       enSubject _StatId, enViewLarge _GridOrder, string _UserId, string _IpAddr, string _AppName)
        {
            // The instance fields are set first and the five shared values after. Both happen
            // before any report is built, so the first Excute on this instance already sees the
            // new values.
            this.usePrinter = _printer;
            this.isPreview = _preview;
            this.s_Position = _position;
            this.userData = _inDs;

            // Worked trace: instance A is built with user "u1", then instance B with "u2". A later
            // A.Excute() builds its report with "u2", because GetReportManager reads the static
            // fields at call time, not at construction.
            StatId = _StatId;
            GridOrder = _GridOrder;
            UserId = _UserId;
            IpAddr = _IpAddr;
            AppName = _AppName;

        }

        /// <summary>
        /// The ActiveReport is stored in userRpt, and GetReportManager runs it as it is instead of
        /// building a report from userData.
        /// </summary>
        public ubCRpt(ActiveReport _inDs, string _position, string _printer, Boolean _preview)
        {
            // userData stays null, and s_Position is stored but never consulted for this instance,
            // because the userRpt check in GetReportManager returns first. The name can be
            // anything with this constructor.
            this.usePrinter = _printer;
            this.isPreview = _preview;
            this.s_Position = _position;
            // The report object is kept as given. Each GetReportManager call wraps this same
            // instance in a new YSRGenReport, so repeated runs reuse one report.
            this.userRpt = _inDs;
        }

        /// <summary>
        /// Sets the preview flag permanently on this instance before running, so later calls to
        /// Excute() also use this choice.
        /// </summary>
        public void Excute(Boolean _preview)
        {
            // This writes the field rather than passing a parameter, so the change outlives the
            // call: Excute(false) followed by Excute() prints twice.
            this.isPreview = _preview;
            // Delegates to the parameterless overload, so this path uses the constructor's printer
            // and gets that overload's message-box error handling.
            this.Excute();
        }
        /// <summary>
        /// Changes isPreview for later calls too. It then goes through Excute(string), which has no
        /// try/catch, so report errors reach the caller.
        /// </summary>
        public void Excute(string _printer, Boolean _preview)
        {
            // Because isPreview is written before the call, a later Excute() on the same instance
            // keeps this mode, even though the printer given here is not stored.
            this.isPreview = _preview;
            this.Excute(_printer);
        }

        /// <summary>
        /// The printer passed here takes precedence over the one given to the constructor.
        /// Exceptions from the report manager are not caught here.
        /// </summary>
        public void Excute(string _printer)
        {
            // Builds a new manager on every call, so each run reflects the current static
            // settings.
            YSRGenReport mngReport = GetReportManager(this.userData, this.s_Position);
            // null means the name matched no case label, and nothing happens.
            if (mngReport != null)
            {
                // Decided per call from the instance field, so the last value written by any
                // overload or constructor wins.
                if (this.isPreview)
                {
                    // The argument goes to the manager unchanged, null and empty included.
                    mngReport.PrintPreview(_printer);
                }
                else
                {
                    // Print receives the same argument. The constructor's usePrinter is not
                    // consulted on either branch of this overload.
                    mngReport.Print(_printer);
                }
            }
        }

        /// <summary>
        /// Uses the printer given to the constructor. An empty string is passed on unchanged when
        /// the constructor got none.
        /// </summary>
        public void Excute()
        {
            // Same lookup as in the other run methods. A new manager on each call means two calls
            // build two separate reports from the same userData.
            YSRGenReport mngReport = GetReportManager(this.userData, this.s_Position);
            if (mngReport != null)
            {
                // Any failure while building the report or printing is shown to the user as a
                // message box and not rethrown, so callers cannot tell it failed.
                try
                {
                    if (this.isPreview)
                    {
                        // Uses the stored usePrinter, which every constructor set from its
                        // _printer argument.
                        mngReport.PrintPreview(this.usePrinter);
                    }
                    else
                    {
                        // Prints through the same manager method as Excute(string), but with the
                        // stored printer and inside the catch.
                        mngReport.Print(this.usePrinter);
                    }
                }
                catch (Exception ee)
                {
                    // Only the exception's Message is shown. The stack trace and inner exceptions
                    // are dropped, and the method returns normally.
                    MessageBox.Show(ee.Message);
                }
            }
        }

        /// <summary>
        /// Exports through the report manager's Excel path. Preview and printer settings play no
        /// part.
        /// </summary>
        public void ExecuteExcel()
        {
            // Unlike the printing paths, this path also sets the shared values on an instance
            // built from an ActiveReport. GetReportManager set none of them on that plain
            // YSRGenReport, so the setter calls below are the only place it receives them.
            YSRGenReport mngReport = GetReportManager(this.userData, this.s_Position);
            if (mngReport != null)
            {
                // GetReportManager already applied these five values for every known name. They
                // are set again from the same static fields, so both places must be kept in step.
                mngReport.SetStatId(StatId);
                mngReport.SetGridOrder(GridOrder);
                mngReport.SetUserId(UserId);
                mngReport.SetIpAddr(IpAddr);
                mngReport.SetAppname(AppName);
                // Export errors are shown in a message box and go no further.
                try
                {
                    // Runs after all five setters, so the export sees the current shared values
                    // even if another instance changed them after this one was built.
                    mngReport.PrintExcel();
                }
                catch (Exception ee)
                {
                    // The user sees only the message text and the caller gets a normal return, as
                    // in Excute().
                    MessageBox.Show(ee.Message);
                }
            }
        }
        /// <summary>
        /// _st is handed to fPrinter together with the manager's use_ar report. In preview mode _st
        /// and both printer values are ignored.
        /// </summary>
        public void ExcutePrintout(string _st)
        {
            // Builds a fresh manager on each call, so the use_ar report handed to fPrinter belongs
            // to this call only. The exception is when userRpt is set: then it is the same stored
            // report every time.
            YSRGenReport mngReport = GetReportManager(this.userData, this.s_Position);
            if (mngReport != null)
            {
                // Reads the stored flag, so a preview mode set earlier through Excute(bool) also
                // applies here.
                if (this.isPreview)
                {
                    // Preview here takes no printer argument, unlike Excute.
                    mngReport.PrintPreview();
                }
                else
                {
                    // Printing goes through fPrinter instead of the manager's Print method.
                    fPrinter p = new fPrinter(mngReport.use_ar, _st);
                    // No try/catch surrounds this call or the preview call, so any failure from
                    // fPrinter or the report reaches the caller, unlike in Excute().
                    p.PrintOut();
                }
            }
        }
        
        /// <summary>
        /// The aUserData and aReportName parameters are only used for the switch key. Each report
        /// is built from the userData and s_Position fields, so those fields must be set before the
        /// call. Main, Sub and Detail classes are the levels of one statistic; the name gets a
        /// suffix for each level, such as the visit-date and visiting-patient levels. Every case
        /// applies the same five static settings right after construction. A new report needs both
        /// a case label and these five calls.
        /// </summary>
        private YSRGenReport GetReportManager(Object aUserData, string aReportName)
        {
            // Stays null when no case matches; callers check for this.
            YSRGenReport ReportManager1 = null;

            // A report given to the constructor is run as it is.
            if (this.userRpt != null)
            {
                // A plain YSRGenReport is enough as a carrier here. The prepared report is
                // attached as use_ar, which is also what ExcutePrintout hands to fPrinter.
                ReportManager1 = new YSRGenReport();
                ReportManager1.use_ar = this.userRpt;
                // Returning before the switch skips the five shared-value setters, so for this
                // kind of manager only ExecuteExcel supplies them.
                return ReportManager1;
            }

            // Matching is exact and case-sensitive, including hyphens, brackets and digits. Names
            // that differ only in a suffix, such as "(2)" or "2", are separate reports.
            switch (aReportName)
            {
                case "통계-연령대별환자현황":
                    ReportManager1 = new R_AgeJsMain(userData, this.s_Position);
                    // These setters run after construction, so nothing the report class does in
                    // its constructor can depend on the values passed here.
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Worked trace: the main screen passes "통계-연령대별환자현황" and gets R_AgeJsMain. The
                // visit-date level appends "-내원일별" and lands here on R_AgeJsSub. Any other suffix,
                // or a trailing space, matches no label and returns null.
                case "통계-연령대별환자현황-내원일별":
                    ReportManager1 = new R_AgeJsSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Same two-level shape as the age-group pair. The two screens of this statistic
                // must pass different names, even though both go through one ubCRpt code path.
                case "통계-시간대별환자현황":
                    ReportManager1 = new R_PSTimeJsMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-시간대별환자현황-내원일별":
                    ReportManager1 = new R_PSTimeJsSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Day-of-week form of the same pattern. The Sub class is reached only by the full
                // suffixed key. Passing the bare key from the visit-date screen would silently
                // build the Main report instead.
                case "통계-요일별환자현황":
                    ReportManager1 = new R_PSDayJsMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-요일별환자현황-내원일별":
                    ReportManager1 = new R_PSDayJsSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Here the stem already contains 내원일별, so the Sub key repeats it:
                // "통계-내원일별환자현황-내원일별". Matching the whole string is what keeps these two keys
                // apart.
                case "통계-내원일별환자현황":
                    ReportManager1 = new R_PSJsDateMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-내원일별환자현황-내원일별":
                    ReportManager1 = new R_PSJsDateSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The level suffix is not the same in every family. This statistic's second level
                // uses "-환자별" and builds R_PSSchedSub, so "통계-예약환자통계-내원일별" would return null.
                case "통계-예약환자통계":
                    ReportManager1 = new R_PSSchedMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-예약환자통계-환자별":
                    ReportManager1 = new R_PSSchedSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single-level report. No suffixed key exists for it, so any drill-down name built
                // from this stem returns null.
                case "통계-입원환자현황":
                    ReportManager1 = new R_PSIwDate(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Pairs with the admission report above. Each has its own class, and neither has a
                // Sub key in this switch.
                case "통계-퇴원환자현황":
                    ReportManager1 = new R_PSTwDate(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The unsuffixed key builds R_PSNewPuHeCen, while the key ending in "2" builds
                // R_PSPuHeCen. Worked trace: "통계-보건소통계2" goes to the class without New in its
                // name, so the digit selects a separate report, not a lower level.
                case "통계-보건소통계":
                    ReportManager1 = new R_PSNewPuHeCen(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-보건소통계2":
                    ReportManager1 = new R_PSPuHeCen(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // First of a three-level family. The bare key gives R_JROrderMain, "-내원일별" gives
                // R_JROrderSub, and "-내원일별-내원환자" gives R_JROrderDetail. Each level's key contains
                // the previous one, so the screens build their names by appending.
                case "통계-기간별처방통계":
                    ReportManager1 = new R_JROrderMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-기간별처방통계-내원일별":
                    ReportManager1 = new R_JROrderSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The deepest level. Its key must carry both suffixes in order; reversing them, or
                // dropping the middle one, matches nothing.
                case "통계-기간별처방통계-내원일별-내원환자":
                    ReportManager1 = new R_JROrderDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Pharmaceutical-company statistic with two second-level keys below it. Which Sub
                // class is built depends only on whether the bracketed suffix is present.
                case "통계-제약사별통계":
                    ReportManager1 = new R_JRMNameMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The bracketed key that follows shares this text as a prefix, but switch matching
                // is not prefix-based, so the two never collide.
                case "통계-제약사별통계-제약사별":
                    ReportManager1 = new R_JRMNameSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // This key differs from the one above only by the bracketed suffix and selects a
                // different class.
                case "통계-제약사별통계-제약사별(약품별)":
                    ReportManager1 = new R_JRMNameSubNoBarcode(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Two-level family with the visit-date suffix, laid out like the age-group pair.
                case "통계-산정특례환자통계":
                    ReportManager1 = new R_JRSanjungMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-산정특례환자통계-내원일별":
                    ReportManager1 = new R_JRSanjungSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Vaccination statistic. Its second level uses "-환자목록" and builds R_JRVacStatSub.
                case "통계-예방접종환자통계":
                    ReportManager1 = new R_JRVacStatMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-예방접종환자통계-환자목록":
                    ReportManager1 = new R_JRVacStatSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Shares the 예방접종 stem with the statistic above, but it is its own single-level
                // key and class, not a level of that statistic.
                case "통계-예방접종관리대장":
                    ReportManager1 = new R_JRVacNoteMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single-level ledger report with no suffixed keys.
                case "통계-만성질환관리대장":
                    ReportManager1 = new R_JRMansungMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Two-level dialysis statistic, using the "-내원일별" suffix for R_JRSinjangSub.
                case "통계-신장투석환자통계":
                    ReportManager1 = new R_JRSinjangMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-신장투석환자통계-내원일별":
                    ReportManager1 = new R_JRSinjangSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Three-level family whose middle suffix is "-연령별" rather than the visit-date
                // suffix. The Detail key "-연령별-내원환자" must include it, and builds R_JRDisDetail.
                case "통계-연령별상병통계":
                    ReportManager1 = new R_JRDisMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-연령별상병통계-연령별":
                    ReportManager1 = new R_JRDisSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-연령별상병통계-연령별-내원환자":
                    ReportManager1 = new R_JRDisDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Two-level family. The Sub key adds "-내원일별" and builds R_JRHyangJungSub.
                case "통계-향정약품사용통계":
                    ReportManager1 = new R_JRHyangJungMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-향정약품사용통계-내원일별":
                    ReportManager1 = new R_JRHyangJungSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single-level monthly per-case statistic.
                case "통계-월별건당통계":
                    ReportManager1 = new R_JRMonthGunMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single level, even though the class name ends in Main. No Sub key exists for
                // R_ICPaJsDateMain.
                case "통계-환자별매출통계":
                    ReportManager1 = new R_ICPaJsDateMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Daily income, with a per-patient second level reached by "-환자별" (R_ICPerDaySub).
                // 일일수입통계 here and 일별수입통계 further down are distinct keys that build different
                // classes.
                case "통계-일일수입통계":
                    ReportManager1 = new R_ICPerDayMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-일일수입통계-환자별":
                    ReportManager1 = new R_ICPerDaySub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Monthly income. Its "-과세포함" key is a variant rather than a drill-down: it builds
                // another Main class, R_ICPerMonthIncludeTaxMain, not a Sub.
                case "통계-월간수입통계":
                    ReportManager1 = new R_ICPerMonthMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Both monthly income keys end in Main, so a caller looking for a drill-down under
                // 월간수입통계 finds none here.
                case "통계-월간수입통계-과세포함":
                    ReportManager1 = new R_ICPerMonthIncludeTaxMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Worked contrast: "통계-일일수입통계" builds R_ICPerDayMain, while this key, which
                // differs in one syllable, builds R_ICEachPerDayMain. The same pairing holds for
                // 월간수입통계 and 월별수입통계 below.
                case "통계-일별수입통계":
                    ReportManager1 = new R_ICEachPerDayMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-일별수입통계-과세포함":
                    ReportManager1 = new R_ICEachPerDayIncludeTaxMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Each-per-month family, again with a tax-including Main variant rather than a Sub
                // level.
                case "통계-월별수입통계":
                    ReportManager1 = new R_ICEachPerMonthMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-월별수입통계-과세포함":
                    ReportManager1 = new R_ICEachPerMonthIncludeTaxMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single-level report by insurance category.
                case "통계-보험구분별통계":
                    ReportManager1 = new R_ICUdeptSumMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-항목별진료실적통계":
                    ReportManager1 = new R_ICItemMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Income for discharged patients. The next key covers patients still admitted and
                // builds R_ICIwSumMain. Both are single-level.
                case "통계-퇴원환자수입통계":
                    ReportManager1 = new R_ICTwSumMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-재원환자수입통계":
                    ReportManager1 = new R_ICIwSumMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Credit-card statistic with a per-patient level, "-환자별", that builds
                // R_ICCreditCardSub.
                case "통계-신용카드수납통계":
                    ReportManager1 = new R_ICCreditCardMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-신용카드수납통계-환자별":
                    ReportManager1 = new R_ICCreditCardSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Cash-receipt statistic, with the same "-환자별" drill-down as the credit-card pair.
                case "통계-현금영수증발급통계":
                    ReportManager1 = new R_ICCashReceiptMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-현금영수증발급통계-환자별":
                    ReportManager1 = new R_ICCashReceiptSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Regional sales statistic. The "-환자별" key builds R_ICDongSub.
                case "통계-지역별매출통계":
                    ReportManager1 = new R_ICDongMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-지역별매출통계-환자별":
                    ReportManager1 = new R_ICDongSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The tax reports come in four variants per period. These differ in whether car
                // insurance and industrial accident claims and non-covered items are included, and
                // each has its own class.
                case "통계-월별세무통계-자보산재포함":
                    ReportManager1 = new R_ICMonthTaxJsMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Case order carries no meaning. The suffixed key above is listed first, but each
                // label is an exact string, so this unsuffixed base key selects only
                // R_ICMonthTaxMain.
                case "통계-월별세무통계":
                    ReportManager1 = new R_ICMonthTaxMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-월별세무통계-자보산재비급여포함":
                    ReportManager1 = new R_ICMonthTaxJsBMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-월별세무통계-비급여포함":
                    ReportManager1 = new R_ICMonthTaxBMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Yearly counterparts of the four monthly tax keys, in the same order. The class
                // names swap Month for Year, for example R_ICYearTaxJsMain here.
                case "통계-연별세무통계-자보산재포함":
                    ReportManager1 = new R_ICYearTaxJsMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-연별세무통계":
                    ReportManager1 = new R_ICYearTaxMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-연별세무통계-자보산재비급여포함":
                    ReportManager1 = new R_ICYearTaxJsBMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-연별세무통계-비급여포함":
                    ReportManager1 = new R_ICYearTaxBMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Car-insurance income with a second level by insurer, "-보험사별", that builds
                // R_ICJaboSub. It is distinct from the 자보통계 keys further down, which use the
                // R_CGJB classes.
                case "통계-자보수입통계":
                    ReportManager1 = new R_ICJaboMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-자보수입통계-보험사별":
                    ReportManager1 = new R_ICJaboSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Monthly claim report with two second-level keys, both attached directly to the
                // main key: "-보험구분별" builds R_CGMonthSub and "-환자별" builds R_CGMonthDetail. Worked
                // trace: "통계-월별청구서-보험구분별-환자별" is not a label and returns null.
                case "통계-월별청구서":
                    ReportManager1 = new R_CGMonthMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-월별청구서-보험구분별":
                    ReportManager1 = new R_CGMonthSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-월별청구서-환자별":
                    ReportManager1 = new R_CGMonthDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Disease claim statistic with a per-patient level. The "(2)" keys further down
                // are a separate family and do not reach these classes.
                case "통계-기간별병명별청구통계":
                    ReportManager1 = new R_CGDisMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-기간별병명별청구통계-환자별":
                    ReportManager1 = new R_CGDisSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single-level claim statistic by treatment fee.
                case "통계-진료비별청구통계":
                    ReportManager1 = new R_CGJinryoMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // 월별청구통계 (R_CGEachMonthMain) is a different key from 월별청구서 (R_CGMonthMain) above;
                // only the last syllables differ.
                case "통계-월별청구통계":
                    ReportManager1 = new R_CGEachMonthMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Prescription claim statistic. Its second level uses "-처방별" and builds
                // R_CGOrderSub.
                case "통계-처방별청구통계":
                    ReportManager1 = new R_CGOrderMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-처방별청구통계-처방별":
                    ReportManager1 = new R_CGOrderSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The four management reports, daily through yearly, are each single-level keys
                // with their own Main class.
                case "통계-일일경영보고서":
                    ReportManager1 = new R_MNDayMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-주간경영보고서":
                    ReportManager1 = new R_MNWeekMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-월간경영보고서":
                    ReportManager1 = new R_MNMonthMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-연간경영보고서":
                    ReportManager1 = new R_MNYearMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Bed occupancy statistic with a "-내원일별" second level, R_MNWardRateSub.
                case "통계-병상가동률":
                    ReportManager1 = new R_MNWardRateMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-병상가동률-내원일별":
                    ReportManager1 = new R_MNWardRateSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Three-level user statistic laid out like the prescription family: "-내원일별" for
                // Sub and "-내원일별-내원환자" for Detail.
                case "통계-사용자통계":
                    ReportManager1 = new R_USOrderMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-사용자통계-내원일별":
                    ReportManager1 = new R_USOrderSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Deepest user-statistic level. As with R_JROrderDetail, the key must carry both
                // suffixes.
                case "통계-사용자통계-내원일별-내원환자":
                    ReportManager1 = new R_USOrderDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The single-level keys from here to the outpatient prescription pair each map to
                // one class with no drill-down key.
                case "통계-정율정액통계":
                    ReportManager1 = new R_CGJungAekMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-항생제처방률":
                    ReportManager1 = new R_JRHangMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-주사제처방률":
                    ReportManager1 = new R_JRJusaMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-감액환자통계":
                    ReportManager1 = new R_ICGamAekMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Outpatient prescription issuance with a "-환자별" second level, R_PSJsPrescripSub.
                case "통계-원외처방전발행통계":
                    ReportManager1 = new R_PSJsPrescripMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-원외처방전발행통계-환자별":
                    ReportManager1 = new R_PSJsPrescripSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Weekly claim statistic, the weekly counterpart of R_CGEachMonthMain, reached by
                // its own exact key.
                case "통계-주단위청구통계":
                    ReportManager1 = new R_CGEachWeekMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single level. The class name R_PSLifeTurning does not follow the Main suffix
                // convention, so the key is the only guide to which report is built.
                case "통계-건강검진대상환자통계":
                    ReportManager1 = new R_PSLifeTurning(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // In this family even the top level carries a suffix, "-기간별". Worked trace: the
                // bare "통계-입원료차등제통계" has no label and returns null. "-날짜별" builds the Sub class
                // and "-환자목록" the Detail class, each suffix attached to the stem rather than to
                // the previous key.
                case "통계-입원료차등제통계-기간별":
                    ReportManager1 = new R_PSADMGradeMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-입원료차등제통계-날짜별":
                    ReportManager1 = new R_PSADMGradeSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-입원료차등제통계-환자목록":
                    ReportManager1 = new R_PSADMGradeDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Waiting-time statistic with the same suffixed top level: "-기간별" for R_JRWaitMain
                // and "-날짜별" for R_JRWaitSub.
                case "통계-진료대기시간-기간별":
                    ReportManager1 = new R_JRWaitMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-진료대기시간-날짜별":
                    ReportManager1 = new R_JRWaitSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Latin letters in keys match case-sensitively, so "통계-drg통계-기간별" returns null.
                // The second level is "-DRG별" and builds R_CGDRGSub.
                case "통계-DRG통계-기간별":
                    ReportManager1 = new R_CGDRGMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-DRG통계-DRG별":
                    ReportManager1 = new R_CGDRGSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Same layout as DRG, but these classes carry the R_PS prefix rather than R_CG.
                // Callers must get the key right; the prefix plays no part in the match.
                case "통계-ADRG통계-기간별":
                    ReportManager1 = new R_PSAdrgMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-ADRG통계-ADRG별":
                    ReportManager1 = new R_PSAdrgSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The 자보통계 keys build R_CGJBMain and R_CGJBSub, separate from the 자보수입통계 keys
                // above, which build the R_ICJabo classes.
                case "통계-자보통계-기간별":
                    ReportManager1 = new R_CGJBMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-자보통계-보험사별":
                    ReportManager1 = new R_CGJBSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // VAT statistic with a "-기간별" top level and a "-월별" second level, R_ICVATSub.
                case "통계-부가세통계-기간별":
                    ReportManager1 = new R_ICVATMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-부가세통계-월별":
                    ReportManager1 = new R_ICVATSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Non-claimed visit-day statistic: "-기간별" builds R_ICBCGMain and "-환자별" builds
                // R_ICBCGSub.
                case "통계-비청구내원일통계-기간별":
                    ReportManager1 = new R_ICBCGMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-비청구내원일통계-환자별":
                    ReportManager1 = new R_ICBCGSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Medical certificate statistic, with the same "-기간별" and "-환자별" layout as the
                // pair above.
                case "통계-진단서통계-기간별":
                    ReportManager1 = new R_JRJindanseoMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-진단서통계-환자별":
                    ReportManager1 = new R_JRJindanseoSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Three levels whose top key carries "-기간별", unlike the prescription family, whose
                // top key is bare. The Sub and Detail keys attach "-내원일별" and "-내원일별-내원환자" to the
                // stem, not to the "-기간별" key.
                case "통계-비급여처방통계-기간별":
                    ReportManager1 = new R_JRNGYMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-비급여처방통계-내원일별":
                    ReportManager1 = new R_JRNGYSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Worked trace: the full name "통계-비급여처방통계-내원일별-내원환자" builds R_JRNGYDetail. Adding
                // "-기간별" before the suffixes matches nothing.
                case "통계-비급여처방통계-내원일별-내원환자":
                    ReportManager1 = new R_JRNGYDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Two-level statistic whose second level uses "-환자목록" and builds R_ICCSWSub.
                case "통계-차상위환자통계":
                    ReportManager1 = new R_ICCSWMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-차상위환자통계-환자목록":
                    ReportManager1 = new R_ICCSWSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // "(2)" selects a separate pair of classes from the plain 기간별병명별청구통계 keys.
                case "통계-기간별병명별청구통계(2)":
                    ReportManager1 = new R_CGDis2Main(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Per-patient level of the "(2)" family. The "(2)" must come before "-환자별", as in
                // the key above it.
                case "통계-기간별병명별청구통계(2)-환자별":
                    ReportManager1 = new R_CGDis2Sub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single level. "FollowUp" matches only with this exact capitalisation.
                case "통계-FollowUp대상환자현황":
                    ReportManager1 = new R_PSFU(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Patient-group statistic with a "-환자목록" second level, R_ICPatientGroupSub.
                case "통계-환자그룹별통계":
                    ReportManager1 = new R_ICPatientGroupMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-환자그룹별통계-환자목록":
                    ReportManager1 = new R_ICPatientGroupSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Three levels, but both lower keys hang directly off the stem: "-일자목록" builds the
                // Sub class and "-수진자목록" the Detail class, so the Detail key does not contain the
                // Sub key.
                case "통계-모바일접수통계":
                    ReportManager1 = new R_PSMobileJSMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-모바일접수통계-일자목록":
                    ReportManager1 = new R_PSMobileJSSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Worked trace: "통계-모바일접수통계-수진자목록" builds R_PSMobileJSDetail, while
                // "통계-모바일접수통계-일자목록-수진자목록" matches nothing.
                case "통계-모바일접수통계-수진자목록":
                    ReportManager1 = new R_PSMobileJSDetail(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Two-level statistic with the "-내원일별" second level, R_JRDefiniteSub.
                case "통계-확진검사환자통계":
                    ReportManager1 = new R_JRDefiniteMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-확진검사환자통계-내원일별":
                    ReportManager1 = new R_JRDefiniteSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Single-level schedule report.
                case "통계-분만일정현황":
                    ReportManager1 = new R_PSDeliverySCHE(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // Checkup status with a "-환자별" level. The period version below is a separate key
                // that puts 기간별 before the stem, so it is not a suffix level of this one.
                case "통계-검진현황":
                    ReportManager1 = new R_CheckupMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                case "통계-검진현황-환자별":
                    ReportManager1 = new R_CheckupSub(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    break;
                // The period version is single-level; there is no "-환자별" key for it.
                case "통계-기간별검진현황":
                    ReportManager1 = new R_CheckupPeriodMain(userData, this.s_Position);
                    ReportManager1.SetStatId(StatId);
                    ReportManager1.SetGridOrder(GridOrder);
                    ReportManager1.SetUserId(UserId);
                    ReportManager1.SetIpAddr(IpAddr);
                    ReportManager1.SetAppname(AppName);
                    // Last case. A name that matches no label leaves ReportManager1 null, and the
                    // run methods then skip all work.
                    break;
            }

            // Returns null for an unknown name instead of throwing.
            return ReportManager1;

        }
    }
}
