/*
 * Draws one row of a document list report and handles clicks on the row's favorite mark and its
 * "update" badge. _Render walks the report header's columns from left to right, adding each width
 * to a running offset, and draws each cell according to its column id. While drawing the title
 * cell it stores the badge rectangle in rcUpdateBtn and records whether the title overflowed;
 * _MouseMove, _LButtonUp and IsShowToolTip read those values later, so a row must be rendered
 * before its badge can be hovered or clicked. SortDocumentID and Order right-align values in
 * fixed-width fields, so ordinal string comparison puts shorter numbers first.
 */
using System;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormDocItem : UBCtrlReportItem, IFormDocumentItem
    {
        /// <summary>
        /// Badge rectangle relative to the row: X is the title column offset plus its width minus
        /// 50, and Y is half the row height minus 9. It is set only when a render draws the badge,
        /// and _LButtonUp also checks IsUpdatable before acting on it.
        /// </summary>
        protected System.Drawing.RectangleF rcUpdateBtn = System.Drawing.RectangleF.Empty;
        /// <summary>
        /// Set by _MouseMove when the pointer is over the update badge, and cleared on every move,
        /// so a click counts only if the last move was also inside the badge.
        /// </summary>
        protected bool bInButton = false;
        /// <summary>
        /// Set by _MouseMove when the pointer is over the 16x16 favorite square near the row's left
        /// edge.
        /// </summary>
        protected bool bInFavorite = false;
        /// <summary>
        /// Set by the title cell during each render; IsShowToolTip returns it.
        /// </summary>
        protected bool isItemWidthOver = false;
        public FormDocItem() { }

        public UBDocumentModelData Document { get; set; }
        public UBDocumentModel Doc { get; set; }
        public FormModel Model { get; set; }

        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            // Without a report or a document there is nothing to draw.
            if (Report == null || Document == null)
            {
                return;
            }

            Font itemFont = new Font(Report.ItemFont, Report.ItemFontSize);
            SolidBrush fBrush = new SolidBrush(Report.ItemFontColor);
            StringFormat fmt = new StringFormat();


            // The row rectangle is built in item units and then converted to screen coordinates
            // with the cursor's zoom factor.
            RectangleF rcItem = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
            rcItem = ConvertToScreen(rcItem, left, top, cursor.ZoomFactor);

            bool bItemSelected = false;

            // Selection takes precedence over hover: a selected row gets the select fill and text
            // color, and bItemSelected switches the mark column to its "_off" icons.
            if (Report.SelectedItem == this)
            {
                SolidBrush sBrush = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(sBrush, rcItem.X, rcItem.Y, rcItem.Width, rcItem.Height);
                fBrush.Color = Report.ItemSelectTextColor;
                bItemSelected = true;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush sBrush = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(sBrush, rcItem.X, rcItem.Y, rcItem.Width, rcItem.Height);
            }

            // A single StringFormat is shared by every cell, so each case sets Alignment itself;
            // the title case resets it to Near after drawing the badge centered.
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Near;
            fmt.FormatFlags = StringFormatFlags.NoWrap;
            fmt.Trimming = StringTrimming.EllipsisCharacter;

            float cx = 0;

            RectangleF rcCell = rcItem;

            // Columns with an unknown id draw nothing but still advance cx, so the cells after
            // them keep their positions.
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float cw = Report.Header.Columns[i].width;
                rcCell = rcItem;
                rcCell.X = rcItem.X + cx;
                rcCell.Width = cw;

                switch (Report.Header.Columns[i].id)
                {
                    // The 14x14 icon is centered by subtracting 7 from the cell's midpoint; a cell
                    // at X=0 with width 40 gets the icon at x=13.
                    case 10: // mark
                        if (bItemSelected)
                        {
                            if (Document.Favorite)
                            {
                                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_full_off,
                                (int)(rcCell.X + (rcCell.Width / 2)) - 7,
                                (int)(rcCell.Y + (rcCell.Height / 2)) - 7, 14, 14);
                            }
                            else
                            {
                                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_emp_off,
                                (int)(rcCell.X + (rcCell.Width / 2)) - 7,
                                (int)(rcCell.Y + (rcCell.Height / 2)) - 7, 14, 14);
                            }
                        }
                        else
                        {
                            if (Document.Favorite)
                            {
                                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_full,
                                (int)(rcCell.X + (rcCell.Width / 2)) - 7,
                                (int)(rcCell.Y + (rcCell.Height / 2)) - 7, 14, 14);
                            }
                            else
                            {
                                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_mark_emp,
                                (int)(rcCell.X + (rcCell.Width / 2)) - 7,
                                (int)(rcCell.Y + (rcCell.Height / 2)) - 7, 14, 14);
                            }
                        }
                        break;

                    case 20: // code
                        // Five units are trimmed from the right so centered text does not touch
                        // the next column.
                        rcCell.Width = cw - 5f;
                        fmt.Alignment = StringAlignment.Center;
                        g.DrawString(Document.DocumentID, itemFont, fBrush, rcCell, fmt);
                        break;

                    case 30: // title
                        {
                            // The badge is 48x16, placed 50 units left of the cell's right edge
                            // and centered vertically (midpoint minus 8).
                            if (Document.IsUpdatable)
                            {
                                fmt.Alignment = StringAlignment.Center;

                                using (Font f = new Font("맑은 고딕", 8f, FontStyle.Bold))
                                {
                                    RectangleF rc = rcCell;

                                    rc.X = rcCell.Right - 50f;
                                    rc.Width = 48f;
                                    rc.Y = rcCell.Y + (rcCell.Height / 2) - 8f;
                                    rc.Height = 16f;

                                    System.Drawing.Drawing2D.GraphicsPath path = UBControl.GetRoundRect(rc, 3f);

                                    string s = "update";
                                    SolidBrush brsBack = new SolidBrush(Color.FromArgb(246, 98, 98));
                                    SolidBrush brsFont = new SolidBrush(Color.FromArgb(255, 255, 255));
                                    g.FillPath(brsBack, path);
                                    g.DrawString(s, f, brsFont, rc, fmt);
                                    path.Dispose();

                                    // The stored copy uses row-relative coordinates, not screen
                                    // ones. For a title column starting at cx=40 with width 200 in
                                    // a row 30 high, it is X=190, Y=6, 48x16.
                                    rcUpdateBtn = rc;
                                    rcUpdateBtn.Y = (rcCell.Height / 2) - 9f;
                                    rcUpdateBtn.X = cx + rcCell.Width - 50;
                                    // Reserving 60 units keeps the title text clear of the badge;
                                    // the overflow test below uses this reduced width.
                                    rcCell.Width -= 60f;
                                }
                            }

                            fmt.Alignment = StringAlignment.Near;
                            RectangleF rcTitle = rcCell;
                            RectangleF rcIcon = rcCell;

                            // A 20x20 icon is centered vertically at the cell's left. A
                            // DocumentLibID that is neither empty nor "0" selects icon_favi1;
                            // otherwise icon_myform is drawn.
                            rcIcon.Y = rcCell.Y + (rcIcon.Height / 2) - 10f;
                            rcIcon.Width = 20f;
                            rcIcon.Height = 20f;

                            if(!(String.IsNullOrEmpty(Document.DocumentLibID) || Document.DocumentLibID == "0"))
                            {
                                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_favi1, rcIcon);
                            }
                            else 
                            {
                                g.DrawImage(NorlaDor.Ysr.Properties.Resources.icon_myform, rcIcon);
                            }


                            // The title starts 24 units right of the icon's left edge, leaving a
                            // 4-unit gap after the 20-unit icon.
                            rcTitle.X += 24;
                            rcTitle.Width -= 24;
                            g.DrawString(Document.Title, itemFont, fBrush, rcTitle, fmt);
                            // The measured title plus the 24-unit icon offset is compared with the
                            // cell width. With a badge, a 200-wide cell leaves 140; a title
                            // measuring 130 gives 154, which is over, so the tooltip is enabled.
                            SizeF s2 = g.MeasureString(Document.Title, itemFont);
                            s2.Width += 24;
                            if (s2.Width > rcCell.Width)
                            {
                                isItemWidthOver = true;
                            }
                            else
                            {
                                isItemWidthOver = false;
                            }
                        }
                        break;

                    case 40: // version
                        rcCell.Width = cw - 5f;
                        fmt.Alignment = StringAlignment.Center;
                        g.DrawString(Document.DocumentLibInfoOLD, itemFont, fBrush, rcCell, fmt);
                        break;

                    case 50: // edit date
                        fmt.Alignment = StringAlignment.Center;
                        // EditDate falls back to the creation date when no edit date is set.
                        g.DrawString(EditDate.ToShortDateString(), itemFont, fBrush, rcCell, fmt);
                        break;
                }

                cx += cw;
            }

            // The separator under the row spans exactly the summed column widths held in cx.
            Pen p = new Pen(Color.FromArgb(230, 230, 230));
            g.DrawLine(p, rcItem.X, rcItem.Bottom, rcItem.X + cx, rcItem.Bottom);
        }


        /// <summary>
        /// 문서번호(ID)
        /// </summary>
        public string DocumentID
        {
            get
            {
                return Document.DocumentID;
            }
        }

        public string SelectDocumentID
        {
            get
            {
                return Document.DocumentID;
            }
        }


        /// <summary>
        /// "{0,20}" left-pads to 20 characters: "42" gets 18 spaces and "100" gets 17, so "42"
        /// sorts first under ordinal comparison. IDs longer than 20 characters are not padded.
        /// </summary>
        public string SortDocumentID
        {
            get { return string.Format("{0,20}", Document.DocumentID); }
        }

        /// <summary>
        /// With no DocumentLibInfoOLD, documents listed in Recents get their 5-wide index followed
        /// by 15 'z's, for example "    3zzzzzzzzzzzzzzz" plus the title. Others get 20 'z's, which
        /// sorts after any indexed key because a space is lower than 'z'. Otherwise the key is
        /// DocumentLibInfoOLD padded to 20 characters, followed by the title.
        /// </summary>
        public string Order
        {
            get
            {
                string order = "";

                if (string.IsNullOrEmpty(Document.DocumentLibInfoOLD))
                {
                    // The first matching entry in Recents decides the index.
                    for (int i = 0; i < Model.Config.Recents.Count; i++)
                    {
                        if (Model.Config.Recents[i].ID == Document.DocumentID)
                        {
                            order = string.Format("{0,5}", i) + "zzzzzzzzzzzzzzz" + Document.Title;
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(order)) order = "zzzzzzzzzzzzzzzzzzzz" + Document.Title;
                }
                else
                {
                    order = string.Format("{0,20}", Document.DocumentLibInfoOLD) + Document.Title;
                }

                return order;
            }
        }

        public string Title
        {
            get
            {
                return Document.Title;
            }
        }

        public DateTime EditDate
        {
            get
            {
                // EmptyDate marks a document that was never edited, so the creation time is used
                // instead.
                if (Document.LastEditDateTime == UBDocumentModelData.EmptyDate)
                {
                    return Document.CreatedDatetime;
                }
                else
                {
                    return Document.LastEditDateTime;
                }
            }
        }



        public UBDocumentModelData DocumentData { get { return Document; } }

        /// <summary>
        /// Both flags are cleared first, so only the current pointer position counts.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            this.bInButton = false;
            this.bInFavorite = false;
            bool ret = base._MouseMove(px, py, cursor);

            RectangleF rc = this.rcBounds;

            if (rcUpdateBtn.Contains(px, py))
            {
                bInButton = true;
            }

            rc = this.rcBounds;

            // The favorite square is 16x16, 8 units from the row's left edge and centered
            // vertically; bounds at (0,100) with height 30 give (8,107) to (24,123).
            rc.X += 8;
            rc.Y += this.rcBounds.Height / 2 - 8;
            rc.Width = 16;
            rc.Height = 16;

            if (rc.Contains(px, py))
            {
                bInFavorite = true;
            }

            return ret;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            RectangleF rc = this.rcBounds;

            // The badge is checked first and returns true, so a click there never reaches the
            // favorite test or the base handler. Report.Command(999, 0) is sent after the update.
            if (rcUpdateBtn.Contains(px, py) && bInButton && Document.IsUpdatable)
            {
                if (Doc != null)
                {
                    Doc.UpdateDocumentFromLib(Document.DocumentLibID, Document);
                }

                if (Report != null)
                {
                    Report.Command(999, 0, cursor);
                }

                return true;
            }

            rc = this.rcBounds;

            rc.X += 8;
            rc.Y += this.rcBounds.Height / 2 - 8;
            rc.Width = 16;
            rc.Height = 16;

            // The favorite state is toggled from Document.Favorite and the favorites list is saved
            // right away.
            if (rc.Contains(px, py) && bInFavorite && Doc != null)
            {

                if (!Document.Favorite)
                {
                    Doc.Documents.AddFavorites(Document);
                }
                else
                {
                    Doc.Documents.DeleteFavorites(Document);
                }

                Doc.Documents.SaveFavorites();

                return true;
            }

            return base._LButtonUp(px, py, cursor);
        }

        /// <summary>
        /// Performs the same library update as the badge click but sends no report command. It
        /// returns false when there is no Doc or the document is not updatable.
        /// </summary>
        public bool Update()
        {
            if (Doc != null && Document.IsUpdatable)
            {
                Doc.UpdateDocumentFromLib(Document.DocumentLibID, Document);
                return true;
            }

            return false;
        }

        public bool IsUpdatable
        {
            get
            {
                return Document.IsUpdatable;
            }
        }

        public override string ToString()
        {
            return Document.Title;
        }

        /// <summary>
        /// Reflects the most recent render, so it is false until the title cell has been drawn
        /// once.
        /// </summary>
        public override bool IsShowToolTip
        {
            get
            {
                return isItemWidthOver;
            }
        }

        public override float ToolTipX
        {
            get
            {
                float lx = 0;

                // Sums column widths up to and including the title column (id 30), giving that
                // column's right edge; widths 40, 80, 200 with the title third give 320. Without a
                // title column it is the full width.
                for (int i = 0; i < Report.Columns.Count; i++)
                {
                    lx += Report.Columns[i].width;

                    if (Report.Columns[i].id == 30)
                    {
                        break;
                    }
                }

                return lx;
            }
        }

        public override float ToolTipY
        {
            get
            {
                // The row height, which places the tooltip just below the row.
                return rcBounds.Height;
            }
        }
    }
}
