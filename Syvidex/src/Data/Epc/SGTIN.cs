/*
 * Three-member identity of company prefix, item reference and serial, where the first digit of the
 * item reference doubles as the code's indicator digit. Partition selects the split between prefix
 * and reference. The constructors set it before parsing because ParseCodeString depends on it,
 * while ParseValues may reset it from the prefix length. ParseBits and GetBits place members in
 * the 96-bit form, and the code-string methods move the indicator between the front of the code
 * and the front of the reference.
 */
using System;
using System.Text;

using Syvidex.Barcodes;

namespace Syvidex.Data.Epc
{
	public class SGTIN : EPC
	{
		// ---------------------------------------------------------------------
		public SGTIN()
		{
			Type = IdentityType.SGTIN;

			// Default to this partition.
			Partition = 5;

			PartitionTable prefixPartition = new PartitionTable();
			prefixPartition.Add(0, 40, 12);
			prefixPartition.Add(1, 37, 11);
			prefixPartition.Add(2, 34, 10);
			prefixPartition.Add(3, 30, 9);
			prefixPartition.Add(4, 27, 8);
			prefixPartition.Add(5, 24, 7);
			prefixPartition.Add(6, 20, 6);

			// For every partition, the prefix and reference total 13 digits and 44 bits, one digit
			// more than the 12-digit code body because the reference also holds the indicator.
			// Partition 5 is a 7-digit prefix and a 6-digit reference.
			PartitionTable referencePartition = new PartitionTable();
			referencePartition.Add(0, 4, 1);
			referencePartition.Add(1, 7, 2);
			referencePartition.Add(2, 10, 3);
			referencePartition.Add(3, 14, 4);
			referencePartition.Add(4, 17, 5);
			referencePartition.Add(5, 20, 6);
			referencePartition.Add(6, 24, 7);

			Members.Add("CompanyPrefix", (ulong)0, prefixPartition);
			Members.Add("ItemReference", (uint)0, referencePartition);
			Members.Add("SerialNumber", (ulong)0, null);
		}

		public SGTIN(string value, byte partition)
			: this()
		{
			// Needed for parsing values without the encoding information.
			Partition = partition;
			Parse(value);
		}

		/// <summary>
		/// Uses partition 5, the same default the parameterless constructor sets.
		/// </summary>
		public SGTIN(string value)
			: this(value, 5)
		{ }

		// ---------------------------------------------------------------------
		public ulong CompanyPrefix
		{
			get { return (ulong)Members["CompanyPrefix"].Value; }
			set { Members["CompanyPrefix"].Value = value; }
		}

		public uint ItemReference
		{
			get { return (uint)Members["ItemReference"].Value; }
			set { Members["ItemReference"].Value = value; }
		}

		public ulong SerialNumber
		{
			get { return (ulong)Members["SerialNumber"].Value; }
			set { Members["SerialNumber"].Value = value; }
		}


		// ---------------------------------------------------------------------
		protected override void ParseValues(string valueString)
		{
			string[] values = valueString.Split('.');

			Members["CompanyPrefix"].Value = Convert.ToUInt64(values[0]);

			Members["ItemReference"].Value = Convert.ToUInt32(values[1]);

			Members["SerialNumber"].Value = Convert.ToUInt64(values[2]);

			// As with the other types, the written digit count of the prefix picks Partition.
			var item = Members["CompanyPrefix"].PartitionTable.GetPartitionByDigitLength(values[0].Length);

			if (item != null)
				Partition = item.Value;
		}

		protected override void ParseBits(Bits bits)
		{
			Member cp = Members["CompanyPrefix"], ir = Members["ItemReference"], sn = Members["SerialNumber"];

			cp.Value = bits.GetUInt64(14, cp.PartitionTable.GetPartition(Partition).BitLength);

			ir.Value = bits.GetUInt32(14 + cp.PartitionTable.GetPartition(Partition).BitLength, ir.PartitionTable.GetPartition(Partition).BitLength);

			// Prefix and reference always fill bits 14 to 57, so the serial starts at 58, and
			// 58+38 ends at 96.
			sn.Value = bits.GetUInt64(58, 38);
		}

		protected override void GetBits(Bits bits)
		{
			Member cp = Members["CompanyPrefix"], ir = Members["ItemReference"], sn = Members["SerialNumber"];

			bits.SetValue((ulong)cp.Value, 14, cp.PartitionTable.GetPartition(Partition).BitLength);

			bits.SetValue((uint)ir.Value, 14 + cp.PartitionTable.GetPartition(Partition).BitLength, ir.PartitionTable.GetPartition(Partition).BitLength);

			bits.SetValue((ulong)sn.Value, 58, 38);
		}


		// ---------------------------------------------------------------------

		public override string ToCodeString(bool includeApplicationIdentifier)
		{
			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).DigitLength;
			int referenceLength = Members["ItemReference"].PartitionTable.GetPartition(Partition).DigitLength;
			// The reference is padded to its digit width and its first digit is split off as the
			// indicator. Reference 12345 under partition 5 becomes 012345, giving indicator 0 and
			// remaining digits 12345.
			string itemRef = Members["ItemReference"].Value.ToString().Truncate(referenceLength).PadLeft(referenceLength, '0');
			char itemInd = itemRef[0];
			itemRef = itemRef.Substring(1);

			StringBuilder result = new StringBuilder();

			// A zero indicator is left out, so the plain code is 12 body digits plus a check
			// digit, 13 in all. A nonzero indicator leads the code and makes it 14.
			if (itemInd != '0')
				result.Append(itemInd);
			result.Append(Members["CompanyPrefix"].Value.ToString().Truncate(prefixLength).PadLeft(prefixLength, '0'));
			result.Append(itemRef);
			result.Append(Barcode.CalculateCheckSum(result.ToString()));

			if (includeApplicationIdentifier)
			{
				// The element string restores the zero indicator after (01), so the GTIN there is
				// always 14 digits, and the serial follows under (21), closed by FNC1.
				result.Insert(0, "(01)" + (itemInd == '0' ? "0" : ""));
				result.Append("(21)");
				result.Append(Members["SerialNumber"].Value);
				result.Append(Barcode.FNC1);
			}

			return result.ToString();
		}

		public override void ParseCodeString(string value)
		{
			if (value.Length != 14 && value.Length != 13)
				throw new FormatException("The supplied value is not a GTIN-13/14 code.");

			if (!Barcode.IsValidCheckSum(value))
				throw new FormatException("The supplied value has an invalid check sum.");

			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).DigitLength;
			int referenceLength = Members["ItemReference"].PartitionTable.GetPartition(Partition).DigitLength;

			// A 14-digit code's leading indicator moves to the front of the reference. Under
			// partition 5, 1+0614141+12345+check becomes 0614141+1+12345+check. A 13-digit code
			// gets indicator 0 inserted at the same place. The trailing check digit is never read
			// into a member, and SerialNumber is unchanged.
			if (value.Length == 14)
			{
				// Indicator 0 cannot be used with the Company Prefix.
				char indicator = value[0];
				value = value.Substring(1).Insert(prefixLength, indicator.ToString());
			}
			else
				value = value.Insert(prefixLength, "0");

			Members["CompanyPrefix"].Value = Convert.ToUInt64(value.Substring(0, prefixLength));
			Members["ItemReference"].Value = Convert.ToUInt32(value.Substring(prefixLength, referenceLength));
		}

		public void SetItemReferenceIndicator(byte value)
		{
			if (value > 9)
				throw new ArgumentException("Invalid indicator value.");

			// Replaces the first digit of the padded reference with the indicator. Indicator 3 on
			// reference 12345 under partition 5 turns 012345 into 312345. The result is stored as
			// a number, so a leading 0 is dropped and later restored by padding.
			int referenceLength = Members["ItemReference"].PartitionTable.GetPartition(Partition).DigitLength;

			if (referenceLength > 0)
			{
				string refVal = Members["ItemReference"].Value.ToString().Truncate(referenceLength).PadLeft(referenceLength, '0');
				Members["ItemReference"].Value = Convert.ToUInt32(value.ToString()[0] + refVal.Substring(1));
			}
		}
	}
}
