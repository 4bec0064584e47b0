using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace ZALNETRO.Apple.Crypto.Utils.Crypto {

	/// <summary>
	/// AES with an Galois Counter decryption mode.
	/// </summary>
	public static class AESGCM {
		// MAC bit length.
		private const int MacSize = 128;

		/// <summary>
		/// Decrypt the specified key, iv and data.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="iv">Initial vector.</param>
		/// <param name="data">Data.</param>
		public static byte[] Decrypt (byte[] key, byte[] iv, byte[] data) {
			try {
				GcmBlockCipher cipher = new GcmBlockCipher (new AesEngine ());
				cipher.Init (false, new AeadParameters (new KeyParameter (key), MacSize, iv));

				// When decrypting, the output size leaves out the 16-byte tag that must end data,
				// so 48 input bytes give 32 plaintext bytes.
				byte[] ciphertext = new byte[cipher.GetOutputSize (data.Length)];
				int len = cipher.ProcessBytes (data, 0, data.Length, ciphertext, 0);
				// Checks the tag, and a mismatch throws and is wrapped below.
				cipher.DoFinal (ciphertext, len);

				return ciphertext;
			} catch (Exception ex) {
				throw new Exception ("Decrypt failed in AESGCM algorithm", ex);
			}
		}
	}
}
