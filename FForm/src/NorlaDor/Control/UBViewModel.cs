/*
 * A container control that keeps a list of two kinds of child: custom-drawn UBControls and
 * WinForms controls. AddCtrl records each child in the list and registers it with the base
 * container according to its kind. Rendering and mouse events go only to the custom-drawn
 * children, with coordinates shifted by this control's x and y so children work in local
 * positions. Commands go straight to the main form.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NorlaDor.Control
{
    public class UBViewModel : UBControl, IDisposable
    {
        protected List<UBIControl> ctrls = new List<UBIControl>();
        public List<UBIControl> Controls => ctrls;

        /// <summary>
        /// A child of any other CtrlType is kept in the list but not registered with the base
        /// container.
        /// </summary>
        public void AddCtrl(UBIControl ctrl)
        {
            ctrls.Add(ctrl);
            switch (ctrl.CtrlType)
            {
                case ControlType.UBControlType:
                    AddControl((UBControl)ctrl);
                    break;
                case ControlType.UBWinControlType:
                    AddWinControl((System.Windows.Forms.Control)ctrl);
                    break;
            }
        }

        /// <summary>
        /// Only empties the list; the children are not disposed or removed from the base container.
        /// </summary>
        public void Dispose()
        {
            ctrls.Clear();
        }

        /// <summary>
        /// Adds x and y to the origin so children draw relative to this control; example: x 10 and
        /// left 100 give children an origin of 110.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            for (int i = 0; i < ctrls.Count; i++)
            {
                if(ctrls[i].CtrlType == ControlType.UBControlType)
                {
                    ((UBControl)ctrls[i]).Render(g, x + left, y + top, cursor);
                }
            }
        }

        /// <summary>
        /// Every custom-drawn child receives the event whether or not it was hit, with px and py
        /// made local; example: px 50 and x 10 pass 40. Always returns false.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            for (int i = 0; i < ctrls.Count; i++)
            {
                if (ctrls[i].CtrlType == ControlType.UBControlType)
                {
                    ((UBControl)ctrls[i]).LButtonDown(px - x, py - y, cursor);
                }
            }
            return false;
        }

        /// <summary>
        /// Same local-coordinate relay as button-down; always returns false.
        /// </summary>
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            for (int i = 0; i < ctrls.Count; i++)
            {
                if (ctrls[i].CtrlType == ControlType.UBControlType)
                {
                    ((UBControl)ctrls[i]).LButtonUp(px - x, py - y, cursor);
                }
            }
            return false;
        }

        /// <summary>
        /// Same relay for mouse moves; always returns false.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            for (int i = 0; i < ctrls.Count; i++)
            {
                if (ctrls[i].CtrlType == ControlType.UBControlType)
                {
                    ((UBControl)ctrls[i]).MouseMove(px - x, py - y, cursor);
                }
            }
            return false;
        }

        /// <summary>
        /// The wheel delta goes to every custom-drawn child, with no position involved.
        /// </summary>
        protected override void _MouseWheel(int delta, UBCursor cursor)
        {
            for (int i = 0; i < ctrls.Count; i++)
            {
                if (ctrls[i].CtrlType == ControlType.UBControlType)
                {
                    ((UBControl)ctrls[i]).MouseWheel(delta, cursor);
                }
            }
        }

        /// <summary>
        /// Forwards only the id to the main form; cmd is dropped, so the sub-command takes its
        /// default.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            cursor.MainForm.Command(id);
        }

        /// <summary>
        /// Repaints the whole host window through Cursor, which must already be set.
        /// </summary>
        public void Invalidate()
        {
            Cursor.Wnd.Invalidate();
        }
    }
}
