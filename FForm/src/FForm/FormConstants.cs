using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// Ids of the main window's commands (toolbar, shortcuts, editor fields). Values without a
    /// toolbar button are the main window's own: 1030 calendar, 1031 visit period.
    /// </summary>
    public enum CommandID
    {
        CMD_CANCEL = -100,
        BP_AUTO_ISSUE_NUMBER = 100,
        OPEN_BOARD = 1004,             // symptom lookup (symptom fields, menu "증상조회")
        HISTORY = 1005,                // prescription/chart lookup panel
        PICK_DOCTOR2 = 1005,           // the chart panel, its tab follows the field
        MASTER = 1006,                 // disease lookup
        OPEN_DISEASE = 1006,
        BP_CHOICE = 1007,
        ISSUE_INC = 1008,
        BP_ISSUE_NUMBER = 1008,
        APPLY_PATIENT = 1009,
        PICK_DOCTOR = 1010,
        PICK_CALENDAR = 1030,
        APPLY_SELECT_IN = 1031,        // visit-period lookup
        VARIABLE_OPEN = 1032,          // date and opinion fields (menu "날짜선택"): calendar, other fields: the chart panel
        BP_HOSPITAL = 9999,
    }

    /// <summary>The same command ids as the dialogs name them.</summary>
    public class UBConstant
    {
        public enum CommandID
        {
            CMD_CANCEL = FForm.CommandID.CMD_CANCEL,
            BP_AUTO_ISSUE_NUMBER = FForm.CommandID.BP_AUTO_ISSUE_NUMBER,
            BP_CHOICE = FForm.CommandID.BP_CHOICE,
            BP_ISSUE_NUMBER = FForm.CommandID.BP_ISSUE_NUMBER,
            BP_HOSPITAL = FForm.CommandID.BP_HOSPITAL,
        }
    }

    /// <summary>Editor context-menu ids (UBFormEditorCtrl.MENUID_*).</summary>
    public enum ContextMenu
    {
        OPEN_BOARD = UBFormEditorCtrl.MENUID_VIEW_SYMPTOM,
        OPEN_DISEASE = UBFormEditorCtrl.MENUID_VIEW_DIAGNOSIS,
        OPEN_HISTORY = UBFormEditorCtrl.MENUID_VIEW_TREATMENT,
        OPEN_MASTER = UBFormEditorCtrl.MENUID_VIEW_DOCTOR,
        OPEN_VARIABLE = UBFormEditorCtrl.MENUID_DATE,
        APPLY_INHOS_INFO = UBFormEditorCtrl.MENUID_VIEW_DATE,
        APPLY_PATIENT = UBFormEditorCtrl.MENUID_SELECT_PATIENT,
        SYNC_DISEASE = 30008,
        HOSPITAL_STAMP_DEPART = UBFormEditorCtrl.MENUID_CHANGE_STAMP,
    }

    /// <summary>Ids of the work view's own controls.</summary>
    public enum ViewID
    {
        ZOOM = 100,
        APPLY = 101,
        WORKDATE = 120,
        CALENDAR = 125,
        SCALE = 200,
    }

    /// <summary>Field groups (UBEditorCtrl.GetGroupFromFieldID) as the work view handles them.</summary>
    public static class FieldGroup
    {
        public const int PATIENT = 4;
        public const int DOCTOR_IDENTITY = 8;        // doctor fields
        public const int DOCTOR_NUMBER = 16;         // symptom fields
        public const int DOCTOR_SEARCH = 64;         // free-text record lines
        public const int COMPLETE_DATE = 128;
        public const int DIAGNOSIS = 256;
        public const int PRESCRIPTION_COUNT = 4096;  // prescription lines
    }

    public enum MasterCommand
    {
        EXPAND = 1,
    }

    /// <summary>Field ids the work view reacts to.</summary>
    public static class HCTHeader
    {
        public static class FIELDID
        {
            public const int STAMP1_1 = 101014;     // hospital stamp
            public const int STAMP2_1 = 101013;     // hospital name with stamp
            public const int STAMP3_1 = 301006;     // doctor stamp
            public const int STAMP4_1 = 301005;     // doctor name with stamp
            public const int AUTOISSUEVOL = 601001; // issue number
        }
    }

    /// <summary>Names the code gives the legacy (DIDOS) record type.</summary>
    public static class HCTRecord
    {
        public enum RECORDTYPE { DEPART = UBDocRecordData.eRecordType.DIDOS }
    }
    public static class DOCUMENT_RECORD_TYPE { public const UBDocRecordData.eRecordType DOCUMENT_RECORD_NEW_DRAW = UBDocRecordData.eRecordType.DIDOS; }
    public static class DocRecordType { public const UBDocRecordData.eRecordType OLD = UBDocRecordData.eRecordType.DIDOS; }
    public static class DocumentRecordType { public const UBDocRecordData.eRecordType Invalid = UBDocRecordData.eRecordType.DIDOS; }
    public static class RecordType { public const UBDocRecordData.eRecordType OldRecord = UBDocRecordData.eRecordType.DIDOS; }
    public static class UBDocRecordType { public const UBDocRecordData.eRecordType DIDOS = UBDocRecordData.eRecordType.DIDOS; }
    public static class UBDocRecordTypes { public const UBDocRecordData.eRecordType RECORD_TYPE_V1 = UBDocRecordData.eRecordType.DIDOS; }
    public static class UBCertState { public const UBDocRecordData.eRecordType OldData = UBDocRecordData.eRecordType.DIDOS; }

    /// <summary>Names the code gives the report's ascending sort.</summary>
    public static class UBReportColumnSortMethod
    {
        public const UBCtrlReportSearcher.SortMethod ASC = UBCtrlReportSearcher.SortMethod.ascending;
        public const UBCtrlReportSearcher.SortMethod Ascending = UBCtrlReportSearcher.SortMethod.ascending;
    }
    public static class UBReportSortStatus
    {
        public const UBCtrlReportSearcher.SortMethod UBReportSortAscending = UBCtrlReportSearcher.SortMethod.ascending;
    }

    public enum ChartViewMode
    {
        Overall,
        Symptom,
        Disease,
        Treatment,
        Opinion,
        Lab,
    }

    public static class FormConst
    {
        public const int DOC_ITEM_CATEGORY = 1;
        public const int DOC_ITEM_CATEGORY_GROUP = 2;
        public const int DOC_ITEM_LIB_CATEGORY = 3;
        public const int DOC_ITEM_LIB_CATEGORY_GROUP = 4;
    }

    /// <summary>A row of the form-category tree.</summary>
    public interface IFormDocItem
    {
        int GetDocItemType();
        void Select();
        string GetCategoryCode();
        string GetDocTypeCode();
        string GetCategory();
    }

    /// <summary>A row of the form list (own form or library form).</summary>
    public interface IFormDocumentItem
    {
        string DocumentID { get; }
        string SelectDocumentID { get; }
        string SortDocumentID { get; }
        string Order { get; }
        string Title { get; }
        DateTime EditDate { get; }
        UBDocumentModelData DocumentData { get; }
        bool IsUpdatable { get; }
        bool Update();
    }

    /// <summary>Reader sources of the form history: new records and legacy DIDOS tables.</summary>
    public static class HistorySourceType
    {
        public const int HistoryDIDOSNew = 0;
        public const int HistoryDIDOSOld = 1;
    }

    /// <summary>Command the form picker sends when a form is chosen.</summary>
    public static class UBFForm
    {
        public const int DO_SELECT_FORM = 2001;
    }

    /// <summary>Close id of the small dialogs (the caption bar's close button).</summary>
    public static class UBOSClusterBasicForm
    {
        public const int FORM_INFO_CLOSE = -100;
    }

    /// <summary>Hook of the EMR's outside interfaces when an issued document is deleted; this clinic has none.</summary>
    public static class GNetInterface
    {
        public static void DeleteInterfaceRun(UBDocRecordData data)
        {
        }
    }

    /// <summary>Romanisation of names (kept by the mapper, not used by any field).</summary>
    public class Romaniser
    {
    }

    /// <summary>The dragged tool button's picture as the mouse cursor while the toolbar is set up.</summary>
    public static class UBScreenCursor
    {
        public static void CreateCustomScreenCursor(UBToolButton button, UBCursor cursor)
        {
            if (cursor == null || cursor.Wnd == null || button == null || button.toolImage == null) return;
            try
            {
                using (Bitmap bmp = new Bitmap(button.toolImage))
                    cursor.Wnd.Cursor = new Cursor(bmp.GetHicon());
            }
            catch
            {
                cursor.Wnd.Cursor = Cursors.Hand;
            }
        }

        public static void ResetScreenCusror(UBCursor cursor)
        {
            if (cursor != null && cursor.Wnd != null) cursor.Wnd.Cursor = Cursors.Default;
        }
    }
}

namespace NorlaDor.EN
{
    /// <summary>The legacy (DIDOS) record type under the name the chart panel uses.</summary>
    public static class UBDocType
    {
        public const NorlaDor.Ysr.Model.UBDocRecordData.eRecordType Record = NorlaDor.Ysr.Model.UBDocRecordData.eRecordType.DIDOS;
    }
}
