using System.Security.Cryptography;
using System.Text;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// The id a device is known by to the licensing service: a SHA-256 of its UDID, so the raw id is never sent.
    /// </summary>
    public static class EncryptedDeviceUserId
    {
        public static string Generate(string udid)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(udid.ToLowerInvariant()));
                var result = new StringBuilder();
                foreach (var b in hash) result.Append(b.ToString("x2"));
                return result.ToString();
            }
        }
    }
}
