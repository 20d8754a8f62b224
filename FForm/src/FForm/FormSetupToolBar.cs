/*
 * Edits which menus appear on the toolbar, using two lists side by side: Menu holds the toolbar's
 * current entries and Lib holds the menus still available. Open passes the shared Model to both
 * lists. Entries then move between them through the add (◀) and remove (▶) buttons, or by dragging
 * from Menu and releasing over Lib. Reset restores both lists. Save clears Model.Config.ToolBars
 * and refills it with the ids from Menu in list order. The cursor object is passed between the
 * list calls, so it carries the selection.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.Properties;
using System.Drawing.Drawing2D;


namespace FForm
{
    public class FormSetupToolBar : UBControl
    {
        public FormModel Model
        {
            get;
            set;
        }

        protected FormSetupCtrlToolList Menu = new FormSetupCtrlToolList();
        protected FormSetupCtrlLibList Lib = new FormSetupCtrlLibList();
        protected UBButton btnAdd = new UBButton();
        protected UBButton btnDelete = new UBButton();
        protected UBButton btnReset = new UBButton();
        /// <summary>
        /// The button IDs 100, 200 and 300 are the ids that Command switches on for add, remove and
        /// reset.
        /// </summary>
        public FormSetupToolBar()
        {
            this.AddControl(Menu);
            this.AddControl(Lib);

            btnAdd.ID = 100;
            btnAdd.Caption = "◀ 추가";
            this.AddControl(btnAdd);
            btnDelete.ID = 200;
            btnDelete.Caption = "제외 ▶";
            this.AddControl(btnDelete);
            btnReset.ID = 300;
            btnReset.Caption = "초기화";
            this.AddControl(btnReset);
        }

        protected override void RefreshLayout()
        {
            // Two equal lists share the width minus a 90-wide gap, where the buttons sit centred.
            // For example, a width of 690 gives lists 300 wide: Menu spans 0 to 300, the buttons
            // 313 to 377, and Lib 390 to 690.
            float w = (this.width - 90) / 2;
            Menu.SetBounds(0, 45, w, this.height - 60);

            float half = this.width / 2.0f;
            btnAdd.SetBounds(half - 32, 272, 64, 30);
            btnDelete.SetBounds(half - 32, 272+46, 64, 30);
            btnReset.SetBounds(half - 32, 272+46+46, 64, 30);

            Lib.SetBounds(half + 45, 45, w, this.height - 60);
        }

        public void Refresh()
        {
            RefreshLayout();
        }

        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcScreen = ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
            RectangleF rc = rcScreen;
            float w = (rcScreen.Width - 90) / 2;
            rc.Y += 10;
            rc.X += 0;
            rc.Width = w;
            rc.Height = 30;

            Font fnCaption = new Font("맑은 고딕", 10, FontStyle.Bold);
            Font fnText = new Font("맑은 고딕", 10, FontStyle.Regular);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            SolidBrush br = new SolidBrush(Color.FromArgb(34, 34, 34));
            SolidBrush br1 = new SolidBrush(Color.FromArgb(239, 242, 248));
            Pen pen1 = new Pen(Color.FromArgb(204, 209, 217));

            using (GraphicsPath p = GetRoundRect(rc, 4, true, true, false, false))
            {
                RectangleF rcText = rc;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("툴바 메뉴 목록", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }

            // The second header is placed over the right-hand list, starting just past the screen
            // midpoint.
            rc.X = rcScreen.X + rcScreen.Width / 2 + 57;
            using (GraphicsPath p = GetRoundRect(rc, 4, true, true, false, false))
            {
                RectangleF rcText = rc;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("사용가능한 메뉴 목록", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }
            RenderChilds(g, left, top, cursor);
        }

        /// <summary>
        /// Model must be set before Open, because each list receives it here before its own Open.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;

            Menu.Model = Model;
            Menu.Open(cursor);
            Lib.Model = Model;
            Lib.Open(cursor);
        }

        /// <summary>
        /// Replaces the toolbar configuration with Menu's ids in their current order. If Menu is
        /// empty, the toolbar list ends up empty. It always returns true.
        /// </summary>
        public bool Save()
        {
            Model.Config.ToolBars.Clear();
            for(int i = 0; i < Menu.Menues.Count; i++)
            {
                Model.Config.ToolBars.Add(Menu.Menues[i].id);
            }
            return true;
        }

        /// <summary>
        /// The base handler runs first. A drop is handled only when the release is over Lib, the
        /// drag began in Menu and it carries items, so a drag from Lib or within Menu changes
        /// nothing here.
        /// </summary>
        protected override bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            bool r = base._LButtonUp(px, py, cursor);
            if(Lib.Contains(px, py))
            {
                // The dragged items go into Lib, then the source is notified, the drag list is
                // cleared, and Menu runs its PostDrag.
                if(cursor.DragModules.Count > 0 && cursor.DragControl == Menu)
                {
                    Lib.DragDrop(cursor);
                    cursor.DragControl.PostDrag(cursor);
                    cursor.DragModules.Clear();
                    Menu.PostDrag(cursor);
                }
            }
            // The screen cursor is reset on every button release, whether or not a drop happened.
            UBScreenCursor.ResetScreenCusror(cursor);
            return r;
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch(id)
            {
                // Add: Lib's selection is loaded into the cursor and put into Menu, then Lib runs
                // its PostDrag, the same step a dragged source gets.
                case 100:
                    Lib.GetSelectedList(cursor);
                    Menu.PutSelectedList(cursor, true);
                    Lib.PostDrag(cursor);
                    break;
                // Remove: this mirrors a drag from Menu, using the same DragDrop call on Lib as a
                // mouse release does.
                case 200:
                    Menu.GetSelectedList(cursor);
                    Lib.DragDrop(cursor);
                    Menu.PostDrag(cursor);
                    break;
                case 300:
                    Menu.Reset();
                    Lib.Reset();
                    break;
            }
        }
    }
}
