// Stand-in for the UBRS file-repository server (default port 9263 in the product), which can't be
// had: it listens on 127.0.0.1:18041 so the client's liveness check finds it, and gives web access
// (GET /<service>/<path>) to the files the managed UBRSClient stand-in (stubs/UBRSClient) keeps in
// the repository folder, ysr2000/UBRS unless ysr2000/UBRSClient.ini names another StorageRoot.
using System;
using System.IO;
using System.Net;

namespace StandInServer
{
    public class UBRSFileServer : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18041/";

        static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !Directory.Exists(Path.Combine(dir, "ysr2000")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            string ysr = Path.Combine(dir ?? ".", "ysr2000");
            string ini = Path.Combine(ysr, "UBRSClient.ini");
            if (File.Exists(ini))
                foreach (string line in File.ReadAllLines(ini))
                    if (line.Trim().StartsWith("StorageRoot=", StringComparison.OrdinalIgnoreCase))
                        return Path.GetFullPath(Path.Combine(ysr, line.Trim().Substring(12).Trim()));
            return Path.Combine(ysr, "UBRS");
        }

        public void Handle(HttpListenerContext context)
        {
            string root = Path.GetFullPath(Root());
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
            if (context.Request.HttpMethod != "GET" || !file.StartsWith(root + Path.DirectorySeparatorChar) || !File.Exists(file))
            {
                Program.Reply(context, 404, "text/plain", "no such file");
                return;
            }
            byte[] bytes = File.ReadAllBytes(file);
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
