using System;
using System.Data;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>
    /// 처방 코드 표시: 병원이 약품에 붙인 자체 코드(BASECODE.FACECODE)를 쓰는지, 쓰면 조회 열 FACECODE 를 만든다.
    /// </summary>
    public class YSRTrTable
    {
        /// <summary>병원 자체 코드(FACECODE)가 하나라도 등록되어 있는지</summary>
        public static bool IsExistFACECodeInBASECODE()
        {
            DataTable dt = YSRConnect.FillWithParams("SELECT COUNT(*) FROM BASECODE WHERE COALESCE(FACECODE, '') <> ''", "BASECODE");
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>처방(TR 별칭)의 자체 코드 열 "… AS FACECODE, " (aSetFACECode 가 있으면 그 식을 쓴다)</summary>
        public static string SetFACECODE(string aSetFACECode, enOutIn aOutIn, string aYear)
        {
            if (!string.IsNullOrEmpty(aSetFACECode)) return aSetFACECode;
            return FaceCodeColumn("TR.TRCODE");
        }

        /// <summary>청구 처방 표(T 별칭)의 자체 코드 열 "… AS FACECODE, "</summary>
        public static string SetFACECODEBohum(string aSetFACECode, string aClaimTrTable)
        {
            if (!string.IsNullOrEmpty(aSetFACECode)) return aSetFACECode;
            return FaceCodeColumn("T.UCODE");
        }

        private static string FaceCodeColumn(string aCodeColumn)
        {
            return "COALESCE((SELECT MAX(BC.FACECODE) FROM BASECODE BC WHERE BC.UCODE = " + aCodeColumn + "), '') AS FACECODE, ";
        }
    }

    /// <summary>
    /// 청구 명세서 표 이름: [기관구분] + 보험종류(BM 보험, BH 보호, SJ 산재, JB 자보, JH 재해) + NOR/DIS/TR + 연도,
    /// 정신과 선행등록 표는 앞에 CGJ. 종류 번호: 0 보험외래, 1 보호외래, 2 보험입원, 3 보호입원, 4 산재전체,
    /// 5 산재외래, 6 산재입원, 7 자동차보험, 8 재해 (외래·입원은 한 표에 ADMOPD 로 나뉜다).
    /// </summary>
    public class YSRBohumTable
    {
        private static string Kind(int aKind)
        {
            switch (aKind)
            {
                case 0: case 2: return "BM";
                case 1: case 3: return "BH";
                case 4: case 5: case 6: return "SJ";
                case 7: return "JB";
                default: return "JH";
            }
        }

        private static string Prefix(string aUserId)
        {
            return GetPoly() ? GetPolyNum(aUserId) : string.Empty;
        }

        public static string CGNormalTable(string aYear, int aKind, string aUserId) { return Prefix(aUserId) + Kind(aKind) + "NOR" + aYear; }
        public static string CGDisTable(string aYear, int aKind, string aUserId) { return Prefix(aUserId) + Kind(aKind) + "DIS" + aYear; }
        public static string CGTrTable(string aYear, int aKind, string aUserId) { return Prefix(aUserId) + Kind(aKind) + "TR" + aYear; }
        public static string CGJNormalTable(string aYear, int aKind, string aUserId) { return Prefix(aUserId) + "CGJ" + Kind(aKind) + "NOR" + aYear; }
        public static string CGJDisTable(string aYear, int aKind, string aUserId) { return Prefix(aUserId) + "CGJ" + Kind(aKind) + "DIS" + aYear; }
        public static string CGJTrTable(string aYear, int aKind, string aUserId) { return Prefix(aUserId) + "CGJ" + Kind(aKind) + "TR" + aYear; }

        /// <summary>월별 진료비 청구 집계 표</summary>
        public static string JinryobiTable(string aYear, string aUserId) { return Prefix(aUserId) + "CGJINRYOBI" + aYear; }

        /// <summary>월별 진료비 미청구(NR) 집계 표</summary>
        public static string NRJinryobiTable(string aYear, string aUserId) { return Prefix(aUserId) + "NRCGJINRYOBI" + aYear; }

        /// <summary>올해의 정신과 선행등록 청구 표(CGJBHNOR&lt;올해&gt;)가 있는지</summary>
        public static bool GetPsy()
        {
            return YSRQueryCom.ExistsTablePublicationHistory("CGJBHNOR" + DateTime.Now.Year);
        }

        /// <summary>여러 요양기관이 한 데이터베이스를 쓰는지 (옵션 POLY = 1)</summary>
        public static bool GetPoly()
        {
            return YSRQueryCom.fctGetOptionValue("POLY") == "1";
        }

        /// <summary>여러 기관일 때 표 이름 앞에 붙는 기관 구분: "H" + 사용자의 요양기관번호 + "_"</summary>
        public static string GetPolyNum(string aUserId)
        {
            return "H" + YSRQueryCom.fctGetHosnum(aUserId) + "_";
        }
    }

    /// <summary>사용자별 프로그램 설정 (YSR2000\windows\&lt;프로그램&gt;.ini 의 [사용자] 구역)</summary>
    public class UBOptManager
    {
        private string m_UserId;
        private string m_IniFile;
        private System.Collections.Generic.Dictionary<string, string> m_Changed = new System.Collections.Generic.Dictionary<string, string>();

        public UBOptManager(string aUserId, string aAppName)
        {
            m_UserId = aUserId;
            m_IniFile = "C:\\Windows\\" + aAppName + ".ini";
        }

        public string ReadString(string aKey, string aDefault)
        {
            string v;
            if (m_Changed.TryGetValue(aKey, out v)) return v;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(512);
            CiniMgr.GetPrivateProfileString(m_UserId, aKey, aDefault, sb, 512, m_IniFile);
            return sb.ToString();
        }

        public void WriteString(string aKey, string aValue)
        {
            m_Changed[aKey] = aValue;
        }

        /// <summary>WriteString 으로 바꾼 값을 파일에 쓴다</summary>
        public void SaveOptions()
        {
            foreach (System.Collections.Generic.KeyValuePair<string, string> kv in m_Changed)
                CiniMgr.WritePrivateProfileString(m_UserId, kv.Key, kv.Value, m_IniFile);
            m_Changed.Clear();
        }
    }
}
