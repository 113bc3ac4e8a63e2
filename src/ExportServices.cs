/// <remarks/>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.ComponentModel.DesignerCategoryAttribute("code")]
[global::System.Web.Services.WebServiceBindingAttribute(Name="MarsSOAPMailServerBinding", Namespace="http://localhost/srv.php")]
public class MarsSOAPMailServerService : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <summary>
    /// Created on the first InfoAsync call and reused by every later call on this instance.
    /// </summary>
    private System.Threading.SendOrPostCallback InfoOperationCompleted;
    
    private System.Threading.SendOrPostCallback SendMailOperationCompleted;
    
    /// <remarks/>
    public MarsSOAPMailServerService() {
        // Default endpoint. Callers can assign Url before any call to target a different server.
        this.Url = "http://localhost/srv.php";
    }
    
    /// <remarks/>
    public event InfoCompletedEventHandler InfoCompleted;

    /// <remarks/>
    public event SendMailCompletedEventHandler SendMailCompleted;

    /// <remarks/>
    [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("http://localhost/srv.php#Info", RequestNamespace="", ResponseNamespace="")]
    [return: global::System.Xml.Serialization.SoapElementAttribute("InfoReturn")]
    public InfoPage Info() {
        // Sends the Info request and blocks until the reply arrives. The single return value, the
        // InfoReturn element, comes back as results[0].
        object[] results = this.Invoke("Info", new object[0]);
        return ((InfoPage)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginInfo(System.AsyncCallback callback, object asyncState) {
        // Starts the call without blocking. The returned IAsyncResult must be passed to EndInfo to
        // get the reply.
        return this.BeginInvoke("Info", new object[0], callback, asyncState);
    }
    
    /// <remarks/>
    public InfoPage EndInfo(System.IAsyncResult asyncResult) {
        // Waits for the call started by BeginInfo to finish. Any failure of that call surfaces
        // here as an exception.
        object[] results = this.EndInvoke(asyncResult);
        return ((InfoPage)(results[0]));
    }
    
    /// <remarks/>
    public void InfoAsync() {
        // Starts the call with a null userState.
        this.InfoAsync(null);
    }
    
    /// <remarks/>
    public void InfoAsync(object userState) {
        // Creates the completion callback on first use only, so every call shares the same
        // delegate.
        if ((this.InfoOperationCompleted == null)) {
            this.InfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnInfoOperationCompleted);
        }
        // Returns at once. When the call finishes, the base class invokes the completion callback,
        // which raises InfoCompleted. userState identifies this call to CancelAsync and to event
        // handlers.
        this.InvokeAsync("Info", new object[0], this.InfoOperationCompleted, userState);
    }
    
    /// <summary>
    /// If no handler is attached, the result is dropped without being read.
    /// </summary>
    private void OnInfoOperationCompleted(object arg) {
        if ((this.InfoCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Wraps the raw results. The error and the cancelled flag are passed along so that
            // reading Result can report them.
            this.InfoCompleted(this, new InfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [global::System.Web.Services.Protocols.SoapRpcMethodAttribute("http://localhost/srv.php#SendMail", RequestNamespace="", ResponseNamespace="")]
    [return: global::System.Xml.Serialization.SoapElementAttribute("SendMailReturn")]
    public bool SendMail(string senderName, string senderEmail, string subject, string to, string cc, string bcc, string plainBody, string htmlBody, object[] attachments, object[] fileNames) {
        // The array must follow SendMail's parameter order. Invoke matches the values to this
        // method's parameters by position.
        object[] results = this.Invoke("SendMail", new object[] {
                    senderName,
                    senderEmail,
                    subject,
                    to,
                    cc,
                    bcc,
                    plainBody,
                    htmlBody,
                    attachments,
                    fileNames});
        // The server's SendMailReturn element, read as a bool.
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginSendMail(string senderName, string senderEmail, string subject, string to, string cc, string bcc, string plainBody, string htmlBody, object[] attachments, object[] fileNames, System.AsyncCallback callback, object asyncState) {
        // Same arguments and order as SendMail. The reply is read later with EndSendMail.
        return this.BeginInvoke("SendMail", new object[] {
                    senderName,
                    senderEmail,
                    subject,
                    to,
                    cc,
                    bcc,
                    plainBody,
                    htmlBody,
                    attachments,
                    fileNames}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndSendMail(System.IAsyncResult asyncResult) {
        // Waits for the call started by BeginSendMail to finish. Any failure of that call is
        // thrown here.
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public void SendMailAsync(string senderName, string senderEmail, string subject, string to, string cc, string bcc, string plainBody, string htmlBody, object[] attachments, object[] fileNames) {
        // Same as the overload below, with a null userState.
        this.SendMailAsync(senderName, senderEmail, subject, to, cc, bcc, plainBody, htmlBody, attachments, fileNames, null);
    }
    
    /// <remarks/>
    public void SendMailAsync(string senderName, string senderEmail, string subject, string to, string cc, string bcc, string plainBody, string htmlBody, object[] attachments, object[] fileNames, object userState) {
        // Created once, then reused for every later SendMailAsync call on this instance.
        if ((this.SendMailOperationCompleted == null)) {
            this.SendMailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMailOperationCompleted);
        }
        // Returns at once. The outcome arrives through SendMailCompleted, with userState attached.
        this.InvokeAsync("SendMail", new object[] {
                    senderName,
                    senderEmail,
                    subject,
                    to,
                    cc,
                    bcc,
                    plainBody,
                    htmlBody,
                    attachments,
                    fileNames}, this.SendMailOperationCompleted, userState);
    }
    
    /// <summary>
    /// If nobody is subscribed to SendMailCompleted, the finished call's result is dropped.
    /// </summary>
    private void OnSendMailOperationCompleted(object arg) {
        if ((this.SendMailCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            // Reading Result on these event args rethrows the stored error, or reports the
            // cancellation.
            this.SendMailCompleted(this, new SendMailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    /// <remarks/>
    public new void CancelAsync(object userState) {
        // Cancels only a pending call that was started with the same userState through InfoAsync
        // or SendMailAsync.
        base.CancelAsync(userState);
    }
}

/// <remarks/>
[global::System.Xml.Serialization.SoapTypeAttribute(Namespace="http://localhost/srv.php")]
[global::System.Serializable()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.ComponentModel.DesignerCategoryAttribute("code")]
public class InfoPage {
    
    /// <summary>
    /// The public properties below only read and write these fields. The lower-case property names
    /// are the element names used when serializing and deserializing.
    /// </summary>
    private string serviceNameField;
    
    /// <summary>
    /// Read as a float, so a value such as 1.5 arrives as a number rather than as text.
    /// </summary>
    private float versionField;
    
    private bool enabledField;
    
    /// <summary>
    /// The element type is not fixed here, so callers must cast each item themselves.
    /// </summary>
    private object[] alternativesField;
    
    /// <summary>
    /// Kept as text. This class does not parse it into a number or size.
    /// </summary>
    private string maxPacketSizeField;
    
    private string maxFileSizeField;
    
    /// <remarks/>
    public string serviceName {
        get {
            return this.serviceNameField;
        }
        set {
            this.serviceNameField = value;
        }
    }

    /// <remarks/>
    public float version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    public bool enabled {
        get {
            return this.enabledField;
        }
        set {
            this.enabledField = value;
        }
    }
    
    /// <remarks/>
    public object[] alternatives {
        get {
            return this.alternativesField;
        }
        set {
            this.alternativesField = value;
        }
    }
    
    /// <remarks/>
    public string maxPacketSize {
        get {
            return this.maxPacketSizeField;
        }
        set {
            this.maxPacketSizeField = value;
        }
    }
    
    /// <remarks/>
    public string maxFileSize {
        get {
            return this.maxFileSizeField;
        }
        set {
            this.maxFileSizeField = value;
        }
    }
}

/// <remarks/>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void InfoCompletedEventHandler(object sender, InfoCompletedEventArgs e);

/// <remarks/>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.ComponentModel.DesignerCategoryAttribute("code")]
public class InfoCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
    
    /// <summary>
    /// The raw values from the finished call. The reply is element 0.
    /// </summary>
    private object[] results;
    
    internal InfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public InfoPage Result {
        get {
            // Throws the stored error wrapped in a TargetInvocationException, or throws
            // InvalidOperationException if the call was cancelled. This happens before any result
            // is read.
            base.RaiseExceptionIfNecessary();
            return ((InfoPage)(this.results[0]));
        }
    }
}

/// <remarks/>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public delegate void SendMailCompletedEventHandler(object sender, SendMailCompletedEventArgs e);

/// <remarks/>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.ComponentModel.DesignerCategoryAttribute("code")]
public class SendMailCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
    
    /// <summary>
    /// The raw values from the finished call. The boolean reply is element 0.
    /// </summary>
    private object[] results;
    
    internal SendMailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
        this.results = results;
    }
    
    /// <remarks/>
    public bool Result {
        get {
            // If the call failed or was cancelled, this throws, so no result value is read.
            base.RaiseExceptionIfNecessary();
            return ((bool)(this.results[0]));
        }
    }
}
