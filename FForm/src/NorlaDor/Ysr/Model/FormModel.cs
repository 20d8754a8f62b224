using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using FForm;
using NorlaDor.Control;

namespace NorlaDor.Ysr.Model
{
    /// <summary>
    /// The program's model: the database connection, the configuration, the users, hospitals and
    /// form documents, the patient record, the issue history, the samples, the medical library,
    /// and the mapper that writes their data into the editor's fields.
    /// </summary>
    public class FormModel
    {
        public FormModel()
        {
            Connection = UBYsrDataConnection.DB.Connection;

            Config = new FormConfig();
            Config.LoadConfiguration();
            LoadSettings();

            Users = new FormUsers();
            Users.Connection = Connection;
            Users.UseGroup = true;
            Users.ConstructData(true);
            PrinterName = Users.PrinterName;

            Hospitals = new UBHospitals();
            Hospitals.Connection = Connection;
            Hospitals.ConstructData(true);

            // Users and the connection first, or Init makes plain UBUsers.
            Doc = new UBDocumentModel();
            Doc.Connection = Connection;
            Doc.Users = Users;
            Doc.Hospitals = Hospitals;
            Doc.Init();
            Doc.ConstructDocuments(true);

            Record = new UBPatientRecordModel();
            Record.Connection = Connection;

            History = new UBDocRecordModel();
            History.Connection = Connection;
            History.DocumentModel = Doc;

            Sample = new UBDocSampleModel();
            Sample.Model = this;

            MedicalLib = new UBMedicalLib();
            MedicalLib.Model = this;
            MedicalLib.Connection = Connection;

            Mediator = new FormMediator();
            Mapper = new FormMapper();
            Mapper.Model = this;
            Mapper.Mediator = Mediator;
        }

        public DbConnection Connection { get; protected set; }
        public FormConfig Config { get; protected set; }
        public FormUsers Users { get; protected set; }
        public UBHospitals Hospitals { get; protected set; }
        public UBDocumentModel Doc { get; protected set; }
        public UBPatientRecordModel Record { get; protected set; }
        public UBDocRecordModel History { get; protected set; }
        public UBDocSampleModel Sample { get; protected set; }
        public UBMedicalLib MedicalLib { get; protected set; }
        public FormMediator Mediator { get; protected set; }
        public FormMapper Mapper { get; protected set; }

        /// <summary>The issued document open in the editor (null for a new one).</summary>
        public UBDocRecordData WorkDocument { get; set; }

        public FormUserInfo LoginUser
        {
            get { return (FormUserInfo)Users.LoginUser; }
        }

        /// <summary>The file server that keeps the issued documents (FForm.ini [UBRS]).</summary>
        public string UBRSServerIP { get; set; }
        public int UBRSServerPort { get; set; }

        /// <summary>Printer of this PC, kept with the user options.</summary>
        public string PrinterName { get; set; }

        /// <summary>Margins are kept in 96-dpi pixels; the printer takes them at this scale.</summary>
        public float PrintFactor { get; set; } = 1.0f;

        /// <summary>The first year the clinic's database holds records of (FForm.ini [DATABASE] BeginYear).</summary>
        public int DatabaseBeginYear { get; set; }

        /// <summary>Start of history searches: 1 January of DatabaseBeginYear.</summary>
        public string StartDateString
        {
            get { return new DateTime(DatabaseBeginYear, 1, 1).ToShortDateString(); }
        }

        /// <summary>The open form has inpatient period fields.</summary>
        public bool IsIndateIn
        {
            get { return HasField(401005, 401006, 401007); }
        }

        /// <summary>The open form has outpatient period fields.</summary>
        public bool IsIndateOut
        {
            get { return HasField(401001, 401010, 401011, 401008); }
        }

        protected bool HasField(params int[] ids)
        {
            if (Mapper.Editor == null) return false;
            foreach (int id in ids)
                if (Mapper.Editor.GetFieldIDCount(id) > 0) return true;
            return false;
        }

        public string LastLoginUser
        {
            get { return Config.Data.LastUserID; }
            set
            {
                Config.Data.LastUserID = value;
                Config.SaveConfiguration();
            }
        }

        /// <summary>
        /// Checks the user in USERINFO and through the login module (password, its 6-month expiry
        /// and change). An automatic login (from the EMR's command line) shows no message.
        /// </summary>
        public bool Login(string userID, string password, bool autoLogin)
        {
            Users.ConstructData(true);
            UBUserInfoData user = Users.FindUser(userID);
            if (user == null || user.accessDeny == 1)
            {
                if (!autoLogin)
                    UBMsgBox.Show(user == null ? "등록되지 않은 사용자입니다." : "사용이 중지된 사용자입니다.", "확인");
                return false;
            }

            UBLoginProcess login = new UBLoginProcess();
            // A user without a password sets one first; the module stores it and its date.
            if (login.CheckPasswordInitializeUser(userID, user.password, user.accessDeny == 1))
            {
                Users.ConstructData(true);
                user = Users.FindUser(userID);
            }
            if (!login.CheckUserLogin(userID, password, user.pwdSetDate))
            {
                if (!autoLogin)
                    UBMsgBox.Show("아이디 또는 비밀번호가 일치하지 않습니다.", "확인");
                return false;
            }

            // A password changed during the login is read back with the user.
            Users.ConstructData(true);
            user = Users.FindUser(userID);
            Users.LoginUser = user;
            Users.WorkUser = user;
            Users.EmployLogin = false;
            // The clinic the user works at is the hospital the forms are issued by.
            Hospitals.Current = Hospitals.FindHospital(user.yoyangnum) ?? Hospitals.Data.FirstOrDefault();
            return true;
        }

        public void AssignInitData()
        {
            Mapper.AssignInitData();
        }

        public void SavePrintOption()
        {
            Users.SavePrinterName(PrinterName);
        }

        /// <summary>
        /// In PostgreSQL the EMR keeps resident numbers encrypted; the key and cipher are not part
        /// of this program, so the stored text is shown as it is.
        /// </summary>
        public static string GetDecryptRegiNum(string regiNum)
        {
            return regiNum;
        }

        /// <summary>FForm.ini in the YSR2000 folder: the file server and the database's first year.</summary>
        protected void LoadSettings()
        {
            UBRSServerIP = "127.0.0.1";
            UBRSServerPort = 9263;
            DatabaseBeginYear = DateTime.Today.Year - 10;
            string file = Path.Combine(UBYsrFolder.GetFolder(), "FForm.ini");
            if (!File.Exists(file)) return;
            UBIniProfile ini = new UBIniProfile(file);
            int n;
            if (ini.GetValue("UBRS", "ServerIP") != "") UBRSServerIP = ini.GetValue("UBRS", "ServerIP");
            if (int.TryParse(ini.GetValue("UBRS", "ServerPort"), out n)) UBRSServerPort = n;
            if (int.TryParse(ini.GetValue("DATABASE", "BeginYear"), out n)) DatabaseBeginYear = n;
        }
    }
}
