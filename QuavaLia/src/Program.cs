using QuavaLia.Util;
using System;
using System.IO;
using System.Windows.Forms;

namespace QuavaLia
{
    static class Program
    {
        /// <summary>
        /// The agent's start: its (hidden) main window, which starts the batch and the TCP server.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The log goes to the YSR2000 Log folder, which may not exist yet.
            Directory.CreateDirectory(PathUtil.GetYsrLogPath());
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmQuavaLia());
        }
    }
}
