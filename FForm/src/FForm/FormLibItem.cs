/*
 * A row in the library document list. It draws one cell per header column according to the column
 * id (library ID, title, edit date, download state). It records whether the title overflowed its
 * cell, which the tooltip properties use, and the place of an update button drawn for downloaded,
 * updatable documents. Mouse move marks when the pointer is over that button, and a button release
 * there runs `UpdateDocumentFromLib` on `Doc` and sends command 999 to the report. Double-click,
 * `CheckDownload`, `Update` and `Download` run the same call under their own conditions. The
 * button only responds after a render has placed it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using NorlaDor.Control;
using NorlaDor.Ysr.Properties;
using NorlaDor.Ysr.Model;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace FForm
{
    public class FormLibItem : NorlaDor.Control.UBCtrlReportItem, IFormDocumentItem
    {
        public FormLibItem()
        {
        }

        public UBDocumentLibData Document { get; set; }

        public UBDocumentModel Doc { get; set; }

        /// <summary>
        /// Set while drawing the title cell (column id 30) and returned by `IsShowToolTip`, so it
        /// reflects the last paint.
        /// </summary>
        protected bool isItemWidthOver;

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // Nothing is drawn until both `Report` and `Document` are set. The row spans
            // `ItemWidth`, not a single column.
            if (Report == null || Document == null) return;
            Font font = new Font(Report.ItemFont, Report.ItemFontSize);
            SolidBrush fontBrush = new SolidBrush(Report.ItemFontColor);
            StringFormat format = new StringFormat();
            RectangleF rc = new RectangleF(0, 0, ItemWidth, Report.ItemHeight);
            rc = ConvertToScreen(rc, left, top, cursor.ZoomFactor);
            // The row is highlighted when it is either the report's selected item or has its own
            // `Selected` flag.
            if (Report.SelectedItem == this || Selected)
            {
                SolidBrush selectBrush = new SolidBrush(Report.ItemSelectColor);
                g.FillRectangle(selectBrush, rc.X, rc.Y, rc.Width, rc.Height);
                fontBrush.Color = Report.ItemSelectTextColor;
            }
            else if (Report.OverItem == this)
            {
                SolidBrush selectBrush = new SolidBrush(Report.ItemOverColor);
                g.FillRectangle(selectBrush, rc.X, rc.Y, rc.Width, rc.Height);
            }
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            float col = 0;
            RectangleF rect = rc;
            // `col` adds up the column widths so each cell starts where the previous one ended.
            // With widths 60 and 200 the second cell starts at `rc.X + 60`. Columns with other ids
            // draw nothing but still advance `col`.
            for (int i = 0; i < Report.Header.Columns.Count; i++)
            {
                float cw = Report.Header.Columns[i].width;
                rect = rc;
                rect.X = rc.X + col;
                rect.Width = cw;
                switch (Report.Header.Columns[i].id)
                {
                    case 20:
                        // The ID cell is narrowed by 5 px before its text is centred.
                        rect.Width = cw - 5;
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(Document.DocumentLibID, font, fontBrush, rect, format);
                        break;
                    case 30:
                        format.Alignment = StringAlignment.Near;
                        g.DrawString(Document.Title, font, fontBrush, rect, format);
                        {
                            // Measures the whole title, unclipped, against the cell width. Because
                            // drawing trims with an ellipsis, this is the only record of whether
                            // the text was cut.
                            SizeF size = g.MeasureString(Document.Title, font);

                            if (size.Width > rect.Width)
                            {
                                isItemWidthOver = true;
                            }
                            else
                            {
                                isItemWidthOver = false;
                            }
                        }
                        break;
                    case 50:
                        format.Alignment = StringAlignment.Center;
                        g.DrawString(EditDate.ToShortDateString(), font, fontBrush, rect, format);
                        break;
                    case 60:
                        format.Alignment = StringAlignment.Center;
                        // The state cell is empty for documents not downloaded, shows ● when
                        // downloaded and up to date, and shows the update button when downloaded
                        // and updatable.
                        if (Document.IsDown)
                        {
                            if (Document.IsUpdatable)
                            {

                                Font updateBtnFont = new Font("맑은 고딕", 8, FontStyle.Bold);
                                RectangleF updateRect = rect;
                                // The button is 48 by 16 and centred in the cell. For a cell at x
                                // 300, width 80 and height 32, it is placed at (316, `rect.Y` +
                                // 8).
                                updateRect.X = rect.X + rect.Width / 2 - 24;
                                updateRect.Width = 48;
                                updateRect.Y = rect.Y + rect.Height / 2 - 8;
                                updateRect.Height = 16;
                                GraphicsPath updateBound = UBControl.GetRoundRect(updateRect, 3);
                                String updateString = "update";
                                SolidBrush BtnColor = new SolidBrush(Color.FromArgb(246,98,98));
                                SolidBrush BtnStringColor = new SolidBrush(Color.FromArgb(255, 255, 255));
                                g.FillPath(BtnColor, updateBound);
                                g.DrawString(updateString, updateBtnFont, BtnStringColor, updateRect, format);
                                
                                // `rcUpdateBtn` is kept in row-relative terms (`col` plus half the
                                // cell width, half the row height) rather than the screen `rect`,
                                // and the mouse handlers test `px`, `py` against it directly.
                                rcUpdateBtn = updateRect;
                                rcUpdateBtn.Y = rect.Height / 2 - 8; 
                                rcUpdateBtn.X = col + rect.Width/2 - 24;
                                
                                updateBound.Dispose();
                            }
                            else
                            {
                                g.DrawString("●", font, fontBrush, rect, format);
                            }
                        }

                        break;
                    default:
                        break;
                }
                col += cw;
            }
            Pen linePen = new Pen(Color.FromArgb(230, 230, 230));
            g.DrawLine(linePen, rc.X, rc.Bottom, rc.X + col, rc.Bottom);

        }
        protected bool bInButton = false;
        /// <summary>
        /// Empty until a render draws the button, and left at its last place otherwise. For that
        /// reason `_LButtonUp` also checks `IsDown` and `IsUpdatable`.
        /// </summary>
        protected RectangleF rcUpdateBtn = RectangleF.Empty;


        public string DocumentID
        {
            get { return Document.DocumentID.ToString(); }
        }
        public string SortDocumentID
        {
            // Pads the library ID to 20 characters on the left so a string sort orders numeric IDs
            // by value: "9" becomes 19 spaces plus "9" and sorts before "10".
            get { return String.Format("{0,20}", Document.DocumentLibID); }
        }
        public string SelectDocumentID
        {
            get { return Document.DocumentLibID; }
        }
        public string Title
        {
            get { return Document.Title; }
        }

        public DateTime EditDate
        {
            get
            {
                // Falls back to the creation date when the last edit date equals
                // `UBDocumentLibData.EmptyDate`.
                if (Document.LastEditDatetime == UBDocumentLibData.EmptyDate)
                {
                    return Document.CreatedDateTime;
                }
                else
                {
                    return Document.LastEditDatetime;
                }
            }
        }

        public string Order
        {
            get
            {
                // Downloaded documents give "0", so an ascending sort on this string lists them
                // first.
                if (Document.IsDown) return "0";
                return "1";
            }
        }

        public UBDocumentModelData DocumentData
        {
            get
            {
                // Linear search of `Doc`'s documents for the first one with the same library ID;
                // returns null if none matches. `Doc` must be set.
                for (int i = 0; i < Doc.Documents.documents.Count; i++)
                {
                    if (Doc.Documents.documents[i].DocumentLibID == Document.DocumentLibID)
                    {
                        return Doc.Documents.documents[i];
                    }
                }
                return null;
            }
        }
        protected override void RefreshLayout()
        {
            base.RefreshLayout();
        }


        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            // Reset on every move, so the flag is only true while the last move landed inside the
            // button.
            bInButton = false;
            Boolean value = base._MouseMove(px, py, cursor); 
            
            RectangleF rc = rcBounds;
            rc.X = rc.X + rcBounds.Width - 70 + 13;
            rc.Y = rc.Y + 28;
            rc.Width = 24;
            rc.Height = 24;
            if (rcUpdateBtn.Contains(px, py))
            {
                bInButton = true;
            }

            return value;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            RectangleF rc = rcBounds;
            rc.X = rc.X + rcBounds.Width - 70 + 13;
            rc.Y = rc.Y;
            rc.Width = 24;
            rc.Height = 24;
            
            // A click counts only if the last move was over the button too and the document is
            // still downloaded and updatable. It is then handled here and the base handler is
            // skipped.
            if (rcUpdateBtn.Contains(px, py) && bInButton && Document.IsDown && Document.IsUpdatable)
            {
                if (Doc != null)
                {
                    Doc.UpdateDocumentFromLib(this.Document.DocumentLibID, null);

                }
                if (Report != null)
                {
                    // Command 999 goes to the owning report after the update.
                    Report.Command(999, 0, cursor);

                }

                return true;
            }

            return base._LButtonUp(px, py, cursor);
        }

        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            // Returns `CheckDownload`'s result, so declining the prompt reports the double-click
            // as unhandled.
            return CheckDownload();
        }

        public bool CheckDownload()
        {
            // A downloaded document returns true with no prompt. Otherwise a Yes/No box asks
            // first: Yes downloads when `Doc` is set and returns true even if `Doc` is null, while
            // No returns false.
            if (!Document.IsDown)
            {
                if (UBMsgBox.Show("[" + Document.Title + "]서식을 다운로드받고, 사용하시겠습니까?", "확인", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (Doc != null)
                    {
                        Doc.UpdateDocumentFromLib(this.Document.DocumentLibID, null);
                    }
                    return true;
                }
                return false;
            }
            return true;
        }
        public bool Update()
        {
            if (Doc != null)
            {
                // Runs only for updatable documents; returns false when `Doc` is null or nothing
                // needs updating.
                if (Document.IsUpdatable)
                {
                    Doc.UpdateDocumentFromLib(this.Document.DocumentLibID, null);
                    return true;
                }
            }
            return false;
        }
        public bool Download()
        {
            if (Doc != null)
            {
                // Also covers documents not downloaded yet, so it serves as both first download
                // and update.
                if (Document.IsUpdatable || !Document.IsDown)
                {
                    Doc.UpdateDocumentFromLib(this.Document.DocumentLibID, null);
                    return true;
                }
            }
            return false;
        }
        public bool IsUpdatable
        {
            get { return this.Document.IsUpdatable; }
        }

        public override string ToString()
        {
            return Document.Title;
        }


        // 리스트 ellipsis 툴팁
        public override bool IsShowToolTip
        {//특정 칼럼에 대해 문자열 길이 비교 후 tooltip 출력
            get
            {
                return isItemWidthOver;
            }
        }

        public override float ToolTipX
        {
            get
            {
                //제목에 대한 툴팁 출력
                //폭에 대한 정보가 없기 때문에 title 컬럼이 올 때 까지 cw를 계속 더하여 최근 폭으로 계산
                float cw = 0;
                // Adds up the widths of the columns up to and including the one with id 30. For
                // widths 60 and 200 this gives 260, the title column's right edge; without an
                // id-30 column it is the total width.
                for (int i = 0; i < Report.Columns.Count; i++)
                {
                    cw += Report.Columns[i].width; 
                    
                    if (Report.Columns[i].id == 30)
                    {
                        break;
                    }
                }

                return cw;
               
            }
        }

        public override float ToolTipY
        {
            get
            {
                // The tooltip is placed one row height down, taken from `rcBounds`.
                return this.rcBounds.Height;
            }
            
        }

    }
}
