/*
 * Holds the application name given at construction and reports this computer's default printer. A
 * new PrinterSettings starts on the system default printer; its name is returned when IsValid
 * confirms that printer exists, otherwise an empty string, also on any exception.
 */
using System.Drawing.Printing;

namespace NorlaDorPack.SINAI.Ctrl.ubPrinter
{
    /// <summary>프로그램이 쓸 프린터: 이 컴퓨터의 기본 프린터</summary>
    public class ubMPrinter
    {
        private string m_AppName;

        public ubMPrinter(string aAppName)
        {
            m_AppName = aAppName;
        }

        /// <summary>기본 프린터 이름 (없으면 빈 글자)</summary>
        public string DPrinter
        {
            get
            {
                try
                {
                    PrinterSettings ps = new PrinterSettings();
                    return ps.IsValid ? ps.PrinterName : string.Empty;
                }
                catch (System.Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
