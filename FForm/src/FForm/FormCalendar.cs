/*
 * Popup date picker that wraps a calendar grid with month-step buttons, a today button and apply
 * and close buttons, and writes the chosen date back into the form model. Clicks arrive in Command
 * by child ID. The month and today buttons keep the popup open. Apply, close and a cmd 1 from the
 * grid either forward to a Dispatcher, if one is set, or write to the model's mapper and mediator
 * and then close the main form. Rendering remembers where the year digits are drawn, so hovering
 * outlines them and a click there toggles the grid's display.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.Properties;

namespace FForm
{
    public class FormCalendar : UBControl
    {
        /// <summary>
        /// Setting the model also hands it to the inner calendar, so both read the same model; Open
        /// pushes it again.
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
                calendar.Model = value;
            }
        }

        protected FormModel model;
        /// <summary>
        /// Create gives the grid ID 30, which is the case Command handles for a choice made in the
        /// grid itself.
        /// </summary>
        protected FormCalendarCtrl calendar = new FormCalendarCtrl();
        /// <summary>
        /// Prev and next use IDs 10 and 20; select, close and today use 100, 110 and 200, and
        /// Command switches on these numbers.
        /// </summary>
        protected UBIconButton btnPrevMonth = new UBIconButton();
        protected UBIconButton btnNextMonth = new UBIconButton();
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnClose = new UBButton();
        protected UBButton btnToday = new UBButton();

        /// <summary>
        /// The calendar starts on today's date and ApplyWorkDate starts off, so by default a pick
        /// with no target field writes nothing but still closes the popup.
        /// </summary>
        public FormCalendar()
        {
            btnPrevMonth.ID = 10;
            btnPrevMonth.Icon = Resources.LeftRoundButton;
            btnNextMonth.ID = 20;
            btnNextMonth.Icon = Resources.RightRoundButton;
            AddControl(btnPrevMonth);
            AddControl(btnNextMonth);

            AddControl(calendar);
            calendar.Create(30, 0, 0, 0, 0);
            calendar.Date = DateTime.Today;

            btnSelect.ID = 100;
            btnSelect.Caption = "적용";
            btnClose.ID = 110;
            btnClose.Caption = "닫기";
            AddControl(btnSelect);
            AddControl(btnClose);

            btnToday.ID = 200;
            btnToday.Caption = "오늘";
            AddControl(btnToday);

            ApplyWorkDate = false;
        }
        /// <summary>
        /// When true, a pick that does not fill a date field (or, from the grid, an opinion field)
        /// sets the work date on both the mediator and the mapper.
        /// </summary>
        public bool ApplyWorkDate
        {
            get;
            set;
        }
        protected bool bVisibleButton = true;
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;

                // These flags come from bVisibleButton whatever value is, so SetVisibleButton only
                // takes effect at the next Visible assignment.
                btnSelect.Visible = bVisibleButton;
                btnClose.Visible = bVisibleButton;
            }
        }
        public void SetVisibleButton(bool v)
        {
            bVisibleButton = v;
        }
        protected UBControl dispatcher { get; set; }
        /// <summary>
        /// Write-only; once set, apply and close are forwarded to this control as Command(ID, 0 or
        /// -1) instead of touching the model, and the calendar gets the same target.
        /// </summary>
        public UBControl Dispatcher
        {
            set
            {
                calendar.Dispatcher = value;
                dispatcher = value;
            }
        }

        /// <summary>
        /// Children are placed around the horizontal centre x: with width 300, x is 150, so prev
        /// spans 65 to 91 and next 205 to 231, around the 100-wide title drawn from 100 to 200.
        /// </summary>
        protected override void RefreshLayout()
        {
            float x = width / 2;
            btnPrevMonth.SetBounds(x - 85, 20, 26, 26);
            btnNextMonth.SetBounds(x + 55, 20, 26, 26);
            btnToday.SetBounds(width - 52, 20, 40, 26);

            // Inset 24 on each side, 72 from the top, leaving 64 at the bottom for the button row
            // placed 40 above the bottom edge.
            calendar.SetBounds(24, 72, width - 48, height - 136);

            // Select ends at x and close starts at x + 5, so the pair sits centred with a 5-pixel
            // gap.
            btnSelect.SetBounds(x - 60, height - 40, 60, 30);
            btnClose.SetBounds(x + 5, height - 40, 60, 30);

            // Height follows width: a width of 300 gives a height of 330.
            rcBounds.Height = width + 30;
        }
        /// <summary>
        /// Year hit area from the last render; empty before the first render, so early clicks miss
        /// it.
        /// </summary>
        protected RectangleF rcYear;
        /// <summary>
        /// Set by _MouseMove; when true the next render outlines the year.
        /// </summary>
        protected bool bOverYear;
        protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
            SolidBrush brush = new SolidBrush(Color.White);
            g.FillRectangle(brush, rc);
            Font font = new Font("맑은 고딕", 16, FontStyle.Bold);
            SolidBrush fontBrush = new SolidBrush(UBControl.textColor);
            Pen pen = new Pen(Color.FromArgb(204, 209, 217));

            // Title box is 100 wide and 30 high, centred horizontally 15 below the top; rcYear
            // starts as a copy of it.
            RectangleF rcTitle = rc;
            rcTitle.X = rcTitle.X + rcTitle.Width / 2 - 50;
            rcTitle.Y += 15;
            rcTitle.Width = 100;
            rcTitle.Height = 30;
            rcYear = rcTitle;

            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            // The month is not zero-padded, so the text is the year, a dot, then one or two month
            // digits.
            string s = string.Format("{0}.{1}", calendar.Date.Year, calendar.Date.Month);
            g.DrawString(s, font, fontBrush, rcTitle, format);

            StringFormat format2 = new StringFormat();
            format2.LineAlignment = StringAlignment.Center;
            format2.Alignment = StringAlignment.Center;
            // Range 0 to 4 covers the first four characters, the digits of a four-digit year; only
            // X and Width come from the measurement, so rcYear keeps the title's Y and height.
            List<CharacterRange> list = new List<CharacterRange>();
            list.Add(new CharacterRange(0, 4));
            format2.SetMeasurableCharacterRanges(list.ToArray());
            Region[] regions = g.MeasureCharacterRanges(s, font, rcTitle, format2);
            rcYear.X = regions[0].GetBounds(g).X;
            rcYear.Width = regions[0].GetBounds(g).Width;

            if (bOverYear == true)
            {
                using (GraphicsPath path = GetRoundRect(rcYear, 4))
                {
                    g.DrawPath(pen, path);
                }
            }

            // The frame is 12 in from each side and 60 down, 12 outside the grid's 24 inset and 72
            // top; the extra 24 in height leaves 12 below the grid too.
            RectangleF rcV = rc;
            rcV.X += 12;
            rcV.Width = rc.Width - 24;
            rcV.Y += 60;
            rcV.Height = calendar.Bounds.Height + 24;
            using (GraphicsPath path = GetRoundRect(rcV, 4))
            {
                g.DrawPath(pen, path);
            }

            // Children are drawn last so they sit over the background and frames.
            for (int i = 0; i < Childs.Count; ++i)
            {
                Childs[i].Render(g, left + x, top + y, cursor);
            }
        }
        /// <summary>
        /// Unknown IDs fall through with no effect.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 10:
                    {
                        calendar.Prev();
                        cursor.KeepPopup = true;
                    }
                    break;
                case 20:
                    {
                        calendar.Next();
                        cursor.KeepPopup = true;
                    }
                    break;
                case 30:
                    {
                        // Only cmd 1 from the grid applies the choice; other grid commands do
                        // nothing here.
                        if (cmd == 1)
                        {
                            // A dispatcher takes precedence: it gets this control's ID with cmd 0,
                            // and the model is not written nor the popup closed here.
                            if (dispatcher != null)
                            {
                                dispatcher.Command(ID, 0, cursor);
                                return;
                            }
                            // A read-only work document ends the command with the popup still
                            // open.
                            if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly == true)
                            {
                                return;
                            }
                            // Index -1 means no target field; otherwise the first matching rule
                            // wins: a date field gets the selection formatted with the mediator's
                            // format and is then checked, an opinion field gets the text added,
                            // else the work date is set if ApplyWorkDate is on.
                            if (Model.Mediator.Index != -1)
                            {
                                if (Model.Mapper.IsAcceptableDate(Model.Mediator.FieldID) == true)
                                {
                                    Model.Mapper.AssignDataInfo(Model.Mediator.Index,
                                        calendar.Select.ToString(Model.Mediator.FormatString),
                                        Model.Mediator.FieldOption);
                                    Model.Mapper.CheckValue(Model.Mediator.Index);
                                }
                                else if (Model.Mapper.IsAcceptableOpinion == true)
                                {
                                    Model.Mapper.AddDataInfo(Model.Mediator.Index,
                                        calendar.Select.ToString(Model.Mediator.FormatString));
                                }
                                else if (ApplyWorkDate == true)
                                {
                                    Model.Mediator.WorkDate = calendar.Date;
                                    Model.Mapper.AssignWorkDate(calendar.Select);
                                }
                            }
                            else if (ApplyWorkDate == true)
                            {
                                Model.Mediator.WorkDate = calendar.Date;
                                Model.Mapper.AssignWorkDate(calendar.Select);
                            }

                            // Reached on every path that did not return early, so the popup closes
                            // even when nothing was written.
                            cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                        }
                    }
                    break;
                // Same flow as a grid pick, except the date field is not checked with CheckValue
                // and opinion fields get nothing.
                case 100:
                    {
                        if (dispatcher != null)
                        {
                            dispatcher.Command(ID, 0, cursor);
                            return;
                        }
                        if (Model.WorkDocument != null && Model.WorkDocument.IsReadOnly == true)
                        {
                            return;
                        }
                        if (Model.Mediator.Index != -1)
                        {
                            if (Model.Mapper.IsAcceptableDate(Model.Mediator.FieldID) == true)
                            {
                                Model.Mapper.AssignDataInfo(Model.Mediator.Index,
                                    calendar.Select.ToString(Model.Mediator.FormatString),
                                    Model.Mediator.FieldOption);
                            }
                            else if (ApplyWorkDate == true)
                            {
                                Model.Mediator.WorkDate = calendar.Date;
                                Model.Mapper.AssignWorkDate(calendar.Select);
                            }

                        }
                        else if (ApplyWorkDate == true)
                        {
                            Model.Mediator.WorkDate = calendar.Date;
                            Model.Mapper.AssignWorkDate(calendar.Select);
                        }
                        cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    }
                    break;
                case 110:
                    if (dispatcher != null)
                    {
                        // Close sends cmd -1, unlike the 0 sent on apply.
                        dispatcher.Command(ID, -1, cursor);
                        return;
                    }
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;
                case 200:
                    {
                        // Moves the grid to today without applying it.
                        calendar.Date = DateTime.Today;
                        cursor.KeepPopup = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// Stores the cursor and pushes Model to the calendar again before the popup is used.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;
            calendar.Model = Model;
        }
        /// <summary>
        /// Both directions use the current culture's date format; the setter throws when
        /// DateTime.Parse cannot read the text.
        /// </summary>
        public string DateString
        {
            get
            {
                return calendar.Date.ToShortDateString();
            }
            set
            {
                calendar.Date = DateTime.Parse(value);
            }
        }
        public DateTime Date
        {
            get
            {
                return calendar.Date;
            }
            set
            {
                calendar.Date = value;
            }
        }
        /// <summary>
        /// A click on the year toggles the grid's display and is still passed to the base handler.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            if (rcYear.Contains(px, py) == true)
            {
                calendar.ToggleDisplay(cursor);
            }
            return base._LButtonDown(px, py, cursor);
        }
        protected override bool _MouseMove(float px, float py, UBCursor cursor)
        {
            // Only records hover state; the outline appears or goes at the next render.
            bOverYear = rcYear.Contains(px, py);

            return base._MouseMove(px, py, cursor);
        }
        protected override bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            return base._LButtonDblClk(px, py, cursor);
        }
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            return base._LButtonUp(px, py, cursor);
        }
    }
}
