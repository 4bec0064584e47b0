/*
 * Deserializes a JSON list of query descriptors, each with a subname, a hashname and a query
 * string.
 */
using System.Collections.Generic;

namespace ZALNETRO.RecoveryLibWrapper.Responses
{
    public class QueryDataObject
    {
        public string subname { get; set; }
        public string hashname { get; set; }
        public string query { get; set; }
    }

    public static class QueryData
    {
        /// <summary>
        /// The string goes straight to JsonConvert with Newtonsoft's default settings, not with
        /// JsonConverterSettings.
        /// </summary>
        public static List<QueryDataObject> Deserialize(string stream)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<QueryDataObject>>(stream);
        }
    }
}
