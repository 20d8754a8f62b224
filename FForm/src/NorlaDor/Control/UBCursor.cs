using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Win32 = NorlaDor.Editor.ControlEx.Win32;
using System.Linq;

namespace NorlaDor.Control
{
    /// <summary>
    /// 디지팔로그 커서
    /// </summary>
    public class UBCursor : UBVisualCore.UBICursor
    {
        /// <summary>
        /// 디지팔로그 메인 폼
        /// </summary>
        public UBVisualCore.UBIMainForm MainForm { get; set; }

        /// <summary>
        /// Windows 관리 폼
        /// </summary>
        public Form Wnd { get; set; }
        /// <summary>
        /// Windows 컨트롤
        /// </summary>
        public System.Windows.Forms.Control Control { get; set; }

        public UBControl Focus { get; set; }        // 대상 컨트롤
        public UBControl Capture { get; set; }      // 캡쳐된 컨트롤
        public UBControl DownControl { get; set; }  // 눌려진 컨트롤
        public UBControl OverControl { get; set; }  // 커서 아래 컨트롤
        public UBPopupCtrl Popup { get; set; }

        public UBControl MouseWheelControl { get; set; }
        public UBControl ButtonMainControl { get; set; }
        public UBControl KeyControl { get; set; }

        public UBControl FocusControl { get; set; }
        /// <summary>
        /// 줌 비율
        /// </summary>
        public float ZoomFactor { get; set; }

        /// <summary>
        /// The buttons being dragged; AddDragModule keeps each button at most once.
        /// </summary>
        public List<UBToolButton> DragModules = new List<UBToolButton>();
        /// <summary>
        /// 다시 그릴 필요 플래그
        /// </summary>
        public bool NeedInvalidate { get; set; }
        /// <summary>
        /// Popup 유지
        /// </summary>
        public bool KeepPopup { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        public UBCursor()
        {
            ZoomFactor = 1.0f;
            NeedInvalidate = false;
        }
        /// <summary>
        /// Windows 폼과 컨트롤을 다시 그리도록 한다.
        /// </summary>
        public void Invalidate()
        {
            if (this.Wnd != null)
            {
                this.Wnd.Invalidate();
            }
            if (this.Control != null)
            {
                this.Control.Invalidate();
            }
        }

        /// <summary>
        /// 드랍 대상 컨트롤
        /// </summary>
        public UBControl DragControl { get; internal set; }
        /// <summary>
        /// 드롭 정보 초기화
        /// </summary>
        public void DragClear()
        {
            DragModules.Clear();
        }

        /// <summary>
        /// 드롭 문서 삭제
        /// </summary>
        /// <param name="m"></param>
        public void RemoveDragModule(UBToolButton m)
        {
            // Lookup is by reference, so only the same button object is removed.
            var items = DragModules.FirstOrDefault(x => x == m);

            if(items != null)
                DragModules.Remove(items);
        }

        /// <summary>
        /// 문서 추가
        /// </summary>
        /// <param name="m"></param>
        public void AddDragModule(UBToolButton m)
        {
            var items = DragModules.FirstOrDefault(x => x == m);
            if (items == null)
                DragModules.Add(m);
        }

        /// <summary>
        /// 드롭 모드 활성화
        /// </summary>
        /// <param name="ctrl"></param>
        public void OpenDrag(UBControl ctrl)
        {
            // Switching to another drag target drops the items gathered for the previous one;
            // reopening on the same control keeps them.
            if(ctrl != DragControl)
            {
                DragClear();
            }
            DragControl = ctrl;
        }

        /// <summary>
        /// 드롭 모드 비활성화
        /// </summary>
        public void CloseDrag()
        {
            // DragControl is left set, so reopening on the same control keeps the empty list
            // without clearing it again.
            DragClear();
        }
    }
    /// <summary>
    /// 편집 메시지
    /// </summary>
    public class EditMessage
    {
        /// <summary>
        /// 윈도우 메시지 전송 API 함수
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(
         IntPtr hWnd, // handle to destination window 
         uint Msg, // message 
         int wParam, // first message parameter 
         ref int lParam  // second message parameter 
        );
    }
}
