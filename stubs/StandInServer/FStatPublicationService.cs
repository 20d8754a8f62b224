// Stand-in for the publication-number service (pubmanager.asmx) that FStat's 제약사별(약품별) report
// asks before printing: GetPubAuthKey grants a publication number per request (resultCode 111),
// SavePubAuthHistory takes the month's publication history. Numbers and history are kept in memory.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Xml;

namespace StandInServer
{
    public class FStatPublicationService : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18050/";

        readonly object gate = new object();
        readonly Dictionary<string, int> issuedPerDay = new Dictionary<string, int>();
        readonly List<string> history = new List<string>();

        public void Handle(HttpListenerContext context)
        {
            string body = Program.Body(context);
            int at = body.IndexOf("xmldata=", StringComparison.Ordinal);
            XmlDocument request = new XmlDocument { XmlResolver = null };
            string path = context.Request.Url.AbsolutePath;
            string pubOut;
            try
            {
                request.LoadXml(at < 0 ? body : body.Substring(at + "xmldata=".Length));
                if (path.EndsWith("/GetPubAuthKey", StringComparison.OrdinalIgnoreCase)) pubOut = Grant(request.DocumentElement);
                else if (path.EndsWith("/SavePubAuthHistory", StringComparison.OrdinalIgnoreCase)) pubOut = Save(request.DocumentElement);
                else { Program.Reply(context, 404, "text/plain", "no such method"); return; }
            }
            catch (XmlException ex)
            {
                pubOut = Out("900", "잘못된 요청: " + ex.Message, null);
            }
            // As an .asmx method answers: the result document as the text of a <string> element.
            Program.Reply(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string xmlns=\"http://tempuri.org/\">" + SecurityElement.Escape(pubOut) + "</string>");
        }

        string Grant(XmlElement pubIn)
        {
            string hos = Text(pubIn, "hospitalNumber"), crypt = Text(pubIn, "cryptHospitalNumber");
            if (hos.Length == 0 || crypt.Length == 0)
                return Out("210", "요양기관번호가 없습니다.", null);
            string day = DateTime.Now.ToString("yyyyMMdd"), number;
            lock (gate)
            {
                issuedPerDay.TryGetValue(hos + day, out int n);
                issuedPerDay[hos + day] = ++n;
                number = day + hos + n.ToString("0000");
            }
            return Out("111", "발행되었습니다.",
                "<pubNumber>" + number + "</pubNumber><pubDatetime>" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "</pubDatetime>"
                + "<manufacturerId>" + SecurityElement.Escape(Text(pubIn, "drugCode")) + "</manufacturerId>"
                + "<manufacturerName>" + SecurityElement.Escape(Text(pubIn, "manufacturerName")) + "</manufacturerName>");
        }

        string Save(XmlElement pubHistoryIn)
        {
            XmlNodeList items = pubHistoryIn.GetElementsByTagName("pubHistoryIn_ManufacturerInfo");
            lock (gate)
                foreach (XmlElement item in items) history.Add(Text(pubHistoryIn, "hospitalNumber") + " " + Text(item, "pubNumber"));
            return Out("111", items.Count + "건 저장되었습니다.", null);
        }

        static string Text(XmlElement parent, string name)
        {
            XmlNodeList found = parent.GetElementsByTagName(name);
            return found.Count == 0 ? string.Empty : found[0].InnerText.Trim();
        }

        static string Out(string code, string message, string more)
        {
            return "<pubOut><resultCode>" + code + "</resultCode><resultMessage>" + SecurityElement.Escape(message) + "</resultMessage>" + more + "</pubOut>";
        }
    }
}
