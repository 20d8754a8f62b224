/*
 * Shows a print preview with a settings panel on the left, a scrollable page view on the right and
 * a page navigation bar along the bottom, while derived classes supply the page drawing, export
 * and printing through empty virtual hooks. Button clicks arrive in Command by the id each button
 * was created with; scale changes update previewScale and ask the subclass to rebuild the page
 * through OnConstructPrintPage. Choosing a printer finds its local print queue and collects its
 * status flags, and printing runs only after the output-type check and the printer-problem check
 * both let it through. The current page, page count, scale, scroll offsets and the parsed page
 * list are shared between the layout, render, navigation and print paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Printing;
using NorlaDor.Ysr;

namespace NorlaDor.Control
{
	/// <summary>
	/// Positions are in the control's own units, with the left panel leftWidth wide, and the bottom
	/// bar about 40 to 50 units tall in layout and rendering.
	/// </summary>
	public class UBCtrlPrintPreview : UBControl
	{
		protected UBComboBoxPrintScale cmbPreviewScale = new UBComboBoxPrintScale();

		protected UBPrintBitmapButton btn100 = new UBPrintBitmapButton();
		protected UBPrintBitmapButton btnFitToWidth = new UBPrintBitmapButton();
		protected UBPrintBitmapButton btnFitToPage = new UBPrintBitmapButton();
		protected UBComboBoxPrintList cmbPrinter = new UBComboBoxPrintList();
		protected UBComboBox cmbPrintRange = new UBComboBox();
		protected UBBorderTextBox txtPrintRange = new UBBorderTextBox();
		protected UBBorderTextBox txtPrintCopy = new UBBorderTextBox();
		protected UBButton btnExportImage = new UBButton();
		protected UBButton btnExportPDF = new UBButton();
		protected UBButton btnPrint = new UBButton();
		protected UBButton btnClose = new UBButton();
		protected UBComboBox cmbPage = new UBComboBox();
		protected UBPrintBitmapButton btnFirst = new UBPrintBitmapButton();
		protected UBPrintBitmapButton btnPrev = new UBPrintBitmapButton();
		protected UBPrintBitmapButton btnNext = new UBPrintBitmapButton();
		protected UBPrintBitmapButton btnLast = new UBPrintBitmapButton();

		protected UBScrollBar vScrollBar = new UBScrollBar();
		protected UBScrollBar hScrollBar = new UBScrollBar();

		/// <summary>
		/// Setting the count rebuilds the page combo with labels "1" to N, selects the first entry
		/// and refreshes the arrow buttons; currentPage itself is not reset here.
		/// </summary>
		public int TotalPage
		{
			set
			{
				totalPage = value;

				cmbPage.Items.Clear();
				for (int i = 0; i < value; i++)
				{
					cmbPage.Items.Add(string.Format("{0}", i + 1));
				}
				cmbPage.SelectedIndex = 0;

				DetermineNavPage();
			}
			get
			{
				return totalPage;
			}
		}

		protected int totalPage = 1;
		protected int currentPage;

		/// <summary>
		/// Width of the settings panel; the preview area, horizontal scroll bar, fit-to-width scale
		/// and wheel hit area all start after it.
		/// </summary>
		protected float leftWidth = 350;
		/// <summary>
		/// Horizontal and vertical offsets of the page inside the preview, kept as the negative of
		/// the scroll bar positions.
		/// </summary>
		protected float leftPreview;
		protected float topPreview;

		/// <summary>
		/// Needs a first digit 1-9 followed by at least one digit, comma, dash or space, so "10"
		/// and "3-5" pass but a lone "7" does not; Command tests single digits separately.
		/// </summary>
		protected string rangePattern = "^[1-9]+([0-9]|,|-| )";
		protected LocalPrintServer printServer = new LocalPrintServer();
		protected PrintQueue currentQueue;

		/// <summary>
		/// The first number given to each button's Create is the id that Command switches on, for
		/// example 10 for the 100% button and 200 for print.
		/// </summary>
		public UBCtrlPrintPreview()
		{
			btn100.Create(10, 0, 0, 30, 30);
			btn100.Caption = "100%";
			btnFitToWidth.Create(20, 0, 0, 30, 30);
			btnFitToPage.Create(30, 0, 0, 30, 30);
			btnExportImage.Create(100, 0, 0, 95, 30);
			btnExportImage.Caption = "이미지로 저장";
			btnExportPDF.Create(110, 0, 0, 95, 30);
			btnExportPDF.Caption = "PDF로 저장";
			btnFirst.Create(120, 0, 0, 30, 30);
			btnFirst.Border = false;
			btnPrev.Create(130, 0, 0, 30, 30);
			btnPrev.Border = false;
			btnNext.Create(140, 0, 0, 30, 30);
			btnNext.Border = false;
			btnLast.Create(150, 0, 0, 30, 30);
			btnLast.Border = false;
			btnPrint.Create(200, 0, 0, 60, 30);
			btnPrint.Caption = "출력";
			btnClose.Create(300, 0, 0, 60, 30);
			btnClose.Caption = "닫기";
			// The document size defaults to 794 by 1123; the fit commands divide by these values,
			// so derived classes set them for other page sizes.
			previewScale = 1;

			DocumentWidth = 794;
			DocumentHeight = 1123;

			AddControl(btn100);
			AddControl(btnFitToWidth);
			AddControl(btnFitToPage);
			AddControl(btnExportImage);
			AddControl(btnExportPDF);
			AddControl(btnFirst);
			AddControl(btnPrev);
			AddControl(btnNext);
			AddControl(btnLast);
			AddControl(btnPrint);
			AddControl(btnClose);

			cmbPrintRange.Items.Add("전체 페이지 출력");
			cmbPrintRange.Items.Add("출력 범위 선택");
			cmbPrintRange.SelectedIndex = 0;
			cmbPrintRange.SelectedIndexChanged += new EventHandler(CmbPrintRange_SelectedIndexChanged);
			cmbPreviewScale.SelectedIndexChanged += new EventHandler(CmbPreviewScale_SelectedIndexChanged);

			txtPrintRange.EmptyString = "예) 1-5, 8, 11-13";
			cmbPreviewScale.ViewRate = 1.0f;
			txtPrintCopy.Text = "1";
			txtPrintRange.Enabled = false;

			cmbPage.SelectedIndexChanged += new EventHandler(CmbPage_SelectedIndexChanged);
			cmbPrinter.SelectedIndexChanged += new EventHandler(CmbPrinter_SelectedIndexChanged);

			hScrollBar.Horz = true;
		}

		/// <summary>
		/// The combo's ViewRate becomes the scale, and the subclass rebuilds the page at that
		/// scale.
		/// </summary>
		private void CmbPreviewScale_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.previewScale = cmbPreviewScale.ViewRate;

			OnConstructPrintPage();
		}

		public int PrinterCount
		{
			get
			{
				return cmbPrinter.Items.Count;
			}
		}

		/// <summary>
		/// The setter compares the name case-insensitively with each list entry, both as given and
		/// with a leading backslash; when the match differs beyond case, the stored name takes the
		/// list entry's exact text. The queue and status are refreshed even when no entry matches.
		/// </summary>
		public string PrinterName
		{
			get
			{
				return selectPrinterName;
			}
			set
			{
				selectPrinterName = value;

				for (int i = 0; i < cmbPrinter.Items.Count; i++)
				{
					string name = (string)cmbPrinter.Items[i];
					if (string.Compare(selectPrinterName.ToLower(), name, true) == 0 ||
						string.Compare("\\" + selectPrinterName.ToLower(), name, true) == 0)
					{
						cmbPrinter.SelectedIndex = i;
						if (string.Compare(selectPrinterName, name, true) == 0)
						{
							break;
						}

						selectPrinterName = name;
						break;
					}
				}
				ConstructPrintQueue();
				CheckPrintStatus();
			}
		}

		

		protected string selectPrinterName;

		/// <summary>
		/// A cleared selection keeps the previous name, but the queue and status are still looked
		/// up again with it.
		/// </summary>
		private void CmbPrinter_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbPrinter.SelectedIndex != -1)
			{
				selectPrinterName = (string)cmbPrinter.Items[cmbPrinter.SelectedIndex];
			}
			ConstructPrintQueue();
			CheckPrintStatus();
		}

		/// <summary>
		/// Scans the local print server's queues for a name equal to selectPrinterName, or to it
		/// with a leading backslash, ignoring case, and keeps the first match. isOutputToPaper
		/// becomes true only for a found queue whose port is PORTPROMPT: or NUL:, or whose
		/// attributes carry the faxAttribute bit; with no match the queue is null and the flag
		/// false.
		/// </summary>
		protected void ConstructPrintQueue()
		{
			const PrintQueueAttributes faxAttribute = (PrintQueueAttributes)0x4000;

			currentQueue = null;

			foreach (PrintQueue queue in printServer.GetPrintQueues())
			{
				if (queue.Name.ToLower() == selectPrinterName.ToLower() ||
					queue.Name.ToLower() == "\\" + selectPrinterName.ToLower())
				{
					currentQueue = queue;
					break;
				}
			}
			isOutputToPaper = false;

			if (currentQueue != null)
			{
				string portName = currentQueue.QueuePort.Name.ToUpper();

				if (portName == "PORTPROMPT:" || portName == "NUL:" ||
					((currentQueue.QueueAttributes & faxAttribute) == faxAttribute))
				{
					isOutputToPaper = true;
				}
				else
					isOutputToPaper = false;
			}

		}

		/// <summary>
		/// Read by CheckToPaperOut, which warns before printing while this is true.
		/// </summary>
		protected bool isOutputToPaper
		{
			get;
			set;
		}

		public bool IsOutputToPaper
		{
			get
			{
				return isOutputToPaper;
			}
		}

		/// <summary>
		/// Rebuilds printStatus from scratch with one message for each flag set in the queue
		/// status, so several messages can come from one state; with no queue the list stays empty,
		/// which HasPrintProblem reads as no problem.
		/// </summary>
		protected void CheckPrintStatus()
		{
			printStatus.Clear();

			if (currentQueue != null)
			{
				PrintQueueStatus status = currentQueue.QueueStatus;

				if ((status & PrintQueueStatus.DoorOpen) == PrintQueueStatus.DoorOpen)
				{
					printStatus.Add("프린터 문이 열려 있습니다.");
				}
				if ((status & PrintQueueStatus.Error) == PrintQueueStatus.Error)
				{
					printStatus.Add("프린터가 오류 상태에 있습니다.");
				}
				if ((status & PrintQueueStatus.NoToner) == PrintQueueStatus.NoToner)
				{
					printStatus.Add("프린터의 토너가 떨어졌습니다.");
				}
				if ((status & PrintQueueStatus.Offline) == PrintQueueStatus.Offline)
				{
					printStatus.Add("프린터가 오프라인 상태입니다.");
				}
				if ((status & PrintQueueStatus.OutOfMemory) == PrintQueueStatus.OutOfMemory)
				{
					printStatus.Add("프린터 메모리가 부족합니다.");
				}
				if ((status & PrintQueueStatus.PagePunt) == PrintQueueStatus.PagePunt)
				{
					printStatus.Add("User프린터에서 현재 페이지를 인쇄할 수 없습니다.");
				}
				if ((status & PrintQueueStatus.PaperJam) == PrintQueueStatus.PaperJam)
				{
					printStatus.Add("프린터에 용지가 걸려 있습니다.");
				}
				if ((status & PrintQueueStatus.PaperOut) == PrintQueueStatus.PaperOut)
				{
					printStatus.Add("프린터의 용지가 부족합니다.");
				}
				if ((status & PrintQueueStatus.PaperProblem) == PrintQueueStatus.PaperProblem)
				{
					printStatus.Add("프린터의 용지 문제가 있습니다.");
				}
				if ((status & PrintQueueStatus.Paused) == PrintQueueStatus.Paused)
				{
					printStatus.Add("프린터가 일시 중지되었습니다.");
				}
				if ((status & PrintQueueStatus.PendingDeletion) == PrintQueueStatus.PendingDeletion)
				{
					printStatus.Add("프린터에서 인쇄작업을 삭제하고 있습니다.");
				}
				if ((status & PrintQueueStatus.UserIntervention) == PrintQueueStatus.UserIntervention)
				{
					printStatus.Add("프린터에 작업을 수행해야 하는 오류가 있습니다.");
				}
				if ((status & PrintQueueStatus.ManualFeed) == PrintQueueStatus.ManualFeed)
				{
					printStatus.Add("프린터가 사용자가 수동 용지함에 용지를 넣을 때까지 대기중입니다.");
				}
				if ((status & PrintQueueStatus.OutputBinFull) == PrintQueueStatus.OutputBinFull)
				{
					printStatus.Add("프린터의 출력함이 꽉 찼습니다.");
				}
			}
		}

		/// <summary>
		/// The combo index is the zero-based page number, so selecting an entry moves the preview
		/// and the arrow state together.
		/// </summary>
		private void CmbPage_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentPage = cmbPage.SelectedIndex;

			DetermineNavPage();
			OnConstructPrintPage();
		}

		/// <summary>
		/// The range text box only accepts input when the second choice, a chosen range, is
		/// selected.
		/// </summary>
		private void CmbPrintRange_SelectedIndexChanged(object sender, EventArgs e)
		{
			txtPrintRange.Enabled = cmbPrintRange.SelectedIndex == 1;
		}

		public Bitmap ImageButtonFitWidth
		{
			get
			{
				return btnFitToWidth.Icon;
			}
			set
			{
				btnFitToWidth.Icon = value;
			}
		}
		public Bitmap ImageButtonFitWidthOver
		{
			get
			{
				return btnFitToWidth.OverIcon;
			}
			set
			{
				btnFitToWidth.OverIcon = value;
			}
		}
		public Bitmap ImageButtonFitPage
		{
			get
			{
				return btnFitToPage.Icon;
			}
			set
			{
				btnFitToPage.Icon = value;
			}
		}
		public Bitmap ImageButtonFitPageOver
		{
			get
			{
				return btnFitToPage.OverIcon;
			}
			set
			{
				btnFitToPage.OverIcon = value;
			}
		}
		public Bitmap ImageButtonFirst
		{
			get
			{
				return btnFirst.Icon;
			}
			set
			{
				btnFirst.Icon = value;
			}
		}
		public Bitmap ImageButtonFirstOver
		{
			get
			{
				return btnFirst.OverIcon;
			}
			set
			{
				btnFirst.OverIcon = value;
			}
		}
		public Bitmap ImageButtonFirstDisable
		{
			get
			{
				return btnFirst.DisableIcon;
			}
			set
			{
				btnFirst.DisableIcon = value;
			}
		}
		public Bitmap ImageButtonPrev
		{
			get
			{
				return btnPrev.Icon;
			}
			set
			{
				btnPrev.Icon = value;
			}
		}
		public Bitmap ImageButtonPrevOver
		{
			get
			{
				return btnPrev.OverIcon;
			}
			set
			{
				btnPrev.OverIcon = value;
			}
		}
		public Bitmap ImageButtonPrevDisable
		{
			get
			{
				return btnPrev.DisableIcon;
			}
			set
			{
				btnPrev.DisableIcon = value;
			}
		}
		public Bitmap ImageButtonNext
		{
			get
			{
				return btnNext.Icon;
			}
			set
			{
				btnNext.Icon = value;
			}
		}
		public Bitmap ImageButtonNextOver
		{
			get
			{
				return btnNext.OverIcon;
			}
			set
			{
				btnNext.OverIcon = value;
			}
		}
		public Bitmap ImageButtonNextDisable
		{
			get
			{
				return btnNext.DisableIcon;
			}
			set
			{
				btnNext.DisableIcon = value;
			}
		}
		public Bitmap ImageButtonLast
		{
			get
			{
				return btnLast.Icon;
			}
			set
			{
				btnLast.Icon = value;
			}
		}
		public Bitmap ImageButtonLastOver
		{
			get
			{
				return btnLast.OverIcon;
			}
			set
			{
				btnLast.OverIcon = value;
			}
		}
		public Bitmap ImageButtonLastDisable
		{
			get
			{
				return btnLast.DisableIcon;
			}
			set
			{
				btnLast.DisableIcon = value;
			}
		}
		/// <summary>
		/// One image is shared by the drop-down buttons of all four combos.
		/// </summary>
		public Bitmap ImageComboButton
		{
			set
			{
				cmbPreviewScale.ButtonImage = value;
				cmbPrinter.ButtonImage = value;
				cmbPrintRange.ButtonImage = value;

				cmbPage.ButtonImage = value;
			}
		}

		/// <summary>
		/// Rows in the left panel sit 50 units apart from the top, matching the labels drawn in
		/// _Render. The navigation group is centred in the space right of the panel, for example
		/// with X 0 and width 1000 center is 350 + 215 - 110 = 455, putting first at 455, previous
		/// at 490, the page combo at 525, next at 605 and last at 640.
		/// </summary>
		protected override void RefreshLayout()
		{
			int top = (int)this.rcBounds.Y;
			
			cmbPreviewScale.SetBounds(90, top + 20, 70, 30);
			btn100.SetBounds(165, 20, 30, 30);
			btnFitToWidth.SetBounds(200, 20, 30, 30);
			btnFitToPage.SetBounds(235, 20, 30, 30);
			cmbPrinter.SetBounds(90, top + 70, 240, 30);
			cmbPrintRange.SetBounds(90, top + 120, 160, 30);

			txtPrintRange.SetBounds(90, top + 155, 240, 30);
			txtPrintCopy.SetBounds(90, top + 195, 40, 30);

			btnExportImage.SetBounds(90, 245, 100, 30);
			btnExportPDF.SetBounds(200, 245, 100, 30);

			btnClose.SetBounds(rcBounds.Width - 98, rcBounds.Height - 40, 90, 30);
			btnPrint.SetBounds(rcBounds.Width - 196, rcBounds.Height - 40, 90, 30);

			float center = rcBounds.X + 350 + (rcBounds.Width - 220 - 350) / 2 - 110;
			btnFirst.SetBounds(center, rcBounds.Height - 40, 30, 30);
			btnPrev.SetBounds(center + 35, rcBounds.Height - 40, 30, 30);
			btnNext.SetBounds(center + 150, rcBounds.Height - 40, 30, 30);
			btnLast.SetBounds(center + 185, rcBounds.Height - 40, 30, 30);

			cmbPage.SetBounds((int)center + 70, (int)(top + rcBounds.Height - 40), 50, 30);

			hScrollBar.SetBounds(leftWidth, rcBounds.Height - 30, rcBounds.Width - leftWidth - 15, 14);
			vScrollBar.SetBounds(rcBounds.Width - 17, rcBounds.Y, 14, rcBounds.Height - 56);

			// Each scroll range is the scaled document size plus 40, so the page can scroll a
			// little past its edge.
			hScrollBar.SetRange(0, (float)DocumentWidth * previewScale + 40);
			vScrollBar.SetRange(0, (float)DocumentHeight * previewScale + 40);
			// Setting a position and reading it back keeps the offset equal to whatever value the
			// scroll bar holds after the set, so the offsets follow the scroll range after a scale
			// change.
			hScrollBar.Pos = -leftPreview;
			leftPreview = -hScrollBar.Pos;
			vScrollBar.Pos = -topPreview;
			topPreview = -vScrollBar.Pos;
		}

		/// <summary>
		/// The combos and text boxes are window-backed controls and are attached here, after which
		/// the first page is built.
		/// </summary>
		public override void Open(UBCursor cursor)
		{
			this.Cursor = cursor;

			AddWinControl(cmbPreviewScale);
			AddWinControl(cmbPrinter);
			AddWinControl(cmbPrintRange);
			AddWinControl(txtPrintRange);
			AddWinControl(txtPrintCopy);
			AddWinControl(cmbPage);

			OnConstructPrintPage();
		}

		/// <summary>
		/// Paints the white settings panel, the bottom bar and a rounded grey frame for the
		/// preview, then lets the subclass draw the page clipped to an inner rounded rectangle. The
		/// inner rectangle is inset by 3 and narrowed by 12 on the right and bottom, leaving room
		/// for the scroll bars.
		/// </summary>
		protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
		{
			RectangleF rc = this.ConvertToScreen(this.rcBounds, left, top, cursor.ZoomFactor);
			SolidBrush bWhite = new SolidBrush(Color.FromArgb(255, 255, 255));
			SolidBrush bBack = new SolidBrush(Color.FromArgb(239, 242, 248));
			RectangleF rcLeft = rc;
			RectangleF rcBottom = rc;
			RectangleF rcRight = rc;

			rcBottom.Y = rc.Bottom - 50;
			rcBottom.Height = 50;

			rcLeft.Width = leftWidth;

			rcRight.X = rcLeft.Right;
			rcRight.Width = rc.Width - rcLeft.Width;
			rcRight.Height = rc.Height - 50;

			g.FillRectangle(bWhite, rcLeft);
			g.FillRectangle(bBack, rcBottom);

			Pen pen = new Pen(Color.FromArgb(204, 209, 217));
			SolidBrush bFocus = new SolidBrush(Color.FromArgb(126, 126, 126));

			GraphicsPath path = UBControl.GetRoundRect(rcRight, 8, false, false, true, false);

			g.FillPath(bFocus, path);

			rcRight.Inflate(-3, -3);
			rcRight.Width -= 12;
			rcRight.Height -= 12;

			GraphicsPath path2 = UBControl.GetRoundRect(rcRight, 8, false, false, false, false);

			// Labels use a 65-wide right-aligned box at the panel's left edge, stepped down to sit
			// beside the controls placed in RefreshLayout.
			rc.X += 10;
			rc.Width = 65;
			rc.Height = 30;
			rc.Y += 20;

			Font font = new Font("맑은 고딕", 9.0f);
			StringFormat fmt = new StringFormat();

			fmt.Alignment = StringAlignment.Far;
			fmt.LineAlignment = StringAlignment.Center;

			SolidBrush bFont = new SolidBrush(Color.FromArgb(34, 34, 34));

			g.DrawString("배율", font, bFont, rc, fmt);

			rc.Y += 50;
			g.DrawString("프린터", font, bFont, rc, fmt);

			rc.Y += 50;
			g.DrawString("페이지", font, bFont, rc, fmt);

			rc.Y += 75;
			g.DrawString("매수", font, bFont, rc, fmt);
			RectangleF rcc = rc;
			rcc.X = rc.Right + 60;
			rcc.Width = 15;
			g.DrawString("매", font, bFont, rcc, fmt);

			rc.Y += 50;
			g.DrawString("export", font, bFont, rc, fmt);

			// The clip is saved and restored so the child controls and scroll bars drawn
			// afterwards are not cut to the page outline.
			Region oldClip = g.Clip;

			g.SetClip(path2);

			OnRenderPage(g, rcRight);

			g.Clip = oldClip;

			path2.Dispose();

			// Places the "/ N" page count to the right of the page combo, below the preview area.
			float center = rcRight.X + (rcRight.Width - 230) / 2 + 10;

			rcRight.X = center + 17;
			rcRight.Y = rcRight.Bottom + 12;
			rcRight.Height = 55;

			fmt.Alignment = StringAlignment.Near;

			g.DrawString(string.Format("/ {0}", TotalPage), font, bFont, rcRight, fmt);

			for (int i = 0; i < Childs.Count; i++) Childs[i].Render(g, left + this.x, top + this.y, cursor);

			path.Dispose();

			hScrollBar.Render(g, left, top, cursor);
			vScrollBar.Render(g, left, top, cursor);
		}

		/// <summary>
		/// Enables all four arrows, then disables first and previous on page 0 and next and last on
		/// the final page; with a single page all four end up disabled.
		/// </summary>
		protected void DetermineNavPage()
		{
			btnFirst.Enable = true;
			btnPrev.Enable = true;
			btnNext.Enable = true;
			btnLast.Enable = true;

			if (currentPage == 0)
			{
				btnFirst.Enable = false;
				btnPrev.Enable = false;
			}
			if (currentPage == totalPage - 1)
			{
				btnNext.Enable = false;
				btnLast.Enable = false;
			}
		}

		public override void Command(int id, int cmd, UBCursor cursor)
		{
			switch (id)
			{
				// The 100% view also resets both scroll offsets to the top-left corner.
				case 10:
					previewScale = 1.0f;
					leftPreview = 0;
					topPreview = 0;
					cmbPreviewScale.ViewRate = previewScale;
					OnConstructPrintPage();
					RefreshLayout();
					cursor.Wnd.Invalidate();
					break;

				case 20:
					// Fits the document width into the space right of the panel less 60, for
					// example width 1200 gives (1200 - 350 - 60) / 794 ≈ 0.995.
					previewScale = (rcBounds.Width - leftWidth - 60) / (float)DocumentWidth;
					cmbPreviewScale.ViewRate = previewScale;
					OnConstructPrintPage();
					RefreshLayout();
					cursor.Wnd.Invalidate();
					break;


				case 30:
					// Fits the document height into the control height less 90, for example height
					// 900 gives 810 / 1123 ≈ 0.721.
					previewScale = (rcBounds.Height - 90) / (float)DocumentHeight;
					cmbPreviewScale.ViewRate = previewScale;
					OnConstructPrintPage();
					RefreshLayout();
					cursor.Wnd.Invalidate();
					break;

				case 100:
					ExportToImage();
					break;
				case 110:
					ExportToPDF();
					break;
				case 120:
					OnFirstPage();
					break;
				case 130:
					OnPrevPage();
					break;
				case 140:
					OnNextPage();
					break;
				case 150:
					OnLastPage();
					break;
				// A refusal at the output-type check leaves without saving settings. Otherwise
				// settings are saved after the print attempt, even when a printer problem stopped
				// it or the range was rejected by the pattern; a range that ExtractPageNumber
				// rejects leaves before saving.
				case 200:
					if( !CheckToPaperOut() )
					{
						break;
					}
					if (!HasPrintProblem())
					{
						if (cmbPrintRange.SelectedIndex == 0)
						{
							PrintAll();
							UBMsgBox.Show("출력되었습니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
						}
						else
						{
							// A single-character range must be one digit 1-9, since rangePattern
							// needs at least two characters.
							if (Regex.IsMatch(txtPrintRange.Text, rangePattern) || (txtPrintRange.Text.Length == 1 && Regex.IsMatch(txtPrintRange.Text, "^[1-9]")))
							{
								if (!ExtractPageNumber(txtPrintRange.Text))
								{
									UBMsgBox.Show("출력 페이지 범위가 잘못입력되었습니다.\n다시 확인하여 주시기 바랍니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
                                    break;
                                }

								PrintRange();
								UBMsgBox.Show("출력되었습니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
							}
							else
							{
								UBMsgBox.Show("페이지 번호가 잘못입력되었습니다.\n다시 확인하여 주시기 바랍니다.", "확인", MessageBoxButtons.OK, null, StringAlignment.Center);
							}
						}
					}
					OnSaveConfig();
					break;
				case 300:
					OnSaveConfig();
					cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
					break;
			}
		}
		

		/// <summary>
		/// The chosen path is passed on unchanged; the subclass decides the format, for example
		/// from the extension picked in the filter.
		/// </summary>
		protected void ExportToImage()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Jpeg파일 (*.jpg)|*.jpg|PNG파일 (*.png)|*.png|BMP파일 (*.bmp)|*.bmp";

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					string filePath = dlg.FileName;

					OnExportToImage(filePath);
				}
			}
		}

		/// <summary>
		/// Runs the same two checks as the print button but always prints every page, shows no
		/// confirmation and does not save settings; it returns true only when printing was started.
		/// </summary>
		public bool PrintExternal()
		{
			if( !CheckToPaperOut() )
			{
				return false;
			}
			if (!HasPrintProblem())
			{
				PrintAll();
				return true;
			}
			return false;
		}
		protected void ExportToPDF()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "PDF파일 (*.pdf)|*.pdf";

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					string filePath = dlg.FileName;

					OnExportToPDF(filePath);
				}
			}
		}


		/// <summary>
		/// Each navigation method returns early when already at the target, then moves the combo
		/// selection and refreshes the arrow buttons.
		/// </summary>
		protected void OnFirstPage()
		{
			if (currentPage == 0)
			{
				return;
			}
			currentPage = 0;
			cmbPage.SelectedIndex = currentPage;
			DetermineNavPage();
		}

		protected void OnPrevPage()
		{
			if (currentPage == 0)
			{
				return;
			}
			currentPage--;
			if (currentPage <= 0)
			{
				currentPage = 0;
			}
			cmbPage.SelectedIndex = currentPage;
			DetermineNavPage();
		}

		protected void OnNextPage()
		{
			if (currentPage == totalPage - 1)
			{
				return;
			}
			currentPage++;
			if (currentPage >= totalPage)
			{
				currentPage = totalPage - 1;
			}
			cmbPage.SelectedIndex = currentPage;
			DetermineNavPage();
		}

		protected void OnLastPage()
		{
			if (currentPage == totalPage - 1)
			{
				return;
			}

			currentPage = totalPage - 1;
			cmbPage.SelectedIndex = currentPage;
			DetermineNavPage();
		}

		/// <summary>
		/// The copy count comes from the copies box; text that fails to convert leaves it at 1,
		/// while zero or negative numbers are passed through as typed.
		/// </summary>
		protected void PrintAll()
		{
			int count = 1;

			try
			{
				count = Convert.ToInt32(txtPrintCopy.Text);
			}
			catch { }

			OnPrintAll(count);
		}

		protected void PrintRange()
		{
			int count = 1;

			try
			{
				count = Convert.ToInt32(txtPrintCopy.Text);
			}
			catch { }

			OnPrintRange(count);
		}

		/// <summary>
		/// Parses comma-separated pieces such as "1-5, 8, 11-13" into zero-based page numbers in
		/// printPages and rewrites the text box with the normalised pieces. Within a piece the
		/// first digit must be 1-9; later digits build the number, a dash ends the start number,
		/// and spaces and other characters are skipped. Pages from several pieces are merged
		/// without duplicates and sorted.
		/// </summary>
		protected bool ExtractPageNumber(string v)
		{
			printPages.Clear();
			string numFormat = "^[1-9]";
			string endingFormat = "[0-9]";
			string[] strPage = v.Split(',');
			string strCombine = "";
			for (int i = 0; i < strPage.Length; i++)
			{
				string str = "";
				string pattern = numFormat;
				int start = -1;
				int end = 0;
				int end2 = 0;
				for (int j = 0; j < strPage[i].Length; j++)
				{
					string v2 = strPage[i].Substring(j, 1);
					// After the first accepted digit the pattern widens to any digit, so "10"
					// becomes 1 then 10, and after a dash zeros are accepted too.
					if (Regex.IsMatch(v2, pattern))
					{
						end2 = Convert.ToInt32(v2) + (end2 * 10);
						pattern = endingFormat;
						str += v2;
					}
					else if (v2 == "-")
					{
						// A dash before any number is ignored; after one, start holds the
						// zero-based first page, so "3-" sets start to 2.
						if (end2 != 0)
						{
							start = end2 - 1;
							end2 = 0;
							str += v2;
						}
					}
					else if (v2 == " ")
					{
						continue;
					}
				}

				// A piece with no page number, as from "1,,2" or a trailing comma, adds no page.
				if (String.IsNullOrEmpty(str))
				{
					continue;
				}

				// A start beyond the last page fails at once; pages added by earlier pieces stay
				// in printPages.
				if (start >= totalPage)
				{
					return false;
				}

				// With no number after the dash, "5-" runs to the last page.
				if (end2 == 0)
				{
					end = totalPage;
				}
				else
				{
					end = end2;
				}

				// A piece without a dash covers one page, for example "8" gives start 7 and end 8.
				if (start == -1)
				{
					start = end - 1;
				}
				// A reversed range is swapped, for example "5-3" gives start 4 and end 3, which
				// becomes start 2, end 5 and text "3-5".
				if (start >= end)
				{
					int v3 = start + 1;
					start = end - 1;
					end = v3;
					str = string.Format("{0}-{1}", start + 1, end);
				}
				if (end > totalPage)
				{
					return false;
				}

				// End is zero only when the piece had no end number and the page count is zero.
				if (end == 0)
				{
					return false;
				}

				// Adds pages start to end - 1, so "3-5" adds 2, 3 and 4.
				for(int j=start; j<end; j++)
				{
					if (printPages.Exists(x => x == j) == false)
					{
						printPages.Add(j);
					}
				}

				if (!String.IsNullOrEmpty(str))
				{
					if (!String.IsNullOrEmpty(strCombine))
					{
						strCombine += "," + str;
					}
					else
					{
						strCombine = str;
					}
				}
			}

			printPages.Sort((a,b)=> { return a > b ? 1 : a == b ? 0 : -1; });

			txtPrintRange.Text = strCombine;
			return true;
		}

		/// <summary>
		/// printStatus is filled by CheckPrintStatus; printPages holds the zero-based pages
		/// ExtractPageNumber chose before OnPrintRange runs.
		/// </summary>
		protected List<string> printStatus = new List<string>();
		protected List<int> printPages = new List<int>();
		/// <summary>
		/// With no printers listed, offers to open the printers control panel and returns false
		/// whichever button is chosen.
		/// </summary>
		public bool CheckPrintCount()
		{
			if (PrinterCount == 0)
			{
				UBMsgBox msgBox = new UBMsgBox();
				msgBox.Caption = "알림";
				msgBox.Msg = "기본 프린터가 설정되지 않았습니다.\n제어판>장치 및 프린터에서 기본 프린터 설정이\n필요합니다. 제어판으로 이동하시겠습니까?";

				msgBox.AddExtButton(DialogResult.Yes, "이동", 0f);
				msgBox.DefaultButton = DialogResult.Yes;
				msgBox.AddExtButton(DialogResult.No, "취소", 0f);

				if (msgBox.ShowDialog() == DialogResult.Yes)
				{
					UBProcess.RunControlPanel("printers");
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// When the queue flag is set, the user picks between continuing, which returns true, and
		/// changing the printer, which returns false so printing stops.
		/// </summary>
		public bool CheckToPaperOut()
		{
			if (IsOutputToPaper)
			{
				UBMsgBox msgBox = new UBMsgBox();
				msgBox.Caption = "알림";
				msgBox.Msg = "프린터 출력이 종이출력용이 아닙니다.\n종이출력이 필요하다면 프린터를 변경해 주세요.";

				msgBox.AddExtButton(DialogResult.No, "변경", 0f);
				msgBox.AddExtButton(DialogResult.Yes, "계속", 0f);
				msgBox.DefaultButton = DialogResult.Yes;
				if (msgBox.ShowDialog() == DialogResult.Yes)
				{
					return true;
				}

				return false;
			}
			return true;

		}
		/// <summary>
		/// Refreshes the status first. With no status messages it returns false so printing goes
		/// on; with messages it shows the problem dialog, and OK adopts the printer chosen there
		/// and returns false, while any other answer returns true to stop printing.
		/// </summary>
		public bool HasPrintProblem()
		{
			CheckPrintStatus();

			if (printStatus.Count > 0)
			{
				using (UBPrintProblem dlg = new UBPrintProblem())
				{
					dlg.Init();
					dlg.PrinterName = PrinterName;
					dlg.PrintStatus = currentQueue;
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						this.PrinterName = dlg.PrinterName;
						return false;
					}
				}
			}
			else
			{
				return false;
			}
			return true;
		}


		public double DocumentWidth
		{
			get;
			set;
		}
		public double DocumentHeight
		{
			get;
			set;
		}
		protected float previewScale
		{
			get;
			set;
		}


		/// <summary>
		/// These hooks do nothing here; a derived class renders, exports and prints by overriding
		/// them, using currentPage, previewScale, the scroll offsets and printPages.
		/// </summary>
		protected virtual void OnExportToImage(string fileName)
		{

		}
		protected virtual void OnExportToPDF(string fileName)
		{

		}
		protected virtual void OnConstructPrintPage()
		{

		}
		protected virtual void OnRenderPage(Graphics g, RectangleF rc)
		{

		}
		protected virtual void OnPrintAll(int copy)
		{

		}
		protected virtual void OnPrintRange(int copy)
		{

		}

		/// <summary>
		/// The scroll bars get the mouse first, and only when neither takes the press does the base
		/// handling run.
		/// </summary>
		protected override bool _LButtonDown(float px, float py, UBCursor cursor)
		{
			if (hScrollBar.LButtonDown(px, py, cursor)) return true;
			if (vScrollBar.LButtonDown(px, py, cursor)) return true;

			return base._LButtonDown(px, py, cursor);
		}

		/// <summary>
		/// Dragging a scroll bar updates the matching offset and asks for a redraw. Hovering over
		/// the preview area right of the panel makes this control the wheel target and returns
		/// false so the move is not treated as handled.
		/// </summary>
		protected override bool _MouseMove(float px, float py, UBCursor cursor)
		{
			if (this.hScrollBar.MouseMove(px, py, cursor))
			{
				leftPreview = -hScrollBar.Pos;
				cursor.NeedInvalidate = true;
				return true;
			}
			if (this.vScrollBar.MouseMove(px, py, cursor))
			{
				topPreview = -vScrollBar.Pos;
				cursor.NeedInvalidate = true;
				return true;
			}

			RectangleF rc = new RectangleF(this.rcBounds.X + leftWidth, rcBounds.Y, rcBounds.Width - leftWidth, rcBounds.Height - 40);
			if (rc.Contains(px, py))
			{
				cursor.MouseWheelControl = this;
				return false;
			}

			return base._MouseMove(px, py, cursor);
		}

		protected override bool _LButtonUp(float px, float py, UBCursor cursor)
		{
			if (this.hScrollBar.LButtonUp(px, py, cursor)) return true;
			if (this.vScrollBar.LButtonUp(px, py, cursor)) return true;


			return base._LButtonUp(px, py, cursor);
		}

		/// <summary>
		/// The wheel scrolls only while this control is the registered wheel target; the offset is
		/// pushed through the vertical scroll bar and read back.
		/// </summary>
		protected override void _MouseWheel(int delta, UBCursor cursor)
		{
			if (cursor.MouseWheelControl == this)
			{
				topPreview += delta;
				vScrollBar.Pos = -topPreview;
				topPreview = -vScrollBar.Pos;
				cursor.NeedInvalidate = true;
			}
		}

		/// <summary>
		/// Called after a print attempt and before closing; a derived class can store settings such
		/// as the chosen printer here.
		/// </summary>
		protected virtual void OnSaveConfig()
		{
		}

		public virtual void OnCloseLayout(UBCursor cursor)
		{

		}
	}
}
