/*
 * Fills a report from an IDataReader in batches. Read starts a load, and more batches are pulled
 * when the user scrolls past the loaded rows. ReadRecord advances the reader, builds a
 * case-insensitive name-to-ordinal map on the first row, and calls OnReadData for each row.
 * Subclasses override OnReadData to handle the current row, often reading columns through
 * GetFieldValue. A batch stops after ReadCount rows accepted by OnReadData. A batch that accepts
 * none sets ReadDone and closes the reader. DataHeight, the height of loaded rows, is what the
 * scroll handlers compare against.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Data;

namespace NorlaDor.Control
{
    public class UBCtrlDBReport : UBCtrlReport
    {
        /// <summary>
        /// The height of the loaded items, set by RefreshLayout as item count times ItemHeight.
        /// </summary>
        protected float DataHeight;
        /// <summary>
        /// Maps upper-cased column names to ordinals. With duplicate names, the first ordinal is
        /// kept.
        /// </summary>
        protected Dictionary<string, int> fieldInfo = new Dictionary<string, int>();

        public UBCtrlDBReport()
        {
            DynamicColumns = false;

            ReadCount = 500;
            ReadDone = false;
        }

        public IDataReader DBReader { get; set; }

        /// <summary>
        /// Clearing fieldInfo makes the next row rebuild the map from the reader's current columns.
        /// The reader is not rewound, so reading continues from wherever it stands.
        /// </summary>
        public void Read()
        {
            if (DBReader == null)
            {
                return;
            }

            fieldInfo.Clear();

            ReadDone = false;
            ReadRecord();
            RefreshLayout();
        }

        public bool DynamicColumns { get; set; }
        public int ReadCount { get; set; }
        public bool ReadDone { get; set; }

        /// <summary>
        /// One call reads at most one batch. Repeated calls continue from the reader's current
        /// position.
        /// </summary>
        protected void ReadRecord()
        {
            if (DBReader == null || DBReader.IsClosed)
            {
                return;
            }

            int readCount = 0;
            try
            {
                while (DBReader.Read())
                {
                    // With DynamicColumns, an empty header gets one 100-wide column per field,
                    // named after the field, when the first row arrives.
                    if (this.DynamicColumns)
                    {
                        if (this.Header.Columns.Count == 0)
                        {
                            for (int i = 0; i < DBReader.FieldCount; i++)
                            {
                                this.AddColumn(i, this.DBReader.GetName(i), 100);
                            }
                        }
                    }

                    if (fieldInfo.Count == 0)
                    {
                        for (int i = 0; i < DBReader.FieldCount; i++)
                        {
                            string name = DBReader.GetName(i).ToUpper();
                            if (!fieldInfo.ContainsKey(name)) fieldInfo.Add(name, i);
                        }
                    }

                    // Only accepted rows count. With ReadCount 500 and some rows rejected, more
                    // than 500 rows may be read to fill the batch.
                    if (OnReadData())
                    {
                        readCount++;
                    }

                    if (readCount >= ReadCount)
                    {
                        break;
                    }
                }

            }
            catch
            {
                // Any error while reading closes the reader. Later calls then stop at the IsClosed
                // check.
                DBReader.Close();
            }

            // A final partial batch, say 120 rows, does not set ReadDone. It is set by the next
            // call, which finds no rows and closes the reader.
            if (readCount == 0)
            {
                ReadDone = true;
                DBReader.Close();
            }
        }

        virtual protected bool OnReadData()
        {
            return true;
        }

        /// <summary>
        /// Field names are matched ignoring case. Unknown names and database nulls give an empty
        /// string; dates are formatted as yyyy-MM-dd. Other field types are converted to text.
        /// </summary>
        protected string GetFieldValue(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return "";
            int i = -1;
            // Values come from the row the reader currently sits on, so this lookup is meaningful
            // while a row is being handled, as in OnReadData.
            if (fieldInfo.TryGetValue(fieldName.ToUpper(), out i))
            {
                if (i == -1)
                {
                    return "";
                }
                else
                {
                    Type t = DBReader.GetFieldType(i);
                    if (t == typeof(DateTime))
                    {
                        if (DBReader.IsDBNull(i)) return "";
                        return DBReader.GetDateTime(i).ToString("yyyy-MM-dd");
                    }
                    else if (t == typeof(Int16))
                    {
                        if (DBReader.IsDBNull(i)) return "";
                        return DBReader.GetInt16(i).ToString();
                    }
                    else if (t == typeof(Int32))
                    {
                        if (DBReader.IsDBNull(i)) return "";
                        return DBReader.GetInt32(i).ToString();
                    }
                    else
                    {
                        if (DBReader.IsDBNull(i)) return "";
                        return Convert.ToString(DBReader.GetValue(i));
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same lookup as GetFieldValue, but it calls GetDateTime directly without checking the
        /// field type.
        /// </summary>
        protected string GetFieldDateTimeString(string fieldName)
        {
            if(string.IsNullOrEmpty(fieldName)) return "";
            int i = -1;
            if (fieldInfo.TryGetValue(fieldName.ToUpper(), out i))
            {
                if (i == -1)
                {
                    return "";
                }
                else
                {
                    if (DBReader.IsDBNull(i)) return "";
                    return DBReader.GetDateTime(i).ToString("yyyy-MM-dd");
                }
            }
            return "";
        }

        protected override void RefreshLayout()
        {
            float py = 0.0f;

            sortHeader.SetBounds(0, py, width, SortControlHeight);
            // Space for the sort header is reserved only when it is shown and there is more than
            // one item.
            if (ShowSortControl && items.Count > 1)
            {
                py += SortControlHeight;
            }

            header.SetBounds(0, 0, width, header.height);
            if (ShowHeader)
            {
                py += HeaderHeight;
            }

            // The vertical bar is 12 pixels wide, 13 pixels in from the right, and runs from below
            // the reserved strip to the bottom.
            scrollBar.SetBounds(width - 13, py, 12, height - py);

            DataHeight = items.Count * ItemHeight;

            // A single header column is stretched to the full control width.
            if (header.Columns.Count == 1)
            {
                header.Columns[0].width = width;
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].SetBounds(0, 0, width, ItemHeight);
            }

            RecalcScroll();
        }
        /// <summary>
        /// The range covers one row more than the items plus itemOffset. For example, 50 rows of 20
        /// pixels with no offset give 1020.
        /// </summary>
        protected override void RecalcScroll()
        {
            float dataHeight = 0;

            dataHeight = ItemHeight * (items.Count + 1) + itemOffset;

            scrollBar.SetRange(0, dataHeight);
            if (dataHeight < (-topPos))
            {
                topPos = 0;
            }
            scrollBar.Pos = -topPos;
            topPos = -(scrollBar.Pos);

            CalcHeaderWidthScroll();
            // When the horizontal bar shows, the vertical bar is shortened by its 12 pixels, and
            // the range grows by 12 so the last row can still be reached.
            if (hscrollBar.Visible)
            {
                scrollBar.SetBounds(scrollBar.Bounds.X, scrollBar.Bounds.Y, scrollBar.Bounds.Width, scrollBar.Bounds.Height - 12);
                scrollBar.SetRange(0, dataHeight + 12);
                if (dataHeight < (-topPos))
                {
                    topPos = 0;
                }
                scrollBar.Pos = -topPos;
                topPos = -(scrollBar.Pos);
            }
        }
        /// <summary>
        /// After scrolling, if the visible bottom (bar position plus height) passes DataHeight, the
        /// next batch is read and laid out. For example, with 500 rows of 20 pixels and a height of
        /// 400, any position beyond 9600 triggers it.
        /// </summary>
        protected override void _MouseWheel(int delta, UBCursor cursor)
        {
            if (cursor.MouseWheelControl == this)
            {
                topPos += delta;
                scrollBar.Pos = -topPos;
                topPos = -(scrollBar.Pos);
                cursor.NeedInvalidate = true;

                if ((scrollBar.Pos + height) > DataHeight)
                {
                    ReadRecord();
                    RefreshLayout();
                    OnAfterRead();
                }
            }
        }
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            // The mouse-down flag is cleared before anything else, whichever path handles the
            // release.
            bMouseDown = false;
            if (scrollBar.LButtonUp(px - this.x, py - this.y, cursor))
            {
                topPos = -(scrollBar.Pos);
                cursor.NeedInvalidate = true;

                if ((scrollBar.Pos + height) > DataHeight)
                {
                    ReadRecord();
                    RefreshLayout();
                    OnAfterRead();
                }

                return true;
            }

            // Even a release away from the scroll bar checks whether more rows are needed, before
            // the base class handles the release.
            if ((scrollBar.Pos + height) > DataHeight)
            {
                ReadRecord();
                RefreshLayout();
                OnAfterRead();
            }

            return base._LButtonUp(px, py, cursor);
        }
        /// <summary>
        /// Hook called after each batch loaded by scrolling or a button release. Read does not call
        /// it.
        /// </summary>
        virtual protected void OnAfterRead()
        {
        }
    }
}
