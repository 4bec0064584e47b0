/*
 * Wraps BouncyCastle AES primitives for byte arrays: key unwrapping, CFB and CBC decryption, and
 * CBC encryption. Both decryptors pad the input with zeros to whole 16-byte blocks, use an
 * all-zero IV unless a CBC IV is given, and trim the result back to the input length, while
 * encryption keeps its padding.
 */
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Paddings;

namespace ZALNETRO.Apple.Common.Utils
{
    public static class AesHelper
    {
        /// <summary>
        /// Unwraps a key with the AES key-wrap engine, so the result is 8 bytes shorter than data;
        /// a CryptoException from the engine, as on a failed integrity check, turns into a null
        /// return.
        /// </summary>
        public static byte[] AesUnwrap(byte[] key, byte[] data)
        {
            try
            {
                var cipher = new AesWrapEngine();
                cipher.Init(false, new KeyParameter(key));

                return cipher.Unwrap(data, 0, data.Length);
            }
            catch (CryptoException)
            {
                return null;
            }
        }

        public static byte[] AesDecryptCfb(byte[] data, byte[] key)
        {
            // datalen needs to be a multiple of 16
            int dataLen = (data.Length / 16);
            // Example: 20 bytes are one full block plus a remainder, so dataLen becomes 2 blocks,
            // 32 bytes, and 12 zero bytes are appended.
            if (data.Length % 16 > 0) dataLen++;
            dataLen *= 16;

            // modify inDatalen
            byte[] inData = new byte[dataLen];
            Array.Copy(data, 0, inData, 0, data.Length);

            // setup cipher parameters with key and IV
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(
            	new CfbBlockCipher(new AesFastEngine(), 128), new ZeroBytePadding()
            );

            // Initialise an AES CFB Cipher
            ParametersWithIV param = new ParametersWithIV(new KeyParameter(key), new byte[16]);
            cipher.Init(false, param);

            // Decrypt
            byte[] outData = new byte[cipher.GetOutputSize(dataLen)];
            int len1 = cipher.ProcessBytes(inData, 0, dataLen, outData, 0);
            // DoFinal drops trailing zero bytes of the last block as padding, but outData starts
            // zeroed, so copying data.Length bytes below still returns those positions as zeros.
            cipher.DoFinal(outData, len1);

            // remove added bytes
            byte[] tmp = new byte[data.Length];
            Array.Copy(outData, 0, tmp, 0, tmp.Length);

            return tmp;
        }

        public static byte[] AesDecryptCbc(byte[] data, byte[] key, byte[] iv=null)
        {			
			int dataLen = (data.Length/16);
			if(data.Length % 16 >0) dataLen++;
			dataLen*=16;
					
			byte[] inData = new byte[dataLen];
            Array.Copy(data, 0, inData, 0, data.Length);
            //
			// setup cipher parameters with key and IV
			//
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(
				new CbcBlockCipher(new AesEngine()), new ZeroBytePadding());
			// Without an iv argument an all-zero 16-byte IV is used.
			ParametersWithIV param = new ParametersWithIV (new KeyParameter (key), iv??new byte[16]);
			cipher.Init (false, param);
			//
			// decrypt.
			//
			byte[] outData = new byte[cipher.GetOutputSize(dataLen)];
			int len1 = cipher.ProcessBytes(inData, 0, dataLen, outData, 0);
			cipher.DoFinal(outData, len1);
			//
			// remove added bytes
			//
			byte[] tmp = new byte[data.Length];

            Array.Copy(outData, 0, tmp, 0, tmp.Length);
			
			return tmp;
        }

        /// <summary>
        /// PKCS7-padded, zero IV; the output keeps the padding block.
        /// </summary>
        public static byte[] AesEncryptCbc(byte[] data, byte[] key)
        {
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(
				new CbcBlockCipher(new AesEngine()));
			//
			// setup cipher parameters with key.
			//
			KeyParameter keyParam = new KeyParameter (key);
            
			cipher.Init(true, keyParam);
			//
			// encrypt.
			//
			byte[] outData = new byte[cipher.GetOutputSize (data.Length)];
			int len1 = cipher.ProcessBytes(data, 0, data.Length, outData, 0);
			// For 20 bytes of data DoFinal adds 12 PKCS7 bytes, giving 32; for 16 bytes it adds a
			// whole block, also giving 32.
			len1 += cipher.DoFinal(outData, len1);

			byte[] tmp = new byte[len1];

			Array.Copy(outData, 0, tmp, 0, tmp.Length);
			
			return tmp;
        }
    }
}
