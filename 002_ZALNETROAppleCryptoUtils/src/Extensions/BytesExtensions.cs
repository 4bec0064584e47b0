using System;

namespace ZALNETRO.Apple.Crypto.Utils.Extensions {
	/// <inheritdoc/>
	internal static class BytesExtensions {
		/// <summary>
		/// Convert byte array to hex string.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <returns>Hexadecimal string of data.</returns>
		public static string ToHex(this byte[] data) {
			return data.ToHex("");
		}

		/// <summary>
		/// Convert byte array to hex string.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="prefix">String prefix before each byte.</param>
		/// <returns>Hexadecimal string of data.</returns>
		public static string ToHex(this byte[] data, string prefix) {
			// Digits are uppercase, and the prefix is written once ahead of all digits, so "0x"
			// with {0x1F, 0xA0} gives "0x1FA0", length 2*2+2.
			char[] HEX = {
				'0', '1', '2', '3',
				'4', '5', '6', '7',
				'8', '9', 'A', 'B',
				'C', 'D', 'E', 'F'
			};

			var pref_i = 0;
			var pref_len = prefix.Length;
			var d_len = data.Length;
			var chars_len = d_len * 2 + pref_len;
			var chars = new char[chars_len];

			// copy prefix
			for (; pref_i < pref_len; pref_i++) {
				chars[pref_i] = prefix[pref_i];
			};

			// Both counters are pre-incremented below, so each starts one before its first slot.
			pref_i = -1;
			d_len--;
			pref_len--;

			// iterate data
			while (pref_i < d_len) {
				// unsigned
				var d = data[++pref_i];
				// High nibble first, so 0x1F gives '1' then 'F'.
				chars[++pref_len] = HEX[d >> 4];
				chars[++pref_len] = HEX[d & 0xF];
			}

			return new string(chars, 0, chars.Length);
		}

		/// <summary>
		/// Convert Hex string to bytes array.
		/// </summary>
		/// <param name="str">Hex string.</param>
		/// <returns>Bytes array.</returns>
		public static byte[] FromHex(this string str) {
			return str.FromHex(0, 0, 0);
		}

		/// <summary>
		/// Convert Hex string to bytes array.
		/// </summary>
		/// <param name="str">Hex string.</param>
		/// <param name="offset">Search start position.</param>
		/// <param name="step">Characters to skip each read.</param>
		/// <returns>Bytes array.</returns>
		public static byte[] FromHex(this string str, int offset, int step) {
			return str.FromHex(offset, step, 0);
		}

		/// <summary>
		/// Convert Hex string to bytes array.
		/// </summary>
		/// <param name="str">Hex string.</param>
		/// <param name="offset">Search start position.</param>
		/// <param name="step">Characters to skip each read.</param>
		/// <param name="tail">Hex string end, excluded tail characters.</param>
		/// <returns>Bytes array.</returns>
		public static byte[] FromHex(this string str, int offset, int step, int tail) {
			// Each byte takes two chars plus step separator chars, except after the last byte, so
			// "AA:BB" with step 1 gives (5+1)/3 = 2 bytes.
			byte[] data = new byte[(str.Length - offset - tail + step) / (2 + step)];

			byte hi, lo;
			var end = str.Length - tail;
			var jump = step + 1; // jump each read iteration
			var idx = 0;

			for (var i = offset; i < end; ) {
				hi = (byte) str[i];
				// Lowercase 'a' (97) and uppercase 'A' (65) both map to 10; any other char is
				// taken as a digit, minus '0'.
				if (hi > 96) {
					hi -= 87;
				} else if (hi > 64) {
					hi -= 55;
				} else {
					hi -= 48;
				}

				lo = (byte) str[++i];
				if (lo > 96) {
					lo -= 87;
				} else if (lo > 64) {
					lo -= 55;
				} else {
					lo -= 48;
				}

				data[idx] = (byte) ((hi << 4) + lo);

				idx++;
				// Moves past the low char and the step separator chars.
				i += jump;
			}

			return data;
		}

		/// <summary>
		/// Slice the specified byte array.
		/// </summary>
		/// <returns>The new byte array, might include zeros at the end</returns>
		/// <param name="source">Source.</param>
		/// <param name="offset">Offset, where to begin copying.</param>
		/// <param name="length">Length, how many bytes to copy.</param>
		public static byte[] Slice(this byte[] source, int offset, int length) {
			byte[] result = new byte[length];
			// copy doesn't copy zeros if length is more than source length
			var copyLen = Math.Min(source.Length - offset, length);
			Array.Copy(source, offset, result, 0, copyLen);
			return result;
		}

		/// <summary>
		/// Copy this instance.
		/// </summary>
		/// <param name="source">Source.</param>
		public static byte[] Copy(this byte[] source) {
			byte[] result = new byte[source.Length];
			Array.Copy(source, result, source.Length);
			return result;
		}

		/// <summary>
		/// XOR operation on two arrays of bytes.
		/// </summary>
		/// <param name="x1">First array.</param>
		/// <param name="x2">Second array.</param>
		/// <returns>Array of two arrays xored byte by byte.</returns>
		public static byte[] Xor(this byte[] x1, byte[] x2) {
			byte[] result = new byte[x1.Length];
			// Result length follows x1, so x2 must be at least as long; any extra bytes of x2 are
			// ignored.
			for (var i = x1.Length - 1; i >= 0; i--) {
				result[i] = (byte) (x1[i] ^ x2[i]);
			}

			return result;
		}
	}
}
