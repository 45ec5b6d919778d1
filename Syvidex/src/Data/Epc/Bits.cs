using System;
using System.Text;

namespace Syvidex.Data.Epc
{
	/// <summary>
	/// Fixed-length bit buffer, most significant bit first: bit 0 is the top bit of the first hex digit.
	/// </summary>
	public class Bits
	{
		private readonly bool[] bits;

		public Bits(int length)
		{
			bits = new bool[length];
		}

		public static Bits FromHex(string hex)
		{
			Bits result = new Bits(hex.Length * 4);
			for (int i = 0; i < hex.Length; i++)
				result.SetValue((ulong)Convert.ToByte(hex.Substring(i, 1), 16), i * 4, 4);
			return result;
		}

		private ulong Get(int pos, int len)
		{
			ulong value = 0;
			for (int i = 0; i < len; i++)
				value = (value << 1) | (bits[pos + i] ? 1UL : 0UL);
			return value;
		}

		public byte GetByte(int pos)
		{
			return GetByte(pos, 8);
		}

		public byte GetByte(int pos, int len)
		{
			return (byte)Get(pos, len);
		}

		public uint GetUInt32(int pos, int len)
		{
			return (uint)Get(pos, len);
		}

		public ulong GetUInt64(int pos, int len)
		{
			return Get(pos, len);
		}

		public void SetValue(byte value, int pos)
		{
			SetValue((ulong)value, pos, 8);
		}

		public void SetValue(byte value, int pos, int len)
		{
			SetValue((ulong)value, pos, len);
		}

		public void SetValue(uint value, int pos, int len)
		{
			SetValue((ulong)value, pos, len);
		}

		/// <summary>
		/// Writes the low len bits of value at pos; higher bits are dropped.
		/// </summary>
		public void SetValue(ulong value, int pos, int len)
		{
			for (int i = 0; i < len; i++)
				bits[pos + i] = ((value >> (len - 1 - i)) & 1UL) != 0;
		}

		public string ToHex()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < bits.Length; i += 4)
				sb.Append(((int)Get(i, Math.Min(4, bits.Length - i))).ToString("X"));
			return sb.ToString();
		}
	}
}
