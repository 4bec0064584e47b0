namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  public class ConsoleUiConfigurationClient : System.ServiceModel.ClientBase<IConsoleUiConfiguration>, IConsoleUiConfiguration {
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginLoadConfigurationDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndLoadConfigurationDelegate;
    private System.Threading.SendOrPostCallback onLoadConfigurationCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetDefinitionsUpdateDateDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetDefinitionsUpdateDateDelegate;
    private System.Threading.SendOrPostCallback onGetDefinitionsUpdateDateCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetHomeLinksDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetHomeLinksDelegate;
    private System.Threading.SendOrPostCallback onGetHomeLinksCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetSupportLinksDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetSupportLinksDelegate;
    private System.Threading.SendOrPostCallback onGetSupportLinksCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetSupportFaqsDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetSupportFaqsDelegate;
    private System.Threading.SendOrPostCallback onGetSupportFaqsCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetStoreLinksDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetStoreLinksDelegate;
    private System.Threading.SendOrPostCallback onGetStoreLinksCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetStorePurchaseOptionsDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetStorePurchaseOptionsDelegate;
    private System.Threading.SendOrPostCallback onGetStorePurchaseOptionsCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetSettingLinksDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetSettingLinksDelegate;
    private System.Threading.SendOrPostCallback onGetSettingLinksCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetCompatibleOsesDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetCompatibleOsesDelegate;
    private System.Threading.SendOrPostCallback onGetCompatibleOsesCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginGetEssentialLinksDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndGetEssentialLinksDelegate;
    private System.Threading.SendOrPostCallback onGetEssentialLinksCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginCheckForUpdatedVersionDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndCheckForUpdatedVersionDelegate;
    private System.Threading.SendOrPostCallback onCheckForUpdatedVersionCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginCheckForCompatibilityDbUpdateDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndCheckForCompatibilityDbUpdateDelegate;
    private System.Threading.SendOrPostCallback onCheckForCompatibilityDbUpdateCompletedDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate onBeginDownloadCompatibilityDbDelegate;
    private System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate onEndDownloadCompatibilityDbDelegate;
    private System.Threading.SendOrPostCallback onDownloadCompatibilityDbCompletedDelegate;
    
    public ConsoleUiConfigurationClient() {
    }
    
    public ConsoleUiConfigurationClient(string endpointConfigurationName) : 
        base(endpointConfigurationName) {
    }
    
    public ConsoleUiConfigurationClient(string endpointConfigurationName, string remoteAddress) : 
        base(endpointConfigurationName, remoteAddress) {
    }
    
    public ConsoleUiConfigurationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
        base(endpointConfigurationName, remoteAddress) {
    }
    
    public ConsoleUiConfigurationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
        base(binding, remoteAddress) {
    }
    
    public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoadConfigurationCompleted;
    
    public event System.EventHandler<GetDefinitionsUpdateDateCompletedEventArgs> GetDefinitionsUpdateDateCompleted;
    
    public event System.EventHandler<GetHomeLinksCompletedEventArgs> GetHomeLinksCompleted;
    
    public event System.EventHandler<GetSupportLinksCompletedEventArgs> GetSupportLinksCompleted;
    
    public event System.EventHandler<GetSupportFaqsCompletedEventArgs> GetSupportFaqsCompleted;
    
    public event System.EventHandler<GetStoreLinksCompletedEventArgs> GetStoreLinksCompleted;
    
    public event System.EventHandler<GetStorePurchaseOptionsCompletedEventArgs> GetStorePurchaseOptionsCompleted;
    
    public event System.EventHandler<GetSettingLinksCompletedEventArgs> GetSettingLinksCompleted;
    
    public event System.EventHandler<GetCompatibleOsesCompletedEventArgs> GetCompatibleOsesCompleted;
    
    public event System.EventHandler<GetEssentialLinksCompletedEventArgs> GetEssentialLinksCompleted;
    
    public event System.EventHandler<CheckForUpdatedVersionCompletedEventArgs> CheckForUpdatedVersionCompleted;
    
    public event System.EventHandler<CheckForCompatibilityDbUpdateCompletedEventArgs> CheckForCompatibilityDbUpdateCompleted;
    
    public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DownloadCompatibilityDbCompleted;
    
    public void LoadConfiguration(string cultureName) {
      base.Channel.LoadConfiguration(cultureName);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginLoadConfiguration(string cultureName, System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginLoadConfiguration(cultureName, callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndLoadConfiguration(System.IAsyncResult result) {
      base.Channel.EndLoadConfiguration(result);
    }
    
    private System.IAsyncResult OnBeginLoadConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
      string cultureName = ((string)(inValues[0]));
      return this.BeginLoadConfiguration(cultureName, callback, asyncState);
    }
    
    private object[] OnEndLoadConfiguration(System.IAsyncResult result) {
      this.EndLoadConfiguration(result);
      return null;
    }
    
    private void OnLoadConfigurationCompleted(object state) {
      if ((this.LoadConfigurationCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.LoadConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void LoadConfigurationAsync(string cultureName) {
      this.LoadConfigurationAsync(cultureName, null);
    }
    
    public void LoadConfigurationAsync(string cultureName, object userState) {
      if ((this.onBeginLoadConfigurationDelegate == null)) {
        this.onBeginLoadConfigurationDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginLoadConfiguration);
      }
      if ((this.onEndLoadConfigurationDelegate == null)) {
        this.onEndLoadConfigurationDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndLoadConfiguration);
      }
      if ((this.onLoadConfigurationCompletedDelegate == null)) {
        this.onLoadConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadConfigurationCompleted);
      }
      base.InvokeAsync(this.onBeginLoadConfigurationDelegate, new object[] {
            cultureName}, this.onEndLoadConfigurationDelegate, this.onLoadConfigurationCompletedDelegate, userState);
    }
    
    public RecoverySignaturesVersionInfo GetDefinitionsUpdateDate() {
      return base.Channel.GetDefinitionsUpdateDate();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetDefinitionsUpdateDate(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetDefinitionsUpdateDate(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public RecoverySignaturesVersionInfo EndGetDefinitionsUpdateDate(System.IAsyncResult result) {
      return base.Channel.EndGetDefinitionsUpdateDate(result);
    }
    
    private System.IAsyncResult OnBeginGetDefinitionsUpdateDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetDefinitionsUpdateDate(callback, asyncState);
    }
    
    private object[] OnEndGetDefinitionsUpdateDate(System.IAsyncResult result) {
      RecoverySignaturesVersionInfo retVal = this.EndGetDefinitionsUpdateDate(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetDefinitionsUpdateDateCompleted(object state) {
      if ((this.GetDefinitionsUpdateDateCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetDefinitionsUpdateDateCompleted(this, new GetDefinitionsUpdateDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetDefinitionsUpdateDateAsync() {
      this.GetDefinitionsUpdateDateAsync(null);
    }
    
    public void GetDefinitionsUpdateDateAsync(object userState) {
      if ((this.onBeginGetDefinitionsUpdateDateDelegate == null)) {
        this.onBeginGetDefinitionsUpdateDateDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetDefinitionsUpdateDate);
      }
      if ((this.onEndGetDefinitionsUpdateDateDelegate == null)) {
        this.onEndGetDefinitionsUpdateDateDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetDefinitionsUpdateDate);
      }
      if ((this.onGetDefinitionsUpdateDateCompletedDelegate == null)) {
        this.onGetDefinitionsUpdateDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDefinitionsUpdateDateCompleted);
      }
      base.InvokeAsync(this.onBeginGetDefinitionsUpdateDateDelegate, null, this.onEndGetDefinitionsUpdateDateDelegate, this.onGetDefinitionsUpdateDateCompletedDelegate, userState);
    }
    
    public HomeLink[] GetHomeLinks() {
      return base.Channel.GetHomeLinks();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetHomeLinks(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetHomeLinks(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public HomeLink[] EndGetHomeLinks(System.IAsyncResult result) {
      return base.Channel.EndGetHomeLinks(result);
    }
    
    private System.IAsyncResult OnBeginGetHomeLinks(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetHomeLinks(callback, asyncState);
    }
    
    private object[] OnEndGetHomeLinks(System.IAsyncResult result) {
      HomeLink[] retVal = this.EndGetHomeLinks(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetHomeLinksCompleted(object state) {
      if ((this.GetHomeLinksCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetHomeLinksCompleted(this, new GetHomeLinksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetHomeLinksAsync() {
      this.GetHomeLinksAsync(null);
    }
    
    public void GetHomeLinksAsync(object userState) {
      if ((this.onBeginGetHomeLinksDelegate == null)) {
        this.onBeginGetHomeLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetHomeLinks);
      }
      if ((this.onEndGetHomeLinksDelegate == null)) {
        this.onEndGetHomeLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetHomeLinks);
      }
      if ((this.onGetHomeLinksCompletedDelegate == null)) {
        this.onGetHomeLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHomeLinksCompleted);
      }
      base.InvokeAsync(this.onBeginGetHomeLinksDelegate, null, this.onEndGetHomeLinksDelegate, this.onGetHomeLinksCompletedDelegate, userState);
    }
    
    public SupportLink[] GetSupportLinks() {
      return base.Channel.GetSupportLinks();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetSupportLinks(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetSupportLinks(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public SupportLink[] EndGetSupportLinks(System.IAsyncResult result) {
      return base.Channel.EndGetSupportLinks(result);
    }
    
    private System.IAsyncResult OnBeginGetSupportLinks(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetSupportLinks(callback, asyncState);
    }
    
    private object[] OnEndGetSupportLinks(System.IAsyncResult result) {
      SupportLink[] retVal = this.EndGetSupportLinks(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetSupportLinksCompleted(object state) {
      if ((this.GetSupportLinksCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetSupportLinksCompleted(this, new GetSupportLinksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetSupportLinksAsync() {
      this.GetSupportLinksAsync(null);
    }
    
    public void GetSupportLinksAsync(object userState) {
      if ((this.onBeginGetSupportLinksDelegate == null)) {
        this.onBeginGetSupportLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetSupportLinks);
      }
      if ((this.onEndGetSupportLinksDelegate == null)) {
        this.onEndGetSupportLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetSupportLinks);
      }
      if ((this.onGetSupportLinksCompletedDelegate == null)) {
        this.onGetSupportLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSupportLinksCompleted);
      }
      base.InvokeAsync(this.onBeginGetSupportLinksDelegate, null, this.onEndGetSupportLinksDelegate, this.onGetSupportLinksCompletedDelegate, userState);
    }
    
    public SupportFaq[] GetSupportFaqs() {
      return base.Channel.GetSupportFaqs();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetSupportFaqs(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetSupportFaqs(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public SupportFaq[] EndGetSupportFaqs(System.IAsyncResult result) {
      return base.Channel.EndGetSupportFaqs(result);
    }
    
    private System.IAsyncResult OnBeginGetSupportFaqs(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetSupportFaqs(callback, asyncState);
    }
    
    private object[] OnEndGetSupportFaqs(System.IAsyncResult result) {
      SupportFaq[] retVal = this.EndGetSupportFaqs(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetSupportFaqsCompleted(object state) {
      if ((this.GetSupportFaqsCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetSupportFaqsCompleted(this, new GetSupportFaqsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetSupportFaqsAsync() {
      this.GetSupportFaqsAsync(null);
    }
    
    public void GetSupportFaqsAsync(object userState) {
      if ((this.onBeginGetSupportFaqsDelegate == null)) {
        this.onBeginGetSupportFaqsDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetSupportFaqs);
      }
      if ((this.onEndGetSupportFaqsDelegate == null)) {
        this.onEndGetSupportFaqsDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetSupportFaqs);
      }
      if ((this.onGetSupportFaqsCompletedDelegate == null)) {
        this.onGetSupportFaqsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSupportFaqsCompleted);
      }
      base.InvokeAsync(this.onBeginGetSupportFaqsDelegate, null, this.onEndGetSupportFaqsDelegate, this.onGetSupportFaqsCompletedDelegate, userState);
    }
    
    public StoreLink[] GetStoreLinks() {
      return base.Channel.GetStoreLinks();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetStoreLinks(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetStoreLinks(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public StoreLink[] EndGetStoreLinks(System.IAsyncResult result) {
      return base.Channel.EndGetStoreLinks(result);
    }
    
    private System.IAsyncResult OnBeginGetStoreLinks(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetStoreLinks(callback, asyncState);
    }
    
    private object[] OnEndGetStoreLinks(System.IAsyncResult result) {
      StoreLink[] retVal = this.EndGetStoreLinks(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetStoreLinksCompleted(object state) {
      if ((this.GetStoreLinksCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetStoreLinksCompleted(this, new GetStoreLinksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetStoreLinksAsync() {
      this.GetStoreLinksAsync(null);
    }
    
    public void GetStoreLinksAsync(object userState) {
      if ((this.onBeginGetStoreLinksDelegate == null)) {
        this.onBeginGetStoreLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetStoreLinks);
      }
      if ((this.onEndGetStoreLinksDelegate == null)) {
        this.onEndGetStoreLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetStoreLinks);
      }
      if ((this.onGetStoreLinksCompletedDelegate == null)) {
        this.onGetStoreLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStoreLinksCompleted);
      }
      base.InvokeAsync(this.onBeginGetStoreLinksDelegate, null, this.onEndGetStoreLinksDelegate, this.onGetStoreLinksCompletedDelegate, userState);
    }
    
    public StorePurchaseOption[] GetStorePurchaseOptions() {
      return base.Channel.GetStorePurchaseOptions();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetStorePurchaseOptions(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetStorePurchaseOptions(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public StorePurchaseOption[] EndGetStorePurchaseOptions(System.IAsyncResult result) {
      return base.Channel.EndGetStorePurchaseOptions(result);
    }
    
    private System.IAsyncResult OnBeginGetStorePurchaseOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetStorePurchaseOptions(callback, asyncState);
    }
    
    private object[] OnEndGetStorePurchaseOptions(System.IAsyncResult result) {
      StorePurchaseOption[] retVal = this.EndGetStorePurchaseOptions(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetStorePurchaseOptionsCompleted(object state) {
      if ((this.GetStorePurchaseOptionsCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetStorePurchaseOptionsCompleted(this, new GetStorePurchaseOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetStorePurchaseOptionsAsync() {
      this.GetStorePurchaseOptionsAsync(null);
    }
    
    public void GetStorePurchaseOptionsAsync(object userState) {
      if ((this.onBeginGetStorePurchaseOptionsDelegate == null)) {
        this.onBeginGetStorePurchaseOptionsDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetStorePurchaseOptions);
      }
      if ((this.onEndGetStorePurchaseOptionsDelegate == null)) {
        this.onEndGetStorePurchaseOptionsDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetStorePurchaseOptions);
      }
      if ((this.onGetStorePurchaseOptionsCompletedDelegate == null)) {
        this.onGetStorePurchaseOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStorePurchaseOptionsCompleted);
      }
      base.InvokeAsync(this.onBeginGetStorePurchaseOptionsDelegate, null, this.onEndGetStorePurchaseOptionsDelegate, this.onGetStorePurchaseOptionsCompletedDelegate, userState);
    }
    
    public SettingLink[] GetSettingLinks() {
      return base.Channel.GetSettingLinks();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetSettingLinks(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetSettingLinks(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public SettingLink[] EndGetSettingLinks(System.IAsyncResult result) {
      return base.Channel.EndGetSettingLinks(result);
    }
    
    private System.IAsyncResult OnBeginGetSettingLinks(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetSettingLinks(callback, asyncState);
    }
    
    private object[] OnEndGetSettingLinks(System.IAsyncResult result) {
      SettingLink[] retVal = this.EndGetSettingLinks(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetSettingLinksCompleted(object state) {
      if ((this.GetSettingLinksCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetSettingLinksCompleted(this, new GetSettingLinksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetSettingLinksAsync() {
      this.GetSettingLinksAsync(null);
    }
    
    public void GetSettingLinksAsync(object userState) {
      if ((this.onBeginGetSettingLinksDelegate == null)) {
        this.onBeginGetSettingLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetSettingLinks);
      }
      if ((this.onEndGetSettingLinksDelegate == null)) {
        this.onEndGetSettingLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetSettingLinks);
      }
      if ((this.onGetSettingLinksCompletedDelegate == null)) {
        this.onGetSettingLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSettingLinksCompleted);
      }
      base.InvokeAsync(this.onBeginGetSettingLinksDelegate, null, this.onEndGetSettingLinksDelegate, this.onGetSettingLinksCompletedDelegate, userState);
    }
    
    public Os[] GetCompatibleOses() {
      return base.Channel.GetCompatibleOses();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetCompatibleOses(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetCompatibleOses(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public Os[] EndGetCompatibleOses(System.IAsyncResult result) {
      return base.Channel.EndGetCompatibleOses(result);
    }
    
    private System.IAsyncResult OnBeginGetCompatibleOses(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetCompatibleOses(callback, asyncState);
    }
    
    private object[] OnEndGetCompatibleOses(System.IAsyncResult result) {
      Os[] retVal = this.EndGetCompatibleOses(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetCompatibleOsesCompleted(object state) {
      if ((this.GetCompatibleOsesCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetCompatibleOsesCompleted(this, new GetCompatibleOsesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetCompatibleOsesAsync() {
      this.GetCompatibleOsesAsync(null);
    }
    
    public void GetCompatibleOsesAsync(object userState) {
      if ((this.onBeginGetCompatibleOsesDelegate == null)) {
        this.onBeginGetCompatibleOsesDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetCompatibleOses);
      }
      if ((this.onEndGetCompatibleOsesDelegate == null)) {
        this.onEndGetCompatibleOsesDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetCompatibleOses);
      }
      if ((this.onGetCompatibleOsesCompletedDelegate == null)) {
        this.onGetCompatibleOsesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleOsesCompleted);
      }
      base.InvokeAsync(this.onBeginGetCompatibleOsesDelegate, null, this.onEndGetCompatibleOsesDelegate, this.onGetCompatibleOsesCompletedDelegate, userState);
    }
    
    public EssentialsLinks GetEssentialLinks() {
      return base.Channel.GetEssentialLinks();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginGetEssentialLinks(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginGetEssentialLinks(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public EssentialsLinks EndGetEssentialLinks(System.IAsyncResult result) {
      return base.Channel.EndGetEssentialLinks(result);
    }
    
    private System.IAsyncResult OnBeginGetEssentialLinks(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginGetEssentialLinks(callback, asyncState);
    }
    
    private object[] OnEndGetEssentialLinks(System.IAsyncResult result) {
      EssentialsLinks retVal = this.EndGetEssentialLinks(result);
      return new object[] {
              retVal};
    }
    
    private void OnGetEssentialLinksCompleted(object state) {
      if ((this.GetEssentialLinksCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.GetEssentialLinksCompleted(this, new GetEssentialLinksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void GetEssentialLinksAsync() {
      this.GetEssentialLinksAsync(null);
    }
    
    public void GetEssentialLinksAsync(object userState) {
      if ((this.onBeginGetEssentialLinksDelegate == null)) {
        this.onBeginGetEssentialLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginGetEssentialLinks);
      }
      if ((this.onEndGetEssentialLinksDelegate == null)) {
        this.onEndGetEssentialLinksDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndGetEssentialLinks);
      }
      if ((this.onGetEssentialLinksCompletedDelegate == null)) {
        this.onGetEssentialLinksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEssentialLinksCompleted);
      }
      base.InvokeAsync(this.onBeginGetEssentialLinksDelegate, null, this.onEndGetEssentialLinksDelegate, this.onGetEssentialLinksCompletedDelegate, userState);
    }
    
    public VersionInfo CheckForUpdatedVersion() {
      return base.Channel.CheckForUpdatedVersion();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCheckForUpdatedVersion(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginCheckForUpdatedVersion(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public VersionInfo EndCheckForUpdatedVersion(System.IAsyncResult result) {
      return base.Channel.EndCheckForUpdatedVersion(result);
    }
    
    private System.IAsyncResult OnBeginCheckForUpdatedVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginCheckForUpdatedVersion(callback, asyncState);
    }
    
    private object[] OnEndCheckForUpdatedVersion(System.IAsyncResult result) {
      VersionInfo retVal = this.EndCheckForUpdatedVersion(result);
      return new object[] {
              retVal};
    }
    
    private void OnCheckForUpdatedVersionCompleted(object state) {
      if ((this.CheckForUpdatedVersionCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.CheckForUpdatedVersionCompleted(this, new CheckForUpdatedVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void CheckForUpdatedVersionAsync() {
      this.CheckForUpdatedVersionAsync(null);
    }
    
    public void CheckForUpdatedVersionAsync(object userState) {
      if ((this.onBeginCheckForUpdatedVersionDelegate == null)) {
        this.onBeginCheckForUpdatedVersionDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginCheckForUpdatedVersion);
      }
      if ((this.onEndCheckForUpdatedVersionDelegate == null)) {
        this.onEndCheckForUpdatedVersionDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndCheckForUpdatedVersion);
      }
      if ((this.onCheckForUpdatedVersionCompletedDelegate == null)) {
        this.onCheckForUpdatedVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckForUpdatedVersionCompleted);
      }
      base.InvokeAsync(this.onBeginCheckForUpdatedVersionDelegate, null, this.onEndCheckForUpdatedVersionDelegate, this.onCheckForUpdatedVersionCompletedDelegate, userState);
    }
    
    public CompatibilityDbVersionInfo CheckForCompatibilityDbUpdate() {
      return base.Channel.CheckForCompatibilityDbUpdate();
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginCheckForCompatibilityDbUpdate(System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginCheckForCompatibilityDbUpdate(callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public CompatibilityDbVersionInfo EndCheckForCompatibilityDbUpdate(System.IAsyncResult result) {
      return base.Channel.EndCheckForCompatibilityDbUpdate(result);
    }
    
    private System.IAsyncResult OnBeginCheckForCompatibilityDbUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
      return this.BeginCheckForCompatibilityDbUpdate(callback, asyncState);
    }
    
    private object[] OnEndCheckForCompatibilityDbUpdate(System.IAsyncResult result) {
      CompatibilityDbVersionInfo retVal = this.EndCheckForCompatibilityDbUpdate(result);
      return new object[] {
              retVal};
    }
    
    private void OnCheckForCompatibilityDbUpdateCompleted(object state) {
      if ((this.CheckForCompatibilityDbUpdateCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.CheckForCompatibilityDbUpdateCompleted(this, new CheckForCompatibilityDbUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void CheckForCompatibilityDbUpdateAsync() {
      this.CheckForCompatibilityDbUpdateAsync(null);
    }
    
    public void CheckForCompatibilityDbUpdateAsync(object userState) {
      if ((this.onBeginCheckForCompatibilityDbUpdateDelegate == null)) {
        this.onBeginCheckForCompatibilityDbUpdateDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginCheckForCompatibilityDbUpdate);
      }
      if ((this.onEndCheckForCompatibilityDbUpdateDelegate == null)) {
        this.onEndCheckForCompatibilityDbUpdateDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndCheckForCompatibilityDbUpdate);
      }
      if ((this.onCheckForCompatibilityDbUpdateCompletedDelegate == null)) {
        this.onCheckForCompatibilityDbUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckForCompatibilityDbUpdateCompleted);
      }
      base.InvokeAsync(this.onBeginCheckForCompatibilityDbUpdateDelegate, null, this.onEndCheckForCompatibilityDbUpdateDelegate, this.onCheckForCompatibilityDbUpdateCompletedDelegate, userState);
    }
    
    public void DownloadCompatibilityDb(System.Uri compatibilityDbFileUrl) {
      base.Channel.DownloadCompatibilityDb(compatibilityDbFileUrl);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginDownloadCompatibilityDb(System.Uri compatibilityDbFileUrl, System.AsyncCallback callback, object asyncState) {
      return base.Channel.BeginDownloadCompatibilityDb(compatibilityDbFileUrl, callback, asyncState);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndDownloadCompatibilityDb(System.IAsyncResult result) {
      base.Channel.EndDownloadCompatibilityDb(result);
    }
    
    private System.IAsyncResult OnBeginDownloadCompatibilityDb(object[] inValues, System.AsyncCallback callback, object asyncState) {
      System.Uri compatibilityDbFileUrl = ((System.Uri)(inValues[0]));
      return this.BeginDownloadCompatibilityDb(compatibilityDbFileUrl, callback, asyncState);
    }
    
    private object[] OnEndDownloadCompatibilityDb(System.IAsyncResult result) {
      this.EndDownloadCompatibilityDb(result);
      return null;
    }
    
    private void OnDownloadCompatibilityDbCompleted(object state) {
      if ((this.DownloadCompatibilityDbCompleted != null)) {
        System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IConsoleUiConfiguration>.InvokeAsyncCompletedEventArgs)(state));
        this.DownloadCompatibilityDbCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
      }
    }
    
    public void DownloadCompatibilityDbAsync(System.Uri compatibilityDbFileUrl) {
      this.DownloadCompatibilityDbAsync(compatibilityDbFileUrl, null);
    }
    
    public void DownloadCompatibilityDbAsync(System.Uri compatibilityDbFileUrl, object userState) {
      if ((this.onBeginDownloadCompatibilityDbDelegate == null)) {
        this.onBeginDownloadCompatibilityDbDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.BeginOperationDelegate(this.OnBeginDownloadCompatibilityDb);
      }
      if ((this.onEndDownloadCompatibilityDbDelegate == null)) {
        this.onEndDownloadCompatibilityDbDelegate = new System.ServiceModel.ClientBase<IConsoleUiConfiguration>.EndOperationDelegate(this.OnEndDownloadCompatibilityDb);
      }
      if ((this.onDownloadCompatibilityDbCompletedDelegate == null)) {
        this.onDownloadCompatibilityDbCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadCompatibilityDbCompleted);
      }
      base.InvokeAsync(this.onBeginDownloadCompatibilityDbDelegate, new object[] {
            compatibilityDbFileUrl}, this.onEndDownloadCompatibilityDbDelegate, this.onDownloadCompatibilityDbCompletedDelegate, userState);
    }
  }
}
