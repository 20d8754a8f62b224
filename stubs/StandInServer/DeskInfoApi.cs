// Stand-in for DeskInfo's content API (001): the remote service at ApiServiceDomain.
//   POST /fu/desk-home/list                 → the contract and content list, from DeskInfoApi.json beside this file
//   POST /fu/desk-statistics/save, /save-multi, /fu/error/log → kept in memory, answered {"result":"OK"}
// For checking a run: GET /stand-in/deskinfo/received?pcid=X lists every request received (path, body), in
// order (only those whose body names that pcid, if given); PUT /stand-in/deskinfo/contents replaces the
// list served until the server stops (tests serve dates relative to today).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class DeskInfoApi : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18010/";

        static readonly string DataFile = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "DeskInfoApi.json"));
        readonly List<JObject> received = new List<JObject>();
        string contents;

        public void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimEnd('/');
            var method = context.Request.HttpMethod;
            if (method == "GET" && path == "/stand-in/deskinfo/received")
            {
                var pcid = context.Request.QueryString["pcid"];
                lock (received)
                    Program.Reply(context, 200, "application/json", new JArray(received.Where(r => pcid == null || r.ToString().Contains("\"" + pcid + "\""))).ToString());
                return;
            }
            if (method == "PUT" && path == "/stand-in/deskinfo/contents")
            {
                contents = Program.Body(context);
                Program.Reply(context, 200, "application/json", "{\"result\":\"OK\"}");
                return;
            }
            if (method != "POST" || !new[] { "/fu/desk-home/list", "/fu/desk-statistics/save", "/fu/desk-statistics/save-multi", "/fu/error/log" }.Contains(path))
            {
                Program.Reply(context, 404, "text/plain", "not found");
                return;
            }
            var body = Program.Body(context);
            JToken json;
            try { json = JToken.Parse(body); }
            catch (JsonException) { Program.Reply(context, 400, "text/plain", "bad json"); return; }
            lock (received) received.Add(new JObject { ["path"] = path, ["body"] = json });
            if (path == "/fu/desk-home/list")
                Program.Reply(context, 200, "application/json", contents ?? File.ReadAllText(DataFile));
            else
                Program.Reply(context, 200, "application/json", "{\"result\":\"OK\"}");
        }
    }
}
