// Stand-in for DataDynamics ActiveReports for .NET 3 (commercial report engine): the report object
// model (report, sections, named typed controls), loading a layout (.rpx) from an embedded resource,
// and Run, which binds each DataSource row to the Detail section (each page header to its page's first row) and
// lays the sections out into pages.
// Layout file: <ActiveReportsLayout PrintWidth Landscape><Section Type Name Height Style><Label|TextBox|Line|
// Shape|Picture Name Left Top Width Height Text DataField OutputFormat Style SummaryType/></Section></ActiveReportsLayout>,
// lengths in inches; a control's Height defaults to its section's height, its Style adds to the section's.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using Doc = DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports
{
    public enum PictureAlignment { TopLeft, TopRight, Center, BottomLeft, BottomRight }
    public enum SizeModes { Clip, Stretch, Zoom }

    /// <summary>Base of every report control; lengths in inches.</summary>
    public class ARControl
    {
        public string Name { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; } = 1f;
        public float Height { get; set; } = 0.2f;
        public object Tag { get; set; }
    }

    /// <summary>Text control: Label and TextBox. Style is the CSS-like text the layout keeps.</summary>
    public class TextControl : ARControl
    {
        string style = string.Empty;
        public string DataField { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public Font Font { get; set; } = new Font("NanumGothic", 9f);
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public StringAlignment VerticalAlignment { get; set; } = StringAlignment.Center;
        public bool MultiLine { get; set; }
        internal object Value;

        public string Style
        {
            get { return style; }
            set
            {
                style = value ?? string.Empty;
                float size = Font.Size; FontStyle fs = Font.Style; string family = Font.FontFamily.Name;
                foreach (string part in style.Split(';'))
                {
                    int c = part.IndexOf(':');
                    if (c < 0) continue;
                    string k = part.Substring(0, c).Trim().ToLowerInvariant(), v = part.Substring(c + 1).Trim().ToLowerInvariant();
                    if (k == "text-align") Alignment = v == "right" ? StringAlignment.Far : v == "center" ? StringAlignment.Center : StringAlignment.Near;
                    else if (k == "vertical-align") VerticalAlignment = v == "top" ? StringAlignment.Near : v == "bottom" ? StringAlignment.Far : StringAlignment.Center;
                    else if (k == "font-size") float.TryParse(v.Replace("pt", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out size);
                    else if (k == "font-weight") fs = v == "bold" ? FontStyle.Bold : FontStyle.Regular;
                    else if (k == "font-family") family = part.Substring(c + 1).Trim();
                    else if (k == "multiline") MultiLine = v == "true";
                }
                Font = new Font(family, size > 0 ? size : 9f, fs);
            }
        }
    }

    public class Label : TextControl { }

    public class TextBox : TextControl
    {
        public string OutputFormat { get; set; } = string.Empty;
        /// <summary>"GrandTotal" or "PageTotal": the box shows the sum of DataField over the report or the page.</summary>
        public string SummaryType { get; set; } = string.Empty;
    }

    public class Line : ARControl { }
    public class Shape : ARControl { }

    public class Picture : ARControl
    {
        public Image Image { get; set; }
    }

    public class ControlCollection : List<ARControl>
    {
        public ARControl this[string name]
        {
            get { return Find(c => c.Name == name); }
        }
    }

    public class Section
    {
        public string Name { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;
        public ControlCollection Controls { get; } = new ControlCollection();
        public event EventHandler Format;
        public event EventHandler BeforePrint;
        internal void OnFormat() { Format?.Invoke(this, EventArgs.Empty); }
        internal void OnBeforePrint() { BeforePrint?.Invoke(this, EventArgs.Empty); }
        internal float LaidHeight()
        {
            float h = Height;
            foreach (ARControl c in Controls) if (c.Visible && c.Top + c.Height > h) h = c.Top + c.Height;
            return h;
        }
    }

    public class ReportHeader : Section { }
    public class PageHeader : Section { }
    public class Detail : Section { }
    public class PageFooter : Section { }
    public class ReportFooter : Section { }

    public class SectionCollection : List<Section>
    {
        public Section this[string name]
        {
            get { return Find(s => s.Name == name); }
        }
    }

    public class Field
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class FieldCollection : List<Field>
    {
        public Field Add(string name)
        {
            Field f = new Field { Name = name };
            Add(f);
            return f;
        }
        public Field this[string name] { get { return Find(f => f.Name == name); } }
    }

    public class ActiveReport : IDisposable
    {
        public SectionCollection Sections { get; } = new SectionCollection();
        public FieldCollection Fields { get; } = new FieldCollection();
        public object DataSource { get; set; }
        public Doc.Document Document { get; } = new Doc.Document();
        public Image Watermark { get; set; }
        public PictureAlignment WatermarkAlignment { get; set; }
        public SizeModes WatermarkSizeMode { get; set; }
        /// <summary>Printable width in inches; pages are A4, landscape when the layout says so.</summary>
        public float PrintWidth { get; set; } = 7.5f;
        public bool Landscape { get; set; }
        /// <summary>
        /// One margin serves all four sides here, unlike ActiveReports, whose report page settings
        /// keep separate top, bottom, left and right margins.
        /// </summary>
        public float Margin { get; set; } = 0.4f;

        public event EventHandler ReportStart;
        public event EventHandler ReportEnd;
        public event EventHandler DataInitialize;

        public void LoadLayout(Type type, string resourceName)
        {
            using (Stream s = type.Assembly.GetManifestResourceStream(resourceName))
            {
                if (s == null)
                    throw new ArgumentException("Layout resource not found: " + resourceName);
                LoadLayout(s);
            }
        }

        public void LoadLayout(Stream stream)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(stream);
            XmlElement root = xml.DocumentElement;
            PrintWidth = Num(root, "PrintWidth", PrintWidth);
            Landscape = root.GetAttribute("Landscape") == "1";
            Sections.Clear();
            foreach (XmlElement se in root.SelectNodes("Section"))
            {
                Section sec;
                switch (se.GetAttribute("Type"))
                {
                    case "ReportHeader": sec = new ReportHeader(); break;
                    case "PageHeader": sec = new PageHeader(); break;
                    case "PageFooter": sec = new PageFooter(); break;
                    case "ReportFooter": sec = new ReportFooter(); break;
                    default: sec = new Detail(); break;
                }
                sec.Name = se.GetAttribute("Name");
                sec.Height = Num(se, "Height", 0.25f);
                foreach (XmlElement ce in se.SelectNodes("*"))
                {
                    ARControl c;
                    switch (ce.Name)
                    {
                        case "Label": c = new Label(); break;
                        case "TextBox": c = new TextBox { OutputFormat = ce.GetAttribute("OutputFormat"), SummaryType = ce.GetAttribute("SummaryType") }; break;
                        case "Line": c = new Line(); break;
                        case "Shape": c = new Shape(); break;
                        case "Picture": c = new Picture(); break;
                        default: throw new XmlException("Unknown control type " + ce.Name);
                    }
                    c.Name = ce.GetAttribute("Name");
                    c.Left = Num(ce, "Left", 0f);
                    c.Top = Num(ce, "Top", 0f);
                    c.Width = Num(ce, "Width", 1f);
                    c.Height = Num(ce, "Height", c is Line ? 0f : sec.Height - c.Top);
                    if (c is TextControl t)
                    {
                        t.Text = ce.GetAttribute("Text");
                        t.DataField = ce.GetAttribute("DataField");
                        t.Style = se.GetAttribute("Style") + ";" + ce.GetAttribute("Style");
                    }
                    sec.Controls.Add(c);
                }
                Sections.Add(sec);
            }
        }

        static float Num(XmlElement e, string name, float def)
        {
            string v = e.GetAttribute(name);
            return v.Length == 0 ? def : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public void Run() { Run(true); }

        /// <summary>Runs the report: Detail once per DataSource row (once with no data source), into Document.Pages.</summary>
        public void Run(bool syncDocument)
        {
            ReportStart?.Invoke(this, EventArgs.Empty);
            DataInitialize?.Invoke(this, EventArgs.Empty);
            new Engine(this).Run();
            ReportEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disposing releases nothing in this stub, unlike ActiveReports, where disposing the
        /// report frees its document and other resources.
        /// </summary>
        public void Dispose() { }

        /// <summary>Lays the sections out page by page.</summary>
        class Engine
        {
            readonly ActiveReport r;
            readonly List<Doc.Page> pages = new List<Doc.Page>();
            Doc.Page page;
            float y, pageW, pageH, bottom;
            readonly List<DataRow> pageRows = new List<DataRow>();
            List<DataRow> allRows = new List<DataRow>();

            public Engine(ActiveReport report) { r = report; }

            Section Get<T>() where T : Section { return r.Sections.Find(s => s is T); }

            public void Run()
            {
                // Pages are always A4 here (8.27 by 11.69 inches, swapped when Landscape), unlike
                // ActiveReports, where the paper size comes from the report's page settings.
                pageW = r.Landscape ? 11.69f : 8.27f;
                pageH = r.Landscape ? 8.27f : 11.69f;
                Section rh = Get<ReportHeader>(), ph = Get<PageHeader>(), det = Get<Detail>(), pf = Get<PageFooter>(), rf = Get<ReportFooter>();
                bottom = pageH - r.Margin - (pf != null && pf.Visible ? pf.LaidHeight() : 0f);

                DataTable table = r.DataSource as DataTable;
                if (table == null && r.DataSource is DataSet ds && ds.Tables.Count > 0) table = ds.Tables[0];
                if (table != null) foreach (DataRow row in table.Rows) if (row.RowState != DataRowState.Deleted) allRows.Add(row);

                // The report header opens the first page, above its page header.
                DataRow first = allRows.Count > 0 ? allRows[0] : null;
                NewPage(rh ?? ph, pf, first);
                if (rh != null && ph != null && ph.Visible) { if (first != null) Bind(ph, first); Render(ph, null); }
                if (det != null)
                {
                    if (table == null) Place(det, null, ph, pf, true);
                    else foreach (DataRow row in allRows) { pageRows.Add(row); Place(det, row, ph, pf, true); }
                }
                if (rf != null) Place(rf, null, ph, pf, false);
                EndPage(pf);
                r.Document.SetPages(pages, pageW, pageH);
            }

            /// <summary>Opens a page under its header; the header's bound fields show <paramref name="row"/>, the page's first record.</summary>
            void NewPage(Section ph, Section pf, DataRow row)
            {
                page = new Doc.Page(pageW, pageH);
                pages.Add(page);
                pageRows.Clear();
                y = r.Margin;
                if (ph == null) return;
                if (row != null) Bind(ph, row);
                ph.OnFormat();
                if (ph.Visible) Render(ph, null);
            }

            void EndPage(Section pf)
            {
                if (pf != null)
                {
                    float save = y;
                    y = pageH - r.Margin - pf.LaidHeight();
                    Render(pf, null);
                    y = save;
                }
                // The watermark always goes in the bottom-right corner inside the margin, at its
                // pixel size divided by 96. WatermarkAlignment and WatermarkSizeMode are never
                // read, whereas ActiveReports places and scales the watermark by those two
                // properties.
                if (r.Watermark != null)
                    page.Items.Add(new Doc.PageItem { Kind = Doc.ItemKind.Image, Image = r.Watermark,
                        Bounds = new RectangleF(pageW - r.Margin - r.Watermark.Width / 96f, pageH - r.Margin - r.Watermark.Height / 96f, r.Watermark.Width / 96f, r.Watermark.Height / 96f) });
            }

            void Place(Section sec, DataRow row, Section ph, Section pf, bool detail)
            {
                if (row != null) Bind(sec, row);
                sec.OnFormat();
                if (!sec.Visible) return;
                float h = sec.LaidHeight();
                if (y + h > bottom && y > r.Margin + (ph != null ? ph.LaidHeight() : 0f) + 0.001f)
                {
                    DataRow pending = detail && row != null ? row : null;
                    if (pending != null) pageRows.Remove(pending);
                    EndPage(pf);
                    NewPage(ph, pf, pending);
                    if (pending != null) pageRows.Add(pending);
                }
                Render(sec, row);
            }

            void Bind(Section sec, DataRow row)
            {
                foreach (ARControl c in sec.Controls)
                {
                    if (!(c is TextControl t) || string.IsNullOrEmpty(t.DataField)) continue;
                    if (!row.Table.Columns.Contains(t.DataField)) { t.Value = null; t.Text = string.Empty; continue; }
                    t.Value = row[t.DataField];
                    t.Text = Format(t, t.Value);
                }
            }

            static string Format(TextControl t, object v)
            {
                if (v == null || v == DBNull.Value) return string.Empty;
                string fmt = (t as TextBox)?.OutputFormat;
                if (!string.IsNullOrEmpty(fmt))
                {
                    if (v is string s)
                    {
                        if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out double d)) v = d;
                        else if (DateTime.TryParse(s, out DateTime dt)) v = dt;
                    }
                    if (v is IFormattable f) return f.ToString(fmt, CultureInfo.CurrentCulture);
                }
                return Convert.ToString(v, CultureInfo.CurrentCulture);
            }

            void Render(Section sec, DataRow row)
            {
                sec.OnBeforePrint();
                float x0 = r.Margin;
                foreach (ARControl c in sec.Controls)
                {
                    if (!c.Visible) continue;
                    RectangleF b = new RectangleF(x0 + c.Left, y + c.Top, c.Width, c.Height);
                    Doc.PageItem it = new Doc.PageItem { Bounds = b };
                    if (c is TextControl t)
                    {
                        if (row == null && t is TextBox tb && tb.SummaryType.Length > 0 && tb.DataField.Length > 0)
                        {
                            double sum = 0;
                            foreach (DataRow dr in tb.SummaryType == "PageTotal" ? pageRows : allRows)
                                if (dr.Table.Columns.Contains(tb.DataField) && dr[tb.DataField] != DBNull.Value)
                                    sum += Convert.ToDouble(dr[tb.DataField], CultureInfo.InvariantCulture);
                            t.Value = sum;
                            t.Text = Format(t, sum);
                        }
                        // A bound box is formatted as it prints, with the OutputFormat its handlers left.
                        if (row != null && t is TextBox && t.DataField.Length > 0 && row.Table.Columns.Contains(t.DataField)) t.Text = Format(t, t.Value);
                        it.Kind = Doc.ItemKind.Text;
                        it.Text = t.Text ?? string.Empty;
                        it.Font = t.Font;
                        it.Alignment = t.Alignment;
                        it.LineAlignment = t.VerticalAlignment;
                        it.MultiLine = t.MultiLine;
                        it.Value = t.Value is IConvertible && !(t.Value is string) && !(t.Value is DateTime) && !(t.Value is bool) ? t.Value : null;
                    }
                    else if (c is Line) it.Kind = Doc.ItemKind.Line;
                    else if (c is Shape) it.Kind = Doc.ItemKind.Rectangle;
                    else if (c is Picture p) { if (p.Image == null) continue; it.Kind = Doc.ItemKind.Image; it.Image = p.Image; }
                    page.Items.Add(it);
                }
                y += sec.LaidHeight();
            }
        }
    }
}
