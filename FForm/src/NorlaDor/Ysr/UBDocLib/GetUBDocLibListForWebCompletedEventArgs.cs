namespace NorlaDor.Ysr.UBDocLib
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;

    [GeneratedCode("System.Web.Services", "4.8.3752.0")]
    public delegate void GetUBDocLibListForWebCompletedEventHandler(object sender, GetUBDocLibListForWebCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3752.0"), DebuggerStepThrough, DesignerCategory("code")]
    public class GetUBDocLibListForWebCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetUBDocLibListForWebCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return (string) this.results[0];
            }
        }
    }
}
