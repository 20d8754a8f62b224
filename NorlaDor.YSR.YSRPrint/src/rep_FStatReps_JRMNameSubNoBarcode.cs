/*
 * Prints a drug-usage report whose header can also show a publication number and a watermark
 * bitmap. When the report's DataInitialize event fires, the handler picks a drug code and name
 * from the bound DataTable. If the forgery-prevention option is "1", it then asks a web service
 * for a publication number through GeneratePubNumRequestXML, RequestPubNum and
 * ParseResponseOfRequestPubNum, and has the native DLL write a watermark bitmap into the Temp
 * folder. These steps pass results to each other through public string fields, so GetPubNum must
 * succeed before the bitmap is made and loaded. TransferPublicationHistory, which is public, posts
 * this month's stored publication records to a second endpoint and parses the reply the same way.
 */
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Data;
using System.Xml;
using System.Runtime.InteropServices;
using System.Drawing;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    ///	<summary>
    ///	Summary description for rep_FStatReps_JRMNameSubNoBarcode.
    ///	</summary>
    public class rep_FStatReps_JRMNameSubNoBarcode : DataDynamics.ActiveReports.ActiveReport
    {
        /// <summary>
        /// File name of the watermark bitmap that GenerateMarkAnyImage asks the native DLL to write
        /// into the Temp folder. DataInitialize reads it back through its own literal
        /// "\\Temp\\WImage.bmp" path, so a rename must change both places.
        /// </summary>
        public const String FILENAME_MARKANY = "WImage.bmp";

        /// <summary>
        /// Endpoint that RequestPubNum posts the pubIn document to.
        /// </summary>
        private static readonly String URL_Get_PubNum = PublicationServiceUrl.Of("https://pubauth.example/pubmanager.asmx/GetPubAuthKey");
        /// <summary>
        /// Endpoint that SubmitPubHistory posts the pubHistoryIn document to.
        /// </summary>
        private static readonly String URL_Submit_PubAuth_History = PublicationServiceUrl.Of("https://pubauth.example/pubmanager.asmx/SavePubAuthHistory");
        /// <summary>
        /// HttpWebRequest.Timeout is in milliseconds, so each request waits at most 3 seconds in
        /// GetRequestStream or GetResponse before throwing. Both callers turn that exception into
        /// false.
        /// </summary>
        private const Int32 WEB_TIMEOUT_CONNECT_TO_READWRITE = 3000;

        /// <summary>
        /// InitializeReport fills the section and control fields from the loaded layout by
        /// position, not by name. Of these, DataInitialize uses only lblSubCap, lblPublicationNum
        /// and picWatermark.
        /// </summary>
        private DataDynamics.ActiveReports.ReportHeader ReportHeader;
        public DataDynamics.ActiveReports.Picture picWatermark;
        private DataDynamics.ActiveReports.Label Label2;
        public DataDynamics.ActiveReports.Label lblSubCap;
        public DataDynamics.ActiveReports.Label lblSearchDate;
        public DataDynamics.ActiveReports.Label lblSearchCondi;
        public DataDynamics.ActiveReports.Label lblPublicationNum;
        public DataDynamics.ActiveReports.PageHeader PageHeader;
        private DataDynamics.ActiveReports.Line Line2;
        public DataDynamics.ActiveReports.Label ordercnt1;
        public DataDynamics.ActiveReports.Label danga;
        public DataDynamics.ActiveReports.Label usecnt;
        public DataDynamics.ActiveReports.Label useamt;
        private DataDynamics.ActiveReports.Line Line1;
        public DataDynamics.ActiveReports.Label cgcode;
        public DataDynamics.ActiveReports.Label kname;
        public DataDynamics.ActiveReports.Label sepsymbol;
        public DataDynamics.ActiveReports.Detail Detail;
        public DataDynamics.ActiveReports.Label CGCODE;
        public DataDynamics.ActiveReports.Label SEPSYMBOL;
        public DataDynamics.ActiveReports.Label KNAME;
        public DataDynamics.ActiveReports.Label ORDERCNT1;
        public DataDynamics.ActiveReports.TextBox USEAMT;
        public DataDynamics.ActiveReports.Label USECNT;
        public DataDynamics.ActiveReports.Label DANGA;
        private DataDynamics.ActiveReports.PageFooter PageFooter;
        private DataDynamics.ActiveReports.ReportFooter ReportFooter;

        /// <summary>
        /// State shared across the publication steps. keyUserid must be set before the report runs,
        /// and DataInitialize fills the key* fields. The response parsers write the pub* and
        /// requestResult* fields, and requestResultCode holds whatever the last parsed reply set.
        /// </summary>
        public String keyUserid = String.Empty;
        public String plainHosnum = String.Empty;
        public String encryptedHosnum = String.Empty;
        public String keyCGCODE = String.Empty;
        public String keyKNAME = String.Empty;
        public String keyMNAME = String.Empty;
        public String pubNum = String.Empty;
        public String pubDateTime = String.Empty;
        public String pubMName = String.Empty;
        public String pubMId = String.Empty;
        public String requestResultCode = String.Empty;
        public String requestResultMessage = String.Empty;

        /// <summary>
        /// The constructor loads the layout and wires DataInitialize, so each instance can be bound
        /// to data right after construction.
        /// </summary>
        public rep_FStatReps_JRMNameSubNoBarcode()
        {
            //
            // 필수적인 디자이너 지원이 이 호출에 필요합니다.
            //
            InitializeReport();
        }

        /// <summary>
        /// Native entry point that writes the watermark bitmap. GenerateMarkAnyImage counts a
        /// return of 1 as success and every other value as failure.
        /// </summary>
        [DllImport("MAePageSAFER_YSARANG.dll")]
        public static extern int MarkAny_MakeCopyDetector(String cpPrinterName, String cpBitmapPath, String cpText, Int32 iWidth, Int32 iHeight);

        /// <summary>
        /// Handles the report's DataInitialize event, so changes made here to header visibility,
        /// text and image appear in the printed output. It casts base.DataSource to DataTable, so
        /// binding any other source type throws InvalidCastException here.
        /// </summary>
        private void rep_FStatReps_JRMNameSubNoBarcode_DataInitialize(object sender, EventArgs eArgs)
        {
            // The plain hospital number and the encrypted copy become the hospitalNumber and
            // cryptHospitalNumber elements of the request. The second Encrypt argument is the
            // current time formatted as HH:mm:ss.
            plainHosnum = YSRQueryCom.fctGetHosnum(keyUserid);
            encryptedHosnum = UBString.Encrypt(plainHosnum, UBString.DateTimeStr(DateTime.Now, "HH:mm:ss"));

            // Both publication controls are hidden first, so nothing shows if any later step
            // fails.
            lblPublicationNum.Visible = false;
            picWatermark.Visible = false;

            DataTable dt = new DataTable();
            dt = (DataTable)base.DataSource;

            // Scans the rows for the drug to key the request on, clearing the keys on each pass.
            // The first row where fctIsInsured is true supplies both CGCODE and KNAME and ends the
            // scan; any other row overwrites only KNAME and leaves CGCODE empty. For example, if
            // no row has an insured TRCODE, the scan ends with the last row's name and an empty
            // code. With fewer than two rows the body never runs, and the keys keep whatever they
            // held before.
            for (int i = 1; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                keyCGCODE = String.Empty;
                keyKNAME = String.Empty;
                // keyMNAME is the subtitle text with its fixed prefix removed. lblSubCap.Text must
                // be set before the report runs for this to hold anything useful.
                keyMNAME = lblSubCap.Text.Replace("제약사 : ", "");

                if (YSRQueryCom.fctIsInsured(dr["TRCODE"].ToString(), keyUserid))
                {
                    keyCGCODE = dr["CGCODE"].ToString();
                    keyKNAME = dr["KNAME"].ToString();
                    // Three fixed parenthesised suffixes are removed from the name before it can
                    // be sent as drugName.
                    keyKNAME = keyKNAME.Replace("(내복)", "");
                    keyKNAME = keyKNAME.Replace("(외용)", "");
                    keyKNAME = keyKNAME.Replace("(주사)", "");
                    break;
                }
                else
                {
                    keyKNAME = dr["KNAME"].ToString();
                    keyKNAME = keyKNAME.Replace("(내복)", "");
                    keyKNAME = keyKNAME.Replace("(외용)", "");
                    keyKNAME = keyKNAME.Replace("(주사)", "");
                }
            }

            // The && chain short-circuits. With the option off, no network call is made, and the
            // bitmap is generated only after GetPubNum has set pubNum.
            if (YSRQueryCom.fctGetOptionValue("USE FSTAT FORGERY PREVENTION") == "1" &&
               GetPubNum(plainHosnum, encryptedHosnum, keyCGCODE, keyKNAME, String.Empty) == true &&
               GenerateMarkAnyImage() == true)
            {
                lblPublicationNum.Visible = true;
                // The label shows pubNum inside the fixed bracketed caption.
                lblPublicationNum.Text = "[ 발행번호 : " + pubNum + " ]";

                picWatermark.Visible = true;
                // Same path GenerateMarkAnyImage writes to; the bitmap is copied into memory so
                // the file is not kept locked while the image is in use.
                Image image;
                using (Image fileImage = Image.FromFile(UBString.GetYSRPath() + "\\Temp\\WImage.bmp"))
                {
                    image = new Bitmap(fileImage);
                }
                picWatermark.Image = image;
            }
            else
            {
                // Clearing pubNum here means that a number obtained in a run where only the bitmap
                // step failed is not left in the public field.
                pubNum = String.Empty;
                lblPublicationNum.Visible = false;
                picWatermark.Visible = false;
            }
        }

        /// <summary>
        /// Produces the watermark bitmap at Temp\WImage.bmp under the program path and reports
        /// success as a bool. It creates the Temp folder if absent, and calls the native function
        /// only when both the DLL and its .dat file exist in the Exe folder. Any exception, such as
        /// a failed DLL load, yields false.
        /// </summary>
        private bool GenerateMarkAnyImage()
        {
            int returnvalue = 0;
            String tempdirpath = UBString.GetYSRPath() + "\\Temp\\";

            try
            {
                FileInfo MarkLibrary_info = new FileInfo(UBString.GetYSRPath() + "\\Exe\\MAePageSAFER_YSARANG.dll");
                FileInfo InitializationFile_info = new FileInfo(UBString.GetYSRPath() + "\\Exe\\MaPrintInfo_ysarang.dat");
                DirectoryInfo ImageDir_info = new DirectoryInfo(tempdirpath);
                if (ImageDir_info.Exists == false)
                {
                    ImageDir_info.Create();
                }
                //new MarkAnyPaper 육안식별 이미지&프린터 드라이버 출력식별 이미지 생성
                if (MarkLibrary_info.Exists == true)
                {
                    if (InitializationFile_info.Exists == true)
                    {
                        // Passes an empty printer name, the output path, the fixed text, and a
                        // width of 4350 by a height of 300 as given to the native call.
                        returnvalue = MarkAny_MakeCopyDetector(String.Empty, tempdirpath + FILENAME_MARKANY, "NorlaDor", 4350, 300);
                        if (returnvalue == 1)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the pubIn request and posts it. Returns true only when the service answers with
        /// result code "111"; in that case pubNum, pubDateTime, pubMId and pubMName hold the reply.
        /// </summary>
        private Boolean GetPubNum(String hosnum, String encrytedhosnum, String keycgcode, String keykname, String keymname)
        {
            String requestxml = GeneratePubNumRequestXML(hosnum, encrytedhosnum, keycgcode, keykname, keymname);
            return RequestPubNum(requestxml);
        }

        /// <summary>
        /// Returns the serialized document, declaration included, with root pubIn and children in
        /// the fixed order hospitalNumber, cryptHospitalNumber, manufacturerName, drugCode,
        /// drugName. An empty argument still produces its element, just without text; for example,
        /// an empty keycgcode gives an empty drugCode element.
        /// </summary>
        private String GeneratePubNumRequestXML(String hosnum, String encrytedhosnum, String keycgcode, String keykname, String keymname)
        {
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmldoc.CreateXmlDeclaration("1.0", "utf-16", null);
            XmlElement rootele;
            XmlElement item_hos;
            XmlElement item_enchos;
            XmlElement item_mname;
            XmlElement item_cgcode;
            XmlElement item_kname;

            xmldoc.AppendChild(xmlDeclaration);

            rootele = xmldoc.CreateElement("pubIn");
            // SetAttribute writes the two namespace declarations as attributes on the root
            // element.
            rootele.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            rootele.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            item_hos = xmldoc.CreateElement("hospitalNumber");
            item_hos.InnerText = hosnum;
            rootele.AppendChild(item_hos);

            item_enchos = xmldoc.CreateElement("cryptHospitalNumber");
            item_enchos.InnerText = encrytedhosnum;
            rootele.AppendChild(item_enchos);

            item_mname = xmldoc.CreateElement("manufacturerName");
            if (keymname != String.Empty)
            {
                item_mname.InnerText = keymname;
            }
            rootele.AppendChild(item_mname);

            item_cgcode = xmldoc.CreateElement("drugCode");
            if (keycgcode != String.Empty)
            {
                item_cgcode.InnerText = keycgcode;
            }
            rootele.AppendChild(item_cgcode);

            item_kname = xmldoc.CreateElement("drugName");
            if (keykname != String.Empty)
            {
                item_kname.InnerText = keykname;
            }
            rootele.AppendChild(item_kname);

            xmldoc.AppendChild(rootele);

            return xmldoc.OuterXml;
        }

        /// <summary>
        /// Posts the XML as a single form field and returns the parsed outcome. It returns false
        /// without sending anything when there is no connection. Any exception from connecting,
        /// writing, timing out or reading also becomes false.
        /// </summary>
        private Boolean RequestPubNum(String requestxml)
        {
            if (YSRNetwork.IsConnectedToInternet() == false)
            {
                return false;
            }

            try
            {
                StringBuilder send = new StringBuilder();
                send.Append("xmldata=" + requestxml);
                // The body is encoded with the system default code page, while the reply is read
                // as UTF-8.
                byte[] buffer = Encoding.Default.GetBytes(send.ToString());
                HttpWebRequest HttpWebRequest1 = (HttpWebRequest)WebRequest.Create(URL_Get_PubNum);

                HttpWebRequest1.Method = "POST";
                HttpWebRequest1.KeepAlive = false;
                HttpWebRequest1.ProtocolVersion = HttpVersion.Version11;
                HttpWebRequest1.Timeout = WEB_TIMEOUT_CONNECT_TO_READWRITE;
                HttpWebRequest1.ContentType = "application/x-www-form-urlencoded";
                HttpWebRequest1.ContentLength = buffer.Length;
                Stream PostData = HttpWebRequest1.GetRequestStream();
                PostData.Write(buffer, 0, buffer.Length);
                PostData.Close();

                HttpWebResponse HttpWResp = (HttpWebResponse)HttpWebRequest1.GetResponse();
                Stream stResp = HttpWResp.GetResponseStream();
                StreamReader sr = new StreamReader(stResp, System.Text.Encoding.UTF8);

                String responsexml = String.Empty;

                responsexml = sr.ReadToEnd();
                // Unescaping must come before parsing. The reply carries the pubOut document as
                // escaped text inside a wrapper, and it only becomes markup that
                // ConvertJSONtoSimpleXML can strip down once unescaped.
                responsexml = ReplaceXMLEscapeChars(responsexml);

                return ParseResponseOfRequestPubNum(responsexml);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the stripped reply and copies values from each /pubOut root element into the
        /// public fields. Result code "111" fills pubNumber, pubDatetime, manufacturerId and
        /// manufacturerName. Any other code stores resultMessage and clears those four. If a child
        /// element is missing, the indexer returns null and the InnerText access throws, which
        /// lands in the catch and clears the fields.
        /// </summary>
        private Boolean ParseResponseOfRequestPubNum(String responsexml)
        {
            XmlDocument xmldoc = new XmlDocument();
            // A null XmlResolver stops LoadXml from fetching any external DTD or entity the reply
            // refers to.
            xmldoc.XmlResolver = null;
            XmlNodeList pubnoderes;
            try
            {
                xmldoc.LoadXml(ConvertJSONtoSimpleXML(responsexml));
                pubnoderes = xmldoc.SelectNodes("/pubOut");

                foreach (XmlNode node in pubnoderes)
                {
                    requestResultCode = node["resultCode"].InnerText;
                    if (requestResultCode != "111")
                    {
                        requestResultMessage = node["resultMessage"].InnerText;
                        pubNum = String.Empty;
                        pubDateTime = String.Empty;
                        pubMName = String.Empty;
                        pubMId = String.Empty;
                    }
                    else
                    {
                        pubNum = node["pubNumber"].InnerText;
                        pubDateTime = node["pubDatetime"].InnerText;
                        pubMId = node["manufacturerId"].InnerText;
                        pubMName = node["manufacturerName"].InnerText;
                    }
                }

                // The return value follows the code left by the last pubOut node processed.
                if (requestResultCode != "111")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                pubNum = String.Empty;
                pubDateTime = String.Empty;
                pubMName = String.Empty;
                pubMId = String.Empty;
                return false;
            }
        }

        /// <summary>
        /// Turns the five predefined XML entities back into characters. &amp;amp; is replaced last
        /// so that doubly escaped text is unescaped only once: "&amp;amp;lt;" becomes "&amp;lt;",
        /// whereas replacing &amp;amp; first would turn it into "&lt;".
        /// </summary>
        private String ReplaceXMLEscapeChars(String strxml)
        {
            String restring = strxml;
            restring = restring.Replace("&quot;", "\"");
            restring = restring.Replace("&apos;", "\'");
            restring = restring.Replace("&lt;", "<");
            restring = restring.Replace("&gt;", ">");
            restring = restring.Replace("&amp;", "&");
            return restring;
        }

        /// <summary>
        /// Removes, case-insensitively, an opening &lt;string xmlns...="..."&gt; tag, every
        /// &lt;/string&gt; tag and every xml declaration, leaving pubOut as the only root. After
        /// unescaping, the reply would otherwise hold both the wrapper's declaration and the inner
        /// one, and LoadXml rejects a declaration that is not at the very start.
        /// </summary>
        private String ConvertJSONtoSimpleXML(String jsonxml)
        {
            String retstr = String.Empty;
            retstr = System.Text.RegularExpressions.Regex.Replace(jsonxml, "(<string xmlns:?[^=]*=[\"][^\"]*[\"]>)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
            retstr = System.Text.RegularExpressions.Regex.Replace(retstr, "(</string>)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
            // The pattern makes the leading < optional and lets one character stand for each ?, so
            // it matches a declaration such as <?xml version="1.0" encoding="utf-8"?>.
            retstr = System.Text.RegularExpressions.Regex.Replace(retstr, "(<?[^=]xml version=[\"][^\"]*[\"] encoding=[\"][^\"]*[\"]?[^=]>)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
            return retstr;
        }

        /// <summary>
        /// Sends every publication record stored for the current calendar month. It returns false
        /// without any network call when the month has no records, and otherwise returns the result
        /// of SubmitPubHistory.
        /// </summary>
        public Boolean TransferPublicationHistory(String hosnum, String encrytedhosnum)
        {
            // Formatting now as yyyy-MM-01 and parsing it back gives the 1st of the month at
            // midnight. Adding one month and subtracting one day gives the last day, such as the
            // 30th in a 30-day month.
            DateTime startdate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01"));
            DataTable pubhistorytable = YSRQueryCom.LoadPublicationInfosByPeriod(startdate, startdate.AddMonths(1).AddDays(-1));
            XmlDocument xmldoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmldoc.CreateXmlDeclaration("1.0", "utf-16", null);
            XmlElement rootele;
            XmlElement item_hos;
            XmlElement item_enchos;
            XmlElement item_pubin;
            XmlElement item_pubnum;
            XmlElement item_mid;
            XmlElement item_mname;

            if (pubhistorytable.Rows.Count < 1)
            {
                return false;
            }

            xmldoc.AppendChild(xmlDeclaration);

            rootele = xmldoc.CreateElement("pubHistoryIn");
            rootele.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            rootele.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

            item_hos = xmldoc.CreateElement("hospitalNumber");
            item_hos.InnerText = hosnum;
            rootele.AppendChild(item_hos);

            item_enchos = xmldoc.CreateElement("cryptHospitalNumber");
            item_enchos.InnerText = encrytedhosnum;
            rootele.AppendChild(item_enchos);

            // Adds one pubHistoryIn_ManufacturerInfo element per row, in table order, each holding
            // pubNumber, manufacturerId and manufacturerName from PUBNUM, MID and MNAME. For
            // example, two rows yield two such elements after the two hospital-number elements.
            for (int i = 0; i < pubhistorytable.Rows.Count; i++)
            {
                DataRow dr = pubhistorytable.Rows[i];
                item_pubin = xmldoc.CreateElement("pubHistoryIn_ManufacturerInfo");

                item_pubnum = xmldoc.CreateElement("pubNumber");
                item_pubnum.InnerText = dr["PUBNUM"].ToString();
                item_pubin.AppendChild(item_pubnum);

                item_mid = xmldoc.CreateElement("manufacturerId");
                item_mid.InnerText = dr["MID"].ToString();
                item_pubin.AppendChild(item_mid);

                item_mname = xmldoc.CreateElement("manufacturerName");
                item_mname.InnerText = dr["MNAME"].ToString();
                item_pubin.AppendChild(item_mname);

                rootele.AppendChild(item_pubin);
            }

            xmldoc.AppendChild(rootele);
            return SubmitPubHistory(xmldoc.OuterXml);
        }

        /// <summary>
        /// Uses the same transport as RequestPubNum, aimed at the history endpoint. No connection,
        /// or any exception, gives false.
        /// </summary>
        private Boolean SubmitPubHistory(String submitxml)
        {
            if (YSRNetwork.IsConnectedToInternet() == false)
            {
                return false;
            }

            try
            {
                StringBuilder send = new StringBuilder();
                send.Append("xmldata=" + submitxml);
                byte[] buffer = Encoding.Default.GetBytes(send.ToString());
                HttpWebRequest HttpWebRequest1 = (HttpWebRequest)WebRequest.Create(URL_Submit_PubAuth_History);

                HttpWebRequest1.Method = "POST";
                HttpWebRequest1.KeepAlive = false;
                HttpWebRequest1.ProtocolVersion = HttpVersion.Version11;
                HttpWebRequest1.Timeout = WEB_TIMEOUT_CONNECT_TO_READWRITE;
                HttpWebRequest1.ContentType = "application/x-www-form-urlencoded";
                HttpWebRequest1.ContentLength = buffer.Length;
                Stream PostData = HttpWebRequest1.GetRequestStream();
                PostData.Write(buffer, 0, buffer.Length);
                PostData.Close();

                HttpWebResponse HttpWResp = (HttpWebResponse)HttpWebRequest1.GetResponse();
                Stream stResp = HttpWResp.GetResponseStream();
                StreamReader sr = new StreamReader(stResp, System.Text.Encoding.UTF8);

                String responsexml = String.Empty;

                responsexml = sr.ReadToEnd();
                responsexml = ReplaceXMLEscapeChars(responsexml);

                return ParseResponseOfSubmitPubHistory(responsexml);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Decides on the first /pubOut element only: code "111" gives true, any other code gives
        /// false, and no pubOut at all gives false. It also overwrites requestResultCode. It has no
        /// catch of its own, so malformed XML or a missing resultCode throws into
        /// SubmitPubHistory's catch and becomes false.
        /// </summary>
        private Boolean ParseResponseOfSubmitPubHistory(String responsexml)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            XmlNodeList pubnoderes;

            xmldoc.LoadXml(ConvertJSONtoSimpleXML(responsexml));
            pubnoderes = xmldoc.SelectNodes("/pubOut");

            foreach (XmlNode node in pubnoderes)
            {
                requestResultCode = node["resultCode"].InnerText;
                if (requestResultCode != "111")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Loads the layout resource and binds each field to a section, or to a control by its
        /// index in that section's Controls. The casts assume the layout keeps this order, so
        /// moving or adding a control can throw InvalidCastException or bind a field to the wrong
        /// control. DataInitialize is subscribed last, after every field it uses is bound.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadLayout(this.GetType(), "YSRPrint.Reports.FStat.진료통계.rep_FStatReps_JRMNameSubNoBarcode.rpx");
            this.ReportHeader = ((DataDynamics.ActiveReports.ReportHeader)(this.Sections["ReportHeader"]));
            this.PageHeader = ((DataDynamics.ActiveReports.PageHeader)(this.Sections["PageHeader"]));
            this.Detail = ((DataDynamics.ActiveReports.Detail)(this.Sections["Detail"]));
            this.PageFooter = ((DataDynamics.ActiveReports.PageFooter)(this.Sections["PageFooter"]));
            this.ReportFooter = ((DataDynamics.ActiveReports.ReportFooter)(this.Sections["ReportFooter"]));
            this.picWatermark = ((DataDynamics.ActiveReports.Picture)(this.ReportHeader.Controls[0]));
            this.Label2 = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[1]));
            this.lblSubCap = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[2]));
            this.lblSearchDate = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[3]));
            this.lblSearchCondi = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[4]));
            this.lblPublicationNum = ((DataDynamics.ActiveReports.Label)(this.ReportHeader.Controls[5]));
            this.Line2 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[0]));
            this.ordercnt1 = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[1]));
            this.danga = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[2]));
            this.usecnt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[3]));
            this.useamt = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[4]));
            this.Line1 = ((DataDynamics.ActiveReports.Line)(this.PageHeader.Controls[5]));
            this.cgcode = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[6]));
            this.kname = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[7]));
            this.sepsymbol = ((DataDynamics.ActiveReports.Label)(this.PageHeader.Controls[8]));
            this.CGCODE = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[0]));
            this.SEPSYMBOL = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[1]));
            this.KNAME = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[2]));
            this.ORDERCNT1 = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[3]));
            this.USEAMT = ((DataDynamics.ActiveReports.TextBox)(this.Detail.Controls[4]));
            this.USECNT = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[5]));
            this.DANGA = ((DataDynamics.ActiveReports.Label)(this.Detail.Controls[6]));
            this.DataInitialize += new System.EventHandler(this.rep_FStatReps_JRMNameSubNoBarcode_DataInitialize);
        }
    }
}
