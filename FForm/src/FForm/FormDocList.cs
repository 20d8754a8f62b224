/*
 * Shows form documents as a sortable report list with seven views, each built by a Construct
 * method. The views are the user's own documents filtered by category and type, recent ones,
 * updatable ones, favorites, library documents, updatable library documents, and library documents
 * new since the last inquiry. Each Construct method stores the outgoing view's scroll, selects a
 * state slot, rebuilds columns through DetermineState, refills the rows from the search text,
 * sorts, and restores selection and scroll. listType (0 own, 1 library) picks the comparator in
 * Sort, the column-to-sort mapping and the remembered selection. UpdateAll and DownloadAll run
 * item work on a background task, and _Render draws their progress.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Threading.Tasks;
using NorlaDor.Control;
using NorlaDor.Ysr.Properties;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormDocList : UBCtrlReport
    {
        /// <summary>
        /// Backing field for ShowKeyword; every Construct method passes its value to HasSearch as
        /// the second argument.
        /// </summary>
        protected bool showKeyword = false;

        /// <summary>
        /// Mode = 1 makes DetermineState read the "SelectDOC.*" column configs instead of the
        /// "SelectDOC.Main.*" ones. ItemHeight 34 is also the row step used when scrolling to a
        /// selected item and when hit-testing a right click.
        /// </summary>
        public FormDocList()
        {
            ItemHeight = 34;
            ShowSortControl = false;

            // Header clicks go to Header_OnColumnClickEvent, which turns a column id into a sort
            // index for Sort.
            header.OnColumnClickEvent += new UBCtrlReportHeader.UBColumnClickEventHandler(Header_OnColumnClickEvent);
            header.SortHeader = sortHeader;

            ResizableHeader = true;

            sortHeader.imeMode = System.Windows.Forms.ImeMode.Hangul;
            Mode = 1;
            ShowToolTip = true;
        }

        /// <summary>
        /// The index set here must match the case numbers in Sort for the current listType. In the
        /// own-document view, ids 10, 20, 30, 40 and 50 give indexes 0 to 4 (favorite, number,
        /// title, order, date). In the library view, ids 20, 30, 50 and 60 give 0 to 3. For
        /// example, clicking id 50 in the library view sets index 2, flips the direction and sorts
        /// by EditDate. Any other id does nothing.
        /// </summary>
        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            if (listType == 0)
            {
                if (column.id == 10)
                {
                    sortHeader.sortIndex = 0;
                    // ToggleMethod must run before Sort, because the comparators read the
                    // direction it leaves in SortingMethod.
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 20)
                {
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 30)
                {
                    sortHeader.sortIndex = 2;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 40)
                {
                    sortHeader.sortIndex = 3;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 50)
                {
                    sortHeader.sortIndex = 4;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
            }
            else
            {
                if (column.id == 20)
                {
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 30)
                {
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 50)
                {
                    sortHeader.sortIndex = 2;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
                else if (column.id == 60)
                {
                    sortHeader.sortIndex = 3;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                }
            }
        }

        /// <summary>
        /// Doc supplies the own-document collection, the library and FindDocument lookups, and is
        /// handed to every row item.
        /// </summary>
        public UBDocumentModel Doc { get; set; }
        /// <summary>
        /// Model supplies the config (column layouts, recents, inquiry date) and is given to
        /// own-document rows. Some lists walk Model.Doc instead of Doc.
        /// </summary>
        public FormModel Model { get; set; }

        /// <summary>
        /// The setter only swaps the search box's empty-text hint. The list itself changes on the
        /// next Construct call.
        /// </summary>
        public bool ShowKeyword
        {
            get { return showKeyword;  }
            set
            {
                showKeyword = value;
                if (value) sortHeader.EmptySearchString = "문서명칭 or 키워드";
                else sortHeader.EmptySearchString = "문서명칭";
            }
        }

        /// <summary>
        /// Doesn't filter here. It asks the parent to act with command 100, and it does nothing
        /// without a parent.
        /// </summary>
        public override void Search()
        {            
            if(Parent!=null)
                Parent.Command(100, 0, Cursor);           
        }
        /// <summary>
        /// Every Construct method reads this text, so a new value takes effect on the next rebuild.
        /// </summary>
        public string SearchText
        {
            get { return sortHeader.SearchText; }
            set { sortHeader.SearchText = value; }
        }

        /// <summary>
        /// Fills slot 0 with the user's own documents. A null or empty code means no filter on that
        /// field. For example, categoryCode "" and typeCode "T1" keep every document whose
        /// DocumentTypeID equals "T1".
        /// </summary>
        public void ConstructList(string categoryCode, string typeCode)
        {
            // Must come before stateIndex changes, so the outgoing view's scroll lands in its own
            // slot.
            SaveTopPos();
            stateIndex = 0;
            // Rebuilds the columns for slot 0 and loads its saved topPos.
            DetermineState();
            MultiSelect = false;
            ShowHeader = true;
            HasUpdate = false;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;

            // Runs while listType still names the previous view, so the selection being left is
            // stored in that view's memory before Clear empties the rows.
            SavePrevSelectItem();
            listType = 0;
            string prevID = SelectedDocumentID;

            Clear();

            // The loop runs on a pool thread, but Task.WaitAll below blocks the caller until it
            // ends. The method therefore returns with the list filled and sorted.
            Task taskEx = Task.Factory.StartNew(() =>
            {
                for (int i = 0; i < Doc.Documents.Count; ++i)
                {
                    UBDocumentModelData data = Doc.Documents.Document[i];
                    bool bCategory = false;
                    bool bType = false;

                    if (String.IsNullOrEmpty(categoryCode)) bCategory = true;
                    else if (categoryCode == data.CategoryID) bCategory = true;
                    if (String.IsNullOrEmpty(typeCode)) bType = true;
                    else if (typeCode == data.DocumentTypeID) bType = true;

                    // The search test runs only when both codes already match, and its result
                    // replaces bType.
                    if (bCategory && bType && !String.IsNullOrEmpty(sortHeader.SearchText))
                        bType = data.HasSearch(sortHeader.SearchText, ShowKeyword);

                    if (bCategory && bType)
                    {
                        // HasUpdate ends true if at least one added row has an update.
                        if (data.IsUpdatable) HasUpdate = true;

                        FormDocItem item = new FormDocItem();
                        item.Document = data;
                        item.Doc = Doc;
                        item.Model = Model;

                        AddRecord(item);
                    }
                }

                Sort();
            });

            Task.WaitAll(taskEx);

            // Runs after sorting, so the row search in SelectedDocumentID sees the final order.
            RestorePrevSelectItem();
            RefreshLayout();
        }        

        /// <summary>
        /// Recent view (slot 1). With no Model it returns after only SaveTopPos, leaving the
        /// previous rows in place. Recent IDs that Doc.FindDocument can't resolve are skipped, and
        /// Sort afterwards reorders rows by the active sort index.
        /// </summary>
        public void ConstructRecentList()
        {
            MultiSelect = false;            
            SaveTopPos();

            if (Model == null) return;

            stateIndex = 1;
            DetermineState();
            HasUpdate = false;
            ShowHeader = true;            
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;

            SavePrevSelectItem();
            listType = 0;
            Clear();

            for (int i = 0; i < Model.Config.Recents.Count; ++i)
            {
                UBDocumentModelData data = Doc.FindDocument(Model.Config.Recents[i].ID);

                if (data != null)
                {
                    if (String.IsNullOrEmpty(sortHeader.SearchText) || data.HasSearch(sortHeader.SearchText, ShowKeyword))
                    {
                        if (data.IsUpdatable) HasUpdate = true;

                        FormDocItem item = new FormDocItem();
                        item.Document = data;
                        item.Doc = Doc;
                        item.Model = Model;

                        AddRecord(item);
                    }
                }
            }

            Sort();

            RestorePrevSelectItem();
            RefreshLayout();
        }

        /// <summary>
        /// Update view (slot 2). It lists only updatable documents that also pass the search, so
        /// HasUpdate is true whenever any row is added. ShowHeader keeps whatever the previous view
        /// set.
        /// </summary>
        public void ConstructUpdateList()
        {
            MultiSelect = false;            
            SaveTopPos();

            stateIndex = 2;
            DetermineState();
            HasUpdate = false;            
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;

            SavePrevSelectItem();
            listType = 0;
            Clear();

            for (int i = 0; i < Model.Doc.Documents.Count; ++i )
            {
                UBDocumentModelData data = Model.Doc.Documents.Document[i];

                if (data != null)
                {
                    if (String.IsNullOrEmpty(sortHeader.SearchText) || data.HasSearch(sortHeader.SearchText, ShowKeyword))
                    {
                        if (data.IsUpdatable)
                        {
                            HasUpdate = true;

                            FormDocItem item = new FormDocItem();
                            item.Document = data;
                            item.Doc = Doc;
                            item.Model = Model;

                            AddRecord(item);
                        }
                    }
                }
            }

            Sort();

            RestorePrevSelectItem();
            RefreshLayout();
        }

        /// <summary>
        /// Favorites view (slot 3). Each favorite's DocumentID is resolved through
        /// Doc.FindDocument, and IDs not found are skipped.
        /// </summary>
        public void ConstructFavoriteList()
        {
            MultiSelect = false;
            HasUpdate = false;            
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;
            ShowHeader = true;

            SaveTopPos();

            stateIndex = 3;
            DetermineState();
            SavePrevSelectItem();
            listType = 0;
            string prevID = SelectedDocumentID;

            Clear();

            for (int i = 0; i < Model.Doc.Documents.Favorites.Count; ++i)
            {
                UBDocumentModelData data = Doc.FindDocument(Model.Doc.Documents.Favorites[i].DocumentID);

                if (data != null)
                {
                    if (String.IsNullOrEmpty(sortHeader.SearchText) || data.HasSearch(sortHeader.SearchText, ShowKeyword))
                    {
                        if (data.IsUpdatable) HasUpdate = true;

                        FormDocItem item = new FormDocItem();
                        item.Document = data;
                        item.Doc = Doc;
                        item.Model = Model;

                        AddRecord(item);
                    }
                }
            }

            Sort();

            RestorePrevSelectItem();
            RefreshLayout();
        }

        /// <summary>
        /// Library view (slot 4). MultiSelect lets several rows be selected for DownloadAll. Codes
        /// are compared with the ToString form of the IDs, so categoryCode "3" matches a CategoryID
        /// that prints as "3".
        /// </summary>
        public void ConstructLibList(string categoryCode, string typeCode)
        {
            MultiSelect = true;
            HasUpdate = false;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;

            SaveTopPos();

            stateIndex = 4;
            DetermineState();
            SavePrevSelectItem();
            // Set after SavePrevSelectItem, so the selection of the view being left is saved under
            // its own listType.
            listType = 1;
            Clear();

            // As in ConstructList, WaitAll makes this background fill finish before the selection
            // is restored.
            Task taskEx = Task.Factory.StartNew(() =>
            {
                for (int i = 0; i < Doc.Lib.Documents.Count; ++i)
                {
                    UBDocumentLibData data = Doc.Lib.Documents[i];
                    bool bCategory = false;
                    bool bType = false;

                    if (String.IsNullOrEmpty(categoryCode)) bCategory = true;
                    else if (categoryCode == data.CategoryID.ToString()) bCategory = true;
                    if (String.IsNullOrEmpty(typeCode)) bType = true;
                    else if (typeCode == data.DocumentTypeID.ToString()) bType = true;

                    if (bCategory && bType && !String.IsNullOrEmpty(sortHeader.SearchText))
                        bType = data.HasSearch(sortHeader.SearchText, ShowKeyword);

                    if (bCategory && bType)
                    {
                        if (data.IsUpdatable) HasUpdate = true;

                        FormLibItem item = new FormLibItem();
                        item.Document = data;
                        item.Doc = Doc;

                        AddRecord(item);
                    }
                }
                Sort();
            });           

            Task.WaitAll(taskEx); 

            RestorePrevSelectItem();
            RefreshLayout();
        }

        /// <summary>
        /// Updatable library documents (slot 5). Only rows with IsUpdatable that pass the search
        /// are added.
        /// </summary>
        public void ConstructUpdateLibList()
        {
            MultiSelect = true;
            HasUpdate = false;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;
            ShowHeader = true;

            SaveTopPos();

            stateIndex = 5;
            DetermineState();
            SavePrevSelectItem();
            listType = 1;
            string prevID = SelectedDocumentID;

            Clear();

            for (int i = 0; i < Doc.Lib.Documents.Count; ++i)
            {
                UBDocumentLibData data = Doc.Lib.Documents[i];

                if (data != null)
                {
                    if (String.IsNullOrEmpty(sortHeader.SearchText) || data.HasSearch(sortHeader.SearchText, ShowKeyword))
                    {
                        if (data.IsUpdatable)
                        {
                            HasUpdate = true;

                            FormLibItem item = new FormLibItem();
                            item.Document = data;
                            item.Doc = Doc;

                            AddRecord(item);
                        }
                    }
                }
            }

            Sort();

            RestorePrevSelectItem();
            RefreshLayout();
        }

        /// <summary>
        /// New library documents (slot 6). Here listType is set before SavePrevSelectItem, so the
        /// current selection and scroll are stored in the library memory.
        /// </summary>
        public void ConstructNewLibList()
        {
            MultiSelect = true;
            HasUpdate = false;
            ShowSortControl = false;
            SearchableSort = false;
            ShowSortItem = false;
            ShowHeader = true;

            SaveTopPos();

            stateIndex = 6;
            DetermineState();
            listType = 1;
            SavePrevSelectItem();
            string prevID = SelectedDocumentID;

            Clear();

            for (int i = 0; i < Doc.Lib.Documents.Count; ++i)
            {
                UBDocumentLibData data = Doc.Lib.Documents[i];

                if (data != null)
                {
                    bool bSearch = true;
                    if (!String.IsNullOrEmpty(sortHeader.SearchText))
                        bSearch = data.HasSearch(sortHeader.SearchText, ShowKeyword);

                    // A row must be created on or after the stored inquiry time, not downloaded,
                    // not updatable, and must pass the search.
                    if ((data.CreatedDateTime >= Model.Config.InquiryDateTime) && !data.IsDown && !data.IsUpdatable && bSearch)
                    {
                        // New Doc added since last inquiry
                        FormLibItem item = new FormLibItem();
                        item.Document = data;
                        item.Doc = Doc;

                        AddRecord(item);
                    }
                }
            }
            // Moves the inquiry time to today's midnight after listing. A document created
            // yesterday shows now but not on the next call. One created today at 09:00 still shows
            // on a later call today.
            Model.Config.InquiryDateTime = DateTime.Today;

            Sort();

            RestorePrevSelectItem();
            RefreshLayout();
        }

        /// <summary>
        /// Columns are recalculated before the base layout runs, so the layout uses current column
        /// widths.
        /// </summary>
        protected override void RefreshLayout()
        {
            RefreshColumns(true);
            base.RefreshLayout();
        }

        /// <summary>
        /// Each list type remembers its own selected document ID, and SelectedDocumentID returns
        /// the one for the current listType.
        /// </summary>
        protected string prevMyDocID = "";
        protected string prevLibID = "";
        protected float prevMyDocTop = 0;
        protected float prevLibTop = 0;

        /// <summary>
        /// Stores the selected row's SelectDocumentID and the scroll under the current listType.
        /// With no selection, only the scroll is stored.
        /// </summary>
        protected void SavePrevSelectItem()
        {
            if (SelectedItem != null)
            {
                if (listType == 0) prevMyDocID = (SelectedItem as IFormDocumentItem).SelectDocumentID;
                else prevLibID = (SelectedItem as IFormDocumentItem).SelectDocumentID;
            }

            if (listType == 0) prevMyDocTop = topPos;
            else prevLibTop = topPos;
        }

        /// <summary>
        /// Reselects the remembered ID, which may scroll to it, then overwrites topPos with the
        /// slot's saved value, so the saved scroll wins.
        /// </summary>
        private void RestorePrevSelectItem()
        {
            if (listType == 0) SelectedDocumentID = prevMyDocID;
            else SelectedDocumentID = prevLibID;

            topPos = state[stateIndex].topPos;
        }

        /// <summary>
        /// The getter returns the remembered ID for the current list type, not the live
        /// SelectedItem.
        /// </summary>
        public string SelectedDocumentID
        {
            get
            {
                if (listType == 0) return prevMyDocID;
                return prevLibID;
            }
            // Finds the first row with a matching ID, adding ItemHeight for each row before it.
            // With a match at index 5, py is 170. If topPos is 0 and height is 150, then 170 >
            // 150, so topPos becomes -170 and the row moves to the top.
            set
            {
                SelectedItem = null;

                float py = 0;
                for (int i = 0; i < items.Count; ++i)
                {
                    if ((items[i] as IFormDocumentItem).SelectDocumentID == value)
                    {
                        SelectedItem = items[i];
                        break;
                    }
                    py += ItemHeight;
                }
                // With no match, the selection stays cleared and the target offset is the list
                // top.
                if (SelectedItem == null) py = 0;

                if (py + topPos < 0 || py + topPos > height)
                    topPos = -py;
                // Reading topPos back from the scroll bar keeps both values equal after the bar
                // applies its own limits.
                scrollBar.Pos = -topPos;
                topPos = -scrollBar.Pos;

                // The value is remembered even when no row matched.
                if (listType == 0) prevMyDocID = value;
                else prevLibID = value;
            }
        }

        /// <summary>
        /// Ids 1001 and 1002 come from the context menu built in _RButtonUp, which sets
        /// SelectedItem first. Id 999 sends the same parent command pair as UpdateAll's finish.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            if (id == 1001)
            {                
                UBMsgBox msgbox = new UBMsgBox();
                // Button ids 6 and 7 equal the numeric values of DialogResult.Yes and No, and
                // deletion goes ahead only on Yes.
                msgbox.AddExtButton(6, "삭제", 0);
                msgbox.AddExtButton(7, "삭제안함", 0);
                msgbox.DefaultButton = 6;
                msgbox.Msg = "'" + ((IFormDocumentItem)SelectedItem).Title + "'서식을 삭제하시겠습니까?";
                msgbox.Caption = "확인";
                msgbox.MsgIcon = NorlaDor.Ysr.Properties.Resources.warning;
                if (msgbox.Show() == System.Windows.Forms.DialogResult.Yes)
                {
                    // Clears the library download mark by the document's library ID, then deletes
                    // the own document. Parent command 100 then follows.
                    Model.Doc.Lib.RemoveDownloadStatus(((IFormDocumentItem)SelectedItem).DocumentData.DocumentLibID);
                    Model.Doc.Documents.DeleteDocument(((IFormDocumentItem)SelectedItem).DocumentID);

                    if (Parent != null)
                        Parent.Command(100, 0, cursor);
                }
            }
            else if (id == 1002) // 순서 변경
            {
                ChangeOrderDlg dlg = new ChangeOrderDlg();
                dlg.Model = this.Model;
                dlg.Document = ((IFormDocumentItem)SelectedItem).DocumentData;
                dlg.Init();

                // The dialog is modal, so Sort runs only after it closes and applies any changed
                // order.
                dlg.ShowDialog();
                Sort();
            }
            else if (id == 999)
            {
                if (Parent != null)
                    Parent.Command(100, 1, cursor);

                if (Parent != null)
                    Parent.Command(170, 0, cursor);
            }
        }

        /// <summary>
        /// Returns null when nothing is selected.
        /// </summary>
        public UBDocumentModelData SelectDocument
        {
            get
            {
                if (SelectedItem == null) return null;
                return (SelectedItem as IFormDocumentItem).DocumentData;
            }
        }

        /// <summary>
        /// Stores the cursor first, then DetermineState (which turns stateIndex -1 into 0) rebuilds
        /// the columns before sorting.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;
            DetermineState();
            Sort();
            sortHeader.Open(cursor);
        }

        /// <summary>
        /// Own-document indexes 0 to 4 compare Favorite, SortDocumentID, Title, Order and EditDate.
        /// Library indexes 0 to 3 compare SortDocumentID, Title, EditDate and Order. Descending
        /// swaps the operands, and an index outside the range compares every pair as equal.
        /// </summary>
        public override void Sort(bool bReload = true)
        {
            if (listType == 0)
            {
                items.Sort(delegate(UBCtrlReportItem a, UBCtrlReportItem b)
                {
                    switch (sortHeader.sortIndex)
                    {
                        case 0:
                            // Case 0 casts to FormDocItem, so it relies on the own-document view
                            // holding only FormDocItem rows.
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((FormDocItem)a).Document.Favorite.CompareTo(((FormDocItem)b).Document.Favorite);
                            else return ((FormDocItem)b).Document.Favorite.CompareTo(((FormDocItem)a).Document.Favorite);
                        case 1:
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).SortDocumentID.CompareTo(((IFormDocumentItem)b).SortDocumentID);
                            else return ((IFormDocumentItem)b).SortDocumentID.CompareTo(((IFormDocumentItem)a).SortDocumentID);
                        case 2:
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).Title.CompareTo(((IFormDocumentItem)b).Title);
                            else return ((IFormDocumentItem)b).Title.CompareTo(((IFormDocumentItem)a).Title);
                        case 3:
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).Order.CompareTo(((IFormDocumentItem)b).Order);
                            else return ((IFormDocumentItem)b).Order.CompareTo(((IFormDocumentItem)a).Order);
                        case 4:
                            if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).EditDate.CompareTo(((IFormDocumentItem)b).EditDate);
                            else return ((IFormDocumentItem)b).EditDate.CompareTo(((IFormDocumentItem)a).EditDate);
                        default: return 0;
                    }
                });
            }
            else if (listType == 1)
            {
                items.Sort(delegate(UBCtrlReportItem a, UBCtrlReportItem b)
                    {
                        switch (sortHeader.sortIndex)
                        {
                            case 0:
                                if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).SortDocumentID.CompareTo(((IFormDocumentItem)b).SortDocumentID);
                                else return ((IFormDocumentItem)b).SortDocumentID.CompareTo(((IFormDocumentItem)a).SortDocumentID);
                            case 1:
                                if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).Title.CompareTo(((IFormDocumentItem)b).Title);
                                else return ((IFormDocumentItem)b).Title.CompareTo(((IFormDocumentItem)a).Title);                            
                            case 2:
                                if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).EditDate.CompareTo(((IFormDocumentItem)b).EditDate);
                                else return ((IFormDocumentItem)b).EditDate.CompareTo(((IFormDocumentItem)a).EditDate);
                            case 3:
                                if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending) return ((IFormDocumentItem)a).Order.CompareTo(((IFormDocumentItem)b).Order);
                                else return ((IFormDocumentItem)b).Order.CompareTo(((IFormDocumentItem)a).Order);
                            default: return 0;
                        }
                    });
            }
        }

        /// <summary>
        /// Set by the Construct methods while they fill rows.
        /// </summary>
        public bool HasUpdate { get; set; }

        /// <summary>
        /// Counts the updatable rows among all current rows.
        /// </summary>
        public int GetUpdatableCount
        {
            get
            {
                int updates = 0;

                for (int i = 0; i < items.Count; ++i)
                {
                    if ((items[i] as IFormDocumentItem).IsUpdatable) updates++;
                }

                return updates;
            }
        }

        /// <summary>
        /// Shared with _Render: bUpdating shows the overlay, cntUpdate and totalUpdate give the
        /// progress fraction, and updateString is the message.
        /// </summary>
        protected bool bUpdating = false;
        protected int cntUpdate = 0;
        protected int totalUpdate = 0;
        protected string updateString;
        public void UpdateAll(UBCursor cursor)
        {
            // The total is taken before the task starts, from the rows present at that moment.
            totalUpdate = GetUpdatableCount;
            cntUpdate = 0;
            bUpdating = true;
            updateString = "서식 업데이트 중입니다.";

            // Each item's Update runs on a pool thread and the calling thread returns at once; the
            // finishing steps run on it after the loop ends. cntUpdate only counts items whose Update returned true.
            Task taskEx = Task.Factory.StartNew(() =>
                {
                    // Every row is tried. Invalidate after each success makes the window repaint
                    // the overlay with the new count.
                    for (int i = 0; i < items.Count; ++i)
                    {
                        if ((items[i] as IFormDocumentItem).Update())
                        {
                            cntUpdate++;
                            cursor.Wnd.Invalidate();
                        }
                    }                    
                });

            // FromCurrentSynchronizationContext needs a synchronization context on the calling
            // thread, so UpdateAll must be called from the UI thread. The finishing commands then
            // run there.
            taskEx.ContinueWith(t =>
            {

            // Clearing the flag hides the overlay on the next paint.
            bUpdating = false;           

            if (Parent != null)
                Parent.Command(100, 1, cursor);

            if (Parent != null)
                Parent.Command(170, 0, cursor);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Acts only on selected rows and casts each row to FormLibItem, so it is meant for the
        /// library views.
        /// </summary>
        public void DownloadAll(UBCursor cursor)
        {
            // The total counts only selected rows that are not downloaded or have an update. The
            // loop, however, calls Download on every selected row.
            totalUpdate = DownableDocCount;
            cntUpdate = 0;
            bUpdating = true;
            updateString = "서식 다운로드 중입니다.";

            Task taskEx = Task.Factory.StartNew(() =>
                {
                    for (int i = 0; i < items.Count; ++i)
                    {
                        FormLibItem item = (FormLibItem)items[i];

                        if (item.Selected)
                        {
                            if (item.Download())
                            {
                                cntUpdate++;
                            }
                            // Repaints after each selected row, whether its download succeeded or
                            // not.
                            cursor.Wnd.Invalidate();
                        }
                    }
                });

            taskEx.ContinueWith(t =>
            {
                bUpdating = false;

                if (Parent != null)
                    Parent.Command(100, 1, cursor);

                // Ends with parent command 200 where UpdateAll uses 170.
                if (Parent != null)
                    Parent.Command(200, 0, cursor);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// For example, with A selected and not downloaded, B downloaded and updatable, and C
        /// downloaded and current, the count is 2.
        /// </summary>
        public int DownableDocCount
        {
            get
            {
                int count = 0;

                for (int i = 0; i < items.Count; ++i)
                {
                    if (items[i].Selected)
                    {
                        FormLibItem item = (FormLibItem)items[i];

                        if (!item.Document.IsDown || item.Document.IsUpdatable) count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// In the library view, returns false so the right click is left unhandled.
        /// </summary>
        protected override bool _RButtonUp(float px, float py, UBCursor cursor)
        {
            if (listType == 1) return false;

            float oy = 0;

            // oy collects the height above the first row: the sort control when it is drawn, the
            // header, and itemOffset.
            if (ShowSortControl)
            {
                if (items.Count > 1 || SortHeader.Visible)
                {
                    // The sort header gets the click first, with coordinates relative to this
                    // control.
                    if (sortHeader.RButtonUp(px - x, py - y - oy, cursor)) return true;
                    oy += SortControlHeight;
                }
            }

            if (ShowHeader) oy += HeaderHeight;
            oy += itemOffset;
            
            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i].Visible)
                {
                    // The row test subtracts the control origin, the accumulated offset and the
                    // scroll position.
                    if (items[i].Contains(px - x, py - y - oy - topPos))
                    {
                        SelectedItem = items[i];

                        NorlaDor.Win32.POINT point;
                        point.X = (int)px;
                        // The menu is placed 40 pixels below the click, converted to screen
                        // coordinates.
                        point.Y = (int)py + 40;

                        NorlaDor.Win32.ClientToScreen(cursor.Wnd.Handle, ref point);

                        UBContextMenu contextMenu = new UBContextMenu();
                        contextMenu.Dispatcher = this;

                        // These ids come back through Command once an entry is picked.
                        contextMenu.AddContextMenu(1001, "삭제", null, null);                           
                        contextMenu.AddContextMenu(1002, "서식 순서 변경", null, null);
                        
                        cursor.Popup.Show(point.X, point.Y, 150, (int)contextMenu.Bounds.Height, contextMenu);

                        return true;
                    }

                    // Only visible rows advance the offset, using ItemHeight when a row has no
                    // height yet.
                    oy += items[i].Bounds.Height == 0 ? ItemHeight : items[i].Bounds.Height;
                }
            }

            // A click that misses every row is still reported as handled.
            return true;
        }

        /// <summary>
        /// One per view slot: its list type, sort index, sort direction and scroll offset.
        /// DetermineState reads listType to choose the column set.
        /// </summary>
        protected class FormDocReportState
        {
            public FormDocReportState(int _listType, int _sortIndex, UBCtrlReportSearcher.SortMethod _method)
            {
                this.listType = _listType;
                this.sortIndex = _sortIndex;
                this.method = _method;
                this.topPos = 0;
            }

            public int listType;
            public int sortIndex;
            public UBCtrlReportSearcher.SortMethod method;
            public float topPos;
            public string search;
        };

        /// <summary>
        /// Writes the live list type, sort and scroll into the active slot after the base close.
        /// stateIndex must already be set, by a Construct method or DetermineState, for the slot to
        /// exist.
        /// </summary>
        public override void CloseUp(UBCursor cursor)
        {
            base.CloseUp(cursor);

            state[stateIndex].listType = listType;
            state[stateIndex].sortIndex = sortHeader.sortIndex;
            state[stateIndex].topPos = topPos;
            state[stateIndex].method = sortHeader.SortingMethod;            
        }

        /// <summary>
        /// 0 for the own-document views, 1 for the library views.
        /// </summary>
        protected int listType = 0;
        
        /// <summary>
        /// Slots 0 to 6 match, in order, ConstructList, ConstructRecentList, ConstructUpdateList,
        /// ConstructFavoriteList, ConstructLibList, ConstructUpdateLibList and ConstructNewLibList.
        /// The first four are own-document slots and the last three are library slots.
        /// </summary>
        protected FormDocReportState[] state = 
        {
            new FormDocReportState(0, 2, UBCtrlReportSearcher.SortMethod.ascending),
            new FormDocReportState(0, 2, UBCtrlReportSearcher.SortMethod.ascending),
            new FormDocReportState(0, 2, UBCtrlReportSearcher.SortMethod.ascending),
            new FormDocReportState(0, 2, UBCtrlReportSearcher.SortMethod.ascending),
            new FormDocReportState(1, 2, UBCtrlReportSearcher.SortMethod.descending),
            new FormDocReportState(1, 2, UBCtrlReportSearcher.SortMethod.descending),
            new FormDocReportState(1, 2, UBCtrlReportSearcher.SortMethod.descending)
        };

        /// <summary>
        /// -1 until the first DetermineState or Construct call, and SaveTopPos skips saving while
        /// it is -1.
        /// </summary>
        protected int stateIndex = -1;

        protected void SaveTopPos()
        {
            if(stateIndex != -1)
                state[stateIndex].topPos = this.topPos;
        }

        /// <summary>
        /// Mode picks the config key family (0 for "SelectDOC.Main.*", 1 for "SelectDOC.*"),
        /// stateIndex picks the key, and the slot's listType picks the default columns. Model must
        /// be set.
        /// </summary>
        public void DetermineState()
        {
            if (stateIndex == -1) stateIndex = 0;

            switch (Mode)
            {
                case 0:
                    {
                        switch (stateIndex)
                        {
                            case 0: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.MyDoc")); break;
                            case 1: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.Recent")); break;
                            case 2: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.Update")); break;
                            case 3: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.Favorite")); break;
                            case 4: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.Lib")); break;
                            case 5: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.LibUpdate")); break;
                            case 6: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Main.NewLib")); break;
                        }

                        // These column ids are the ones Header_OnColumnClickEvent maps to sort
                        // indexes.
                        switch (state[stateIndex].listType)
                        {
                            case 0:
                                {
                                    AddConfigColumns(10, "", 30, true, UBReportColumnSortType.None);
                                    AddConfigColumns(20, "번호", 60, true, UBReportColumnSortType.None);
                                    AddConfigColumns(30, "서식명", 300, true, UBReportColumnSortType.None);
                                    AddConfigColumns(40, "서식순서", 80, true, UBReportColumnSortType.None);
                                    AddConfigColumns(50, "등록일", 100, true, UBReportColumnSortType.Descending);
                                    InitSortIndex(3);
                                }
                                break;
                            case 1:
                                {
                                    AddConfigColumns(20, "번호", 60, true, UBReportColumnSortType.None);
                                    AddConfigColumns(30, "서식명", 300, true, UBReportColumnSortType.None);
                                    AddConfigColumns(50, "등록일", 100, true, UBReportColumnSortType.Descending);
                                    AddConfigColumns(60, "보유여부", 100, true, UBReportColumnSortType.None);

                                    InitSortIndex(0, false);
                                }
                                break;
                        }
                    }
                    break;
                case 1:
                    {
                        switch (stateIndex)
                        {
                            case 0: InitColumns(Model.Config.GetColumnConfig("SelectDOC.MyDoc")); break;
                            case 1: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Recent")); break;
                            case 2: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Update")); break;
                            case 3: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Favorite")); break;
                            case 4: InitColumns(Model.Config.GetColumnConfig("SelectDOC.Lib")); break;
                            case 5: InitColumns(Model.Config.GetColumnConfig("SelectDOC.LibUpdate")); break;
                            case 6: InitColumns(Model.Config.GetColumnConfig("SelectDOC.NewLib")); break;
                        }

                        // Same columns as Mode 0, but with a 200-pixel title column instead of
                        // 300.
                        switch (state[stateIndex].listType)
                        {
                            case 0:
                                {
                                    AddConfigColumns(10, "", 30, true, UBReportColumnSortType.None);
                                    AddConfigColumns(20, "번호", 60, true, UBReportColumnSortType.None);
                                    AddConfigColumns(30, "서식명", 200, true, UBReportColumnSortType.None);
                                    AddConfigColumns(40, "서식순서", 80, true, UBReportColumnSortType.None);
                                    AddConfigColumns(50, "등록일", 100, true, UBReportColumnSortType.Descending);
                                    InitSortIndex(3);
                                }
                                break;
                            case 1:
                                {
                                    AddConfigColumns(20, "번호", 60, true, UBReportColumnSortType.None);
                                    AddConfigColumns(30, "서식명", 200, true, UBReportColumnSortType.None);
                                    AddConfigColumns(50, "등록일", 100, true, UBReportColumnSortType.Descending);
                                    AddConfigColumns(60, "보유여부", 100, true, UBReportColumnSortType.None);

                                    InitSortIndex(0, false);
                                }
                                break;
                        }
                    }
                    break;
            }

            EndColumns();

            // The sort index comes from the header's column config, not from the state slot.
            sortHeader.sortIndex = Header.ConfigColumn.sortIndex;

            // A config method of 0 means descending and 1 means ascending. Any other value leaves
            // the direction unchanged.
            switch (Header.ConfigColumn.columns[sortHeader.sortIndex].method)
            {
                case 0: sortHeader.Items[sortHeader.sortIndex].method = UBCtrlReportSearcher.SortMethod.descending; break;
                case 1: sortHeader.Items[sortHeader.sortIndex].method = UBCtrlReportSearcher.SortMethod.ascending; break;               
            }
            
            // Restores the slot's scroll after the columns are rebuilt.
            this.topPos = state[stateIndex].topPos;
        }

        public int Mode { get; set; }

        /// <summary>
        /// While bUpdating is set, draws a 400x80 rounded box centered in rcBounds, with the
        /// message in its upper half and a progress bar below it.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            base._Render(g, left, top, cursor);

            if (bUpdating)
            {
                float updateWidth = 400;
                float updateHeight = 80;
                float updateX = rcBounds.X + rcBounds.Width / 2 - updateWidth / 2;
                float updateY = rcBounds.Y + rcBounds.Height / 2 - updateHeight / 2;

                RectangleF rc = new RectangleF(updateX + left, updateY + top, updateWidth, updateHeight);

                Pen tevLine = new Pen(Color.FromArgb(160, 160, 160));
                using (System.Drawing.Drawing2D.GraphicsPath path = GetRoundRect(rc, 6))
                {
                    SolidBrush bkBrush = new SolidBrush(Color.FromArgb(255, 255, 255));
                    g.FillPath(bkBrush, path);
                    g.DrawPath(tevLine, path);
                }

                Font font = new Font("맑은 고딕", 10);
                SolidBrush brush = new SolidBrush(Color.FromArgb(34, 34, 34));
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                RectangleF rcMessage = rc;
                rcMessage.Height = rc.Height / 2;

                g.DrawString(updateString, font, brush, rcMessage, format);

                RectangleF rcProgress = rc;
                // rcProgress.Height is still 80 here, so the bar starts 40 pixels below the box
                // top.
                rcProgress.Y = rc.Y + rcProgress.Height / 2;
                rcProgress.Height = 20;
                // rcProgress.Width is still 400 here, so X is rc.X + 200 - 150 = rc.X + 50. That
                // centers the 300-pixel bar.
                rcProgress.X = rc.X + rcProgress.Width / 2 - 150;
                rcProgress.Width = 300;

                g.DrawRectangle(tevLine, rcProgress.X, rcProgress.Y, rcProgress.Width, rcProgress.Height);

                SolidBrush barBrush = new SolidBrush(Color.FromArgb(40, 40, 120));
                // The same brush turns white for the percentage text drawn over the dark bar.
                brush.Color = Color.White;

                RectangleF rcBar = rcProgress;
                int progress = (int)((float)cntUpdate / totalUpdate * 100);
                // With cntUpdate 3 of totalUpdate 4, progress is 75 and the bar is 3 × 75 = 225
                // pixels wide.
                rcBar.Width = rcProgress.Width / 100 * ((float)cntUpdate / totalUpdate * 100);

                g.FillRectangle(barBrush, rcBar);

                // The percentage appears only when the bar is wider than 40 pixels, which is above
                // about 13 percent.
                if (rcBar.Width > 40) g.DrawString(progress.ToString() + "%", font, brush, rcBar, format);
            }
        }
    }
}
