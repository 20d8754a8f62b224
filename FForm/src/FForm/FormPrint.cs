/*
 * Shows a printer choice and a copy count beside print and export buttons, and prints or exports
 * the current Record with them. The constructor fills the printer list and gives the buttons the
 * ids that Command switches on. Open attaches the two WinForms controls to the host window and
 * loads the saved printer name from Model, and CloseUp takes them off again. Command id 100 saves
 * the settings to Model, runs the preview control's checks and prints through the DIDOS or UBDoc
 * form. Command id 200 asks for a file name and exports through the same forms. Model is shared
 * state that is read in Open and written on every printer change and on print.
 */
using System;
using System.Collections.Generic;
 
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using NorlaDor.Control;
using NorlaDor.Ysr;
using NorlaDor.Ysr.Model;
using System.IO;
using System.Windows.Forms;

namespace FForm
{
    /// <summary>
    /// Panel holding the printer choice, copy count, print and export buttons. Button ids 100 and
    /// 200 are the ones handled in Command.
    /// </summary>
    public class FormPrint : UBControl
    {
        /// <summary>
        /// The printer-change handler and Command use Model without a null check, so it must be set
        /// before Open and before any printer change.
        /// </summary>
        public FormModel Model { get; set; }
        /// <summary>
        /// When this is null, printing only saves the printer and copy settings, and export does
        /// nothing.
        /// </summary>
        public UBDocRecordData Record { get; set; }

        /// <summary>
        /// These WinForms controls are not in Childs, so _Render does not draw them; they sit on
        /// the host window between Open and CloseUp. They start hidden until SetVisible(true).
        /// </summary>
        protected UBComboBox cmbPrinter = new UBComboBox();
        /// <summary>
        /// Holds the copy count as free text, starting at "1", and is parsed only when Print is
        /// pressed.
        /// </summary>
        protected UBBorderTextBox txtPaper = new UBBorderTextBox();

        protected UBButton btnPrint = new UBButton();
        protected UBButton btnExport = new UBButton();

        /// <summary>
        /// Reports the result of a print or an export in the host window.
        /// </summary>
        protected UBToast toast = new UBToast();

        public FormPrint()
        {
            cmbPrinter.Visible = false;

            cmbPrinter.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;
            // The printer list is read once, when the control is built, so printers installed
            // later do not appear until it is rebuilt.
            for (int ii = 0; ii < PrinterSettings.InstalledPrinters.Count; ii++)
            {
                // Each item is one installed printer name, and the combo's Text is what gets
                // passed on as the printer name.
                cmbPrinter.Items.Add(PrinterSettings.InstalledPrinters[ii]);
            }
            cmbPrinter.SelectedValueChanged += CmbPrinter_SelectedValueChanged;

            txtPaper.Visible = false;
            txtPaper.Text = "1";
            txtPaper.TextBox.TextAlign = HorizontalAlignment.Right;
            
            // These ids must match the case labels in Command, or the button's press is ignored.
            btnExport.ID = 200; 
            btnPrint.ID = 100; 

            // The buttons are added as child controls, so the Childs loop in _Render draws them.
            AddControl(btnExport);
            btnExport.Caption = "내보내기";
            AddControl(btnPrint);
            btnPrint.Caption = "출력";

        }
        void CmbPrinter_SelectedValueChanged(object sender, EventArgs e)
        {
            // Each change of printer is written back to the model at once.
            Model.PrinterName = cmbPrinter.Text;
        }

        /// <summary>
        /// The combo and the text box are placed from rcBounds, while the buttons get offsets from
        /// 0 based on width. For example, at width 400 Export covers 245 to 325 and Print covers
        /// 330 to 390, which leaves a 5 px gap between them.
        /// </summary>
        protected override void RefreshLayout()
        {
            // Starts right after the 70-wide label drawn from X+10. A width of width - 90 ends the
            // combo 10 px before the right edge.
            cmbPrinter.Left = (int)(rcBounds.X + 80);
            cmbPrinter.Top = (int)(rcBounds.Y + 10);
            cmbPrinter.Width = (int)(width - 90);
            cmbPrinter.Height = 30;

            // The text box sits on the second row, at Y+45, level with the copy-count label, and
            // covers 80 to 120.
            txtPaper.Left = (int)(rcBounds.X + 80);
            txtPaper.Top = (int)(rcBounds.Y + 45);
            txtPaper.Width = 40;
            txtPaper.Height = 30;
            
            btnPrint.SetBounds(width - 70, 5, 60, 30);
            btnExport.SetBounds(width - 155, 5, 80, 30);
        }


        /// <summary>
        /// Draws in layers: the rounded background, then the two labels and the unit label, then
        /// the child buttons, then the border.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            RectangleF rc = rcBounds;

            SolidBrush back = new SolidBrush(Color.FromArgb(240, 240, 240));

            StringFormat ssCenter = new StringFormat();
            ssCenter.LineAlignment = StringAlignment.Center;
            ssCenter.Alignment = StringAlignment.Center;

            Font f = new Font("맑은 고딕", 10);
            SolidBrush font = new SolidBrush(textColor);

            // The same path is used for the fill and the border, and it is disposed once both are
            // drawn.
            GraphicsPath path = GetRoundRect(rc, 3, false, true, false, true);
            g.FillPath(back, path);

            RectangleF c = rc;
            c.X = c.X + 10;
            c.Y += 10;
            c.Width = 70;
            c.Height = 30;
            g.DrawString("프린터", f, font, c, ssCenter);
            c = rc;
            c.X = c.X + 10;
            c.Y += 45;
            c.Width = 70;
            c.Height = 30;
            g.DrawString("출력매수", f, font, c, ssCenter);
            // c.X is already X+10, so the unit label starts at X+110 and is centered at X+130,
            // just past the copy text box.
            c.X = c.X + 100;
            c.Width = 40;
            g.DrawString("매", f, font, c, ssCenter);

            // Child controls are drawn after the background and before the border, so the border
            // stays on top.
            for (int ii = 0; ii < Childs.Count; ii++)
            {
                // Children get the parent offset plus this control's own x and y.
                Childs[ii].Render(g, left + x, top + y, cursor);
            }

            Pen pen = new Pen(Color.FromArgb(180, 180, 180));
            g.DrawPath(pen, path);
            
            path.Dispose();
        }

        public override void Open(UBCursor cursor)
        {
            // The cursor is stored first, so anything later in the open sequence can reach it.
            Cursor = cursor;
            
            // The WinForms combo and text box are attached to the host window when the control
            // opens and removed in CloseUp. Model must already be set here.
            AddWinControl(cmbPrinter);
            AddWinControl(txtPaper);

            // Restores the last saved printer name into the combo when the panel opens.
            cmbPrinter.Text = Model.PrinterName;
        }

        public override void CloseUp(UBCursor cursor)
        {
            // The two WinForms controls are removed from the window of the cursor passed in here,
            // so they do not stay over the host after the panel closes.
            cursor.Wnd.Controls.Remove(cmbPrinter);
            cursor.Wnd.Controls.Remove(txtPaper);
        }

        /// <summary>
        /// Only the two WinForms controls are toggled. The buttons and the drawn labels stay
        /// visible either way.
        /// </summary>
        public void SetVisible(bool v)
        {
            this.cmbPrinter.Visible = v;
            this.txtPaper.Visible = v;
        }

        /// <summary>
        /// Only ids 100 and 200 are handled, and cmd is not read.
        /// </summary>
        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 100:       // Print Document
                    {
                        // Settings are saved before the null Record check, so the printer and copy
                        // count are kept even when there is nothing to print.
                        Model.PrinterName = cmbPrinter.Text;
                        try
                        {
                            // Non-numeric copy text falls back to 1 copy. Zero or a negative
                            // number passes through unchanged.
                            Model.LoginUser.PrintCopy = Convert.ToInt32(txtPaper.Text);
                        }
                        catch (Exception e)
                        {
                            // Empty text and out-of-range text such as "99999999999" also throw in
                            // Convert.ToInt32 and end up here, so they give 1 copy.
                            Model.LoginUser.PrintCopy = 1;
                        }

                        if (Record == null)
                            return;

                        // This preview control is only used to run the count, paper and printer
                        // checks against the chosen printer.
                        UBCtrlPrintPreview ctrl = new UBCtrlPrintPreview();
                        ctrl.PrinterName = cmbPrinter.Text;

                        // Printing stops without any message if the count check, the paper check
                        // or the printer check fails.
                        if (ctrl.CheckPrintCount() == false)
                            return;
                        if (ctrl.CheckToPaperOut() == false)
                            return;
                           
                        if (ctrl.HasPrintProblem())
                            return;

                        // DIDOS records go through the DIDOS form, and every other record type
                        // goes through the UBDoc form. Export uses the same split.
                        if (Record.RecordType == UBDocRecordType.DIDOS)
                        {
                            using (FormOpenDIDOS f = new FormOpenDIDOS())
                            {
                                f.Model = Model;
                                // The form gets the chosen printer and the parsed copy count. It
                                // is disposed as soon as PrintDirect returns.
                                f.PrintDirect(Record, ctrl.PrinterName, Model.LoginUser.PrintCopy);

                            }
                        }
                        else
                        {
                            using (FormOpenUBDoc f = new FormOpenUBDoc())
                            {
                                f.Model = Model;
                                f.PrintDirect(Record, ctrl.PrinterName, Model.LoginUser.PrintCopy);

                            }
                        }

                        // The toast is reached only after all three checks pass and PrintDirect
                        // returns.
                        toast.ShowToastMessage(string.Format("프린터 [{0}]에 문서를 {1}매 출력하였습니다", ctrl.PrinterName, Model.LoginUser.PrintCopy), cursor.Wnd);
                    }
                    break;

                case 200:       // Export document
                    {
                        if (Record != null)
                        {
                                
                          // The dialog is disposed when this block ends, whichever branch runs.
                          using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
                          {
                              // The filter index is ignored. The format comes from the extension
                              // the user typed, compared in lower case.
                              saveFileDialog1.Filter = "PDF파일 (*.pdf)|*.pdf|Jpeg파일 (*.jpg)|*.jpg|PNG파일 (*.png)|*.png|BMP파일 (*.bmp)|*.bmp";

                              // Cancelling the dialog writes nothing and shows no toast.
                              if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                              {
                                  string path = saveFileDialog1.FileName;
                                  // GetExtension keeps the dot, and lowering the case lets
                                  // "Scan.PDF" match ".pdf".
                                  string ext = Path.GetExtension(path);
                                  ext = ext.ToLower();

                                  if (ext == ".pdf")
                                  {
                                      if (Record.RecordType == UBDocRecordType.DIDOS)
                                      {
                                          using (FormOpenDIDOS f = new FormOpenDIDOS())
                                          {
                                              f.Model = Model;
                                              // The PDF export goes through the same
                                              // DIDOS-or-UBDoc split as printing, with Model set
                                              // on the form first.
                                              f.ExportPDF(Record, path);
                                          }
                                      }
                                      else
                                      {
                                          using (FormOpenUBDoc f = new FormOpenUBDoc())
                                          {
                                              f.Model = Model;
                                              f.ExportPDF(Record, path);
                                          }
                                      }
                                         
                                  }
                                  else if(ext == ".jpg")
                                  {
                                      if (Record.RecordType == UBDocRecordType.DIDOS)
                                      {
                                          using (FormOpenDIDOS f = new FormOpenDIDOS())
                                          {
                                              f.Model = Model;
                                              // Image format codes passed to ExportImage: 1 for
                                              // jpg, 0 for png, 2 for bmp.
                                              f.ExportImage(Record, path, 1);
                                          }
                                      }
                                      else
                                      {
                                          using (FormOpenUBDoc f = new FormOpenUBDoc())
                                          {
                                              f.Model = Model;
                                              f.ExportImage(Record, path, 1);
                                          }
                                      }
                                          
                                  }
                                  else if (ext == ".png")
                                  {
                                      if (Record.RecordType == UBDocRecordType.DIDOS)
                                      {
                                          using (FormOpenDIDOS f = new FormOpenDIDOS())
                                          {
                                              f.Model = Model;
                                              // Format code 0 selects png for ExportImage.
                                              f.ExportImage(Record, path, 0);
                                          }
                                      }
                                      else
                                      {
                                          using (FormOpenUBDoc f = new FormOpenUBDoc())
                                          {
                                              f.Model = Model;
                                              f.ExportImage(Record, path, 0);
                                          }
                                      }

                                  }
                                  else if (ext == ".bmp")
                                  {
                                      if (Record.RecordType == UBDocRecordType.DIDOS)
                                      {
                                          using (FormOpenDIDOS f = new FormOpenDIDOS())
                                          {
                                              f.Model = Model;
                                              // Format code 2 selects bmp for ExportImage.
                                              f.ExportImage(Record, path, 2);
                                          }
                                      }
                                      else
                                      {
                                          using (FormOpenUBDoc f = new FormOpenUBDoc())
                                          {
                                              f.Model = Model;
                                              f.ExportImage(Record, path, 2);
                                          }
                                      }
                                        
                                  }
                                     
                                  // The toast is shown even when the extension matched none of the
                                  // four formats and no file was written.
                                  toast.ShowToastMessage("[" + path + "]" + "파일로 문서내용을 내보냈습니다.", cursor.Wnd);
                              } 
                          }
                            
                        }

                         
                    }
                    break;
            }
        }

        
    }
}
