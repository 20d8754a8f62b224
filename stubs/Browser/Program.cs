// Stand-in for the default web browser on Linux, given the URL: QuavaLia's platform pages (its BrowserCommand setting),
// and DeskInfo's links (home and settings pages, the toasts' "자세히 보기") and FStat's help-menu sites through xdg-open
// beside this file, which start.sh puts first on the programs' PATH.
// It records what it was given: one line per start, the arguments quoted, appended to
// Log/Browser.log under the current directory (the YSR2000 folder the program runs in), then exits.
using System;
using System.IO;
using System.Linq;

namespace Browser
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Directory.CreateDirectory("Log");
            File.AppendAllText(Path.Combine("Log", "Browser.log"), string.Join(" ", args.Select(a => "\"" + a + "\"")) + Environment.NewLine);
        }
    }
}
