/*
 * Collects user-facing Korean error texts, English developer messages and integer database result
 * codes as static readonly fields in three separate static classes.
 */
namespace QuavaLia.Const.ErrorConst
{
    public static class ErrorMessages
    {
        /// <summary>
        /// Names the same DBServer.ini file as FileConsts.DBServerIniFilename.
        /// </summary>
        public static readonly string DBServerINIFileNotFound = "의사랑 데이터베이스 연결 설정 정보(DBServer.ini)를 조회할 수 없습니다.";
        public static readonly string ExceptionThrown = "오류가 발생했습니다.";
        public static readonly string FailToCancel = "취소 작업이 실패하였습니다.";
        public static readonly string FailToCreateForm = "폼 생성에 실패하였습니다.";
        public static readonly string FailToDelete = "삭제작업을 실패하였습니다.";
        public static readonly string FailToFindYSR2000InstallPath = "의사랑2000 설치 경로를 찾을 수 없습니다";
        public static readonly string FailToSave = "저장이 실패하였습니다.";
        public static readonly string FailToSetValuesWithDefault = "기본값으로 설정에 실패하였습니다.";
        public static readonly string FailToUpdate = "수정작업을 실패하였습니다.";
        public static readonly string FileNotFound = "파일이 존재하지 않습니다.";
        public static readonly string InvalidBirthday = "생일은 현재날짜보다 빨라야 합니다.";
        public static readonly string InvalidConnectionString = "DB연결 문자열을 만들지 못했습니다";
        /// <summary>
        /// This text states that the rounding step must be greater than 0 and shaped like 0.01,
        /// 0.1, 1, 10 or 100.
        /// </summary>
        public static readonly string InvalidRoundDecimals = "decimals는 0.01, 0.1, 1, 10, 100 등과 같은 형식으로 0보다 큰 값이 입력되어야 합니다.";
        public static readonly string NotSelectDeleteItem = "삭제할 항목이 선택되지 않았습니다.";
        /// <summary>
        /// These two messages are in English, even though they sit among the Korean user-facing
        /// texts.
        /// </summary>
        public static readonly string LoginCanceled = "Login Canceled";
        public static readonly string NotPermittedPC = "Not Permitted PC";
        public static readonly string CantOpenSubKeyInRegistry = "레지스트리 정보에 접근할 수 없습니다.";
        public static readonly string InvalidArguments = "잘못된 매개변수입니다.";
    }

    /// <summary>
    /// English messages for developers, such as a type argument that must be an Enum or a missing
    /// dictionary key. They are kept apart from the Korean texts shown to users.
    /// </summary>
    public static class DevErrorMessgaes
    {
        public static readonly string MustBeEnumType = "T must be an Enum type.";
        public static readonly string InvalidArgumentValue = "The argument is invalid.";
        public static readonly string NotExistKeyInDictionary = "The key is not exists in the dictionary";
        public static readonly string ExceptionIsNull = "Exception is NULL.";
    }

    /// <summary>
    /// Three different integer values (50001, -1 and 0), so a result compared against them can
    /// match at most one.
    /// </summary>
    public static class DbErrorCode
    {
        public static readonly int TableLocked = 50001;
        public static readonly int QueryError = -1;
        public static readonly int IntendedQueryError = 0;
    }
}
