/*
 * Downloads the iTunes XML configuration from the URL in the ItunesConfigurl app setting, saves it
 * as iTunesConfiguration.xml in the folder given to Init, and deserializes it into
 * ITunesConfiguration. Init must run before LoadItunesConfigurationAsync, which does the work on
 * the thread pool. Download, read and parse failures are logged and absorbed, so
 * ITunesConfiguration keeps its previous value, null if no load has succeeded. Unlike the main
 * configuration, a failed download does not fall back to a saved copy.
 */
using System;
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
using Ninject.Extensions.Logging;

namespace ZALNETRO.XMLConfigurator.iTunes
{
    public class ItunesConfigurationProvider : IItunesConfigurationProvider
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Set by Init; LoadItunesConfiguration needs it to build the file path.
        /// </summary>
        private DirectoryInfo _userFolder;

        public iTunesConfiguration ITunesConfiguration
        {
            get;
            private set;
        }

        public ItunesConfigurationProvider(ILogger logger)
        {
            _logger = logger;
        }

        public void Init(DirectoryInfo userFolder)
        {
            _userFolder = userFolder;
        }

        /// <summary>
        /// One fixed URL with no culture part; a missing setting makes the Uri constructor throw
        /// ArgumentNullException, which faults the load task.
        /// </summary>
        private Uri GetConfigUrl()
        {
            return new Uri(System.Configuration.ConfigurationManager.AppSettings["ItunesConfigurl"]);
        }

        private void LoadItunesConfiguration()
        {
            _logger.Info("Loading itunes config");
            Uri url = this.GetConfigUrl();
            FileInfo file = new FileInfo(Path.Combine(_userFolder.FullName, "iTunesConfiguration.xml"));
            XmlSerializer xmlserializer = new XmlSerializer(typeof(iTunesConfiguration));
            // The file is read only after a successful download, so an iTunesConfiguration.xml
            // left from an earlier run is ignored when the server cannot be reached.
            bool flag = this.DownloadToFile(url, file);
            if (!flag)
            {
                _logger.Error("It was impossible to download the itunes xml configuration");
            }
            else
            {
                try
                {
                    // Deserialize throws InvalidOperationException for malformed XML or a root
                    // element other than iTunes, caught below.
                    if (file.Exists)
                    {
                        using (StreamReader sr = File.OpenText(file.FullName))
                        {
                            ITunesConfiguration = (xmlserializer.Deserialize(sr) as iTunesConfiguration);
                            _logger.Info("iTunes xml config successfully deserialized");
                        }
                    }
                }
                catch (IOException exception)
                {
                    _logger.ErrorException("LoadConfiguration failed to read config file.", exception);
                }
                catch (InvalidOperationException exception2)
                {
                    _logger.ErrorException("LoadConfiguration failed to deserialize config file.", exception2);
                }
            }
        }

        /// <summary>
        /// Same download steps as ConfigurationProvider.DownloadToFile, always writing UTF-8; false
        /// only when a WebException was caught.
        /// </summary>
        private bool DownloadToFile(Uri url, FileInfo file)
        {
            bool flag = false;
            using (WebClient webClient = new WebClient())
            {
                webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                webClient.Headers.Add("Cache-Control", "no-cache");
                webClient.Encoding = Encoding.UTF8;
                // Sets process-wide ServicePointManager state, shared with ConfigurationProvider's
                // downloads: TLS 1.2 only, and certificates accepted only without SSL policy
                // errors.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                };
                try
                {
                    string value = webClient.DownloadString(url);
                    _logger.Info("Itunes Config downloaded.");
                    File.WriteAllText(file.FullName, value, Encoding.UTF8);
                    _logger.Info("Itunes Config saved to {0} file.", file.FullName);
                }
                catch (WebException exception)
                {
                    _logger.ErrorException(string.Format("LoadConfiguration failed to load config file from {0}.", url), exception);
                    flag = true;
                }
                catch (IOException exception2)
                {
                    _logger.ErrorException("LoadConfiguration failed to write config file.", exception2);
                }
                catch (AuthenticationException exception3)
                {
                    _logger.ErrorException(string.Format("LoadConfiguration failed to download from '{0}' via HTTPS", url), exception3);
                }
            }
            return !flag;
        }

        /// <summary>
        /// No event is raised on completion; callers await the task and then read
        /// ITunesConfiguration.
        /// </summary>
        public Task LoadItunesConfigurationAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                this.LoadItunesConfiguration();
            });
        }
    }
}
