/*
 * Holds the user-facing texts of the statistics program as public static strings. They cover
 * labels for output kinds, prompts and results around searching and exporting to external files,
 * and the favorites and user statistics of the main screen. The fields are not readonly, so any
 * code can replace a text at run time.
 */
namespace NorlaDor.YSR.YSRComClass
{
    /// <summary>통계 프로그램의 알림 글</summary>
    public class YSRMsgStr
    {
        /// <summary>
        /// Short labels that name an action or output kind, unlike the full-sentence messages below
        /// them.
        /// </summary>
        public static string Stat = "통계";
        public static string Excel = "엑셀";
        public static string Print = "출력";
        public static string Graph = "그래프";
        public static string OutLayer = "외부파일";
        public static string After_Search = "먼저 조회하십시오.";
        public static string Stat_Not_Support = "지원하지 않는 통계입니다.";
        public static string Graph_Not_Support = "그래프를 지원하지 않는 통계입니다.";
        public static string Not_Assist_Excel = "엑셀 변환을 지원하지 않는 통계입니다.";
        public static string Not_Assist_Print = "출력을 지원하지 않는 통계입니다.";
        public static string SupportOnlyExcel = "이 통계는 엑셀 변환만 지원합니다.";
        /// <summary>
        /// Question texts are worded as yes-or-no prompts, and the matching success and failure
        /// texts follow them.
        /// </summary>
        public static string Question_Out_Layer = "조회 결과를 외부파일로 내보내시겠습니까?";
        public static string Already_OutLayerFile_Exist = "같은 이름의 외부파일이 이미 있습니다. 덮어쓰시겠습니까?";
        public static string OutLayerTrue = "외부파일로 내보냈습니다.";
        public static string OutLayerFalse = "외부파일로 내보내지 못했습니다.";

        // 메인 화면(frmMain)
        public static string AppExeNonAuth = "통계 프로그램을 사용할 권한이 없습니다.";
        /// <summary>
        /// Texts from here down belong to the main screen: closing, login, favorites and user
        /// statistics.
        /// </summary>
        public static string Close_FnStat = "통계 프로그램을 종료하시겠습니까?";
        public static string Login = "로그인";
        public static string Favorite = "즐겨찾기";
        public static string UserStat = "사용자통계";
        public static string Select_Search_Item = "조회할 통계 항목을 선택하십시오.";
        public static string Already_Reg_Fav = "이미 즐겨찾기에 등록된 항목입니다.";
        public static string Question_Reg_Fav = "즐겨찾기에 등록하시겠습니까?";
        public static string No_Reg_Fav = "등록된 즐겨찾기가 없습니다.";
        public static string Question_Del_Fav = "즐겨찾기에서 삭제하시겠습니까?";
        public static string Result_Del_Fav = "즐겨찾기에서 삭제했습니다.";
        public static string Result_NoDel_Fav = "즐겨찾기를 삭제하지 못했습니다.";
        public static string Question_Return_OriName = "즐겨찾기 이름을 원래 이름으로 되돌리시겠습니까?";
        public static string Question_UserStat_Del = "사용자통계를 삭제하시겠습니까?";
        public static string UserStat_NoDel = "사용자통계를 삭제하지 못했습니다.";
    }
}
