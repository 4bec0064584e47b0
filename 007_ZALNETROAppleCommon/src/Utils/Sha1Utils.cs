/*
 * Produces lowercase hex SHA-1 digests of text: the string is UTF-8 encoded and hashed, and the 20
 * digest bytes become 40 hex characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace ZALNETRO.Apple.Common.Utils
{
    public static class Sha1Utils
    {
        public static string SHA1HashStringForUTF8String(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);

            using (var sha1 = SHA1.Create())
            {
                return HexStringFromBytes(sha1.ComputeHash(bytes));
            }
        }

        public static string HexStringFromBytes(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                // "x2" pads each byte to two lowercase digits, so 0x0A gives "0a" and an empty
                // array gives "".
                var hex = b.ToString("x2");
                sb.Append(hex);
            }
            return sb.ToString();
        }
    }
}
