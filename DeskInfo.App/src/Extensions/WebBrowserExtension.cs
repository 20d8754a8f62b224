using CefSharp;
using CefSharp.WinForms;
using DeskInfo.App.Commons.Helpers;
using System;

namespace DeskInfo.App.Extensions
{
    /// <summary>
    /// 웹 페이지 → 프로그램 호출의 이벤트 (EventType: ExternalCalledEventTypes, Payload: 보통 JSON)
    /// </summary>
    public class ExternalCalledEventArgs : EventArgs
    {
        public ExternalCalledEventArgs(string eventType, string payload)
        {
            EventType = eventType;
            Payload = payload;
        }

        public string EventType { get; }
        public string Payload { get; }
    }

    /// <summary>
    /// 크로미움 브라우저 + 웹 페이지와의 연결.
    /// 페이지는 window.deskInfoApp.externalCall(eventType, payload) 로 프로그램을 부르고,
    /// 프로그램은 CallInternalFuncAsync 로 페이지의 함수를 JSON 인자로 부른다.
    /// </summary>
    public class WebBrowserExtension : ChromiumWebBrowser
    {
        public const string BoundObjectName = "deskInfoApp";

        private event EventHandler<ExternalCalledEventArgs> ExternalCalled;

        public WebBrowserExtension(string startUrl) : base(startUrl)
        {
            JavascriptObjectRepository.Register(BoundObjectName, new ExternalBridge(this), isAsync: true, options: BindingOptions.DefaultBinder);
        }

        public void SetExternalCalledHandler(EventHandler<ExternalCalledEventArgs> handler)
        {
            ExternalCalled += handler;
        }

        /// <summary>
        /// 페이지 함수 호출 (결과를 기다리지 않음)
        /// </summary>
        public void CallInternalFuncAsync(string funcName, object payload)
        {
            ExecuteScriptAsync($"{funcName}({JsonHelper.ToJson(payload)});");
        }

        /// <summary>
        /// 페이지에 노출되는 객체
        /// </summary>
        public class ExternalBridge
        {
            private readonly WebBrowserExtension browser;

            public ExternalBridge(WebBrowserExtension browser)
            {
                this.browser = browser;
            }

            public void ExternalCall(string eventType, string payload)
            {
                browser.ExternalCalled?.Invoke(browser, new ExternalCalledEventArgs(eventType, payload));
            }
        }
    }
}
