/*
 * Three-member identity of company prefix, location reference and extension, where Partition
 * chooses how the first two split. It converts among dotted URI values, the 96-bit form through
 * ParseBits and GetBits, and a 13-digit code with check digit through ParseCodeString and
 * ToCodeString. The extension is not part of the 13-digit code. It appears in the dotted and bit
 * forms and, when nonzero, in the element string.
 */
using System;
using System.Text;

using Syvidex.Barcodes;

namespace Syvidex.Data.Epc
{
	public class SGLN : EPC
	{
		// ---------------------------------------------------------------------
		public SGLN()
		{
			Type = IdentityType.SGLN;

			// Partition 0 means a 12-digit prefix with no location digits until parsing changes
			// it.
			Partition = 0;

			PartitionTable prefixPartition = new PartitionTable();
			prefixPartition.Add(0, 40, 12);
			prefixPartition.Add(1, 37, 11);
			prefixPartition.Add(2, 34, 10);
			prefixPartition.Add(3, 30, 9);
			prefixPartition.Add(4, 27, 8);
			prefixPartition.Add(5, 24, 7);
			prefixPartition.Add(6, 20, 6);

			// For every partition, the prefix and reference widths total 12 digits and 41 bits:
			// partition 0 is 40+1 bits and 12+0 digits. That is why the extension can start at the
			// fixed bit 55.
			PartitionTable referencePartition = new PartitionTable();
			referencePartition.Add(0, 1, 0);
			referencePartition.Add(1, 4, 1);
			referencePartition.Add(2, 7, 2);
			referencePartition.Add(3, 11, 3);
			referencePartition.Add(4, 14, 4);
			referencePartition.Add(5, 17, 5);
			referencePartition.Add(6, 21, 6);

			Members.Add("CompanyPrefix", (ulong)0, prefixPartition);
			Members.Add("LocationReference", (uint)0, referencePartition);
			Members.Add("ExtensionComponent", (ulong)0, null);
		}

		public SGLN(string value)
			: this()
		{
			Parse(value);
		}

		// ---------------------------------------------------------------------
		public ulong CompanyPrefix
		{
			get { return (ulong)Members["CompanyPrefix"].Value; }
			set { Members["CompanyPrefix"].Value = value; }
		}

		public uint LocationReference
		{
			get { return (uint)Members["LocationReference"].Value; }
			set { Members["LocationReference"].Value = value; }
		}

		public ulong ExtensionComponent
		{
			get { return (ulong)Members["ExtensionComponent"].Value; }
			set { Members["ExtensionComponent"].Value = value; }
		}


		// ---------------------------------------------------------------------
		protected override void ParseValues(string valueString)
		{
			string[] components = valueString.Split('.');

			Members["CompanyPrefix"].Value = Convert.ToUInt64(components[0]);

			Members["LocationReference"].Value = Convert.ToUInt32(components[1]);

			Members["ExtensionComponent"].Value = Convert.ToUInt64(components[2]);

			// A 10-digit written prefix picks partition 2; other lengths keep the current
			// Partition.
			var item = Members["CompanyPrefix"].PartitionTable.GetPartitionByDigitLength(components[0].Length);

			if (item != null)
				Partition = item.Value;
		}

		protected override void ParseBits(Bits bits)
		{
			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).BitLength;

			int referenceLength = Members["LocationReference"].PartitionTable.GetPartition(Partition).BitLength;

			Members["CompanyPrefix"].Value = bits.GetUInt64(14, prefixLength);

			Members["LocationReference"].Value = bits.GetUInt32(14 + prefixLength, referenceLength);

			// Prefix and reference always fill bits 14 to 54, so the extension starts at 55, and
			// 55+41 ends at 96.
			Members["ExtensionComponent"].Value = bits.GetUInt64(55, 41);
		}

		protected override void GetBits(Bits bits)
		{
			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).BitLength;

			int referenceLength = Members["LocationReference"].PartitionTable.GetPartition(Partition).BitLength;

			bits.SetValue((ulong)Members["CompanyPrefix"].Value, 14, prefixLength);

			bits.SetValue((uint)Members["LocationReference"].Value, 14 + prefixLength, referenceLength);

			bits.SetValue((ulong)Members["ExtensionComponent"].Value, 55, 41);
		}

		public override void ParseCodeString(string value)
		{
			// The current Partition decides the split, so it must be set before calling. Under
			// partition 5, the first 7 digits are the prefix, the next 5 the reference, and the
			// 13th is the check digit, which is not stored.
			if (value.Length != 13 || !Barcode.IsValidCheckSum(value))
				throw new FormatException("The supplied argument is not a valid SGLN code.");

			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).DigitLength;

			int referenceLength = Members["LocationReference"].PartitionTable.GetPartition(Partition).DigitLength;

			Members["CompanyPrefix"].Value = Convert.ToUInt64(value.Substring(0, prefixLength));

			// Partition 0 has a zero-digit reference, so no substring is taken and the reference
			// becomes 0. ExtensionComponent is left unchanged.
			Members["LocationReference"].Value = referenceLength > 0 ? Convert.ToUInt32(value.Substring(prefixLength, referenceLength)) : 0;
		}
		// ---------------------------------------------------------------------
		public override string ToCodeString(bool includeApplicationIdentifier)
		{
			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).DigitLength;
			int referenceLength = Members["LocationReference"].PartitionTable.GetPartition(Partition).DigitLength;
			StringBuilder result = new StringBuilder();

			// Prefix and reference are padded to their digit widths, giving 12 digits, and the
			// check digit over them makes the 13th.
			result.Append(Members["CompanyPrefix"].Value.ToString().Truncate(prefixLength).PadLeft(prefixLength, '0'));
			result.Append(Members["LocationReference"].Value.ToString().Truncate(referenceLength).PadLeft(referenceLength, '0'));
			result.Append(Barcode.CalculateCheckSum(result.ToString()));

			if (includeApplicationIdentifier)
			{
				// Insert at the front of the string because element strings
				// are assembled in Barcodes in a certain order.
				result.Insert(0, "(414)");

				// The extension element (254) is added only when the extension is non-zero, and
				// FNC1 ends that variable-length field.
				if (ExtensionComponent > 0)
				{
					result.Append("(254)");
					result.Append(ExtensionComponent);
					result.Append(Barcode.FNC1);
				}
			}

			return result.ToString();
		}
	}
}
