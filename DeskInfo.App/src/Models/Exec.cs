/*
 * Process-wide run mode; CefGlobals compares it against ExecType.STG.
 */
namespace DeskInfo.App.Models
{
    public static class Exec
    {
        public static ExecType Mode { get; set; }
    }
}
