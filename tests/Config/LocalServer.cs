using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Tests.Config
{
    /// <summary>HTTP server on 127.0.0.1 (free port) serving Files by path; other paths answer 404.</summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public readonly ConcurrentDictionary<string, string> Files = new ConcurrentDictionary<string, string>();
        public string Base { get; }

        public LocalServer()
        {
            // Binding to port 0 makes the OS pick a free port. It is released and then reused by
            // the HttpListener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Base = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Base);
            _listener.Start();
            Task.Run(() =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext ctx;
                    // GetContext throws once the listener is closed, which ends this loop.
                    try { ctx = _listener.GetContext(); } catch { return; }
                    // Matched on AbsolutePath only, so keys start with "/" and any query string is
                    // ignored.
                    if (Files.TryGetValue(ctx.Request.Url.AbsolutePath, out var body))
                    {
                        var bytes = Encoding.UTF8.GetBytes(body);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else ctx.Response.StatusCode = 404;
                    // Close sends the response: the body on a hit, or an empty 404.
                    ctx.Response.Close();
                }
            });
        }

        /// <summary>
        /// Closing makes the pending GetContext throw, which stops the background loop.
        /// </summary>
        public void Dispose() => _listener.Close();

        /// <summary>Sets an appSettings value of this process (Mono: the cached configuration; .NET: the shared collection).</summary>
        public static void SetAppSetting(string key, string value)
        {
            // Reflection on non-public fields. When a cached Configuration is found it is changed
            // in place; otherwise the shared AppSettings collection is edited.
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            if (ConfigurationManager.AppSettings != null && system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(system) is System.Configuration.Configuration cfg)
            {
                // Add on a key that already exists would join the old and new values, so the key
                // is removed first.
                cfg.AppSettings.Settings.Remove(key);
                cfg.AppSettings.Settings.Add(key, value);
                return;
            }
            var settings = ConfigurationManager.AppSettings;
            // The loaded collection is read-only, and IsReadOnly is non-public on
            // NameObjectCollectionBase.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings.Set(key, value);
        }
    }
}
