/*
 * Feeds one report from several IDataReader sources, each wrapped in a UBDataReader. Each wrapper
 * reads rows in batches and passes every row to its ReadData callback. Read primes every source
 * with FirstRead, which moves to the first row, builds that source's name-to-ordinal map and hands
 * the row to the callback, and then fetches a first batch from each. Later, the report's
 * ReadRecord asks every source not yet done for another batch; scrolling past the loaded rows
 * triggers it, as in the single-source report. The report's ReadDone is true only after a call in
 * which every source was already done beforehand.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing.Drawing2D;
using System.Drawing.Design;


using Dapper;

namespace NorlaDor.Control
{
    public class UBDataReader
    {
        public int source;
        /// <summary>
        /// ReadData handles the current row and returns whether it counts toward the batch.
        /// ReadDataDone runs once, when a batch finds no counted rows and the reader is closed.
        /// </summary>
        public ReadDataFunc ReadData;
        public ReadDataDoneFunc ReadDataDone;


        public object minObject;
        public object maxObject;
        public IDataReader DBReader { get; set; }
        public int ReadCount { get; set; }
        public bool ReadDone { get; set; }
        /// <summary>
        /// Case-insensitive lookup on the current row. An unknown name or database null gives an
        /// empty string, dates are formatted as yyyy-MM-dd, Int16 and Int32 values become integer
        /// text, and other types go through Convert.ToString.
        /// </summary>
        public string GetFieldValue(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return "";
            int i = -1;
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
        /// DateTime.MinValue is returned for an empty name, an unknown field or a database null, so
        /// callers cannot tell these apart from a stored MinValue.
        /// </summary>
        public DateTime GetFieldDateTime(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                return DateTime.MinValue;
            }
            int i = -1;
            if (fieldInfo.TryGetValue(fieldName.ToUpper(), out i))
            {
                if (i == -1)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    if (DBReader.IsDBNull(i)) return DateTime.MinValue;
                    return DBReader.GetDateTime(i);
                }
            }
            return DateTime.MinValue;
        }
        /// <summary>
        /// Filled only by FirstRead. ReadRecord never builds it, so lookups find nothing until
        /// FirstRead has seen a row.
        /// </summary>
        public Dictionary<string, int> fieldInfo = new Dictionary<string, int>();
        public List<object> Objects = new List<object>();
        /// <summary>
        /// Handles the first row outside any batch, so its ReadData result does not count toward
        /// ReadCount. If the reader has no rows it returns at once, leaving the map empty.
        /// </summary>
        public void FirstRead()
        {
            if (!DBReader.Read())
            {
                return;
            }
            if (fieldInfo.Count == 0)
            {
                for (int i = 0; i < DBReader.FieldCount; i++)
                {
                    string name = DBReader.GetName(i).ToUpper();
                    if (!fieldInfo.ContainsKey(name)) fieldInfo.Add(name, i);
                }
            }
            if (ReadData != null)
            {
                ReadData(this);
            }
        }
        public void ReadRecord()
        {
            // A closed reader means this source has finished or has failed.
            if (DBReader.IsClosed)
            {
                return;
            }

            int readCount = 0;
            try
            {
                while (DBReader.Read())
                {
                    if (ReadData != null)
                    {
                        if (ReadData(this))
                        {
                            readCount++;
                        }
                    }
                    else
                    {
                        // Without a callback every row counts, so a batch is simply ReadCount
                        // rows.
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
                DBReader.Close();
            }

            // No counted rows marks the source done, closes it and notifies ReadDataDone. A last
            // partial batch is therefore only detected on the following call.
            if (readCount == 0)
            {
                ReadDone = true;
                DBReader.Close();

                if (ReadDataDone != null) ReadDataDone();
            }
        }
    }
    public class UBCtrlMultiDBReport : UBCtrlReport
    {
        protected float DataHeight;

        public UBCtrlMultiDBReport()
        {
            // Read copies this batch size into every source, so sources added later keep their own
            // value until the next Read.
            ReadCount = 5000;
            ReadDone = false;
        }

        public List<UBDataReader> Reader { get; set; }

        /// <summary>
        /// Each source's map is cleared before FirstRead so it is rebuilt from that reader's
        /// current columns.
        /// </summary>
        public void Read()
        {
            if (Reader == null)
            {
                return;
            }

            ReadDone = false;
            for (int i = 0; i < Reader.Count; i++)
            {
                Reader[i].ReadCount = ReadCount;
                Reader[i].fieldInfo.Clear();
                Reader[i].FirstRead();
            }

            ReadRecord();
            RefreshLayout();
        }

        public int ReadCount { get; set; }
        public bool ReadDone { get; set; }

        protected void ReadRecord()
        {
            if (Reader == null)
            {
                return;
            }

            // Starts out as done and is cleared as soon as any source still had rows to try.
            ReadDone = true;
            for (int i = 0; i < Reader.Count; i++)
            {
                if (!Reader[i].ReadDone)
                {
                    Reader[i].ReadRecord();
                    ReadDone = false;
                }
            }
        }

        /// <summary>
        /// Same layout as the single-source report: sort header and header space, a 12-pixel
        /// vertical bar, full-width items and a stretched single column, then the scroll range.
        /// </summary>
        protected override void RefreshLayout()
        {
            float py = 0.0f;

            sortHeader.SetBounds(0, py, width, SortControlHeight);
            if (ShowSortControl && items.Count > 1)
            {
                py += SortControlHeight;
            }

            header.SetBounds(0, 0, width, header.height);
            if (ShowHeader)
            {
                py += HeaderHeight;
            }

            scrollBar.SetBounds(width - 13, py, 12, height - py);

            DataHeight = items.Count * ItemHeight;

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
        /// The range is one row more than the items plus itemOffset, and it grows by 12 with a
        /// shortened bar when the horizontal bar shows.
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
        /// Pulls another batch from every unfinished source once the visible bottom passes
        /// DataHeight.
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

            // Any other release also checks whether more rows are needed before the base class
            // handles it.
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
