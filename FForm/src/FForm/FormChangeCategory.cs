/*
 * Shows a dialog for moving one stored form document to another category and document type,
 * renaming it, or deleting it. Open must run after Model and Document are set. It fills the first
 * combo with every category and the second with the types of the chosen category, preselecting the
 * document's current values. Changing the first combo rebuilds the second through the shared
 * selectCategory and selectType fields. Command handles the three buttons by their ids: 10
 * deletes, 20 validates and saves, 30 closes.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;

#pragma warning disable 1591        // ignore warning

namespace FForm
{
  public class FormChangeCategory : UBControl
  {
    /// <summary>
    /// Title editor and the two category combos are native controls; Open adds them to the window,
    /// while the buttons are added as child controls in the constructor.
    /// </summary>
    protected UBBorderTextBox edTitle = new UBBorderTextBox();
    protected UBComboBox cmbCategory1 = new UBComboBox();
    protected UBComboBox cmbCategory2 = new UBComboBox();

    protected UBButton btnDelete = new UBButton();
    protected UBButton btnOK = new UBButton();
    protected UBButton btnClose = new UBButton();

    public FormChangeCategory()
    {
      // Ids 10, 20 and 30 given to Create are the ids that Command switches on.
      btnDelete.Create(10, 0, 0, 100, 30);
      btnDelete.Caption = "서식삭제";
      btnOK.Create(20, 0, 0, 100, 30);
      btnOK.Caption = "저장";
      btnClose.Create(30, 0, 0, 100, 30);
      btnClose.Caption = "취소";

      AddControl(btnDelete);
      AddControl(btnOK);
      AddControl(btnClose);

      cmbCategory1.ButtonImage = global::NorlaDor.Ysr.Properties.Resources.ComboButton;
      cmbCategory2.ButtonImage = global::NorlaDor.Ysr.Properties.Resources.ComboButton;
    }

    public FormModel Model { get; set; }
    public UBDocumentModelData Document { get; set; }

    /// <summary>
    /// Buttons are anchored to the bottom edge and the combos share the title box's width. edTitle
    /// must be sized first because cw reads its Width: for a width of 500 the title is 340 wide, cw
    /// is 165, the first combo spans 110..275 and the second starts at 283 with width 167.
    /// </summary>
    protected override void RefreshLayout()
    {
      btnOK.SetBounds(width - 118, height - 50, 50, 30);
      btnClose.SetBounds(width - 60, height - 50, 50, 30);
      btnDelete.SetBounds(12, height - 50, 95, 30);

      edTitle.SetBounds(110, 100, (int)width - 160, 30);

      int cw = (edTitle.Width - 10) / 2;

      cmbCategory1.SetBounds(110, 62, cw, 30);
      cmbCategory2.SetBounds(110 + cw + 8, 62, cw + 2, 30);
    }

    public override void Open(UBCursor cursor)
    {
      Cursor = cursor;
      FormTheme.ApplyActiveColorSet(btnOK, Cursor);

      AddWinControl(cmbCategory1);
      AddWinControl(cmbCategory2);
      AddWinControl(edTitle);

      // Each category is added in list order, so the loop index i is also its combo index; when
      // several categories share the document's id, the last match wins.
      selectCategory = null;
      for (int i = 0; i < Model.Doc.Documents.Category.Count; i++)
      {
        cmbCategory1.Items.Add(Model.Doc.Documents.Category[i]);

        if (this.Model.Doc.Documents.Category[i].CategoryID == this.Document.CategoryID)
        {
          cmbCategory1.SelectedIndex = i;
          selectCategory = this.Model.Doc.Documents.Category[i];
        }
      }

      // Document type is looked up only when the document's category was found; otherwise the
      // second combo starts empty with nothing selected.
      selectType = null;
      if (selectCategory != null)
      {
        for (int i = 0; i < Model.Doc.Documents.DocumentType.Count; i++)
        {
          if (this.Document.DocumentTypeID == this.Model.Doc.Documents.DocumentType[i].DocumentTypeID)
          {
            selectType = this.Model.Doc.Documents.DocumentType[i];
          }
        }
      }

      edTitle.Text = Document.Title;

      ConstructCategorySubItem();

      // Handler is attached only after the initial selection, so setting SelectedIndex above does
      // not rebuild the type list a second time.
      cmbCategory1.SelectedIndexChanged += new EventHandler(CmbCategory1_SelectedIndexChanged);
    }

    /// <summary>
    /// Category and type used to fill and preselect the second combo; the type stays as loaded in
    /// Open even after the user picks another category.
    /// </summary>
    protected UBDocumentCategoryData selectCategory;
    protected UBDocumentTypeData selectType;

    private void CmbCategory1_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.selectCategory = (UBDocumentCategoryData)cmbCategory1.SelectedItem;
      ConstructCategorySubItem();
    }

    /// <summary>
    /// Refills the second combo with the types whose CategoryID equals selectCategory's, and
    /// reselects selectType if it is among them. idx always holds the index the next added item
    /// will get: the first match is added at 0 and checked against 0, then idx becomes 1.
    /// </summary>
    protected void ConstructCategorySubItem()
    {
      cmbCategory2.Items.Clear();
      if (selectCategory != null)
      {
        int idx = 0;
        for (int j = 0; j < Model.Doc.Documents.DocumentType.Count; j++)
        {
          if (Model.Doc.Documents.DocumentType[j].CategoryID == selectCategory.CategoryID)
          {
            cmbCategory2.Items.Add(Model.Doc.Documents.DocumentType[j]);

            if (this.selectType != null && this.selectType.DocumentTypeID == Model.Doc.Documents.DocumentType[j].DocumentTypeID)
            {
              cmbCategory2.SelectedIndex = idx;
            }

            idx = cmbCategory2.Items.Count;
          }
        }
      }
    }

    /// <summary>
    /// Draws the two field labels to the left of the controls, the second 38 units below the first,
    /// then the child buttons.
    /// </summary>
    protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
    {
      Font font = new Font("맑은 고딕", 10);
      SolidBrush brush = new SolidBrush(Color.FromArgb(34, 34, 34));
      StringFormat format = new StringFormat();
      format.LineAlignment = StringAlignment.Center;

      RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
      rc.X += 50;
      rc.Y += 28;
      rc.Height = 30;
      UBControl.DrawCaption(g, "분류", font, brush, rc, format);

      rc.Y += 38;
      UBControl.DrawCaption(g, "서식명", font, brush, rc, format);

      RenderChilds(g, left, top, cursor);
    }

    public override void Command(int id, int cmd, UBCursor cursor)
    {
      switch (id)
      {
        // Delete asks for confirmation first; only on Yes is the library download status cleared,
        // the document removed and the dialog closed.
        case 10:
          UBMsgBox msgbox = new UBMsgBox();
          msgbox.AddExtButton((int)System.Windows.Forms.DialogResult.Yes, "삭제");
          msgbox.AddExtButton((int)System.Windows.Forms.DialogResult.No, "삭제안함");
          msgbox.DefaultButton = (int)System.Windows.Forms.DialogResult.Yes;

          msgbox.Msg = "'" + Document.Title + "'서식을 삭제하시겠습니까?";
          msgbox.Caption = "확인";
          msgbox.MsgIcon = global::NorlaDor.Ysr.Properties.Resources.warning;
          if (msgbox.Show() == DialogResult.Yes)
          {
            Model.Doc.Lib.RemoveDownloadStatus(Document.DocumentLibID);
            Model.Doc.Documents.DeleteDocument(Document.DocumentID);
            cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE);
          }

          break;

        // Save requires a selection in both combos and shows a message and stays open if either is
        // missing. On success it writes the choices and title into Document and persists them
        // through UpdateCategory before closing.
        case 20:
          if (cmbCategory1.SelectedIndex == -1)
          {
            UBMsgBox.Show("카테고리를 선택하세요");
            return;
          }

          if (cmbCategory2.SelectedIndex == -1)
          {
            UBMsgBox.Show("분류를 선택하세요");
            return;
          }

          UBDocumentCategoryData category = (UBDocumentCategoryData)cmbCategory1.SelectedItem;
          UBDocumentTypeData subCategory = (UBDocumentTypeData)cmbCategory2.SelectedItem;

          Document.CategoryID = category.CategoryID;
          Document.DocumentTypeID = subCategory.DocumentTypeID;
          Document.Title = edTitle.Text;

          Model.Doc.Documents.UpdateCategory(Document.DocumentID, Document.CategoryID, Document.DocumentTypeID, Document.Title);

          cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE);

          break;

        case 30:
          cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE);
          break;
      }
    }
  }
}
