/*
 * Computes an X25519 shared value from a 32-byte secret and a 32-byte u-coordinate with
 * BouncyCastle big integers. CalculateShared clamps the scalar, turns both little-endian inputs
 * into big-endian numbers, runs the Montgomery ladder in Multiply and converts the projective
 * result back to 32 little-endian bytes. Monty performs one ladder step, with all arithmetic
 * reduced modulo the field prime.
 */
using System;
using Org.BouncyCastle.Math;

namespace ZALNETRO.Apple.Common.Utils
{
    public class Curve25519
    {
        private static readonly BigInteger CurveP = BigInteger.Two.Pow(255).Subtract(BigInteger.ValueOf(19));
        /// <summary>
        /// Curve constant a24 = (486662 - 2) / 4, used by the doubling formula in Monty.
        /// </summary>
        private static readonly BigInteger CurveA = BigInteger.ValueOf(121665);

        private readonly byte[] _secret;
        private readonly byte[] _basepoint;

        public Curve25519(byte[] secret, byte[] basepoint)
        {
            _secret = secret;
            _basepoint = basepoint;
        }

        // x25519
        public byte[] CalculateShared()
        {
            var scalar = new byte[32];
            Array.Copy(_secret, scalar, 32);
            scalar[0] = (byte)(scalar[0] & 248);
            // Clamping clears the low three bits and the top bit and sets bit 254, as X25519
            // requires.
            scalar[31] = (byte)((scalar[31] & 127) | 64);

            byte[] curve25519_priv = new byte[32];
            Array.Copy(scalar, curve25519_priv, 32);
            // BigInteger reads big-endian bytes while X25519 values are little-endian, hence the
            // reversal.
            Array.Reverse(curve25519_priv);

            byte[] baseKey = new byte[32];
            Array.Copy(_basepoint, baseKey, 32);
            // x25519 ignores the top bit of the u-coordinate.
            baseKey[31] &= 127;
            Array.Reverse(baseKey);

            // Both are read as unsigned magnitudes.
            var n = new BigInteger(1, curve25519_priv);
            var q = new BigInteger(1, baseKey);

            CurvePointXZ R = Multiply(n, q);

            BigInteger res_x = R.X;
            // The ladder yields projective X:Z, and multiplying by the inverse of Z gives the
            // affine coordinate.
            BigInteger res_z = R.Z.ModInverse(CurveP);
            // Left-padded to 32 big-endian bytes, then reversed to little-endian.
            byte[] unsigned = res_x.Multiply(res_z).Mod(CurveP).ToByteArrayUnsigned();
            byte[] derived_agreement = new byte[32];
            Array.Copy(unsigned, 0, derived_agreement, 32 - unsigned.Length, unsigned.Length);
            Array.Reverse(derived_agreement);
            return derived_agreement;
        }

        private struct CurvePointXZ
        {
            public BigInteger X { get; set; }
            public BigInteger Z { get; set; }
        }

        private struct X2Z2
        {
            public BigInteger X1 { get; set; }
            public BigInteger Z1 { get; set; }
            public BigInteger X2 { get; set; }
            public BigInteger Z2 { get; set; }
        }

        private static CurvePointXZ Multiply(BigInteger n, BigInteger q)
        {
            var x1 = q;
            var z1 = BigInteger.One;
            var x2 = BigInteger.One;
            var z2 = BigInteger.Zero;
            // Invariant: (x1:z1) is always one multiple of Q above (x2:z2), starting at Q and the
            // point at infinity (1:0), so their difference stays Q and Monty can take q as the
            // difference coordinate.
            for (int i = 255; i >= 0; i--)
            {
                if (n.ShiftRight(i).And(BigInteger.One).IntValue == 1)
                {
                    // Bit 1: the upper point is doubled and the pair summed, moving the lower
                    // point from k to 2k+1 multiples.
                    X2Z2 tmp = Monty(x1, z1, x2, z2, q);
                    x1 = tmp.X1;
                    z1 = tmp.Z1;
                    x2 = tmp.X2;
                    z2 = tmp.Z2;
                }
                else
                {
                    // Bit 0: the arguments swap so the lower point is doubled, moving it from k to
                    // 2k multiples.
                    X2Z2 tmp = Monty(x2, z2, x1, z1, q);
                    x2 = tmp.X1;
                    z2 = tmp.Z1;
                    x1 = tmp.X2;
                    z1 = tmp.Z2;
                }
            }

            return new CurvePointXZ { X = x2, Z = z2 };
        }

        private static X2Z2 Monty(BigInteger x1, BigInteger z1, BigInteger x2, BigInteger z2, BigInteger qmqp)
        {
            var a = x1.Add(z1).Multiply(x2.Subtract(z2)).Mod(CurveP);
            var b = x1.Subtract(z1).Multiply(x2.Add(z2)).Mod(CurveP);
            var x3 = a.Add(b).Multiply(a.Add(b)).Mod(CurveP);
            // Differential addition: only the sum's Z is scaled by qmqp, since the difference
            // point's Z is 1.
            var z3 = a.Subtract(b).Multiply(a.Subtract(b)).Mod(CurveP).Multiply(qmqp).Mod(CurveP);

            a = x1.Add(z1).Multiply(x1.Add(z1)).Mod(CurveP);
            b = x1.Subtract(z1).Multiply(x1.Subtract(z1)).Mod(CurveP);
            var x2_out = a.Multiply(b).Mod(CurveP);
            var e = a.Subtract(b).Mod(CurveP);
            // With e = AA - BB, the doubled Z is e times (AA + a24 times e).
            var c = a.Add(CurveA.Multiply(e)).Mod(CurveP);
            var z2_out = e.Multiply(c).Mod(CurveP);

            return new X2Z2 { X1 = x2_out, Z1 = z2_out, X2 = x3, Z2 = z3 };
        }
    }
}
