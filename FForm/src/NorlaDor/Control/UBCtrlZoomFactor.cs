/*
 * Provides a zoom slider with minus and plus steps, a clickable percentage caption that resets to
 * 100%, and two icon buttons. RefreshLayout divides the bounds into fixed sub-rectangles, and the
 * thumbnail's x position maps the zoom piecewise linearly: the left half of the range covers 30%
 * to 100% and the right half covers 100% to 500%. A press records which area was hit, and the
 * release acts only if it lands in that same area; dragging the thumbnail captures the cursor and
 * tracks screen cursor movement. Every change notifies the parent with Command(ID, cmd).
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using Win32 = NorlaDor.Editor.ControlEx.Win32;

namespace NorlaDor.Control
{
    /// <summary>
    /// 줌 비율 설정 컨트롤
    /// </summary>
    public class UBCtrlZoomFactor : UBControl
    {
        protected float x100;    // 100% 선
        /// <summary>
        /// 1.0 means 100%; the plus, minus and range handlers keep changes within 0.3 to 5.0.
        /// </summary>
        protected double zoomFactor;
        /// <summary>
        /// Press flags, one per area. _LButtonDown sets at most one of them, and _LButtonUp acts
        /// only when the matching flag is set, so a press in one area and a release in another does
        /// nothing.
        /// </summary>
        protected bool bDownCaption;
        protected bool bDownPlus;
        protected bool bDownRange;
        protected bool bDownMinus;
        protected bool bDownSetWidth;
        protected bool bDownSetHeight;
        protected bool bDownThumbnail;
        /// <summary>
        /// Screen cursor position at the previous drag step; each move applies only the change
        /// since this point.
        /// </summary>
        protected Win32.POINT mpt;

        /// <summary>
        /// Sub-areas in the same coordinates as rcBounds and the incoming px, py; they stay empty
        /// until RefreshLayout fills them.
        /// </summary>
        protected RectangleF rcCaption = new RectangleF(0, 0, 0, 0);
        protected RectangleF rcPlus = new RectangleF(0, 0, 0, 0);
        protected RectangleF rcSetWidth = new RectangleF(0, 0, 0, 0);
        protected RectangleF rcSetHeight = new RectangleF(0, 0, 0, 0);
        protected RectangleF rcMinus = new RectangleF(0, 0, 0, 0);
        protected RectangleF rcRange = new RectangleF(0, 0, 0, 0);
        protected RectangleF rcThumbnail = new RectangleF(0, 0, 0, 0);

        /// <summary>
        /// 생성자
        /// </summary>
        public UBCtrlZoomFactor(): base()
        {
        }

        /// <summary>
        /// 줌 비율
        /// </summary>
        public double ZoomFactor
        {
            get { return zoomFactor; }
            set {
                // The setter also repositions the thumbnail, using rcRange from the last layout,
                // so RefreshLayout must have run before the position is meaningful.
                zoomFactor = value;

                rcThumbnail = this.rcBounds;
                rcThumbnail.Y = rcRange.Y + rcRange.Height / 2 - 7;
                rcThumbnail.Height = 14.0f;
                rcThumbnail.Width = 3.0f;
                // Worked example with rcRange.X 100 and width 200, so the centre is at 200: zoom
                // 0.65 gives 200 − 100 × 0.35 / 0.7 = 150, and zoom 3.0 gives 200 + 100 / 4 × 2 =
                // 250.
                if (zoomFactor < 1.0)
                {
                    // 30% ~ 100%
                    rcThumbnail.X = rcRange.X + rcRange.Width / 2 - (rcRange.Width / 2) * (float)(1.0 - zoomFactor) / 0.7f;
                }
                else if (zoomFactor > 1.0)
                {
                    // 100% ~ 500%
                    rcThumbnail.X = rcRange.X + rcRange.Width / 2 + (rcRange.Width / 2) / 4.0f * ((float)zoomFactor - 1.0f);
                }
                else
                {
                    // 100%
                    rcThumbnail.X = rcRange.X + rcRange.Width / 2;
                }
            }
        }

        /// <summary>
        /// 컨트롤 그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        override protected void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = this.rcBounds;
            // rc is only the converted bounds here; it is reused below for each sub-area.
            rc = this.ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            RectangleF frameRect = this.ConvertToScreen(rcSetWidth, left, top, cursor.ZoomFactor);
            // Icons are drawn 16 by 16, vertically centred on their areas.
            g.DrawImage(NorlaDor.Ysr.Properties.Resources.fitToWidth, (int)frameRect.X,
                (int)(frameRect.Y + frameRect.Height / 2) - 8, 16, 16);

            RectangleF pageRect = this.ConvertToScreen(rcSetHeight, left, top, cursor.ZoomFactor);
            g.DrawImage(NorlaDor.Ysr.Properties.Resources.fitToHeight, (int)pageRect.X,
                (int)(pageRect.Y + pageRect.Height / 2) - 8, 16, 16);

            Font font = new Font("맑은 고딕", 9);
            SolidBrush sbrush = new SolidBrush(UBControl.textColor);
            StringFormat sf = new StringFormat();

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            RectangleF center = this.ConvertToScreen(rcCaption, left, top, cursor.ZoomFactor);
            // Shows one decimal place; for example, 1.25 is drawn as "125.0%".
            string s = string.Format("{0:0.0}%", zoomFactor * 100.0);
            g.DrawString(s, font, sbrush, center, sf);

            rc = this.ConvertToScreen(rcPlus, left, top, cursor.ZoomFactor);
            Pen pen = new Pen(Color.FromArgb(34, 34, 34));
            pen.Width = 1.53f;
            // yc, the vertical centre of the plus area, is reused for the minus sign and the range
            // line, so all three line up.
            float xc = rc.X + rc.Width / 2 + 2f; float yc = rc.Y + rc.Height / 2;
            g.DrawLine(pen, xc, yc - 6, xc, yc + 6);
            g.DrawLine(pen, xc - 6, yc, xc + 6, yc);

            rc = this.ConvertToScreen(rcMinus, left, top, cursor.ZoomFactor);
            xc = rc.X + rc.Width / 2;
            g.DrawLine(pen, xc - 6, yc, xc + 6, yc);

            rc = this.ConvertToScreen(rcRange, left, top, cursor.ZoomFactor);
            pen.Width = 1f;
            pen.Color = Color.FromArgb(181, 188, 200);
            g.DrawLine(pen, rc.X, yc, rc.Right, yc);
            xc = rc.X + rc.Width / 2;
            // The short tick marks the range centre, which is the 100% position.
            g.DrawLine(pen, xc, yc - 5, xc, yc + 5);

            rc = this.ConvertToScreen(rcThumbnail, left, top, cursor.ZoomFactor);
            // The thumbnail is drawn as a 1.5-wide bar shifted half a unit left of its computed x.
            rc.X -= 0.5f;
            rc.Width = 1.5f;
            SolidBrush brush = new SolidBrush(Color.FromArgb(0, 0, 0));
            g.FillRectangle(brush, rc.X, rc.Y, rc.Width, rc.Height);
        }

        /// <summary>
        /// 컨트롤 내부 좌표 재계산
        /// </summary>
        override protected void RefreshLayout()
        {
            rcCaption = this.rcBounds;
            rcCaption.Width = 55.0f;
            // The caption is 55 wide and starts 60 before the right edge; the plus area starts 80
            // before the right edge.
            rcCaption.X = this.rcBounds.Right - 60.0f;

            rcPlus = this.rcBounds;
            rcPlus.X = this.rcBounds.Right - 80.0f;
            rcPlus.Width = 12.0f;

            // The left-side areas sit at fixed offsets 5, 31 and 57 from the left edge.
            rcSetWidth = this.rcBounds;
            rcSetWidth.X += 5.0f;
            rcSetWidth.Width = 16.0f;

            rcSetHeight = this.rcBounds;
            rcSetHeight.X += 31.0f;
            rcSetHeight.Width = 16.0f;

            rcMinus = this.rcBounds;
            rcMinus.X += 57.0f;
            rcMinus.Width = 12.0f;

            rcRange = this.rcBounds;
            rcRange.X += 79.0f;
            // The range fills the space between the minus and plus areas; with X 0 and width 300,
            // the plus area is at 220, and the range starts at 79 and is 131 wide.
            rcRange.Width = rcPlus.X - rcRange.X - 10.0f;

            rcThumbnail = this.rcBounds;
            // Here the thumbnail is 16 tall, centred on the range; the ZoomFactor setter makes it
            // 14 tall.
            rcThumbnail.Y = rcRange.Y + rcRange.Height / 2 - 8;
            rcThumbnail.Height = 16.0f;
            rcThumbnail.Width = 3.0f;
            // Uses the same piecewise mapping as the ZoomFactor setter, so every release
            // re-derives the thumbnail from the current zoom.
            if (ZoomFactor < 1.0)
            {
                // 30% ~ 100%
                rcThumbnail.X = rcRange.X + rcRange.Width / 2 - (rcRange.Width / 2) * (float)(1.0 - ZoomFactor) / 0.7f;
            }
            else if (ZoomFactor > 1.0)
            {
                // 100% ~ 500%
                rcThumbnail.X = rcRange.X + rcRange.Width / 2 + (rcRange.Width / 2) / 4.0f * ((float)ZoomFactor - 1.0f);
            }
            else
            {
                // 100%
                rcThumbnail.X = rcRange.X + rcRange.Width / 2;
            }
        }

        /// <summary>
        /// 좌버튼 눌림
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // All flags are cleared so that only the area hit by this press is armed.
            bDownCaption = false;
            bDownPlus = false;
            bDownRange = false;
            bDownMinus = false;
            bDownSetWidth = false;
            bDownSetHeight = false;
            bDownThumbnail = false;
            // The thumbnail is tested first, with 2 extra units on each side, because it lies
            // inside rcRange and would otherwise be taken as a range click.
            RectangleF thick = rcThumbnail;
            thick.Inflate(2, 2);
            if (thick.Contains(px, py))
            {
                bDownThumbnail = true;
                // Only a thumbnail press captures the cursor, which sends later moves to the drag
                // branch of _MouseMove.
                cursor.Capture = this;
                // Records the starting screen position for the drag.
                Win32.GetCursorPos(out mpt);
                return true;
            }
            else if (rcCaption.Contains(px, py))
            {
                bDownCaption = true;
                return true;
            }
            else if (rcPlus.Contains(px, py))
            {
                bDownPlus = true;
                return true;
            }
            else if (rcRange.Contains(px, py))
            {
                bDownRange = true;
                return true;
            }
            else if (rcMinus.Contains(px, py))
            {
                bDownMinus = true;
                return true;
            }
            else if (rcSetWidth.Contains(px,py))
            {
                bDownSetWidth = true;
                return true;
            }
            else if (rcSetHeight.Contains(px,py))
            {
                bDownSetHeight = true;
                return true;
            }
            // A press outside every area is not consumed.
            return false;
        }

        /// <summary>
        /// 좌버튼 올림
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            if (cursor.Capture == this)
                cursor.Capture = null;
            if (rcCaption.Contains(px, py))
            {
                if (bDownCaption)
                {
                    // Clicking the caption resets the zoom to 100%.
                    ZoomFactor = 1.0;
                    if (Parent != null)
                    {
                        Parent.Command(ID, 0, cursor);
                    }
                }
                bDownCaption = false;
                RefreshLayout();
                return true;
            }
            else if (rcPlus.Contains(px, py))
            {
                if (bDownPlus)
                {
                    // Steps by 0.05 up to 100% and by 0.1 above it; for example, 1.0 becomes 1.05
                    // and then 1.15. The result is clamped at 5.0.
                    if (ZoomFactor <= 1.0)
                        ZoomFactor += 0.05;
                    else
                        ZoomFactor += 0.1;
                    if (ZoomFactor > 5.0)
                        ZoomFactor = 5.0;
                    if (Parent != null)
                        Parent.Command(ID, 0, cursor);
                }
                bDownPlus = false;
                // Each handled release re-lays out the areas, which re-places the thumbnail for
                // the new zoom.
                RefreshLayout();
                return true;
            }
            else if (rcRange.Contains(px, py))
            {
                if (bDownRange)
                {
                    // Inverse of the thumbnail mapping, with rcRange width 200: xk 50 gives 50 ×
                    // 0.7 / 100 + 0.3 = 0.65, and xk 150 gives 50 × 4 / 100 + 1 = 3.0.
                    float xk = px - rcRange.X;
                    if (xk == rcRange.Width / 2)
                        ZoomFactor = 1.0;
                    else if (xk < rcRange.Width / 2)
                        ZoomFactor = xk * 0.7f / (rcRange.Width / 2) + 0.3f;
                    else if (xk > rcRange.Width / 2)
                        ZoomFactor = ((xk - rcRange.Width / 2) * 4.0f) / (rcRange.Width / 2) + 1.0f;

                    if (Parent != null)
                        Parent.Command(ID, 0, cursor);
                }
                bDownRange = false;
                RefreshLayout();
                return true;
            }
            else if (rcMinus.Contains(px, py))
            {
                if (bDownMinus)
                {
                    // Steps down by 0.1 above 1.1 and by 0.05 at or below it, with a floor of 0.3.
                    if (ZoomFactor <= 1.1f)
                        ZoomFactor -= 0.05;
                    else
                        ZoomFactor -= 0.1;
                    if (ZoomFactor < 0.3)
                        ZoomFactor = 0.3;
                    if (Parent != null)
                        Parent.Command(ID, 0, cursor);
                }
                bDownMinus = false;
                RefreshLayout();
                return true;
            }
            else if (rcSetWidth.Contains(px,py))
            {
                if (bDownSetWidth)
                {
                    if (Parent != null)
                    {
                        // The area drawn with the fitToWidth image sends command code 10 to the
                        // parent, without changing the zoom itself.
                        Parent.Command(ID, 10, cursor);
                    }
                }
                bDownSetWidth = false;
                RefreshLayout();
                return true;
            }
            else if (rcSetHeight.Contains(px,py))
            {
                if (bDownSetHeight)
                {
                    if (Parent != null)
                    {
                        // The fitToHeight area sends command code 20 in the same way.
                        Parent.Command(ID, 20, cursor);
                    }
                }
                bDownSetHeight = false;
                RefreshLayout();
                return true;
            }
            // Capture is already released at the start of this method, before any sub-area is
            // tested.
            if (cursor.Capture == this)
                cursor.Capture = null;
            // A release outside every area disarms all the area flags and is not consumed.
            bDownCaption = false;
            bDownPlus = false;
            bDownRange = false;
            bDownMinus = false;
            bDownSetWidth = false;
            bDownSetHeight = false;
            return false;
        }
        /// <summary>
        /// 마우스 움직임
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _MouseMove(float px, float py, UBCursor cursor)
        {
            // Hidden or disabled controls ignore movement, including an active drag.
            if (!this.bVisible || !this.bEnable)
                return false;
            if (cursor.Capture == this)
            {
                Win32.POINT pt;
                Win32.GetCursorPos(out pt);
                // Moves the thumbnail by the screen cursor's horizontal change since the last
                // step; for example, from x 300 to 310 shifts it 10 units right.
                rcThumbnail.X -= mpt.X - pt.X;
                // Clamped to the range, so the derived zoom stays between 0.3 and 5.0.
                if (rcThumbnail.X < rcRange.X)
                    rcThumbnail.X = rcRange.X;
                else if (rcThumbnail.X >= rcRange.Right)
                    rcThumbnail.X = rcRange.Right;
                // The same inverse mapping as a range click; assigning ZoomFactor re-places the
                // thumbnail from the new value.
                float xk = rcThumbnail.X - rcRange.X;
                if (xk == rcRange.Width / 2)
                    ZoomFactor = 1.0;
                else if (xk < rcRange.Width / 2)
                    ZoomFactor = xk * 0.7f / (rcRange.Width / 2) + 0.3f;
                else if (xk > rcRange.Width / 2)
                    ZoomFactor = ((xk - rcRange.Width / 2) * 4.0f) / (rcRange.Width / 2) + 1.0f;
                // The whole window is repainted on each drag step.
                cursor.Wnd.Invalidate();
                // Saved so the next move applies only the new change in position.
                mpt = pt;
                if (Parent != null)
                {
                    Parent.Command(ID, 0, cursor);
                }
                return true;
            }
            return base._MouseMove(px, py, cursor);
        }
    }
}
