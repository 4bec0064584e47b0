using Ninject.Extensions.Logging;

namespace ZALNETRO.WcfClient.Services
{
    /// <summary>
    /// A base of services
    /// </summary>
    public abstract class BaseService
    {
        /// <summary>
        /// The logger
        /// </summary>
        protected readonly ILogger _logger;

        /// <summary>
        /// Initialize instance of service
        /// </summary>
        /// <param name="logger"></param>
        protected BaseService(ILogger logger)
        {
            // Stored as given, with no null check.
            _logger = logger;
        }
    }
}
