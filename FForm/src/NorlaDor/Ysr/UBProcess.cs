using System.Diagnostics;

namespace NorlaDor.Ysr
{
    /// <summary>
    /// 外部プロセス起動をするクラス
    /// </summary>
    public class UBProcess
    {
        /// <summary>
        /// 컨트롤 패널의 dll을 모듈화 시킴
        /// </summary>
        /// <param name="param"></param>
        public static void RunControlPanel(string param)
        {
            // Linux has no control panel: the printers page of CUPS is opened instead.
            if (System.Environment.OSVersion.Platform == System.PlatformID.Unix) { try { Process.Start("xdg-open", "http://localhost:631/printers"); } catch (System.ComponentModel.Win32Exception) { } return; }
            //추가된 내용 : 컨트롤 패널을 DLL 상관없이 실행할수 있게된 프로세스
            Process process = new Process();

            process.StartInfo.FileName = "control.exe";     // 제어판 실행 파일
            process.StartInfo.Arguments = param;            // 제어판 인자
            process.StartInfo.CreateNoWindow = true;        // 숨기기
            // With shell execute off, control.exe runs directly with param as its arguments.
            // CreateNoWindow affects only console windows.
            process.StartInfo.UseShellExecute = false;      // Shell use

            process.Start(); // 제어판 시작
        }
    }
}
