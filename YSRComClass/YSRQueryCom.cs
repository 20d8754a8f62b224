/*
 * Static lookups against the statistics database, each sending one query with positional ?
 * parameters through YSRConnect.FillWithParams. Each either returns the table or reads its first
 * cell. UsingRegiMasking is built on fctGetOptionValue, and CheckBillRenewal on
 * ExistsTablePublicationHistory, so each pair shares its query and its result on no match.
 */
using System;
using System.Data;

namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>통계 공통 조회: 열 권한, 환경설정 값, 표 유무, 발행 이력</summary>
    public class YSRQueryCom
    {
        /// <summary>
        /// 통계의 열(STATCOLS.COL)과 사용자 그룹의 권한(STATAUTH.AUTH, 1 = 보임). 모든 그리드의 열이 온다.
        /// </summary>
        public static DataTable GetColumnAuth(YSRStatSearchCondi aCondi)
        {
            // Parameters bind in order: the statistic id as its integer enum value, then the user
            // id; a user with no active group makes the subquery NULL, so no rows return.
            return YSRConnect.FillWithParams(
                "SELECT C.COL, A.AUTH FROM STATCOLS C, STATAUTH A " +
                "WHERE C.STATID = ? AND C.STATID = A.STATID AND C.COLID = A.COLID " +
                "AND A.GROUPID = (SELECT GROUPID FROM GROUPUSER WHERE USERID = ? AND ISUSE = 1) " +
                "ORDER BY C.GRIDORDER, C.COLID", "STATAUTH",
                UBString.ConvEnumToInt(aCondi.StatId), aCondi.UserId);
        }

        /// <summary>환경설정 값 (FOPTION.SETUPVALUE, 없으면 빈 글자)</summary>
        public static string fctGetOptionValue(string aSetupSect)
        {
            DataTable dt = YSRConnect.FillWithParams("SELECT SETUPVALUE FROM FOPTION WHERE SETUPSECT = ?", "FOPTION", aSetupSect);
            // Only the first row is read; a DBNull value converts to an empty string before Trim.
            return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]).Trim() : string.Empty;
        }

        /// <summary>주민번호를 가려서 보이는지 (옵션 USE FSTAT REGI MASKING)</summary>
        public static bool UsingRegiMasking()
        {
            return fctGetOptionValue("USE FSTAT REGI MASKING") == "1";
        }

        /// <summary>표나 뷰가 있는지</summary>
        public static bool ExistsTablePublicationHistory(string aTableName)
        {
            // PostgreSQL is searched only in the dba schema, with the name lower-cased to match
            // its stored identifiers; otherwise SQL Anywhere's SYS.SYSTABLE is asked by exact
            // name.
            string sql = YSRConnect.UsingPostgreSql
                ? "SELECT COUNT(*) FROM pg_class C, pg_namespace N WHERE C.relnamespace = N.oid AND N.nspname = 'dba' AND C.relname = lower(?)"
                : "SELECT COUNT(*) FROM SYS.SYSTABLE WHERE TABLE_NAME = ?";
            return Convert.ToInt32(YSRConnect.FillWithParams(sql, "SYSTABLE", aTableName).Rows[0][0]) > 0;
        }

        /// <summary>새 수납(영수증 BILLO) 체계를 쓰는지</summary>
        public static bool CheckBillRenewal()
        {
            return ExistsTablePublicationHistory("BILLO");
        }

        /// <summary>사용자의 요양기관번호</summary>
        public static string fctGetHosnum(string aUserId)
        {
            DataTable dt = YSRConnect.FillWithParams("SELECT YOYANGNUM FROM USERINFO WHERE USERID = ?", "USERINFO", aUserId);
            return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0]).Trim() : string.Empty;
        }

        /// <summary>수가코드가 보험(청구코드가 있는) 코드인지</summary>
        public static bool fctIsInsured(string aTrCode, string aUserId)
        {
            // A null or empty CGCODE counts as not insured.
            DataTable dt = YSRConnect.FillWithParams("SELECT COUNT(*) FROM SUGACODE WHERE UCODE = ? AND COALESCE(CGCODE, '') <> ''", "SUGACODE", aTrCode);
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>기간 안의 발행번호 이력 (PUBNUM, MID, MNAME)</summary>
        public static DataTable LoadPublicationInfosByPeriod(DateTime aStart, DateTime aEnd)
        {
            // The end bound is midnight after aEnd's date, with strict less-than, so all of aEnd's
            // day is included whatever its time.
            return YSRConnect.FillWithParams(
                "SELECT PUBNUM, MID, MNAME FROM STATPUBHISTORY WHERE PUBDATE >= ? AND PUBDATE < ? ORDER BY PUBNUM",
                "STATPUBHISTORY", aStart.Date, aEnd.Date.AddDays(1));
        }
    }
}
