/*
 * Performs one uncached GET and deserializes the response body as JSON into T, absorbing JSON
 * errors instead of throwing them.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Cache;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZALNETRO.DeviceLicenseManagement.Utils
{
    internal class GetEDDResponseUtils
    {
        internal static T GetWebApi<T>(Dictionary<string, string> data, System.Uri webApiUrl)
        {
            var webClient = new WebClient();

            webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
            webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            webClient.Headers.Add("Cache-Control", "no-cache");

            // hack a solution to a ssl error
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Optional extra parameters are joined as key=value pairs, so {a:1, b:2} gives
            // "a=1&b=2" appended after '?'. Values are not URL-encoded, and every caller in the
            // document passes null.
            string arg = "";
            if (data != null)
            {
                foreach (var param in data)
                {
                    if (arg.Length > 0)
                        arg += "&";
                    arg += param.Key + "=" + param.Value;
                }
            }

            // DownloadString throws on network or HTTP errors. The Error handler marks each
            // deserialization error as handled, so bad members keep their defaults.
            return JsonConvert.DeserializeObject<T>(webClient.DownloadString(arg.Length == 0 ? $"{webApiUrl}" : $"{webApiUrl}?{arg}"),
                new JsonSerializerSettings
                {
                    Error = (sender, args) =>
                    {
                        args.ErrorContext.Handled = true;
                    }
                });
        }
    }
}
