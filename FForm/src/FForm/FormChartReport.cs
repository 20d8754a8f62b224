/*
 * Builds and holds the list of chart rows for the current patient, filtering outpatient records
 * and inpatient master records by view mode and search text. ConstructReport clears the list,
 * creates one row item per accepted record, sorts the items by descending Indate and lays them
 * out. Setting ViewMode or calling Search triggers it. The IsSearch helpers test one record's
 * diagnoses, non-lab treatments, lab treatments or opinion text against SearchText.
 */
namespace FForm
{
    using System;
    using NorlaDor.Control;
    using NorlaDor.Ysr.Model;
    using System.Collections.Concurrent;
    using NorlaDor.Ysr;
    using System.Data.Odbc;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;


    public class FormChartReport : UBCtrlReport
    {
        /// <summary>
        /// This backing field is read by ConstructReport. Assigning it directly does not rebuild
        /// the report, unlike the ViewMode setter.
        /// </summary>
        protected ChartViewMode viewMode;

        #region FormChartReport Properties

        public NorlaDor.Ysr.Model.FormModel Model { get; set; }
        public bool ShowSymptom { get; set; }
        public bool ShowDiagosis { get; set; }
        public bool ShowTreatment { get; set; }
        public bool ShowOpinion { get; set; }
        public bool ShowStudy { get; set; }

        /// <summary>
        /// The search text and the items-only flag are read at rebuild time and copied into each
        /// row item.
        /// </summary>
        public string SearchText { get; set; }
        public bool OnlySearchItem { get; set; }
        public ChartViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                // Every assignment rebuilds the report, even when the value is unchanged.
                viewMode = value;
                ConstructReport(Cursor);
            }
        }

        #endregion

        public FormChartReport()
            : base()
        {
            ShowHeader = false;
            viewMode = ChartViewMode.Overall;
            // The default row height equals the fixed height of diagnosis rows.
            ItemHeight = 34;
            ShowToolTip = true;
        }

        protected bool IsSearchDiagnosis(UBPatientRecordData _data)
        {
            // A null or empty search text matches every record.
            if (String.IsNullOrEmpty(SearchText))
                return true;

            for (int i = 0; i < _data.Disease.Count; i++)
            {
                // Matching is a case-sensitive substring test on either the Korean or the English
                // name. The first matching diagnosis ends the loop.
                if (_data.Disease[i].kname.IndexOf(SearchText) != -1 || _data.Disease[i].ename.IndexOf(SearchText) != -1)
                    return true;
            }
            return false;
        }
        protected bool IsSearchTreatment(UBPatientRecordData _data)
        {
            if (String.IsNullOrEmpty(SearchText))
                return true;

            for (int i = 0; i < _data.Treatment.Count; i++)
            {
                // Only treatments not flagged as lab count here; IsSearchLab checks the other set.
                if (_data.Treatment[i].IsLab == false)
                {
                    if (_data.Treatment[i].kname.IndexOf(SearchText) != -1)
                        return true;
                }
            }
            return false;
        }

        protected bool IsSearchLab(UBPatientRecordData _data)
        {
            if (String.IsNullOrEmpty(SearchText))
                return true;

            for (int i = 0; i < _data.Treatment.Count; i++)
            {
                if (_data.Treatment[i].IsLab == true)
                {
                    if (_data.Treatment[i].kname.IndexOf(SearchText) != -1)
                        return true;
                }
            }
            return false;
        }

        protected bool IsSearchOpinion(UBPatientRecordData _data)
        {
            if (String.IsNullOrEmpty(SearchText))
                return true;

            // An opinion matches when the search text occurs anywhere in the record's opinion
            // text.
            if (_data.shut.IndexOf(SearchText) != -1)
                return true;

            return false;
        }

        public void ConstructReport(UBCursor cursor)
        {
            // Clear runs before the task starts, so the list is empty before any row is added.
            Clear();

            // The filtering runs on a thread-pool task, but t.Wait blocks the caller until it
            // finishes. The report is therefore complete when ConstructReport returns.
            System.Threading.Tasks.Task t = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                for (int i = 0; i < Model.Record.OutRecord.Count; i++)
                {
                    bool bAdd = true;
                    switch (viewMode)
                    {
                        case ChartViewMode.Overall:
                            // In Overall mode, with no search text, every record is added. With
                            // search text, a record is added if any of the five category checks
                            // matches.
                            if (string.IsNullOrEmpty(SearchText) == false)
                            {
                                if (Model.Record.OutRecord[i].CheckSearchSymptom(SearchText) == false &&
                                    Model.Record.OutRecord[i].CheckSearchDiagnosis(SearchText) == false &&
                                    Model.Record.OutRecord[i].CheckSearchOpinion(SearchText) == false &&
                                    Model.Record.OutRecord[i].CheckSearchTreatment(SearchText) == false &&
                                    Model.Record.OutRecord[i].CheckSearchLab(SearchText) == false)
                                    bAdd = false;
                            }
                            break;
                        case ChartViewMode.Symptom:
                            // The single-category modes keep a record only when that record's
                            // check for the category accepts SearchText.
                            if (Model.Record.OutRecord[i].CheckSearchSymptom(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Disease:
                            if (Model.Record.OutRecord[i].CheckSearchDiagnosis(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Opinion:
                            if (Model.Record.OutRecord[i].CheckSearchOpinion(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Treatment:
                            if (Model.Record.OutRecord[i].CheckSearchTreatment(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Lab:
                            if (Model.Record.OutRecord[i].CheckSearchLab(SearchText) == false)
                                bAdd = false;
                            break;
                    }
                    if (bAdd == true)
                    {
                            // Each row gets the model, the record, the cursor and the search
                            // settings before ConstructData builds its contents for the current
                            // mode.
                            FormChartReportItem item = new FormChartReportItem();
                            item.Model = Model;
                            item.Data = Model.Record.OutRecord[i];
                            item.Cursor = Cursor;
                            item.OnlySearchItem = OnlySearchItem;
                            item.SearchText = SearchText;
                            item.ConstructData(viewMode);
                            AddRecord(item);
                    }

                }
                
                // Inpatient stays are added after the outpatient records and filtered the same
                // way. The master's masterData becomes the row data, and the master itself is
                // attached.
                for (int m = 0; m < Model.Record.InRecordMaster.Count; m++)
                {
                    bool bAdd = true;
                    switch (viewMode)
                    {
                        case ChartViewMode.Overall:
                            if (string.IsNullOrEmpty(SearchText) == false)
                            {
                                if (Model.Record.InRecordMaster[m].CheckSearchSymptom(SearchText) == false &&
                                    Model.Record.InRecordMaster[m].CheckSearchDiagnosis(SearchText) == false &&
                                    Model.Record.InRecordMaster[m].CheckSearchOpinion(SearchText) == false &&
                                    Model.Record.InRecordMaster[m].CheckSearchTreatment(SearchText) == false &&
                                    Model.Record.InRecordMaster[m].CheckSearchLab(SearchText) == false)
                                    bAdd = false;
                            }
                            break;
                        case ChartViewMode.Symptom:
                            if (Model.Record.InRecordMaster[m].CheckSearchSymptom(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Disease:
                            if (Model.Record.InRecordMaster[m].CheckSearchDiagnosis(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Opinion:
                            if (Model.Record.InRecordMaster[m].CheckSearchOpinion(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Treatment:
                            if (Model.Record.InRecordMaster[m].CheckSearchTreatment(SearchText) == false)
                                bAdd = false;
                            break;
                        case ChartViewMode.Lab:
                            if (Model.Record.InRecordMaster[m].CheckSearchLab(SearchText) == false)
                                bAdd = false;
                            break;
                    }
                    if (bAdd == true)
                    {
                        FormChartReportItemInPatient item2 = new FormChartReportItemInPatient();
                        item2.Model = Model;
                        item2.Data = Model.Record.InRecordMaster[m].masterData;
                        item2.Master = Model.Record.InRecordMaster[m];
                        item2.Cursor = Cursor;
                        item2.OnlySearchItem = OnlySearchItem;
                        item2.SearchText = SearchText;
                        item2.ConstructData(viewMode);
                        AddRecord(item2);
                    }

                }
                // The comparer compares b before a, which gives descending Indate order. It casts
                // every item to FormChartReportItem, so each item added above must be of that
                // type.
                items.Sort((UBCtrlReportItem a, UBCtrlReportItem b) =>
                {
                    return ((FormChartReportItem)b).Indate.CompareTo(((FormChartReportItem)a).Indate);
                });

            });

            t.Wait();
            // Layout runs only after the wait, so row positions cover the complete, sorted list.
            RefreshLayout();
        }

        public override void Search()
        {
            ConstructReport(Cursor);
            // After the rebuild, the cursor's key control is cleared.
            Cursor.KeyControl = null;
        }
    }
}
