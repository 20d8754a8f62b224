// Stand-in for the web services the programs talk to, which can't be had here: one small HTTP
// server on 127.0.0.1. Each service is one IStandIn class in its own file (its prefix and handler);
// the server listens on every prefix and hands each request to its service. State lives in memory.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace StandInServer
{
    public interface IStandIn
    {
        /// <summary>HttpListener prefix, e.g. "http://127.0.0.1:18001/".</summary>
        string Prefix { get; }
        void Handle(HttpListenerContext context);
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var services = typeof(Program).Assembly.GetTypes()
                .Where(t => typeof(IStandIn).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface)
                .Select(t => (IStandIn)Activator.CreateInstance(t)).ToList();
            foreach (var service in services)
            {
                if (Host(service) == null) Console.Error.WriteLine($"{service.GetType().Name} on {service.Prefix}: the port is taken");
                else Console.WriteLine($"{service.GetType().Name} on {service.Prefix}");
            }
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on the service's prefix and serves it on a background thread until the listener is closed (this
        /// server, and the tests that host a stand-in in their own process); null when the port is taken, e.g. by a
        /// running stand-in server.
        /// </summary>
        public static HttpListener Host(IStandIn service)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(service.Prefix);
            try { listener.Start(); }
            catch (Exception e) when (e is HttpListenerException || e is System.Net.Sockets.SocketException) { return null; }
            new Thread(() => Serve(listener, service)) { IsBackground = true }.Start();
            return listener;
        }

        static void Serve(HttpListener listener, IStandIn service)
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) when (!listener.IsListening) { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { service.Handle(context); }
                    catch (Exception ex) { Reply(context, 500, "text/plain", ex.ToString()); }
                });
            }
        }

        public static string Body(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) return reader.ReadToEnd();
        }

        public static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
