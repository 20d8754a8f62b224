/*
 * Keeps the form program's user settings (a rectangle for each dialog window, search modes,
 * preview and zoom values, column layouts and a toolbar list) and a most-recent-first list of
 * opened documents, and moves them to and from disk. FormConfigData is the plain record that
 * Newtonsoft.Json writes to and reads from exe\FForm.Config under the folder returned by
 * UBYsrFolder.GetFolder(); its constructor supplies screen-centred defaults. FormConfig wraps one
 * such record, and LoadConfiguration must run, or Data must be assigned, before the members that
 * read the record are used. The recent list is stored separately as XML in exe\RecentFForm.xml.
 * SaveConfiguration writes both files, and changes made through FormConfig live only in memory
 * until then.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using NorlaDor.Control;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;

namespace NorlaDor.Ysr.Model {
    /// <summary>
    /// 서식 환경설정 데이터
    /// </summary>
    /// 
    public class FormConfigData {

        /// <summary>
        /// 마지막 로그인 사용자 ID
        /// </summary>
        public string LastUserID;


        /// <summary>
        /// 진료기록서식의 조회위치
        /// </summary>
        public Rectangle MainPos;

        /// <summary>
        /// 진료기록서식 조회 최대화여부
        /// </summary>
        public int MainState;

        /// <summary>
        /// 환자조회 조회위치
        /// </summary>
        public Rectangle SearchPatientPos;
        /// <summary>
        /// 상병조회창 위치
        /// </summary>
        public Rectangle SearchDiseasePos;

        /// <summary>
        /// 발행문서조회창 위치
        /// </summary>
        public Rectangle SearchIssuedDocumentPos;

        /// <summary>
        /// 견본불러오기창 위치
        /// </summary>
        public Rectangle OpenSamplePos;
        /// <summary>
        /// 견본저장창 위치
        /// </summary>
        public Rectangle SaveSamplePos;

        /// <summary>
        /// 증상조회창 위치
        /// </summary>
        public Rectangle SearchSymptomPos;

        /// <summary>
        /// 서식선택창 위치
        /// </summary>
        public Rectangle SelectFormPos;

        /// <summary>
        /// 기간선택창 위치
        /// </summary>
        public Rectangle SelectDatePos;

        /// <summary>
        /// 내원일별조회창 위치
        /// </summary>
        public Rectangle ViewInDatePos;

        /// <summary>
        /// 서식설정창 위치
        /// </summary>
        public Rectangle SetupPos;

        /// <summary>
        /// 진단서미리보기창 위치
        /// </summary>
        public Rectangle PreviewPos;

        /// <summary>
        /// 기관선택창 위치
        /// </summary>
        public Rectangle HospitalsPos;

        /// <summary>
        /// 의료진선택창 위치
        /// </summary>
        public Rectangle UserPos;

        /// <summary>
        /// 기관정보조회창 위치
        /// </summary>
        public Rectangle ViewChoidsHospitalPos;


        /// <summary>
        /// 미리보기 슬라이더 넓이.
        /// </summary>
        public float SliderWidth;

        /// <summary>
        /// Has no accessor on FormConfig and is not set by the constructor, so it starts false and
        /// changes only through Data or the loaded file.
        /// </summary>
        public bool ShowKeyword;

        /// <summary>
        /// Not set by the constructor, so it is default(DateTime) until a file supplies it;
        /// FormConfig also keeps a cached copy, see InquiryDateTime.
        /// </summary>
        public DateTime InquiryDocumentDate;

        public float PreviewScale;

        /// <summary>
        /// Set to 1 by the constructor; FormConfig exposes no accessor for it, so it changes only
        /// through Data or the loaded file.
        /// </summary>
        public double ZoomFactor;

        /// <summary>
        /// Per-ID column settings filled lazily by FormConfig.GetColumnConfig; created here so the
        /// list exists even when the JSON omits ColumnInfo.
        /// </summary>
        public List<UBReportHeaderConfigInfoData> ColumnInfo = new List<UBReportHeaderConfigInfoData>();

        /// <summary>
        /// Mode selectors stored as plain ints; the constructor starts them at 0, except
        /// SearchPatientType at 1 and InDateViewYmd at 3, and FormConfig passes them through
        /// unchanged.
        /// </summary>
        public int SearchDiseaseType;
        public int SearchSymptomType;
        public int SearchHistoryType;
        public int SearchPatientType;
        public int InDateViewYmd;
        public bool InDateViewIncludeDisease;


        /// <summary>
        /// // MDI Form의 Toolbar의 비활성화된 버튼 목록
        /// </summary>
        public List<int> ToolBars = new List<int>();

        public bool ShowCurrentPatientInDocList;

        /// <summary>
        /// Newtonsoft.Json runs this constructor before it fills fields from the file, so any field
        /// absent from FForm.Config keeps the value set here. Each window rectangle is centred on
        /// the primary screen by subtracting half its size from the screen centre.
        /// </summary>
        public FormConfigData() {
            // 주모니터 화면의 크기
            Rectangle ScreenPos = Screen.PrimaryScreen.Bounds;
            // top holds the horizontal centre (X plus half the width) and is passed as each
            // rectangle's X; left holds the vertical centre and is passed as Y. For a 1920x1080
            // primary screen at the origin, top is 960 and left is 540, so MainPos becomes (320,
            // 180, 1280, 720).
            int top = ScreenPos.X + ScreenPos.Width / 2;
            int left = ScreenPos.Y + ScreenPos.Height / 2;
            // 진료기록지 서식 조회화면
            MainPos = new Rectangle(top - 640, left - 360, 1280, 720);
            // 환자조회화면
            SearchPatientPos = new Rectangle(top - 400, left - 300, 800, 600);
            // 상병조회화면
            SearchDiseasePos = new Rectangle(top - 400, left - 300, 800, 600);
            // 서식선택화면
            SelectFormPos = new Rectangle(top - 600, left - 350, 1200, 700);
            // 발행문서조회화면
            SearchIssuedDocumentPos = new Rectangle(top - 600, left - 350, 1200, 700);
            // 증상조회화면
            SearchSymptomPos = new Rectangle(top - 400, left - 300, 800, 600);
            // 견본불러오기화면
            OpenSamplePos = new Rectangle(top - 250, left - 300, 500, 600);
            // 견본저장화면
            SaveSamplePos = new Rectangle(top - 250, left - 300, 500, 600);
            // 서식설정화면
            SetupPos = new Rectangle(top - 250, left - 300, 500, 600);
            // 기관선택화면
            HospitalsPos = new Rectangle(top - 250, left - 300, 500, 600);
            // 의료진선택화면
            UserPos = new Rectangle(top - 250, left - 300, 500, 600);
            // 기간조회화면
            SelectDatePos = new Rectangle(top - 220, left - 275, 440, 550);
            // 기관선택화면
            ViewChoidsHospitalPos = new Rectangle(top - 220, left - 275, 440, 550);
            // 내원일조회화면
            ViewInDatePos = new Rectangle(top - 400, left - 300, 800, 600);


            // 미리보기화면
            PreviewPos = new Rectangle(top - 600, left - 350, 1200, 700);

            // Starting values for the slider width, main window state, preview scale and zoom;
            // LastUserID and ShowKeyword keep their type defaults.
            SliderWidth = 350;

            // MainForm State
            MainState = 0;

            PreviewScale = 1;

            SearchDiseaseType = 0;
            SearchSymptomType = 0;
            SearchHistoryType = 0;
            SearchPatientType = 1;
            InDateViewYmd= 3;
            InDateViewIncludeDisease= false;

            ZoomFactor = 1;

            ShowCurrentPatientInDocList = false;
        }

    }

    /// <summary>
    /// One entry of the recent list; XmlSerializer writes both public properties, and PutLastForm
    /// compares entries by ID only.
    /// </summary>
    public class RecentDocument {

        public string ID { get; set; }

        public string Name { get; set; }

    }

    /// <summary>
    /// Holder for the recent list; only the inner list, not this wrapper, is written to and read
    /// from RecentFForm.xml.
    /// </summary>
    public class RecentDocumentsData {

        public List<RecentDocument> RecentDocumentList = new List<RecentDocument>();
    }
    /// <summary>
    /// Adds file loading and saving, the recent-document list, and a getter and Set method per
    /// window rectangle on top of one FormConfigData instance. configData is null until
    /// LoadConfiguration runs or Data is assigned, and members that read it throw
    /// NullReferenceException before then.
    /// </summary>
    public class FormConfig {

        
        /// <summary>
        ///  FormConfiguration Data
        /// </summary>
        protected FormConfigData configData;

        /// <summary>
        /// Replaces the whole record without touching the cached InquiryDocumentDate or the recent
        /// list; a later LoadConfiguration overwrites it only when FForm.Config holds non-empty
        /// text.
        /// </summary>
        public FormConfigData Data {
            set {
                configData = value;
            }
            get {
                return configData;
            }
        }

        /// <summary>
        /// Cached copy of configData.InquiryDocumentDate, filled by LoadConfiguration and by the
        /// InquiryDateTime setter; assigning Data does not refresh it.
        /// </summary>
        protected DateTime InquiryDocumentDate;

        /// <summary>
        /// Returns the live list, so callers' inserts and removals are saved with it.
        /// LoadRecentDocuments swaps in a new list object, so a reference taken before loading
        /// stops tracking the stored list.
        /// </summary>
        public List<RecentDocument> Recents {
            get {
                return recents.RecentDocumentList;
            }
        }
        /// <summary>
        /// Created with the object, so Recents and PutLastForm work even before any file is read.
        /// </summary>
        protected RecentDocumentsData recents = new RecentDocumentsData();

        public FormConfig() {
        }

        /// <summary>
        /// Rectangle is a struct, so this and every other position getter hand back a copy.
        /// Changing that copy leaves the stored setting alone; the matching Set method must be used
        /// instead.
        /// </summary>
        public Rectangle MainPos {
            get {
                return configData.MainPos;
            }
        }

        /// <summary>
        /// 진료기록지 서식의 조회창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetMainPos(int x, int y, int width, int height) {
            // The assignments change the stored rectangle in place because MainPos is a field of a
            // class instance. All four parts are overwritten with no check against the screen, and
            // each Set method below follows the same pattern.
            configData.MainPos.X = x;
            configData.MainPos.Y = y;
            configData.MainPos.Width = width;
            configData.MainPos.Height = height;
        }

        /// <summary>
        /// Stores the state as given, with no check on its value.
        /// </summary>
        public void SetMainState(int state) {
            configData.MainState = state;
        }

        public int MainState {
            get {
                return configData.MainState;
            }
        }
        public Rectangle SearchPatientPos {
            get {
                return configData.SearchPatientPos;
            }
        }

        /// <summary>
        /// 환자정보 조회창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetPatientPos(int x, int y, int width, int height) {
            configData.SearchPatientPos.X = x;
            configData.SearchPatientPos.Y = y;
            configData.SearchPatientPos.Width = width;
            configData.SearchPatientPos.Height = height;
        }

        /// <summary>
        /// 상병조회창 위치
        /// </summary>
        public Rectangle SearchDiseasePos {
            get {
                return configData.SearchDiseasePos;
            }
        }
        /// <summary>
        ///  상병 조회창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetDiseasePos(int x, int y, int width, int height) {
            configData.SearchDiseasePos.X = x;
            configData.SearchDiseasePos.Y = y;
            configData.SearchDiseasePos.Width = width;
            configData.SearchDiseasePos.Height = height;
        }

        /// <summary>
        ///  증상조회창 위치
        /// </summary>
        public Rectangle SearchSymptomPos {
            get {
                return configData.SearchSymptomPos;
            }
        }
        /// <summary>
        /// 증상 조회창 위치 셋팅
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetSymptomPos(int x, int y, int width, int height) {
            configData.SearchSymptomPos.X = x;
            configData.SearchSymptomPos.Y = y;
            configData.SearchSymptomPos.Width = width;
            configData.SearchSymptomPos.Height = height;
        }
        /// <summary>
        /// 서식선택창 위치
        /// </summary>
        public Rectangle SelectFormPos {
            get {
                return configData.SelectFormPos;
            }
        }
        /// <summary>
        /// 서식선택창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetSelectFormPos(int x, int y, int width, int height) {
            configData.SelectFormPos.X = x;
            configData.SelectFormPos.Y = y;
            configData.SelectFormPos.Width = width;
            configData.SelectFormPos.Height = height;
        }

        /// <summary>
        ///  내원일별 조회창 위치
        /// </summary>
        public Rectangle ViewInDatePos {
            get {
                return configData.ViewInDatePos;
            }
        }

        /// <summary>
        /// 내원일별조회 창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetViewInDatePos(int x, int y, int width, int height) {
            configData.ViewInDatePos.X = x;
            configData.ViewInDatePos.Y = y;
            configData.ViewInDatePos.Width = width;
            configData.ViewInDatePos.Height = height;
        }

        /// <summary>
        ///  발행문서 조회창 위치
        /// </summary>
        public Rectangle SearchIssuedDocumentPos {
            get {
                return configData.SearchIssuedDocumentPos;
            }
        }
        /// <summary>
        /// 발행문서 조회창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetIssuedDocumentPos(int x, int y, int width, int height) {
            configData.SearchIssuedDocumentPos.X = x;
            configData.SearchIssuedDocumentPos.Y = y;
            configData.SearchIssuedDocumentPos.Width = width;
            configData.SearchIssuedDocumentPos.Height = height;
        }

        /// <summary>
        ///  기간조회창 위치
        /// </summary>
        public Rectangle SelectDatePos {
            get {
                return configData.SelectDatePos;
            }
        }
        /// <summary>
        /// 기간조회창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetSelectDatePos(int x, int y, int width, int height) {
            configData.SelectDatePos.X = x;
            configData.SelectDatePos.Y = y;
            // Only the position comes from the caller: width and height are always reset to 440 by
            // 550, the size the constructor gives this window, whatever values are passed.
            configData.SelectDatePos.Width = 440;
            configData.SelectDatePos.Height = 550;
        }

        /// <summary>
        ///  기관선택창 위치
        /// </summary>
        public Rectangle ViewChoiceHospitalPos {
            // Reads the field spelled ViewChoidsHospitalPos; that field name, not this property
            // name, is the key written to FForm.Config.
            get {
                return configData.ViewChoidsHospitalPos;
            }
        }
        /// <summary>
        /// 기관선택창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetViewChoiceHospitalPos(int x, int y, int width, int height) {
            configData.ViewChoidsHospitalPos.X = x;
            configData.ViewChoidsHospitalPos.Y = y;
            configData.ViewChoidsHospitalPos.Width = width;
            configData.ViewChoidsHospitalPos.Height = height;
        }

        /// <summary>
        ///  견본불러오기창 위치
        /// </summary>
        public Rectangle OpenSamplePos {
            get {
                return configData.OpenSamplePos;
            }
        }
        /// <summary>
        /// 견본불러오기창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetOpenSamplePos(int x, int y, int width, int height) {
            configData.OpenSamplePos.X = x;
            configData.OpenSamplePos.Y = y;
            configData.OpenSamplePos.Width = width;
            configData.OpenSamplePos.Height = height;
        }

        /// <summary>
        ///  견본저장창 위치
        /// </summary>
        public Rectangle SaveSamplePos {
            get {
                return configData.SaveSamplePos;
            }
        }
        /// <summary>
        /// 견본저장창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetSaveSamplePos(int x, int y, int width, int height) {
            configData.SaveSamplePos.X = x;
            configData.SaveSamplePos.Y = y;
            configData.SaveSamplePos.Width = width;
            configData.SaveSamplePos.Height = height;
        }

        /// <summary>
        ///  기관선택창 위치
        /// </summary>
        public Rectangle HospitalsPos {
            get {
                return configData.HospitalsPos;
            }
        }
        /// <summary>
        /// 기관선택창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetHospitalsPos(int x, int y, int width, int height) {
            configData.HospitalsPos.X = x;
            configData.HospitalsPos.Y = y;
            configData.HospitalsPos.Width = width;
            configData.HospitalsPos.Height = height;
        }

        /// <summary>
        ///  의료진선택창 위치
        /// </summary>
        public Rectangle UserPos {
            get {
                return configData.UserPos;
            }
        }
        /// <summary>
        ///  의료진선택창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetUserPos(int x, int y, int width, int height) {
            configData.UserPos.X = x;
            configData.UserPos.Y = y;
            configData.UserPos.Width = width;
            configData.UserPos.Height = height;
        }

        /// <summary>
        ///  서식설정창 위치
        /// </summary>
        public Rectangle SetupPos {
            get {
                return configData.SetupPos;
            }
        }
        /// <summary>
        /// 서식설정창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetSetupPos(int x, int y, int width, int height) {
            configData.SetupPos.X = x;
            configData.SetupPos.Y = y;
            configData.SetupPos.Width = width;
            configData.SetupPos.Height = height;
        }

        /// <summary>
        ///  진단서 미리보기창 위치
        /// </summary>
        public Rectangle PreviewPos {
            get {
                return configData.PreviewPos;
            }
        }
        /// <summary>
        /// 진단서 미리보기창 위치 설정
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetPreviewPos(int x, int y, int width, int height) {
            configData.PreviewPos.X = x;
            configData.PreviewPos.Y = y;
            configData.PreviewPos.Width = width;
            configData.PreviewPos.Height = height;
        }

        /// <summary>
        /// Live list of disabled toolbar button values; callers change it directly, and the change
        /// is saved by the next SaveConfiguration.
        /// </summary>
        public List<int> ToolBars {
            get {
                return configData.ToolBars;
            }
        }

        /// <summary>
        /// Pass-through to the record with no range check.
        /// </summary>
        public float SliderWidth {
            get {
                return this.configData.SliderWidth;
            }
            set {
                this.configData.SliderWidth = value;
            }
        }

        /// <summary>
        /// 환경설정 데이터 읽기.
        /// FForm.Config
        /// </summary>
        public void LoadConfiguration() {

            // 파일명 변경->FForm.Config
            string configFile = Path.Combine(UBYsrFolder.GetFolder(), @"exe\FForm.Config");

            // Malformed JSON makes DeserializeObject throw, and that exception is not caught here.
            // It leaves LoadConfiguration before the recent list is read.
            if ( File.Exists(configFile)) {

                string jsonString = File.ReadAllText(configFile);
                // An empty file leaves configData as it was, which is null unless Data was
                // assigned earlier; a file holding just the JSON text null also yields null and
                // falls through to the defaults below.
                if (!string.IsNullOrEmpty(jsonString)) {
                    this.configData = JsonConvert.DeserializeObject<FormConfigData>(jsonString);
                }
            }

            // doc.ini in the folder named by the windir variable is opened whenever it exists, but
            // its values are read only when no JSON settings were obtained.
            UBIniProfile iniProfile = null;
            string iniFile = Path.Combine(Environment.GetEnvironmentVariable("windir"), @"doc.ini");
            if (File.Exists(iniFile)) {
                iniProfile = new UBIniProfile(iniFile);
            }

            // Fallback: fresh constructor defaults, then the login ID and main window rectangle
            // from the INI file when one was found.
            if (this.configData == null) {
                this.configData = new FormConfigData();

                if (iniProfile != null) {
                    // Any exception from the INI reads is swallowed. If GetValue succeeds and
                    // GetValueRect throws, LastUserID keeps the INI value and MainPos keeps its
                    // centred default.
                    try {
                        configData.LastUserID = iniProfile.GetValue("LOGIN ID", "LOGIN");
                        configData.MainPos = iniProfile.GetValueRect("CURRENT POSITION", "DOCFORM01");
                    } catch {
                    }
                }

            }
            // Runs only once configData is non-null; copies the stored inquiry date into the cache
            // that InquiryDateTime returns.
            this.InquiryDocumentDate = configData.InquiryDocumentDate;

            // The recent list is loaded last, whichever way the settings were obtained.
            this.LoadRecentDocuments();
        }

        /// <summary>
        /// Replaces the in-memory recent list with the file's contents when the file exists; a
        /// missing file leaves the current list unchanged.
        /// </summary>
        protected void LoadRecentDocuments() {
            string xmlFile = Path.Combine(UBYsrFolder.GetFolder(), @"exe\RecentFForm.xml");
            if (File.Exists(xmlFile)) {
                using (StreamReader stream = new StreamReader(xmlFile)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<RecentDocument>));
                    try {
                        // A read or format error, including an empty file, is swallowed and the
                        // previous list is kept.
                        this.recents.RecentDocumentList = serializer.Deserialize(stream) as List<RecentDocument>;
                    } catch {
                    }
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// 환경설정 데이터 저장
        /// </summary>
        public void SaveConfiguration() {
            // 파일명 변경->FForm.Config
            string configFile = Path.Combine(UBYsrFolder.GetFolder(), @"exe\FForm.Config");
            // Null members such as an unset LastUserID are left out of the JSON, so on reload they
            // keep the constructor's value.
            string json = JsonConvert.SerializeObject(this.configData, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            // Writes only non-blank text whose first character is not NUL; otherwise the existing
            // file is left as it was. A null configData serializes to the text null, which passes
            // this check, and LoadConfiguration then treats that file as holding no settings.
            if (!string.IsNullOrEmpty(json.Trim()) && json[0] != '\0') {
                File.WriteAllText(configFile, json);
            }
            // The recent list is written every time, even when the JSON write was skipped.
            this.SaveRecentDocument();
        }

        protected void SaveRecentDocument() {
            // Constructing the StreamWriter creates or truncates RecentFForm.xml at once, before
            // the XML text below is produced.
            StreamWriter stream = new StreamWriter(Path.Combine(UBYsrFolder.GetFolder(), @"exe\RecentFForm.xml"));
            XmlSerializer serializer = new XmlSerializer(typeof(List<RecentDocument>));
            string str = string.Empty;
            // The list is first serialized as UTF-8 into memory and read back as a string. The
            // writer is flushed and the stream rewound to the start so ReadToEnd sees the whole
            // document.
            using (MemoryStream ms = new MemoryStream()) {
                using (XmlTextWriter txtwriter = new XmlTextWriter(ms, Encoding.UTF8)) {
                    serializer.Serialize(txtwriter, this.recents.RecentDocumentList);
                    txtwriter.Flush();
                    ms.Seek(0, SeekOrigin.Begin);

                    using (StreamReader rs = new StreamReader(ms, Encoding.UTF8)) {
                        str = rs.ReadToEnd();
                        rs.Close();
                    }
                    txtwriter.Close();
                }
                ms.Close();
            }
            // WriteLine adds a line break after the XML text.
            stream.WriteLine(str);
            stream.Close();
        }

        /// <summary>
        /// Puts a document at the front of the recent list, drops an older entry with the same ID
        /// and caps the list at 50; nothing reaches disk until SaveConfiguration.
        /// </summary>
        public void PutLastForm(string documentID, string name) {

            RecentDocument doc = new RecentDocument();
            doc.ID = documentID;
            doc.Name = name;

            // The new entry goes in first, so the duplicate search starts at index 1 and skips it.
            // Example: [A, B, C] with B becomes [B, A, B, C], then the B at index 2 is removed to
            // give [B, A, C].
            Recents.Insert(0, doc);

            // The loop stops at the first older match, so a list that already held two copies of
            // the ID keeps one of them.
            for (int i = 1; i < Recents.Count; i++) {
                if (Recents[i].ID == documentID) {
                    Recents.RemoveAt(i);
                    break;
                }
            }
            // Removes from the end down to index 50, leaving indices 0 to 49. After one insert
            // with no duplicate into a list of 50, the count is 51 and only index 50, the oldest
            // entry, is removed.
            if (Recents.Count > 50) {
                for (int i = Recents.Count - 1; i >= 50; i--) {
                    Recents.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 진료결과 조회기간
        /// </summary>
        public DateTime InquiryDateTime {
            // Returns the cached copy, not the record's field; the two differ only when Data was
            // replaced after loading or the record was changed directly.
            get {
                return this.InquiryDocumentDate;
            }
            set {
                // Writes both copies, so the saved value and the value read back stay equal.
                this.configData.InquiryDocumentDate = value;
                this.InquiryDocumentDate = value;
            }
        }

        /// <summary>
        /// Linear search by ID that returns the stored instance, so edits to the result are saved
        /// with the record.
        /// </summary>
        public UBReportHeaderConfigInfoData GetColumnConfig(string id) {
            for (int i = 0; i < configData.ColumnInfo.Count; i++) {
                if (configData.ColumnInfo[i].ID == id) {
                    return configData.ColumnInfo[i];
                }
            }
            // No entry matched: a new one carrying the ID is appended and returned. The method
            // therefore never returns null, and a second call with the same ID gets this same
            // object.
            UBReportHeaderConfigInfoData data = new UBReportHeaderConfigInfoData();
            data.ID = id;
            configData.ColumnInfo.Add(data);
            return data;
        }

        /// <summary>
        /// This and the following properties pass straight through to the record; values are stored
        /// as given and persist only after SaveConfiguration.
        /// </summary>
        public float PreviewScale {
            get { return configData.PreviewScale; }
            set { this.configData.PreviewScale = value; }
        }

        public int SearchHistoryType {
            get { return configData.SearchHistoryType; }
            set { this.configData.SearchHistoryType = value; }
        }

        public int SearchDiseaseType {
            get { return configData.SearchDiseaseType; }
            set { this.configData.SearchDiseaseType = value; }
        }
        public int SearchSymptomType {
            get { return configData.SearchSymptomType; }
            set { this.configData.SearchSymptomType = value; }
        }
        public int SearchPatientType {
            get { return configData.SearchPatientType; }
            set { this.configData.SearchPatientType = value; }
        }
        public int InDateViewYmd {
            get { return configData.InDateViewYmd; }
            set { this.configData.InDateViewYmd = value; }
        }
        public bool InDateViewIncludeDisease {
            get { return configData.InDateViewIncludeDisease; }
            set { this.configData.InDateViewIncludeDisease = value; }
        }

        public bool ShowCurrentPatientInDocList {
            get { return configData.ShowCurrentPatientInDocList; }
            set { this.configData.ShowCurrentPatientInDocList = value; }
        }
    }
    /// <summary>
    /// Public string fields with no behaviour in this file; each starts null.
    /// </summary>
    public class UBLabData {


        public string kname;
        public string ename;
        public string exgubun;
        public string rsman;
        public string reman;
        public string refman;
        public string rswom;
        public string rewom;
        public string refwom;
        public string rschi;
        public string rechi;
        public string refchi;
        public string sutaknum;
    }
}
