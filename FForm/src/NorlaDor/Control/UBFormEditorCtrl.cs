/*
 * Implements an editor control bound to a UBCursor that turns Ctrl shortcuts into main-form
 * toolbar commands and builds field-specific context menus. Each shortcut handled in OnKeyDown is
 * also swallowed in OnKeyUp, and certain control characters are dropped in OnKeyPress, so the base
 * editor does not act on those keys. Mouse moves and focus reset the cursor's hover, wheel and key
 * state, handing input back from the drawn controls to this editor.
 */
using System;
using System.Windows.Forms;

using NorlaDor.Ysr.WinControl;
using Microsoft.Win32;

namespace NorlaDor.Control
{
    public class UBFormEditorCtrl : UBEditorCtrl
    {
        /// <summary>
        /// Must be set before any mouse, focus or key event. The handlers dereference it, along
        /// with its MainForm and Wnd, without null checks.
        /// </summary>
        public UBCursor UBControlCursor
        {
            get;
            set;
        }

        public UBFormEditorCtrl()
        {
            base.SetViewOption(1);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Clearing these drops any drawn control's hover and wheel claim while the pointer is
            // over the editor. The owning window is repainted without invalidating its child
            // controls, so stale highlights vanish.
            UBControlCursor.MouseWheelControl = null;
            UBControlCursor.OverControl = null;

            UBControlCursor.Wnd.Invalidate(false);
        }


        /// <summary>
        /// Ctrl shortcuts mapped to toolbar commands return without calling the base, so the editor
        /// does not also act on them. Ctrl+0 resets zoom to 1.0 and, like Ctrl+I, reaches the base
        /// handler through break.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.S: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.save, 0);return;
                    case Keys.L: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.selectForm, 0);return;
                    case Keys.N: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.myForms, 0);return;
                    case Keys.O: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.patient, 0);return;
                    case Keys.R: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.reset, 0); return;
                    case Keys.D1: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.disease, 0);return;
                    case Keys.D0: SetZoomFactor(1.0F); break;
                    case Keys.D2: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.symptom, 0);return;
                    case Keys.D3: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.chart, 0); return;
                    case Keys.H: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.issuedDocuments, 0); return;
                    case Keys.P: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.print, 0); return;
                    case Keys.D: UBControlCursor.MainForm.Command((int)FForm.FClient.ToolBar.directPrint, 0); return;
                    case Keys.I: break;

                }
            }
            base.OnKeyDown(e);
        }


        protected override void  OnGotFocus(EventArgs e)
        {
 	        // Clearing KeyControl means a form reading this cursor stops routing keys to a drawn
 	        // control once the editor has focus.
 	        UBControlCursor.KeyControl = null;
            base.OnGotFocus(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.S: return;
                    case Keys.L: return;
                    case Keys.N: return;
                    case Keys.O: return;
                    case Keys.R: return;
                    case Keys.D1:
                    case Keys.D2: 
                    case Keys.D3: 
                    case Keys.D0: return;
                    case Keys.H: return;
                    case Keys.P: return;
                    case Keys.D: return;
                }
            }
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // This value is dropped whether or not Ctrl is held.
            if (e.KeyChar == 19)
                return;
            // The other handled Ctrl shortcuts produce their own control characters, dropped the same way.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control && "\u000C\u000E\u000F\u0012\u0008\u0010\u0004".IndexOf(e.KeyChar) >= 0)
                return;
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Builds menu items from CurrentProperty. Nothing is added when no field is selected, that
        /// is when fieldIndex is -1.
        /// </summary>
        protected override void ConstructContextMenu()
        {
            if(base.CurrentProperty.fieldIndex == -1)
            {
                return;
            }
            int Group = UBEditorCtrl.GetGroupFromFieldID(base.CurrentProperty.fieldID);
            switch(base.CurrentProperty.fieldID)
            {
                // These field IDs get only the MENUID_VIEW_DATE item, and the group rules below
                // are not applied to them.
                case 401001:
                case 401005:
                case 401006:
                case 401009:
                case 401010:
                    AddContextMenu(MENUID_VIEW_DATE, "내원일 조회");
                    break;
                // This field gets no items at all.
                case 601001:
                    break;
                default:
                    // Other fields are grouped by GetGroupFromFieldID. Only groups 4 and 64 add
                    // items, in the order shown.
                    switch (Group)
                    {
                        case 4:
                            AddContextMenu(MENUID_SELECT_PATIENT, "환자선택");
                            break;

                        case 64:
                            AddContextMenu(MENUID_VIEW_SYMPTOM, "증상조회");
                            AddContextMenu(MENUID_VIEW_DIAGNOSIS, "상병조회");
                            AddContextMenu(MENUID_VIEW_TREATMENT, "처방조회");
                            AddContextMenu(MENUID_DATE, "날짜선택");
                            AddContextMenu(MENUID_VIEW_DATE, "내원일 조회");
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Menu IDs passed to AddContextMenu. All of them lie in the 30001 to 30007 range except
        /// MENUID_CHANGE_STAMP.
        /// </summary>
        public const int MENUID_VIEW_SYMPTOM = 30001;
        public const int MENUID_VIEW_DIAGNOSIS = 30002;
        public const int MENUID_VIEW_TREATMENT = 30003;
        public const int MENUID_VIEW_DOCTOR = 30004;


        public const int MENUID_DATE = 30005;
        public const int MENUID_VIEW_DATE = 30006;
        public const int MENUID_CHANGE_STAMP = 5101;

        public const int MENUID_SELECT_PATIENT = 30007;
    }
}
