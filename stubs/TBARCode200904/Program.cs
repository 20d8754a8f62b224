// Stand-in for the outside program TBARCode200904.exe (the OCS viewer that installs Exe\dls2dqr.dll), which
// FStat's 제약사별통계 and 진료대기시간 start from {YSR2000}\Tool when dls2dqr.dll is missing.
// It records what it was given: one line per start, the arguments quoted, appended to
// Log/TBARCode200904.log under the current directory (the YSR2000 folder the program runs in), then exits.
using System;
using System.IO;
using System.Linq;

namespace TBARCode200904
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Directory.CreateDirectory("Log");
            File.AppendAllText(Path.Combine("Log", "TBARCode200904.log"), string.Join(" ", args.Select(a => "\"" + a + "\"")) + Environment.NewLine);
        }
    }
}
