// Stand-in for DataDynamics ActiveReports for .NET 3 (commercial report engine): the Excel export,
// writing a run document's text to an .xls workbook through NPOI: every distinct left edge of a text
// item is a column, every distinct top edge on a page a row, pages following one another down the sheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using DataDynamics.ActiveReports.Document;

namespace DataDynamics.ActiveReports.Export
{
    public interface IDocumentExport
    {
        void Export(Document.Document document, string filePath);
    }
}

namespace DataDynamics.ActiveReports.Export.Xls
{
    public class XlsExport : IDocumentExport
    {
        /// <summary>Column edges closer than this (inches) are one column.</summary>
        public float MinColumnWidth { get; set; } = 0.3f;
        /// <summary>A text item spanning several columns becomes one merged cell.</summary>
        public bool UseCellMerging { get; set; }

        public void Export(Document.Document document, string filePath)
        {
            List<PageItem> texts = document.Pages.SelectMany(p => p.Items).Where(i => i.Kind == ItemKind.Text && !string.IsNullOrEmpty(i.Text)).ToList();
            List<float> edges = new List<float>();
            foreach (float x in texts.Select(i => i.Bounds.Left).OrderBy(x => x))
                if (edges.Count == 0 || x - edges[edges.Count - 1] >= MinColumnWidth) edges.Add(x);

            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int c = 0; c < edges.Count; c++)
            {
                float w = c + 1 < edges.Count ? edges[c + 1] - edges[c] : 1.2f;
                sheet.SetColumnWidth(c, Math.Min(255 * 256, (int)(w * 12 * 256)));
            }
            int rowBase = 0;
            foreach (Page page in document.Pages)
            {
                List<PageItem> items = page.Items.Where(i => i.Kind == ItemKind.Text && !string.IsNullOrEmpty(i.Text)).ToList();
                List<float> tops = items.Select(i => (float)Math.Round(i.Bounds.Top, 2)).Distinct().OrderBy(t => t).ToList();
                var placed = items.Select(it => new { it, r = rowBase + tops.IndexOf((float)Math.Round(it.Bounds.Top, 2)), c = Column(edges, it.Bounds.Left) }).ToList();
                foreach (var p in placed)
                {
                    IRow row = sheet.GetRow(p.r) ?? sheet.CreateRow(p.r);
                    ICell cell = row.GetCell(p.c) ?? row.CreateCell(p.c);
                    if (p.it.Value != null) cell.SetCellValue(Convert.ToDouble(p.it.Value));
                    else cell.SetCellValue(p.it.Text);
                }
                HashSet<long> merged = new HashSet<long>();
                foreach (var p in placed)
                {
                    int last = Column(edges, p.it.Bounds.Right - 0.01f);
                    if (!UseCellMerging || last <= p.c) continue;
                    bool free = true;
                    for (int k = p.c + 1; k <= last; k++) free &= !placed.Any(o => o.r == p.r && o.c == k) && !merged.Contains(p.r * 1000L + k);
                    if (!free || merged.Contains(p.r * 1000L + p.c)) continue;
                    for (int k = p.c; k <= last; k++) merged.Add(p.r * 1000L + k);
                    sheet.AddMergedRegion(new CellRangeAddress(p.r, p.r, p.c, last));
                }
                rowBase += tops.Count;
            }
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                book.Write(fs);
        }

        static int Column(List<float> edges, float x)
        {
            int c = 0;
            while (c + 1 < edges.Count && edges[c + 1] <= x + 0.001f) c++;
            return c;
        }
    }
}
