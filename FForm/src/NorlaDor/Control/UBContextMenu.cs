/*
 * Keeps a vertical list of menu items, each a 30 px row, and draws them with hover and press
 * colours. AddContextMenu appends items and grows the control's height to match. The mouse
 * handlers test the pointer against each row to track overIndex and downIndex, and _Render reads
 * those indexes to colour the rows. A release on the same row that took the press sends that
 * item's id as a command through Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NorlaDor.Control
{
    /// <summary>
    /// Plain data for one menu entry: the command id sent on selection, the text shown, and an
    /// optional icon with a variant used while the row is hovered or pressed.
    /// </summary>
    public class UBContextMenuItem
    {
        public int id;
        public string caption;
        public Bitmap Icon;
        public Bitmap OverIcon;

        public UBContextMenuItem()
        {
        }
    }

    public class UBContextMenu : UBControl
    {
        protected List<UBContextMenuItem> items = new List<UBContextMenuItem>();

        /// <summary>
        /// Indexes of the row under the pointer and the row under the last press; -1 means no row.
        /// </summary>
        protected int overIndex = -1;
        protected int downIndex = -1;

        public UBContextMenu()
        {
        }

        public void AddContextMenu(int id, string caption, Bitmap icon = null, Bitmap overIcon = null )
        {
            UBContextMenuItem it = new UBContextMenuItem();
            it.id = id;
            it.caption = caption;
            it.Icon = icon;
            it.OverIcon = overIcon;

            items.Add(it);

            // The height equals the row count times 30; for example, three items give 90.
            rcBounds.Height = items.Count * 30;
        }


        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = ConvertToScreen(rcBounds, left, top);

            SolidBrush brush = new SolidBrush(Color.FromArgb(255, 255, 255));
            g.FillRectangle(brush, rc.X, rc.Y, rc.Width, rc.Height);

            Font fontCaption = new Font("맑은 고딕", 10);
            SolidBrush fontBrush = new SolidBrush(Color.FromArgb(34, 34, 34));

            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;

            fmt.Alignment = StringAlignment.Near;


            for (int i = 0; i < items.Count; i++)
            {
                // The text colour is reset for every row because a pressed row earlier in the loop
                // switches it to white.
                fontBrush.Color = Color.FromArgb(34, 34, 34);
                var item = items[i];

                RectangleF itemRect = rc;
                // Row i spans y = i * 30 to i * 30 + 30. The x range and width come from the
                // converted menu rectangle.
                itemRect.Y = i * 30;
                itemRect.Height = 30;



                // A pressed row takes priority over a hovered one and gets the dark fill with
                // white text.
                if (downIndex == i)
                {
                    SolidBrush selectBrush = new SolidBrush(Color.FromArgb(117,131,154));
                    g.FillRectangle(selectBrush, itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
                    fontBrush.Color = Color.White;

                }
                else if (overIndex == i)
                {
                    SolidBrush selectBrush = new SolidBrush(Color.FromArgb(239,242,248));
                    g.FillRectangle(selectBrush, itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height);
                }

                // The caption starts 20 px in from the row's left edge.
                itemRect.X += 20;
                itemRect.Width -= 20;

                g.DrawString(item.caption, fontCaption, fontBrush, itemRect, fmt);

                if (item.Icon != null)
                {
                    // The icon is placed 8 px after the measured end of the caption and centred in
                    // the row. For row 1 (y 30) and a 16 px icon, the top is 30 + 15 - 8 = 37.
                    SizeF size = g.MeasureString(item.caption, fontCaption);

                    // OverIcon is only considered when Icon is also set; with no Icon, nothing is
                    // drawn for the row's icon.
                    if (overIndex == i || downIndex == i)
                    {
                        if (item.OverIcon != null)
                        {
                            g.DrawImage(item.OverIcon, (int)(itemRect.X + size.Width + 8), (int)(itemRect.Y + itemRect.Height / 2 - (item.OverIcon.Height /2)), item.OverIcon.Width, item.OverIcon.Height);
                        }
                        else
                        {
                            g.DrawImage(item.Icon, (int)(itemRect.X + size.Width + 8), (int)(itemRect.Y + itemRect.Height / 2 - (item.Icon.Height / 2)), item.Icon.Width, item.Icon.Height);
                        }
                    }
                    else
                    {
                        g.DrawImage(item.Icon, (int)(itemRect.X + size.Width + 8), (int)(itemRect.Y + itemRect.Height / 2 - (item.Icon.Height / 2))
                            , item.Icon.Width, item.Icon.Height);
                    }
                }
            }
        }

        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // Resetting first means a press outside every row leaves no row marked as pressed.
            downIndex = -1;

            RectangleF rc = rcBounds;
            rc.Height = 30;
            // Rows are tested in order, using the menu's x range and y = i * 30. The first row
            // containing the point takes the press.
            for (int i = 0; i < items.Count; i++)
            {
                rc.Y = i * 30;

                if (rc.Contains(px, py))
                {
                    downIndex = i;
                    return true;
                }
            }
            return base._LButtonDown(px, py, cursor);
        }


        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            overIndex = -1;

            RectangleF rc = rcBounds;
            rc.Height = 30;
            for (int i = 0; i < items.Count; i++)
            {
                rc.Y = i * 30;

                if (rc.Contains(px, py))
                {
                    overIndex = i;
                    return true;
                }
            }

            // With no row under the pointer, hover is cleared and the base handler decides the
            // result, which in UBControl is false.
            return base._MouseMove(px, py, cursor);
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            RectangleF rc = rcBounds;
            rc.Height = 30;
            for (int i = 0; i < items.Count; i++)
            {
                rc.Y = i * 30;

                // The command fires only when the release lands on the row that took the press.
                // The item id goes with command 0 and the dispatcher's own cursor.
                if (rc.Contains(px, py) && downIndex == i)
                {
                    if (this.Dispatcher != null)
                    {
                        this.Dispatcher.Command(items[i].id, 0, this.Dispatcher.Cursor);
                    }

                    // The release counts as handled even when no Dispatcher is set.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Control whose Command receives the selected item's id. When null, selections are
        /// consumed without sending anything.
        /// </summary>
        public UBControl Dispatcher { get; set; }
    }
}
