/*
 * Lets the user pick visit dates within a date range, then writes them into the editor fields of
 * the shared FormModel. Search passes the mode (Inout) and the two dates to the embedded
 * FormViewInDateReport and counts its selected records. Command receives every child control event
 * by ID: option buttons, search, calendar popups and the input and close buttons. The input button
 * maps the selected records through Model.Mapper according to SelectMode, adds symptom text built
 * by GetInDateText (or typed into edText) and de-duplicated disease codes, then saves the
 * year/month/day choice to Model.Config. Model, SelectMode and Cursor must be set before Search
 * runs, which Open does last.
 */
namespace FForm
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using NorlaDor;
    using NorlaDor.Control;
    using NorlaDor.Ysr;
    using NorlaDor.Ysr.Model;

    /// <summary>
    /// Model and SelectMode have to be assigned before Open, because Open reads
    /// Model.DatabaseBeginYear, Model.Config and SelectMode, then searches immediately.
    /// </summary>
    public class FormViewInDateMain : NorlaDor.Control.UBControl
    {
        /// <summary>
        /// Search and GetInDateText test this only for zero, so 0 means the outpatient listing and
        /// text format and any other value means the inpatient one.
        /// </summary>
        protected int Inout;
        protected FormModel model { get; set; }
        /// <summary>
        /// The setter also hands the model to the report list, so the list and this view always use
        /// the same model.
        /// </summary>
        public FormModel Model
        {
            get
            {
                return model;
            }
            set 
            {
                model = value;
                list.Model = value;
            }
        }

        protected UBCtrlRadioButton optOut = new UBCtrlRadioButton();
        protected UBCtrlRadioButton optIn = new UBCtrlRadioButton();
        protected UBDateTextBox startDate = new UBDateTextBox();
        protected UBDateTextBox endDate = new UBDateTextBox();
        protected UBButton btnSearch = new UBButton();

        /// <summary>
        /// The list's records are cast to FormViewInDateReportItem throughout this class, and each
        /// item's Selected flag drives the count, the generated text and what gets mapped.
        /// </summary>
        protected FormViewInDateReport list = new FormViewInDateReport();
        protected UBCtrlRadioButton optYear = new UBCtrlRadioButton();
        protected UBCtrlRadioButton optMonth = new UBCtrlRadioButton();
        protected UBCtrlRadioButton optDay = new UBCtrlRadioButton();
        protected UBCtrlCheckBox chkIncludeDisease = new UBCtrlCheckBox();
        protected UBButton btnMakeText = new UBButton();

        protected UBBorderTextBox edText = new UBBorderTextBox();
        protected UBButton btnInput = new UBButton();
        protected UBButton btnClose = new UBButton();

        /// <summary>
        /// One calendar instance is shared by both date boxes, and its ID is reassigned before each
        /// popup so its reply reaches the right Command case.
        /// </summary>
        protected FormCalendar calendar = new FormCalendar();

        /// <summary>
        /// Collects the selected visits of a single calendar year while the date text is built.
        /// </summary>
        protected class InDateGroup
        {
            public int year;
            public List<InDateMonthGroup> months = new List<InDateMonthGroup>();
            /// <summary>
            /// Orders the entries by sortMonth so that months and days come out in calendar order
            /// within the year.
            /// </summary>
            public void Sort()
            {
                months.Sort(delegate(InDateMonthGroup a, InDateMonthGroup b)
                {
                    return a.sortMonth.CompareTo(b.sortMonth);
                });
            }
        }

        protected class InDateMonthGroup
        {
            public int month;
            public int day;
            public string disease;
            public int twMonth;
            public int twDay;
            public string twDate;
            /// <summary>
            /// Combines month and day into one sortable key, for example month 3, day 7 gives 10000
            /// + 300 + 7 = 10307, which sorts before month 4, day 1 at 10401.
            /// </summary>
            public int sortMonth
            {
                get
                {
                    return 10000 + month * 100 + day;
                }
            }
        }

        public FormViewInDateMain(): base()
        {
            // Only the end date gets its default here, because the start date depends on Model,
            // which Open reads.
            endDate.Date = DateTime.Today;

            // 옵션 설정
            optOut.Create(10, 0, 0, 60, 30);
            optOut.Caption = "외래";
            
            optIn.Create(20, 0, 0, 60, 30);
            optIn.Caption = "입원";

            // The shared GroupID makes the two visit-type options mutually exclusive, and their
            // Create IDs 10 and 20 are the ones handled in Command.
            optOut.GroupID = 100;
            optIn.GroupID = 100;

            btnSearch.ID = 30;
            btnSearch.Caption = "검색";

            optYear.ID = 40;
            optYear.Caption = "년";

            optMonth.ID = 50;
            optMonth.Caption = "월";

            optDay.ID = 60;
            optDay.Caption = "일";

            // Year, month and day form a second exclusive group whose choice sets the date-text
            // format and is saved in Model.Config.InDateViewYmd.
            optYear.GroupID = optMonth.GroupID = optDay.GroupID = 200;

            chkIncludeDisease.ID = 70;
            chkIncludeDisease.Caption = "상병포함";

            // The list's ID 300 matches the Command case that recounts selected records.
            list.ID = 300;
            AddControl(list);

            btnMakeText.ID = 100;
            btnMakeText.Caption = "내원일TEXT만들기";

            AddControl(optOut);
            AddControl(optIn);
            AddControl(btnSearch);

            edText.Multiline = true;

            AddControl(optYear);
            AddControl(optMonth);
            AddControl(optDay);
            AddControl(chkIncludeDisease);
            AddControl(btnMakeText);

            btnInput.ID = 200;
            btnInput.Caption = "입력하기";
            btnClose.ID = 210;
            btnClose.Caption = "닫기";
            
            AddControl(btnInput);
            AddControl(btnClose);

            // The date boxes' IDs 150 and 160 are handled in Command, where each one opens the
            // calendar popup.
            startDate.ParentControl = this;
            startDate.ID = 150;
            endDate.ParentControl = this;
            endDate.ID = 160;
            // Ctrl+A in either date box is forwarded to the list as command 1001.
            startDate.KeyDown += new KeyEventHandler(StartDate_KeyDown);
            endDate.KeyDown += new KeyEventHandler(EndDate_KeyDown);

            // Enter in the start date moves focus to the end date, and Enter in the end date runs
            // the search.
            startDate.OnEnterPressed += new UBDateTextBox.EnterPressed(StartDate_OnEnterPressed);
            endDate.OnEnterPressed += new UBDateTextBox.EnterPressed(EndDate_OnEnterPressed);

            // SelectMode defaults to 0, which Open treats as the outpatient mode.
            SelectCount = 0;
            SelectMode = 0;
        }

        private void EndDate_OnEnterPressed()
        {
            Search();
        }

        private void StartDate_OnEnterPressed()
        {
            endDate.InitFocus();
        }

        private void EndDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                list.Command(1001, 0, Cursor);
            }
        }

        private void StartDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                list.Command(1001, 0, Cursor);
            }
        }

        /// <summary>
        /// Stores the cursor before anything else because Search and the layout code reach the
        /// window through Cursor.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            this.Cursor = cursor;

            FormTheme.ApplyActiveColorSet(btnInput, Cursor);

            AddWinControl(startDate);
            AddWinControl(endDate);
            AddWinControl(edText);
            // Moves today back or forward by the year difference, so if the database begins five
            // years before this year, the start date becomes today's day and month five years ago.
            startDate.Date = DateTime.Today.AddYears( Model.DatabaseBeginYear - DateTime.Today.Year);

            // Values other than 0, 1 or 2 skip the switch below, leaving Inout equal to SelectMode
            // and neither visit-type option checked.
            Inout = SelectMode;

            // Modes 0 and 2 both start on the outpatient option, and mode 1 starts on the
            // inpatient option.
            switch(SelectMode)
            {
                case 2:
                case 0:
                {
                    optIn.Checked = false;
                    optOut.Checked = true;
                    Inout = 0;
                }                    
                break;
                case 1:
                {
                    optIn.Checked = true;
                    optOut.Checked = false;
                    Inout = 1;
                }
                break;
            }

            // The stored format is 1 for year, 2 for month and 3 or anything else for day,
            // matching SaveIndateViewYmd.
            switch (Model.Config.InDateViewYmd)
            {
                case 1:
                    optYear.Checked = true;
                    break;
                case 2:
                    optMonth.Checked = true;
                    break;
                case 3:
                default:
                    optDay.Checked = true;
                    break;
            }

            chkIncludeDisease.Checked = Model.Config.InDateViewIncludeDisease;

            // Runs the first search with the restored options so the list is filled when the view
            // appears.
            Search();
        }

        /// <summary>
        /// The top row and the bottom rows are placed from fixed offsets, and the list takes the
        /// height left between them.
        /// </summary>
        protected override void RefreshLayout()
        {
            optOut.SetBounds(12, 8, 60, 30);
            optIn.SetBounds(80, 8, 60, 30);
            btnSearch.SetBounds(width - 72, 8, 60, 30);

            // Only the three boxes added with AddWinControl are offset by y, and the other child
            // controls are placed without it.
            startDate.SetBounds(212, (int)y + 8, 120, 30);
            endDate.SetBounds(372, (int)y + 8, 120, 30);
            
            // With a height of 226 removed, the list ends at height - 180, just above the option
            // row at height - 172.
            list.SetBounds(12, 46, width - 24, height - 226);

            optYear.SetBounds(20, height - 172, 40, 30);
            optMonth.SetBounds(68, height - 172, 40, 30);
            optDay.SetBounds(116, height - 172, 40, 30);
            chkIncludeDisease.SetBounds(160, height - 172, 80, 30);
            btnMakeText.SetBounds(248, height - 172, 120, 30);

            edText.SetBounds(12, (int)(y + height - 134), (int)width - 24, 70);
            btnInput.SetBounds(width - 140, height - 45, 60, 30);
            btnClose.SetBounds(width - 72, height - 45, 60, 30);
        }

        /// <summary>
        /// Draws the static labels and the selection count directly, then lets the child controls
        /// render on top of them.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rect = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

            Font font = new Font("맑은 고딕", 10);
            SolidBrush brush = new SolidBrush(Color.FromArgb(34, 34, 34));
            StringFormat strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            RectangleF rc = rect;

            // The first label sits at x 148, just left of the start date box at x 212.
            rc.X += 148;
            rc.Y += (8);
            rc.Width = 60;
            rc.Height = 30;

            g.DrawString("내원기간", font, brush, rc, strFormat);

            // 148 + 188 = 336 puts the second label right after the start date box, which ends at
            // 212 + 120 = 332.
            rc.X += (128 + 60);
            g.DrawString("부터", font, brush, rc, strFormat);

            // 336 + 158 = 494 puts the third label just past the end date box, which ends at 372 +
            // 120 = 492.
            rc.X += (138 + 20);

            g.DrawString("까지", font, brush, rc, strFormat);

            rc = rect;
            // A 180-wide box ending 12 pixels from the right edge shares the option row at height
            // - 172, and Far alignment right-justifies the count inside it.
            rc.X = rect.X + rect.Width - 192;
            rc.Y = rect.Y + rect.Height - 172;
            rc.Width = 180;
            rc.Height = 30;

            strFormat.Alignment = StringAlignment.Far;
            g.DrawString(string.Format("선택한 내원일 개수 : {0}", SelectCount),
                font, brush, rc, strFormat);

            // Render Child Controls.
            RenderChilds(g, left, top, cursor);
        }

        /// <summary>
        /// Reloads the list for the current visit type and date range, then recounts the selected
        /// records.
        /// </summary>
        protected void Search()
        {
            // SetMode follows Inout: 0 stays 0 and any other value becomes 1.
            if (Inout == 0)
            {
                list.SetMode = 0;
            }
            else
            {
                list.SetMode = 1;
            }
            // The dates are passed as short date strings, so their format follows the current
            // culture.
            list.Search(Inout,
                startDate.Date.ToShortDateString(),
                endDate.Date.ToShortDateString());

            // The count is rebuilt from scratch because the search may come back with a
            // preselected set of records.
            SelectCount = 0;
            for (int i = 0; i < list.Records.Count; i++)
            {
                if (((FormViewInDateReportItem)list.Records[i]).Selected)
                {
                    SelectCount++;
                }
            }

            // Invalidating the window redraws the selection count that _Render paints.
            Cursor.Wnd.Invalidate();
        }

        protected int SelectCount { get; set; }

        /// <summary>
        /// Dispatches child control events by the ID each control was given in the constructor,
        /// plus the calendar reply IDs 155 and 165.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                // Switching the visit type resets Inout and searches again straight away, so the
                // list always matches the checked option.
                case 10:
                    Inout = 0;
                    Search();
                    break;

                case 20:
                    Inout = 1;
                    Search();
                    break;

                case 30:
                    Search();
                    break;

                case 100:
                    MakeInDateText();
                    break;

                // Opens the calendar below the start date box and sets its ID to 155 so the chosen
                // date comes back to the case below.
                case 150:
                {
                    Win32.POINT pt;

                    pt.X = startDate.Bounds.X;
                    pt.Y = startDate.Bounds.Bottom;

                    // The box's bottom-left corner is in window client coordinates, so it is
                    // converted to screen coordinates before the popup is placed.
                    Win32.ClientToScreen(Cursor.Wnd.Handle, ref pt);

                    calendar.ID = 155;
                    calendar.Model = Model;
                    calendar.Date = startDate.Date;
                    calendar.Dispatcher = this;
                    calendar.Open(Cursor);
                    Cursor.Popup.Show(pt.X, pt.Y, 400, 400, calendar);
                }
                break;

                // Any cmd other than -1 copies the calendar date into the start box, and -1 leaves
                // the box unchanged.
                case 155:
                    if( cmd != -1 )
                    {   
                        startDate.Date = calendar.Date;
                        startDate.Focus();
                    }
                    break;

                case 160:
                {
                    Win32.POINT pt;

                    pt.X = endDate.Bounds.X;
                    pt.Y = endDate.Bounds.Bottom;

                    Win32.ClientToScreen(Cursor.Wnd.Handle, ref pt);

                    calendar.ID = 165;
                    calendar.Model = Model;
                    calendar.Date = endDate.Date;
                    calendar.Dispatcher = this;
                    calendar.Open(Cursor);
                    Cursor.Popup.Show(pt.X, pt.Y, 400, 400, calendar);
                }
                break;

                case 165:
                    if (cmd != -1)
                    {
                        endDate.Date = calendar.Date;
                        endDate.Focus();
                    }
                    break;

                // The input branch depends on SelectMode (1, then 0 or 2, then any other value),
                // whereas the generated text format depends on Inout.
                case 200: // 입력하기.
                    // Mode 1 maps a single record: the first selected record whose data is not
                    // IsOut, or else the list's focused item if it is not IsOut.
                    if (SelectMode == 1)
                    {
                        NorlaDor.Ysr.Model.UBPatientRecordData data = null;
                        bool focusCellItem = false;
                        for (int i = 0; i < list.Records.Count; i++)
                        {
                            if (((FormViewInDateReportItem)list.Records[i]).Selected)
                            {
                                var item = (FormViewInDateReportItem)list.Records[i];
                                if (!item.Data.data.IsOut)
                                {
                                    data = item.Data.data;
                                    focusCellItem = true;
                                    break;
                                }
                            }
                        }

                        // The focused item is used only when no selected record qualified, and it
                        // is skipped too if its data is IsOut.
                        if (list.SelectedItem != null && !focusCellItem)
                        {
                            var item = (FormViewInDateReportItem)list.SelectedItem;
                            if (!item.Data.data.IsOut)
                            {
                                data = item.Data.data;
                            }
                        }

                        if (data != null)
                        {
                            int mappingIndex = Model.Mediator.Index;
                            int mappingFieldId = Model.Mapper.Editor.GetFieldID(Model.Mediator.Index);

                            // If the current editor field is not one of 401005, 401006 or 401007,
                            // the first of those found in that order replaces the mediator index,
                            // and if none exists the mediator index is kept.
                            if (mappingFieldId != 401005 && mappingFieldId != 401006 && mappingFieldId != 401007)
                            {
                                var fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401005, 0);
                                if (fieldIndex == -1)
                                {
                                    fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401006, 0);
                                }
                                if (fieldIndex == -1)
                                {
                                    fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401007, 0);
                                }
                                if (fieldIndex != -1)
                                {
                                    mappingIndex = fieldIndex;
                                }
                            }

                            // Only the chosen record's data is mapped here, and this branch
                            // appends no symptom text.
                            Model.Mapper.MapperToInDateTerm(mappingIndex, data);

                            /////////////////////////////////////////////////////////                    
                            // 상병 데이터    
                            if( true == this.chkIncludeDisease.Checked )
                            {
                                // Keeps only the first disease for each disCode, so a code listed
                                // twice for the record is appended once.
                                List<UBPatientDisease> tempVal = new List<UBPatientDisease>();
                                List<UBPatientDisease> PDiease = data.Disease;
                                for (int i = 0; i < PDiease.Count; i++)
                                {
                                    Boolean check = false;
                                    for(int j=0; j < tempVal.Count; j++)
                                    {
                                        if( tempVal[j].disCode == PDiease[i].disCode)
                                        {
                                            check = true;
                                            break;
                                        }
                                    }
                                    if( check == false )
                                    {
                                        tempVal.Add(PDiease[i]);
                                    }
                                }
                                // Diseases are appended only when the editor has a field with ID
                                // 402003, and otherwise they are dropped without notice.
                                int fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(402003, 0);
                                if (fieldIndex != -1)
                                {
                                    for (int i = 0; i < tempVal.Count; i++)
                                    {                               
                                        Model.Mapper.AppendDisease(fieldIndex, tempVal[i].disCode, tempVal[i].kname, tempVal[i].ename, 0);
                                    }
                                }
                            }
                                                
                        }
                    }
                    else if (SelectMode == 2 || SelectMode == 0)
                    {
                        // Modes 0 and 2 collect every selected record whose data is IsOut, so
                        // selected records without that flag are ignored here.
                        List<FormViewInDateReportItem> termList = new List<FormViewInDateReportItem>();
                        for (int i = 0; i < list.Records.Count; i++)
                        {
                            if (((FormViewInDateReportItem)list.Records[i]).Selected)
                            {
                                var item = (FormViewInDateReportItem)list.Records[i];

                                if (item.Data.data.IsOut)
                                {
                                    termList.Add(item);
                                }
                            }
                        }
                        // Orders the records by ascending indate, so the first entry is the
                        // earliest visit and the last entry is the latest.
                        termList.Sort(delegate(FormViewInDateReportItem a, FormViewInDateReportItem b)
                        {
                            return a.Data.indate > b.Data.indate ? 1 : ReferenceEquals(a, b) ? 0 : -1;
                        });

                        if (termList.Count > 0)
                        {
                            int mappingIndex = Model.Mediator.Index;
                            int mappingFieldId = Model.Mapper.Editor.GetFieldID(Model.Mediator.Index);

                            // Same fallback as in mode 1 but with the IDs 401001, 401010, 401011
                            // and 401008, tried in that order.
                            if ( mappingFieldId != 401011 && 
                                mappingFieldId != 401001 && 
                                mappingFieldId != 401010 && mappingFieldId != 401008)
                            {
                                var fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401001, 0);
                                if (fieldIndex == -1)
                                {
                                    fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401010, 0);
                                }
                                if (fieldIndex == -1)
                                {
                                    fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401011, 0);
                                }
                                if (fieldIndex == -1)
                                {
                                    fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(401008, 0);
                                }
                                if (fieldIndex != -1)
                                {
                                    mappingIndex = fieldIndex;
                                }
                            }

                            // Passes the earliest date, the latest date and the number of records,
                            // so three visits spread over a month map as first date, last date and
                            // 3.
                            Model.Mapper.MapperToOutDateTerm(mappingIndex, termList[0].Data.indate,
                                termList[termList.Count - 1].Data.indate, termList.Count);
                        }

                        var symptomText = "";

                        // Text typed in edText takes priority, and the generated text is used only
                        // when the box is empty.
                        if (string.IsNullOrEmpty(edText.Text))
                        {
                            symptomText = GetInDateText();
                        }
                        else
                        {
                            symptomText = edText.Text;
                        }

                        if (!string.IsNullOrEmpty(symptomText))
                        {
                            // 우선 증상칸만 있는지 찾아본다.
                            var index = false;
                            // The first field with ID 401009 receives the symptom text, and the
                            // loop stops at that field.
                            for (int i = 0; i < Model.Mapper.Editor.GetFieldCount(); i++)
                            {
                                if (Model.Mapper.Editor.GetFieldID(i) == 401009)
                                {
                                    Model.Mapper.AppendSymptom(i, symptomText);
                                    index = true;
                                    break;
                                }
                            }
                            // Without a 401009 field, the text goes to the current mediator field,
                            // unless that field's ID is one of the listed date or disease IDs.
                            if (!index)
                            {
                                int mappingFieldId = Model.Mapper.Editor.GetFieldID(Model.Mediator.Index);
                                if (mappingFieldId != 401011 &&
                                    mappingFieldId != 401001 &&
                                    mappingFieldId != 401010 &&
                                    mappingFieldId != 401008 &&
                                    mappingFieldId != 402003 &&
                                    mappingFieldId != 402004)
                                {
                                    Model.Mapper.AppendSymptom(Model.Mediator.Index, symptomText);
                                }
                            }
                        }

                        /////////////////////////////////////////////////////////                    
                        // 상병 데이터    
                        if (true == this.chkIncludeDisease.Checked)
                        {
                            // Disease codes are de-duplicated across all collected records, so a
                            // code shared by two visits is appended once, in first-seen order.
                            List<UBPatientDisease> tempVal = new List<UBPatientDisease>();
                            foreach (var ibdItem in termList)
                            {
                                List<UBPatientDisease> PDiease = ibdItem.Data.data.Disease;
                                for (int i = 0; i < PDiease.Count; i++)
                                {
                                    Boolean check = false;
                                    for (int j = 0; j < tempVal.Count; j++)
                                    {
                                        if (tempVal[j].disCode == PDiease[i].disCode)
                                        {
                                            check = true;
                                            break;
                                        }
                                    }
                                    if (check == false)
                                    {
                                        tempVal.Add(PDiease[i]);
                                    }
                                }
                            }
                            int fieldIndex = Model.Mapper.Editor.GetFieldIndexWithID(402003, 0);
                            if (fieldIndex != -1)
                            {
                                for (int i = 0; i < tempVal.Count; i++)
                                {
                                    Model.Mapper.AppendDisease(fieldIndex, tempVal[i].disCode, tempVal[i].kname, tempVal[i].ename, 0);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other SelectMode appends the text to the current mediator field
                        // without checking its field ID, even when the text is empty.
                        var symptomText = "";

                        if (string.IsNullOrEmpty(edText.Text))
                        {
                            symptomText = GetInDateText();
                        }
                        else
                        {
                            symptomText = edText.Text;
                        }

                        Model.Mapper.AppendSymptom(Model.Mediator.Index, symptomText);
                    }
                    // Saves the format and disease choices before the panel is applied, so the
                    // next Open restores them.
                    SaveIndateViewYmd();
                    cursor.MainForm.Command(Main.PANEL_APPLY, 0);
                    break;

                // Closing also saves the view options, so both exit paths persist them.
                case 210: // Close
                    SaveIndateViewYmd();
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;

                // Recounts when the list reports a change; the count is drawn on the next repaint.
                case 300:
                    SelectCount = 0;
                    for (int i = 0; i < list.Records.Count; i++)
                    {
                        if (((FormViewInDateReportItem)list.Records[i]).Selected)
                        {
                            SelectCount++;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills edText with the generated text so the user can edit it before pressing the input
        /// button.
        /// </summary>
        protected void MakeInDateText()
        {
            edText.Text = GetInDateText();
            Cursor.Wnd.Invalidate();
        }

        /// <summary>
        /// The format follows Inout, that is the checked visit-type option, and not SelectMode.
        /// </summary>
        protected string GetInDateText()
        {
            string ret = "";

            if (Inout == 0)
            {
                ret = MakeInDateTextOut();
            }
            else
            {
                ret = MakeInDateTextIn();
            }

            return ret;
        }

        /// <summary>
        /// Builds outpatient text: selected visits are grouped by year, the years are sorted, and
        /// in month or year mode each month is written once before its days.
        /// </summary>
        protected string MakeInDateTextOut()
        {
            List<InDateGroup> termList = new List<InDateGroup>();
            string ret = "";

            for (int i = 0; i < list.Records.Count; i++)
            {
                FormViewInDateReportItem item = (FormViewInDateReportItem)list.Records[i];
                if (item.Selected)
                {
                    // Finds the group for the record's year with a linear search and creates one
                    // on first sight, so each year gets exactly one group.
                    InDateGroup group = null;
                    for (int j = 0; j < termList.Count; j++)
                    {
                        if (termList[j].year == item.Data.indate.Year)
                        {
                            group = termList[j];
                            break;
                        }
                    }

                    if (group == null)
                    {
                        group = new InDateGroup();
                        group.year = item.Data.indate.Year;
                        termList.Add(group);
                    }

                    InDateMonthGroup mgroup = new InDateMonthGroup();

                    mgroup.month = item.Data.indate.Month;
                    mgroup.day = item.Data.indate.Day;
                    mgroup.twMonth = item.Data.twMonth;
                    mgroup.twDay = item.Data.twDay;
                    mgroup.twDate = item.Data.twDate;
                    if (chkIncludeDisease.Checked && !string.IsNullOrEmpty(item.Data.diseaseName))
                    {
                        mgroup.disease = item.Data.diseaseName;
                    }
                    group.months.Add(mgroup);
                    // Sorting after every add keeps the group ordered, because later records can
                    // fall on earlier dates.
                    group.Sort();
                }
            }

            // Groups are created in record order, so they are sorted here to output the years in
            // ascending order.
            termList.Sort(delegate(InDateGroup a, InDateGroup b)
            {
                return a.year.CompareTo(b.year);
            });

            for (int i = 0; i < termList.Count; i++)
            {
                var year = "";
                // The year label is added only in year mode, and month and day modes leave it
                // empty.
                if (optYear.Checked)
                {
                    year = string.Format("<{0}년>", termList[i].year);
                }
                int oldMonth = 0;

                string mm = "";
                string dd = "";

                for (int j = 0; j < termList[i].months.Count; j++)
                {
                    // In month or year mode, for days 5 and 12 of month 3 and day 2 of month 4,
                    // this yields 3월5일,12일,4월2일, while day mode lists only 5일,12일,2일.
                    if (optMonth.Checked || optYear.Checked)
                    {
                        if (oldMonth != termList[i].months[j].month)
                        {
                            if (!string.IsNullOrEmpty(mm))
                            {
                                // On a month change the finished day list is flushed into mm
                                // before the new month label, and dd restarts for the new month.
                                mm += dd + string.Format(",{0}월", termList[i].months[j].month);
                            }
                            else
                            {
                                mm = string.Format("{0}월", termList[i].months[j].month);
                            }
                            dd = "";
                        }
                        oldMonth = termList[i].months[j].month;
                    }

                    if (string.IsNullOrEmpty(dd))
                    {
                        dd = string.Format("{0}일", termList[i].months[j].day);
                    }
                    else
                    {
                        dd += string.Format(",{0}일", termList[i].months[j].day);
                    }
                }
                // Flushes the day list of the last month, which the loop itself never appends.
                if (!string.IsNullOrEmpty(dd))
                {
                    mm += dd;                    
                }

                // Year blocks are joined with commas, so two years give the first block, a comma,
                // then the second block.
                if (string.IsNullOrEmpty(ret))
                {
                    ret = year + mm;
                }
                else
                {
                    ret += "," + year + mm;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds inpatient text as the year once per group followed by comma-separated
        /// month-day~twDate entries, regardless of the year/month/day option.
        /// </summary>
        protected string MakeInDateTextIn()
        {
            List<InDateGroup> termList = new List<InDateGroup>();
            string ret = "";

            for (int i = 0; i < list.Records.Count; i++)
            {
                FormViewInDateReportItem item = (FormViewInDateReportItem)list.Records[i];
                if (item.Selected)
                {
                    InDateGroup group = null;
                    for (int j = 0; j < termList.Count; j++)
                    {
                        if (termList[j].year == item.Data.indate.Year)
                        {
                            group = termList[j];
                            break;
                        }
                    }

                    if (group == null)
                    {
                        group = new InDateGroup();
                        group.year = item.Data.indate.Year;
                        termList.Add(group);
                    }

                    InDateMonthGroup mgroup = new InDateMonthGroup();

                    mgroup.month = item.Data.indate.Month;
                    mgroup.day = item.Data.indate.Day;
                    mgroup.twMonth = item.Data.twMonth;
                    mgroup.twDay = item.Data.twDay;
                    mgroup.twDate = item.Data.twDate;
                    if (chkIncludeDisease.Checked && !string.IsNullOrEmpty(item.Data.diseaseName))
                    {
                        mgroup.disease = item.Data.diseaseName;
                    }
                    group.months.Add(mgroup);
                    group.Sort();
                }
            }

            termList.Sort(delegate (InDateGroup a, InDateGroup b)
            {
                return a.year.CompareTo(b.year);
            });

            for (int i = 0; i < termList.Count; i++)
            {
                var year = "";

                year = string.Format("{0}-", termList[i].year);

                string mmdd = "";

                for (int j = 0; j < termList[i].months.Count; j++)
                {
                    if (string.IsNullOrEmpty(mmdd))
                    {
                        // Month and day are padded to two digits, so month 3, day 5 with twDate T
                        // gives 03-05~T, and the whole group reads as the year, a dash, then
                        // 03-05~T.
                        mmdd = string.Format("{0:00}-{1:00}~{2}", termList[i].months[j].month, termList[i].months[j].day, termList[i].months[j].twDate);
                    }
                    else
                    {
                        mmdd += "," + string.Format("{0:00}-{1:00}~{2}", termList[i].months[j].month, termList[i].months[j].day, termList[i].months[j].twDate );
                    }
                }

                if (string.IsNullOrEmpty(ret))
                {
                    ret = year + mmdd;
                }
                else
                {
                    ret += "," + year + mmdd;
                }
            }
            return ret;
        }

        /// <summary>
        /// Read by Open to pick the starting visit type, and by the input command to choose how the
        /// selection is mapped.
        /// </summary>
        public int SelectMode { get; set; }

        /// <summary>
        /// Writes back the codes that Open reads: 1 for year, 2 for month and 3 for day, with 3
        /// also used when no option is checked.
        /// </summary>
        protected void SaveIndateViewYmd()
        {
            if (optYear.Checked)
            {
                Model.Config.InDateViewYmd = 1;
            }
            else if (optMonth.Checked)
            {
                Model.Config.InDateViewYmd = 2;
            }
            else if (optDay.Checked)
            {
                Model.Config.InDateViewYmd = 3;
            }
            else
            {
                Model.Config.InDateViewYmd = 3;
            }
            Model.Config.InDateViewIncludeDisease = chkIncludeDisease.Checked;
        }
    }
}
