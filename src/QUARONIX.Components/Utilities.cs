/*
 * Converts between ushort values and little-endian byte pairs, low byte first, and parses hex text
 * into bytes; ArrayConvert checks its input and passes the bit work to ByteConvert.
 */
using System;

namespace QUARONIX.Components
{
	public static class ByteConvert
	{
		public static ushort ToUShort(byte low, byte high)
		{
			// For example, low 0x34 and high 0x12 give 0x1234.
			return (ushort)((high << 8) | low);
		}
		public static void ToBytes(ushort value, out byte low, out byte high)
		{
			low = (byte)(value & 0xFF);
			high = (byte)(value >> 8 & 0xFF);
		}
	}

	public static class ArrayConvert
	{
		public static ushort ToUShort(byte[] value, int startIndex)
		{
			if (value == null)
			{ throw new ArgumentNullException("value"); }

			if (value.Length < 2)
			{ throw new ArgumentException(ErrorStrings.NotEnoughBytes, "value"); }

			// Keeps startIndex + 1 inside the array so both bytes exist.
			if (startIndex < 0 || startIndex > value.Length - 2)
			{ throw new ArgumentOutOfRangeException("startIndex", startIndex, ErrorStrings.BytesIndexOutOfRange); }

			byte low = value[startIndex];
			byte high = value[startIndex + 1];

			return ByteConvert.ToUShort(low, high);
		}
		public static byte[] GetBytes(ushort value)
		{
			byte low, high;
			ByteConvert.ToBytes(value, out low, out high);
			return new[] { low, high };
		}

		public static byte[] FromEncodedAscii(string asciiHex)
		{
			// Two characters make one byte, so "0AFF" yields {0x0A, 0xFF}; an odd final character
			// is ignored.
			int length = asciiHex.Length / 2;
			byte[] res = new byte[length];

			for (int i = 0; i < length; i++)
			{
				res[i] = byte.Parse(asciiHex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
			}
			return res;
		}
	}
}
