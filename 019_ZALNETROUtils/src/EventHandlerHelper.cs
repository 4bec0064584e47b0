using System;
using System.Diagnostics;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// Wraps a handler so an exception it throws is traced instead of reaching the code raising the event.
    /// </summary>
    public static class EventHandlerHelper
    {
        public static EventHandler<T> SafeEventHandler<T>(EventHandler<T> handler) => (s, e) =>
        {
            try { handler(s, e); }
            catch (Exception ex) { Trace.TraceError(ex.ToString()); }
        };

        public static EventHandler SafeEventHandler(EventHandler handler) => (s, e) =>
        {
            try { handler(s, e); }
            catch (Exception ex) { Trace.TraceError(ex.ToString()); }
        };
    }
}
