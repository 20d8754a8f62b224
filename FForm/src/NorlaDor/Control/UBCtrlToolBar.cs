/*
 * Builds a toolbar by placing buttons and 5-unit separators left to right, starting at x 8. Each
 * button stores a full and a small width derived from its caption length, and RefreshLayout
 * repositions all children using one set or the other according to Is1024. Children are drawn
 * offset by the toolbar's own position. Commands from buttons pass up the parent chain, or go to
 * the cursor's main form when there is no parent. _MouseMove tells separators from buttons only by
 * their width of 5.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace NorlaDor.Control
{
    /// <summary>
    /// 툴바 간격자
    /// </summary>
    public class UBToolBarSeperator : UBControl
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public UBToolBarSeperator()
            : base()
        {
        }

        /// <summary>
        /// 컨트롤 렌더링
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        override protected void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            // The line is inset 18% from the top and bottom and centred horizontally. With height
            // 40, it runs from y 7.2 to 32.8 relative to the bounds.
            Pen pen = new Pen(Color.FromArgb(220, 220, 220));
            float yc = rcBounds.Height * 0.18F;
            float xc = left + rcBounds.X + rcBounds.Width / 2;
            g.DrawLine(pen, xc, top + rcBounds.Y + yc, xc, top + rcBounds.Bottom - yc);
        }
    }

    /// <summary>
    /// Plain data holder; the second AddToolButton overload copies its fields into a new
    /// UBToolBarButton, and UBCursor keeps these in its DragModules list.
    /// </summary>
    public class UBToolButton
    {
        public int id;
        public string caption;
        public string smallCaption;
        public string tooltip;
        public Bitmap toolImage;
        public Bitmap overImage;
        /// <summary>
        /// 선택
        /// </summary>
        public bool Selected { get; set; }
    }

    /// <summary>
    /// 툴바 컨트롤
    /// </summary>
    public class UBCtrlToolBar : UBControl
    {
        /// <summary>
        /// X position for the next child added; the add methods advance it, and RefreshLayout
        /// resets it to 8 and recomputes it.
        /// </summary>
        protected float buttonLeft;

        /// <summary>
        /// 생성자
        /// </summary>
        public UBCtrlToolBar()
            : base()
        {
            // With these defaults, the first child starts at x 8 and a short-captioned button is
            // 60 wide.
            buttonLeft = 8;
            ButtonWidth = 60;
            BackColor = Color.FromArgb(239, 242, 248);
            Is1024 = false;
        }

        /// <summary>
        /// 컨트롤 정보 초기화
        /// </summary>
        public void Clear()
        {
            // buttonLeft is not reset here, so children added after Clear continue from the
            // previous position until RefreshLayout runs.
            Childs.Clear();
        }

        /// <summary>
        /// 해상도 지정
        /// </summary>
        public bool Is1024 { get; set; }
        /// <summary>
        /// 툴바 배경색
        /// </summary>
        public Color BackColor { get; set; }
        /// <summary>
        /// 버튼 폭 설정
        /// </summary>
        public float ButtonWidth { get; set; }

        //////////////////////////////////////////////////////////
        // 툴바 구성

        /// <summary>
        /// 툴바 버튼 추가
        /// </summary>
        /// <param name="id"></param>
        /// <param name="caption"></param>
        /// <param name="tip"></param>
        /// <param name="toolImage"></param>
        /// <param name="overImage"></param>
        public void AddToolButton(int id, string caption, string smallCaption, string tip = "", Bitmap toolImage = null, Bitmap overImage = null)
        {
            UBToolBarButton button = new UBToolBarButton();
            button.Caption = caption;
            button.ID = id;
            button.ToolTip = tip;
            button.ToolBarIcon = toolImage;
            button.OverIcon = overImage;
            button.SmallCaption = smallCaption;

            // Captions of 6 or more characters get 80, 5 characters get 70, and shorter ones get
            // ButtonWidth (60 by default); for example, a 5-letter caption gives 70.
            float toolButtonWidth = ButtonWidth;
            float toolButtonSmallWidth = 50;

            if (caption.Length >= 6)
            {
                toolButtonWidth = 80;
            }
            else if (caption.Length >= 5)
            {
                toolButtonWidth = 70;
            }

            button.toolButtonWidth = toolButtonWidth;

            // The small widths used when Is1024 is set follow the same length steps: 65, 55 or 50.
            if (caption.Length >= 6)
            {
                toolButtonSmallWidth = 65;
            }
            else if (caption.Length >= 5)
            {
                toolButtonSmallWidth = 55;
            }
            button.toolButtonSmallWidth = toolButtonSmallWidth;

            // The button spans the toolbar's full height at the chosen full width.
            button.SetBounds(buttonLeft, 0, toolButtonWidth, height);
            // Advances by ButtonWidth regardless of the width chosen above; RefreshLayout later
            // places every child using each button's stored width.
            buttonLeft += ButtonWidth;
            AddControl(button);
        }

        /// <summary>
        /// 툴바 버튼을 추가
        /// </summary>
        /// <param name="btnInfo"></param>
        public void AddToolButton(UBToolButton btnInfo)
        {
            UBToolBarButton button = new UBToolBarButton();
            button.Caption = btnInfo.caption;
            button.ID = btnInfo.id;
            button.ToolTip = btnInfo.tooltip;
            button.ToolBarIcon = btnInfo.toolImage;
            button.OverIcon = btnInfo.overImage;
            button.SmallCaption = btnInfo.smallCaption;

            float toolButtonWidth = ButtonWidth;
            float toolButtonSmallWidth = 50;

            // caption must be non-null here, because its Length is read to pick the widths.
            if (btnInfo.caption.Length >= 6)
            {
                toolButtonWidth = 80;
            }
            else if (btnInfo.caption.Length >= 5)
            {
                toolButtonWidth = 70;
            }

            button.toolButtonWidth = toolButtonWidth;

            if (btnInfo.caption.Length >= 6)
            {
                toolButtonSmallWidth = 65;
            }
            else if (btnInfo.caption.Length >= 5)
            {
                toolButtonSmallWidth = 55;
            }
            button.toolButtonSmallWidth = toolButtonSmallWidth;

            button.SetBounds(buttonLeft, 0, toolButtonWidth, height);
            buttonLeft += ButtonWidth;
            AddControl(button);
        }

        /// <summary>
        /// 툴바 간격자 추가
        /// </summary>
        public void AddSeperator()
        {
            // Separators are always 5 wide, which is the value _MouseMove relies on to skip them.
            UBToolBarSeperator sep = new UBToolBarSeperator();
            sep.SetBounds(buttonLeft, 0, 5, height);
            buttonLeft += 5;
            AddControl(sep);
        }

        /// <summary>
        /// 컨트롤 그리기
        /// </summary>
        /// <param name="g"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="cursor"></param>
        override protected void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            for (int i = 0; i < Childs.Count; i++)
            {
                // The toolbar's x and y are added to the offset, so child bounds are relative to
                // the toolbar.
                Childs[i].Render(g, left + x, top + y, cursor);
            }
        }
        /// <summary>
        /// 명령 수행
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cmd"></param>
        /// <param name="cursor"></param>
        override public void Command(int id, int cmd, UBCursor cursor)
        {
            // Nested toolbars pass id and cmd upward unchanged; a top-level toolbar calls the main
            // form with id only, passing 0 in place of cmd.
            if (Parent != null)
            {
                Parent.Command(id, cmd, cursor);
            }
            else
            {
                cursor.MainForm.Command(id, 0);
            }
        }

        /// <summary>
        /// 컨트롤 재설정
        /// </summary>
        override protected void RefreshLayout()
        {
            // Layout restarts from x 8 on each refresh. For example, a 4-letter button, a
            // separator and a 6-letter button in small mode are placed at 8, 58 and 63, ending at
            // 128.
            buttonLeft = 8;
            if (Is1024)
            {
                foreach(var item in Childs)
                {
                    // Separators keep their 5-unit width; every other child is a UBToolBarButton.
                    UBToolBarButton button = item as UBToolBarButton;
                    if (button == null)
                    {
                        item.SetBounds(buttonLeft, 0, 5, height);
                        buttonLeft += 5;
                        continue;
                    }
                    // The button is told its mode before its bounds are set from the matching
                    // width.
                    button.Is1024 = true;
                    item.SetBounds(buttonLeft, 0, button.toolButtonSmallWidth, height);
                    buttonLeft += button.toolButtonSmallWidth;

                }
            }
            else
            {
                foreach(var item in Childs)
                {
                    UBToolBarButton button = item as UBToolBarButton;
                    if (button == null)
                    {
                        item.SetBounds(buttonLeft, 0, 5, height);
                        buttonLeft += 5;
                        continue;
                    }
                    // Full-width mode; with the same three children, they are placed at 8, 68 and
                    // 73, ending at 153.
                    button.Is1024 = false;
                    item.SetBounds(buttonLeft, 0, button.toolButtonWidth, height);
                    buttonLeft += button.toolButtonWidth;
                }
            }
        }
        /// <summary>
        /// 마우스 이동
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _MouseMove(float px, float py, UBCursor cursor)
        {
            for (int i = 0; i < Childs.Count; i++)
            {
                // Every child whose width is not 5 is cast to UBToolBarButton; a child of another
                // type would throw here, and a button exactly 5 wide would be skipped.
                if (Childs[i].width != 5)
                {
                    UBToolBarButton b = (UBToolBarButton)Childs[i];
                    // Hit-tests with the point shifted up by a fixed 34 units; each button gets
                    // either Over or Leave on every move.
                    if (Childs[i].Contains(px, py - 34))
                    {
                        b.Over(cursor);
                    }
                    else
                    {
                        b.Leave(cursor);
                    }
                }
            }
            // Button hover state is updated before the base handling runs.
            return base._MouseMove(px, py, cursor);
        }
    }
}
