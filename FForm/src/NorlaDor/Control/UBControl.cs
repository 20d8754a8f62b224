/*
 * Provides the base for lightweight controls that are drawn onto a host window's Graphics instead
 * of being real WinForms controls. Controls form a tree through Parent and Childs, each keeping
 * its bounds in its parent's coordinates, so rendering and mouse dispatch add or subtract each
 * level's x and y as they walk down. Entry points such as Render, LButtonDown and MouseMove do the
 * visibility and hit checks, offer the event to children first, and then call the protected
 * underscore hooks that subclasses override. A UBCursor passed along every call carries the shared
 * pressed, hovered and captured controls and the host window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using System.Diagnostics.Contracts;


namespace NorlaDor.Control
{
    public class UBControl : UBIControl
    {
        /// <summary>
        /// Every control of this base reports the same type value, and the property is not virtual.
        /// </summary>
        public ControlType CtrlType
        {
            get { return ControlType.UBControlType; }
        }

        public UBControl Parent { get; set; }
        /// <summary>
        /// Child controls in paint and hit-test order. AddControl sets each entry's Parent and
        /// Cursor.
        /// </summary>
        public List<UBControl> Childs = new List<UBControl>();

        /// <summary>
        /// Shared cursor state for the control tree, copied to each child when the child is added.
        /// </summary>
        public UBCursor Cursor { get; set; }

        /// <summary>
        /// Position and size in the parent's coordinate space. x, y, width and height read and
        /// write it directly.
        /// </summary>
        protected RectangleF rcBounds = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// Extra hit area checked by the button handlers when bApplyExtBounds is set. It uses the
        /// same coordinates as rcBounds, so a control can take clicks outside its own bounds.
        /// </summary>
        protected RectangleF extBounds = new RectangleF();
        protected bool bApplyExtBounds = false;

        protected bool bVisible = true;
        protected bool bEnable = true;

        /// <summary>
        /// Real WinForms controls that follow this control's Visible and Enable settings.
        /// </summary>
        public List<System.Windows.Forms.Control> WinControls = new List<System.Windows.Forms.Control>();

        /// <summary>
        /// Shared palette. Because these fields are static and writable, a change affects every
        /// control that reads them afterwards.
        /// </summary>
        public  static Color textColor = Color.FromArgb(34, 34, 34);
        public static Color borderColor = Color.FromArgb(204, 209, 217);
        public static Color controlTextColor = Color.FromArgb(68, 74, 80);
        public static Color controlActiveBackColor = Color.FromArgb(21, 126, 251);
        public static Color controlActiveBorderColor = Color.FromArgb(21, 92, 184);
        public static Color windowBackColor = Color.FromArgb(250, 251, 253);
        public static Color windowBorderColor = Color.FromArgb(34, 34, 34);
        public static Color dayColorSunday = Color.FromArgb(246, 98, 98);
        public static Color dayColorSaturday = Color.FromArgb(72, 95, 215);
        public static Color dayColorNormal = Color.FromArgb(34, 34, 34);
        public static Color dayColorToday = Color.FromArgb(255, 255, 255);
        public static Color dayBackColorToday = Color.FromArgb(21, 126, 251);
        public static Color daySelectBorder = Color.FromArgb(161, 176, 241);

        public UBControl()
        {
            // GroupID starts at -1. ID stays 0 until Create or the setter assigns one.
            this.GroupID = -1;
        }

        public float x { get { return rcBounds.X; } set { rcBounds.X = value; } }
        public float y { get { return rcBounds.Y; } set { rcBounds.Y = value; } }
        public float width { get { return rcBounds.Width; } set { rcBounds.Width = value; } }
        public float height { get { return rcBounds.Height; } set { rcBounds.Height = value; } }

        public bool Contains(float px, float py)
        {
            // RectangleF.Contains includes the left and top edges but not the right and bottom
            // ones, so adjacent controls never both claim a point on their shared edge.
            if (rcBounds.Contains(px, py))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike Create, this lets the subclass re-lay out its parts through RefreshLayout.
        /// </summary>
        public virtual void SetBounds(float px, float py, float pwidth, float pheight)
        {
            rcBounds.X = px;
            rcBounds.Y = py;
            rcBounds.Width = pwidth;
            rcBounds.Height = pheight;

            RefreshLayout();
        }

        public void AddWinControl(System.Windows.Forms.Control control)
        {
            this.WinControls.Add(control);

            // The control goes onto the host window right away only if a cursor with a window is
            // already known; otherwise it is only listed.
            if (this.Cursor != null && this.Cursor.Wnd != null)
            {
                this.Cursor.Wnd.Controls.Add(control);
            }
        }

        public void AddControl(UBControl control)
        {
            control.Parent = this;
            // The child takes the parent's current Cursor. A cursor given to the parent later is
            // not passed down by this method.
            control.Cursor = this.Cursor;

            Childs.Add(control);
        }

        public void RemoveControl(UBControl control)
        {
            control.Parent = null;

            Childs.Remove(control);
        }

        

        public virtual Boolean Visible
        {
            get { return bVisible; }

            // The value is pushed to every child and hosted WinForms control, so showing a parent
            // also shows children that had been hidden on their own.
            set
            {
                bVisible = value;
               
                foreach (UBControl child in Childs)
                {
                    child.Visible = value;
                }

                for (int i = 0; i < this.WinControls.Count; i++)
                {
                    this.WinControls[i].Visible = value;
                }
            }
        }

        public Boolean Enable
        {
            get { return bEnable; }

            // Like Visible, the flag cascades to all children and hosted controls, overwriting
            // their own settings.
            set
            {
                bEnable = value;

                foreach (UBControl child in Childs)
                {
                    child.Enable = value;
                }

                for (int i = 0; i < this.WinControls.Count; i++)
                {
                    this.WinControls[i].Enabled = value;
                }
            }
        }


        /// <summary>
        /// Scales the rectangle by zoomFactor, then shifts it by the offset. For example, (10, 20,
        /// 50, 30) with left 100, top 5 and zoom 2 becomes (120, 45, 100, 60).
        /// </summary>
        public RectangleF ConvertToScreen(RectangleF rc, float left, float top, float zoomFactor = 1f)
        {
            RectangleF lrc;
            lrc = new RectangleF();

            lrc = rc;
            lrc.X *= zoomFactor;
            lrc.Y *= zoomFactor;
            lrc.Width *= zoomFactor;
            lrc.Height *= zoomFactor;
            lrc.X += left;
            lrc.Y += top;

            return lrc;
        }

        /// <summary>
        /// Same conversion, applied to this control's own bounds.
        /// </summary>
        public RectangleF ConvertToScreen(float left, float top, float zoomFactor = 1f)
        {
            return new RectangleF(x * zoomFactor + left, y * zoomFactor + top, width * zoomFactor, height * zoomFactor);
        }

        public int ID { get; set; }
        public int GroupID { get; set; }

        /// <summary>
        /// Sets the ID and bounds without calling RefreshLayout, unlike SetBounds and the Bounds
        /// setter.
        /// </summary>
        public virtual void Create(int id, float px, float py, float pwidth, float pheight)
        {
            this.ID = id;

            rcBounds.X = px;
            rcBounds.Y = py;
            rcBounds.Width = pwidth;
            rcBounds.Height = pheight;
        }

        public RectangleF Bounds
        {
            get
            {
                return rcBounds;
            }

            set
            {
                rcBounds.X = value.X;
                rcBounds.Y = value.Y;
                rcBounds.Width = value.Width;
                rcBounds.Height = value.Height;

                RefreshLayout();
            }
        }

        /// <summary>
        /// Hook for subclasses to place inner parts after the bounds change; the base does nothing.
        /// </summary>
        protected virtual void RefreshLayout()
        {
        }

        public virtual void CloseUp(UBCursor cursor)
        {
        }

        /// <summary>
        /// Hidden controls skip drawing entirely; subclasses draw in _Render.
        /// </summary>
        public void Render(Graphics g, float left, float top, UBCursor cursor)
        {
            if (!bVisible)
            {
                return;
            }

            _Render(g, left, top, cursor);
        }

        protected virtual void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
        }

        protected void RenderChilds(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            // Children's bounds are relative to this control, so its own x and y are added to the
            // offset before each child draws. Children are painted in list order, so later ones
            // land on top.
            left += x;
            top += y;

            for (int i = 0; i < Childs.Count; i++)
            {
                Childs[i].Render(g, left, top, cursor);
            }
        }

        // 마우스 메시지

        public bool LButtonDown(float px, float py, UBCursor cursor)
        {
            if (!bVisible || !bEnable)
            {
                return false;
            }

            // Outside its bounds, and outside the extra area when one is set, the control ignores
            // the press and does not ask its children.
            if (Contains(px, py) || (bApplyExtBounds && extBounds.Contains(px, py)))
            {
                // Children get the point minus this control's x and y, which moves it into their
                // own parent space. With this control at x 100, a press at 130 reaches a child as
                // 30. The first child in list order that handles the press wins.
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (Childs[i].Visible && Childs[i].LButtonDown(px - x, py - y, cursor))
                    {
                        return true;
                    }
                }

                // When no child takes the press, the control's own hook gets the unshifted point,
                // in the same space as rcBounds.
                return _LButtonDown(px, py, cursor);
            }

            return false;
        }

        /// <summary>
        /// Right-button presses follow the same hit test and child-first order as LButtonDown.
        /// </summary>
        public bool RButtonDown(float px, float py, UBCursor cursor)
        {
            if (!bVisible || !bEnable)
            {
                return false;
            }

            if (Contains(px, py) || (bApplyExtBounds && extBounds.Contains(px, py)))
            {
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (Childs[i].Visible && Childs[i].RButtonDown(px - x, py - y, cursor))
                    {
                        return true;
                    }
                }

                return _RButtonDown(px, py, cursor);
            }

            return false;
        }

        /// <summary>
        /// Turns the extra hit area on or off. bounds must be in the parent's coordinates, like
        /// rcBounds.
        /// </summary>
        public void ApplyExtBounds(bool v, RectangleF bounds)
        {
            bApplyExtBounds = v;
            extBounds = bounds;
        }

        protected virtual bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            return false;
        }

        protected virtual bool _RButtonDown(float px, float py, UBCursor cursor)
        {
            return false;
        }

        public bool LButtonUp(float px, float py, UBCursor cursor)
        {
            if (!bVisible || !bEnable)
            {
                return false;
            }

            // Every release that reaches this test clears cursor.Capture, whether a child, this
            // control or nobody handles it. Only a hidden or disabled control leaves Capture as it
            // is.
            if (Contains(px, py) || (bApplyExtBounds && extBounds.Contains(px, py)))
            {
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (Childs[i].Visible && Childs[i].LButtonUp(px - x, py - y, cursor))
                    {
                        cursor.Capture = null;
                        return true;
                    }
                }

                bool ret = _LButtonUp(px, py, cursor);
                cursor.Capture = null;

                return ret;
            }

            cursor.Capture = null;

            return false;
        }

        /// <summary>
        /// Right-button release mirrors LButtonUp, including clearing cursor.Capture.
        /// </summary>
        public bool RButtonUp(float px, float py, UBCursor cursor)
        {
            if (!bVisible || !bEnable)
            {
                return false;
            }

            if (Contains(px, py) || (bApplyExtBounds && extBounds.Contains(px, py)))
            {
                for (int i = 0; i < Childs.Count; i++)
                {
                    if (Childs[i].Visible && Childs[i].RButtonUp(px - x, py - y, cursor))
                    {
                        cursor.Capture = null;
                        return true;
                    }
                }

                bool rst = _RButtonUp(px, py, cursor);
                cursor.Capture = null;

                return rst;
            }

            cursor.Capture = null;

            return false;
        }

        protected virtual bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            return false;
        }


        protected virtual bool _RButtonUp(float px, float py, UBCursor cursor)
        {
            return false;
        }

        public bool MouseMove(float px, float py, UBCursor cursor)
        {
            if (!bVisible || !bEnable)
            {
                return false;
            }

            // 마우스가 닿을 때 Default로 변경함(제품의 Cursor 화면에 의해)
            if (this.Contains(px, py) && cursor != null && cursor.Wnd != null && cursor.DragControl == null)
            {
                cursor.Wnd.Cursor = System.Windows.Forms.Cursors.Default;
            }

            // Unlike the button handlers, moves are passed to children without checking this
            // control's bounds, so each child does its own test.
            for (int i = 0; i < Childs.Count; i++)
            {
                // When a child handles the move, the walk stops and this method returns false, not
                // true.
                if (Childs[i].Visible && Childs[i].MouseMove(px - x, py - y, cursor))
                {
                    return false;
                }
            }

            return _MouseMove(px, py, cursor);
        }

        protected virtual bool _MouseMove(float px, float py, UBCursor cursor)
        {
            return false;
        }

        public bool LButtonDblClk(float px, float py, UBCursor cursor)
        {
            if (!bVisible || !bEnable)
            {
                return false;
            }

            // Double clicks ignore the extra hit area and test only rcBounds.
            if (!Contains(px, py))
            {
                return false;
            }

            for (int i = 0; i < Childs.Count; i++)
            {
                if (Childs[i].Visible && Childs[i].LButtonDblClk(px - x, py - y, cursor))
                {
                    return true;
                }
            }

            return _LButtonDblClk(px, py, cursor); ;
        }

        protected virtual bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            return false;
        }

        public void MouseLeave(UBCursor cursor)
        {
            // Children are told first, then this control's own hook runs.
            for (int i = 0; i < Childs.Count; i++)
            {
                Childs[i].MouseLeave(cursor);
            }

            _MouseLeave(cursor);
        }

        protected virtual void _MouseLeave(UBCursor cursor)
        {
        }

        /// <summary>
        /// Receives commands from children, such as a button's ID with ID_CMD_CLICK; the base
        /// ignores them.
        /// </summary>
        public virtual void Command(int id, int cmd, UBCursor cursor)
        {
        }

        public const int ID_CMD_CLICK = 0;
        public const int ID_CMD_DBLCLK = 1;
        public const int ID_CMD_NO_ITEM = -1;
        /// <summary>
        /// Short aliases for the three command values above.
        /// </summary>
        public const int CMD0 = ID_CMD_CLICK, CMD1 = ID_CMD_DBLCLK, CMD_PREV = ID_CMD_NO_ITEM;

        /// <summary>
        /// Same corner-arc path as in UBBorderTextBox: arcs in r by r squares at the four corners,
        /// with -1 keeping the right and bottom edges inside rc.
        /// </summary>
        public static GraphicsPath GetRoundRect(RectangleF rc, float r)
        {
            GraphicsPath rPath = new GraphicsPath();
            RectangleF vc = new RectangleF(rc.X, rc.Y, r, r);

            rPath.Reset();
            rPath.AddArc(vc, 180, 90);

            vc.X += rc.Width - r - 1;
            rPath.AddArc(vc, 270, 90);

            vc.Y += rc.Height - r - 1;
            rPath.AddArc(vc, 0, 90);

            vc.X -= rc.Width - r - 1;
            rPath.AddArc(vc, 90, 90);

            rPath.CloseFigure();

            return rPath;
        }

        /// <summary>
        /// Like the plain overload, but each flag picks either an arc for that corner or a square
        /// corner built from straight lines.
        /// </summary>
        public static GraphicsPath GetRoundRect(RectangleF rc, float r, bool lt, bool rt, bool lb, bool rb)
        {
            GraphicsPath rPath = new GraphicsPath();
            RectangleF vc = new RectangleF(rc.X, rc.Y, r, r);

            rPath.Reset();

            // A square corner is drawn as line segments along its edges, meeting at the corner
            // point, with the right and bottom edges at Right - 1 and Bottom - 1. CloseFigure
            // joins the last point back to the first.
            if (lt)
                rPath.AddArc(vc, 180, 90);
            else
                rPath.AddLine(rc.X, rc.Y, rc.Right - r - 1, rc.Y);

            vc.X += rc.Width - r - 1;
            if (rt)
                rPath.AddArc(vc, 270, 90);
            else
            {
                rPath.AddLine(rc.Right - r - 1, rc.Y, rc.Right - 1, rc.Y);
                rPath.AddLine(rc.Right - 1, rc.Y, rc.Right - 1, rc.Y + r);
            }

            vc.Y += rc.Height - r - 1;
            if (rb)
                rPath.AddArc(vc, 0, 90);
            else
            {
                rPath.AddLine(rc.Right - 1, rc.Bottom - r - 1, rc.Right - 1, rc.Bottom - 1);
                rPath.AddLine(rc.Right - 1, rc.Bottom - 1, rc.Right - r - 1, rc.Bottom - 1);
            }

            vc.X -= rc.Width - r - 1;
            if (lb)
                rPath.AddArc(vc, 90, 90);
            else
            {
                rPath.AddLine(rc.Right - r - 1, rc.Bottom - 1, rc.X, rc.Bottom - 1);
                rPath.AddLine(rc.X, rc.Bottom - 1, rc.X, rc.Y + r);
            }

            rPath.CloseFigure();

            return rPath;
        }

        /// <summary>
        /// The default client hit test is the same as Contains; subclasses can narrow or widen it.
        /// </summary>
        public virtual bool HitTestClient(float px, float py)
        {
            if (Contains(px, py))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the cursor for this control only. Children keep the cursor they received when
        /// they were added.
        /// </summary>
        public virtual void Open(UBCursor cursor)
        {
            this.Cursor = cursor;
        }

        public virtual void OpenWinControl(UBCursor cursor)
        {
        }

        public void MouseWheel(int delta, UBCursor cursor)
        {
            // Before the wheel is handled, each child gets MouseLeave so it can drop its hover and
            // press state; then this control's _MouseWheel runs.
            for (int i = 0; i < Childs.Count; i++)
            {
                Childs[i].MouseLeave(cursor);
            }

            _MouseWheel(delta, cursor);
        }

        protected virtual void _MouseWheel(int delta, UBCursor cursor)
        {
        }

        /// <summary>
        /// Returns false in the base, reporting the key as not handled.
        /// </summary>
        public virtual bool KeyDown(Keys key, bool bControl)
        {
            return false;
        }

        /// <summary>
        /// Draws a 3 by 3 dot centred in an 8 px column at the left of rc, and the caption in the
        /// rest. For rc (10, 20, 100, 16), the dot centre is (14, 28), the dot is (13, 27, 3, 3)
        /// and the text goes in (18, 20, 92, 16).
        /// </summary>
        public static void DrawCaption(Graphics g, string caption, Font font, SolidBrush fontcolor, RectangleF rc, StringFormat sf)
        {
            RectangleF rcCaption = rc;
            RectangleF circle = rc;

            circle.Width = 8;
            rcCaption.X += 8;
            rcCaption.Width -= 8;

            float x = circle.X + circle.Width / 2;
            float y = circle.Y + circle.Height / 2;

            circle.X = x - 1;
            circle.Width = 3;
            circle.Y = y - 1;
            circle.Height = 3;

            g.FillEllipse(fontcolor, circle);
            g.DrawString(caption, font, fontcolor, rcCaption, sf);
        }

        public virtual void PostDrag(UBCursor cursor)
        {
        }
    }
}
