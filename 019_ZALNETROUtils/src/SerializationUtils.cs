using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// protobuf-net serialization of item lists.
    /// </summary>
    public static class SerializationUtils
    {
        public static byte[] Serialize<T>(List<T> items)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, items);
                // ToArray copies the bytes, so the result stays valid after the stream is
                // disposed.
                return stream.ToArray();
            }
        }

        public static List<T> Deserialize<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                // The null fallback means callers always get a list back.
                return Serializer.Deserialize<List<T>>(stream) ?? new List<T>();
            }
        }
    }
}
