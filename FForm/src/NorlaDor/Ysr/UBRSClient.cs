/*
 * Calls a remote file service identified by ServerIP, ServerPort and ServiceCode to download,
 * upload, check and delete files, and checks whether a server accepts TCP connections. Each
 * instance method first rejects an empty IP, an empty service code or port 0, then runs the remote
 * call. It times the call with a Stopwatch shared by all methods and stores the time in seconds,
 * so Elapse reflects only the most recent timed call. Download and Upload also record the returned
 * code in ErrorCode. The class additionally declares entry points into UBRSClient.dll with default
 * marshalling.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace NorlaDor.Ysr
{
    /// <summary>
    /// Summary description for UBRSClient.
    /// </summary>
    public class UBRSClient
    {
        /// <summary>
        /// Native binding; strings are marshalled with the DllImport defaults since no CharSet or
        /// calling convention is given.
        /// </summary>
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSGetFile
            (
                string serverIP,
                ushort serverPort,
                string serviceCode,
                string path,
                string destFile,
                string id,
                int option,
                string userId,  
                string pwd      
            );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSPutFile
            (
                string serverIP,
                ushort serverPort,
                string serviceCode,
                string path,
                string srcFile,
                int mode,
                StringBuilder retFolder,
                string id,
                int option,
                string userID,  
                string pwd      
            );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSCheckFile
            (
                string serverIP,
                ushort serverPort,
                string serviceCode,
                string path,
                string id,
                int option,
                string userID,  
                string pwd      
            );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSDeleteFile
            (
                string serverIP,
                ushort serverPort,
                string serviceCode,
                string path,
                string id,
                string userID,  
                string pwd      
            );

        /// <summary>
        /// Backup, file-time, window-handle and service-management entry points are declared here
        /// but not wrapped by any instance method.
        /// </summary>
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSBackup(
            string serverIP, 
            ushort serverPort,
            string serviceCode,
            string backupFile,
            string startDate,
            string endDate
        );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSGetFileTime
            (
                string serverIP,
                ushort serverPort,
                string serviceCode,
                string path,
                ref int wYear,
                ref int wMonth,
                ref int wDay,
                ref int wHour,
                ref int wMin,
                ref int wSec
            );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSSetFileTime
            (
                string serverIP,
                ushort serverPort,
                string serviceCode,
                string path,
                int wYear,
                int wMonth,
                int wDay,
                int wHour,
                int wMin,
                int wSec
            );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSSetHWND(IntPtr hWnd);

        [DllImport("UBRSClient.dll")]
        public static extern int UBRSCreateService(
            string serverIP, 
            ushort serverPort,
            string serviceCode,
            string directory,
            int allowAccessWeb
        );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSModifyService(
            string serverIP, 
            ushort serverPort, 
            string srcServiceCode,
            string dstServiceCode,
            string directory,
            int allowAccessWeb
        );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSDeleteService(
            string serverIP, 
            ushort serverPort,
            string serviceCode
        );
        [DllImport("UBRSClient.dll")]
        public static extern int UBRSStorageSpace(string serverIP, ushort serverPort, string serviceCode,
              ref long totalBytes, ref long freeBytes);

        /// <summary>
        /// Last measured duration in seconds, written by Download, Upload, DeleteFile and
        /// CheckFile.
        /// </summary>
        protected float elapse;
        protected Stopwatch sw = new Stopwatch();

        public UBRSClient()
        {
            // Port starts at this value, so the port-0 guard in each method only trips when a
            // caller explicitly sets 0.
            ServerPort = 9263;
        }
        public string ServerIP { get; set; }
        public ushort ServerPort { get; set; }
        public string ServiceCode { get; set; }
        public float Elapse => elapse;
        public int Download(string serverFile, string localFile)
        {
            // Invalid settings return -1 before the stopwatch is touched, so Elapse and ErrorCode
            // keep their previous values.
            if (String.IsNullOrEmpty(this.ServerIP) || String.IsNullOrEmpty(this.ServiceCode))
            {
                return -1;
            }

            if (this.ServerPort == 0)
            {
                return -1;
            }

            // Reset then Start makes the measurement cover only this call, not time left over from
            // an earlier one.
            sw.Reset();
            sw.Start();
            int retValue = UBRSClientStandIn.UBRSGetFile(this.ServerIP, this.ServerPort, this.ServiceCode, serverFile, localFile, "", 0, "", "");
            sw.Stop();

            // Milliseconds are converted to seconds; for example, 1500 ms becomes 1.5.
            this.elapse = ((float)sw.ElapsedMilliseconds) / 1000;
            ErrorCode = retValue;
            return retValue;
        }

        public int ErrorCode { get; set; }

        /// <summary>
        /// Returns the folder text written by the service into the result buffer, or an empty
        /// string when the settings are invalid. Success must be read from ErrorCode, not from the
        /// returned string.
        /// </summary>
        public string Upload(string folder, string localFile, bool update)
        {
            if (String.IsNullOrEmpty(this.ServerIP) || String.IsNullOrEmpty(this.ServiceCode))
            {
                return "";
            }

            if (this.ServerPort == 0)
            {
                return "";
            }

            // Result buffer for the folder name the service writes back, created with a capacity
            // of 255.
            StringBuilder sb = new StringBuilder(255);

            sw.Reset();
            sw.Start();
            // Upload mode is 1 when update is true and 0 otherwise; the remaining identity
            // arguments are sent as empty strings and 0.
            int retValue = UBRSClientStandIn.UBRSPutFile(this.ServerIP, this.ServerPort, this.ServiceCode, folder, localFile, update ? 1 : 0, sb, "", 0, "", "");
            sw.Stop();

            this.elapse = ((float)sw.ElapsedMilliseconds) / 1000;
            ErrorCode = retValue;
            return sb.ToString();
        }

        /// <summary>
        /// Deletes a file only after an existence check returns 0. Otherwise the check's nonzero
        /// code is returned and no delete is attempted. ErrorCode is not updated here.
        /// </summary>
        public int DeleteFile(string file)
        {
            if (String.IsNullOrEmpty(this.ServerIP) || String.IsNullOrEmpty(this.ServiceCode))
            {
                return -1;
            }

            if (this.ServerPort == 0)
            {
                return -1;
            }

            // Only the existence check is timed; the delete call runs after the stopwatch stops,
            // so Elapse leaves it out.
            sw.Reset();
            sw.Start();
            //file exist check
            int retValue = UBRSClientStandIn.UBRSCheckFile(this.ServerIP, this.ServerPort, this.ServiceCode, file, "", 0, "", "");
            sw.Stop();
            if (retValue == 0)
            {
                retValue = UBRSClientStandIn.UBRSDeleteFile(this.ServerIP, this.ServerPort, this.ServiceCode, file, "", "", "");
            }

            this.elapse = ((float)sw.ElapsedMilliseconds) / 1000;
            return retValue;
        }

        /// <summary>
        /// Returns true only when the existence check returns 0. Invalid settings and every nonzero
        /// code give false.
        /// </summary>
        public bool CheckFile(string file)
        {
            if (String.IsNullOrEmpty(this.ServerIP) || String.IsNullOrEmpty(this.ServiceCode))
            {
                return false;
            }

            if (this.ServerPort == 0)
            {
                return false;
            }

            sw.Reset();
            sw.Start();
            //file exist check
            int retValue = UBRSClientStandIn.UBRSCheckFile(this.ServerIP, this.ServerPort, this.ServiceCode, file, "", 0, "", "");
            sw.Stop();
            this.elapse = ((float)sw.ElapsedMilliseconds) / 1000;
            if (retValue == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Static reachability probe that needs no instance settings; it opens a TCP connection and
        /// reports whether it succeeded within three seconds.
        /// </summary>
        static public bool IsLive(string ServerIP, int ServerPort)
        {
            if (String.IsNullOrEmpty(ServerIP))
            {
                return false;
            }

            if (ServerPort == 0)
            {
                return false;
            }

            bool bLive = false;

            try
            {
                Socket clientSock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // IPAddress.Parse accepts only a literal IPv4 or IPv6 address; a host name or
                // malformed text throws and is reported as not live by the catch below.
                IPEndPoint serverIp = new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort);

                IAsyncResult ar = clientSock.BeginConnect(serverIp, null, null);
                // Waits at most 3000 ms for the connection attempt; its return value is ignored,
                // and the Connected check below decides the result.
                ar.AsyncWaitHandle.WaitOne(3000, true);

                // EndConnect is called only when the socket reports a connection, so a slow or
                // refused attempt gives false without it.
                if (clientSock.Connected)
                {
                    clientSock.EndConnect(ar);
                    bLive = true;
                }
                else
                {
                    bLive = false;
                }
                // The socket is closed on both the connected and the not-connected path; an
                // exception before this line skips the close.
                clientSock.Close();

            }
            catch
            {
                // Any exception, from address parsing or from the connect calls, yields false.
                bLive = false;
            }

            return bLive;
        }
    }
}
