namespace SeamlessIE.ginger {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CorrectionServiceHttpGingerCorrectionEndpoint", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PairOfint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CheckWordResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SentenceCorrectionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SequenceAnalyzer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Exception))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CorrectionResult))]
    public partial class CorrectionServiceHttpGingerCorrectionEndpoint : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GingerTheTextOperationCompleted;
        
        private System.Threading.SendOrPostCallback GingerTheUserTextOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddToPersonalDictionaryOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetPersonalDictionaryOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public CorrectionServiceHttpGingerCorrectionEndpoint() {
            this.Url = global::SeamlessIE.Properties.Settings.Default.SeamlessIE_ginger_GingerCorrectionServiceImpl;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GingerTheTextCompletedEventHandler GingerTheTextCompleted;
        
        /// <remarks/>
        public event GingerTheUserTextCompletedEventHandler GingerTheUserTextCompleted;
        
        /// <remarks/>
        public event AddToPersonalDictionaryCompletedEventHandler AddToPersonalDictionaryCompleted;
        
        /// <remarks/>
        public event ResetPersonalDictionaryCompletedEventHandler ResetPersonalDictionaryCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IGingerCorrectionService/GingerTheText", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TextCorrection GingerTheText([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string APIKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string text, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CorrectionProperties correctionProperties, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string clientVersion) {
            object[] results = this.Invoke("GingerTheText", new object[] {
                        APIKey,
                        text,
                        correctionProperties,
                        clientVersion});
            return ((TextCorrection)(results[0]));
        }
        
        /// <remarks/>
        public void GingerTheTextAsync(string APIKey, string text, CorrectionProperties correctionProperties, string clientVersion) {
            this.GingerTheTextAsync(APIKey, text, correctionProperties, clientVersion, null);
        }
        
        /// <remarks/>
        public void GingerTheTextAsync(string APIKey, string text, CorrectionProperties correctionProperties, string clientVersion, object userState) {
            if ((this.GingerTheTextOperationCompleted == null)) {
                this.GingerTheTextOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGingerTheTextOperationCompleted);
            }
            this.InvokeAsync("GingerTheText", new object[] {
                        APIKey,
                        text,
                        correctionProperties,
                        clientVersion}, this.GingerTheTextOperationCompleted, userState);
        }
        
        private void OnGingerTheTextOperationCompleted(object arg) {
            if ((this.GingerTheTextCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GingerTheTextCompleted(this, new GingerTheTextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IGingerCorrectionService/GingerTheUserText", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TextCorrection GingerTheUserText([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string APIKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userIdentifier, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string text, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] CorrectionProperties correctionProperties, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string clientVersion) {
            object[] results = this.Invoke("GingerTheUserText", new object[] {
                        APIKey,
                        userIdentifier,
                        text,
                        correctionProperties,
                        clientVersion});
            return ((TextCorrection)(results[0]));
        }
        
        /// <remarks/>
        public void GingerTheUserTextAsync(string APIKey, string userIdentifier, string text, CorrectionProperties correctionProperties, string clientVersion) {
            this.GingerTheUserTextAsync(APIKey, userIdentifier, text, correctionProperties, clientVersion, null);
        }
        
        /// <remarks/>
        public void GingerTheUserTextAsync(string APIKey, string userIdentifier, string text, CorrectionProperties correctionProperties, string clientVersion, object userState) {
            if ((this.GingerTheUserTextOperationCompleted == null)) {
                this.GingerTheUserTextOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGingerTheUserTextOperationCompleted);
            }
            this.InvokeAsync("GingerTheUserText", new object[] {
                        APIKey,
                        userIdentifier,
                        text,
                        correctionProperties,
                        clientVersion}, this.GingerTheUserTextOperationCompleted, userState);
        }

        private void OnGingerTheUserTextOperationCompleted(object arg) {
            if ((this.GingerTheUserTextCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GingerTheUserTextCompleted(this, new GingerTheUserTextCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IGingerCorrectionService/AddToPersonalDictionary", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddToPersonalDictionary([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string APIKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userIdentifier, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string word) {
            this.Invoke("AddToPersonalDictionary", new object[] {
                        APIKey,
                        userIdentifier,
                        word});
        }
        
        /// <remarks/>
        public void AddToPersonalDictionaryAsync(string APIKey, string userIdentifier, string word) {
            this.AddToPersonalDictionaryAsync(APIKey, userIdentifier, word, null);
        }
        
        /// <remarks/>
        public void AddToPersonalDictionaryAsync(string APIKey, string userIdentifier, string word, object userState) {
            if ((this.AddToPersonalDictionaryOperationCompleted == null)) {
                this.AddToPersonalDictionaryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddToPersonalDictionaryOperationCompleted);
            }
            this.InvokeAsync("AddToPersonalDictionary", new object[] {
                        APIKey,
                        userIdentifier,
                        word}, this.AddToPersonalDictionaryOperationCompleted, userState);
        }
        
        private void OnAddToPersonalDictionaryOperationCompleted(object arg) {
            if ((this.AddToPersonalDictionaryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddToPersonalDictionaryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IGingerCorrectionService/ResetPersonalDictionary", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetPersonalDictionary([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string APIKey, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userIdentifier) {
            this.Invoke("ResetPersonalDictionary", new object[] {
                        APIKey,
                        userIdentifier});
        }
        
        /// <remarks/>
        public void ResetPersonalDictionaryAsync(string APIKey, string userIdentifier) {
            this.ResetPersonalDictionaryAsync(APIKey, userIdentifier, null);
        }
        
        /// <remarks/>
        public void ResetPersonalDictionaryAsync(string APIKey, string userIdentifier, object userState) {
            if ((this.ResetPersonalDictionaryOperationCompleted == null)) {
                this.ResetPersonalDictionaryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnResetPersonalDictionaryOperationCompleted);
            }
            this.InvokeAsync("ResetPersonalDictionary", new object[] {
                        APIKey,
                        userIdentifier}, this.ResetPersonalDictionaryOperationCompleted, userState);
        }
        
        private void OnResetPersonalDictionaryOperationCompleted(object arg) {
            if ((this.ResetPersonalDictionaryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ResetPersonalDictionaryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
