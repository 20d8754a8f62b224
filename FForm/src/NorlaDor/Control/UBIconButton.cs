/*
 * Two buttons based on UBButton that draw a bitmap in place of the base look. Each outlines a
 * translucent ellipse while the button is pressed or hovered. UBIconButton stretches Icon over the
 * control bounds, while UBBitmapButton draws it at its own size, centred. Both draw nothing at
 * all, not even the hover ring, when Icon is null.
 */
using System.Drawing;

namespace NorlaDor.Control
{
    public class UBIconButton : UBButton
    {
        #region Public Properties

        public Bitmap Icon { get; set; }

        #endregion

        #region Constructor

        public UBIconButton() : base()
        {
            Border = false;
        }

        #endregion

        #region Overrided Method

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Icon == null)
                return;

            // rcBounds is relative to the parent, so left and top shift it into drawing
            // coordinates.
            RectangleF r = rcBounds;

            r.X += left;
            r.Y += top;
            g.DrawImage(Icon, (int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);

            // The pressed state takes precedence over hover and uses a darker alpha, 120 against
            // 100. In both states the ellipse is inset 1 pixel on every side.
            if (cursor.DownControl == this)
            {
                Pen p = new Pen(Color.FromArgb(120, 0, 0, 0));
                r.Inflate(-1, -1);
                g.DrawEllipse(p, r);
                p.Dispose();
            }
            else if (cursor.OverControl == this)
            {
                Pen p = new Pen(Color.FromArgb(100, 0, 0, 0));
                r.Inflate(-1, -1);
                g.DrawEllipse(p, r);
                p.Dispose();
            }
        }

        #endregion
    }

    public class UBBitmapButton : UBIconButton
    {
        #region Overrided Method

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (Icon == null)
                return;

            RectangleF r = rcBounds;

            r.X += left;
            r.Y += top;
            // Centring example: bounds 40 wide at X 10 with a 16-pixel icon give x = 10 + 20 - 8 =
            // 22. The int casts truncate any half pixel.
            var x = r.X + (r.Width / 2.0f) - Icon.Width / 2.0f;
            var y = r.Y + (r.Height / 2.0f) - Icon.Height / 2.0f;
            g.DrawImage(Icon, (int)x, (int)y, Icon.Width, Icon.Height);

            if (cursor.DownControl == this)
            {
                Pen p = new Pen(Color.FromArgb(120, 0, 0, 0));
                r.Inflate(-1, -1);
                g.DrawEllipse(p, r);
                p.Dispose();
            }
            else if (cursor.OverControl == this)
            {
                Pen p = new Pen(Color.FromArgb(100, 0, 0, 0));
                r.Inflate(-1, -1);
                g.DrawEllipse(p, r);
                p.Dispose();
            }
        }

        #endregion
    }
}
