/*
 * Builds the detail settings page of the form setup, where the logged-in user's patient-info,
 * diagnosis, print and miscellaneous options are edited. The constructor creates the check boxes
 * and radio buttons, and RefreshLayout places them. _Render draws the captioned section frames
 * behind them. Open needs Model set beforehand: it attaches the printer, copies and margin fields
 * as hosted controls and loads every control from Model.LoginUser. Save checks the three numeric
 * fields, writes the values back, persists the user's setup and then the printer option. Command
 * keeps the main-diagnosis box enabled only while the chart-info box is checked.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using NorlaDor.Ysr.Properties;
using System.Drawing.Drawing2D;

namespace FForm
{
    public class FormSetupDetail : UBControl
    {
        /// <summary>
        /// Open, Save and Command all read through Model without a null check, so the owner must
        /// assign it before calling Open.
        /// </summary>
        public FormModel Model
        {
            get;
            set;
        }

        protected UBCtrlCheckBox chkUseChartInfo = new UBCtrlCheckBox();
        protected UBCtrlCheckBox chkUseMainDisease = new UBCtrlCheckBox();
        protected UBCtrlCheckBox chkUseRefDisease = new UBCtrlCheckBox();
        protected UBCtrlRadioButton optHan = new UBCtrlRadioButton();
        protected UBCtrlRadioButton optEng = new UBCtrlRadioButton();

        /// <summary>
        /// Unlike the check boxes, these four inputs are attached with AddWinControl in Open, not
        /// in the constructor. RefreshLayout still positions them, adding this.y to each top so the
        /// rows sit 35 apart, from 208 to 313.
        /// </summary>
        protected UBComboBox cmbPrinter = new UBComboBox();
        protected UBBorderTextBox edPaper = new UBBorderTextBox();
        protected UBBorderTextBox edLeftMargin = new UBBorderTextBox();
        protected UBBorderTextBox edTopMargin = new UBBorderTextBox();

        protected UBCtrlCheckBox chkAutoSaveOnPrint = new UBCtrlCheckBox();
        protected UBCtrlCheckBox chkInquireForPrint = new UBCtrlCheckBox();
        protected UBCtrlCheckBox chkDeleteDisCodeWhenNameDeleted = new UBCtrlCheckBox();

        public FormSetupDetail()
        {
            // Both options get the same GroupID, so they form one two-way language choice (Korean
            // "한글" or English "영문").
            optHan.GroupID = 100;
            optEng.GroupID = 100;

            // The first Create argument, 100, is the id that Command tests to re-enable
            // chkUseMainDisease when this box changes.
            chkUseChartInfo.Create(100, 0, 0, 120, 30);
            chkUseChartInfo.Caption = "진료실에 선택된 환자정보 사용";
            chkUseMainDisease.Create(110, 0, 0, 120, 30);
            chkUseMainDisease.Caption= "주상병만 적용";

            chkUseRefDisease.Create(200, 0, 0, 120, 30);
            chkUseRefDisease.Caption = "상병포함";

            optHan.Create(300, 0, 0, 50, 30);
            optHan.Caption = "한글";
            optEng.Create(310, 0, 0, 50, 30);
            optEng.Caption = "영문";

            cmbPrinter.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;
            // The printer combo lists every printer installed on the machine at construction time.
            // Open later sets its text from Model.PrinterName, which need not be in the list.
            for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
            {
                cmbPrinter.Items.Add(PrinterSettings.InstalledPrinters[i]);
            }
            edPaper.TextBox.TextAlign = HorizontalAlignment.Right;
            edLeftMargin.TextBox.TextAlign = HorizontalAlignment.Right;
            edTopMargin.TextBox.TextAlign = HorizontalAlignment.Right;

            chkAutoSaveOnPrint.Create(400, 0, 0, 200, 30);
            chkAutoSaveOnPrint.Caption = "서식출력시 자동저장";
            chkInquireForPrint.Create(410, 0, 0, 200, 30);
            chkInquireForPrint.Caption = "서식출력시 즉시출력(출력여부 묻지 않음)";
            chkDeleteDisCodeWhenNameDeleted.Create(500, 0, 0, 200, 30);
            chkDeleteDisCodeWhenNameDeleted.Caption = "상병명 삭제시 연결된 상병코드 삭제";
            AddControl(chkUseChartInfo);
            AddControl(chkUseMainDisease);
            AddControl(chkUseRefDisease);
            AddControl(optHan);
            AddControl(optEng);
            AddControl(chkAutoSaveOnPrint);
            AddControl(chkInquireForPrint);
            AddControl(chkDeleteDisCodeWhenNameDeleted);
        }

        protected override void RefreshLayout()
        {
            chkUseChartInfo.SetBounds(20, 50, 220, 30);
            chkUseMainDisease.SetBounds(40, 80, 130, 30);

            chkUseRefDisease.SetBounds(290, 50, 80, 30);
            // The language options are centred in the area right of the diagnosis box. For
            // example, a width of 655 gives w = 200, so both radio buttons sit at x = 490.
            float w = (this.width - 255) / 2.0f;
            optHan.SetBounds(290 + w, 50, 60, 30);
            optEng.SetBounds(290 + w, 80, 60, 30);

            cmbPrinter.SetBounds(134, (int)this.y + 208, 300, 30);
            edPaper.SetBounds(134,(int)this.y +  243, 50, 30);
            edLeftMargin.SetBounds(134, (int)this.y + 278, 50, 30);
            edTopMargin.SetBounds(134,(int)this.y + 313, 50, 30);

            chkAutoSaveOnPrint.SetBounds(50, 330, 150, 30);
            chkInquireForPrint.SetBounds(50, 365, 300, 30);

            chkDeleteDisCodeWhenNameDeleted.SetBounds(50, 460, 300, 30);
        }

        public void Refresh()
        {
            RefreshLayout();
        }

        /// <summary>
        /// Draws four captioned sections from top to bottom: a three-column row (patient info,
        /// reference, diagnosis), then print settings and other settings. Each section has a filled
        /// 30-high header strip, then a taller outline from the same top that encloses the header.
        /// Child controls are drawn last, on top of the frames.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rcScreen = ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
            RectangleF rc = rcScreen;
            rc.Y += 10;
            rc.X += 0;
            rc.Width = 268;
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

            StringFormat sf1 = new StringFormat();
            sf1.Alignment = StringAlignment.Far;
            sf1.LineAlignment = StringAlignment.Center;
            sf1.FormatFlags = StringFormatFlags.NoWrap;
            sf1.Trimming = StringTrimming.EllipsisCharacter;

            // The header is filled first, then captioned 15 pixels in from the left, then
            // outlined, so the border stays visible over the fill.
            using (GraphicsPath p = GetRoundRect(rc, 4, true, true, false, false))
            {
                RectangleF rcText = rc;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("환자정보", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }

            rc.Height = 110;
            using (GraphicsPath p = GetRoundRect(rc, 4))
            {
                g.DrawPath(pen1, p);
            }

            // The two right-hand columns share the width left after the 268-wide patient box. For
            // example, a width of 675 gives w = 400: the reference box starts 273 in and is 195
            // wide, and the diagnosis box starts at 473 and is 200 wide, ending at 673.
            float w = this.width - 275;
            RectangleF rcSeal = rc;
            rcSeal.X += 273;
            rcSeal.Width = w / 2 - 5;
            rcSeal.Height = 30;
            using (GraphicsPath p = GetRoundRect(rcSeal, 4, true, true, false, false))
            {
                RectangleF rcText = rcSeal;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("참고열기", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }
            rcSeal.Height = 110;
            using (GraphicsPath p = GetRoundRect(rcSeal, 4))
            {
                g.DrawPath(pen1, p);
            }

            rcSeal = rc;
            rcSeal.X += (273 + (w / 2));
            rcSeal.Width = w / 2;
            rcSeal.Height = 30;
            using (GraphicsPath p = GetRoundRect(rcSeal, 4, true, true, false, false))
            {
                RectangleF rcText = rcSeal;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("상병설정", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }
            rcSeal.Height = 110;
            using (GraphicsPath p = GetRoundRect(rcSeal, 4))
            {
                g.DrawPath(pen1, p);
            }

            // The print section starts 120 below the first row, which is its 110 height plus a 10
            // gap, and spans the full screen width.
            rc.Y += 120;
            rc.Width = rcScreen.Width;
            rc.Height = 30;
            using (GraphicsPath p = GetRoundRect(rc, 4, true, true, false, false))
            {
                RectangleF rcText = rc;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("출력 설정", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }

            rc.Height = 280;
            using (GraphicsPath p = GetRoundRect(rc, 4))
            {
                g.DrawPath(pen1, p);
            }

            // The labels are right-aligned in a 110-wide column starting 50 below the section top,
            // one row every 35 pixels, the same step the input fields use in RefreshLayout.
            RectangleF rc1 = rc;
            rc1.X += 5;
            rc1.Y += 50;
            rc1.Width = 110;
            rc1.Height = 30;
            g.DrawString("프린터선택", fnText, br, rc1, sf1);
            rc1.Y += 35;

            // rc11 moves in step with rc1, offset 175 to the right, to draw the unit after each
            // field: sheets for the copy count, cm for the margins.
            RectangleF rc11 = rc1;
            rc11.Width = 30;
            g.DrawString("출력매수", fnText, br, rc1, sf1);
            rc11.X += 175;
            g.DrawString("매", fnText, br, rc11, sf);
            rc1.Y += 35;
            rc11.Y += 35;

            g.DrawString("왼쪽여백", fnText, br, rc1, sf1);
            g.DrawString("cm", fnText, br, rc11, sf);
            rc1.Y += 35;
            rc11.Y += 35;

            g.DrawString("위쪽여백", fnText, br, rc1, sf1);
            g.DrawString("cm", fnText, br, rc11, sf);

            // The other-settings section begins 290 below the print section top, which is its 280
            // height plus a 10 gap.
            rc.Y += 290;
            rc.Width = rcScreen.Width;
            rc.Height = 30;
            using (GraphicsPath p = GetRoundRect(rc, 4, true, true, false, false))
            {
                RectangleF rcText = rc;
                rcText.X += 15;
                g.FillPath(br1, p);
                g.DrawString("기타 설정", fnCaption, br, rcText, sf);
                g.DrawPath(pen1, p);
            }

            rc.Height = 140;
            using (GraphicsPath p = GetRoundRect(rc, 4))
            {
                g.DrawPath(pen1, p);
            }

            RenderChilds(g, left, top, cursor);
        }

        /// <summary>
        /// Expects Model and Model.LoginUser to be set. The hosted input fields are attached here,
        /// so they exist only after Open runs.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            this.Cursor = cursor;

            AddWinControl(cmbPrinter);
            cmbPrinter.Text = Model.PrinterName;
            AddWinControl(edPaper);
            this.edPaper.Text = Model.LoginUser.PrintCopy.ToString();
            AddWinControl(edLeftMargin);
            AddWinControl(edTopMargin);

            // Converts the stored margin to centimetres at 96 units per inch and 2.54 cm per inch,
            // scaled by PrintFactor. For example, 96 with factor 1 gives 96 / 96 × 2.54, shown as
            // "2.5".
            this.edLeftMargin.Text = String.Format("{0:0.0}", Model.LoginUser.PrintMarginX * Model.PrintFactor / 96.0f * 2.54f);
            this.edTopMargin.Text = String.Format("{0:0.0}", Model.LoginUser.PrintMarginY * Model.PrintFactor / 96.0f * 2.54f);

            // The user options are stored as the strings "1" or "0". Any value other than "1"
            // leaves a box unchecked.
            this.chkUseChartInfo.Checked = (Model.LoginUser.optBPatient == "1");
            this.chkUseMainDisease.Checked = (Model.LoginUser.optChkDisease == "1");
            // The main-diagnosis box can be changed only while chart info is used, and Command
            // keeps this state in step afterwards.
            this.chkUseMainDisease.Enable = this.chkUseChartInfo.Checked;
            this.chkUseRefDisease.Checked = (Model.LoginUser.optIncludeDisease == "1");
            // Only "1" selects Korean. Any other value, including an empty one, selects English.
            if (Model.LoginUser.optDisLang == "1")
            {
                optHan.Checked = true;
            }
            else
            {
                optEng.Checked = true;
            }
            this.chkAutoSaveOnPrint.Checked = (Model.LoginUser.optAutoSaveOnPrint == "1");
            this.chkInquireForPrint.Checked = (Model.LoginUser.optDirectPrint == "1");
            this.chkDeleteDisCodeWhenNameDeleted.Checked = (Model.LoginUser.optDeleteDisCodeWhenDisNameDeleted == "1");
        }

        /// <summary>
        /// Validates the left margin, the top margin and the copy count in that order. On the first
        /// bad value it shows a message, focuses that field and returns false. The new margins may
        /// already have been written by then, but the flags and the printer are not. On success the
        /// flags are written, the user setup is saved, and then the printer option is saved.
        /// </summary>
        public bool Save()
        {
            try
            {
                // This is the inverse of the conversion in Open: centimetres ÷ (2.54 ×
                // PrintFactor) × 96. The int cast truncates, so 2.54 cm with factor 1 gives 96,
                // and 1.0 gives 37. Empty or non-numeric text throws and lands in the catch.
                int newMarginX = (int)((float)System.Convert.ToDouble(edLeftMargin.Text) / (2.54f * Model.PrintFactor) * 96.0f);
                Model.LoginUser.optNewMarginX = String.Format("{0}", newMarginX);
            }
            catch
            {
                UBMsgBox.Show("왼쪽여백 입력이 잘못되었습니다.", "확인", MessageBoxButtons.OK);
                this.edLeftMargin.Focus();
                return false;
            }
            try
            {
                int newMarginY = (int)((float)System.Convert.ToDouble(edTopMargin.Text) / (2.54f * Model.PrintFactor) * 96.0f);
                Model.LoginUser.optNewMarginY = String.Format("{0}", newMarginY);
            }
            catch
            {
                UBMsgBox.Show("위쪽여백 입력이 잘못되었습니다.", "확인", MessageBoxButtons.OK);
                this.edTopMargin.Focus();
                return false;
            }
            // Parsing only checks that the copy count is an integer. The raw text, not the parsed
            // number, is what optPrintCopy receives below.
            try
            {
                int copy = System.Convert.ToInt32(edPaper.Text);
            }
            catch
            {
                UBMsgBox.Show("출력매수 입력이 잘못되었습니다.", "확인", MessageBoxButtons.OK);
                this.edPaper.Focus();
                return false;
            }

            Model.LoginUser.optBPatient = this.chkUseChartInfo.Checked ? "1" : "0";
            Model.LoginUser.optChkDisease = this.chkUseMainDisease.Checked ? "1" : "0";
            Model.LoginUser.optIncludeDisease = this.chkUseRefDisease.Checked ? "1" : "0";
            // English is written as "0" and anything else as "1", matching how Open reads
            // optDisLang.
            Model.LoginUser.optDisLang = this.optEng.Checked ? "0" : "1";
            Model.LoginUser.optAutoSaveOnPrint = this.chkAutoSaveOnPrint.Checked ? "1" : "0";
            Model.LoginUser.optPrintCopy = this.edPaper.Text;
            Model.LoginUser.optDirectPrint = this.chkInquireForPrint.Checked ? "1" : "0";
            Model.LoginUser.optDeleteDisCodeWhenDisNameDeleted = this.chkDeleteDisCodeWhenNameDeleted.Checked ? "1" : "0";
            // The user's options are persisted before the printer name is changed, so these are
            // two separate saves.
            Model.Users.SaveSetupDetail(Model.LoginUser);

            Model.PrinterName = this.cmbPrinter.Text;
            Model.SavePrintOption();
            return true;
        }

        /// <summary>
        /// Any id other than 100 is ignored.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            if(id == 100)
            {
                this.chkUseMainDisease.Enable = this.chkUseChartInfo.Checked;
            }
        }
    }
}
