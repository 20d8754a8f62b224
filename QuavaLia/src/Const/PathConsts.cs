/*
 * Bare folder names with no path separators, kept as static readonly strings.
 */
namespace QuavaLia.Const
{
    public static class PathConsts
    {
        public static readonly string ExeFolder = "Exe";
        public static readonly string RaldanorFolder = "Raldanor";
        public static readonly string LogFolder = "Log";
    }
}
