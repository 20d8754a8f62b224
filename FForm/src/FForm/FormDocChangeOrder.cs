/*
 * Dialog that lets the user type a new order number for one document and saves it. Model and
 * Document must be set before Open, which adds the native text box to the host window and fills
 * it. Command handles the button ids: 10 checks that the text is a whole number, stores it through
 * ChangeOrderDocument and closes, while 20 just closes.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

#pragma warning disable 1591        // ignore warning

namespace FForm
{
  /// <summary>
  /// Dialog to set a document's order number.
  /// </summary>
  public class FormDocChangeOrder : UBControl
  {
    protected UBBorderTextBox edOrder = new UBBorderTextBox();

    protected UBButton btnOK = new UBButton();
    protected UBButton btnClose = new UBButton();

    public FormDocChangeOrder()
    {
      // The ids given to Create are the ones Command switches on.
      btnOK.Create(10, 0, 0, 100, 30);
      btnOK.Caption = "확인";
      btnClose.Create(20, 0, 0, 100, 30);
      btnClose.Caption = "취소";

      AddControl(btnOK);
      AddControl(btnClose);
    }

    public FormModel Model { get; set; }
    public UBDocumentModelData Document { get; set; }

    protected override void RefreshLayout()
    {
      // Buttons hang from the right edge: a 300 wide dialog puts OK at x 182 and Cancel at 240,
      // leaving an 8 pixel gap.
      btnOK.SetBounds(width - 118, height - 50, 50, 30);
      btnClose.SetBounds(width - 60, height - 50, 50, 30);
      // The box keeps a 20 pixel right margin, so a 300 wide dialog gives it a width of 140.
      this.edOrder.SetBounds(140, 54, (int)width - 160, 30);
    }

    public override void Open(UBCursor cursor)
    {
      Cursor = cursor;
      FormTheme.ApplyActiveColorSet(btnOK, Cursor);
      AddWinControl(edOrder);
      // The box is filled from DocumentLibInfoOLD.
      edOrder.Text = Document.DocumentLibInfoOLD;
    }

    public override void Command(int id, int cmd, UBCursor cursor)
    {
      switch (id)
      {
        case 10:
          // Text that is only spaces passes this check, then fails the parse and gets the
          // digits-only message.
          if (string.IsNullOrEmpty(edOrder.Text))
          {
            UBMsgBox.Show("서식순서를 입력하세요");
            return;
          }

          try
          {
            // The parse result is only used to validate; the text is saved as typed, so " 5"
            // passes and is stored with its spaces.
            Convert.ToInt32(this.edOrder.Text);
          }
          catch
          {
            UBMsgBox.Show("서식순서에 숫자만 입력가능합니다.");
            return;
          }

          Model.Doc.Documents.ChangeOrderDocument(Document.DocumentID, edOrder.Text);
          cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE);
          break;

        case 20:
          cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE);
          break;
      }
    }

    protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
    {
      Font font = new Font("맑은 고딕", 10);
      SolidBrush brush = new SolidBrush(Color.FromArgb(34, 34, 34));
      StringFormat format = new StringFormat();
      format.LineAlignment = StringAlignment.Center;

      RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);
      // The caption sits above the box, which starts at y 54.
      rc.X += 20;
      rc.Y += 20;
      rc.Height = 30;
      UBControl.DrawCaption(g, "변경할 서식 순서", font, brush, rc, format);

      RenderChilds(g, left, top, cursor);
    }
  }
}
