namespace NorlaDor.Ysr.Properties {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new ResourceManager("NorlaDor.Ysr.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static Bitmap Active {
            get {
                return (Bitmap)ResourceManager.GetObject("Active", resourceCulture);
            }
        }

        internal static Bitmap asc {
            get {
                return (Bitmap)ResourceManager.GetObject("asc", resourceCulture);
            }
        }

        internal static Bitmap btnCancel {
            get {
                return (Bitmap)ResourceManager.GetObject("btnCancel", resourceCulture);
            }
        }

        internal static Bitmap btnOK {
            get {
                return (Bitmap)ResourceManager.GetObject("btnOK", resourceCulture);
            }
        }

        internal static Bitmap Calendar {
            get {
                return (Bitmap)ResourceManager.GetObject("Calendar", resourceCulture);
            }
        }

        internal static Bitmap ComboButton {
            get {
                return (Bitmap)ResourceManager.GetObject("ComboButton", resourceCulture);
            }
        }

        internal static Bitmap desc {
            get {
                return (Bitmap)ResourceManager.GetObject("desc", resourceCulture);
            }
        }

        internal static Bitmap docHistory {
            get {
                return (Bitmap)ResourceManager.GetObject("docHistory", resourceCulture);
            }
        }

        internal static Bitmap docHistory_over {
            get {
                return (Bitmap)ResourceManager.GetObject("docHistory_over", resourceCulture);
            }
        }

        internal static Bitmap docList {
            get {
                return (Bitmap)ResourceManager.GetObject("docList", resourceCulture);
            }
        }

        internal static Bitmap docList_over {
            get {
                return (Bitmap)ResourceManager.GetObject("docList_over", resourceCulture);
            }
        }

        internal static Bitmap doctor {
            get {
                return (Bitmap)ResourceManager.GetObject("doctor", resourceCulture);
            }
        }

        internal static Bitmap doctor_over {
            get {
                return (Bitmap)ResourceManager.GetObject("doctor_over", resourceCulture);
            }
        }

        internal static Bitmap Error {
            get {
                return (Bitmap)ResourceManager.GetObject("Error", resourceCulture);
            }
        }

        internal static Bitmap ErrorIcon {
            get {
                return (Bitmap)ResourceManager.GetObject("ErrorIcon", resourceCulture);
            }
        }

        internal static Bitmap exit {
            get {
                return (Bitmap)ResourceManager.GetObject("exit", resourceCulture);
            }
        }

        internal static Bitmap exit_over {
            get {
                return (Bitmap)ResourceManager.GetObject("exit_over", resourceCulture);
            }
        }

        internal static Bitmap fitToHeight {
            get {
                return (Bitmap)ResourceManager.GetObject("fitToHeight", resourceCulture);
            }
        }

        internal static Bitmap fitToWidth {
            get {
                return (Bitmap)ResourceManager.GetObject("fitToWidth", resourceCulture);
            }
        }

        internal static Bitmap icon_favi {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_favi", resourceCulture);
            }
        }

        internal static Bitmap icon_favi1 {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_favi1", resourceCulture);
            }
        }

        internal static Bitmap icon_mark_emp {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_mark_emp", resourceCulture);
            }
        }

        internal static Bitmap icon_mark_emp_off {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_mark_emp_off", resourceCulture);
            }
        }

        internal static Bitmap icon_mark_full {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_mark_full", resourceCulture);
            }
        }

        internal static Bitmap icon_mark_full_off {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_mark_full_off", resourceCulture);
            }
        }

        internal static Bitmap icon_myform {
            get {
                return (Bitmap)ResourceManager.GetObject("icon_myform", resourceCulture);
            }
        }

        internal static Bitmap iconSetup {
            get {
                return (Bitmap)ResourceManager.GetObject("iconSetup", resourceCulture);
            }
        }

        internal static Bitmap iconUser {
            get {
                return (Bitmap)ResourceManager.GetObject("iconUser", resourceCulture);
            }
        }

        internal static Bitmap InitDoc {
            get {
                return (Bitmap)ResourceManager.GetObject("InitDoc", resourceCulture);
            }
        }

        internal static Bitmap InitDoc_over {
            get {
                return (Bitmap)ResourceManager.GetObject("InitDoc_over", resourceCulture);
            }
        }

        internal static Bitmap issueNumber {
            get {
                return (Bitmap)ResourceManager.GetObject("issueNumber", resourceCulture);
            }
        }

        internal static Bitmap issueNumber_over {
            get {
                return (Bitmap)ResourceManager.GetObject("issueNumber_over", resourceCulture);
            }
        }

        internal static Bitmap latest {
            get {
                return (Bitmap)ResourceManager.GetObject("latest", resourceCulture);
            }
        }

        internal static Bitmap LeftRoundButton {
            get {
                return (Bitmap)ResourceManager.GetObject("LeftRoundButton", resourceCulture);
            }
        }

        internal static Bitmap logout {
            get {
                return (Bitmap)ResourceManager.GetObject("logout", resourceCulture);
            }
        }

        internal static Bitmap logout_over {
            get {
                return (Bitmap)ResourceManager.GetObject("logout_over", resourceCulture);
            }
        }

        internal static Bitmap mydoc {
            get {
                return (Bitmap)ResourceManager.GetObject("mydoc", resourceCulture);
            }
        }

        internal static Bitmap mydoc_over {
            get {
                return (Bitmap)ResourceManager.GetObject("mydoc_over", resourceCulture);
            }
        }

        internal static Bitmap OpenDoc {
            get {
                return (Bitmap)ResourceManager.GetObject("OpenDoc", resourceCulture);
            }
        }

        internal static Bitmap openSample {
            get {
                return (Bitmap)ResourceManager.GetObject("openSample", resourceCulture);
            }
        }

        internal static Bitmap openSample_over {
            get {
                return (Bitmap)ResourceManager.GetObject("openSample_over", resourceCulture);
            }
        }

        internal static Bitmap overall {
            get {
                return (Bitmap)ResourceManager.GetObject("overall", resourceCulture);
            }
        }

        internal static Bitmap overall_off {
            get {
                return (Bitmap)ResourceManager.GetObject("overall_off", resourceCulture);
            }
        }

        internal static Bitmap patientHistory {
            get {
                return (Bitmap)ResourceManager.GetObject("patientHistory", resourceCulture);
            }
        }

        internal static Bitmap patientHistory_over {
            get {
                return (Bitmap)ResourceManager.GetObject("patientHistory_over", resourceCulture);
            }
        }

        internal static Bitmap printDoc {
            get {
                return (Bitmap)ResourceManager.GetObject("printDoc", resourceCulture);
            }
        }

        internal static Bitmap printDoc_over {
            get {
                return (Bitmap)ResourceManager.GetObject("printDoc_over", resourceCulture);
            }
        }

        internal static Bitmap RightRoundButton {
            get {
                return (Bitmap)ResourceManager.GetObject("RightRoundButton", resourceCulture);
            }
        }

        internal static Bitmap SaveDoc {
            get {
                return (Bitmap)ResourceManager.GetObject("SaveDoc", resourceCulture);
            }
        }

        internal static Bitmap SaveDoc_over {
            get {
                return (Bitmap)ResourceManager.GetObject("SaveDoc_over", resourceCulture);
            }
        }

        internal static Bitmap saveSample {
            get {
                return (Bitmap)ResourceManager.GetObject("saveSample", resourceCulture);
            }
        }

        internal static Bitmap saveSample_over {
            get {
                return (Bitmap)ResourceManager.GetObject("saveSample_over", resourceCulture);
            }
        }

        internal static Icon Search {
            get {
                return (Icon)ResourceManager.GetObject("Search", resourceCulture);
            }
        }

        internal static Bitmap search1 {
            get {
                return (Bitmap)ResourceManager.GetObject("search1", resourceCulture);
            }
        }

        internal static Bitmap selectDoc {
            get {
                return (Bitmap)ResourceManager.GetObject("selectDoc", resourceCulture);
            }
        }

        internal static Bitmap selectDoc_over {
            get {
                return (Bitmap)ResourceManager.GetObject("selectDoc_over", resourceCulture);
            }
        }

        internal static Bitmap selHospital {
            get {
                return (Bitmap)ResourceManager.GetObject("selHospital", resourceCulture);
            }
        }

        internal static Bitmap selHospital_over {
            get {
                return (Bitmap)ResourceManager.GetObject("selHospital_over", resourceCulture);
            }
        }

        internal static Bitmap selPatient {
            get {
                return (Bitmap)ResourceManager.GetObject("selPatient", resourceCulture);
            }
        }

        internal static Bitmap selPatient_over {
            get {
                return (Bitmap)ResourceManager.GetObject("selPatient_over", resourceCulture);
            }
        }

        internal static Bitmap setup {
            get {
                return (Bitmap)ResourceManager.GetObject("setup", resourceCulture);
            }
        }

        internal static Bitmap setup_over {
            get {
                return (Bitmap)ResourceManager.GetObject("setup_over", resourceCulture);
            }
        }

        internal static Bitmap star {
            get {
                return (Bitmap)ResourceManager.GetObject("star", resourceCulture);
            }
        }

        internal static Bitmap star_off {
            get {
                return (Bitmap)ResourceManager.GetObject("star_off", resourceCulture);
            }
        }

        internal static Bitmap toast {
            get {
                return (Bitmap)ResourceManager.GetObject("toast", resourceCulture);
            }
        }

        internal static Bitmap update_icon {
            get {
                return (Bitmap)ResourceManager.GetObject("update_icon", resourceCulture);
            }
        }

        internal static Bitmap viewDiag {
            get {
                return (Bitmap)ResourceManager.GetObject("viewDiag", resourceCulture);
            }
        }

        internal static Bitmap viewDiag_over {
            get {
                return (Bitmap)ResourceManager.GetObject("viewDiag_over", resourceCulture);
            }
        }

        internal static Bitmap viewPhenom {
            get {
                return (Bitmap)ResourceManager.GetObject("viewPhenom", resourceCulture);
            }
        }

        internal static Bitmap viewPhenom_over {
            get {
                return (Bitmap)ResourceManager.GetObject("viewPhenom_over", resourceCulture);
            }
        }

        internal static Bitmap viewRecord {
            get {
                return (Bitmap)ResourceManager.GetObject("viewRecord", resourceCulture);
            }
        }

        internal static Bitmap viewRecord_over {
            get {
                return (Bitmap)ResourceManager.GetObject("viewRecord_over", resourceCulture);
            }
        }

        internal static Bitmap warning {
            get {
                return (Bitmap)ResourceManager.GetObject("warning", resourceCulture);
            }
        }

        internal static Bitmap ysrlogin {
            get {
                return (Bitmap)ResourceManager.GetObject("ysrlogin", resourceCulture);
            }
        }
    }
}
