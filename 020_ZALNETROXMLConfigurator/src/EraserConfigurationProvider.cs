/*
 * Loads the Eraser tool's XML configuration. It downloads config.xml from the address in the
 * application settings into the user folder and deserializes it into Configuration. It then
 * downloads the iOS signatures, query and release notes files named in its essentials section.
 * Init must run before LoadConfiguration, and the link getters read the shared Configuration
 * property that the load fills. LoadConfigurationAsync runs the load on a pool thread and raises
 * ConfigLoaded when it returns normally, while most other interface members return empty or zero
 * results or throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ZALNETRO.Infrastructure.Exceptions;
using ZALNETRO.XMLConfigurator.Models;
using Ninject.Extensions.Logging;
using Ninject.Infrastructure.Language;

namespace ZALNETRO.XMLConfigurator
{
    /// <summary>
    /// The provider is used to load configuration from .xml files.
    /// </summary>
    public class EraserConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// Culture used for the second download attempt when the first one fails.
        /// </summary>
        private static readonly CultureInfo DefaultCulture = new CultureInfo("en-US");
        private readonly ILogger _logger;
        /// <summary>
        /// Set by Init and used as the target folder for every downloaded file, so
        /// LoadConfiguration throws NullReferenceException if Init was not called first.
        /// </summary>
        private DirectoryInfo _userFolder;
        public event EventHandler ConfigLoaded;

        /// <summary>
        /// Stays null until a config file deserializes, and keeps its earlier value when
        /// deserialization throws.
        /// </summary>
        public Configuration Configuration { get; private set; }

        /// <summary>
        /// Set only when the signatures download succeeds or a sigios.xml from an earlier run
        /// already exists.
        /// </summary>
        public FileInfo IosSignatures { get; private set; }

        public FileInfo AndroidSignatures
        {
            // Both accessors throw, so reading or writing this property always fails.
            get => throw new NotImplementedException("Not implemented for Eraser tool");
            set => throw new NotImplementedException("Not implemented for Eraser tool");
        }

        public FileInfo QueryFile { get; private set; }

        public FileInfo ReleaseNotesFile { get; private set; }

        public FileInfo EmergencyReleaseNotesFile
        {
            get => throw new NotImplementedException("Not implemented for Eraser tool");
            set => throw new NotImplementedException("Not implemented for Eraser tool");
        }

        public EraserConfigurationProvider(ILogger logger)
        {
            _logger = logger;
        }

        public void Init(DirectoryInfo userFolder)
        {
            _userFolder = userFolder;
        }

        public void LoadConfiguration(CultureInfo ci)
        {
            _logger.Info("Loading config for {0}", ci.Name);
            var configUrl = this.GetConfigUrl(ci);
            var configFile = new FileInfo(Path.Combine(_userFolder.FullName, "config.xml"));
            var serializer = new XmlSerializer(typeof(Configuration));

            // A failed download leaves any earlier config.xml untouched, since the file is written
            // only after the content arrives.
            var downloadSucceed = this.Download(configUrl, configFile);
            if (!downloadSucceed)
            {
                // fall back to US config
                var defaultConfigUrl = this.GetConfigUrl(DefaultCulture);
                downloadSucceed = this.Download(defaultConfigUrl, configFile);
            }

            try
            {
                // Whatever copy exists is read, so a config from an earlier run is still used when
                // both downloads fail.
                if (configFile.Exists)
                {
                    using (var reader = File.OpenText(configFile.FullName))
                    {
                        // The as cast yields null for an unexpected result type, and the null
                        // checks below then skip all three extra downloads.
                        this.Configuration = serializer.Deserialize(reader) as Configuration;
                        this._logger.Info("Config deserialized, Configuration != null : {0}", this.Configuration != null);
                    }

                    // Each dependent file is kept if it downloads now or a copy already exists;
                    // otherwise the property keeps its previous value.
                    if (!string.IsNullOrEmpty(this.Configuration?.Essentials?.IosSignaturesPath))
                    {
                        var iosUrl = new Uri(this.Configuration.Essentials.IosSignaturesPath);
                        var iosFile = new FileInfo(Path.Combine(_userFolder.FullName, "sigios.xml"));
                        if (this.Download(iosUrl, iosFile) || iosFile.Exists)
                        {
                            this.IosSignatures = iosFile;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.Configuration?.Essentials?.QueryFile))
                    {
                        var queryUrl = new Uri(this.Configuration.Essentials.QueryFile);
                        var queryFile = new FileInfo(Path.Combine(_userFolder.FullName, "query.xml"));
                        if (this.Download(queryUrl, queryFile) || queryFile.Exists)
                        {
                            this.QueryFile = queryFile;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.Configuration?.Essentials?.ReleaseNotesFile))
                    {
                        // The notes are fetched as UTF-8 text but written to disk in ISO-8859-1.
                        var encoding = Encoding.GetEncoding("ISO-8859-1");
                        var notesUrl = new Uri(this.Configuration.Essentials.ReleaseNotesFile);
                        var notesFile = new FileInfo(Path.Combine(_userFolder.FullName, "releaseNotes.rtf"));
                        if (this.DownloadToFile(notesUrl, notesFile, encoding) || notesFile.Exists)
                        {
                            this.ReleaseNotesFile = notesFile;
                        }
                    }
                }
            }
            catch (IOException ioex)
            {
                this._logger.ErrorException("LoadConfiguration failed to read config file.", ioex);
            }
            catch (InvalidOperationException ioex)
            {
                // XmlSerializer reports malformed XML as InvalidOperationException, so a bad file
                // is logged and the load continues.
                this._logger.ErrorException("LoadConfiguration failed to deserialize config file.", ioex);
            }

            if (!downloadSucceed)
            {
                // Thrown after reading, so Configuration may already hold a cached config when the
                // caller catches this.
                throw new NoInternetException("Cannot load the latest config file, cannot find any valid internet connection.");
            }
        }

        private bool Download(Uri url, FileInfo file)
        {
            // Writes the downloaded text as UTF-8.
            return this.DownloadToFile(url, file, Encoding.UTF8);
        }

        private bool DownloadToFile(Uri url, FileInfo file, Encoding encoding)
        {
            var downloadSucceed = false;

            using (var client = new WebClient())
            {
                // Disabling the cache and sending no-cache makes each call fetch a fresh copy
                // instead of a stored response.
                client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                client.Headers.Add("Cache-Control", "no-cache");
                client.Encoding = Encoding.UTF8;

                // This is a process-wide setting, so it applies to every later connection made
                // through ServicePointManager in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                try
                {
                    var content = client.DownloadString(url);
                    this._logger.Info("Config downloaded.");

                    File.WriteAllText(file.FullName, content, encoding);
                    this._logger.Info("Config saved to {0} file.", file.FullName);
                }
                catch (WebException wex)
                {
                    var message = string.Format("LoadConfiguration failed to load config file from {0}.", url);
                    this._logger.ErrorException(message, wex);
                    // The flag is set only here and the method returns its negation, so a false
                    // result means a WebException was caught.
                    downloadSucceed = true;
                }
                catch (IOException ioex)
                {
                    this._logger.ErrorException("LoadConfiguration failed to write config file.", ioex);
                }
                catch (AuthenticationException aex)
                {
                    var message = string.Format("LoadConfiguration failed to download from '{0}' via HTTPS", url);
                    _logger.ErrorException(message, aex);
                }
            }

            return !downloadSucceed;
        }

        private Uri GetConfigUrl(CultureInfo culture)
        {
            // A missing configurl setting makes the Uri constructor throw ArgumentNullException,
            // and a malformed one throws UriFormatException.
            var value = ConfigurationManager.AppSettings["configurl"];
            var url = new Uri(value);
            return url;
        }

        /// <inheritdoc />
        public Task<Models.RecoverySignaturesVersionInfo> GetDefinitionsUpdateDateAsync()
        {
            throw new NotImplementedException("Not implemented for Eraser tool");
        }

        /// <inheritdoc />
        public Task<string> GetAuthentificationTokenId()
        {
            // No token is supplied; callers receive an empty string.
            return Task.FromResult(string.Empty);
        }

        /// <inheritdoc />
        public Task LoadConfigurationAsync(CultureInfo ci)
        {
            return Task.Factory.StartNew(() =>
            {
                this.LoadConfiguration(ci);
                // Raised on the pool thread and only when LoadConfiguration returns; a
                // NoInternetException skips it and faults the returned task.
                ConfigLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <inheritdoc />
        public Task<IEnumerable<HomeLink>> GetHomeLinksAsync()
        {
            // currently we don't have any links on home page in Eraser 1.0
            HomeLink[] links = { };
            // Always completes immediately with an empty sequence.
            return Task.FromResult(links.ToEnumerable());
        }

        private IEnumerable<SupportLink> GetAllSupportLinks()
        {
            // Returns null when no config (or no support_tab element) is loaded.
            return this.Configuration?.SupportTab?.Links?.Select(l => new SupportLink(l));
        }

        /// <inheritdoc />
        public Task<IEnumerable<SupportLink>> GetSupportLinksAsync()
        {
            // The task result is null when no support links were loaded; Select is lazy, so
            // SupportLink objects are built only when the caller enumerates.
            return Task.Factory.StartNew(this.GetAllSupportLinks);
        }

        /// <inheritdoc />
        public Task<IEnumerable<SupportFaq>> GetSupportFaqsAsync()
        {
            SupportFaq[] links = { };
            // Always completes with an empty sequence, whatever the support_tab faq holds.
            return Task.FromResult(links.ToEnumerable());
        }

        /// <inheritdoc />
        public Task<IEnumerable<StoreLink>> GetStoreLinksAsync()
        {
            StoreLink[] links = { };
            // Store links and purchase options in Configuration are not read; both methods return
            // empty sequences.
            return Task.FromResult(links.ToEnumerable());
        }

        /// <inheritdoc />
        public Task<IEnumerable<StorePurchaseOption>> GetStorePurchaseOptionsAsync()
        {
            StorePurchaseOption[] links = { };
            return Task.FromResult(links.ToEnumerable());
        }

        /// <inheritdoc />
        public Task<IEnumerable<SettingLink>> GetSettingLinksAsync()
        {
            SettingLink[] links = { };
            // Always completes with an empty sequence, whatever the settings_tab holds.
            return Task.FromResult(links.ToEnumerable());
        }

        /// <inheritdoc />
        public Task<EssentialsLinks> GetEssentialsLinksAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Essentials is null when no config has loaded, and is passed on as is.
                var en = new EssentialsLinks(this.Configuration?.Essentials);
                return en;
            });
        }

        /// <inheritdoc />
        public Task<int> GetMaxAttemptsNumberICloudApi()
        {
            // Zero is returned regardless of MaxAttemptsNumberICloudApi in the loaded essentials.
            return Task.FromResult(0);
        }

        /// <inheritdoc />
        public Task<int> GetMaxTimeoutICloudApiInMs()
        {
            // Zero is returned regardless of MaxTimeoutICloudApiInMs in the loaded essentials.
            return Task.FromResult(0);
        }
    }
}
