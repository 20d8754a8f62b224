/*
 * Sits hidden and minimised, and acts on WM_COPYDATA strings that another process sends to its
 * window. Each string is stripped of its prefix, parsed for a header, and sent to one of three
 * handlers: exit, show the home page in an embedded Chromium browser, or show the setup form. The
 * first show creates the browser and blocks until its main frame has loaded; the home contents are
 * then pushed to the page only when the form was closed beforehand. Three System.Timers timers run
 * on pool threads: one reloads the global values, and two use BeginInvoke to check the two popup
 * lists and open stacked notifier popups. Closing the form is cancelled, so the form and its
 * browser live until ExitApplication runs.
 */
using CefSharp;
using DeskInfo.App.Commons.Codes;
using DeskInfo.App.Commons.Helpers;
using DeskInfo.App.Extensions;
using DeskInfo.App.Models;
using DeskInfo.App.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace DeskInfo.App.Forms
{
    public partial class HomeForm : Form
    {
		#region [Variable]
		/// <summary>
		/// Null until the first popup opens; PopupOpen then fills it with fixed screen slots, and a
		/// slot is free while its PopupNotifier is null.
		/// </summary>
		private IEnumerable<PopupStore> PopupStores;
		/// <summary>
		/// Standard Windows message id for WM_COPYDATA, handled in WndProc.
		/// </summary>
		public const int WM_COPYDATA = 0x4A;
		/// <summary>
		/// Every valid WM_COPYDATA string must start with this text; MsgProcessing strips it before
		/// parsing.
		/// </summary>
		private string WMCOPYFISRTSTRING = "deskinfo";
		/// <summary>
		/// Set by the page's CheckHideForDays call and read on close; only whether it is above zero
		/// matters there, and closing resets it to 0.
		/// </summary>
		private int DailyPopupPauseDay;
		private DeskInfoService deskInfoSvc = new DeskInfoService();

		/// <summary>
		/// Null until the first Show creates it, so only code that runs after a show can use it.
		/// </summary>
		private WebBrowserExtension _browser;
		private int _originalWidth;
		private int _originalHeight;
		/// <summary>
		/// Set once, when the browser's main frame finishes loading, and never reset, so only the
		/// first Show actually waits on it.
		/// </summary>
		private ManualResetEvent homeBrowserLoadEvent = new ManualResetEvent(false);
		/// <summary>
		/// 마지막으로 브라우저에 전달한 데이터가 일일팝업용인지 여부
		/// </summary>
		private bool isLastPayloadDaily = false;
		/// <summary>
		/// Guards the parameterless Dispose so that a second call only logs.
		/// </summary>
		private bool _disposed = false;
		/// <summary>
		/// 알림 팝업 검사 주기(ms)
		/// </summary>
		private const double AlertCheckInterval = 61200;
		/// <summary>
		/// Time of day of the last schedule popup check, null before the first; IsPopupDue uses it
		/// to catch PopupTimes that fell between two checks.
		/// </summary>
		private TimeSpan? lastScheduleCheckTime;
		private TimeSpan? lastNowCheckTime;
		#endregion

		/// <summary>
		/// Sets the scaled form size and starts the three timers; every popup check afterwards
		/// depends on the timers, not on the form being visible.
		/// </summary>
		public HomeForm()
		{
			LogHelper.DebugLog("HomeForm 생성 시작", 
									System.Reflection.MethodInfo.GetCurrentMethod().Name);

			this.HandleCreated += (s, e) =>
			{
				LogHelper.DebugHandleLog(this.Handle, this.Name + " Handle Created!", ".ctor");
			};

			this.HandleDestroyed += (s, e) =>
			{
				LogHelper.DebugHandleLog(this.Handle, this.Name + " Handle Destroyed!", ".ctor");
			};

			InitializeComponent();		//Visual 컨트롤 초기화
			InitFormStyle();			//폼 스타일 초기화

			// The refresh timer reloads the global values every 10 seconds.
			System.Timers.Timer refreshTimer = new System.Timers.Timer();
			refreshTimer.Interval = 10 * 1000;
			refreshTimer.Start();
			refreshTimer.Elapsed += Elapsed;

			System.Timers.Timer tSchedultNoti = new System.Timers.Timer();
			// 61200 ms is 61.2 seconds. The popup checks open a popup when 0 to 60 seconds have
			// passed since its PopupTime, or when its PopupTime fell after the previous check.
			tSchedultNoti.Interval = AlertCheckInterval;
			tSchedultNoti.Start();
			tSchedultNoti.Elapsed += tSchedultNoti_Elapsed;

			// The second popup timer has the same interval but checks the HomeNpus list through
			// NowAlertPopupCheck.
			System.Timers.Timer seminarNoti = new System.Timers.Timer();
			seminarNoti.Interval = AlertCheckInterval;
			seminarNoti.Start();
			seminarNoti.Elapsed += seminarNoti_Elapsed;
		}
		
		#region [Timer Event]
		/// <summary>
		/// Stops its timer while it works, so slow runs never overlap. In Release mode or higher,
		/// if no process named FCountO exists it disposes the timer and nulls sender, so finally
		/// does not restart it and the refresh stops for good.
		/// </summary>
		private void Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				((System.Timers.Timer)sender).Stop();

				// Reloads the shared values that the popup lists and daily-popup flags are read
				// from.
				Globals.Instance.SetGlobalValiable();

				LogHelper.DebugLog($"Exec.Mode: {Exec.Mode}");
				if (Exec.Mode >= ExecType.Release)
				{
					var processes = Process.GetProcessesByName("FCountO");
					if (!processes.Any())
					{
						LogHelper.DebugLog("접수실 탐색 실패 > 타이머 정리");
						if (sender != null)
						{
							((System.Timers.Timer)sender).Dispose();
							sender = null;
						}
					}
				}
			}
			catch (Exception x)
			{
				LogHelper.Log(x.Message);
			}
			finally
			{
				// sender가 null값일때 에러발생, null이 아닐때만 타이머 시작
				if (sender != null)
				{
					((System.Timers.Timer)sender).Start();
				}
			}
		}

		/// <summary>
		/// Skips the check while IsAlertPopupStop is set or HomeSpus is empty. Otherwise it queues
		/// ScheduleAlertPopupCheck on the UI thread, because PopupOpen creates controls. A form
		/// without a handle, or one being disposed, makes it return, but finally still restarts the
		/// timer.
		/// </summary>
		private void tSchedultNoti_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				((System.Timers.Timer)sender).Stop();
                if (!Globals.Instance.IsAlertPopupStop)
                {
                    if (Globals.Instance.HomeSpus.Count() == 0)
                    {
                        LogHelper.DebugLog("표시할 스케줄 팝업 없음");
                    }
                    else
                    {

                        var alertPopupCheck = new Action(ScheduleAlertPopupCheck);
                        LogHelper.DebugLog("[BeginInvoke]  스케줄 팝업 시간 검사");
                        if (!this.IsHandleCreated || this.IsDisposed || this.Disposing)
                        {
                            LogHelper.DebugLog(string.Format("!this.IsHandleCreated || this.IsDisposed || this.Disposing >> {0} || {1} || {2}", !this.IsHandleCreated, this.IsDisposed, this.Disposing));
                            return;
                        }
                        this.BeginInvoke(alertPopupCheck);
                    }
                }
				
				LogHelper.DebugLog($"Exec.Mode: {Exec.Mode}");
				if (Exec.Mode >= ExecType.Release)
				{
					var processes = Process.GetProcessesByName("FCountO");
					if (!processes.Any())
					{
						LogHelper.DebugLog("접수실 탐색 실패 > 타이머 정리");
						if (sender != null)
						{
							((System.Timers.Timer)sender).Dispose();
							sender = null;
						}
					}
				}
			}
			catch(Exception x)
			{
				LogHelper.Log(x.Message);
			}
			finally
			{
				// sender가 null값일때 에러발생, null이 아닐때만 타이머 시작
				if (sender != null)
				{
					((System.Timers.Timer)sender).Start();
				}
			}
			
		}

		/// <summary>
		/// Same flow for the HomeNpus list, but the timer is only stopped when alerts are not
		/// stopped; the early returns still reach finally, which restarts it.
		/// </summary>
		private void seminarNoti_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
                if (!Globals.Instance.IsAlertPopupStop)
                {
                    ((System.Timers.Timer)sender).Stop();
                    if (Globals.Instance.HomeNpus.Count() == 0)
                    {
                        LogHelper.DebugLog("표시할 시청 팝업 없음");
                        return;
                    }
					var alertPopupCheck = new Action(NowAlertPopupCheck);

                    LogHelper.DebugLog("[BeginInvoke]  시청 팝업 시간 검사");
                    if (!this.IsHandleCreated || this.IsDisposed || this.Disposing)
                    {
                        LogHelper.DebugLog(string.Format("!this.IsHandleCreated || this.IsDisposed || this.Disposing >> {0} || {1} || {2}", !this.IsHandleCreated, this.IsDisposed, this.Disposing));
                        return;
                    }
                    this.BeginInvoke(alertPopupCheck);
                }
                
				LogHelper.DebugLog($"Exec.Mode: {Exec.Mode}");
				if (Exec.Mode >= ExecType.Release)
				{
					var processes = Process.GetProcessesByName("FCountO");
					if (!processes.Any())
					{
						LogHelper.DebugLog("접수실 탐색 실패 > 타이머 정리");
						if (sender != null)
						{
							((System.Timers.Timer)sender).Dispose();
							sender = null;
						}
					}
				}
			}
			catch (Exception x)
			{
				LogHelper.Log(x.Message);
			}
			finally
			{
				// sender가 null값일때 에러발생, null이 아닐때만 타이머 시작
				if (sender != null)
				{
					((System.Timers.Timer)sender).Start();
				}
			}
		}
		#endregion

		#region [Init]
		/// <summary>
		/// 폼 크기 초기화
		/// </summary>
		private void InitFormStyle()
		{
			// Base size in unscaled pixels, e.g. with a scaling factor of 1.25 the form becomes
			// 1167 by 830, since the cast truncates 1167.5.
			int originalWidth = 934;
			int originalHeight = 664;

			float scalingFactor = Globals.Instance.ScreenScalingFactor;
			_originalWidth = (int) (originalWidth * scalingFactor);
			_originalHeight = (int) (originalHeight * scalingFactor);

			// The scaled size is kept in fields because Show restores it when the form comes back
			// from the minimised state.
			Width = _originalWidth;
			Height = _originalHeight;
		}
		#endregion

		/// <summary>
		/// Every message, WM_COPYDATA included, still goes to base.WndProc after handling. A parse
		/// or handler failure is logged together with the raw string, and it does not stop message
		/// processing.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WM_COPYDATA:
					//COPYDATA 데이터 파싱 후 데이터 POST
					string payload = "";
					try
					{
						COPYDATASTRUCT copyData = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
						payload = copyData.lpData;
						MsgProcessing(payload);
					}
					catch (Exception ex)
					{
						LogHelper.ErrorLog(ex, payload);
					}

					break;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Parsing runs twice: once into HeaderModel to read the header, then into the message type
		/// for that header. Headers are matched case-insensitively, and an unknown header is
		/// ignored.
		/// </summary>
		private void MsgProcessing(string p)
		{
			// TrimStart with a char array removes any leading run of the prefix's letters, in any
			// order, not just the exact word; a string without the prefix is logged as unknown but
			// still parsed.
			int firstIdx = p.IndexOf(WMCOPYFISRTSTRING);
			if(firstIdx == 0)   p = p.TrimStart(WMCOPYFISRTSTRING.ToCharArray());
			else LogHelper.ErrorLog(new Exception("알수 없는 WNCOPYDATA"), p);

			// Every backslash is removed before the JSON is read.
			if (!string.IsNullOrEmpty(p) && p.Contains(@"\"))
			{
				p = p.Replace(@"\", "");
			}

			LogHelper.Log(p);
			// This parse sits outside the try, so its failure propagates to the catch in WndProc.
			var headerModel = p.ToObject<HeaderModel>();
			try
			{
				switch (headerModel.Header.ToLower())
				{
					case "e":
						var meD = p.ToObject<MsgE>();
						MsgEProcessing(meD);
						break;
					case "m":
						var mmD = p.ToObject<MsgM>();
						MsgMProcessing(mmD);
						break;
                    case "s":
                        var msD = p.ToObject<MsgS>();
                        MsgSProcessing(msD);
						break;
				}
			}
			catch (Exception ex)
			{
				LogHelper.ErrorLog(ex);
			}
		}

        #region Chrome Browser Init
        /// <summary>
        /// 홈폼 브라우저(크로미움) 초기화
        /// </summary>
        private void InitializeChromeBrowser()
		{
			LogHelper.DebugLog(this.Name + " InitializeChromeBrowser 시작");
			try
			{
				// The page path is appended to the configured web resource domain.
				_browser = new WebBrowserExtension(Globals.Instance.WebResourceDomain + "/#/desk/main");
				_browser.Dock = DockStyle.Fill;
				// Calls from the page come back through ExternalCalled.
				_browser.SetExternalCalledHandler(ExternalCalled);
				_browser.IsBrowserInitializedChanged += (sender, args) =>
				{
					// 크로미움이 초기화 성공함
				};
				// Only the main frame's load releases Show; subframe loads are ignored. Below
				// Release mode the dev tools open as well.
				_browser.FrameLoadEnd += (sender, args) =>
				{
					if (args.Frame.IsMain)
					{
						homeBrowserLoadEvent.Set();
						LogHelper.DebugLog("homeBrowserLoadEvent true : 홈폼 브라우저 사용 가능");
                        if (Exec.Mode < ExecType.Release)
                        {
                            _browser.ShowDevTools();
                        }
                    }
				};
				Controls.Add(_browser);
				LogHelper.DebugLog(this.Name + " InitializeChromeBrowser 완료");
			}
			catch (Exception e)
			{
				LogHelper.Log("DeskInfo HomeForm " + e.Message + " :: " + e.StackTrace);
				// Rethrown, so Show stops before it waits on a browser that does not exist.
				throw;
			}
		}
		#endregion

		#region Show
		/// <summary>
		/// 데스크인포 홈 폼팝업 오픈
		/// </summary>
		/// <param name="isDailyPopup">일일팝업 여부</param>
		private void Show(bool isDailyPopup = false)
		{
			LogHelper.DebugLog($"ShowInTaskbar 검사 시작 ShowInTaskbar: {ShowInTaskbar}");

			// Worked case: after a daily show the user minimises the form without closing it.
			// sendData is then false, so a later show leaves the daily page in place. Closing the
			// form resets isLastPayloadDaily and allows a send.
			bool sendData = WindowState == FormWindowState.Minimized && !isLastPayloadDaily;
			// Linux: X without a window manager has no minimised state, and a form once shown reads Normal even
			// when closed (hidden), so there a closed form is one that is not visible.
			if (Environment.OSVersion.Platform == PlatformID.Unix) sendData = !Visible && !isLastPayloadDaily;

			// ShowInTaskbar starts out false and doubles as the marker for a first show, so the
			// browser is created exactly once.
			if (!ShowInTaskbar)
			{
				LogHelper.DebugLog("ShowInTaskbar 변경 시작");
				ShowInTaskbar = true;

				// 크로미움 초기화
				InitializeChromeBrowser();
				LogHelper.DebugLog("ShowInTaskbar 변경 완료");
			}

			homeBrowserLoadEvent.WaitOne();
			LogHelper.DebugLog("homeBrowserLoadEvent 대기 완료");
			LogHelper.DebugLog("(_browserFrameLoadEnd: true) homeInitData 생성 시작");
			//브라우저 홈폼 초기화
			HomePayload homeInitData = new HomePayload
			{
				IsDailyPopup = isDailyPopup,
				Contents = new List<DeskInfoHomeContent>(),
			};
			
			if (sendData)
			{
				// Maps each loaded DeskInfo item into the flat shape the page expects, including
				// the disease name.
				homeInitData.Contents = Globals.Instance.HomeDeskInfos.Select(ctn =>
					new DeskInfoHomeContent
					{
						ContentId = ctn.Id,
						DiseaseName = ctn.Disease.Name,
						ContentType = ctn.ContentType,
						ContentTypeName = ctn.ContentTypeName,
						Title = ctn.Title,
						SubText = ctn.SubText,
						StartDate = ctn.StartDate,
						EndDate = ctn.EndDate,
						CreateDate = ctn.CreateDate,
						LinkUrl = ctn.LinkUrl,
						WatchStartDate = ctn.WatchStartDate,
						WatchEndDate = ctn.WatchEndDate,
						WatchLinkUrl = ctn.WatchLinkUrl
					}).ToList();
			}
			LogHelper.DebugLog($"sendData : {sendData}");
			LogHelper.DebugLog("homeInitData 생성 완료 : " + homeInitData.ToJson());
			// Runs on the UI thread because it changes window state and calls into the browser.
			this.Invoke(new Action(() =>
			{
				// TopMost is set here and cleared after Invoke returns, which lifts the window
				// above others without pinning it there.
				TopMost = true;
				TopLevel = true;
				if (WindowState == FormWindowState.Minimized)
				{
					WindowState = FormWindowState.Normal; //Minimized Mode에서 Show()에 의해 Normal Mode로 시작한 경우 때문에 추가
					Width = _originalWidth;	//Minimized Mode로 종료되었을 때 크기를 원래대로 모두 표시하도록 강제
					Height = _originalHeight; //Minimized Mode로 종료되었을 때 크기를 원래대로 모두 표시하도록 강제

				}
				base.Show();
				if (sendData)
				{
					_browser.CallInternalFuncAsync("MainInitData", homeInitData);
					// Records the kind of payload the page now holds, so the next show can decide
					// whether to resend.
					isLastPayloadDaily = isDailyPopup;
				}
				var processes = Process.GetProcessesByName("DeskInfo.App");
				if (processes.Any()) //DeskInfo.App.Win 실행코드 파일이 DeskInfo.App 이름으로 되어 있어서....
				{
					MessageHelper.SetForegroundWindow(processes[0].MainWindowHandle.ToInt32());
				}
			}));

			//TopMost 제거
			TopMost = false;
			LogHelper.DebugLog($"{this.Name} Show 완료 sendData: {sendData}");
		}

		/// <summary>
		/// Handles an always-access request (entry type 2): it shows the form without the daily
		/// flag and records a statistic.
		/// </summary>
		private void ShowHomeForm()
		{
			LogHelper.DebugLog("상시접근 open");

			Show(false);

            deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Home_Show_상시접근);

		}

		/// <summary>
		/// Handles the daily popup request (entry type 1): nothing is shown while the daily popup
		/// is paused, stopped or already activated, or while there are no contents to show.
		/// </summary>
		private void DayFirstShowHomeForm()
		{
			
			LogHelper.DebugLog($"IsDailyPopupPause : {Globals.Instance.IsDailyPopupPause}\n"
								+ $"IsDailyPopupStop : {Globals.Instance.IsDailyPopupStop}\n"
								+ $"IsDailyPopupActivated : {Globals.Instance.IsDailyPopupActivated} \n"
								+ $"HomeDeskInfos.Count : {Globals.Instance.HomeDeskInfos.Count}\n");
			
			if (Globals.Instance.IsDailyPopupPause || Globals.Instance.IsDailyPopupStop || Globals.Instance.IsDailyPopupActivated)
			{
				return;
			}

			if (Globals.Instance.HomeDeskInfos.Count == 0)
			{
				//정상적인 신청하지 않거나 상태가 상태값이 홈폼에 없는거
				return;
			}

			LogHelper.DebugLog("일일팝업 open");
			Show(true);
			// Persists the activation and sets the flag, so later type 1 messages return early
			// while the flag stays set.
			deskInfoSvc.SetDeskInfoPcOption(DeskInfoType.Home_DailyPopupActivated);
			Globals.Instance.IsDailyPopupActivated = true;
			deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Home_Show_일일팝업);
		}
		#endregion

		/// <summary>
		/// Handles calls made by the home page. Each event is named by EventType; an unknown name
		/// throws, and the catch below logs it together with all other failures.
		/// </summary>
		private void ExternalCalled(object sender, ExternalCalledEventArgs e)
		{
			try
			{
				switch (e.EventType)
				{
					// An empty payload is ignored. Otherwise a statistic is chosen by content type
					// (material, webinar, or any other as an exception type), and then the clicked
					// link is opened in the external browser.
					case "LinkUrl":
						if(string.IsNullOrEmpty(e.Payload))	break;
						var clickInfo = e.Payload.ToObject<DeskInfoClickContent>();
						var deskInfo = Globals.Instance.HomeDeskInfos.Where(x => x.Id == clickInfo.ContentId).FirstOrDefault();
						if(deskInfo.ContentType == DeskInfoContentType.Material){
							deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Home_Click_Material, deskInfo.Id, deskInfo.Contract.Id, deskInfo.Contract.EntryCode);
						} else if(deskInfo.ContentType == DeskInfoContentType.Webinar) {
							deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Home_Click_Webinar, deskInfo.Id, deskInfo.Contract.Id, deskInfo.Contract.EntryCode);
						} else {
							deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.예외, deskInfo.Id, deskInfo.Contract.Id, deskInfo.Contract.EntryCode);
						}
						BrowserHelper.OpenBrowser(clickInfo.Link);
						break;
					case "HomeClose":
						if(!this.IsHandleCreated || this.IsDisposed || this.Disposing) {
							LogHelper.DebugLog(string.Format("!this.IsHandleCreated || this.IsDisposed || this.Disposing >> {0} || {1} || {2}", !this.IsHandleCreated, this.IsDisposed, this.Disposing));
							return;
						}
						// Raises the form's closing logic on the UI thread, so it takes the same
						// hide-and-minimise path as a user close.
						this.Invoke(new Action(() =>
						{
							var closeEvent = new FormClosingEventArgs(CloseReason.UserClosing, false);
							OnFormClosing(closeEvent);
						}));
						break;
					// Only stores the day count; HomeForm_FormClosing applies it when the form
					// closes.
					case "CheckHideForDays":
						var temp = e.Payload.ToObject<DeskInfoTempSetup>();
						DailyPopupPauseDay = temp.HideForDays;
						break;
					case "ShowDevTool":
						_browser.ShowDevTools();
						break;
					default:
						throw new Exception($"HomeForm 정의되지 않은 호출({e.EventType})");
				}
			}
			catch(Exception x)
			{
				LogHelper.ErrorLog(x);
			}
		}

        /// <summary>
        /// Setup requests show the setup form on the UI thread and record a statistic, but only
        /// when the form has a live handle.
        /// </summary>
        private void MsgSProcessing(MsgS wm)
        {
            if (!this.IsHandleCreated || this.IsDisposed || this.Disposing)
            {
                LogHelper.DebugLog(string.Format("!this.IsHandleCreated || this.IsDisposed || this.Disposing >> {0} || {1} || {2}", !this.IsHandleCreated, this.IsDisposed, this.Disposing));
                return;
            }
			this.Invoke(new Action(() =>
			{
				SetupForm.Show();
				deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Setup_Show);
			}));
        }
        /// <summary>
        /// Entry type "1" is the daily popup path and "2" the always-access path; any other value
        /// does nothing.
        /// </summary>
        private void MsgMProcessing(MsgM wm)
		{
			if(wm.Data.EntryType == "1") {
				DayFirstShowHomeForm(); 
			} else if (wm.Data.EntryType == "2") {
				ShowHomeForm();
			}
		}

		/// <summary>
		/// Only message type "999" exits; any other E message is ignored.
		/// </summary>
		private void MsgEProcessing(MsgE wm)
		{
			//종료
			if (wm.Data.MessageType == "999")
			{
				LogHelper.DebugLog("ExitApplication 호출");
				ExitApplication();
			}
		}

		/// <summary>
		/// Disposes the child controls and then the form. It hides any popup still in a slot,
		/// because those notifiers are not children of the form, and then exits the application.
		/// </summary>
		private void ExitApplication()
		{
			//종료
			foreach (Control control in this.Controls)
			{
				control.Dispose();
			}

			Dispose();

			if (PopupStores != null)
			{
				var popups = PopupStores.Where(s => s.PopupNotifier != null).Select(s => s.PopupNotifier);
				foreach (PopupNotifier popup in popups)
				{
					if (popup != null)
						popup.Hide();
				}
			}
			Application.Exit();
		}

		#region Popup
		/// <summary>
		/// PopupNotifier 생성 (스케줄팝업 | 시청팝업)
		/// </summary>
		/// <param name="stateData"></param>
		private void PopupOpen(StateData stateData)
		{
			// Each popup is a clone of the designer's template notifier, so settings such as
			// BrowserSize and BlankWidth come from it.
			var popupNotifier = ControlHelper.CloneComponent(popupNotifier1);
			popupNotifier.StateData = stateData;
			popupNotifier.Html = stateData.ContentHtml;
			popupNotifier.HeaderText = "데스크인포 알림";
			// Duration is in seconds and Delay in milliseconds, e.g. 10 becomes 10000.
			popupNotifier.Delay = stateData.Duration.Value * 1000;
			if (stateData.ExternalLink != null && stateData.ContentType == DeskInfoContentType.Webinar)
			{
				popupNotifier.ExternalLink = stateData.ExternalLink;
			}
            //팝업 위치 초기화
            if (PopupStores == null)
			{
				// Slot height is the browser height plus header, bottom and blank gap. If header
				// and bottom together came to 35, a row would be 160+35+5 = 200, and a working
				// area with its bottom at 1040 would give (1040-90)/200 = 4 slots, at Y 90, 290,
				// 490 and 690.
				int popupRowHeigth = popupNotifier.BrowserSize.Height + popupNotifier.HeaderHeight + popupNotifier.BottomHeight + popupNotifier.BlankWidth;
				PopupStores = Enumerable.Range(0, (Screen.PrimaryScreen.WorkingArea.Bottom - 90) / popupRowHeigth).Select((s) => new PopupStore
				{
					Index = s,
					Y = s * popupRowHeigth + 90,           // 아래 공사 중이라 90 띄움
				}).ToArray();
			}
			// Picks the free slot with the lowest index; when every slot is taken the popup is
			// dropped and not queued.
			var popupStore = PopupStores.Where(s => s.PopupNotifier == null).OrderBy(s => s.Index).FirstOrDefault();
            if (popupStore == null)
            {
                return;
            }
            else
            {
                popupStore.PopupNotifier = popupNotifier;
                popupStore.StateData = stateData;
                popupNotifier.Y = popupStore.Y;
                popupNotifier.Popup();

                //팝업 이벤트 할당
                popupNotifier.Close += (s, e) =>
                {
                    var closedStore = PopupStores.Where(q => q.PopupNotifier == s).FirstOrDefault();
                    if (closedStore != null)
                    {
                        closedStore.PopupNotifier = null;
                        closedStore.StateData = null;
                    }
                };
                // A detail click only acts on webinars that have an external link; it opens the
                // link and records a click statistic for the popup type.
                popupNotifier.DetailViewClick += (s, e) =>
                {
                    var data = e.Data;
                    if (stateData.ContentType == DeskInfoContentType.Webinar && !string.IsNullOrEmpty(popupNotifier.ExternalLink))
                    {
                        BrowserHelper.OpenBrowser(popupNotifier.ExternalLink);
                        if (stateData.PopupType == PopupType.Alert_스케줄팝업)
                        {
                            deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Alert_스케줄팝업_Click_Webinar, data.ServiceID, data.ReferenceID, data.ReferenceCode);
                        }
                        else if (stateData.PopupType == PopupType.Alert_시청팝업)
                        {
                            deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Alert_시청팝업_Click_Webinar, data.ServiceID, data.ReferenceID, data.ReferenceCode);
                        }
                    }
                };

                //팝업 이벤트 발생 통계
                if (stateData.ContentType == DeskInfoContentType.Webinar)
                {
                    if (stateData.PopupType == PopupType.Alert_스케줄팝업)
                    {
                        deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Alert_스케줄팝업_Show_Webinar, stateData.ServiceID, stateData.ReferenceID, stateData.ReferenceCode);
                    }
                    else if (stateData.PopupType == PopupType.Alert_시청팝업)
                    {
                        deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Alert_시청팝업_Show_Webinar, stateData.ServiceID, stateData.ReferenceID, stateData.ReferenceCode);
                    }
                }
            }
        }
		
		/// <summary>
		/// Runs on the UI thread through BeginInvoke. When no FCountO process exists it returns
		/// without updating the last check time. The next check then sees a gap longer than 1.5
		/// intervals, and the between-checks fallback stays off for it.
		/// </summary>
		private void ScheduleAlertPopupCheck()
		{
			var processes = Process.GetProcessesByName("FCountO");
			if (processes.Length == 0)
			{
				LogHelper.DebugLog("접수실 프로세스 탐색 실패 > ScheduleAlertPopupCheck 종료");
				return;
			}
			
			DateTime dt = DateTime.Now;
			// Only the time of day to the whole second is kept, so dates and milliseconds play no
			// part.
			TimeSpan currentTimeSpan = new TimeSpan(dt.Hour, dt.Minute, dt.Second);

			foreach (DeskInfoPopup spus in Globals.Instance.HomeSpus)
			{
				// The difference is negative before PopupTime. Popups outside the 0 to 60 second
				// range are skipped unless their PopupTime fell after the previous check.
				if (IsPopupDue(currentTimeSpan, spus.PopupTime, lastScheduleCheckTime))
				{
					PopupOpen(new StateData(spus));
				}
			}
			// Saved after the loop, so each check compares against the one before it.
			lastScheduleCheckTime = currentTimeSpan;
		}

		/// <summary>
		/// Worked cases with a PopupTime of 10:00:45: a check at 10:01:20 gives 35 s and is due. A
		/// check at 10:01:50 gives 65 s; it is still due only if the previous check was before
		/// 10:00:45 and at most 91.8 s (1.5 intervals) ago, e.g. at 10:00:30, which gives 80 s. A
		/// PopupTime caught by one check is never after that check's time, so the following check
		/// does not repeat it.
		/// </summary>
		private static bool IsPopupDue(TimeSpan currentTimeSpan, TimeSpan popupTime, TimeSpan? lastCheckTime)
		{
			TimeSpan popupTimeSpan = currentTimeSpan - popupTime;
			if (popupTimeSpan.TotalSeconds < 0) return false;
			if (popupTimeSpan.TotalSeconds <= 60) return true;
			// 직전 검사 이후 지나간 시각이면 표시 (직전 검사가 바로 앞 주기였을 때만: 건너뛴 주기는 제외)
			return lastCheckTime.HasValue && popupTime > lastCheckTime.Value
				&& currentTimeSpan - lastCheckTime.Value < TimeSpan.FromMilliseconds(AlertCheckInterval * 1.5);
		}

		/// <summary>
		/// Same check as ScheduleAlertPopupCheck, for the HomeNpus list and with its own last check
		/// time.
		/// </summary>
		private void NowAlertPopupCheck()
		{
			var processes = Process.GetProcessesByName("FCountO");
			if (processes.Length == 0)
			{
				LogHelper.DebugLog("접수실 프로세스 탐색 실패 > NowAlertPopupCheck 종료");
				return;
			}
			
			DateTime dt = DateTime.Now;
			TimeSpan currentTimeSpan = new TimeSpan(dt.Hour, dt.Minute, dt.Second);

			foreach (DeskInfoPopup npus in Globals.Instance.HomeNpus)
			{
				if (IsPopupDue(currentTimeSpan, npus.PopupTime, lastNowCheckTime))
				{
					PopupOpen(new StateData(npus));
				}
			}
			lastNowCheckTime = currentTimeSpan;
		}
		#endregion

		private void HomeForm_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Cancels every close, so the form is only hidden and minimised and the browser survives
		/// for the next Show. A positive hide-for-days choice saves the pause option and a
		/// statistic first. Resetting isLastPayloadDaily makes the next Show send contents again.
		/// </summary>
		private void HomeForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DailyPopupPauseDay > 0)
			{
				deskInfoSvc.SetDeskInfoPcOption(DeskInfoType.Home_DailyPopupPause);
				deskInfoSvc.SaveStatistics(DeskInfoStatisticsType.Home_Save_일일팝업_Pause);
				DailyPopupPauseDay = 0;
			}
			isLastPayloadDaily = false;
			e.Cancel = true;
			Hide();
			WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Hides the base parameterless Dispose. Component.Dispose calls Dispose(true), which
		/// reaches the override below and disposes the designer components.
		/// </summary>
		protected virtual void Dispose()
		{
			if (_disposed)
			{
				LogHelper.DebugLog("종료 이미 됨");
				return;
			}

			LogHelper.DebugLog("종료 2-0-1");

			base.Dispose();

			_disposed = true;
			LogHelper.DebugLog("종료 2-0-2");
		}

		/// <summary>
		/// Disposes the designer's component container before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
