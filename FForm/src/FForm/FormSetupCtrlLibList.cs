/*
 * Shows a scrollable, owner-drawn list of tool buttons in fixed 40-pixel rows, each with an icon,
 * a bold caption and right-aligned tooltip text. Open fills the list with library buttons that are
 * not already on the model's configured toolbars. The mouse handlers select rows, with Ctrl adding
 * to the selection, and load them into the shared cursor's drag modules. PostDrag removes the
 * dragged buttons from this list once they have been moved out, and DragDrop takes in buttons
 * dragged from another control. topPos and the scroll bar's Pos are kept as negatives of each
 * other, and every handler finds a row by undoing topPos and dividing by 40.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using System.Linq;

namespace FForm
{
    public class FormSetupCtrlLibList : NorlaDor.Control.UBControl
    {
        protected NorlaDor.Control.UBScrollBar scrollBar = new NorlaDor.Control.UBScrollBar();
        /// <summary>
        /// Vertical offset of the rows, kept at or below zero and equal to the negative scroll bar
        /// position; -80 means the list is scrolled down two rows.
        /// </summary>
        protected float topPos;
        /// <summary>
        /// Row indexes for hover, press and drag; -1 means no row.
        /// </summary>
        protected int overIndex = -1;
        protected int downIndex = -1;
        protected int dragIndex = -1;
        /// <summary>
        /// Whether the pressed row was already selected before the press, so a release on the same
        /// row can toggle it off.
        /// </summary>
        private bool pressedIndex;
        protected List<NorlaDor.Control.UBToolButton> menues = new List<NorlaDor.Control.UBToolButton>();

        /// <summary>
        /// Must be set before Open, which reads Model.Config.ToolBars without a null check.
        /// </summary>
        public FormModel Model { get; set; }
        public FormSetupCtrlLibList()
        {

        }
        public List<NorlaDor.Control.UBToolButton> Menues
        {
            get
            {
                return menues;
            }
        }

        protected override void RefreshLayout()
        {
            // Puts a 12-pixel-wide scroll bar against the right edge, inset 10 pixels top and
            // bottom, with one 40-pixel unit per row.
            scrollBar.SetBounds(rcBounds.Width - 12, 10, 12, rcBounds.Height - 20);
            scrollBar.SetRange(0, menues.Count * 40);
            // Assigning Pos from a clamped topPos and reading it back keeps topPos in line with
            // whatever position the scroll bar actually keeps after the range change.
            topPos = -scrollBar.Pos;

            if (topPos > 0) topPos = 0;
            scrollBar.Pos = -topPos;
            topPos = -scrollBar.Pos;
        }

        protected override void _Render(Graphics g, float left, float top, NorlaDor.Control.UBCursor cursor)
        {
            Pen penBorder = new Pen(Color.FromArgb(204, 209, 217));
            Pen penLine = new Pen(Color.FromArgb(224, 227, 232), 1.5f);
            SolidBrush brBack = new SolidBrush(Color.FromArgb(255, 255, 255));

            Region oldRegion = g.Clip;
            RectangleF rcRender = rcBounds;
            rcRender.X += left;
            rcRender.Y += top;

            // The rounded background path is filled here and stroked as the border only after the
            // clip is restored, so the border is not cut off.
            GraphicsPath path = UBControl.GetRoundRect(rcRender, 6, false, true, true, true);
            g.FillPath(brBack, path);

            // Rows scrolled partly out of view are clipped to the control's rectangle.
            g.SetClip(rcRender);
            Font fontString = new Font("맑은 고딕", 10, FontStyle.Bold);
            Font fontNotice = new Font("맑은 고딕", 8, FontStyle.Regular);
            SolidBrush brString = new SolidBrush(Color.FromArgb(34, 34, 34));
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags = StringFormatFlags.NoWrap;

            StringFormat format2 = new StringFormat();
            format2.LineAlignment = StringAlignment.Center;
            format2.Alignment = StringAlignment.Far;
            format2.Trimming = StringTrimming.EllipsisCharacter;
            format2.FormatFlags = StringFormatFlags.NoWrap;

            // Rows and highlights are sized from this inner width: for a 200-pixel control, wInner
            // is 184, each row is 168 wide starting 12 in, and the highlight is 176 wide.
            float wInner = rcBounds.Width - 16;
            for (int i = 0; i < menues.Count; i++)
            {
                NorlaDor.Control.UBToolButton menu = menues[i];
                // A button without an image is not drawn, but its 40-pixel slot is still kept,
                // because row positions come from the index.
                if (menu.toolImage == null)
                    continue;
                RectangleF rcMenu = rcRender;
                rcMenu.X += 12;
                rcMenu.Y += i * 40 + topPos;
                rcMenu.Width = wInner - 16;
                rcMenu.Height = 40;
                RectangleF rcIcon = rcMenu;
                rcIcon.X = rcMenu.X + 10;
                rcIcon.Y = rcMenu.Y + rcMenu.Height / 2 - menu.toolImage.Height / 2f;
                rcIcon.Width = menu.toolImage.Width;
                rcIcon.Height = menu.toolImage.Height;
                // Rows whose icon lies wholly outside the visible area are skipped before any
                // drawing.
                if (RectangleF.Intersect(rcIcon, rcRender).IsEmpty)
                    continue;
                float lineY = rcRender.Y + i * 40 + topPos;
                // A separator is drawn across the full control width at the top edge of each
                // visible row.
                g.DrawLine(penLine, rcBounds.X, lineY, rcBounds.Right, lineY);
                RectangleF rcSel = rcIcon;
                rcSel.Width += (wInner - rcIcon.Width);

                RectangleF rcHover = rcMenu;
                rcHover.Width += 8;
                GraphicsPath pathSelected = UBControl.GetRoundRect(rcHover, 4);
                rcHover.Inflate(-1, -1);
                GraphicsPath pathHover = UBControl.GetRoundRect(rcHover, 4);
                // Pressed, hovered and selected rows all get the same light fill; selection can
                // also add it on top of a press or hover.
                if (cursor.DownControl == this && i == downIndex)
                {
                    SolidBrush br11 = new SolidBrush(Color.FromArgb(239, 242, 248));
                    g.FillPath(br11, pathSelected);
                    br11.Dispose();
                }
                else if (cursor.OverControl == this && i == overIndex)
                {
                    SolidBrush br11 = new SolidBrush(Color.FromArgb(239, 242, 248));
                    g.FillPath(br11, pathSelected);
                    br11.Dispose();
                }
                if (menu.Selected)
                {
                    SolidBrush br11 = new SolidBrush(Color.FromArgb(239, 242, 248));
                    g.FillPath(br11, pathSelected);
                    br11.Dispose();
                }
                g.DrawImage(menu.toolImage, (int)rcIcon.X, (int)rcIcon.Y, (int)rcIcon.Width, (int)rcIcon.Height);

                RectangleF rcText = rcMenu;
                rcText.X = rcIcon.Right + 10;
                rcText.Width = rcMenu.Width - rcIcon.Width - 16;

                g.DrawString(menu.caption, fontString, brString, rcText, format);
                // Caption and tooltip share one text rectangle: the caption is left-aligned and
                // the tooltip right-aligned, each trimmed with an ellipsis.
                g.DrawString(menu.tooltip, fontNotice, brString, rcText, format2);
                // The dotted outline is slightly darker for the pressed row (alpha 120) than for
                // the hovered row (alpha 100).
                if (cursor.DownControl == this && i == downIndex)
                {
                    Pen pen = new Pen(Color.FromArgb(120, 0, 0, 0));

                    pen.DashStyle = DashStyle.Dot;
                    g.DrawPath(pen, pathHover);
                    pen.Dispose();
                }
                else if (cursor.OverControl == this && i == overIndex)
                {
                    Pen pen = new Pen(Color.FromArgb(100, 0, 0, 0));

                    pen.DashStyle = DashStyle.Dot;
                    g.DrawPath(pen, pathHover);
                    pen.Dispose();
                }

                pathSelected.Dispose();
                pathHover.Dispose();
            }

            g.Clip = oldRegion;

            g.DrawPath(penBorder, path);

            // The scroll bar is drawn last and outside the clip, offset by the control's x and y.
            scrollBar.Render(g, left + x, top + y, cursor);

            fontString.Dispose();
            path.Dispose();
            penBorder.Dispose();
            penLine.Dispose();
            brBack.Dispose();
            brString.Dispose();
            format.Dispose();

        }
        public override void Open(UBCursor cursor)
        {
            // If the model has no toolbars configured, the list stays empty and the scroll range
            // becomes zero.
            menues.Clear();

            if (Model.Config.ToolBars.Count > 0)
            {
                for (int i = 0; i < FormToolMenuLib.Libs.Length; i++)
                {
                    menues.Add(FormToolMenuLib.Libs[i]);
                }
                for (int i = 0; i < Model.Config.ToolBars.Count; i++)
                {
                    // Buttons already placed on a toolbar are taken out, leaving only the ones
                    // still available to add.
                    menues.Remove(FormToolMenuLib.GetButton(Model.Config.ToolBars[i]));
                }

                scrollBar.SetRange(0, menues.Count * 40);
            }
            else
            {
                scrollBar.SetRange(0, menues.Count * 40);
            }

        }

        public void Reset()
        {
            menues.Clear();
            scrollBar.SetRange(0, menues.Count * 40);
        }

        protected override bool _LButtonDown(float px, float py, NorlaDor.Control.UBCursor cursor)
        {
            // The scroll bar gets the first chance at the click, in coordinates relative to this
            // control.
            if (scrollBar.LButtonDown(px - x, py - y, cursor))
            {
                return true;
            }
            if (Contains(px, py))
            {
                // GetAsyncKeyState's high bit means Ctrl is down; without Ctrl, any earlier drag
                // selection is discarded.
                if ((NorlaDor.Win32.GetAsyncKeyState(Keys.ControlKey) & 0x8000) == 0)
                    cursor.DragClear();
                downIndex = -1;
                RectangleF rc = rcBounds;
                if (rc.Contains(px, py))
                {
                    cursor.DownControl = this;
                    // Row hit test: with rc.Y 0, topPos -80 and py 30, (30 + 80) / 40 gives row 2.
                    int i = (int)((py - topPos - rc.Y) / 40);

                    if (i >= 0 && i < menues.Count)
                    {
                        downIndex = i;
                        pressedIndex = menues[downIndex].Selected;
                        cursor.OpenDrag(this);
                        // A plain click clears every other selection; a Ctrl click keeps them and
                        // adds this row.
                        if ((NorlaDor.Win32.GetAsyncKeyState(Keys.ControlKey) & 0x8000) == 0)
                        {
                            for (int j = 0; j < menues.Count; j++)
                            {
                                menues[j].Selected = false;
                            }
                            cursor.DragClear();
                        }
                        menues[downIndex].Selected = true;
                        // The check keeps a row from being added twice to the cursor's drag
                        // modules when it is Ctrl-clicked again.
                        if (!cursor.DragModules.Contains(menues[downIndex]))
                            cursor.AddDragModule(menues[downIndex]);
                        UBScreenCursor.CreateCustomScreenCursor(menues[downIndex], cursor);
                    }


                    cursor.Wnd.Refresh();
                }

            }
            return false;
        }

        /// <summary>
        /// Double-click selects the row, adds it to the drag modules and sends command 1 to the
        /// parent, which is expected to act on the cursor's drag modules.
        /// </summary>
        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            if (Contains(px, py))
            {
                cursor.DragClear();
                downIndex = -1;
                RectangleF rc = rcBounds;
                if (rc.Contains(px, py))
                {
                    int i = (int)((py - topPos - rc.Y) / 40);

                    if (i >= 0 && i < menues.Count)
                    {
                        menues[i].Selected = true;
                        cursor.AddDragModule(menues[i]);
                        if (Parent != null)
                        {
                            Parent.Command(ID, 1, cursor);
                        }
                    }
                }
            }
            return false;
        }

        protected override bool _MouseMove(float px, float py, NorlaDor.Control.UBCursor cursor)
        {
            if (scrollBar.MouseMove(px - x, py - y, cursor))
            {
                topPos = -scrollBar.Pos;
                cursor.Wnd.Refresh();
                return true;
            }
            if (Contains(px, py))
            {
                overIndex = -1;
                dragIndex = -1;

                RectangleF rc = rcBounds;
                // Wheel events go to this control whenever the pointer is anywhere inside it.
                cursor.MouseWheelControl = this;
                if (rc.Contains(px, py))
                {
                    cursor.OverControl = this;
                    float wInner = rcBounds.Width - 16;
                    int i = (int)((py - topPos - rc.Y) / 40);
                    RectangleF rcMenu = rc;
                    rcMenu.X += 12;
                    // The hover box starts 7 pixels into the row and is 46 tall, so the top 7
                    // pixels of a row give no hover: a relative y of 44 maps to row 1, whose box
                    // starts at 47.
                    rcMenu.Y += 7 + i * 40 + topPos;
                    rcMenu.Width = wInner - 16;
                    rcMenu.Height = 46;
                    if (rcMenu.Contains(px, py))
                    {
                        if (i >= 0 && i < menues.Count)
                        {
                            overIndex = i;
                        }
                    }
                }
                cursor.Wnd.Refresh();
            }
            return false;

        }

        protected override bool _LButtonUp(float px, float py, NorlaDor.Control.UBCursor cursor)
        {
            if(scrollBar.LButtonUp(px - x, py - y, cursor)){
                topPos = -scrollBar.Pos;
                cursor.Wnd.Refresh();
                return true;
            }
            if (Contains(px, py))
            {
                RectangleF rc = rcBounds;
                if (rc.Contains(px, py))
                {
                    int i = (int)((py - topPos - rc.Y) / 40);

                    if (i >= 0 && i < menues.Count)
                    {
                        // Releasing over a row that was already selected when pressed deselects it
                        // and removes it from the drag modules, so a click without dragging
                        // toggles that row off.
                        if (downIndex == i && pressedIndex)
                        {
                            menues[downIndex].Selected = false;
                            cursor.RemoveDragModule(menues[downIndex]);
                        }
                    }
                    cursor.Wnd.Refresh();
                }
                // The press ends here, which also ends the pressed-row fill and outline in
                // _Render.
                cursor.DownControl = null;
            }
            return false;

        }

        /// <summary>
        /// Replaces the cursor's drag modules with every selected button, in list order.
        /// </summary>
        public void GetSelectedList(UBCursor cursor)
        {
            cursor.DragModules.Clear();
            for (int i = 0; i < menues.Count; i++)
            {
                if (menues[i].Selected)
                {
                    cursor.DragModules.Add(menues[i]);
                }
            }
        }

        /// <summary>
        /// Called after the dragged buttons have gone elsewhere: every button that is the same
        /// object as a drag module is dropped, and the remaining order is kept.
        /// </summary>
        public override void PostDrag(UBCursor cursor)
        {
            List<UBToolButton> snapMenues = new List<UBToolButton>();
            foreach (var item in menues)
            {
                if (cursor.DragModules.FirstOrDefault(x => x == item) == null)
                    snapMenues.Add(item);
            }

            menues.Clear();
            for (int i = 0; i < snapMenues.Count; i++)
            {
                menues.Add(snapMenues[i]);
            }

            RefreshLayout();
        }

        protected override void _MouseWheel(int delta, UBCursor cursor)
        {
            // No refresh is requested here; the scroll bar clamps the new offset and topPos is
            // read back from it.
            topPos += delta;
            scrollBar.Pos = -topPos;
            topPos = -scrollBar.Pos;
        }

        public int DragDrop(UBCursor cursor)
        {
            int nCount = 0;
            // Drops coming from this same control are ignored, so a drag within the list changes
            // nothing.
            if(cursor.DragModules.Count > 0 && cursor.DragControl != this)
            {
                List<UBToolButton> snapMenues = new List<UBToolButton>();
                for (int i = 0; i < menues.Count; i++)
                {
                    UBToolButton menu = menues[i];

                    // Buttons that are the same objects as the drag modules are first taken out of
                    // the kept list.
                    if (cursor.DragModules.FirstOrDefault(x => x == menu) == null)
                        snapMenues.Add(menu);
                }

                for (int i = 0; i < cursor.DragModules.Count; i++)
                {
                    UBToolButton module = cursor.DragModules[i];

                    module.Selected = false;
                    // A dragged button is appended only when no current button has the same id;
                    // the return value counts only these appended buttons.
                    if (menues.FirstOrDefault(x => x.id == module.id) == null)
                    {
                        snapMenues.Add(cursor.DragModules[i]);
                        nCount++;
                    }
                }

                menues.Clear();
                for (int i = 0; i < snapMenues.Count; i++)
                {
                    menues.Add(snapMenues[i]);
                }
                RefreshLayout();
            }
            return nCount;
        }
    }
}
