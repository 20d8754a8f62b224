/*
 * Provides a symptom search panel: a combo chooses whether to search by code (index 0) or by name
 * (1), a text box holds the search term, and a report lists the matches. Searches go through
 * LoadSymptom to the report's Load, which also saves the chosen search type to the config.
 * Keyboard handling passes control between the text box and the list through Cursor.KeyControl.
 * Selecting a result through the input button or a list command appends its symptom text to the
 * mapper at the mediator's current index.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

#pragma warning disable 1591        // ignore warning

namespace FForm
{
  public class FormSearchSymptom : UBControl
  {
    protected UBComboBox cmbSearch = new UBComboBox();
    protected UBButton btnSearch = new UBButton();
    protected UBButton btnSelect = new UBButton();
    protected UBButton btnClose = new UBButton();
    protected FormSearchSymptomReport lstSymptom = new FormSearchSymptomReport();
    protected UBBorderTextBox txtSearch = new UBBorderTextBox();
    /// <summary>
    /// Last list item seen by list command 30, so the same selection is not appended twice in a
    /// row.
    /// </summary>
    protected FormSearchSymptomReportItem oldItem = null;

    public FormSearchSymptom()
    {
      btnSearch.Create(10, 0, 0, 100, 30);
      btnSearch.Caption = "검색";
      btnSelect.Create(20, 0, 0, 100, 30);
      btnSelect.Caption = "입력";
      btnClose.Create(25, 0, 0, 100, 30);
      btnClose.Caption = "닫기";

      lstSymptom.Create(30, 0, 0, 100, 100);
      lstSymptom.HasBorder = false;
      lstSymptom.RoundRT = false;
      lstSymptom.RoundLT = false;

      AddControl(btnSearch);
      AddControl(btnSelect);
      AddControl(btnClose);
      AddControl(lstSymptom);

      cmbSearch.Items.Add("코드");
      cmbSearch.Items.Add("명칭");
      cmbSearch.SelectedIndex = 1;
      cmbSearch.ButtonImage = global::NorlaDor.Ysr.Properties.Resources.ComboButton;

      txtSearch.Font = new Font("맑은 고딕", 10);
      txtSearch.BorderStyle = BorderStyle.None;
      txtSearch.EmptyString = "검색어 입력";

      txtSearch.PreviewKeyDown += new PreviewKeyDownEventHandler(TxtSearch_PreviewKeyDown);
      txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtSearch_KeyDown);
      txtSearch.GotFocus += new EventHandler(TxtSearch_GotFocus);
    }

    /// <summary>
    /// Taking focus clears KeyControl so key presses go to the text box instead of the list.
    /// </summary>
    void TxtSearch_GotFocus(object sender, EventArgs e)
    {
      if (this.Cursor != null)
      {
        this.Cursor.KeyControl = null;
      }
    }

    /// <summary>
    /// Return or F5 searches unless the list holds keyboard control, then repaints and refocuses
    /// the text box. Up and Down are marked handled; any other key takes keyboard control back from
    /// the list.
    /// </summary>
    private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F5)
      {
        if (this.Cursor != null && this.Cursor.KeyControl != null) return;
        LoadSymptom(true);
        this.Cursor.Wnd.Invalidate(false);
        this.txtSearch.Focus();
      }
      else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
      {
        e.Handled = true;
      }
      else if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
      {
        this.Cursor.KeyControl = null;
      }
    }

    /// <summary>
    /// Escape on an empty text box closes the window; otherwise it just clears the text.
    /// </summary>
    private void TxtSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        if (string.IsNullOrEmpty(this.txtSearch.Text))
        {
          if (this.Cursor != null)
          {
            this.Cursor.Wnd.Close();
          }
        }
        this.txtSearch.Text = "";
      }
    }

    public FormModel Model { get; set; }

    /// <summary>
    /// Native combo and text box are offset by the panel's x and y; the other controls get bounds
    /// without that offset.
    /// </summary>
    protected override void RefreshLayout()
    {
      this.cmbSearch.SetBounds((int)x + 12, (int)y + 8, 95, 30);
      this.txtSearch.SetBounds((int)x + 115, (int)y + 8, 150, 30);
      btnSearch.SetBounds(273, 8, 60, 30);
      lstSymptom.SetBounds(12, 46, width - 24, height - 106);
      btnSelect.SetBounds(width / 2 - 55, height - 50, 50, 30);
      btnClose.SetBounds(width / 2 + 5, height - 50, 50, 30);
    }

    protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
    {
      this.RenderChilds(g, left, top, cursor);
    }

    /// <summary>
    /// Model must be set before Open, since it restores the search type from Model.Config and hands
    /// Model to the report, whose columns are built when Model is assigned. The first load runs
    /// with bSearching false, so it neither selects a row nor gives the list keyboard control.
    /// </summary>
    public override void Open(UBCursor cursor)
    {
      Cursor = cursor;
      FormTheme.ApplyActiveColorSet(btnSelect, Cursor);

      cursor.Wnd.Controls.Add(cmbSearch);

      this.txtSearch.Text = "";
      this.txtSearch.ImeMode = ImeMode.Hangul;
      cursor.Wnd.Controls.Add(this.txtSearch);

      cmbSearch.SelectedIndex = Model.Config.SearchSymptomType;

      lstSymptom.Model = Model;
      lstSymptom.Open(cursor);

      LoadSymptom(false);

      Trace.Write(NorlaDor.Win32.ImmGetContext(Cursor.Wnd.Handle));
      Trace.Write("--");
    }

    public override void CloseUp(UBCursor cursor)
    {
      lstSymptom.CloseUp(cursor);
    }

    /// <summary>
    /// Saves the current search type so the next Open restores it.
    /// </summary>
    public void LoadSymptom(bool bSearch = false)
    {
      lstSymptom.Load(cmbSearch.SelectedIndex, txtSearch.Text, bSearch);
      Model.Config.SearchSymptomType = cmbSearch.SelectedIndex;
    }

    public override void Command(int id, int cmd, UBCursor cursor)
    {
      switch (id)
      {
        case 10:
          LoadSymptom(true);
          break;

        // Input button appends nothing when the work document's RecordType is 0 or no list item is
        // selected.
        case 20:
          if (this.Model.WorkDocument != null && this.Model.WorkDocument.RecordType == 0) break;
          FormSearchSymptomReportItem item = (FormSearchSymptomReportItem)lstSymptom.SelectedItem;
          if (item != null)
          {
            Model.Mapper.AppendSymptom(Model.Mediator.Index, item.Symptom.symptom);
          }
          break;

        // Saves the search type, then asks the main form to toggle the symptom panel.
        case 25:        // close
          Model.Config.SearchSymptomType = cmbSearch.SelectedIndex;
          cursor.MainForm.Command(Main.PANEL_SYMPTOM);
          break;

        // Id 30 is the result list; cmd 1 appends the selected symptom when it differs from the
        // previous one and is not null, and nothing is appended while the work document is
        // read-only.
        case 30:
          if (this.Model.WorkDocument != null && this.Model.WorkDocument.IsReadOnly) break;

          if (cmd == 1)
          {
            var nowItem = (FormSearchSymptomReportItem)lstSymptom.SelectedItem;
            if (this.oldItem != nowItem && nowItem != null)
            {
              Model.Mapper.AppendSymptom(Model.Mediator.Index, nowItem.Symptom.symptom);
            }
            this.oldItem = nowItem;
          }
          break;
      }
    }

    public void Focus()
    {
      txtSearch.Focus();
      this.Cursor.KeyControl = null;
    }

    public void OnClose()
    {
      Model.Config.SearchSymptomType = cmbSearch.SelectedIndex;
    }
  }
}
