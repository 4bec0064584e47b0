// Stands in for the licence server (its edd_action API, not rebuilt): an HttpListener on this machine that refuses every key.
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace LicenseServer
{
    public sealed class RefusingLicenseServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>The edd_action of each request answered, in order.</summary>
        public ConcurrentQueue<string> Actions { get; } = new ConcurrentQueue<string>();

        /// <param name="prefix">Base URL to listen on, e.g. http://localhost:8765/</param>
        public RefusingLicenseServer(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            Task.Run(ServeAsync);
        }

        /// <summary>Listens on App.config's LicenseServerUrl (the apps' value) until a key is pressed.</summary>
        public static void Main()
        {
            var url = ConfigurationManager.AppSettings["LicenseServerUrl"];
            using (new RefusingLicenseServer(url))
            {
                Console.WriteLine("Refusing every licence request at " + url + ". Press a key to stop.");
                Console.ReadKey(true);
            }
        }

        /// <summary>HTTP 200 JSON refusal for each edd_action.</summary>
        private static string Answer(string eddAction)
        {
            switch (eddAction)
            {
                case "activate_license": return "{\"success\":false,\"license\":\"invalid\",\"error\":\"invalid\"}";
                case "device_check": return "{\"registered\":0,\"max_devices\":0,\"registered_devices\":0}";
                case "device_register": return "{\"registration\":\"invalid\"}";
                default: return "{\"license\":\"invalid\"}";
            }
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                var action = context.Request.QueryString["edd_action"];
                Actions.Enqueue(action);
                var body = Encoding.UTF8.GetBytes(Answer(action));
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
