/*
 * Header strip for the disease search list, holding two type buttons ("LIB" and "CODE", which
 * select SearcherType 0 or 1) and a row of sort-column buttons that starts 105 pixels from the
 * left. _Render, _LButtonDown and _LButtonUp each compute the same geometry on their own: type
 * buttons are 50 wide and 23 tall and sit at the bottom of the bounds, and sort buttons are 20
 * tall and each start one pixel before the previous one ends. Clicking a type button sets
 * SearcherType on press and calls Report.Sort(true). A sort click needs both press and release on
 * the same column. The press records selectIndex, and the release then either flips the direction
 * of the current sort column or makes the clicked column current, before re-sorting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Ysr.Model;
using NorlaDor.Control;
using System.Data.Common;
using System.Drawing.Drawing2D;
using FForm;
using NorlaDor.Ysr;

namespace FForm
{
    /// <summary>
    /// 환자진단코드 검색 리포트 컨트롤러
    /// </summary>
    public class FormSearchDiseaseReportSearcher : UBCtrlReportSearcher
    {
        /// <summary>
        /// 검색분류
        /// </summary>
        #region SearcherType

        public int SearcherType { get; set; }

        #endregion

        /// <summary>
        /// 컨트롤러 생성자
        /// </summary>
        public FormSearchDiseaseReportSearcher() : base()
        {
            // 0 highlights the LIB button and 1 the CODE button.
            SearcherType = 0;
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            // 105 leaves room for the two 50-pixel type buttons plus a 5-pixel gap. The same value
            // is repeated in both mouse handlers, so all three must change together.
            float posEnd = 105;
            Pen outlinePen = new Pen(Color.FromArgb(220, 220, 220));
            SolidBrush bgBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
            Font font = new Font("맑은 고딕", 8);
            StringFormat formatCenter = new StringFormat();
            formatCenter.Alignment = StringAlignment.Center;
            formatCenter.LineAlignment = StringAlignment.Center;
            SolidBrush fgBrush = new SolidBrush(Color.FromArgb(100, 100, 100));
            Font typeFont = new Font("맑은 고딕", 8, FontStyle.Bold);

            SolidBrush typeFgBrush = new SolidBrush(Color.FromArgb(70, 70, 70));
            Pen typeOutline = new Pen(Color.FromArgb(220, 220, 220));
            // 구분

            RectangleF rcType = rc;
            rcType.Width = 50;
            // The type buttons are aligned to the bottom edge of the bounds.
            rcType.Y = rc.Y + rc.Height - 23;
            rcType.Height = 23;
            // LIB sets only the first corner flag and CODE only the second, the same pattern the
            // sort buttons use for their first and last entries.
            GraphicsPath type = UBControl.GetRoundRect(rcType, 8, true, false, false, false);

            // With SearcherType 0 the LIB button is filled orange with white text. Otherwise it is
            // only outlined, and the text keeps the dark starting color.
            if (SearcherType == 0)
            {
                typeFgBrush.Color = Color.FromArgb(255, 255, 255);
                bgBrush.Color = Color.FromArgb(255, 180, 50);
                // Type
                g.FillPath(bgBrush, type);
            }

            g.DrawString("LIB", typeFont, typeFgBrush, rcType, formatCenter);
            g.DrawPath(typeOutline, type);
            type.Dispose();

            rcType.X += 50;
            GraphicsPath type2 = UBControl.GetRoundRect(rcType, 8, false, true, false, false);
            // CODE needs the else branch because the LIB branch may already have turned
            // typeFgBrush white.
            if (SearcherType == 1)
            {
                typeFgBrush.Color = Color.FromArgb(255, 255, 255);
                bgBrush.Color = Color.FromArgb(50, 100, 180);
                // Type
                g.FillPath(bgBrush, type2);
            }
            else
            {
                typeFgBrush.Color = Color.FromArgb(70, 70, 70);
            }
            g.DrawString("CODE", typeFont, typeFgBrush, rcType, formatCenter);
            g.DrawPath(typeOutline, type2);
            type2.Dispose();

            for (int i = 0; i < sortItems.Count; i++)
            {
                bgBrush.Color = Color.FromArgb(255, 255, 255);
                // The current sort column gets a light gray background; the others stay white.
                if (sortIndex == i) bgBrush.Color = Color.FromArgb(245, 245, 245);
                RectangleF rc2 = rc;
                rc2.X += posEnd;
                rc2.Width = sortItems[i].width;
                rc2.Height = 20;
                rc2.Y = rc.Y + rc.Height - 20;

                // Column background
                GraphicsPath roundRect = UBControl.GetRoundRect(rc2, 3, i == 0 ? true : false, i == sortItems.Count - 1 ? true : false, false, false);
                // text
                RectangleF rcText = rc2;
                // The text area is first shortened by 10 on the right to leave room for the sort
                // mark, drawn 9 pixels from the right edge, and then inset by 5 on each side.
                rcText.Width = rcText.Width - 10;
                rcText.Inflate(-5, 0);
                g.FillPath(bgBrush, roundRect);
                g.DrawString(sortItems[i].columnName, font, fgBrush, rcText, formatCenter);
                g.DrawPath(outlinePen, roundRect);
                roundRect.Dispose();


                // Sort Mark
                if (sortIndex == i)
                {
                    // Mark
                    SolidBrush markBrush = new SolidBrush(Color.FromArgb(100, 100, 100));
                    GraphicsPath mark = new GraphicsPath();
                    float x = rc2.Right - 9;
                    float y = rc2.Y + rc2.Height / 2;

                    // Descending draws a 6-by-4 triangle with its flat edge at y-2 and its apex at
                    // y+2, which points down on screen. Ascending draws the mirror image, pointing
                    // up.
                    if (sortItems[i].method == SortMethod.descending)
                    {
                        mark.AddLine(x - 3, y - 2, x + 3, y - 2);
                        mark.AddLine(x + 3, y - 2, x, y + 2);
                        mark.AddLine(x, y + 2, x - 3, y - 2);
                    }
                    else
                    {
                        mark.AddLine(x - 3, y + 2, x + 3, y + 2);
                        mark.AddLine(x + 3, y + 2, x, y - 2);
                        mark.AddLine(x, y - 2, x - 3, y + 2);
                    }
                    g.FillPath(markBrush, mark);
                    mark.Dispose();
                }

                // Subtracting 1 makes neighbouring outlines overlap by one pixel. For example,
                // widths 80 and 60 start at 105 and 184, and the next button starts at 243.
                posEnd += rc2.Width - 1;
            }

            DrawSearch(g, rc);

            // The gradient brush set on the pen makes the bottom line fade from gray on the left
            // to white on the right.
            outlinePen.Brush = new LinearGradientBrush(rc, Color.FromArgb(220, 220, 220), Color.FromArgb(255, 255, 255), LinearGradientMode.Horizontal);
            g.DrawLine(outlinePen, rc.X, rc.Bottom - 1, rc.Right, rc.Bottom - 1);
        }

        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // The press clears selectIndex first, so a release only counts as a sort click when
            // this press armed that same column.
            selectIndex = -1;

            // Hit tests use rcBounds without the zoom conversion that _Render applies.
            RectangleF rc = rcBounds;

            #region 구분
            RectangleF rcType = rc;
            rcType.Width = 50;
            rcType.Y = rc.Y + rc.Height - 23;
            rcType.Height = 23;
            if (rcType.Contains(px, py))
            {
                SearcherType = 0;
                // Type buttons act on press, unlike sort columns, which wait for the release.
                Report.Sort(true);
                return true;
            }

            rcType.X += 50;
            if (rcType.Contains(px, py))
            {
                SearcherType = 1;
                Report.Sort(true);
                return true;
            }
            #endregion


            float posEnd = 105;

            for (int i = 0; i < sortItems.Count; i++)
            {
                RectangleF rc2 = rc;
                rc2.X += posEnd;
                rc2.Width = sortItems[i].width;
                rc2.Height = 20;
                rc2.Y = rc.Y + rc.Height - 20;

                // A press on a column only arms it. Sorting happens in _LButtonUp.
                if (rc2.Contains(px, py))
                {
                    selectIndex = i;
                    return true;
                }
                posEnd += rc2.Width - 1;
            }


            return false;
        }

        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            RectangleF rc = rcBounds;
            float posEnd = 105;

            for (int i = 0; i < sortItems.Count; i++)
            {
                RectangleF rc2 = rc;
                rc2.X += posEnd;
                rc2.Width = sortItems[i].width;
                rc2.Height = 20;
                rc2.Y = rc.Y + rc.Height - 20;

                if (rc2.Contains(px, py))
                {
                    // The release must land on the same column that was pressed. A release
                    // anywhere else only clears selectIndex.
                    if (selectIndex == i)
                    {
                        // Clicking the current sort column flips its direction. Clicking another
                        // column makes it current and keeps that column's stored direction.
                        if (sortIndex == i)
                        {
                            if (sortItems[i].method == SortMethod.ascending)
                                sortItems[i].method = SortMethod.descending;
                            else
                                sortItems[i].method = SortMethod.ascending;
                        }
                        else
                        {
                            sortIndex = i;
                        }
                        Report.Sort(true);
                        // Asks the cursor to repaint so the new highlight and sort mark show.
                        cursor.NeedInvalidate = true;
                    }
                    selectIndex = -1;
                    return true;
                }
                posEnd += rc2.Width - 1;
            }
            selectIndex = -1;
            return false;
        }
    }
}
