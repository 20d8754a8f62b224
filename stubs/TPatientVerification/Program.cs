// Stand-in for the EMR's patient identity check TPatientVerification.exe (started by QuavaLia from {YSR2000}\Raldanor with: hospital, user, chart, 1, next process, visit date, visit no).
// It records what it was given: one line per start, the arguments quoted, appended to
// Log/TPatientVerification.log under the current directory (the YSR2000 folder the agent runs in), then exits.
using System;
using System.IO;
using System.Linq;

namespace TPatientVerification
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Directory.CreateDirectory("Log");
            File.AppendAllText(Path.Combine("Log", "TPatientVerification.log"), string.Join(" ", args.Select(a => "\"" + a + "\"")) + Environment.NewLine);
        }
    }
}
