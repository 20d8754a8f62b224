/*
 * Implements a scroll bar in the UB control tree that maps a content range (min to max) onto its
 * track, and lets the user drag the thumb or click beside it to page. factor, the track pixels per
 * content unit, links the two sides. RefreshLayout derives factor and the thumb length from the
 * bounds and the range. The Pos setter turns a position into a thumb offset, and the mouse
 * handlers turn thumb offsets back into pos. SetRange must run once the bounds are known so the
 * thumb gets a size, because the Pos setter only moves the thumb. The bar hides itself whenever
 * the track is as long as the range or longer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBScrollBar : UBControl
    {
        /// <summary>
        /// Content range in the caller's units. pos is kept between these two values, and a range
        /// of zero hides the bar.
        /// </summary>
        protected float min = 0;
        protected float max = 0;
        /// <summary>
        /// Track pixels per content unit, refreshed by RefreshLayout and by the Pos setter; a value
        /// below 1 means the content is longer than the track, so the bar shows.
        /// </summary>
        protected float factor = 0;
        protected float size = 0;

        /// <summary>
        /// Thumb rectangle relative to the track's origin, not to the parent; _Render adds
        /// rcBounds.X and rcBounds.Y before drawing.
        /// </summary>
        protected RectangleF rcThumb;

        protected float pos = 0;

        public UBScrollBar()
        {
            // With the range still 0..0 this takes the setter's last branch, so the bar starts at
            // 0 and stays hidden until SetRange gives it a range longer than the track.
            Pos = 0;
            Horz = false;
            ThumbBorderColor = Color.FromArgb(181, 188, 200);
            ThumbBackColor = Color.FromArgb(181, 188, 200);
            ScrollBackColor = Color.FromArgb(5, 0, 0, 0);
            ScrollBorderColor = Color.FromArgb(20, 0, 0, 0);

            this.bVisible = false;
        }

        public float Pos
        {
            get
            {
                return pos;
            }
            // Clamps the value into the range, places the thumb, then reads pos back from the
            // clamped thumb, so pos can end below the value asked for. Example: range 0..1000 on a
            // 200 px track gives factor 0.2 and a 40 px thumb. Pos = 1000 puts the thumb at 200,
            // which is clamped to 160, so pos becomes 160 / 0.2 = 800.
            set
            {
                pos = value;

                // NaN would pass both range comparisons unchanged, so it is mapped to 0 first.
                if (float.IsNaN(pos))
                {
                    pos = 0;
                }

                if (pos < min)
                {
                    pos = min;
                }
                if (pos > max)
                {
                    pos = max;
                }

                if (max - min > 0)
                {
                    if (Horz)
                    {
                        // Without a track length there is no mapping, so the position resets to 0.
                        if (rcBounds.Width <= 0)
                        {
                            pos = 0;
                            return;
                        }
                        factor = rcBounds.Width / (max - min);

                        // The whole range fits in the track, so there is nothing to scroll: the
                        // bar hides and the position resets.
                        if (factor >= 1)
                        {
                            this.bVisible = false;
                            pos = 0;
                            return;
                        }
                        else
                        {
                            this.bVisible = true;
                        }

                        // The thumb's size is not changed here; it still comes from the last
                        // RefreshLayout call.
                        rcThumb.X = factor * (pos - min);
                        if (rcThumb.X < 0)
                        {
                            rcThumb.X = 0;
                        }
                        // Keeps the thumb's far edge inside the track.
                        if (rcThumb.X + rcThumb.Width > rcBounds.Width)
                        {
                            rcThumb.X = rcBounds.Width - rcThumb.Width;
                        }

                        // Guards the division below.
                        if (factor == 0)
                        {
                            pos = 0;
                            return;
                        }

                        pos = rcThumb.X / factor + min;
                    }
                    else
                    {
                        // Same steps as the horizontal branch, using the height and the thumb's Y.
                        if (rcBounds.Height <= 0)
                        {
                            pos = 0;
                            return;
                        }
                        factor = rcBounds.Height / (max - min);

                        if (factor >= 1)
                        {
                            this.bVisible = false;
                            pos = 0;
                            return;
                        }
                        else
                        {
                            this.bVisible = true;
                        }

                        rcThumb.Y = factor * (pos - min);
                        if (rcThumb.Y < 0)
                        {
                            rcThumb.Y = 0;
                        }
                        if (rcThumb.Y + rcThumb.Height > rcBounds.Height)
                        {
                            rcThumb.Y = rcBounds.Height - rcThumb.Height;
                        }

                        if (factor == 0)
                        {
                            pos = 0;
                            return;
                        }

                        pos = rcThumb.Y / factor + min;
                    }
                }
                else
                {
                    // An empty or reversed range has no position.
                    pos = 0;
                }
            }
        }

        /// <summary>
        /// Stores the range and rebuilds factor and the thumb. pos is not clamped to the new range
        /// until the Pos setter runs again.
        /// </summary>
        public void SetRange(float _min,float _max)
        {
            max = _max;
            min = _min;

            RefreshLayout();
        }

        public Color ThumbBorderColor
        {
            get;
            set;
        }
        public Color ThumbBackColor
        {
            get;
            set;
        }

        public Color ScrollBackColor
        {
            get;
            set;
        }

        public Color ScrollBorderColor
        {
            get;
            set;
        }

        public bool Horz
        {
            get;
            set;
        }

        /// <summary>
        /// Recomputes factor, visibility and the thumb from rcBounds and the range. The thumb
        /// length is the track length times factor, so it shows the visible share of the content;
        /// for example, a 200 px track over a range of 1000 gives factor 0.2 and a 40 px thumb. The
        /// thumb offset comes from the current pos without clamping.
        /// </summary>
        protected override void RefreshLayout()
        {
            // With no range, factor and the thumb keep their previous values.
            if (max - min == 0)
            {
                this.bVisible = false;
                return;
            }

            if (Horz)
            {
                factor = rcBounds.Width / (max - min);

                if (factor >= 1)
                {
                    this.bVisible = false;
                }
                else
                {
                    this.bVisible = true;
                }

                rcThumb.X = factor * (pos - min);
                // The thumb spans the full thickness of the track; _Render narrows it when
                // drawing.
                rcThumb.Width = rcBounds.Width * factor;
                rcThumb.Height = rcBounds.Height;
            }
            else
            {
                factor = rcBounds.Height / (max - min);

                if (factor >= 1)
                {
                    this.bVisible = false;
                }
                else
                {
                    this.bVisible = true;
                }

                rcThumb.Y = factor * (pos - min);
                rcThumb.Height = rcBounds.Height * factor;
                rcThumb.Width = rcBounds.Width;
            }
        }

        /// <summary>
        /// Draws the track only while the cursor hovers over this bar, then draws the thumb as a
        /// rounded shape. Both are converted to screen space with the cursor's zoom factor.
        /// </summary>
        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            if (!this.bVisible)
            {
                return;
            }

            SolidBrush brush = new SolidBrush(ThumbBackColor);
            Pen borderPen = new Pen(ThumbBorderColor);

            Pen scBorderPen = new Pen(ScrollBorderColor);
            SolidBrush scBrush = new SolidBrush(ScrollBackColor);

            RectangleF rcScroll = this.ConvertToScreen(rcBounds, left, top,cursor.ZoomFactor);

            if (cursor.OverControl == this)
            {
                g.FillRectangle(scBrush, rcScroll.X, rcScroll.Y, rcScroll.Width, rcScroll.Height);
                g.DrawRectangle(scBorderPen, rcScroll.X, rcScroll.Y, rcScroll.Width, rcScroll.Height);
            }

            RectangleF rcTmp = rcThumb;
            rcTmp.X += rcBounds.X;
            rcTmp.Y += rcBounds.Y;

            rcTmp = this.ConvertToScreen(rcTmp, left, top, cursor.ZoomFactor);

            float r = 0;
            // Shrinks the thumb by 4 px on each side across the bar. r becomes half of the
            // remaining thickness and is passed to GetRoundRect for the corners.
            if (Horz)
            {
                rcTmp.Inflate(0.0F, -4);
                r = rcTmp.Height / 2;
            }
            else
            {
                rcTmp.Inflate(-4, 0.0F);
                r = rcTmp.Width / 2;
            }

            GraphicsPath gpath = GetRoundRect(rcTmp, r);

            g.FillPath(brush, gpath);
            g.DrawPath(borderPen, gpath);
            gpath.Dispose();
            brush.Dispose();
            borderPen.Dispose();
            scBorderPen.Dispose();
            scBrush.Dispose();
        }

        /// <summary>
        /// A press on the thumb starts a drag; a press elsewhere on the bar only marks it as the
        /// pressed control so that _LButtonUp can page. Either way the event is consumed.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            if (!this.bVisible || !this.bEnable)
            {
                return false;
            }

            if (Contains(px, py))
            {
                // rcThumb is relative to the track, so the point is shifted by x and y before the
                // test.
                if (rcThumb.Contains(px - x, py - y))
                {
                    cursor.Capture = this;

                    // The screen cursor position is the baseline for the first drag step in
                    // _MouseMove.
                    Win32.GetCursorPos(out m_pt);

                    cursor.DownControl = this;
                }
                else
                {
                    cursor.DownControl = this;
                }


                return true;
            }
            return false;
        }

        /// <summary>
        /// Last screen cursor position seen during a drag, in screen pixels from GetCursorPos.
        /// </summary>
        protected Win32.POINT m_pt;
        /// <summary>
        /// While this bar holds the capture, moves the thumb by the screen distance the cursor has
        /// travelled since the last event, clamps it to the track and converts it back to pos.
        /// Example: m_pt.Y 300 and a new Y of 310 move a vertical thumb down 10 px.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            if (!this.bVisible || !this.bEnable)
            {
                return false;
            }

            if (cursor.Capture == this)
            {
                Win32.POINT p;
                Win32.GetCursorPos(out p);

                if (Horz)
                {
                    rcThumb.X -= (m_pt.X - p.X);
                    if (rcThumb.X < 0)
                    {
                        rcThumb.X = 0;
                    }
                    if (rcThumb.X + rcThumb.Width > rcBounds.Width)
                    {
                        rcThumb.X = rcBounds.Width - rcThumb.Width;
                    }

                    pos = rcThumb.X / factor + min;
                }
                else
                {
                    rcThumb.Y -= (m_pt.Y - p.Y);
                    if (rcThumb.Y < 0)
                    {
                        rcThumb.Y = 0;
                    }
                    if (rcThumb.Y + rcThumb.Height > rcBounds.Height)
                    {
                        rcThumb.Y = rcBounds.Height - rcThumb.Height;
                    }

                    pos = rcThumb.Y / factor + min;
                }

                // Updating the baseline makes each step relative to the previous event rather than
                // to the original press.
                m_pt = p;
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// A release after a press beside the thumb pages the bar by one step toward the click and
        /// clears the press state. Otherwise the capture is dropped and the base class handles the
        /// release.
        /// </summary>
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            if (!this.bVisible || !this.bEnable)
            {
                return false;
            }

            try
            {
                // Paging runs only when cursor.Wnd is null or Win32.GetCapture returns a handle
                // other than cursor.Wnd.Handle.
                if (cursor.Wnd == null || Win32.GetCapture() != cursor.Wnd.Handle)
                {
                    if (cursor.DownControl == this)
                    {
                        if (Horz)
                        {
                            // A click before the thumb pages back and a click past its far edge
                            // pages forward. A release over the thumb itself leaves it in place
                            // but still reclamps it and recomputes pos.
                            if ((px - x) < rcThumb.X)
                            {
                                // The page step is one tenth of the range in content units,
                                // converted to pixels through factor. For example, a 0..1000
                                // range on a 200 px bar moves the thumb 20 px.
                                rcThumb.X -= (max - min) / 10 * factor;
                            }
                            else if ((px - x) > rcThumb.Right)
                            {
                                rcThumb.X += (max - min) / 10 * factor;
                            }

                            if (rcThumb.X < 0)
                            {
                                rcThumb.X = 0;
                            }
                            if (rcThumb.X + rcThumb.Width > rcBounds.Width)
                            {
                                rcThumb.X = rcBounds.Width - rcThumb.Width;
                            }

                            pos = rcThumb.X / factor + min;
                        }
                        else
                        {
                            if ((py - y) < rcThumb.Y)
                            {
                                rcThumb.Y -= (max - min) / 10 * factor;
                            }
                            else if ((py - y) > rcThumb.Bottom)
                            {
                                rcThumb.Y += (max - min) / 10 * factor;
                            }

                            if (rcThumb.Y < 0)
                            {
                                rcThumb.Y = 0;
                            }
                            if (rcThumb.Y + rcThumb.Height > rcBounds.Height)
                            {
                                rcThumb.Y = rcBounds.Height - rcThumb.Height;
                            }

                            pos = rcThumb.Y / factor + min;
                        }

                        cursor.Capture = null;
                        cursor.DownControl = null;
                        // A handled page click returns here without reaching the base class.
                        return true;
                    }
                }
            }
            catch
            {

            }

            // Exceptions from the paging branch are swallowed and the release continues here, so
            // an ended drag still gives up the capture.
            if (cursor.Capture == this)
            {
                cursor.Capture = null;
            }

            return base._LButtonUp(px, py, cursor);
        }
    }
}
