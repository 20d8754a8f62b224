// Stand-in for the document engine behind the commercial UBEditor control (its .ubdoc format is not
// in the repository). This is a format of its own: an XML file of pages holding static text, lines,
// boxes and fields (id, format, option, value); the hospital stamp is drawn over the hospital
// name/stamp fields (101013, 101014), the doctor's over the doctor name/stamp fields (301005,
// 301006). Legacy .did templates use the same format. Drawing, printing and image export go
// through System.Drawing, PDF through PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using static NorlaDor.Ysr.WinControl.UBEditorCtrl;

namespace NorlaDor.Ysr.WinControl
{
    /// <summary>
    /// One form document: page size in 96-dpi pixels, its pages and the fields in document order.
    /// </summary>
    public class UBEditorDocument
    {
        /// <summary>
        /// Every text and field item is drawn in this one font; only its size and boldness vary per
        /// item.
        /// </summary>
        public const string FontName = "맑은 고딕";

        /// <summary>
        /// One element of a page. For a line, Rect holds its two end points as Left/Top and
        /// Right/Bottom, so Width or Height can be negative and Right/Bottom still give back the
        /// second point.
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Kind is the XML element name as read, so an unknown element is kept and saved back
            /// but Render draws nothing for it.
            /// </summary>
            public string Kind;          // text, line, box, field
            /// <summary>
            /// Zero-based index among the page elements, in file order.
            /// </summary>
            public int Page;
            public RectangleF Rect;
            public string Text = "";
            public float Size = 10;
            public bool Bold;
            public string Align = "left";
            /// <summary>
            /// Load puts this same value into Fields, which is how FieldItem and Render's focus
            /// test match an item to a field index.
            /// </summary>
            public FieldInfo Field;      // kind "field"
            public bool AutoComplete;
        }

        /// <summary>
        /// 794 x 1123 pixels at 96 dpi is an A4 sheet; Load falls back to these when the root lacks
        /// width or height.
        /// </summary>
        public float Width = 794;
        public float Height = 1123;
        /// <summary>
        /// Save writes exactly this many pages, so an item whose Page is at or past PageCount is
        /// not saved.
        /// </summary>
        public int PageCount = 1;
        public List<Item> Items = new List<Item>();
        /// <summary>
        /// Fields in the order Load met them (page by page, then item order), so an index here is
        /// the field index FieldItem and focusField use.
        /// </summary>
        public List<FieldInfo> Fields = new List<FieldInfo>();
        /// <summary>
        /// Stamp image bytes and their use flags; Render draws a stamp only when its flag is set
        /// and the bytes are present.
        /// </summary>
        public byte[] HospitalStamp;
        public byte[] UserStamp;
        public bool UseHospitalStamp;
        public bool UseUserStamp;

        /// <summary>The fields the hospital's stamp is drawn over (hospital name/stamp).</summary>
        public static bool IsHospitalStampField(int id) => id == 101013 || id == 101014;
        /// <summary>The fields the doctor's stamp is drawn over (doctor name/stamp).</summary>
        public static bool IsUserStampField(int id) => id == 301005 || id == 301006;

        /// <summary>
        /// Returns null when no item holds this field; an index outside Fields throws.
        /// </summary>
        public Item FieldItem(int index)
        {
            FieldInfo f = Fields[index];
            return Items.Find(x => x.Field == f);
        }

        #region load / save
        public static UBEditorDocument Load(string path)
        {
            XmlDocument x = new XmlDocument();
            // No external resources are resolved while the file is parsed.
            x.XmlResolver = null;
            // Whitespace is kept so field values and text keep their spaces and line breaks.
            x.PreserveWhitespace = true;
            x.Load(path);
            UBEditorDocument doc = new UBEditorDocument();
            XmlElement root = x.DocumentElement;
            doc.Width = F(root, "width", 794);
            doc.Height = F(root, "height", 1123);
            int page = 0;
            foreach (XmlNode pn in root.ChildNodes)
            {
                XmlElement pe = pn as XmlElement;
                if (pe == null) continue;
                // A stampimage with empty text gives a null image; any kind other than "user" is
                // taken as the hospital stamp, and a later element of the same kind replaces an
                // earlier one.
                if (pe.Name == "stampimage")
                {
                    byte[] img = string.IsNullOrEmpty(pe.InnerText.Trim()) ? null : Convert.FromBase64String(pe.InnerText.Trim());
                    bool use = pe.GetAttribute("use") == "1";
                    if (pe.GetAttribute("kind") == "user") { doc.UserStamp = img; doc.UseUserStamp = use; }
                    else { doc.HospitalStamp = img; doc.UseHospitalStamp = use; }
                    continue;
                }
                // Only page elements count as pages; any other root child is skipped without
                // moving the page index.
                if (pe.Name != "page") continue;
                foreach (XmlNode n in pe.ChildNodes)
                {
                    XmlElement e = n as XmlElement;
                    if (e == null) continue;
                    Item it = new Item { Kind = e.Name, Page = page };
                    if (e.Name == "line")
                    {
                        // Lines store end points, turned into a rectangle from left, top, right,
                        // bottom (see Item).
                        it.Rect = RectangleF.FromLTRB(F(e, "x1", 0), F(e, "y1", 0), F(e, "x2", 0), F(e, "y2", 0));
                    }
                    else
                    {
                        it.Rect = new RectangleF(F(e, "x", 0), F(e, "y", 0), F(e, "w", 0), F(e, "h", 0));
                    }
                    // Missing size gives 10, missing align keeps "left", and bold is on only for
                    // the exact value "1".
                    it.Size = F(e, "size", 10);
                    it.Bold = e.GetAttribute("bold") == "1";
                    if (e.HasAttribute("align")) it.Align = e.GetAttribute("align");
                    if (e.Name == "field")
                    {
                        // id and option go through the float parser and are cast, so "12.7"
                        // becomes 12 and a missing or bad value becomes 0; removing "\r" turns
                        // CRLF breaks into LF.
                        it.Field = new FieldInfo
                        {
                            ID = (int)F(e, "id", 0),
                            fieldFormat = e.GetAttribute("format"),
                            fieldOption = (int)F(e, "option", 0),
                            value = e.InnerText.Replace("\r", "")
                        };
                        it.AutoComplete = e.GetAttribute("autocomplete") == "1";
                        // Fields grows in reading order, matching the order of the field items.
                        doc.Fields.Add(it.Field);
                    }
                    else
                    {
                        it.Text = e.InnerText;
                    }
                    doc.Items.Add(it);
                }
                page++;
            }
            // A file without any page element still counts as one empty page.
            doc.PageCount = Math.Max(1, page);
            return doc;
        }

        public void Save(string path)
        {
            // UTF-8 without a byte order mark; Entitize writes line break characters in text as
            // character references so a reader gets them back as they were.
            XmlWriterSettings s = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), NewLineHandling = NewLineHandling.Entitize };
            using (XmlWriter w = XmlWriter.Create(path, s))
            {
                w.WriteStartElement("ubdoc");
                w.WriteAttributeString("version", "1");
                w.WriteAttributeString("width", S(Width));
                w.WriteAttributeString("height", S(Height));
                // Items are written per page in their list order, so a save/load round trip keeps
                // each page's drawing order.
                for (int p = 0; p < PageCount; p++)
                {
                    w.WriteStartElement("page");
                    foreach (Item it in Items)
                    {
                        if (it.Page != p) continue;
                        w.WriteStartElement(it.Kind);
                        if (it.Kind == "line")
                        {
                            // The end points go out as Left/Top/Right/Bottom, the reverse of
                            // Load's FromLTRB.
                            w.WriteAttributeString("x1", S(it.Rect.Left)); w.WriteAttributeString("y1", S(it.Rect.Top));
                            w.WriteAttributeString("x2", S(it.Rect.Right)); w.WriteAttributeString("y2", S(it.Rect.Bottom));
                        }
                        else
                        {
                            w.WriteAttributeString("x", S(it.Rect.X)); w.WriteAttributeString("y", S(it.Rect.Y));
                            w.WriteAttributeString("w", S(it.Rect.Width)); w.WriteAttributeString("h", S(it.Rect.Height));
                        }
                        if (it.Kind == "field")
                        {
                            w.WriteAttributeString("id", it.Field.ID.ToString());
                            // format, option and autocomplete are written only when set; Load
                            // reads them back as an empty string, 0 and false.
                            if (!string.IsNullOrEmpty(it.Field.fieldFormat)) w.WriteAttributeString("format", it.Field.fieldFormat);
                            if (it.Field.fieldOption != 0) w.WriteAttributeString("option", it.Field.fieldOption.ToString());
                            if (it.AutoComplete) w.WriteAttributeString("autocomplete", "1");
                        }
                        // Only text and field items carry size, bold and align; line and box get
                        // Load's defaults again.
                        if (it.Kind == "text" || it.Kind == "field")
                        {
                            w.WriteAttributeString("size", S(it.Size));
                            if (it.Bold) w.WriteAttributeString("bold", "1");
                            if (it.Align != "left") w.WriteAttributeString("align", it.Align);
                        }
                        // A null field value is saved as empty text.
                        if (it.Kind == "field") w.WriteString(it.Field.value ?? "");
                        else if (it.Kind == "text") w.WriteString(it.Text);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                // Stamps are written after all pages; Load reads them at any position among the
                // root's children.
                WriteStamp(w, "hospital", HospitalStamp, UseHospitalStamp);
                WriteStamp(w, "user", UserStamp, UseUserStamp);
                w.WriteEndElement();
            }
        }

        static void WriteStamp(XmlWriter w, string kind, byte[] img, bool use)
        {
            // Nothing is written for a stamp with no image and no use flag; an image with use off
            // is still kept, with use="0".
            if (img == null && !use) return;
            w.WriteStartElement("stampimage");
            w.WriteAttributeString("kind", kind);
            w.WriteAttributeString("use", use ? "1" : "0");
            if (img != null) w.WriteString(Convert.ToBase64String(img));
            w.WriteEndElement();
        }

        /// <summary>
        /// Invariant culture keeps "12.5" readable on any system locale; a missing or unparsable
        /// attribute yields def.
        /// </summary>
        static float F(XmlElement e, string name, float def)
        {
            float v;
            return float.TryParse(e.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
        }

        /// <summary>
        /// Writes numbers in the invariant form F reads.
        /// </summary>
        static string S(float v)
        {
            return v.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region drawing
        /// <summary>
        /// Draws one page at the given scale (1 = 96 dpi) with its top-left at the origin of g.
        /// </summary>
        public void Render(Graphics g, int page, float scale, bool frames = false, int focusField = -1)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The line pen grows with the scale but never thinner than one pixel.
            using (Pen pen = new Pen(Color.Black, Math.Max(1f, scale)))
            using (Pen framePen = new Pen(Color.FromArgb(150, 180, 230)))
            using (Brush focusBrush = new SolidBrush(Color.FromArgb(255, 250, 220)))
            {
                // Items are drawn in list order, so a later item paints over an earlier one.
                foreach (Item it in Items)
                {
                    if (it.Page != page) continue;
                    // Every coordinate is multiplied by scale: at scale 2 an item at x 100, width
                    // 50 lands at x 200, width 100.
                    RectangleF r = new RectangleF(it.Rect.X * scale, it.Rect.Y * scale, it.Rect.Width * scale, it.Rect.Height * scale);
                    switch (it.Kind)
                    {
                        case "line":
                            g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                            break;
                        case "box":
                            g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                            break;
                        case "text":
                            DrawText(g, it.Text, it, r, scale);
                            break;
                        case "field":
                            // With frames on, every field gets a light blue outline, and the field
                            // at index focusField (an index into Fields, -1 or out of range for
                            // none) is filled pale yellow first so its text stays on top.
                            if (frames)
                            {
                                if (focusField >= 0 && focusField < Fields.Count && Fields[focusField] == it.Field) g.FillRectangle(focusBrush, r);
                                g.DrawRectangle(framePen, r.X, r.Y, r.Width, r.Height);
                            }
                            DrawText(g, it.Field.value, it, r, scale);
                            // The stamp is drawn after the text and covers it; with the use flag
                            // off null is passed and DrawStamp draws nothing.
                            if (IsHospitalStampField(it.Field.ID))
                                DrawStamp(g, UseHospitalStamp ? HospitalStamp : null, r);
                            else if (IsUserStampField(it.Field.ID))
                                DrawStamp(g, UseUserStamp ? UserStamp : null, r);
                            break;
                    }
                }
            }
        }

        static void DrawText(Graphics g, string text, Item it, RectangleF r, float scale)
        {
            if (string.IsNullOrEmpty(text)) return;
            // Size is in points, scaled and at least 1; at 96 dpi a 10-point size is about 13.3
            // pixels tall.
            using (Font font = new Font(FontName, Math.Max(1f, it.Size * scale), it.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point))
            using (StringFormat sf = new StringFormat())
            {
                // Only "center" and "right" change the alignment; any other value draws
                // left-aligned.
                sf.Alignment = it.Align == "center" ? StringAlignment.Center : it.Align == "right" ? StringAlignment.Far : StringAlignment.Near;
                // Short boxes are centred vertically, taller ones start at the top: with size 10,
                // a height of 22 is centred and 23 is not.
                sf.LineAlignment = it.Rect.Height <= it.Size * 2.2f ? StringAlignment.Center : StringAlignment.Near;
                // The text keeps 2 units of padding on the left and the right, scaled with the
                // page.
                RectangleF rc = new RectangleF(r.X + 2 * scale, r.Y, r.Width - 4 * scale, r.Height);
                g.DrawString(text, font, Brushes.Black, rc, sf);
            }
        }

        /// <summary>The stamp fills a square field; on a wider field it sits over its right end.</summary>
        static void DrawStamp(Graphics g, byte[] img, RectangleF r)
        {
            // No bytes, or an empty array, draws nothing.
            if (img == null || img.Length == 0) return;
            // A field wider than 1.5 times its height gets a square of twice its height: for a 100
            // x 20 field the 40 x 40 stamp starts 32 left of the right edge and 10 above the top,
            // so it overhangs by 8 to the right and 10 above and below.
            if (r.Width > r.Height * 1.5f)
            {
                float side = r.Height * 2;
                r = new RectangleF(r.Right - side * 0.8f, r.Y + r.Height / 2 - side / 2, side, side);
            }
            // A narrower field gets the image stretched to its own rectangle.
            try
            {
                using (MemoryStream ms = new MemoryStream(img))
                using (Image im = Image.FromStream(ms))
                {
                    g.DrawImage(im, r);
                }
            }
            catch (ArgumentException)
            {
                // Bytes that are no image draw nothing.
            }
        }

        /// <summary>
        /// scale makes the bitmap exactly width pixels wide: for width 1654 and Width 794 the scale
        /// is about 2.083 and the height rounds to 2339. A page number with no items gives a white
        /// bitmap; the caller disposes it.
        /// </summary>
        public Bitmap RenderPage(int page, float width)
        {
            float scale = width / Width;
            Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Round(width)), Math.Max(1, (int)Math.Round(Height * scale)));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                Render(g, page, scale);
            }
            return bmp;
        }
        #endregion

        #region output
        /// <summary>
        /// GDI+ writes files itself, past Mono's backslash mapping, so on Linux the callers'
        /// Windows-style paths get '/' first.
        /// </summary>
        public static string NativePath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        /// <summary>type: 1 jpg, 0 png, 2 bmp. More than one page is saved one below the other.</summary>
        public void ExportImage(string file, float width, int type)
        {
            // The page height is rounded once so every page sits at a whole-pixel offset; two
            // pages at width 794 give a 794 x 2246 bitmap.
            float scale = width / Width;
            int pageH = (int)Math.Round(Height * scale);
            using (Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Round(width)), Math.Max(1, pageH * PageCount)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int p = 0; p < PageCount; p++)
                    {
                        // The transform is reset before each offset so the translations don't add
                        // up.
                        g.ResetTransform();
                        g.TranslateTransform(0, p * pageH);
                        Render(g, p, scale);
                    }
                }
                // Any type other than 1 or 2 saves as PNG.
                bmp.Save(NativePath(file), type == 1 ? ImageFormat.Jpeg : type == 2 ? ImageFormat.Bmp : ImageFormat.Png);
            }
        }

        /// <summary>
        /// Pages from..toExcl-1 (toExcl -1 = to the end), each drawn at 200 dpi on a PDF page of the
        /// document's size; with copies &gt; 1 the range is repeated.
        /// </summary>
        public void ExportPDF(string file, int from = 0, int toExcl = -1, int copies = 1)
        {
            // A negative or too large end means the last page; a negative start is raised to 0 in
            // the loop below.
            if (toExcl < 0 || toExcl > PageCount) toExcl = PageCount;
            PdfDocument pdf = new PdfDocument();
            // Copies repeat the whole range: pages 0 to 1 with two copies come out as 0, 1, 0, 1;
            // fewer than one copy counts as one.
            for (int c = 0; c < Math.Max(1, copies); c++)
            {
                for (int p = Math.Max(0, from); p < toExcl; p++)
                {
                    PdfPage page = pdf.AddPage();
                    // 96-dpi pixels become points by 72/96, so 794 pixels make a page 595.5 points
                    // wide.
                    page.Width = XUnit.FromPoint(Width * 72 / 96);
                    page.Height = XUnit.FromPoint(Height * 72 / 96);
                    // Each page is rasterized at 200 dpi (794 pixels become about 1654) and the
                    // PNG is stretched over the whole PDF page.
                    using (Bitmap bmp = RenderPage(p, Width * 200 / 96))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        bmp.Save(ms, ImageFormat.Png);
                        ms.Position = 0;
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        using (XImage img = XImage.FromStream(ms))
                        {
                            gfx.DrawImage(img, 0, 0, page.Width.Point, page.Height.Point);
                        }
                    }
                }
            }
            pdf.Save(file);
        }

        /// <summary>
        /// Prints pages from..toExcl-1 (toExcl -1 = to the end) on the printer (empty = default),
        /// moved by the margins in 1/100 inch. On Linux with no printer installed (Mono prints only
        /// through CUPS) the printout is written as a PDF into temp\print instead.
        /// </summary>
        public void Print(string printer, int from, int toExcl, int copies, int marginX, int marginY)
        {
            // The range is clamped as in ExportPDF, and an empty range prints nothing.
            if (toExcl < 0 || toExcl > PageCount) toExcl = PageCount;
            if (from < 0) from = 0;
            if (from >= toExcl) return;
            if (Environment.OSVersion.Platform == PlatformID.Unix && PrinterSettings.InstalledPrinters.Count == 0)
            {
                string dir = Path.Combine(TempFolder(), "print");
                Directory.CreateDirectory(dir);
                // LastPrintFile is set before the export, named by the current time to the
                // millisecond.
                LastPrintFile = Path.Combine(dir, "UBEditorPrint_" + DateTime.Now.ToString("yyMMddHHmmssfff") + ".pdf");
                ExportPDF(LastPrintFile, from, toExcl, copies);
                return;
            }
            using (PrintDocument pd = new PrintDocument())
            {
                pd.DocumentName = "UBEditor";
                // An empty printer name leaves the default printer of PrinterSettings.
                if (!string.IsNullOrEmpty(printer)) pd.PrinterSettings.PrinterName = printer;
                // Copies are left to the printer driver, at least one, cast to short.
                pd.PrinterSettings.Copies = (short)Math.Max(1, copies);
                // Printer margins are zeroed; the offset comes only from marginX and marginY in
                // the handler.
                pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                // The handler captures this counter and advances it per page, stopping after
                // toExcl - 1.
                int page = from;
                pd.PrintPage += (s, e) =>
                {
                    // Print units are 1/100 inch; the page is drawn as for the PDF (200 dpi) and placed at
                    // its size: drawn straight onto Mono's printer graphics, text is laid out in points
                    // and falls outside its rectangle.
                    e.Graphics.PageUnit = GraphicsUnit.Display;
                    e.Graphics.TranslateTransform(marginX, marginY);
                    using (Bitmap bmp = RenderPage(page, Width * 200 / 96))
                        e.Graphics.DrawImage(bmp, 0, 0, Width * 100 / 96, Height * 100 / 96);
                    page++;
                    e.HasMorePages = page < toExcl;
                };
                pd.Print();
            }
        }

        /// <summary>
        /// The YSR2000 temp folder, whatever the case of its name: Mono's path mapping can't tell
        /// "temp" from "Temp" once both exist, so no second one is made.
        /// </summary>
        static string TempFolder()
        {
            // Looks for a child of the YSR2000 folder named "temp" in any case before falling back
            // to a path with that name, which is not created here.
            string folder = UBYsrFolder.GetFolder();
            foreach (string dir in Directory.GetDirectories(folder))
            {
                if (string.Equals(Path.GetFileName(dir), "temp", StringComparison.OrdinalIgnoreCase)) return dir;
            }
            return Path.Combine(folder, "temp");
        }

        /// <summary>The file of the last printout that went to a file (no printer installed).</summary>
        public static string LastPrintFile { get; set; }
        #endregion
    }
}
