/*
 * Decrypts AES-CBC ciphertext with PKCS7 padding through BouncyCastle and returns just the
 * plaintext bytes. Padding or block-length errors from the library are rethrown as
 * ArgumentException wrapping the original.
 */
using System;
using ZALNETRO.Apple.Crypto.Utils.Extensions;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace ZALNETRO.Apple.Crypto.Utils.Crypto {

	/// <summary>
	/// AES CBC decryption.
	/// </summary>
	public static class AESCBC {

		/// <summary>
		/// CBC decrypt the specified key, iv and data.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="iv">Initial vector.</param>
		/// <param name="data">Data.</param>
		public static byte[] Decrypt(byte[] key, byte[] iv, byte[] data) {
			try {
				ParametersWithIV parameters = new ParametersWithIV(new KeyParameter(key), iv);
				PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()), new Pkcs7Padding());
				cipher.Init(false, parameters);

				// GetOutputSize gives an upper bound that still counts padding, so 32 ciphertext
				// bytes get a 32-byte buffer even if the plaintext is shorter.
				byte[] ciphertext = new byte[cipher.GetOutputSize(data.Length)];
				int len = cipher.ProcessBytes(data, 0, data.Length, ciphertext, 0);
				// DoFinal strips the padding and adds only the bytes it wrote, so len ends as the
				// true plaintext length.
				len += cipher.DoFinal(ciphertext, len);

				// Trims the unused tail of the oversized buffer.
				return ciphertext.Slice(0, len);
			} catch (InvalidCipherTextException ex) {
				throw new ArgumentException("Decrypt failed", ex);
			} catch (DataLengthException ex) {
				throw new ArgumentException("Decrypt failed", ex);
			}
		}
	}
}
