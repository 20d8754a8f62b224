// DeskInfo (001) in a debug run (ExecMode=Debug) while the day's log file can't be written:
// the jobs go on without their log lines.
using DeskInfo.App.Models;
using NUnit.Framework;
using System;
using System.IO;
using System.Windows.Forms;

namespace DeskInfo.Tests
{
    public partial class DeskInfoTests
    {
        [Test]
        public void DebugRun_LogFileLocked_HomeOnDemandStillShows()
        {
            Refresh();
            var dir = Path.Combine(Application.StartupPath, "deskinfo-log");
            Directory.CreateDirectory(dir);
            var mode = Exec.Mode;
            Exec.Mode = ExecType.Debug;
            try
            {
                // Another program holds the day's log file.
                using (new FileStream(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    home.CopyData("deskinfo{\"Header\":\"m\",\"PCID\":\"PC01\",\"Data\":{\"EntryType\":\"2\"}}");
                    WaitScript(HomeBrowser(), "MainInitData");
                    Assert.That(home.Visible, Is.True);
                }
            }
            finally
            {
                Exec.Mode = mode;
            }
        }
    }
}
