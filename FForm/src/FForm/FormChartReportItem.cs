/*
 * Holds the chart rows for one patient visit record and handles their layout, hover and double
 * click. ConstructData rebuilds the rows for a view mode: a caption, then symptom, disease,
 * treatment and opinion rows as the mode and search settings allow. Each row is added through
 * AddChartItem, which wires in shared state and returns the row's height, and these heights are
 * summed into this item's height. If treatments are not yet loaded, the first _Render loads them
 * and re-lays out instead of drawing. Mouse moves pick the hovered row, and rendering highlights
 * it and records the state the tooltip properties read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormChartReportItem : UBCtrlReportItem
    {
        /// <summary>
        /// Rows in display order; RefreshLayout stacks them top to bottom in this order.
        /// </summary>
        public List<FormChartItem> chartItems = new List<FormChartItem>();
        /// <summary>
        /// The row under the mouse. _MouseMove sets it, and _Render clears it whenever the report's
        /// hover item is some other item.
        /// </summary>
        protected FormChartItem selectItem = null;

        protected ChartViewMode chartViewMode;
        public FormChartReportItem()
        {
        }

        public FormModel Model { get; set; }
        public UBPatientRecordData Data { get; set; }

        public String SearchText { get; set; }
        public bool OnlySearchItem { get; set; }

        protected bool bSymtom
        {
            get { return Data.HasSymptom; }
        }

        protected bool bDiagnosis
        {
            get { return Data.HasDiagnosis; }
        }

        public virtual String Indate
        {
            get { return Data.Indate; }
        }

        public FormChartItem SelectItem
        {
            get { return selectItem; }
        }

        /// <summary>
        /// When treatments are not loaded, this paint loads them and, for modes that show
        /// treatments, appends their rows to the end of the list. It then re-lays out, refreshes
        /// the report, invalidates the window and returns without drawing, so the next paint draws
        /// the rows.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            float h = 0;

            if (!Data.TreatmentLoaded)
            {
                Model.Record.LoadTreatment(Data, false);

                if (chartViewMode == ChartViewMode.Overall || chartViewMode == ChartViewMode.Treatment || chartViewMode == ChartViewMode.Lab)
                {
                    ConstructTreatItem(Data);
                }
                RefreshLayout();
                Report.Refresh();
                cursor.Wnd.Invalidate();
                return;
            }

            if (Report.OverItem != this)
            {
                selectItem = null;
            }

            RenderRecord(g, ref h, left, top, cursor);
        }

        /// <summary>
        /// Hover state for the tooltip, recomputed by each RenderRecord: whether the hovered row's
        /// name overflows, and that row's top in layout units.
        /// </summary>
        protected bool isItemWidthOver = false;
        protected float overItemTop = 0;

        /// <summary>
        /// The hovered row is filled with the report's hover colour before the row itself is drawn,
        /// so the highlight sits under its text.
        /// </summary>
        public virtual void RenderRecord(Graphics g, ref float y, float left, float top, UBCursor cursor)
        {
            isItemWidthOver = false;
            overItemTop = 0;

            for (int i = 0; i < chartItems.Count; i++)
            {
                if (chartItems[i] == selectItem)
                {
                    RectangleF rcOver = ConvertToScreen(chartItems[i].Bounds, left, top, cursor.ZoomFactor);
                    SolidBrush brOver = new SolidBrush(Report.ItemOverColor);
                    g.FillRectangle(brOver, rcOver.X, rcOver.Y, rcOver.Width, rcOver.Height);

                    overItemTop = chartItems[i].Bounds.Y;
                    isItemWidthOver = chartItems[i].CheckItemWidthOver(g, rcOver);
                }

                chartItems[i].Render(g, left, top, cursor);
            }
        }

        /// <summary>
        /// Hit-tests in this item's own coordinates by subtracting the item's x and y. The loop
        /// does not stop at the first hit, so if rows overlap the last matching row wins. With no
        /// hit, the selection stays null.
        /// </summary>
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            selectItem = null;
            for (int i = 0; i < chartItems.Count; i++)
            {
                if (chartItems[i].Contains(px - x, py - y))
                {
                    selectItem = chartItems[i];
                }
            }
            return base._MouseMove(px, py, cursor);
        }

        /// <summary>
        /// A double click on a hovered row clears the cursor's keyboard control, runs the row's
        /// Mapping and consumes the click. With no hovered row, the click is left unhandled.
        /// </summary>
        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            if (selectItem != null)
            {
                cursor.KeyControl = null;
                selectItem.Mapping();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives the row the record it shows: the _data argument when one is passed (as for
        /// per-child rows), otherwise this item's Data. It also passes the model, cursor, search
        /// text and a back reference, then appends the row and returns its height from CalcBounds.
        /// </summary>
        protected float AddChartItem(FormChartItem item, UBPatientRecordData _data = null)
        {
            if (_data != null)
            {
                item.Data = _data;
            }
            else
            {
                item.Data = Data;
            }
            item.Model = Model;
            item.Cursor = Cursor;
            item.SearchText = SearchText;
            item.ChartItem = this;
            chartItems.Add(item);

            return item.CalcBounds();
        }

        /// <summary>
        /// Returns true, meaning no symptom row, when the symptom text is null, empty or only
        /// whitespace. It also returns true when a search text is set and the symptom does not
        /// contain it, whether or not OnlySearchItem is set.
        /// </summary>
        protected bool IsPhenomEmpty(UBPatientRecordData _data)
        {
            if (!String.IsNullOrEmpty(_data.phenom))
            {
                //문자열검색일 경우에 증상에 검색어 포함여부 체크
                if (!String.IsNullOrEmpty(SearchText))
                {
                    if (_data.phenom.IndexOf(SearchText) == -1)
                    {
                        return true;
                    }
                }

                String str = _data.phenom.Trim();
                str.Replace("\r", "");
                str.Replace("\n", "");
                if (String.IsNullOrEmpty(str) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Data is cast to UBPatientOutData, so any other record type throws here. Clearing the
        /// list first makes repeated calls rebuild the rows rather than add to them.
        /// </summary>
        public virtual void ConstructData(ChartViewMode viewMode)
        {
            chartViewMode = viewMode;
            float h = 0;

            UBPatientOutData _data = (UBPatientOutData)Data;

            UBUserInfoData user = Model.Users.FindUser(_data.doctoruid);
            if (user != null)
            {
                Data.DoctorName = user.uname;
            }

            chartItems.Clear();

            h += AddChartItem(new FormChartItemCaption());

            if (IsPhenomEmpty(Data) == false)
            {
                if (viewMode == ChartViewMode.Overall || viewMode == ChartViewMode.Symptom)
                {
                    h += AddChartItem(new FormChartItemSymptom());
                }
            }



            if ((viewMode == ChartViewMode.Overall) || (viewMode == ChartViewMode.Disease))
            {
                h += ConstructChartItem(Data);
            }

            // Only treatments that are already loaded are added here; otherwise _Render loads them
            // on the first paint.
            if ((viewMode == ChartViewMode.Overall) || (viewMode == ChartViewMode.Treatment) || (viewMode == ChartViewMode.Lab))
            {
                if (Data.TreatmentLoaded)
                {
                    h += ConstructTreatItem(Data);
                }
            }

            if (Data.HasOpinion)
            {
                if (viewMode == ChartViewMode.Overall || viewMode == ChartViewMode.Opinion)
                {
                    
                    bool bAdd = true;
                    // With OnlySearchItem set, the opinion row is kept only if the record's
                    // opinion matches the search text.
                    if (OnlySearchItem)
                    {
                        bAdd = Data.CheckSearchOpinion(SearchText);
                    }

                    if (bAdd)
                    {
                        h += AddChartItem(new FormChartItemOpinion());
                    }
                }
            }

            // Only the total height is set here; row positions are assigned by RefreshLayout.
            rcBounds.Height = h;
        }

        /// <summary>
        /// With OnlySearchItem set, diseases whose Search returns false for the search text are
        /// skipped; otherwise every disease gets a row.
        /// </summary>
        protected float AddDiseases(UBPatientRecordData _data)
        {
            float h = 0;
            if (_data.Disease.Count > 0)
            {
                for (int i = 0; i < _data.Disease.Count; i++)
                {
                    bool bAdd = true;

                    if ((OnlySearchItem) && (_data.Disease[i].Search(SearchText) == false))
                    {
                        bAdd = false;
                    }

                    if (bAdd)
                    {
                        FormChartItemDisease item = new FormChartItemDisease();
                        item.Disease = _data.Disease[i];
                        h += AddChartItem(item);
                    }
                }
            }

            return h;
        }

        /// <summary>
        /// Diseases are loaded on demand before their rows are built.
        /// </summary>
        protected float ConstructChartItem(UBPatientRecordData _data)
        {
            float h = 0;

            if (_data.DiseaseLoaded == false)
            {
                Model.Record.LoadDisease(_data, false);
            }

            h += AddDiseases(_data);

            return h;
        }

        /// <summary>
        /// Loads treatments if needed, then filters them by view mode. Lab keeps only lab
        /// treatments, Treatment keeps only non-lab ones, and Overall keeps all of them. In each of
        /// these modes, OnlySearchItem further keeps only treatments that match the search text.
        /// </summary>
        protected float ConstructTreatItem(UBPatientRecordData _data)
        {
            float h = 0;

            if (_data.TreatmentLoaded == false)
            {
                Model.Record.LoadTreatment(_data, false);
            }

            if (_data.Treatment.Count > 0)
            {
                for (int i = 0; i < _data.Treatment.Count; i++)
                {
                    bool bAdd = true;
                    
                    switch (chartViewMode)
                    {
                        case ChartViewMode.Overall:
                            if (OnlySearchItem)
                            {
                                bAdd = _data.Treatment[i].Search(SearchText);
                            }
                            break;
                        case ChartViewMode.Lab:
                            if (_data.Treatment[i].IsLab)
                            {
                                if (OnlySearchItem)
                                {
                                    bAdd = _data.Treatment[i].Search(SearchText);
                                }
                            }
                            else
                            {
                                bAdd = false;
                            }

                            break;
                        case ChartViewMode.Treatment:
                            if (!_data.Treatment[i].IsLab)
                            {
                                if (OnlySearchItem)
                                {
                                    bAdd = _data.Treatment[i].Search(SearchText);
                                }
                            }
                            else
                            {
                                bAdd = false;
                            }
                            break;
                    }
                    if (bAdd)
                    {
                        FormChartItemTreatment item = new FormChartItemTreatment();
                        item.Treatment = _data.Treatment[i];
                        h += AddChartItem(item);
                    }
                }
            }
            return h;
        }

        /// <summary>
        /// Restacks the rows from the top at full width and zero height, so each row's CalcBounds
        /// sets its own height and returns the step to the next row. For example, two treatment
        /// rows and then a lab row get tops 0, 34 and 68, for a total height of 98.
        /// </summary>
        protected override void RefreshLayout()
        {
            float h = 0;
            for (int i = 0; i < chartItems.Count; i++)
            {
                chartItems[i].SetBounds(0, h, width, 0);
                h += chartItems[i].CalcBounds();
            }

            rcBounds.Height = h;
        }

        /// <summary>
        /// Returns the hovered row's text, or the visit date when no row is hovered.
        /// </summary>
        public override string ToString()
        {
            if (selectItem != null)
            {
                return selectItem.ToString();
            }

            return Data.Indate;
        }

        public override bool IsShowToolTip
        {
            get
            {
                return isItemWidthOver;
            }
        }

        /// <summary>
        /// The tooltip is placed at the right edge of the item, at the hovered row's top as
        /// recorded by RenderRecord.
        /// </summary>
        public override float ToolTipX
        {
            get
            {
                return width;
            }
        }

        public override float ToolTipY
        {
            get
            {
                return overItemTop;
            }            
        }
    }
}
