/*
 * Shows one shared settings window that hosts an embedded web page and connects it to local
 * settings data. Instance creates the form lazily, and Show brings it to the front and reloads the
 * page. Each time the page's main frame finishes loading, a SetupPayload built from the current
 * Globals state is pushed to the page as "SetupInitData". The page calls back through
 * ExternalCalled with an event type that opens a link, closes the window, saves contract and
 * content settings, or changes popup options. Save results go back to the page as an errorCode
 * message.
 */
namespace DeskInfo.App.Forms
{
    using DeskInfo.App.Commons.Helpers;
    using DeskInfo.App.Extensions;
    using DeskInfo.App.Models;
    using DeskInfo.App.Services;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    public partial class SetupForm : Form
    {
        /// <summary>
        /// Static, so the static Show can reach it. Each construction of the form assigns a new
        /// browser here, so it tracks the browser of the most recently built instance.
        /// </summary>
        private static WebBrowserExtension _browser;

        private static SetupForm _instance;
        /// <summary>
        /// Callers get the same form until it is disposed. Closing a non-modal form disposes it, so
        /// the next access after a close builds a fresh form and browser.
        /// </summary>
        public static SetupForm Instance
        {
            get
            {
                // A missing or disposed form is replaced with a new instance. That rebuild also
                // rebuilds the static browser.
                if (null == _instance || _instance.IsDisposed)
                {
                    LogHelper.DebugLog("SetupForm _instance 가 null 이거나 IsDisposed 입니다. 새로 생성합니다.", nameof(Instance));
                    _instance = new SetupForm();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stores contract, content and PC option settings and records statistics for the web
        /// page's save requests in ExternalCalled.
        /// </summary>
        private readonly DeskInfoService deskInfoSvc = new DeskInfoService();
        private IContainer components = null;

        public sealed override string Text { get => base.Text; set => base.Text = value; }

        /// <summary>
        /// Order matters: the designer sets the client size first, InitializeFormSize then replaces
        /// it with a scaled outer size, and the browser is added last so it fills the final area.
        /// The handle events only log.
        /// </summary>
        private SetupForm()
        {
            LogHelper.DebugLog("SetupForm 생성 시작", ".ctor");

            InitializeComponent();
            InitializeFormSize();
            InitializeChromeBrowser();

            this.HandleCreated += (s, e) => { LogHelper.DebugHandleLog(this.Handle, this.Name + " Handle Created!", ".ctor"); };
            this.HandleDestroyed += (s, e) => { LogHelper.DebugHandleLog(this.Handle, this.Name + " Handle Destroyed!", ".ctor"); };
        }

        /// <summary>
        /// Width and Height set the outer size, including the border, unlike the designer's
        /// ClientSize. The cast truncates: a scale of 1.5 gives 1401 by 996, and 1.25 gives 1167
        /// (from 1167.5) by 830.
        /// </summary>
        private void InitializeFormSize()
        {
            int standardWidth = 934;
            int standardHeight = 664;

            float scale = Globals.Instance.ScreenScalingFactor;

            this.Width = (int)(standardWidth * scale);
            this.Height = (int)(standardHeight * scale);
        }

        private void InitializeChromeBrowser()
        {
            LogHelper.DebugLog($"{Name} InitializeChromeBrowser 시작", nameof(InitializeChromeBrowser));

            try
            {
                // The part after '#' is a client-side route, so the page itself picks the setup
                // screen.
                var startUrl = $"{Globals.Instance.WebResourceDomain}/#/desk/setup";
                LogHelper.DebugLog($"[desk/setup] WebBrowserExtension 생성 시작", nameof(InitializeChromeBrowser));
                _browser = new WebBrowserExtension(startUrl);
                LogHelper.DebugLog($"[desk/setup] WebBrowserExtension 생성 완료", nameof(InitializeChromeBrowser));
                _browser.Text = "데스크인포_설정";
                _browser.Dock = DockStyle.Fill;
                // Routes every call made from the page into ExternalCalled.
                _browser.SetExternalCalledHandler(new EventHandler<ExternalCalledEventArgs>(ExternalCalled));
                _browser.FrameLoadEnd += (sender, args) =>
                {
                    LogHelper.DebugLog($"FrameLoadEnd", nameof(InitializeChromeBrowser));
                    // FrameLoadEnd fires for each frame, including subframes. Only the main frame
                    // sends data, so embedded frames do not send it again. Every main-frame load,
                    // including the reload in Show, sends a new snapshot.
                    if (args.Frame.IsMain)
                    {
                        LogHelper.DebugLog($"args.Frame.IsMain", nameof(InitializeChromeBrowser));
                        LogHelper.DebugLog($"setupInitData 생성 시작", nameof(InitializeChromeBrowser));
                        // Globals stores "stop" flags while the page expects "set" flags, so both
                        // are inverted. Start and end dates are sent as yyyy-MM-dd strings, while
                        // CreateDate is passed unchanged.
                        var setupInitData = new SetupPayload
                        {
                            IsSetDailyPopup = !Globals.Instance.IsDailyPopupStop,
                            IsSetNotiPopup = !Globals.Instance.IsAlertPopupStop,
                            Contracts = Globals.Instance.DeskInfoList.Contracts.Select(ctr => new DeskInfoSetupContract()
                            {
                                ContractId = ctr.Id,
                                ContractName = ctr.Title,
                                IsActive = ctr.IsActive,
                                EntryCode = ctr.EntryCode
                            }).ToList(),
                            Contents = Globals.Instance.DeskInfoList.Contnets.Select(ctn => new DeskInfoSetupContent
                            {
                                ContentId = ctn.Id,
                                DiseaseId = ctn.Disease.Id,
                                DiseaseName = ctn.Disease.Name,
                                ContentType = ctn.ContentType,
                                ContentTypeName = ctn.ContentTypeName,
                                Title = ctn.Title,
                                StartDate = ctn.StartDate.ToString("yyyy-MM-dd"),
                                EndDate = ctn.EndDate.ToString("yyyy-MM-dd"),
                                CreateDate = ctn.CreateDate,
                                LinkUrl = ctn.LinkUrl,
                                IsShow = ctn.IsShow,
                                ContractId = ctn.Contract.Id,
                                ContractName = ctn.Contract.Title,
                            }).ToList()
                        };
                        LogHelper.DebugLog($"setupInitData 생성 완료 : {JsonHelper.ToJson(setupInitData)}", nameof(InitializeChromeBrowser));

                        _browser.CallInternalFuncAsync("SetupInitData", setupInitData);
                    }
                };

                // Added only after configuration is complete, and docked to fill the form.
                Controls.Add(_browser);
                LogHelper.DebugLog($"{Name} InitializeChromeBrowser 완료", nameof(InitializeChromeBrowser));
            }
            catch (Exception ex)
            {
                LogHelper.Log($"DeskInfo SetupForm {ex.Message} :: {ex.StackTrace}");
                // Rethrowing makes the constructor fail, so Instance does not assign _instance and
                // it keeps its previous value.
                throw;
            }
        }

        /// <summary>
        /// Declared static with new, so it hides Form.Show and acts on Instance, which may build a
        /// new form first. Setting TopMost to true and then false brings the window to the front
        /// without leaving it always on top.
        /// </summary>
        public static new void Show()
        {
            Instance.TopMost = true;
            Instance.TopLevel = true;

            // A minimized window is restored by changing its state instead of calling Show again.
            if (FormWindowState.Minimized == Instance.WindowState)
            {
                Instance.WindowState = FormWindowState.Normal;
                Instance.TopMost = false;
            }
            else
            {
                ((Control)Instance).Show();
                Instance.TopMost = false;
            }

            // Reloading fires FrameLoadEnd again, so the page receives fresh settings each time
            // the window is shown.
            _browser.Load($"{Globals.Instance.WebResourceDomain}/#/desk/setup");
        }

        /// <summary>
        /// Exceptions, including those for unknown event types, are logged here and never reach the
        /// browser. In that case the page gets no reply.
        /// </summary>
        private void ExternalCalled(object sender, ExternalCalledEventArgs e)
        {
            try
            {
                switch (e.EventType)
                {
                    case "LinkUrl":
                        // Only absolute http or https URLs are opened. Anything else is ignored
                        // without a reply.
                        if (!string.IsNullOrEmpty(e.Payload) && IsWebLink(e.Payload)) BrowserHelper.OpenBrowser(e.Payload);
                        break;

                    case "SetupClose":
                        LogHelper.DebugLog($"[Invoke]  SetupClose 웹 이벤트", nameof(ExternalCalled));
                        // Invoke needs a live window handle, so the close request is dropped when
                        // the handle is missing or the form is being disposed.
                        if (!this.IsHandleCreated || this.IsDisposed || this.Disposing)
                        {
                            LogHelper.DebugLog($"!this.IsHandleCreated || this.IsDisposed || this.Disposing >> {!this.IsHandleCreated} || {this.IsDisposed} || {this.Disposing}", nameof(ExternalCalled));
                            return;
                        }
                        // Invoke runs Close on the thread that owns the form's handle. Closing
                        // disposes the form, so Instance builds a new one next time.
                        this.Invoke(new Action(() => this.Close()));
                        break;

                    case "SetupUpdate":
                        // A null payload sends no reply at all.
                        if (e.Payload != null)
                        {
                            int errorCode = -1;
                            var setup = JsonHelper.ToObject<DeskInfoSavedSetup>(e.Payload);
                            if (setup != null)
                            {
                                // ContractId 0 means the contents may span several contracts. They
                                // are grouped so that one save is made per contract, with
                                // EntryCode and IsActive left null. For example, contents with
                                // ContractIds 3, 3 and 5 give two saves: contract 3 with two
                                // contents and contract 5 with one.
                                if (setup.ContractId == 0)
                                {
                                    var setups = setup.Contents.GroupBy(x => x.ContractId).Select(g => new DeskInfoSavedSetup
                                    {
                                        ContractId = g.Key,
                                        EntryCode = null,
                                        IsActive = null,
                                        Contents = g.ToList()
                                    }).ToList();

                                    foreach (var setupData in setups)
                                    {
                                        deskInfoSvc.SetDeskInfoSetupList(setupData);
                                    }
                                }
                                else
                                {
                                    deskInfoSvc.SetDeskInfoSetupList(setup);
                                }

                                // Refreshes the global settings after the saves. If a save throws,
                                // the outer catch logs it and no completion message is sent.
                                Globals.Instance.SetSetupDeskInfo();
                                errorCode = 0;
                            }
                            else
                            {
                                errorCode = 1;
                            }
                            // errorCode 0 means saved, and 1 means the payload did not
                            // deserialize.
                            _browser.CallInternalFuncAsync("SetupUpdateComplete", new { errorCode = errorCode });
                        }
                        break;

                    case "ConfigOptionUpdate":
                        if (e.Payload != null)
                        {
                            int errorCode = -1;
                            var option = JsonHelper.ToObject<DeskInfoPcSetup>(e.Payload);
                            if (option != null)
                            {
                                // 일일건강체크 도움말 팝업
                                if (option.IsSetDailyPopup)
                                {
                                    // Each store and statistic call is made only when the state
                                    // actually changes, so repeating the same option records
                                    // nothing. In the statistic, statValue true means the popup was
                                    // stopped, and false means it was turned back on.
                                    if (Globals.Instance.IsDailyPopupStop)
                                    {
                                        // RemDeskInfoPcOption turns off the stored stop option,
                                        // and the matching Set call turns it on. The global flag
                                        // is updated to match in each case.
                                        deskInfoSvc.RemDeskInfoPcOption(DeskInfoType.Home_DailyPopupStop);
                                        Globals.Instance.IsDailyPopupStop = false;
                                        deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Setup_Save_일일팝업_Stop, 0, statValue: false);
                                    }
                                }
                                else
                                {
                                    if (!Globals.Instance.IsDailyPopupStop)
                                    {
                                        deskInfoSvc.SetDeskInfoPcOption(DeskInfoType.Home_DailyPopupStop);
                                        Globals.Instance.IsDailyPopupStop = true;
                                        deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Setup_Save_일일팝업_Stop, 0, statValue: true);
                                    }
                                }

                                // Same pattern as the daily popup, applied to the notice popup's
                                // stop option and its statistic.
                                if (option.IsSetNotiPopup)
                                {
                                    if (Globals.Instance.IsAlertPopupStop)
                                    {
                                        deskInfoSvc.RemDeskInfoPcOption(DeskInfoType.Notice_AlertPopupStop);
                                        Globals.Instance.IsAlertPopupStop = false;
                                        deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Setup_Save_하단팝업_Stop, 0, statValue: false);
                                    }
                                }
                                else
                                {
                                    if (!Globals.Instance.IsAlertPopupStop)
                                    {
                                        deskInfoSvc.SetDeskInfoPcOption(DeskInfoType.Notice_AlertPopupStop);
                                        Globals.Instance.IsAlertPopupStop = true;
                                        deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Setup_Save_하단팝업_Stop, 0, statValue: true);
                                    }
                                }

                                // Reported as success even when neither option changed.
                                errorCode = 0;
                            }
                            else
                            {
                                errorCode = 1;
                            }
                            _browser.CallInternalFuncAsync("ConfigOptionUpdateComplete", new { errorCode = errorCode });
                        }
                        break;

                    case "ShowDevTool":
                        _browser.ShowDevTools();
                        break;

                    default:
                        // Caught by the handler's own catch and logged, so an unknown event type
                        // never reaches the browser.
                        throw new Exception($"SetupForm 정의되지 않은 호출({e.EventType})");
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Requires an absolute URI with an http or https scheme. A relative path, or a file or
        /// mailto URI, returns false.
        /// </summary>
        private static bool IsWebLink(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Only the designer container is disposed here. base.Dispose disposes the child controls,
        /// including the browser added to Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.SuspendLayout();
            // 
            // SetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 635);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "SetupForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text = "데스크인포 설정  ";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
