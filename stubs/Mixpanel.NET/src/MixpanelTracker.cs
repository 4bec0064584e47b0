// Stands in for the Mixpanel.NET client (not served). The analytics service is not rebuilt: events are kept from being sent.
using System.Collections.Generic;
using Ninject.Extensions.Logging;

namespace Mixpanel.NET
{
    public interface IMixpanelHttp { }
}

namespace Mixpanel.NET.Events
{
    public class TrackerOptions
    {
        public bool UseGet { get; set; }
    }

    public class MixpanelEvent
    {
        public MixpanelEvent(string name) { }
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }

    public class MixpanelTracker
    {
        public MixpanelTracker(string token, string distinctId, ILogger logger, IMixpanelHttp http, TrackerOptions options) { }

        /// <summary>No analytics service here: nothing is sent, so false.</summary>
        public bool Track(MixpanelEvent evt) => false;
    }
}
