// Stand-in for the default web browser QuavaLia opens platform pages in on Linux (BrowserCommand setting, given the URL).
// It records what it was given: one line per start, the arguments quoted, appended to
// Log/Browser.log under the current directory (the YSR2000 folder the agent runs in), then exits.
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
