/*
 * Draws a printer-trouble panel showing the printer name, numbered remedies, a boxed list of
 * vendor support links and a printer picker. Its buttons resume a paused queue, purge its jobs,
 * close the window, or retry on another printer. Setting PrintStatus stores the queue and rebuilds
 * the problem list from its status flags. _Render records each vendor link's rectangle, and
 * _LButtonDown later hit-tests those rectangles to open the link's URL, so clicks only register
 * after a render. Command routes button IDs 100, 200, 250 and 300. ID 300 looks up the chosen
 * printer's queue, checks it again and sends 1000 to the main form when no problem flag remains.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ServiceProcess;
using System.Diagnostics;
using System.Printing;
using System.Collections.Generic;

namespace NorlaDor.Control
{
    public class UBCtrlPrintProblem : UBControl
    {
        #region "Print Queue"
        /// <summary>
        /// Queue under diagnosis; SetReadyPrint and ClearPrintQueue reopen it by FullName, so both
        /// need it set.
        /// </summary>
        protected System.Printing.PrintQueue printQueue { get; set; }
        /// <summary>
        /// The setter runs CheckPrintStatus, so assigning a queue also refreshes the problem list.
        /// </summary>
        public System.Printing.PrintQueue PrintStatus 
        {
            get => printQueue;
            set
            {
                printQueue = value;
                CheckPrintStatus();
            }
        }
        /// <summary>
        /// Drawn in quotes at the top of the panel; command 300 overwrites it with the printer
        /// picked in the combo.
        /// </summary>
        public string PrinterName
        {
            get;
            set;
        }

        #endregion

        #region "Print Vendors"
        /// <summary>
        /// One link row: a caption, a target URL, and rc, the screen rectangle that _Render fills
        /// in and _LButtonDown hit-tests.
        /// </summary>
        protected struct PrintVendor
        {
            public string caption;
            public string url;
            public RectangleF rc;

            public PrintVendor(string c, string u)
            {
                caption = c;
                url = u;
                rc = new RectangleF();
            }
        }
        #endregion

        #region "printProblemObject"
        /// <summary>
        /// One detected fault, a symptom text plus a remedy text; only the door-open entry has a
        /// non-empty remedy.
        /// </summary>
        protected class printProblemObject
        {
            public string symptom;
            public string solution;

            public printProblemObject(string symptom, string solution)
            {
                this.symptom = symptom;
                this.solution = solution;
            }
        }
        #endregion 

        protected UBButton btnClose = new UBButton();
        protected UBButton btnResetSpool = new UBButton();
        protected UBComboBoxPrintList cmbPrinter = new UBComboBoxPrintList();
        protected UBButton btnRePrint = new UBButton();
        protected UBButton btnSetReady = new UBButton();

        protected RectangleF rcTry;
        protected bool bTry = false;


        /// <summary>
        /// _Render lays out indices 0 to 3, so this array needs at least four entries; any entry
        /// past the fourth keeps an empty rectangle and cannot be clicked.
        /// </summary>
        protected PrintVendor[] vendors = new PrintVendor[]
        {
            new PrintVendor("삼성전자 서비스", "https://www.samsung.com/sec/support"),
            new PrintVendor("HP프린터 서비스", "https://support.hp.com/kr-ko/printer"),
            new PrintVendor("캐논 코리아 서비스", "https://svc.kr.canon/support/regist/main"),
            new PrintVendor("엡손 프린터 서비스", "https://www.epson.co.kr/%EA%B3%A0%EA%B0%9D%EC%A7%80%EC%9B%90/%ED%94%84%EB%A6%B0%ED%84%B0/sh/s01"),
        };

        /// <summary>
        /// Rebuilt by CheckPrintStatus; an empty list after a check is what command 300 treats as a
        /// working printer.
        /// </summary>
        protected List<printProblemObject> printStatus = new List<printProblemObject>();

        public UBCtrlPrintProblem()
            : base()
        {
            // These IDs must match the cases in Command: 100 close, 200 purge queue, 250 resume,
            // 300 retry on the chosen printer.
            btnClose.ID = 100;
            btnClose.Caption = "닫기";
            btnResetSpool.ID = 200;
            btnResetSpool.Caption = "대기문서 삭제";
            btnRePrint.ID = 300;
            btnRePrint.Caption = "변경 후 출력";
            btnSetReady.ID = 250;
            btnSetReady.Caption = "일시정지 해제";

            AddControl(btnClose);
            AddControl(btnSetReady);
            AddControl(btnResetSpool);

            AddControl(btnRePrint);

            // The combo button image comes from UBPrintPreview's resources, so that resource name
            // must exist there.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UBPrintPreview));

            cmbPrinter.ButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("ComboButton")));
            this.cmbPrinter.SelectedIndexChanged += new System.EventHandler(this.CmbPrinter_SelectedIndexChanged);
        }

        /// <summary>
        /// Mirrors the picked printer name into RetryPrinterName.
        /// </summary>
        private void CmbPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            RetryPrinterName = (string)cmbPrinter.Items[cmbPrinter.SelectedIndex];
        }

        /// <summary>
        /// Tests each PrintQueueStatus flag with a bitwise AND and adds one entry per set flag, so
        /// several problems can be listed together; a null queue leaves the list empty. Example: a
        /// status of Paused | PaperOut adds two entries, paper first and then paused, in the order
        /// the checks run.
        /// </summary>
        protected void CheckPrintStatus()
        {
            printStatus.Clear();

            if (printQueue != null)
            {
                PrintQueueStatus status = printQueue.QueueStatus;

                if ((status & PrintQueueStatus.DoorOpen) == PrintQueueStatus.DoorOpen)
                {
                    printStatus.Add(new printProblemObject("프린터 문이 열려 있습니다.", "프린터 문을 닫아 주세요"));
                }
                if ((status & PrintQueueStatus.Error) == PrintQueueStatus.Error)
                {
                    printStatus.Add(new printProblemObject("프린터가 오류 상태에 있습니다.", ""));
                }
                if ((status & PrintQueueStatus.NoToner) == PrintQueueStatus.NoToner)
                {
                    printStatus.Add(new printProblemObject("프린터의 토너가 떨어졌습니다.", ""));
                }
                if ((status & PrintQueueStatus.Offline) == PrintQueueStatus.Offline)
                {
                    printStatus.Add(new printProblemObject("프린터가 오프라인 상태입니다.", ""));
                }
                if ((status & PrintQueueStatus.OutOfMemory) == PrintQueueStatus.OutOfMemory)
                {
                    printStatus.Add(new printProblemObject("프린터 메모리가 부족합니다.", ""));
                }
                if ((status & PrintQueueStatus.PagePunt) == PrintQueueStatus.PagePunt)
                {
                    printStatus.Add(new printProblemObject("User프린터에서 현재 페이지를 인쇄할 수 없습니다.", ""));
                }
                if ((status & PrintQueueStatus.PaperJam) == PrintQueueStatus.PaperJam)
                {
                    printStatus.Add(new printProblemObject("프린터에 용지가 걸려 있습니다.", ""));
                }
                if ((status & PrintQueueStatus.PaperOut) == PrintQueueStatus.PaperOut)
                {
                    printStatus.Add(new printProblemObject("프린터의 용지가 부족합니다.", ""));
                }
                if ((status & PrintQueueStatus.PaperProblem) == PrintQueueStatus.PaperProblem)
                {
                    printStatus.Add(new printProblemObject("프린터의 용지 문제가 있습니다.", ""));
                }
                if ((status & PrintQueueStatus.Paused) == PrintQueueStatus.Paused)
                {
                    printStatus.Add(new printProblemObject("프린터가 일시 중지되었습니다.", ""));
                }
                if ((status & PrintQueueStatus.PendingDeletion) == PrintQueueStatus.PendingDeletion)
                {
                    printStatus.Add(new printProblemObject("프린터에서 인쇄작업을 삭제하고 있습니다.", ""));
                }
                if ((status & PrintQueueStatus.UserIntervention) == PrintQueueStatus.UserIntervention)
                {
                    printStatus.Add(new printProblemObject("프린터에 작업을 수행해야 하는 오류가 있습니다.", ""));
                }
                if ((status & PrintQueueStatus.ManualFeed) == PrintQueueStatus.ManualFeed)
                {
                    printStatus.Add(new printProblemObject("프린터가 사용자가 수동 용지함에 용지를 넣을 때까지 대기중입니다.", ""));
                }
                if ((status & PrintQueueStatus.OutputBinFull) == PrintQueueStatus.OutputBinFull)
                {
                    printStatus.Add(new printProblemObject("프린터의 출력함이 꽉 찼습니다.", ""));
                }
                if ((status & PrintQueueStatus.Initializing) == PrintQueueStatus.Initializing)
                {
                    printStatus.Add(new printProblemObject("프린터가 초기화되는 중입니다.", ""));
                }
                if ((status & PrintQueueStatus.WarmingUp) == PrintQueueStatus.WarmingUp)
                {
                    printStatus.Add(new printProblemObject("프린터가 예열중입니다", ""));
                }
            }
        }

        /// <summary>
        /// Lays out fixed-offset rows from the control's screen rectangle, draws the text and two
        /// rounded boxes, and draws child controls last so they paint over the background.
        /// </summary>
        protected override void _Render(Graphics g, float left, float top, UBCursor cursor)
        {
            Font fFont = new Font("맑은 고딕", 9f);
            Font fTFont = new Font("맑은 고딕", 9, FontStyle.Bold);
            Font fTFont2 = new Font("맑은 고딕", 9f);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            // Converts the control's bounds to screen coordinates at the cursor's zoom factor;
            // every offset below is counted from rcControl.
            RectangleF rcControl = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

            // Text rows start 20 below the top with a 30-pixel margin on each side, hence the
            // width minus 60.
            RectangleF rcText = rcControl;
            rcText.Y += 20f;
            rcText.Height = 25;
            rcText.X += 30;
            rcText.Width -= 60;

            SolidBrush brFontNormal = new SolidBrush(Color.FromArgb(34, 34, 34));

            Pen penFocus = new Pen(Color.FromArgb(204, 209, 217));
            // Shaded header box, 10 in from the sides and top and 60 high, behind the first two
            // text rows.
            RectangleF rczCheckbox = rcControl;
            rczCheckbox.Y += 10;
            rczCheckbox.Height = 60;
            rczCheckbox.X += 10;
            rczCheckbox.Width -= 20;
            SolidBrush brczCheckbox = new SolidBrush(Color.FromArgb(239, 242, 248));

            using (GraphicsPath path = GetRoundRect(rczCheckbox, 3))
            {
                g.FillPath(brczCheckbox, path);
                g.DrawPath(penFocus, path);
            }

            g.DrawString("\"" + PrinterName + "\"", fFont, brFontNormal, rcText, sf);
            SizeF szName = g.MeasureString(PrinterName, fFont);

            // Moves rcText past the measured name width so the rest of the sentence follows on the
            // same row.
            rcText.X += szName.Width;
            rcText.Width -= szName.Width;

            g.DrawString(" 프린터에 장애가 발생하였습니다.", fFont, brFontNormal, rcText, sf);

            // Back to the left margin for the second row, 40 below the top.
            rcText.X = rcControl.X + 30;

            rcText.Y += 20f;
            rcText.Width = rcControl.Width - 60;
            g.DrawString("아래와 같이 시도해보세요.", fFont, brFontNormal, rcText, sf);
            
            // Steps are placed at 75 and 95 below the top; the 60-pixel gaps that follow put step
            // 3 at 155 and the reboot note at 215, leaving room for the buttons RefreshLayout
            // places at y 120 and 180.
            RectangleF rcExamples = rcText;
            rcExamples.Y += 35;
            rcExamples.Height = 20;
            g.DrawString("1. 프린터 전원선 및 LAN케이블 재연결, 프린터 전원 ON/OFF", fTFont2, brFontNormal, rcExamples, sf);

            rcExamples.Y += 20;
            g.DrawString("2. \"일시정지 해제\"버튼을 클릭하여 프린터 일시정지 상태 해제", fTFont2, brFontNormal, rcExamples, sf);

            rcExamples.Y += 60;
            g.DrawString("3. 아래 \"대기문서 삭제\"버튼을 클릭하여 프린터 스풀을 재시작후 출력시도", fTFont2, brFontNormal, rcExamples, sf);

            rcExamples.Y += 60;
            g.DrawString("※ 위 순서대로 진행하였으나 출력안되는 경우 PC재부팅", fTFont, brFontNormal, rcExamples, sf);

            // Vendor box begins at 215 + 30 = 245, sits 10 in from each side and is 140 high.
            rcExamples.Y += 30;

            rcExamples.X = rcControl.X + 10;
            rcExamples.Width = rcControl.Width - 20;
            rcExamples.Height = 140;

            Pen penChkBox = new Pen(Color.FromArgb(200,200,200));
            SolidBrush brChkBox = new SolidBrush(Color.FromArgb(255,255,255));

            using (GraphicsPath path = GetRoundRect(rcExamples, 4))
            {
                g.FillPath(brChkBox, path);
                g.DrawPath(penChkBox, path);
            }

            // Inflate(-10, -10) moves the origin 10 in on each side, so the notice text starts at
            // y 255.
            rcExamples.Inflate(-10, -10);

            rcExamples.Height = 30;
            g.DrawString("위 사항을 모두 확인후 지속적으로 출력이 되지 않는 경우 프린터 제조사로\n연락하여 주시기 바랍니다.", fTFont2, brFontNormal, rcExamples, sf);


            rcExamples.Y += 20;

            // Link rows land at y 295, 315, 335 and 355.
            for (int j = 0; j < 4; j++)
            {
                rcExamples.Y += 20;
                rcExamples.Height = 20;

                // rc is passed by ref so DrawShotcutservice can leave it narrowed to the link
                // label, which is the area _LButtonDown hit-tests.
                vendors[j].rc = rcExamples;
                DrawShotcutservice(g, vendors[j].caption, fTFont2, ref vendors[j].rc, sf, brFontNormal);
            }

            // 355 + 44 = 399, the same y that RefreshLayout gives the printer combo and the retry
            // button, so this label sits beside them.
            rcExamples.Y += 44;
            rcExamples.Height = 30;

            g.DrawString("다른 프린터로 선택", fTFont2, brFontNormal, rcExamples, sf);

            rcExamples.Y += 40;
            g.DrawString("※ 다른 프린터로 변경후 다시 출력을 시도해 보세요.", fTFont2, brFontNormal, rcExamples, sf);

            RenderChilds(g, left, top, cursor);
        }

        /// <summary>
        /// Draws the caption in the given font, shifts rcShotcut right by the caption's measured
        /// width and sets its width to 100 for the link label; the caller keeps that shifted box as
        /// the clickable area.
        /// </summary>
        protected void DrawShotcutservice(Graphics g, string service, Font font, ref RectangleF rcShotcut, StringFormat sf, SolidBrush fontColor)
        {
            Font fFont = new Font("맑은 고딕", 9f);
            SolidBrush brControl = new SolidBrush(Color.FromArgb(33, 33, 255));


            g.DrawString(service, font, fontColor, rcShotcut, sf);

            SizeF szName = g.MeasureString(service, font);

            rcShotcut.X += szName.Width;
            rcShotcut.Width = 100;

            g.DrawString("바로가기 ▶", fFont, brControl, rcShotcut, sf);

        }

        /// <summary>
        /// Fixed positions that match the rows drawn by _Render; the close button ends 10 in from
        /// the right and bottom edges (width 95 placed at width - 105).
        /// </summary>
        protected override void RefreshLayout()
        {
            btnClose.SetBounds(rcBounds.Width - 105, rcBounds.Height - 35, 95, 25);
            btnSetReady.SetBounds(50, 120, 120, 25);
            btnResetSpool.SetBounds(50, 180, 120, 25);
            cmbPrinter.SetBounds((int)rcBounds.X+140, (int)rcBounds.Y+399, 250, 30);
            btnRePrint.SetBounds(400,399,100,30);
        }

        /// <summary>
        /// Stores the cursor and hosts the WinForms printer combo; the combo only appears after
        /// this runs.
        /// </summary>
        public override void Open(UBCursor cursor)
        {
            Cursor = cursor;

            AddWinControl(cmbPrinter);
        }

        /// <summary>
        /// Opens the URL of the first vendor rectangle that contains the click, then still passes
        /// the click on to the base handler.
        /// </summary>
        protected override bool _LButtonDown(float px, float py, UBCursor cursor)
        {
            for (int i = 0; i < vendors.Length; i++)
            {
                if (vendors[i].rc.Contains(px, py))
                {
                    Process.Start(vendors[i].url);
                    break;
                }
            }

            return base._LButtonDown(px, py, cursor);
        }

        public override void Command(int id, int cmd, UBCursor cursor)
        {
            switch (id)
            {
                case 100:
                    cursor.MainForm.Command(UBCtrlCaptionBar.ID_CLOSE, 0);
                    break;
                case 200:
                    ClearPrintQueue();
                    break;
                case 250:
                    SetReadyPrint();
                    break;
                case 300:
                    // The picked printer becomes the new PrinterName; local queues are then
                    // searched by case-insensitive name.
                    this.PrinterName = (string)cmbPrinter.Items[cmbPrinter.SelectedIndex];

                    System.Printing.LocalPrintServer printServer = new System.Printing.LocalPrintServer();
                    System.Printing.PrintQueueCollection print = printServer.GetPrintQueues();

                    foreach (PrintQueue pq in print)
                    {
                        if (pq.Name.ToLower() == this.PrinterName.ToLower())
                        {
                            // If no queue matches, the previous printQueue stays and is the one
                            // checked again.
                            printQueue = pq;
                            break;
                        }
                    }
                    CheckPrintStatus();
                    // An empty problem list sends 1000 to the main form, which UBPrintProblem
                    // turns into DialogResult.OK.
                    if (printStatus.Count == 0)
                    {
                        cursor.MainForm.Command(1000, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Set by the combo's selection handler.
        /// </summary>
        public string RetryPrinterName { get; set; }

        /// <summary>
        /// Reopens the queue by FullName through an admin-access print server, resumes the queue if
        /// it is paused, then resumes each paused job.
        /// </summary>
        protected void SetReadyPrint()
        {
            // Open the local print server with administrative access
            PrintServer windowsPrintServer = new PrintServer(PrintSystemDesiredAccess.AdministrateServer);

            // Get the actual print queue from the server
            PrintQueue printQueue = new PrintQueue(windowsPrintServer, this.printQueue.FullName);

            // Resume the queue itself when it is paused
            if (printQueue.IsPaused)
            {
                printQueue.Resume();
            }

            // Nothing to do when the queue is empty
            if (printQueue.NumberOfJobs <= 0)
            {
                return;
            }
            // Resume every paused print job
            foreach (PrintSystemJobInfo pJob in printQueue.GetPrintJobInfoCollection())
            {
                if (pJob.IsPaused)
                {
                    pJob.Resume();
                };
            }
        }

        /// <summary>
        /// Cancels every job through a queue reopened with admin access. It then reads the job
        /// count again, and if jobs remain it restarts the Spooler service.
        /// </summary>
        protected void ClearPrintQueue()
        {
            // Open the local print server with administrative access
            PrintServer windowsPrintServer = new PrintServer(PrintSystemDesiredAccess.AdministrateServer);

            // Get the actual print queue from the server
            PrintQueue printQueue = new PrintQueue(windowsPrintServer, this.printQueue.FullName);

            // Nothing to do when the queue is empty
            if (printQueue.NumberOfJobs <= 0)
            {
                return;
            }
            // Cancel every print job in the queue
            foreach (PrintSystemJobInfo pJob in printQueue.GetPrintJobInfoCollection())
            {
                pJob.Cancel();
            }

            // Refresh reloads the queue's properties so NumberOfJobs reflects the cancellations
            // and not the count read before them.
            printQueue.Refresh();

            // The Spooler service is Windows'; CUPS on Linux has no service to restart from here.
            if (printQueue.NumberOfJobs > 0 && Environment.OSVersion.Platform != PlatformID.Unix)
            {
                ServiceController service = new ServiceController("Spooler");

                //Inspect service
                if (!service.Status.Equals(ServiceControllerStatus.Stopped))
                {
                    // Stop is only requested from a running state; a service already stopping is
                    // left to finish on its own.
                    if (!service.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running);
            }
        }
    }
}
