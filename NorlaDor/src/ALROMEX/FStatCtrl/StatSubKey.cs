using System;
using System.Data;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.ALROMEX.FStatCtrl
{
    /// <summary>
    /// 위 그리드에서 고른 줄 → 아래 그리드 조회의 열쇠 글 (조회 클래스가 aSubQuery/aDetailQuery 로 받아 풀어 쓴다).
    /// 같은 글이 그 그리드 출력·엑셀의 부제(m_SubCap)로 보고서에 가서, 보고서가 보이는 부분(처방 이름 따위)도 담는다.
    /// 날짜 열은 yyyy-MM-dd 로 적는다. 따로 적지 않은 통계는 첫 열의 값이다.
    /// aColumn: 두 번 누른 칸의 열 이름 (열에 따라 열쇠가 다른 통계).
    /// </summary>
    public static class StatSubKey
    {
        public static string Make(YSRStatSearchCondi aCondi, int aLevel, DataRow aRow, string aColumn = null)
        {
            switch (aCondi.StatId)
            {
                case enSubject.CgMonthManual:
                    // 월별청구서: 열(보호 BOHO, 그 밖은 보험)과 외래/입원 조건 → 0 외래보험, 1 입원보험, 2 외래보호, 3 입원보호;
                    // 세부는 청구코드 (빈 코드는 ' ', 조회 클래스가 UCODE = '' 로 되돌린다)
                    if (aLevel == 1) return ((aColumn == "BOHO" ? 2 : 0) + (aCondi.OutIn == enOutIn.In ? 1 : 0)).ToString();
                    string code = Join(aRow, "", "UCODE");
                    return code.Length == 0 ? " " : code;
                case enSubject.JrDisManual:
                    if (aLevel == 1) return Join(aRow, ",", "SCODE", "KNAME");
                    return Join(aRow, "", "AGE");
                case enSubject.CgOrderManual:
                    return Join(aRow, ",", "UCODE", "CGC", "CGNAME");
                case enSubject.CgDisManual:
                case enSubject.CgDis2Manual:
                    return Join(aRow, "|", "SCODE", "KNAME");
                case enSubject.JrHyangJungManual:
                    return Join(aRow, "|", "UCODE") + "|" + aCondi.StartDate + "/" + aCondi.EndDate + "|" + Join(aRow, "|", "KNAME");
                case enSubject.evalhyp:
                case enSubject.evaldia:
                    return Join(aRow, "|", "INDEXNAME");
                case enSubject.PsDayJsManual:
                    return Join(aRow, "|", "JSDATE");
                case enSubject.JrNgyManual:
                    return aLevel == 1 ? Join(aRow, "|", "YCODE", "BEGINDATE", "YNAME") : Join(aRow, "|", "JSDATE");
                case enSubject.JrOrderManual:
                    return aLevel == 1 ? Join(aRow, "¿", "YCODE", "CGCODE", "BEGINDATE", "YNAME") : Join(aRow, "|", "JSDATE");
                case enSubject.JrJindanseoManual:
                    return Join(aRow, "|", "JDSNAME");
                case enSubject.JrDefiniteStat:
                    return Join(aRow, "|", "JSDATE");
                case enSubject.Checkup:
                    return Join(aRow, "|", "CHECKUPDATE", "WORKPLACEAREATYPE");
                case enSubject.UsOrderManual:
                    return aLevel == 1 ? Join(aRow, "|", "YCODE", "BEGINDATE", "YNAME", "CGCODE") : Join(aRow, "|", "JSDATE");
                case enSubject.PSMobileJSManual:
                    if (aLevel == 2) return Join(aRow, "|", "JSDATE");
                    break;
            }
            return Value(aRow, 0);
        }

        /// <summary>
        /// 세부 그리드 출력·엑셀의 부제: 기간별처방·비급여처방·사용자통계의 세부 보고서는 위 열쇠(처방 이름을 담은)와, 연령별상병통계의 세부 보고서([상병, 연령])는 위 열쇠(상병)와
        /// 세부 열쇠를 ", " 로 이어 읽는다 (기간별처방의 합계 줄 둘이면 "¿¿¿, 합계"). 사용자통계의 세부 보고서는 "코드|기간|이름, 날짜" 의
        /// 셋째 부분을 보이므로, 위 열쇠의 넷째 부분(청구코드) 대신 날짜를 붙인다. 그 밖의 통계는 세부 열쇠 그대로.
        /// </summary>
        public static string Caption(YSRStatSearchCondi aCondi, string aUpperKey, string aKey)
        {
            switch (aCondi.StatId)
            {
                case enSubject.UsOrderManual:
                    return aUpperKey.Substring(0, aUpperKey.LastIndexOf('|')) + ", " + aKey;
                case enSubject.JrOrderManual:
                case enSubject.JrNgyManual:
                case enSubject.JrDisManual:
                    return aUpperKey + ", " + aKey;
            }
            return aKey;
        }

        private static string Join(DataRow aRow, string aSeparator, params string[] aColumns)
        {
            string[] parts = new string[aColumns.Length];
            for (int i = 0; i < aColumns.Length; i++)
                parts[i] = aRow.Table.Columns.Contains(aColumns[i]) ? Text(aRow[aColumns[i]]) : string.Empty;
            return string.Join(aSeparator, parts);
        }

        private static string Value(DataRow aRow, int aColumn)
        {
            return aRow.Table.Columns.Count > aColumn ? Text(aRow[aColumn]) : string.Empty;
        }

        private static string Text(object aValue)
        {
            if (aValue is DateTime) return ((DateTime)aValue).ToString("yyyy-MM-dd");
            return Convert.ToString(aValue).Trim();
        }
    }
}
