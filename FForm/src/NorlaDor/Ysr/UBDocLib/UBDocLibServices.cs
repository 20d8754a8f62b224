/*
 * Calls the form-library SOAP service through SoapHttpClientProtocol. The constructor takes Url
 * from FForm.ini through ReadUrl. Each operation packs its arguments into an object array for
 * Invoke and casts the first result to string. GetUBDocLibList also has an asynchronous form: it
 * posts completion through a lazily created SendOrPostCallback and raises GetUBDocLibListCompleted
 * with event args that wrap the results. All calls are wrapped-literal document style in the
 * binding's namespace, so method names, SOAP actions and parameter names must match the service
 * exactly.
 */
namespace NorlaDor.Ysr.UBDocLib
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client of the central form-library web service (its generated proxy was missing). The
    /// service address is [UBDocLib] Url in FForm.ini of the YSR2000 folder.
    /// </summary>
    [DebuggerStepThrough, DesignerCategory("code")]
    [WebServiceBinding(Name = "UBDocLibServicesSoap", Namespace = "http://tempuri.org/")]
    public class UBDocLibServices : SoapHttpClientProtocol {
        public const string DefaultUrl = "http://127.0.0.1:18040/UBDocLibServices.asmx";

        /// <summary>
        /// Created on the first asynchronous call and reused afterwards.
        /// </summary>
        private SendOrPostCallback GetUBDocLibListOperationCompleted;

        public UBDocLibServices() {
            // The address is read once per instance, so a later change to the ini file is seen
            // only by a new instance.
            this.Url = ReadUrl();
        }

        /// <summary>[UBDocLib] Url in FForm.ini of the YSR2000 folder, or DefaultUrl.</summary>
        public static string ReadUrl() {
            string file = Path.Combine(UBYsrFolder.GetFolder(), "FForm.ini");
            // A missing file gives the empty string, and IsNullOrEmpty also sends a null or empty
            // ini value to DefaultUrl.
            string url = File.Exists(file) ? new UBIniProfile(file).GetValue("UBDocLib", "Url") : "";
            return string.IsNullOrEmpty(url) ? DefaultUrl : url;
        }

        public event GetUBDocCategoryCompletedEventHandler GetUBDocCategoryCompleted;
        public event GetUBDocKeywordsCompletedEventHandler GetUBDocKeywordsCompleted;
        /// <summary>
        /// InvokeAsync posts completion to the SynchronizationContext captured at the call, which
        /// for a WinForms caller is its UI thread.
        /// </summary>
        public event GetUBDocLibListCompletedEventHandler GetUBDocLibListCompleted;
        public event GetUBDocLibListForWebCompletedEventHandler GetUBDocLibListForWebCompleted;

        [SoapDocumentMethod("http://tempuri.org/GetUBDocKeywords", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetUBDocKeywords(bool bFlag1, bool bFlag2) {
            // Because the call is wrapped, the parameter names bFlag1 and bFlag2 become the
            // request's element names. The reply string is returned unparsed.
            object[] results = this.Invoke("GetUBDocKeywords", new object[] { bFlag1, bFlag2 });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetUBDocCategory", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetUBDocCategory(bool bFlag1, bool bFlag2) {
            object[] results = this.Invoke("GetUBDocCategory", new object[] { bFlag1, bFlag2 });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/GetUBDocLibList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetUBDocLibList(bool bFlag1, bool bFlag2) {
            object[] results = this.Invoke("GetUBDocLibList", new object[] { bFlag1, bFlag2 });
            return ((string)(results[0]));
        }

        public void GetUBDocLibListAsync(bool bFlag1, bool bFlag2) {
            this.GetUBDocLibListAsync(bFlag1, bFlag2, null);
        }

        public void GetUBDocLibListAsync(bool bFlag1, bool bFlag2, object userState) {
            if ((this.GetUBDocLibListOperationCompleted == null)) {
                this.GetUBDocLibListOperationCompleted = new SendOrPostCallback(this.OnGetUBDocLibListOperationCompleted);
            }
            this.InvokeAsync("GetUBDocLibList", new object[] { bFlag1, bFlag2 }, this.GetUBDocLibListOperationCompleted, userState);
        }

        private void OnGetUBDocLibListOperationCompleted(object arg) {
            // With no subscriber the completion is dropped, including any error it carries.
            if ((this.GetUBDocLibListCompleted != null)) {
                // Results, Error and Cancelled are passed through unread. The args' Result getter
                // rethrows any error or cancellation when a handler reads it.
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetUBDocLibListCompleted(this, new GetUBDocLibListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [SoapDocumentMethod("http://tempuri.org/GetDocumentLib", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetDocumentLib(int documentLibID) {
            // The library id is sent as an int, and the reply string is returned as the service
            // sends it.
            object[] results = this.Invoke("GetDocumentLib", new object[] { documentLibID });
            return ((string)(results[0]));
        }
    }
}
