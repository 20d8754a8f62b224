/*
 * Database-backed patient list used by the patient search panel. Load decides whether a query is
 * needed, resets the scroll position and item lists, stores the search state and calls _Load. For
 * the all-patients list, _Load opens a reader and reads 200 records at a time through OnReadData.
 * For the other lists it fills the rows in one pass from one of the model's day or inpatient
 * queries. Sort reloads by default and then sorts in memory by chart number or resident number;
 * other sort indexes keep the order the query returned. When a sorted load was asked for, the
 * bSorting flag makes OnAfterRead re-sort after each later batch.
 */
using System;
using System.Drawing;
using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using System.Data.Common;

namespace FForm
{
    /// <summary>
    /// 환자 검색 리포트
    /// </summary>
    public class FormSearchPatientReport : UBCtrlDBReport
    {
        #region SelectedMenu
        /// <summary>
        /// The search word of the last query, which Load compares against to skip repeats.
        /// </summary>
        protected string _searchText;
        /// <summary>
        /// Today's date, stored once when the list is built. It is the fallback when Load gets no
        /// date, while _Load computes today again for the day lists.
        /// </summary>
        protected string _date;
        /// <summary>
        /// Query model. Its Result holds the rows of the non-reader lists and is cleared before
        /// every reload.
        /// </summary>
        protected UBPatientSearchModel model = new UBPatientSearchModel();
        
        /// <summary>
        /// True after any load. The ListKind setter clears it on a tab change, and Load only skips
        /// a query when it is true.
        /// </summary>
        protected bool bLoaded;

        /// <summary>
        /// True during a sorted load, so OnAfterRead re-sorts the rows added by each later batch.
        /// </summary>
        protected bool bSorting;
        #endregion

        /// <summary>
        /// 폼 모델
        /// </summary>
        #region Model

        public NorlaDor.Ysr.Model.FormModel Model { get; set; }

        #endregion

        public FormSearchPatientReport()
            : base()
        {
            bLoaded = false;
            _date = DateTime.Today.ToShortDateString();

            BorderColor = Color.FromArgb(180, 180, 180);
            // Rows are 34 pixels tall.
            ItemHeight = 34;
            
            // Sets up a header with sorting and resizable columns but without the separate sort
            // control or sort-item row.
            sortHeader.EmptySearchString = "차트번호, 환자명 or 연락처";
            ShowHeader = true;
            ShowSortControl = false;
            ShowSortItem = false;
            header.SortHeader = sortHeader;
            ResizableHeader = true;
        }

        /// <summary>
        /// 데이터 핸들 설정
        /// </summary>
        public DbConnection Connection
        {
            set
            {
                model.Connection = value;
            }
        }

        /// <summary>
        /// Replaces the search text and reads again from the top, but keeps selectField and does
        /// not apply the sort-and-select step.
        /// </summary>
        public void Reload(string searchText = "")
        {
            topPos = 0;

            _searchText = searchText;
            
            items.Clear();
            model.Result.Clear();
            _Load();

            bLoaded = true;
        }

        public void Load(int selectMethod, string searchText, string date = "", bool bSort = false)
        {
            // An empty date falls back to the stored date.
            if (string.IsNullOrEmpty(date)) date = _date;

            // Skips the query only if the same text and date already produced results. An empty
            // result always re-queries, and the field index is also part of this check.
            if (_searchText == searchText && _date == date && selectField == selectMethod
                && model.Result.Count > 0 && bLoaded == true )
                return;

            // Scrolls back to the top before the new rows are read.
            topPos = 0;

            items.Clear();
            model.Result.Clear();

            _searchText = searchText;
            // selectField is the search-field index the panel passes, matching its combo box
            // order.
            selectField = selectMethod;

            _Load(bSort);

            bLoaded = true;
        }

        /// <summary>
        /// Re-runs the current query but keeps the scroll position; items and the model's
        /// result cache are cleared.
        /// </summary>
        public void Reload()
        {
            // Calls _Load without bSort, so there is no in-memory sort and no first-row selection.
            items.Clear();
            model.Result.Clear();
            _Load();
        }

        protected override void OnAfterRead()
        {
            // When bSorting is set, re-sorts in memory without reloading so newly read rows fit
            // into the order.
            if (bSorting == true)
            {
                Sort(false);
            }
        }

        /// <summary>
        /// Starts at -1, so the first Load never matches the skip check.
        /// </summary>
        private int selectField = -1;

        private int listKind;
        /// <summary>
        /// The list the panel's tab chose: 0 all patients, 1 today's waiting outpatients, 2 today's
        /// finished outpatients, 3 inpatients. A change makes the next Load query again.
        /// </summary>
        public int ListKind { get { return listKind; } set { if (listKind != value) bLoaded = false; listKind = value; } }
        protected virtual void _Load(bool bSort = false)
        {
            // Cleared on every load and set again only when bSort asks for it.
            bSorting = false;

            if (ListKind == 0)
            {
                // The all-patients query receives the field, the text, the sort index and the
                // direction, with 1 for descending and 0 for ascending.
                DBReader = model.QueryAllPatient(selectField, _searchText, sortHeader.sortIndex, sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.descending ? 1 : 0);
            
                // Rows come in batches of 200 through OnReadData.
                ReadCount = 200;
                Read();
            }
            else
            {
                // The day lists and the inpatient list are read whole, by chart number or name.
                DBReader = null;
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                // These lists only accept sort index 1; every other index, including 2 and 3, is
                // sent as 0.
                int sortIndex = sortHeader.sortIndex == 1 ? 1 : 0, sortMethod = sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.descending ? 1 : 0;
                if (ListKind == 1) model.LoadOutPatientStay(today, _searchText, sortIndex, sortMethod);
                else if (ListKind == 2) model.LoadOutPatientComplete(today, _searchText, sortIndex, sortMethod);
                else model.LoadInPatient(_searchText, sortIndex, sortMethod);
                foreach (UBPatientData data in model.Result) AddRecord(new FormSearchPatientReportItem { Patient = data });
            }
            RefreshLayout();
            
            // A sorted load sorts in memory, gives the list key control and selects the first row.
            // Key control and selection happen only when Cursor is set.
            if (bSort == true)
            {
                bSorting = true;
                Sort(false);
                if (Cursor != null)
                {
                    Cursor.KeyControl = this;
                    if (Records.Count > 0)
                    {
                        SelectedItem = Records[0];
                    }
                }
            }
        }
        
        protected override bool OnReadData()
        {
            FormSearchPatientReportItem record = new FormSearchPatientReportItem();
            
            UBPatientData data = new UBPatientData();
            data.cno = GetFieldValue("cno");        // 차트번호
            data.patient = GetFieldValue("patient");// 수진자 명
            data.birthDay = GetFieldValue("birthDay");// 생년월일
            data.gender = GetFieldValue("gender");  // 성별
            data.lastVisit = GetFieldValue("lastVisit");// 최종 방문일
            data.pregi = GetFieldValue("pregi");// 주민등록번호
            // The resident number is decrypted only on PostgreSQL connections and only when it is
            // not empty. Other database types keep the value as read.
            if (UBYsrDataConnection.DB.DatabaseType == UBYsrDataConnection.DBType.DBTypePostgre && !String.IsNullOrEmpty(data.pregi))
            {
                data.pregi = FormModel.GetDecryptRegiNum(data.pregi);
            }
            data.udept = GetFieldValue("udept");
            data.tel2 = GetFieldValue("tel2");

            record.Patient = data;    
            // Each record read becomes one row, and returning true tells the reader loop the
            // record was accepted.
            AddRecord(record);
            return true;
        }
        
        protected override void RefreshLayout()
        {
            base.RefreshLayout();
        }

        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;

            // Saved column settings are loaded first, then each column is declared by id, caption
            // and width. These ids are the ones DrawItem and the header click handler switch on.
            InitColumns(Model.Config.GetColumnConfig("SearchPatient"));
            AddConfigColumns(10, "차트번호", 100, true, UBReportColumnSortType.None);
            AddConfigColumns(20, "수진자명", 120, true, UBReportColumnSortType.None);
            AddConfigColumns(30, "성별", 40, false, UBReportColumnSortType.None);
            AddConfigColumns(40, "나이", 50, false, UBReportColumnSortType.None);
            AddConfigColumns(50, "보험", 60, false, UBReportColumnSortType.None);
            AddConfigColumns(60, "연락처", 120, false, UBReportColumnSortType.None);
            AddConfigColumns(70, "주민등록번호", 100, true, UBReportColumnSortType.None);
            AddConfigColumns(80, "최종내원일", 100, true, UBReportColumnSortType.Descending);
            EndColumns(true);

            header.OnColumnClickEvent += new UBCtrlReportHeader.UBColumnClickEventHandler(Header_OnColumnClickEvent);
        }

        private void Header_OnColumnClickEvent(object sender, int index, UBReportColumn column)
        {
            // Only ids 10, 20, 70 and 80 are sortable. They map to sortIndex 0 to 3, which _Load
            // passes to the queries. Each click flips the direction, reloads through Sort() and
            // writes the new direction to the header config.
            switch (column.id)
            {
                case 10:
                    sortHeader.sortIndex = 0;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;

                case 20:
                    sortHeader.sortIndex = 1;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;

                case 70:
                    sortHeader.sortIndex = 2;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;

                case 80:
                    sortHeader.sortIndex = 3;
                    sortHeader.ToggleMethod();
                    Sort();
                    header.UpdateConfigSortMethod();
                    break;
            }
        }

        public override void Sort(bool bReload = true)
        {
            topPos = 0;
            // A reload clears the rows and runs _Load(false) with the current sort settings, so
            // the database can order the rows first.
            if (bReload == true)
            {
                items.Clear();
                model.Result.Clear();
                _Load(false);
            }

            // Only indexes 0 and 2 are re-sorted in memory. Indexes 1 and 3 keep the order the
            // query returned.
            if (sortHeader.sortIndex == 0)
            {
                // 차트번호
                items.Sort(delegate(UBCtrlReportItem a, UBCtrlReportItem b)
                {
                    if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                    {
                        // Compares the padded SortChartNo values, so shorter chart numbers sort
                        // first. For example, "99" comes before "100".
                        return ((FormSearchPatientReportItem)a).SortChartNo.CompareTo(((FormSearchPatientReportItem)b).SortChartNo);
                    }
                    else
                    {
                        return ((FormSearchPatientReportItem)b).SortChartNo.CompareTo(((FormSearchPatientReportItem)a).SortChartNo);
                    }
                });
            }
            else if (sortHeader.sortIndex == 2)
            {
                // 주민번호
                items.Sort(delegate(UBCtrlReportItem a, UBCtrlReportItem b)
                {
                    if (sortHeader.SortingMethod == UBCtrlReportSearcher.SortMethod.ascending)
                    {
                        // Compares the unmasked resident numbers as strings.
                        return ((FormSearchPatientReportItem)a).Regi.CompareTo(((FormSearchPatientReportItem)b).Regi);
                    }
                    else
                    {
                        return ((FormSearchPatientReportItem)b).Regi.CompareTo(((FormSearchPatientReportItem)a).Regi);
                    }
                });
            }
        }
    }
}
