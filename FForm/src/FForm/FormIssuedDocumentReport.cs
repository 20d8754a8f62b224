/*
 * Lists issued documents in a sortable report. Setting Model builds the columns, Search fetches
 * results, and Sort orders them by whichever of five columns was last clicked. Search gets one
 * reader per result source from Model.History and attaches a row builder chosen by each reader's
 * source code: 0 for current records, 1 and 2 for two older layouts. Each builder turns a row into
 * a FormIssuedDocumentReportItem and adds it. OnReadDataDone merges items buffered in the readers
 * after the first. Clicking a sortable header flips its direction, resorts and stores the choice
 * in the config.
 */
namespace FForm;
using System;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;

public class FormIssuedDocumentReport : UBCtrlMultiDBReport
{
    /// <summary>
    /// Assigning sortHeader to header.SortHeader gives the header and the report one shared sort
    /// state, which the row builders and Sort read.
    /// </summary>
    public FormIssuedDocumentReport()
    {
        BorderColor = Color.FromArgb(180, 180, 180);

        ItemHeight = 30;
        ResizableHeader = true;

        ShowHeader = true;
        ShowSortControl = false;
        ShowSortItem = false;

        header.SortHeader = sortHeader;
        header.OnColumnClickEvent += Header_OnColumnClickEvent;
    }

    /// <summary>
    /// Maps the clicked column id to the sortIndex that Sort understands: 10 to 0 (time), 20 to 1
    /// (issued number), 30 to 2 (chart number), 40 to 3 (patient) and 80 to 4 (title). Each click
    /// flips the direction, resorts the current items and writes the sort to the config. Clicks on
    /// other columns are ignored.
    /// </summary>
    void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
    {
        switch (column.id)
        {
            case 10: // 일시
                {
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                }
            case 20: // 발급번호
                {
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                }
            case 30: // 차트번호
                {
                    sortHeader.sortIndex = 2;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                }
            case 40: // 수진자명
                {
                    sortHeader.sortIndex = 3;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                }
            case 80: // 서식명
                {
                    sortHeader.sortIndex = 4;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
                }
        }
    }

    protected FormModel model { get; set; }

    /// <summary>
    /// Rebuilds the columns. The column config stored under "IssuedDocument" goes to InitColumns
    /// first, then ten columns are added with ids 10 to 100, the ids DrawItem switches on. Only ids
    /// 10, 20, 30, 40 and 80, the ones the header click handler maps, get the true flag, and the
    /// date column is given a descending sort type.
    /// </summary>
    public FormModel Model
    {
        set
        {
            model = value;

            InitColumns(value.Config.GetColumnConfig("IssuedDocument"));

            AddConfigColumns(10, "발급일자", 100, true, UBReportColumnSortType.Descending);
            AddConfigColumns(20, "발급번호", 100, true);
            AddConfigColumns(30, "차트번호", 100, true);
            AddConfigColumns(40, "수진자명", 100, true);
            AddConfigColumns(50, "성별", 40);
            AddConfigColumns(60, "나이", 50);
            AddConfigColumns(70, "주민번호", 120);
            AddConfigColumns(80, "서식명", 300, true);
            AddConfigColumns(90, "발급자ID", 150);
            AddConfigColumns(100, "구서식", 40);

            EndColumns();
        }
        get
        {
            return model;
        }
    }

    /// <summary>
    /// Only stores the cursor; no query runs until Search is called.
    /// </summary>
    public override void Open(UBCursor cursor)
    {
        Cursor = cursor;
    }

    /// <summary>
    /// method is the search field index (0, 1 or 2) and the dates arrive as strings. Old rows are
    /// cleared first. A temporary empty-list message is shown while Read runs, and the previous
    /// message is restored afterwards.
    /// </summary>
    public void Search(int method, string search, string startDate, string endDate)
    {
        Clear();

        string oldText = NoDataString;
        NoDataString = "검색중입니다";

        Reader = Model.History.QueryHistorySearch(method, search, startDate, endDate);

        // A reader whose source is not 0, 1 or 2 gets no row builder. Only source-0 readers get
        // OnReadDataDone, which merges what the other readers buffered.
        for (int i = 0; i < Reader.Count; ++i)
        {
            if (Reader[i].source == 0)
            {
                Reader[i].ReadData = ReadDataNewRecord;
                Reader[i].ReadDataDone = OnReadDataDone;
            }
            else if (Reader[i].source == 1)
            {
                Reader[i].ReadData = ReadDataOldRecord;
            }
            else if (Reader[i].source == 2)
            {
                Reader[i].ReadData = ReadDataOldRecord2;
            }
        }

        // Resetting compareObject starts the date tracking in ReadDataNewRecord fresh for each
        // search.
        compareObject = null;

        Read();

        NoDataString = oldText;

        // Layout and order are refreshed after reading so the new rows are measured and sorted.
        RefreshLayout();
        Sort();
    }

    /// <summary>
    /// Reapplies the current sort after each read by the base report.
    /// </summary>
    protected override void OnAfterRead()
    {
        Sort();
    }

    /// <summary>
    /// While the date column is the sort key, ReadDataNewRecord keeps the oldest CreateDateTime
    /// seen here when descending, or the newest when ascending. Once the reader reports done, it is
    /// replaced with DateTime.MinValue or DateTime.MaxValue.
    /// </summary>
    protected object compareObject;
    /// <summary>
    /// Builds an item from a current-format row. Example, descending by date, with rows at times
    /// T3, T1, T2 read in that order (T3 latest): compareObject becomes T3, then T1, and stays T1;
    /// a call made once ReadDone is set turns it into DateTime.MinValue.
    /// </summary>
    protected bool ReadDataNewRecord(UBDataReader r)
    {
        FormIssuedDocumentReportItem item = new FormIssuedDocumentReportItem();

        UBDocRecordData data = new UBDocRecordData();
        data.IssuedDocumentsID = r.GetFieldValue("IssuedDocumentsID");
        data.documentID = r.GetFieldValue("DocumentID");
        data.IssuedDocumentNo = r.GetFieldValue("IssuedDocumentNo");
        data.userID = r.GetFieldValue("UserID");
        data.title = r.GetFieldValue("title");
        data.DocumentSavedPath = r.GetFieldValue("DocumentSavedPath");
        data.customerNumber = r.GetFieldValue("customerNumber");
        data.CreateDateTime = r.GetFieldDateTime("CreateDateTime");
        data.LastEditDateTime = r.GetFieldDateTime("LastEditDateTime");
        data.patient = r.GetFieldValue("patient");
        data.gender = r.GetFieldValue("gender");
        data.pregi = r.GetFieldValue("pregi");
        
        // On the Postgre database type, a non-empty pregi is passed through
        // FormModel.GetDecryptRegiNum. Otherwise it is kept as read.
        if(UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre && !String.IsNullOrEmpty(data.pregi))
        {
            data.pregi = FormModel.GetDecryptRegiNum(data.pregi);
        }

        data.birthDay = r.GetFieldValue("birthday");

        item.Data = data;

        if (sortHeader.sortIndex == 0)
        {
            switch (sortHeader.SortingMethod)
            {
                // 내림차순
                case UBCtrlReportSearcher.SortMethod.descending:
                    {
                        if (r.ReadDone)
                        {
                            compareObject = DateTime.MinValue;
                        }
                        else
                        {
                            if (compareObject != null)
                            {
                                if ((DateTime)compareObject > data.CreateDateTime)
                                {
                                    compareObject = data.CreateDateTime;
                                }
                            }
                            else
                            {
                                compareObject = data.CreateDateTime;
                            }
                        }
                    }
                    break;
                // 오름차순
                case UBCtrlReportSearcher.SortMethod.ascending:
                    {
                        if (r.ReadDone)
                        {
                            compareObject = DateTime.MaxValue;
                        }
                        else
                        {
                            if (compareObject != null)
                            {
                                if ((DateTime)compareObject < data.CreateDateTime)
                                {
                                    compareObject = data.CreateDateTime;
                                }
                            }
                            else
                            {
                                compareObject = data.CreateDateTime;
                            }
                        }
                    }
                    break;
            }
        }

        // Every row is added whatever the sort state; the tracking above only updates
        // compareObject.
        AddRecord(item);

        return true;
    }

    /// <summary>
    /// Builds an item from a source-1 row, with BRKDATE doubling as CreateDateTime. patient is set
    /// to an empty string, which makes DrawItem leave columns 30, 60 and 70 blank for these rows.
    /// </summary>
    protected bool ReadDataOldRecord(UBDataReader r)
    {
        FormIssuedDocumentReportItem item = new FormIssuedDocumentReportItem();

        UBDocOldRecordData data = new UBDocOldRecordData();
        data.tableName = r.GetFieldValue("TableName");
        data.title = r.GetFieldValue("title");
        data.jdsID = r.GetFieldValue("JDSID");
        data.brkDate = r.GetFieldDateTime("BRKDATE");

        data.CreateDateTime = data.brkDate;
        data.cno = r.GetFieldValue("CNO");
        data.gender = r.GetFieldValue("gender");
        data.patient = "";
        data.pregi = r.GetFieldValue("pregi");

        if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre && !String.IsNullOrEmpty(data.pregi))
        {
            data.pregi = FormModel.GetDecryptRegiNum(data.pregi);
        }

        data.IsPatientName = false;
        item.Data = data;

        // When the date column is the sort key and the direction is descending or ascending, the
        // reader's buffered Objects are cleared before the item is added. For any other sort key
        // the item is added directly.
        if (sortHeader.sortIndex == 0)
        {
            switch (sortHeader.SortingMethod)
            {
                // 내림차순
                case UBCtrlReportSearcher.SortMethod.descending:
                    r.Objects.Clear();
                    AddRecord(item);
                    break;
                // 오름차순
                case UBCtrlReportSearcher.SortMethod.ascending:
                    r.Objects.Clear();
                    AddRecord(item);
                    break;
            }
        }
        else
        {
            AddRecord(item);
        }

        return true;
    }

    /// <summary>
    /// Same flow as ReadDataOldRecord for source-2 rows. These carry a PATIENT value, so
    /// IsPatientName is true; no chart number, gender or pregi is read.
    /// </summary>
    protected bool ReadDataOldRecord2(UBDataReader r)
    {
        FormIssuedDocumentReportItem item = new FormIssuedDocumentReportItem();

        UBDocOldRecordData data = new UBDocOldRecordData();
        data.tableName = r.GetFieldValue("TableName");
        data.title = r.GetFieldValue("title");
        data.jdsID = r.GetFieldValue("JDSID");
        data.brkDate = r.GetFieldDateTime("BRKDATE");

        data.CreateDateTime = data.brkDate;
        data.patient = r.GetFieldValue("PATIENT");
        data.IsPatientName = true;

        item.Data = data;

        if (sortHeader.sortIndex == 0)
        {
            switch (sortHeader.SortingMethod)
            {
                // 내림차순
                case UBCtrlReportSearcher.SortMethod.descending:
                    r.Objects.Clear();
                    AddRecord(item);
                    break;
                // 오름차순
                case UBCtrlReportSearcher.SortMethod.ascending:
                    r.Objects.Clear();
                    AddRecord(item);
                    break;
            }
        }
        else
        {
            AddRecord(item);
        }

        return true;
    }

    /// <summary>
    /// Adds every item buffered in Objects of readers 1 onward, then clears each buffer so a later
    /// call cannot add them again. Reader 0's buffer is not touched. Layout and sort follow so the
    /// merged rows take their place.
    /// </summary>
    protected void OnReadDataDone()
    {
        for (int i = 1; i < Reader.Count; ++i)
        {
            for (int j = 0; j < Reader[i].Objects.Count; ++j)
            {
                AddRecord((FormIssuedDocumentReportItem)Reader[i].Objects[j]);
            }

            Reader[i].Objects.Clear();
        }

        RefreshLayout();
        Sort();
    }

    // <summary>
    // 화면에 출력될 항목들을 정렬한다
    // </summary>
    public override void Sort(bool bReload = true)
    {
        // Each case sorts items by one key; for descending order the operands are swapped instead
        // of negating the result. Index 0 orders by Data.LastTime. Index 4 uses string.Compare,
        // which places a null title before any text. Any other sortIndex leaves the order
        // unchanged.
        switch (sortHeader.sortIndex)
        {
            case 0: // 일시
                {
                    items.Sort((a, b) =>
                        {
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                            {
                                return ((FormIssuedDocumentReportItem)a).Data.LastTime.CompareTo(((FormIssuedDocumentReportItem)b).Data.LastTime);
                            }
                            else
                            {
                                return ((FormIssuedDocumentReportItem)b).Data.LastTime.CompareTo(((FormIssuedDocumentReportItem)a).Data.LastTime);
                            }
                        });
                    break;
                }
            case 1: // 발급번호
                {
                    items.Sort((a, b) =>
                        {
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                            {
                                return ((FormIssuedDocumentReportItem)a).Data.IssuedNumber.CompareTo(((FormIssuedDocumentReportItem)b).Data.IssuedNumber);
                            }
                            else
                            {
                                return ((FormIssuedDocumentReportItem)b).Data.IssuedNumber.CompareTo(((FormIssuedDocumentReportItem)a).Data.IssuedNumber);
                            }
                        });
                    break;
                }
            case 2: // 차트번호
                {
                    items.Sort((a, b) =>
                        {
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                            {
                                return ((FormIssuedDocumentReportItem)a).Data.ChartNo.CompareTo(((FormIssuedDocumentReportItem)b).Data.ChartNo);
                            }
                            else
                            {
                                return ((FormIssuedDocumentReportItem)b).Data.ChartNo.CompareTo(((FormIssuedDocumentReportItem)a).Data.ChartNo);
                            }
                        });
                    break;
                }
            case 3: // 수진자명
                {
                    items.Sort((a, b) =>
                        {
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                            {
                                // patient can come back null from the reader, and CompareTo
                                // would then throw, so this comparison assumes it is set.
                                return ((FormIssuedDocumentReportItem)a).Data.patient.CompareTo(((FormIssuedDocumentReportItem)b).Data.patient);
                            }
                            else
                            {
                                return ((FormIssuedDocumentReportItem)b).Data.patient.CompareTo(((FormIssuedDocumentReportItem)a).Data.patient);
                            }
                        });
                    break;
                }
            case 4: // 서식명
                {
                    items.Sort((a, b) =>
                        {
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                            {
                                return string.Compare(((FormIssuedDocumentReportItem)a).Data.title, ((FormIssuedDocumentReportItem)b).Data.title);
                            }
                            else
                            {
                                return string.Compare(((FormIssuedDocumentReportItem)b).Data.title, ((FormIssuedDocumentReportItem)a).Data.title);
                            }
                        });
                    break;
                }
        }
    }
}
