using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public static class Program
    {
        /// <summary>
        /// FForm [userID password [LoadCert docID chartNo | SearchCert issuedDocID docID chartNo]]:
        /// with a user and password (called from the EMR) it logs in at once, otherwise it shows the
        /// login dialog; then the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Prepare();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            UBParamParser param = new UBParamParser();
            param.Parse(args);

            FormModel model = new FormModel();
            if (!Login(model, param)) return;

            Application.Run(new Main(model) { Param = param });
        }

        /// <summary>
        /// Korean culture (the code's dates are yyyy-MM-dd), and on Linux the YSR2000 folder as
        /// %windir% (doc.ini) with its exe\ and temp\ folders.
        /// </summary>
        public static void Prepare()
        {
            CultureInfo ko = new CultureInfo("ko-KR");
            Thread.CurrentThread.CurrentCulture = ko;
            Thread.CurrentThread.CurrentUICulture = ko;
            CultureInfo.DefaultThreadCurrentCulture = ko;
            CultureInfo.DefaultThreadCurrentUICulture = ko;

            string folder = UBYsrFolder.GetFolder();
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("windir")))
                Environment.SetEnvironmentVariable("windir", folder);
            // One folder per name whatever its case (the parts write "Exe"/"exe", "Temp"/"temp").
            foreach (string name in new[] { "Exe", "Temp" })
                if (!Directory.GetDirectories(folder).Any(d => string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase)))
                    Directory.CreateDirectory(Path.Combine(folder, name));
        }

        /// <summary>The EMR's user and password log in without the dialog; otherwise the dialog until OK or Cancel.</summary>
        public static bool Login(FormModel model, UBParamParser param)
        {
            if (param.IsCallFromDoctor || param.IsCallSearchCert)
            {
                if (model.Login(param.userID, param.password, true)) return true;
            }
            using (LoginDlg dlg = new LoginDlg())
            {
                dlg.Model = model;
                return dlg.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
