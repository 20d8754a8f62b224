/*
 * Draws a row of tabs along the bottom of the control's bounds and lets a mouse press and release
 * on the same tab select it. Every method walks the tab list from TabOffset, adding each tab's
 * width, so drawing, hit testing and GetSelectBounds all share the same horizontal layout. The
 * selected tab is drawn 34 units tall instead of 30 and filled with SelectTabColor. Once the
 * selection changes on release, the parent is notified with Command(ID, 0).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;


namespace NorlaDor.Control
{
    /// <summary>
    /// 탭 컨트롤
    /// </summary>
    public class UBCtrlTab : UBControl
    {
        /// <summary>
        /// Index of the tab under the last press, or -1. _LButtonUp compares it with the tab under
        /// the release, so dragging off a tab before letting go selects nothing.
        /// </summary>
        protected int downIndex;
        /// <summary>
        /// Tab under the pointer as found by _MouseMove, or -1 when the pointer is over no tab.
        /// </summary>
        protected int overIndex;
        /// <summary>
        /// List order is left-to-right screen order, and a list index is the value SelectedIndex
        /// holds.
        /// </summary>
        protected List<TabInfo> tabs = new List<TabInfo>();
        /// <summary>
        /// A value type, so each list entry is a copy; changing a tab means replacing its entry,
        /// not editing a fetched one.
        /// </summary>
        protected struct TabInfo
        {
            public string caption;
            public float width;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public UBCtrlTab(): base()
        {
            // -1 means no tab is selected; AddTab turns it into 0 on the first add.
            SelectedIndex = -1;
            TabOffset = 0.0f;
            SelectTabColor = Color.FromArgb(239, 242, 248);
            InselectTabColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// 선택된 탭
        /// </summary>
        public int SelectedIndex { get; set; }
        /// <summary>
        /// 탭 추가
        /// </summary>
        /// <param name="title"></param>
        /// <param name="width"></param>
        public void AddTab(string title, float width = 80)
        {
            // Both fields are assigned before the struct is used, which definite assignment
            // requires for a struct local.
            TabInfo ti;
            ti.caption = title;
            ti.width = width;
            tabs.Add(ti);
            // Only the first tab added is selected automatically; later adds keep the current
            // selection.
            if (SelectedIndex == -1)
                SelectedIndex = 0;
        }
        /// <summary>
        /// 탭 정보 초기화
        /// </summary>
        public void Clear()
        {
            // SelectedIndex is left unchanged, so after Clear it still holds the old index and
            // AddTab resets it to 0 only if it was -1.
            tabs.Clear();
        }
        /// <summary>
        /// 탭 시작 위치
        /// </summary>
        public float TabOffset { get; set; }
        /// <summary>
        /// 선택된 탭 색상
        /// </summary>
        public Color SelectTabColor { get; set; }
        /// <summary>
        /// 선택되지 않은 탭 색상
        /// </summary>
        public Color InselectTabColor { get; set; }

        /// <summary>
        /// 컨트롤 렌더
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        override protected void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = this.rcBounds;
            // Scales and offsets the bounds to screen coordinates for the current zoom; the tab
            // heights below are fixed and not scaled.
            rc = this.ConvertToScreen(rc, left, top, cursor.ZoomFactor);

            // Fonts, brushes and pens are created on every paint and disposed at the end of this
            // method.
            Font selTabFont = new Font("맑은 고딕", 10, FontStyle.Bold);
            Font tabFont = new Font("맑은 고딕", 10);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            SolidBrush tBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
            SolidBrush tBackground = new SolidBrush(Color.FromArgb(34, 34, 34));

            SolidBrush bBrush = new SolidBrush(this.InselectTabColor);
            SolidBrush sBrush = new SolidBrush(this.SelectTabColor);
            Pen tbPen = new Pen(Color.FromArgb(204, 209, 217));
            Pen sPen = new Pen(this.SelectTabColor);

            RectangleF rect = rc;
            rect.Height = 30;
            // The baseline is drawn across the bottom first, so the selected tab's bottom line
            // drawn later covers it.
            g.DrawLine(tbPen, rect.X + 1, rc.Bottom, (rect.Right - 2), rc.Bottom);

            // The first tab starts TabOffset to the right of the control's left edge.
            rect.X = rc.X + this.TabOffset;
            // 탭 컨트롤
            for (int i = 0; i < tabs.Count; i++)
            {
                if (i != this.SelectedIndex) // 선택안됨
                {
                    // Unselected tabs sit on the bottom edge; with rc.Y = 0 and height 40, the tab
                    // spans y 10 to 40.
                    rect.Y = rc.Y + rc.Height - 30;
                    rect.Height = 30;
                    rect.Width = tabs[i].width;
                    g.FillRectangle(bBrush, rect);
                    g.DrawRectangle(tbPen, rect.X, rect.Y, rect.Width, rect.Height);
                    g.DrawString(tabs[i].caption, tabFont, tBrush, rect, sf);
                }
                else
                {
                    // The selected tab rises 4 units higher; with the same bounds it spans y 6 to
                    // 40.
                    rect.Y = rc.Y + rc.Height - 34;
                    rect.Height = 34;
                    rect.Width = tabs[i].width;
                    g.FillRectangle(sBrush, rect);
                    g.DrawString(tabs[i].caption, selTabFont, tBrush, rect, sf);
                    g.DrawRectangle(tbPen, rect.X, rect.Y, rect.Width, rect.Height);

                    // Draws over the tab's bottom border and the baseline in the fill colour, so
                    // only the sides and top of the selected tab stay outlined.
                    g.DrawLine(sPen, rect.X + 1, rect.Bottom, rect.Right - 1, rect.Bottom);
                }

                // With TabOffset 10 and widths 80 and 100, the tabs start at x 10 and 90.
                rect.X += tabs[i].width;
            }

            selTabFont.Dispose();
            tabFont.Dispose();
            sf.Dispose();
            tBrush.Dispose();
            tBackground.Dispose();
            bBrush.Dispose();
            sBrush.Dispose();
            tbPen.Dispose();
            sPen.Dispose();
        }
        /// <summary>
        /// 마우스 좌 버튼 눌림
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // Cleared first, so a press that misses every tab leaves no pending tab for
            // _LButtonUp.
            downIndex = -1;
            // The point becomes local to the control, and rc.Y is 0 below. The hit area is
            // therefore the full control height, taller than the 30 or 34 units drawn.
            float xc = px - this.x; float yc = py - this.y;
            RectangleF rc;
            rc = this.rcBounds;
            rc.Y = 0;
            rc.X = this.TabOffset;
            for (int i = 0; i < tabs.Count; i++)
            {
                rc.Width = tabs[i].width;
                if (rc.Contains(xc, yc))
                {
                    downIndex = i;
                    cursor.NeedInvalidate = true;
                    break;
                }
                rc.X += rc.Width;
            }
            // Returns true even when no tab was hit, so the press is consumed anywhere in the
            // control.
            return true;
        }

        /// <summary>
        /// 마우스 좌버튼 클릭
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            float xc = px - this.x; float yc = py - this.y;
            RectangleF rc;
            rc = this.rcBounds;
            rc.Y = 0;
            rc.X = this.TabOffset;
            for (int i = 0; i < tabs.Count; i++)
            {
                rc.Width = tabs[i].width;
                if (rc.Contains(xc, yc))
                {
                    // Selects only when the release lands on the same tab that was pressed.
                    if (downIndex == i)
                    {
                        SelectedIndex = i;
                        if (Parent != null)
                            Parent.Command(ID, 0, cursor);
                    }
                    // Any release over a tab asks for a repaint, whether or not the selection
                    // changed.
                    cursor.NeedInvalidate = true;
                    break;
                }
                rc.X += rc.Width;
            }
            // Reset so the next release without a fresh press cannot match an old index.
            downIndex = -1;
            return true;
        }

        /// <summary>
        /// 마우스 이동
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _MouseMove(float px, float py, UBCursor cursor)
        {
            // Reset each move, so leaving all tabs clears the hover index.
            overIndex = -1;
            float xc = px - this.x; float yc = py - this.y;
            RectangleF rc;
            rc = this.rcBounds;
            rc.Y = 0;
            rc.X = this.TabOffset;
            bool bOK = false;
            for (int i = 0; i < tabs.Count; i++)
            {
                rc.Width = tabs[i].width;
                if (rc.Contains(xc, yc))
                {
                    overIndex = i;
                    cursor.NeedInvalidate = true;
                    bOK = true;
                    break;
                }
                rc.X += rc.Width;
            }
            // Reports whether the pointer is over a tab.
            return bOK;
        }

        /// <summary>
        /// 선택 영역
        /// </summary>
        public RectangleF GetSelectBounds
        {
            // Returns the selected tab's rectangle in local coordinates, using the full control
            // height. It returns RectangleF.Empty when SelectedIndex is -1 or beyond the list.
            get
            {
                RectangleF rc = this.rcBounds;
                rc.Y = 0;
                rc.X = this.TabOffset;
                int i;
                for (i = 0; i < this.tabs.Count; i++)
                {
                    rc.Width = this.tabs[i].width;
                    if (SelectedIndex == i)
                        return rc;
                    rc.X += this.tabs[i].width;
                }
                return RectangleF.Empty;
            }
        }
    }
}
