// Stand-in for the central form-library SOAP web service (UBDocLibServices.asmx), which can't be
// had: a SOAP 1.1 responder on 127.0.0.1:18040 for the four operations FForm calls, serving the
// form templates listed in FormLibrary/library.xml (categories, types, documents with keywords and
// their .ubdoc files). Thumbnails are drawn from each template's title.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace StandInServer
{
    public class FormLibraryService : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18040/";
        const string Ns = "http://tempuri.org/";

        /// <summary>The FormLibrary folder beside this source, found upward from the program.</summary>
        public static string LibraryFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null)
            {
                foreach (string f in new[] { Path.Combine(dir, "FormLibrary"), Path.Combine(dir, "stubs", "StandInServer", "FormLibrary") })
                    if (File.Exists(Path.Combine(f, "library.xml"))) return f;
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FormLibrary");
        }

        public void Handle(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                Program.Reply(context, 405, "text/plain", "SOAP 1.1 POST only");
                return;
            }
            XmlDocument req = new XmlDocument { XmlResolver = null };
            req.LoadXml(Program.Body(context));
            XmlNamespaceManager nm = new XmlNamespaceManager(req.NameTable);
            nm.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            XmlElement op = req.SelectSingleNode("/s:Envelope/s:Body/*", nm) as XmlElement;
            if (op == null)
            {
                Fault(context, "no operation");
                return;
            }
            XmlDocument lib = new XmlDocument { XmlResolver = null };
            lib.Load(Path.Combine(LibraryFolder(), "library.xml"));
            string result;
            switch (op.LocalName)
            {
                case "GetUBDocKeywords": result = Keywords(lib); break;
                case "GetUBDocCategory": result = Categories(lib); break;
                case "GetUBDocLibList": result = DocumentList(lib); break;
                case "GetDocumentLib":
                    result = DocumentLib(lib, op["documentLibID", Ns]?.InnerText);
                    if (result == null)
                    {
                        Fault(context, "no such document");
                        return;
                    }
                    break;
                default:
                    Fault(context, "unknown operation " + op.LocalName);
                    return;
            }
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
                + "<" + op.LocalName + "Response xmlns=\"" + Ns + "\"><" + op.LocalName + "Result>" + SecurityElement.Escape(result)
                + "</" + op.LocalName + "Result></" + op.LocalName + "Response></soap:Body></soap:Envelope>";
            Program.Reply(context, 200, "text/xml", body);
        }

        static void Fault(HttpListenerContext context, string message)
        {
            Program.Reply(context, 500, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                + SecurityElement.Escape(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
        }

        static IEnumerable<XmlElement> All(XmlDocument lib, string name)
        {
            foreach (XmlNode n in lib.GetElementsByTagName(name)) yield return (XmlElement)n;
        }

        static List<string> KeywordsOf(XmlElement doc)
        {
            List<string> list = new List<string>();
            foreach (string k in doc.GetAttribute("keywords").Split(','))
                if (k.Trim().Length > 0) list.Add(k.Trim());
            return list;
        }

        static string Keywords(XmlDocument lib)
        {
            List<string> all = new List<string>();
            foreach (XmlElement d in All(lib, "document"))
                foreach (string k in KeywordsOf(d))
                    if (!all.Contains(k)) all.Add(k);
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfUBDocumentLibKeywordData>");
            foreach (string k in all) sb.Append("<UBDocumentLibKeywordData><Keyword>").Append(SecurityElement.Escape(k)).Append("</Keyword></UBDocumentLibKeywordData>");
            return sb.Append("</ArrayOfUBDocumentLibKeywordData>").ToString();
        }

        static string Categories(XmlDocument lib)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><DocumentCategory>");
            foreach (XmlElement c in All(lib, "category"))
            {
                sb.AppendFormat("<DocumentCategoryCodes CategoryID=\"{0}\" Name=\"{1}\"/>", c.GetAttribute("id"), SecurityElement.Escape(c.GetAttribute("name")));
                foreach (XmlElement t in c.GetElementsByTagName("type"))
                    sb.AppendFormat("<DocumentTypeCodes CategoryID=\"{0}\" DocumentTypeID=\"{1}\" Name=\"{2}\"/>", c.GetAttribute("id"), t.GetAttribute("id"), SecurityElement.Escape(t.GetAttribute("name")));
            }
            return sb.Append("</DocumentCategory>").ToString();
        }

        static string Date(string s)
        {
            DateTime d;
            return (DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ? d : DateTime.Today).ToString("yyyy-MM-ddTHH:mm:ss");
        }

        static string DocumentList(XmlDocument lib)
        {
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayOfUBDocumentLibData>");
            foreach (XmlElement d in All(lib, "document"))
            {
                sb.Append("<UBDocumentLibData>");
                sb.Append("<DocumentLibID>").Append(d.GetAttribute("libid")).Append("</DocumentLibID>");
                sb.Append("<Title>").Append(SecurityElement.Escape(d.GetAttribute("title"))).Append("</Title>");
                sb.Append("<CategoryID>").Append(d.GetAttribute("category")).Append("</CategoryID>");
                sb.Append("<DocumentTypeID>").Append(d.GetAttribute("type")).Append("</DocumentTypeID>");
                sb.Append("<CreatedDateTime>").Append(Date(d.GetAttribute("created"))).Append("</CreatedDateTime>");
                sb.Append("<LastEditDatetime>").Append(Date(d.GetAttribute("edited"))).Append("</LastEditDatetime>");
                sb.Append("<KeywordList>");
                foreach (string k in KeywordsOf(d)) sb.Append("<UBDocumentLibKeywordData><Keyword>").Append(SecurityElement.Escape(k)).Append("</Keyword></UBDocumentLibKeywordData>");
                sb.Append("</KeywordList></UBDocumentLibData>");
            }
            return sb.Append("</ArrayOfUBDocumentLibData>").ToString();
        }

        static string DocumentLib(XmlDocument lib, string id)
        {
            foreach (XmlElement d in All(lib, "document"))
            {
                if (d.GetAttribute("libid") != (id ?? "").Trim()) continue;
                byte[] binary = File.ReadAllBytes(Path.Combine(LibraryFolder(), d.GetAttribute("file")));
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?><DocumentLib><XMLUBDocLibForCRU DocumentLibID=\"" + d.GetAttribute("libid")
                    + "\" Thumbnail=\"" + Convert.ToBase64String(Thumbnail(d.GetAttribute("title")))
                    + "\" DocumentBinary=\"" + Convert.ToBase64String(binary) + "\"/></DocumentLib>";
            }
            return null;
        }

        /// <summary>A 210×297 page picture with the title on it.</summary>
        static byte[] Thumbnail(string title)
        {
            using (Bitmap bmp = new Bitmap(210, 297))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("NanumGothic", 12, FontStyle.Bold))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Gray, 0, 0, 209, 296);
                g.DrawString(title, font, Brushes.Black, new RectangleF(0, 20, 210, 30), new StringFormat { Alignment = StringAlignment.Center });
                for (int y = 70; y < 270; y += 20) g.DrawLine(Pens.LightGray, 20, y, 190, y);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
