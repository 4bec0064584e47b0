using System;
using System.Linq;
using Xunit;
using ZALNETRO.Apple.Common.Utils;

namespace Tests.DeviceLayer
{
    public class Curve25519Tests
    {
        static byte[] Hex(string s) => Enumerable.Range(0, s.Length / 2).Select(i => Convert.ToByte(s.Substring(i * 2, 2), 16)).ToArray();

        // RFC 7748 section 5.2, second vector: its u-coordinate has the top bit set, which x25519 ignores.
        [Fact]
        public void MatchesRfc7748Vector()
        {
            var shared = new Curve25519(Hex("4b66e9d4d1b4673c5ad22691957d6af5c11b6421e0ea01d42ca4169e7918ba0d"),
                Hex("e5210f12786811d3f4b7959d0538ae2c31dbe7106fc03c3efc4cd549c715a493")).CalculateShared();
            Assert.Equal(Hex("95cbde9476e8907d7aade45cb4b873f88b595a68799fa152e6f8f7647aac7957"), shared);
        }
    }
}
