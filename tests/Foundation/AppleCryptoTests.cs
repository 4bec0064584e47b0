using System;
using System.Linq;
using System.Text;
using Xunit;
using ZALNETRO.Apple.Crypto.Utils.Crypto;

namespace Tests.Foundation
{
    public class AppleCryptoTests
    {
        static byte[] Hex(string s) => Enumerable.Range(0, s.Length / 2).Select(i => Convert.ToByte(s.Substring(i * 2, 2), 16)).ToArray();

        // GCM spec (McGrew/Viega) test case 3: AES-128, 96-bit IV, no AAD; ciphertext followed by the tag.
        const string GcmKey = "feffe9928665731c6d6a8f9467308308", GcmIv = "cafebabefacedbaddecaf888";
        const string GcmPlain = "d9313225f88406e5a55909c5aff5269a86a7a9531534f7da2e4c303d8a318a721c3c0c95956809532fcf0e2449a6b525b16aedf5aa0de657ba637b391aafd255";
        const string GcmCipherTag = "42831ec2217774244b7221b784d0d49ce3aa212f2c02a4e035c17e2329aca12e21d514b25466931c7d8f6a5aac84aa051ba30b396a0aac973d58e091473f5985"
                                    + "4d5c2af327cd64a62cf35abd2ba6fab4";

        [Fact]
        public void GcmDecryptsKnownVector()
        {
            Assert.Equal(Hex(GcmPlain), AESGCM.Decrypt(Hex(GcmKey), Hex(GcmIv), Hex(GcmCipherTag)));
        }

        [Fact]
        public void GcmRejectsAlteredTag()
        {
            var data = Hex(GcmCipherTag);
            data[data.Length - 1] ^= 1;
            Assert.ThrowsAny<Exception>(() => AESGCM.Decrypt(Hex(GcmKey), Hex(GcmIv), data));
        }

        // RFC 3602 case 1 ("Single block msg"), followed by the PKCS7 padding block it encrypts to.
        const string CbcKey = "06a9214036b8a15b512e03d534120006", CbcIv = "3dafba429d9eb430b422da802c9fac41";
        const string CbcCipher = "e353779c1079aeb82708942dbe77181a" + "b97c825e1c785146542d396941bce55d";

        [Fact]
        public void CbcDecryptsKnownVectorAndStripsPadding()
        {
            Assert.Equal("Single block msg", Encoding.ASCII.GetString(AESCBC.Decrypt(Hex(CbcKey), Hex(CbcIv), Hex(CbcCipher))));
        }

        [Fact]
        public void CbcRejectsBadPadding()
        {
            // Without the padding block the last plain byte is 'g', not valid PKCS7.
            Assert.Throws<ArgumentException>(() => AESCBC.Decrypt(Hex(CbcKey), Hex(CbcIv), Hex(CbcCipher.Substring(0, 32))));
        }
    }
}
