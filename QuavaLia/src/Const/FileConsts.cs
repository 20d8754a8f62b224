/*
 * Holds bare file names as static readonly strings. DBServerIniFilename matches the file named in
 * ErrorMessages.DBServerINIFileNotFound.
 */
namespace QuavaLia.Const
{
    /// <summary>
    /// 파일/폴더 관련 상수들을 모아놓은 클래스
    /// </summary>
    public static class FileConsts
    {
        public static readonly string GalahadFilename = "Galahad.dll";
        public static readonly string DBServerIniFilename = "DBServer.ini";
        /// <summary>
        /// The field name and its value spell the word differently; callers use the field name as
        /// written.
        /// </summary>
        public static readonly string YSRCromeFilename = "YSRChrome.exe";
        public static readonly string TPatientVerificationFilename = "TPatientVerification.exe";
    }
}
