/*
 * Turns the base user records into FormUserInfo objects that carry per-user option strings, and
 * keeps those options plus one printer name in a JSON file. FormUsers.ConstructData copies each
 * record's columns, sets doctor defaults, then overlays any options saved under the user's userid.
 * The save methods put the user's current opt* values into the cached store and rewrite the whole
 * file. The store is read from disk once per FormUsers instance and then cached in the store
 * field, so later changes to the file from elsewhere are not seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// A user with the program's own options ("1"/"0" flags and texts set in the settings screen).
    /// </summary>
    public class FormUserInfo : UBUserInfoData
    {
        /// <summary>
        /// Options, AssignOptions and the store find these by reflection on the "opt" prefix, so a
        /// new option must be a public string field whose name starts with opt and is declared in
        /// this class.
        /// </summary>
        public string optUserID = "";
        public string optName = "";
        public string optLicense = "";
        public string optHospital = "";
        public string optDoctorName = "";
        public string optDoctorLicense = "";
        public string optType1 = "";
        public string optType2 = "";
        public string optApplyHospitalStamp = "1";
        public string optApplyUserStamp = "1";
        public string optAutoSaveOnPrint = "0";
        public string optBPatient = "1";
        public string optChkDisease = "0";
        public string optDeleteDisCodeWhenDisNameDeleted = "0";
        public string optDirectPrint = "0";
        public string optDisLang = "1";
        public string optIncludeDisease = "0";
        public string optNewMarginX = "0";
        public string optNewMarginY = "0";
        public string optPrintCopy = "1";

        public int PrintCopy
        {
            // Falls back to 1 when the text does not parse, so "" or "x" gives 1 and "3" gives 3,
            // while "0" still yields 0.
            get { int n; return int.TryParse(optPrintCopy, out n) ? n : 1; }
            set { optPrintCopy = value.ToString(); }
        }

        /// <summary>Left margin in 96-dpi pixels, as the settings screen saved it.</summary>
        public int PrintMarginX
        {
            // Text that does not parse gives 0.
            get { int n; return int.TryParse(optNewMarginX, out n) ? n : 0; }
        }

        public int PrintMarginY
        {
            get { int n; return int.TryParse(optNewMarginY, out n) ? n : 0; }
        }

        public bool IsDiseaseKorean
        {
            // Only the exact text "1" counts; "", "0" or "Y" all read as false.
            get { return optDisLang == "1"; }
        }

        public bool IsFetchOnlyMainDisease
        {
            get { return optChkDisease == "1"; }
        }

        /// <summary>Copies the database columns of a user read by UBUsers.</summary>
        public void AssignRecord(UBUserInfoData o)
        {
            Assign(o);
            password = o.password;
            accessDeny = o.accessDeny;
            pwdinvalid = o.pwdinvalid;
            pwdSetDate = o.pwdSetDate;
            accessDoc = o.accessDoc;
            stampimg = o.stampimg;
        }

        public override object Clone()
        {
            FormUserInfo result = new FormUserInfo();
            result.AssignRecord(this);
            result.AssignOptions(this);
            return result;
        }

        public void AssignOptions(FormUserInfo o)
        {
            // Round-trips the dictionary through JSON so each key sets the field of the same name
            // on this object; keys that match no member are skipped under Newtonsoft's default
            // handling.
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(o.Options()), this);
        }

        /// <summary>The opt* fields only, as they are stored.</summary>
        public Dictionary<string, string> Options()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            // GetFields returns public fields only, and the DeclaringType check leaves out
            // opt-named fields of base classes.
            foreach (var f in typeof(FormUserInfo).GetFields())
                if (f.Name.StartsWith("opt") && f.DeclaringType == typeof(FormUserInfo))
                    d[f.Name] = (string)f.GetValue(this);
            return d;
        }
    }

    /// <summary>
    /// The users as FormUserInfo. Their options and this PC's printer are kept as JSON in
    /// exe\FFormUser.Config, beside the program's FForm.Config.
    /// </summary>
    public class FormUsers : UBUsers
    {
        protected class Store
        {
            public string PrinterName = "";
            public Dictionary<string, Dictionary<string, string>> Users = new Dictionary<string, Dictionary<string, string>>();
        }

        protected Store store;

        /// <summary>Logged in through the vendor's support account (enables form design).</summary>
        public bool EmployLogin { get; set; }

        public string PrinterName
        {
            get { return Load().PrinterName; }
        }

        protected static string StoreFile
        {
            get { return Path.Combine(UBYsrFolder.GetFolder(), @"exe\FFormUser.Config"); }
        }

        protected Store Load()
        {
            if (store == null)
            {
                // A missing file, or one whose JSON is null, leaves a fresh empty Store.
                if (File.Exists(StoreFile))
                    store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(StoreFile));
                if (store == null) store = new Store();
            }
            return store;
        }

        protected void Save()
        {
            File.WriteAllText(StoreFile, JsonConvert.SerializeObject(Load(), Formatting.Indented));
        }

        public override void ConstructData(bool bRefresh = false)
        {
            base.ConstructData(bRefresh);
            if (Data == null) return;
            Store s = Load();
            for (int i = 0; i < Data.Count; i++)
            {
                // Entries already converted are left as they are.
                if (Data[i] is FormUserInfo) continue;
                FormUserInfo u = new FormUserInfo();
                u.AssignRecord(Data[i]);
                // Unsaved, the settings' doctor is the user (FormMapper reads an empty name so).
                if (u.IsDoctor) { u.optName = u.uname; u.optLicense = u.license; }
                Dictionary<string, string> opts;
                // A user with a null userid or no saved entry keeps the field defaults.
                if (u.userid != null && s.Users.TryGetValue(u.userid, out opts))
                    JsonConvert.PopulateObject(JsonConvert.SerializeObject(opts), u);
                Data[i] = u;
            }
        }

        /// <summary>Hospital, doctor name/licence and types of the settings screen.</summary>
        public void SaveConfiguration(FormUserInfo user)
        {
            // Like the two methods below, this saves every opt* field of the user, not only the
            // ones its summary names.
            SaveOptions(user);
        }

        /// <summary>Base-data user and the stamp options.</summary>
        public void SaveSetupUserInfo(FormUserInfo user)
        {
            SaveOptions(user);
        }

        /// <summary>Chart, disease, print and copy options.</summary>
        public void SaveSetupDetail(FormUserInfo user)
        {
            SaveOptions(user);
        }

        public void SavePrinterName(string printerName)
        {
            // A null name is stored as an empty string.
            Load().PrinterName = printerName ?? "";
            Save();
        }

        protected void SaveOptions(FormUserInfo user)
        {
            // Replaces the user's whole entry with the current option set and rewrites the file at
            // once.
            Load().Users[user.userid] = user.Options();
            Save();
        }
    }
}
