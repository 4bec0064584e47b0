/*
 * Loads the remote XML configuration and the files it names, keeping a local copy of each in a
 * per-user folder. Init stores that folder and seeds it from copies shipped beside the executable.
 * LoadConfiguration then downloads config.xml for a culture, deserializes it into Configuration
 * and fetches the signature, query and release-notes files listed in its Essentials. Downloads
 * overwrite the local copies, and config.xml is always read from its local copy, so a failed
 * server still leaves the last saved data usable. Init must run first. The getters read the loaded
 * Configuration, most on the thread pool, and map its XML items into model objects.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.XMLConfigurator.Models;
using Ninject.Extensions.Logging;


namespace ZALNETRO.XMLConfigurator
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// Last-resort culture for LoadConfiguration; GetConfigUrl turns its name "en-US" into
        /// "en_US" for the URL.
        /// </summary>
        private static readonly System.Globalization.CultureInfo DefaultCulture = new System.Globalization.CultureInfo("en-US");
        private readonly ILogger _logger;
        /// <summary>
        /// Set by Init; until then it is null and LoadConfiguration fails with a
        /// NullReferenceException when it builds its paths.
        /// </summary>
        private DirectoryInfo _userFolder;

        /// <summary>
        /// Raised only by LoadConfigurationAsync, on its worker thread, after LoadConfiguration
        /// returned without throwing; the synchronous LoadConfiguration never raises it.
        /// </summary>
        public event EventHandler ConfigLoaded;

        /// <summary>
        /// Null until a config.xml is deserialized; if a later read or parse fails, the previously
        /// loaded value stays.
        /// </summary>
        public Configuration Configuration
        {
            get;
            private set;
        }

        /// <summary>
        /// Like QueryFile and both release-notes files, assigned by LoadConfiguration only when
        /// Essentials names a URL for it and the file was downloaded or already exists locally; a
        /// later load never resets it to null.
        /// </summary>
        public FileInfo IosSignatures
        {
            get;
            private set;
        }

        public FileInfo AndroidSignatures
        {
            get;
            private set;
        }

        public FileInfo QueryFile
        {
            get;
            private set;
        }

        public FileInfo ReleaseNotesFile
        {
            get;
            private set;
        }

        public FileInfo EmergencyReleaseNotesFile
        {
            get;
            private set;
        }

        public ConfigurationProvider(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Copies only files missing from the folder, so a copy saved by an earlier download is
        /// never replaced here; File.Copy throws if a shipped file is absent from the base
        /// directory.
        /// </summary>
        public void Init(DirectoryInfo userFolder)
        {
            _userFolder = userFolder;
            // The copies shipped beside the exe (querys.xml is 015's query file) are the cache read while no
            // configuration server answers; a successful download replaces them.
            foreach (var (shipped, cached) in new[] { ("config.xml", "config.xml"), ("sigios.xml", "sigios.xml"), ("querys.xml", "query.xml") })
                if (!File.Exists(Path.Combine(userFolder.FullName, cached)))
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, shipped), Path.Combine(userFolder.FullName, cached));
        }

        public void LoadConfiguration(System.Globalization.CultureInfo ci)
        {
            _logger.Info("Loading config for {0}", (object)ci.Name);
            // For "de-DE" this formats "de_DE" into the configurl setting.
            var configUrl = GetConfigUrl(ci);
            // Every config download below targets this one file, so each successful attempt
            // overwrites the previous copy.
            var file = new FileInfo(Path.Combine(_userFolder.FullName, "config.xml"));
            var xmlserializer = new XmlSerializer(typeof(Configuration));
            // flag records whether a config download succeeded; each fallback reassigns it, so it
            // ends true if any attempt did, and only it decides the NoInternetException at the
            // end.
            var flag = this.Download(configUrl, file);
            if (!flag)
            {
                // A case-sensitive substring test on the whole culture name: "hi-IN" and "en-IN"
                // try en_IN next, while "de-DE" goes straight to the en-US default.
                if (ci.Name.Contains("IN"))
                {
                    // Formats the configurl setting directly, giving the same URL that
                    // GetConfigUrl gives for an "en-IN" culture.
                    var configUrl2 = new Uri(string.Format(ConfigurationManager.AppSettings["configurl"], "en_IN"));
                    flag = this.Download(configUrl2, file);
                }
                if (!flag)
                {
                    var configUrl3 = GetConfigUrl(ConfigurationProvider.DefaultCulture);
                    flag = this.Download(configUrl3, file);
                }
            }
            try
            {
                // The file is read even when every download failed, so the copy from Init or an
                // earlier run is used; in that case Configuration is loaded here and the
                // NoInternetException is thrown only afterwards.
                if (file.Exists)
                {
                    using (var streamReader = File.OpenText(file.FullName))
                    {
                        this.Configuration = (xmlserializer.Deserialize(streamReader) as Configuration);
                        _logger.Info("Config deserialized, Configuration != null : {0}, HomeTab.Links.Length == {1}.",
                            this.Configuration != null, this.Configuration?.HomeTab?.Links?.Length);
                    }
                    // Each dependent file is fetched only when its Essentials URL is non-empty,
                    // and its result never touches flag. A malformed URL makes the Uri constructor
                    // throw UriFormatException, which neither catch below handles, so it reaches
                    // the caller.
                    if (!string.IsNullOrEmpty((((this.Configuration != null) ? this.Configuration.Essentials : null) != null) ? this.Configuration.Essentials.IosSignaturesPathV2 : null))
                    {
                        var uri = new Uri(this.Configuration.Essentials.IosSignaturesPathV2);
                        var fileInfo = new FileInfo(Path.Combine(this._userFolder.FullName, "sigios.xml"));
                        bool flag2 = this.Download(uri, fileInfo);
                        // When the download fails, a copy saved by an earlier run, or the one
                        // seeded by Init, is still used.
                        if (flag2 || fileInfo.Exists)
                            this.IosSignatures = fileInfo;

                    }
                    if (!string.IsNullOrEmpty((((this.Configuration != null) ? this.Configuration.Essentials : null) != null) ? this.Configuration.Essentials.QueryFile : null))
                    {
                        var uri2 = new Uri(this.Configuration.Essentials.QueryFile);
                        var fileInfo = new FileInfo(Path.Combine(_userFolder.FullName, "query.xml"));
                        bool flag3 = this.Download(uri2, fileInfo);
                        if (flag3 || fileInfo.Exists)
                            QueryFile = fileInfo;

                    }
                    if (!string.IsNullOrEmpty((((this.Configuration != null) ? this.Configuration.Essentials : null) != null) ? this.Configuration.Essentials.ReleaseNotesFile : null))
                    {
                        // Only the saved file is written in ISO-8859-1; DownloadToFile still
                        // decodes the response as UTF-8.
                        var encoding = Encoding.GetEncoding("ISO-8859-1");
                        var uri3 = new Uri(this.Configuration.Essentials.ReleaseNotesFile);
                        // Init does not seed this file, so it exists only after some successful
                        // download.
                        var fileInfo = new FileInfo(Path.Combine(_userFolder.FullName, "releaseNotes.rtf"));
                        bool flag4 = this.DownloadToFile(uri3, fileInfo, encoding);
                        if (flag4 || fileInfo.Exists)
                            this.ReleaseNotesFile = fileInfo;

                    }
                    if (!string.IsNullOrEmpty((((this.Configuration != null) ? this.Configuration.Essentials : null) != null) ? this.Configuration.Essentials.EmergencyReleaseNotesFile : null))
                    {
                        var encoding = Encoding.GetEncoding("ISO-8859-1");
                        var uri3 = new Uri(this.Configuration.Essentials.EmergencyReleaseNotesFile);
                        var fileInfo = new FileInfo(Path.Combine(this._userFolder.FullName, "emergencyReleaseNotes.rtf"));
                        bool flag4 = this.DownloadToFile(uri3, fileInfo, encoding);
                        if (flag4 || fileInfo.Exists)
                            this.EmergencyReleaseNotesFile = fileInfo;

                    }
                }
            }
            catch (IOException ex)
            {
                // Read and parse failures are logged and absorbed; the method still goes on to the
                // flag check.
                _logger.ErrorException("LoadConfiguration failed to read config file.", ex);
            }
            catch (InvalidOperationException ex2)
            {
                _logger.ErrorException("LoadConfiguration failed to deserialize config file.", ex2);
            }
            // False only when the culture, optional en_IN and en-US downloads all failed with a
            // WebException.
            if (!flag)
            {
                throw new NoInternetException("Cannot load the latest config file, cannot find any valid internet connection.");
            }
        }

        /// <summary>
        /// Every file except the two release-notes files is saved as UTF-8 through this wrapper.
        /// </summary>
        private bool Download(Uri url, FileInfo file)
        {
            return DownloadToFile(url, file, Encoding.UTF8);
        }

        /// <summary>
        /// Fetches url as one string and overwrites file with it in the given encoding; the result
        /// is false only when a WebException was caught.
        /// </summary>
        private bool DownloadToFile(Uri url, FileInfo file, Encoding encoding)
        {
            var flag = false;
            using (var webClient = new WebClient())
            {
                // The cache policy and the no-cache header together ask for a fresh copy from the
                // server on each call rather than a cached response.
                webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                webClient.Headers.Add("Cache-Control", "no-cache");
                // Decodes the response as UTF-8 whatever encoding is passed; that parameter only
                // affects File.WriteAllText.
                webClient.Encoding = Encoding.UTF8;
                // These ServicePointManager settings are process-wide: each call limits later
                // WebClient and HttpWebRequest connections to TLS 1.2 and installs a callback that
                // accepts a server certificate only when there are no SSL policy errors.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };
                try
                {
                    var value = webClient.DownloadString(url);
                    _logger.Info("Config downloaded.");
                    File.WriteAllText(file.FullName, value, encoding);
                    _logger.Info("Config saved to {0} file.", file.FullName);
                }
                catch (WebException ex)
                {
                    _logger.ErrorException($"LoadConfiguration failed to load config file from {url}.", ex);
                    flag = true;
                }
                catch (IOException ex2)
                {
                    _logger.ErrorException("LoadConfiguration failed to write config file.", ex2);
                }
                catch (AuthenticationException ex3)
                {
                    _logger.ErrorException($"LoadConfiguration failed to download from '{url}' via HTTPS", ex3);
                }
            }
            return !flag;
        }

        private Uri GetConfigUrl(System.Globalization.CultureInfo culture)
        {
            // Example: culture "fr-CA" fills {0} of the configurl setting with "fr_CA"; if the
            // setting is missing, string.Format throws ArgumentNullException.
            return new Uri(string.Format(ConfigurationManager.AppSettings["configurl"], culture.Name.Replace('-', '_')));
        }

        /// <summary>
        /// Completes synchronously through Task.FromResult: the date is the iOS signatures file's
        /// last write time, else that of AndroidSignatures, and the version comes from Essentials;
        /// both are null when nothing is loaded.
        /// </summary>
        public Task<RecoverySignaturesVersionInfo> GetDefinitionsUpdateDateAsync()
        {
            var updateOnDate = this.IosSignatures?.LastWriteTime ??
                               this.AndroidSignatures?.LastWriteTime;
            return
                Task.FromResult(new RecoverySignaturesVersionInfo(
                    updateOnDate,
                    this.Configuration?.Essentials?.SignaturesVersionV2));
        }

        public Task<string> GetAuthentificationTokenId()
        {
            // Yields null while no configuration is loaded.
            return Task.Factory.StartNew<string>(() => this.Configuration?.Essentials.AuthentificationTokenId);
        }

        /// <summary>
        /// If LoadConfiguration throws, for example NoInternetException, the task faults and
        /// ConfigLoaded is skipped, even though Configuration may already hold the cached copy.
        /// </summary>
        public Task LoadConfigurationAsync(System.Globalization.CultureInfo ci)
        {
            return Task.Factory.StartNew((() =>
                                                             {
                                                                 this.LoadConfiguration(ci);
                                                                 ConfigLoaded?.Invoke((object)this, EventArgs.Empty);
                                                             }));
        }

        public Task<IEnumerable<HomeLink>> GetHomeLinksAsync()
        {
            // Returns null rather than an empty sequence while no configuration (or no such tab) is
            // loaded. The projection is lazy, so the models are built when enumerated.
            return Task.Factory.StartNew<IEnumerable<HomeLink>>((() => this.Configuration?.HomeTab?.Links?.Select(l => new HomeLink(l))));
        }

        public Task<IEnumerable<SupportLink>> GetSupportLinksAsync()
        {
            return Task.Factory.StartNew<IEnumerable<SupportLink>>((() => this.Configuration?.SupportTab?.Links?.Select(l => new SupportLink(l))));
        }

        public Task<IEnumerable<SupportFaq>> GetSupportFaqsAsync()
        {
            return Task.Factory.StartNew<IEnumerable<SupportFaq>>((() => this.Configuration?.SupportTab?.Faq?.Select(f => new SupportFaq(f))));
        }

        public Task<IEnumerable<StoreLink>> GetStoreLinksAsync()
        {
            return Task.Factory.StartNew<IEnumerable<StoreLink>>((() => this.Configuration?.StoreTab?.Links?.Select(l => new StoreLink(l))));
        }

        public Task<IEnumerable<StorePurchaseOption>> GetStorePurchaseOptionsAsync()
        {
            return Task.Factory.StartNew<IEnumerable<StorePurchaseOption>>((() => this.Configuration?.StoreTab?.Purchases?.Select(l => new StorePurchaseOption(l))));
        }

        public Task<IEnumerable<SettingLink>> GetSettingLinksAsync()
        {
            return Task.Factory.StartNew<IEnumerable<SettingLink>>((() => this.Configuration?.SettingsTab?.Links?.Select(l => new SettingLink(l))));
        }

        public Task<EssentialsLinks> GetEssentialsLinksAsync()
        {
            // Always produces an EssentialsLinks; without loaded Essentials every property of it
            // is null.
            return Task.Factory.StartNew<EssentialsLinks>((() => new EssentialsLinks(this.Configuration?.Essentials)));
        }

        /// <summary>
        /// -1 stands for no usable value: it is returned with no configuration loaded, for a
        /// configured 0, and when reading the value throws, which the empty catch absorbs. A
        /// configured 5 gives 5; 0 gives -1.
        /// </summary>
        public Task<int> GetMaxAttemptsNumberICloudApi()
        {
            return Task.Factory.StartNew<int>((Func<int>)(() =>
            {
                try
                {
                    var nullable = this.Configuration?.Essentials.MaxAttemptsNumberICloudApi;
                    if (!nullable.HasValue)
                        return -1;
                    var valueOrDefault = nullable.GetValueOrDefault();
                    if (valueOrDefault != 0)
                        return valueOrDefault;
                }
                catch
                {
                }
                return -1;
            }));
        }

        /// <summary>
        /// Same rules as GetMaxAttemptsNumberICloudApi, for a timeout in milliseconds: a configured
        /// 30000 gives 30000, while 0 or a missing value gives -1.
        /// </summary>
        public Task<int> GetMaxTimeoutICloudApiInMs()
        {
            return Task.Factory.StartNew<int>((Func<int>)(() =>
            {
                try
                {
                    var nullable = this.Configuration?.Essentials.MaxTimeoutICloudApiInMs;
                    if (!nullable.HasValue)
                        return -1;
                    var valueOrDefault = nullable.GetValueOrDefault();
                    if (valueOrDefault != 0)
                        return valueOrDefault;
                }
                catch
                {
                }
                return -1;
            }));
        }
    }
}
