/*
 * Encrypts and decrypts text or bytes with TripleDES in ECB mode and PKCS7 padding, carrying
 * ciphertext as Base64. The key comes from one fixed constant: either its MD5 hash, when
 * useHashing is true, or its raw UTF-8 bytes. The key is rebuilt the same way on each call, and no
 * state is kept between calls. A value therefore decrypts only when both sides pass the same
 * useHashing flag.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALNETRO.Utils
{
    public class CryptorEngine
    {
        /// <summary>
        /// Shared key material for every call. Its text and length decide the key when hashing is
        /// off.
        /// </summary>
        private const string PublicKey = "LICENSE_FILE_KEY_PLACEHOLDER";

        /// <summary>
        /// Encrypt some text and return it as a Base64 string.
        /// </summary>
        public static string Encrypt(string toEncrypt, bool useHashing = true)
        {
            // A null string is encrypted as if it were empty. The UTF-8 bytes then go through the
            // byte overload.
            return Encrypt(Encoding.UTF8.GetBytes(toEncrypt == null ? "" : toEncrypt), useHashing);
        }

        /// <summary>
        /// Encrypt some bytes and return them as a Base64 string.
        /// </summary>
        public static string Encrypt(byte[] toEncryptArray, bool useHashing = true)
        {
            var keyArray = new byte[] { };

            var key = PublicKey;

            // The MD5 digest is 16 bytes, which TripleDES accepts as a two-part key. Without
            // hashing, the constant's UTF-8 byte length must itself be 16 or 24, or setting Key
            // throws.
            if (useHashing)
            {
                var hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
            {
                keyArray = Encoding.UTF8.GetBytes(key);
            }

            var tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var cTransform = tdes.CreateEncryptor();
            // PKCS7 always adds 1 to 8 bytes, so the output grows to the next multiple of 8 above
            // the input. For example, 10 bytes become 16 bytes, which is 24 Base64 characters, and
            // 8 bytes become 16 bytes.
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return
                Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// DeCrypt some text and return string.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing = true)
        {
            return Encoding.UTF8.GetString(DecryptToByteArray(cipherString, useHashing));
        }

        /// <summary>
        /// Same result as Decrypt, under another name.
        /// </summary>
        public static string DecryptToString(string cipherString, bool useHashing = true)
        {
            return Decrypt(cipherString, useHashing);
        }

        /// <summary>
        /// DeCrypt some text and return the plain bytes.
        /// </summary>
        public static byte[] DecryptToByteArray(string cipherString, bool useHashing = true)
        {
            // Null input is treated as empty text.
            cipherString = cipherString == null ? "" : cipherString;
            var keyArray = new byte[] { };
            // Text that is not valid Base64 throws a FormatException here, before any key work.
            var toEncryptArray = Convert.FromBase64String(cipherString);

            var key = PublicKey;

            if (useHashing)
            {
                var hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
            {
                keyArray = Encoding.UTF8.GetBytes(key);
            }

            var tdes = new TripleDESCryptoServiceProvider
            {
                Key = keyArray,
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            var cTransform = tdes.CreateDecryptor();
            // A wrong key or a wrong useHashing flag usually fails the padding check and throws a
            // CryptographicException.
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return resultArray;
        }
    }
}
