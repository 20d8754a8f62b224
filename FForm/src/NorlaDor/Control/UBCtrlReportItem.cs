/*
 * Base row of a report: it keeps a link to its owning report, selection and alternating-row flags,
 * and helpers that subclasses use to paint row highlights and place tooltips. Painting and
 * double-click do nothing here, and double-click reports itself as handled.
 */
using System.Drawing;

namespace NorlaDor.Control
{
    public class UBCtrlReportItem : UBControl
    {
        public UBCtrlReport Report
        {
            get;
            set;
        }

        public UBCtrlReportItem()
        {
            Even = false;
        }

        public bool Selected
        {
            get;
            set;
        }
        
        public bool Even
        {
            get;
            set;
        }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
        }

        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            return true;
        }

        /// <summary>
        /// Sums every header column's width so the highlight spans the whole row whatever rc.Width
        /// is. For example, columns of 80, 120 and 50 give 250. When the row is selected, fontColor
        /// is recolored through the reference so the caller draws its text in the selection text
        /// color.
        /// </summary>
        protected virtual void DrawSelection(System.Drawing.Graphics g, float left, float top, RectangleF rc, ref System.Drawing.SolidBrush fontColor)
        {
            float w = 0;
            for (int ii = 0; ii < Report.Header.Columns.Count; ii++)
            {
                w = w + Report.Header.Columns[ii].width;
            }

            if (this == Report.SelectedItem)
            {
                SolidBrush lineSelectColorBrush = new System.Drawing.SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(lineSelectColorBrush, rc.X, rc.Y, w, rc.Height);

                fontColor.Color = Report.ItemSelectTextColor;
            }

            // Drawn after the selection fill, so a row that is both selected and hovered shows the
            // hover color on top.
            if (this == Report.OverItem)
            {
                SolidBrush lineSelectColorBrush = new System.Drawing.SolidBrush(Report.ItemOverColor);
                g.FillRectangle(lineSelectColorBrush, rc.X, rc.Y, w, rc.Height);
            }
        }

        /// <summary>
        /// The same column sum as DrawSelection; it is 0 when the header has no columns.
        /// </summary>
        protected float ItemWidth
        {
            get
            {
                float w = 0;
                for (int ii = 0; ii < Report.Header.Columns.Count; ii++)
                {
                    w = w + Report.Header.Columns[ii].width;
                }
                return w;
            }
        }

        public virtual bool IsShowToolTip
        {
            get { return true; }
        }

        /// <summary>
        /// Together with ToolTipY, this anchors the tooltip at the top-right corner of the item's
        /// bounds.
        /// </summary>
        public virtual float ToolTipX
        {
            get { return this.rcBounds.Right; }
        }

        public virtual float ToolTipY
        {
            get { return this.rcBounds.Y; }
        }
    }
}
