/*
 * Wraps a panel control in a borderless modal dialog with a caption bar and its own cursor over
 * the shared model. On load the panel is opened with that cursor and laid out. Any command the
 * panel sends goes to Command, which records the id and sub-command and closes the dialog. The
 * caller reads ResultID after ShowDialog returns. On close, the current bounds go to the savePos
 * callback, so the next dialog of that kind opens in the same place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    /// <summary>
    /// Dialog the main window opens a panel in (patient, disease, symptom, issued documents,
    /// samples, settings, doctor, visit period, form picker). -100 closes it; any other command
    /// the panel sends ends it with OK and is kept in ResultID for the main window. The position
    /// is remembered in the configuration.
    /// </summary>
    public class FormPanelDlg : UBForm, UBIMainForm
    {
        protected UBCtrlCaptionBar captionBar = new UBCtrlCaptionBar();
        protected UBControl panel;
        protected Action<Rectangle> savePos;

        public int ResultID { get; protected set; }
        public int ResultSubCmd { get; protected set; }

        public FormPanelDlg(FormModel model, UBControl panel, string caption, Size size, Rectangle pos, Action<Rectangle> savePos)
        {
            this.panel = panel;
            this.savePos = savePos;
            cursor = new UBCursorFForm { Model = model };
            cursor.MainForm = this;
            cursor.Wnd = this;
            cursor.Popup = m_popup;

            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            ShowInTaskbar = false;
            KeyPreview = true;
            Font = new Font("맑은 고딕", 9F);
            BackFormColor = Color.White;
            Text = caption;
            MinimumSize = size;
            // A saved rectangle with a positive size is used but grown to at least the minimum
            // size at the same top-left corner. For example, a saved 600x400 with a 700x640
            // minimum becomes 700x640. With no saved size, the dialog is centred on its owner at
            // the given size.
            if (pos.Width > 0 && pos.Height > 0)
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = Rectangle.Union(pos, new Rectangle(pos.Location, MinimumSize));
            }
            else
            {
                StartPosition = FormStartPosition.CenterParent;
                ClientSize = size;
            }

            AddControl(captionBar);
            AddControl(panel);
            captionBar.Create(10, 0, 0, Width, 34);
            captionBar.EnableMinimize = false;
            captionBar.EnableMaximize = false;
            captionBar.CaptionFontSize = 10f;
            captionBar.CaptionBold = false;
            captionBar.Caption = caption;
            // Preset to -100, so the result reads as closed until Command stores another id.
            ResultID = -100;
        }

        public UBCursor PanelCursor
        {
            get { return cursor; }
        }

        public void Command(int id, int subCmd = 0)
        {
            ResultID = id;
            ResultSubCmd = subCmd;
            // Only the caption bar's close id cancels. Every other id, including one the panel
            // chooses itself, ends the dialog with OK and stays in ResultID.
            DialogResult = id == UBCtrlCaptionBar.ID_CLOSE ? DialogResult.Cancel : DialogResult.OK;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            panel.Open(cursor);
            RefreshLayout();
        }

        protected override void RefreshLayout()
        {
            // The panel field is null until the constructor body sets it, so layout calls made
            // before that do nothing.
            if (panel == null) return;
            // The caption bar is laid out 28 pixels high, not the 34 it was created with. Its
            // bounds become the caption area, and the panel takes the rest of the height.
            captionBar.SetBounds(0, 0, Width, 28);
            CaptionArea = captionBar.Bounds;
            panel.SetBounds(0, 28, Width, Height - 28);
        }

        protected override void CloseLayout()
        {
            if (savePos != null) savePos(Bounds);
        }
    }
}
