// Stand-in for the EMR's embedded browser YSRChrome.exe (started by QuavaLia from {YSR2000}\Exe with: mode, url, caption, name).
// It records what it was given: one line per start, the arguments quoted, appended to
// Log/YSRChrome.log under the current directory (the YSR2000 folder the agent runs in), then exits.
using System;
using System.IO;
using System.Linq;

namespace YSRChrome
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Directory.CreateDirectory("Log");
            File.AppendAllText(Path.Combine("Log", "YSRChrome.log"), string.Join(" ", args.Select(a => "\"" + a + "\"")) + Environment.NewLine);
        }
    }
}
