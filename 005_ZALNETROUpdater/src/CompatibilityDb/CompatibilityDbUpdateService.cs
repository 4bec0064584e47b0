/*
 * Fetches a JSON version description for the device compatibility database and starts an
 * asynchronous download of the database file. CheckForCompatibilityUpdatedVersion reads the
 * address from configuration and returns the parsed version info, rethrowing network errors and
 * returning null on bad JSON. DownloadCompatibilityDb writes the file into the assembly's
 * directory under a fixed temporary name. When that transfer ends, DownloadFileCompleted disposes
 * the client and raises CompatibilityDbSuccessfullyDownloaded with the file's location, or only
 * logs the error. Callers must subscribe to the event before calling DownloadCompatibilityDb, or
 * they will not learn that the file arrived.
 */
using System;
using System.Net;
using System.Net.Cache;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Text;
using ZALNETRO.XMLConfigurator;
using Newtonsoft.Json;
using Ninject.Extensions.Logging;

namespace ZALNETRO.Updater.CompatibilityDb
{
    public class CompatibilityDbUpdateService : ICompatibilityDbUpdateService
    {
        /// <summary>
        /// Every download writes to this same name, so a later download overwrites an earlier one,
        /// and the event reports this name.
        /// </summary>
        private const string TmpDownloadedCompatibilityDb = "devices-compatibility-tmp.db";
        private readonly ILogger _logger;
        protected readonly IConfigurationProvider ConfigurationProvider;

        /// <summary>
        /// Read from configuration on every check, so a changed setting applies to the next call;
        /// derived classes can override the address.
        /// </summary>
        protected virtual string VersionUrl
        {
            get { return ConfigurationProvider.Configuration.Essentials.CompatibilityDbUpdatePath; }
        }

        public event EventHandler<CompatibilityDbSuccessfullyDownloadedEventArgs> CompatibilityDbSuccessfullyDownloaded;

        private string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI with escaped characters; unescaping turns sequences such
                // as %20 back into spaces before the directory is taken.
                var uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
            }
        }

        public CompatibilityDbUpdateService(ILogger logger, IConfigurationProvider configurationProvider)
        {
            _logger = logger;
            ConfigurationProvider = configurationProvider;
        }

        public CompatibilityDbVersionInfo CheckForCompatibilityUpdatedVersion()
        {
            CompatibilityDbVersionInfo result = null;

            using (var wc = new WebClient())
            {
                // The cache policy and the header together ask caches and proxies for a fresh copy
                // of the version file.
                wc.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                wc.Headers.Add("Cache-Control", "no-cache");
                wc.Encoding = Encoding.UTF8;

                try
                {
                    var jsonStream = wc.DownloadString(VersionUrl).Trim();
                    result = JsonConvert.DeserializeObject<CompatibilityDbVersionInfo>(jsonStream);
                    // The trimmed raw text is kept on the result, so callers still have the exact
                    // JSON that was received.
                    if (result != null)
                        result.JsonStream = jsonStream;
                }
                catch (WebException e)
                {
                    _logger.ErrorException("CheckForCompatibilityUpdatedVersion failed to load json file.", e);
                    // Network failures are logged and then passed on to the caller.
                    throw;
                }
                catch (JsonException e)
                {
                    // Malformed JSON is only logged, so the method returns null and callers must
                    // handle null as well as exceptions.
                    _logger.ErrorException("CheckForCompatibilityUpdatedVersion failed to deserialize json file.", e);
                }
            }

            return result;
        }

        public void DownloadCompatibilityDb(Uri compatibilityDbFileUrl)
        {
            // Disposed in DownloadFileCompleted, once the asynchronous download has ended.
            var wc = new WebClient();
            {
                wc.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                wc.Headers.Add("Cache-Control", "no-cache");
                wc.Encoding = Encoding.UTF8;
                try
                {
                    wc.DownloadFileCompleted += DownloadFileCompleted;
                    // Returns at once; failures during the transfer arrive as e.Error in
                    // DownloadFileCompleted, not in the catch below.
                    wc.DownloadFileAsync(compatibilityDbFileUrl, Path.Combine(AssemblyDirectory, TmpDownloadedCompatibilityDb));
                }
                catch (WebException e)
                {
                    _logger.ErrorException("CheckForCompatibilityUpdatedVersion failed to download compatibility db file", e);
                    throw;
                }
            }
        }

        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // On failure nothing is raised, so subscribers are never told that a download failed.
            if (e.Error != null)
            {
                _logger.ErrorException((e.Error.InnerException ?? e.Error).Message, e.Error);
            }
            else
            {
                // The local copy keeps the handler from turning null if the last subscriber
                // detaches between the check and the call.
                var handler = CompatibilityDbSuccessfullyDownloaded;
                if (handler != null)
                    handler(this, new CompatibilityDbSuccessfullyDownloadedEventArgs(AssemblyDirectory, TmpDownloadedCompatibilityDb));
            }
        }
    }
}
