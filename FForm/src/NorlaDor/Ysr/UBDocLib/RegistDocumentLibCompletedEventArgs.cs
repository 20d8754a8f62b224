namespace NorlaDor.Ysr.UBDocLib
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;

    [GeneratedCode("System.Web.Services", "4.8.3752.0"), DebuggerStepThrough, DesignerCategory("code")]
    public class RegistDocumentLibCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal RegistDocumentLibCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                base.RaiseExceptionIfNecessary();
                return (int) this.results[0];
            }
        }
    }
}
