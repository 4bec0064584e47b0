using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZALNETRO.Utils
{
    /// <summary>
    /// A class to handle the unique user machine ID generation and retrival.
    /// This class avoids the use of any external management DLL's or WMI objects. <para></para>
    /// The sequence is. <para></para>
    /// 1. Get a new Guid.
    /// 2. Generate a unique number by creating a random string, then XORing the GUID object with the 
    /// random string employing a unique random string generator(!£$%^^ &*,.<>/{ }).  
    /// 3. Finally SHA256 hash the result.
    /// </summary>
    public static class SoftwareUniqueIDUtils
    {
        //_uid is the in-memory cache
        private static string _uid;
        private static Random _random = new Random();

        /// <summary>
        /// Returns the UID stored in the registry.
        /// The _uid cache will be populated if the value exists.
        /// Otherwise it will be generated.
        /// </summary>
        /// <returns></returns>
        public static string GetUID()
        {
            // Caches for the process lifetime, so later calls skip the registry.
            if (string.IsNullOrEmpty(_uid))
            {
                // GenerateUniqueId runs only when no UID value could be read.
                _uid = RegistryUtils.GetKeyValueFromRegistry(@"SOFTWARE\Enigma Recovery\ER01", "UID")?.ToString() ?? GenerateUniqueId();
            }

            return _uid;
        }

        /// <summary>
        /// Generate a unique ID from the combination of a GUID and a random string
        /// by XORing them together and hashing the result.
        /// </summary>
        /// <returns>The hashed value of the XORed GUID and a radom string of the same length</returns>
        private static string GenerateUniqueId()
        {
            string guid_string = Guid.NewGuid().ToString();

            try
            {
                var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Enigma Recovery\ER01", true);
                if (key != null)
                {
                    // Checks again with write access, so an existing UID is returned and never
                    // overwritten.
                    object output = key.GetValue("UID");
                    if (output != null)
                    {
                        return output.ToString();
                    }
                }

                // CreateSubKey opens the key if it already exists.
                var newSubKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Enigma Recovery\ER01");
                if (newSubKey != null)
                {
                    try
                    {
                        // The key length matches the GUID text, 36 characters, so the XOR never
                        // wraps.
                        string random_string = RandomString(guid_string.Length);
                        string XORstring = XORencrypt(guid_string, random_string);
                        var sha = SHA256.Create();
                        // A 32-byte digest gives a 64-character lowercase hex string below.
                        byte[] hashedBytes = sha.ComputeHash(Encoding.UTF8.GetBytes(XORstring));
                        var toReturn = new StringBuilder();
                        foreach (var b in hashedBytes)
                            toReturn.Append(b.ToString("x2"));

                        guid_string = toReturn.ToString();
                    }
                    catch (Exception)
                    {
                        //if any attempt to hash or XOR goes wrong, just continue
                        //and return the untouched GUID
                    }

                    // If hashing failed, the plain 36-character GUID text is stored instead.
                    newSubKey.SetValue("UID", guid_string);
                    newSubKey.Close();
                }
            }
            catch
            {
                //registry errors are ignored and the GUID is returned
            }

            // After a registry error this GUID is never stored, so another process will produce a
            // different one.
            return guid_string;
        }

        /// <summary>
        /// Gets the MachineGuid value from HKLM.
        /// Falls back to the UID when the value cannot be read.
        /// </summary>
        /// <returns>The machine GUID as stored in the registry</returns>
        public static string GetMachineDistinctID()
        {
            try
            {
                // Uses the registry view that matches the program's bitness.
                var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, SysUtil.ProgramBits == SysUtil.SoftwareArchitecture.x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
                if (key != null && key.GetValue("MachineGuid") != null)
                    return key.GetValue("MachineGuid").ToString();
            }
            catch { }
            // Also reached when the value is absent or the read throws.
            return GetUID();
        }

        /// <summary>
        /// Generate a random character string of inputted length.
        /// This is used to overwhelm the UID generation GUID string.
        /// </summary>
        /// <param name="length">The length of the random string to generate</param>
        private static string RandomString(int length)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789!£$%^^ &*,.<>/{ }ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // The upper bound of Next is exclusive, so the index stays inside chars.
                char character = chars[_random.Next(0, chars.Length)];
                stringBuilder.Append(character);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// XOR encrypt a string utilising a key.
        /// </summary>
        /// <param name="text">string to XOR encrypt with key</param>
        /// <param name="key">key to use in the encryption</param>
        /// <returns>XOR encrypted string</returns>
        public static string XORencrypt(string text, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] bout = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                // The key index wraps with i % key.Length, and the cast keeps only the low 8 bits.
                bout[i] = (byte)(data[i] ^ key[i % key.Length]);
            }
            // Base64 of 36 bytes gives 48 characters.
            string outString = Convert.ToBase64String(bout);
            return outString;
        }
    }
}
