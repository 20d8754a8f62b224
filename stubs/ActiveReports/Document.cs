// Stand-in for DataDynamics ActiveReports for .NET 3 (commercial report engine): the run document,
// its pages (text, line, box and picture items placed in inches) and its printer, a PrintDocument
// that prints the pages one per sheet.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Document
{
    public enum ItemKind { Text, Line, Rectangle, Image }

    public class PageItem
    {
        public ItemKind Kind;
        public RectangleF Bounds;
        public string Text;
        public Font Font;
        public StringAlignment Alignment, LineAlignment;
        public bool MultiLine;
        public Image Image;
        /// <summary>The bound value when it is a number (the Excel export writes it as one).</summary>
        public object Value;
    }

    public class Page
    {
        public Page(float width, float height) { Width = width; Height = height; }
        public float Width { get; }
        public float Height { get; }
        public List<PageItem> Items { get; } = new List<PageItem>();

        /// <summary>Draws the page with its top-left corner at origin, <paramref name="dpi"/> pixels per inch.</summary>
        public void Draw(Graphics g, PointF origin, float dpi)
        {
            using (Pen pen = new Pen(Color.Black, 1f))
                foreach (PageItem it in Items)
                {
                    RectangleF b = new RectangleF(origin.X + it.Bounds.X * dpi, origin.Y + it.Bounds.Y * dpi, it.Bounds.Width * dpi, it.Bounds.Height * dpi);
                    switch (it.Kind)
                    {
                        case ItemKind.Line: g.DrawLine(pen, b.Left, b.Top, b.Right, b.Bottom); break;
                        case ItemKind.Rectangle: g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height); break;
                        case ItemKind.Image: g.DrawImage(it.Image, b); break;
                        default:
                            if (string.IsNullOrEmpty(it.Text)) break;
                            using (StringFormat sf = new StringFormat { Alignment = it.Alignment, LineAlignment = it.LineAlignment, Trimming = StringTrimming.Character })
                            using (Font f = new Font(it.Font.FontFamily, Math.Max(1f, it.Font.SizeInPoints * dpi / 72f), it.Font.Style, GraphicsUnit.Pixel))
                            {
                                if (!it.MultiLine) sf.FormatFlags |= StringFormatFlags.NoWrap;
                                g.DrawString(it.Text, f, Brushes.Black, b, sf);
                            }
                            break;
                    }
                }
        }
    }

    public class PagesCollection : List<Page> { }

    /// <summary>Prints the document's pages, one per sheet, at the sheet's resolution.</summary>
    public class Printer : PrintDocument
    {
        readonly Document doc;
        int next;

        public Printer(Document document) { doc = document; }

        public string PrinterName
        {
            get { return PrinterSettings.PrinterName; }
            set { PrinterSettings.PrinterName = value; }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            next = PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Max(0, PrinterSettings.FromPage - 1) : 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            int last = PrinterSettings.PrintRange == PrintRange.SomePages ? Math.Min(doc.Pages.Count, PrinterSettings.ToPage) : doc.Pages.Count;
            if (next < last)
            {
                // Graphics units of a printer page are hundredths of an inch.
                e.Graphics.PageUnit = GraphicsUnit.Display;
                doc.Pages[next].Draw(e.Graphics, new PointF(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY), 100f);
                next++;
            }
            e.HasMorePages = next < last;
        }
    }

    public class Document
    {
        public Document() { Printer = new Printer(this); }

        public PagesCollection Pages { get; } = new PagesCollection();
        public Printer Printer { get; }
        public string Name { get; set; } = "ActiveReports Document";
        public float PageWidth { get; private set; } = 8.27f;
        public float PageHeight { get; private set; } = 11.69f;

        /// <summary>Raised when a run replaced the pages (the viewer repaints).</summary>
        public event EventHandler PagesChanged;

        internal void SetPages(List<Page> pages, float width, float height)
        {
            Pages.Clear();
            Pages.AddRange(pages);
            PageWidth = width;
            PageHeight = height;
            Printer.DefaultPageSettings.Landscape = width > height;
            PagesChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Print() { Print(true, true, false); }

        /// <summary>Prints every page on Printer; with showPrintDialog a PrintDialog comes first.</summary>
        public bool Print(bool showPrintDialog, bool showPrintProgressDialog, bool usePrintingThread)
        {
            if (showPrintDialog)
                using (PrintDialog dlg = new PrintDialog { Document = Printer, AllowSomePages = true })
                    if (dlg.ShowDialog() != DialogResult.OK) return false;
            Printer.DocumentName = Name;
            PrinterSettings ps = Printer.PrinterSettings;
            if (ps.PrintToFile && PrinterSettings.InstalledPrinters.Count == 0)
            {
                // No printer here to render the print file: each page goes to an image, <file>_<page>.png.
                if (string.IsNullOrEmpty(ps.PrintFileName))
                    using (SaveFileDialog dlg = new SaveFileDialog { Title = "Print to file", FileName = Name })
                    {
                        if (dlg.ShowDialog() != DialogResult.OK) return false;
                        ps.PrintFileName = dlg.FileName;
                    }
                int first = ps.PrintRange == PrintRange.SomePages ? Math.Max(1, ps.FromPage) : 1;
                int last = ps.PrintRange == PrintRange.SomePages ? Math.Min(Pages.Count, ps.ToPage) : Pages.Count;
                string stem = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(ps.PrintFileName)), System.IO.Path.GetFileNameWithoutExtension(ps.PrintFileName));
                for (int n = first; n <= last; n++)
                    using (Bitmap sheet = new Bitmap((int)(PageWidth * 100), (int)(PageHeight * 100)))
                    {
                        sheet.SetResolution(100, 100);
                        using (Graphics g = Graphics.FromImage(sheet))
                        {
                            g.Clear(Color.White);
                            Pages[n - 1].Draw(g, PointF.Empty, 100f);
                        }
                        sheet.Save(stem + "_" + n + ".png", System.Drawing.Imaging.ImageFormat.Png);
                    }
                return true;
            }
            // showPrintProgressDialog and usePrintingThread are ignored in this stub.
            // StandardPrintController prints on the calling thread with no progress window,
            // whereas ActiveReports can show a progress dialog and print on a separate thread when
            // asked.
            Printer.PrintController = new StandardPrintController();
            Printer.Print();
            return true;
        }
    }
}
