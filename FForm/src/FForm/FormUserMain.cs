/*
 * Doctor picker: a search box above a FormUserList, with search, select and close buttons. The
 * search box is a Windows Forms control added to the window in Open, while the buttons and list
 * are child controls. Command handles ids 10, 20, 30 and 40, the ids the constructor gives the
 * search button, list, select button and close button. Choosing a doctor passes it to
 * model.Mapper.AssignUser and sends command 1010 to the main form; closing sends 1010 without a
 * selection.
 */
using System.Drawing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;

namespace FForm
{
    public class FormUserMain : UBControl
    {
        protected FormModel model;
        /// <summary>
        /// Setting the model also hands it to the list, which needs it before it can load.
        /// </summary>
        public FormModel Model
        {
            get { return model; }
            set
            {
                model = value;
                list.Model = value;
            }
        }
        protected UBBorderTextBox txtSearch = new UBBorderTextBox();
        protected UBButton btnSearch = new UBButton();
        protected FormUserList list = new FormUserList();
        protected UBButton btnSelect = new UBButton();
        protected UBButton btnClose = new UBButton();
        public FormUserMain()
        {
            btnSearch.Create(10, 0, 0, 100, 30);
            btnSearch.Caption = "검색";
            btnSelect.Create(30, 0, 0, 100, 30);
            btnSelect.Caption = "입력";
            btnClose.Create(40, 0, 0, 100, 30);
            btnClose.Caption = "닫기";			
			list.Create(20, 0, 0, 100, 100);
			list.HasBorder = false; 
			list.RoundRT = false;
			list.RoundLT = false;
			
			AddControl(btnSearch);
            AddControl(list);
            AddControl(btnSelect);
            AddControl(btnClose);


            txtSearch.Font = new Font("맑은 고딕", 10);
            txtSearch.BorderStyle = BorderStyle.None;
            txtSearch.EmptyString = "ID, 의사명";
            txtSearch.PreviewKeyDown += TxtSearch_PreviewKeyDown;
            txtSearch.KeyDown += TxtSearch_KeyDown;
        }
        /// <summary>
        /// Enter or F5 searches unless some control holds Cursor.KeyControl, then returns focus to
        /// the box. Up and Down are marked handled so the box ignores them. Any other key clears
        /// KeyControl, so the next Enter searches again.
        /// </summary>
        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F5)
            {
                if (Cursor != null)
                {
                    if (Cursor.KeyControl != null)
                    {
                        return;
                    }
                }
                list.Load(txtSearch.Text);
                Cursor.Wnd.Invalidate(false);
                txtSearch.Focus();
            }
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                e.Handled = true;
            }
            else
            {
                if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
                {
                    Cursor.KeyControl = null;
                }
            }
        }

        /// <summary>
        /// Escape on an empty box closes the window; on a non-empty box it only clears the text.
        /// </summary>
        private void TxtSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (string.IsNullOrEmpty(txtSearch.Text))
                {
                    if (Cursor != null)
                    {
                        Cursor.Wnd.Close();
                    }
                }
                txtSearch.Text = "";
            }
        }
        /// <summary>
        /// The search box is a window control, so it is offset by this control's x and y, while the
        /// buttons and list are placed relative to this control. The list stops 60 pixels above the
        /// bottom, where the two buttons sit on either side of the centre.
        /// </summary>
        protected override void RefreshLayout()
        {
            txtSearch.SetBounds((int)x + 12, (int)y + 8, 150, 30);
            btnSearch.SetBounds(170, 8, 60, 30);
            list.SetBounds(12, 46, width - 24, height - 106);
            btnSelect.SetBounds(width / 2 - 50, height - 50, 50, 30);
            btnClose.SetBounds(width / 2 + 5, height - 50, 50, 30);
        }
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;
            FormTheme.ApplyActiveColorSet(btnSelect,Cursor);
            txtSearch.Text = "";
            txtSearch.ImeMode = ImeMode.Hangul;
            cursor.Wnd.Controls.Add(txtSearch);
            list.Open(cursor);
        }
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
			RenderChilds(g, left, top, cursor);
        }
        /// <summary>
        /// Id 20 with cmd 1, and id 30, both assign the selected doctor and close through 1010;
        /// either does nothing without a selection. Id 10 reloads the list with the box text.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 10:
                    list.Load(txtSearch.Text);
                    break;
                case 20:
                {
                    if (cmd == 1 && list.SelectedItem != null)
                    {
                        FormUserInfo user = ((FormUserListItem)list.SelectedItem).Record;
                        model.Mapper.AssignUser(user);
                        cursor.MainForm.Command(1010, 0);

                    }
                }
                break;
                case 30:
                    if (list.SelectedItem != null)
                    {
                        FormUserInfo user = ((FormUserListItem)list.SelectedItem).Record;
                        model.Mapper.AssignUser(user);
                        cursor.MainForm.Command(1010, 0);
                    }
                    break;
                case 40:
                    cursor.MainForm.Command(1010, 0);
                    break;
            }
        }
        /// <summary>
        /// Clears KeyControl so Enter in the box runs a search.
        /// </summary>
        public void Focus()
        {
            txtSearch.Focus();
            Cursor.KeyControl = null;
        }
        
    }
}
