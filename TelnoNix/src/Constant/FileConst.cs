/*
 * Provides two static file-name strings, a DLL and an EXE, for other code to reference.
 */
namespace TelnoNix.Constant
{
    public static class FileConst
    {
        /// <summary>ワーカーエージェントのファイル名</summary>
        public static string GalahadFilename = "Galahad.dll";
        /// <summary>エージェントのファイル名</summary>
        public static string QuavaLiaFilename = "QuavaLia.exe";
    }
}
