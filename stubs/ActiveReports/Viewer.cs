// Stand-in for DataDynamics ActiveReports for .NET 3 (commercial report engine): the Viewer control,
// which shows the document's current page (or a grid of pages) at a zoom, fit-width or fit-page.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataDynamics.ActiveReports.Viewer
{
    public enum DisplayUnits { Inches, Centimeters }

    /// <summary>
    /// The Toolbar and TableOfContents settings are only stored here, because this Viewer draws
    /// neither a toolbar nor a table-of-contents pane. The ActiveReports Viewer shows its toolbar
    /// by default, and shows a table-of-contents pane when that pane is set visible.
    /// </summary>
    public class TableOfContents
    {
        public string Text { get; set; } = string.Empty;
        public int Width { get; set; }
        public bool Visible { get; set; }
    }

    public class Toolbar
    {
        public Font Font { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>Paging and zoom of a Viewer. Zoom -1 fits the page width, -2 the whole page.</summary>
    public class ReportViewer
    {
        readonly Viewer v;
        int current, cols = 1, rows = 1;
        float zoom = 1f;
        bool multi;
        internal ReportViewer(Viewer viewer) { v = viewer; }

        /// <summary>
        /// This is stored but never read, so the view cannot be split. In ActiveReports this
        /// setting lets the user split the viewer into two panes.
        /// </summary>
        public bool AllowSplitter { get; set; }
        public DisplayUnits DisplayUnits { get; set; }

        /// <summary>1-based page shown; kept within the document's pages.</summary>
        public int CurrentPage
        {
            get { return current; }
            set
            {
                int n = v.Document == null ? 0 : v.Document.Pages.Count;
                current = n == 0 ? 0 : Math.Max(1, Math.Min(n, value));
                v.Invalidate();
            }
        }

        public int MultiplePageCols { get { return cols; } set { cols = Math.Max(1, value); v.Invalidate(); } }
        public int MultiplePageRows { get { return rows; } set { rows = Math.Max(1, value); v.Invalidate(); } }
        public bool MultiplePageMode { get { return multi; } set { multi = value; v.Invalidate(); } }

        /// <summary>The zoom set, or for the fit modes the zoom they come to at the current size.</summary>
        public float Zoom
        {
            get { return zoom >= 0 ? zoom : v.FitZoom(zoom); }
            set { zoom = value; v.Invalidate(); }
        }

        internal float RawZoom { get { return zoom; } }
    }

    public class Viewer : UserControl
    {
        Document.Document doc;

        public Viewer()
        {
            ReportViewer = new ReportViewer(this);
            DoubleBuffered = true;
            BackColor = Color.DarkGray;
            ResizeRedraw = true;
            AutoScroll = true;
        }

        public ReportViewer ReportViewer { get; }
        public TableOfContents TableOfContents { get; } = new TableOfContents();
        public Toolbar Toolbar { get; } = new Toolbar();

        public Document.Document Document
        {
            get { return doc; }
            set
            {
                if (doc != null) doc.PagesChanged -= OnPages;
                doc = value;
                if (doc != null) doc.PagesChanged += OnPages;
                OnPages(this, EventArgs.Empty);
            }
        }

        void OnPages(object sender, EventArgs e)
        {
            ReportViewer.CurrentPage = ReportViewer.CurrentPage == 0 ? 1 : ReportViewer.CurrentPage;
            Invalidate();
        }

        const float Dpi = 96f, Gap = 10f;

        internal float FitZoom(float mode)
        {
            if (doc == null) return 1f;
            float w = (ClientSize.Width - 2 * Gap) / (doc.PageWidth * Dpi);
            float h = (ClientSize.Height - 2 * Gap) / (doc.PageHeight * Dpi);
            return Math.Max(0.05f, mode == -1 ? w : Math.Min(w, h));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (doc == null || doc.Pages.Count == 0 || ReportViewer.CurrentPage == 0) return;
            ReportViewer rv = ReportViewer;
            int cols = rv.MultiplePageMode ? rv.MultiplePageCols : 1, rows = rv.MultiplePageMode ? rv.MultiplePageRows : 1;
            float zoom;
            if (rv.MultiplePageMode)
                zoom = Math.Min((ClientSize.Width - (cols + 1) * Gap) / (cols * doc.PageWidth * Dpi), (ClientSize.Height - (rows + 1) * Gap) / (rows * doc.PageHeight * Dpi));
            else
                zoom = rv.Zoom;
            float pw = doc.PageWidth * Dpi * zoom, ph = doc.PageHeight * Dpi * zoom;
            Size need = new Size((int)(cols * (pw + Gap) + Gap), (int)(rows * (ph + Gap) + Gap));
            if (AutoScrollMinSize != need) AutoScrollMinSize = need;
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                {
                    int index = rv.CurrentPage - 1 + r * cols + c;
                    if (index >= doc.Pages.Count) return;
                    PointF at = new PointF(Gap + c * (pw + Gap), Gap + r * (ph + Gap));
                    e.Graphics.FillRectangle(Brushes.White, at.X, at.Y, pw, ph);
                    e.Graphics.DrawRectangle(Pens.Black, at.X, at.Y, pw, ph);
                    doc.Pages[index].Draw(e.Graphics, at, Dpi * zoom);
                }
        }
    }
}
