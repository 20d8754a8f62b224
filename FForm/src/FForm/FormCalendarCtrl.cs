/*
 * Draws a calendar in which each day that the attached model's record reports as having a visit
 * date gets a small filled dot; with no model set, no dots are drawn.
 */
using System;

using System.Drawing;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormCalendarCtrl : UBCtrlCalendar
    {
        public FormModel Model { get; set; }

        public FormCalendarCtrl() { }

        protected override void RenderDay(Graphics g, int day, RectangleF rcDay)
        {
            if (Model == null)
            {
                return;
            }

            DateTime test = new DateTime();
            test = new DateTime(_date.Year, _date.Month, day); 

            if (Model.Record.HasInDate(test))
            {
                SolidBrush b = new SolidBrush(Color.FromArgb(21, 126, 251));
                RectangleF rc = rcDay;
                // Centers the 8-unit dot at the top of the cell: a cell at X 100 with width 40
                // gives a dot spanning 116 to 124.
                rc.X = rcDay.X + rcDay.Width / 2 - 4;
                rc.Y = rcDay.Y;
                rc.Height = 8;
                rc.Width = 8;

                g.FillEllipse(b, rc);
            }

            
 
        }
    }
}
