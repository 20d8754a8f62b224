using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.Properties;

namespace NorlaDor.Ysr
{
    /// <summary>
    /// 로그인 대화상자 연다
    /// </summary>
    public partial class LoginDlg : Form
    {
        // 배경 이미지
        protected Bitmap m_backgroud = Resources.ysrlogin;
        

        // 버튼 이미지
        protected Bitmap m_btnLogin = Resources.btnOK;
        protected Bitmap m_btnCancel = Resources.btnCancel;

        // 버튼 rect
        protected RectangleF m_rcBtnLogin = new RectangleF(85, 175, 95, 40);
        /// <summary>
        /// The pressed images are drawn at these rectangles' top-left corners. Hit testing and
        /// mouse handling use the same rectangles, so keep them matched to the background image.
        /// </summary>
        protected RectangleF m_rcBtnCancel = new RectangleF(185, 175, 95, 40);

        // 마우스 버튼 눌림 상태
        protected bool m_btnLoginDown;
        protected bool m_btnCancelDown;

        /// <summary>
        /// Clearing this class style stops double-click messages, so fast repeated clicks arrive as
        /// separate down and up pairs on the buttons.
        /// </summary>
        private int CS_DBLCLKS = 8;
        
        public LoginDlg()
        {
            InitializeComponent();

            // 폰트 정의
            this.txtLoginID.Font = new Font("맑은 고딕", 9);
            this.txtPassword.Font = new Font("맑은 고딕", 9);

            // 위치 지정
            this.txtLoginID.Location = new Point(89, 107);
            this.txtPassword.Location = new Point(89, 140);

            this.MaximizeBox = false;   // 최대화 버튼 제거

            // 화면 크기 = 이미지 크기, 캡션없이 출력 회원 로그인 창 ui
            this.Width = m_backgroud.Width;
            // Overrides the designer's ClientSize. With no border, the form is exactly the
            // background image's size.
            this.Height = m_backgroud.Height;
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle = cp.ClassStyle & ~CS_DBLCLKS;
                return cp;
            }
        }

        /// <summary>
        /// model을 연결한다(모델의 method와 속성 사용)
        /// </summary>
        public FormModel Model { get; set; }

        /// <summary>
        /// 배경 화면을 그리는 window message handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginDlg_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(m_backgroud, 0, 0);

            // Button images are drawn only while their button is pressed.
            if (m_btnLoginDown)
            {
                e.Graphics.DrawImage(m_btnLogin, (int)m_rcBtnLogin.Left, (int)m_rcBtnLogin.Top);
            }
            if (m_btnCancelDown)
            {
                e.Graphics.DrawImage(m_btnCancel, (int)m_rcBtnCancel.Left, (int)m_rcBtnCancel.Top);
            }

            // 프로그램 이름 그리기
            Font font = new Font("맑은 고딕", 8);
            // The text is placed 90 px in from the right edge and 5 px from the top.
            e.Graphics.DrawString("증명서 발급 5.0", font, new SolidBrush(Color.FromArgb(120, 120, 120)), this.Width - 90, 5);
            font.Dispose();
        }

        /// <summary>
        /// 사용자에 대한 메시지 지정
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // The whole window reports itself as caption, so a double-click would otherwise be
            // handled as a caption double-click. This is dropped before base processing.
            if (m.Msg == 0xA3) return;//막기 WM_NCLBUTTONDBLCLK

            // Base runs first, so the hit-test result set below replaces the default one.
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case Win32.WM_ERASEBKGND:
                    m.Result = (IntPtr)0;
                    break;
                case Win32.WM_NCHITTEST:
                {
                    Win32.POINT pt;
                    // Uses the current cursor position rather than the message parameters. It is
                    // converted to client coordinates so it can be compared with the button
                    // rectangles.
                    Win32.GetCursorPos(out pt);
                    Win32.ScreenToClient(m.HWnd, ref pt);

                    m.Result = this.OnNcHitTest(m.HWnd, pt.X, pt.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// 사용자의 클릭 위치에 따른 움직임을 결정
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected IntPtr OnNcHitTest(IntPtr hWnd, int x, int y)
        {
            // The buttons report client so they receive mouse down and up. Every other area
            // reports caption, so dragging anywhere moves the window.
            if(m_rcBtnLogin.Contains(x, y)||m_rcBtnCancel.Contains(x, y))
            {
                return (IntPtr)Win32.HTCLIENT;
            }

            return (IntPtr)Win32.HTCAPTION;
        }

        /// <summary>
        /// id입력 부분에 들어오면 화면을 다시 그린다
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLoginID_Enter(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// 비밀번호 입력 부분에 들어오면 화면을 다시 그린다
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_Enter(object sender, EventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// id창에 엔터키를 눌렀을 때의 이벤트 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLoginID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') // 엔터키가 눌리면
            {
                this.txtPassword.Focus(); // 비밀번호 입력창으로 포커스를 옮긴다.
                e.Handled = true; // 이 이벤트는 이쯤에서 끝낸다.
            }
        }

        /// <summary>
        /// 비밀번호창에 엔터키 눌렀을 때의 이벤트 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // On a failed login the Enter key is not marked handled.
            if (e.KeyChar == '\r' && Login()) // 엔터키가 눌리면서 로그인 처리가 되면
            {
                e.Handled = true; // 이 이벤트는 이쯤에서 마무리.
            }            
        }

        /// <summary>
        /// Escape key press event handler
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Setting DialogResult closes the modal form.
                this.DialogResult = DialogResult.Cancel;

                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// 로그인, 취소 버튼을 누르면 눌린 버튼 이미지를 그리게 한다
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginDlg_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (m_rcBtnLogin.Contains(e.X, e.Y))
                {
                    this.m_btnLoginDown = true;
                }
                if (m_rcBtnCancel.Contains(e.X, e.Y))
                {
                    this.m_btnCancelDown = true;
                }

                this.Refresh();
            }
        }

        /// <summary>
        /// 마우스 업 이벤트에 로그인, 취소 설정
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginDlg_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Acts only if the press began on the same button. After a failed login, execution
                // falls through to the reset below.
                if ((m_rcBtnLogin.Contains(e.X, e.Y) && m_btnLoginDown))
                {
                    if (this.Login()) return;
                }
                if ((m_rcBtnCancel.Contains(e.X, e.Y) && m_btnCancelDown))
                {
                    //cancel from making a certification issuance
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            m_btnLoginDown = false;
            m_btnCancelDown = false;
            this.Refresh();
        }

        /// <summary>
        /// 모델과 연결하여 로그인 처리
        /// </summary>
        /// <returns></returns>
        private bool Login()
        {
            if (this.Model.Login(this.txtLoginID.Text, this.txtPassword.Text,false))
            {
                //원장로그인을 통해 로그인창이 바뀐게 로그인창의 ID정보의 이탈없이 수정
                if (this.Model.Users.EmployLogin == false)
                {
                    this.Model.LastLoginUser = this.txtLoginID.Text;
                }

                // CLose with OK
                this.DialogResult = DialogResult.OK;
                return true;
            }

            return false;
        }

        private void LoginDlg_Shown(object sender, EventArgs e)
        {
            this.txtLoginID.Text = this.Model.LastLoginUser;

            // With a remembered user, focus goes straight to the password box.
            if (string.IsNullOrEmpty(this.Model.LastLoginUser) == false)
            {
                this.txtPassword.Focus();
            }
        }

        /// <summary>
        /// RGN으로 라운드 생성
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginDlg_Load(object sender, EventArgs e)
        {
            IntPtr rgn;
            // The +1 covers the right and bottom edges, which the region excludes. Corners are
            // rounded with a 16 by 16 ellipse. Region.FromHrgn keeps its own copy, so the GDI
            // handle is deleted right away.
            rgn = Win32.CreateRoundRectRgn(0, 0, this.Width + 1, this.Height + 1, 16, 16);
            this.Region = Region.FromHrgn(rgn);
            Win32.DeleteObject(rgn);
        }

        /// <summary>
        /// 로그인 전의 패스워드를 지운다.
        /// </summary>
        public void Clear()
        {
            // Only the password is cleared. The login id stays.
            this.txtPassword.Text = "";
        }

        /// <summary>
        /// 화면 잠금 종료
        /// </summary>
        public void UnlockScreen()
        {
            // Closes with OK without calling Login.
            this.DialogResult = DialogResult.OK;
        }
    }
}
