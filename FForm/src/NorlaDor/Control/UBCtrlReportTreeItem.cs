using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using NorlaDor.Editor.ControlEx;

namespace NorlaDor.Control
{
    /// <summary>
    /// 리포트 트리 아이템
    /// </summary>
    public class UBCtrlReportTreeItem : UBCtrlReportItem
    {
        /// <summary>
        /// Backing field for Expanded; changing it directly skips showing or hiding the children
        /// and the report refresh.
        /// </summary>
        protected bool bExpanded;

        /// <summary>
        /// 자식 문서 목록
        /// </summary>
        protected List<UBCtrlReportItem> childDocs = new List<UBCtrlReportItem>();

        /// <summary>
        /// 생성자
        /// </summary>
        public UBCtrlReportTreeItem(): base()
        {
        }


        /// <summary>
        /// 아이템 정보 확장 상태
        /// </summary>
        public bool Expanded
        {
            get {
                return bExpanded;
            }
            // Setting this always shows or hides every child document to match, even when the
            // value does not change.
            set {
                bExpanded = value;
                for (int i = 0; i < ChildDocs.Count; i++)
                    ChildDocs[i].Visible = value;
                // Report may be null before the item is attached, so the refresh is skipped then.
                if (Report != null)
                    Report.Refresh();
            }
        }
        /// <summary>
        /// 자식 문서 목록 반환
        /// </summary>
        public List<UBCtrlReportItem> ChildDocs
        {
            get { return childDocs; }
        }

        /// <summary>
        /// 좌버튼 눌림
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            // The toggle area is the left 30 units of the item, one row of Report.ItemHeight tall,
            // so Report must be set before input arrives.
            RectangleF rc = this.rcBounds;
            rc.Width = 30.0f;
            rc.Height = Report.ItemHeight;
            if (rc.Contains(px, py))
            {
                // The press on the toggle area is handled here and not passed to the base item.
                Expanded = !Expanded;
                Report.Refresh();
                cursor.NeedInvalidate = true;
                return true;
            }
            return base._LButtonDown(px, py, cursor);
        }

        /// <summary>
        /// 좌버튼 클릭
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonUp(float px, float py, UBCursor cursor)
        {
            RectangleF rc = this.rcBounds;
            rc.Width = 30.0f;
            rc.Height = Report.ItemHeight;
            if (rc.Contains(px, py))
            {
                // A release on the toggle area selects this item and sends command 0 to the
                // parent.
                Report.SelectedItem = this;
                if (Parent != null)
                    Parent.Command(ID, 0, cursor);
                return true;
            }
            return base._LButtonUp(px, py, cursor);
        }

        /// <summary>
        /// 좌버튼 더블 클릭
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="cursor"></param>
        /// <returns></returns>
        override protected bool _LButtonDblClk(float px, float py, UBCursor cursor)
        {
            // A double click anywhere on the item selects it, toggles expansion and sends command
            // 1, unlike the single click which sends command 0.
            Report.SelectedItem = this;
            Expanded = !Expanded;
            Report.Refresh();
            if (Parent != null)
                Parent.Command(ID, 1, cursor);
            return true;
        }
    }
}
