/*
 * Three-member identity whose company prefix and asset type split a shared width chosen by
 * Partition, followed by a serial number. The constructor builds two PartitionTables with matching
 * partition values. ParseValues picks Partition from the prefix's digit count, and ParseBits,
 * GetBits and ToCodeString use that Partition to lay out bits or digits.
 */
using System;
using System.Text;

using Syvidex.Barcodes;

namespace Syvidex.Data.Epc
{
	public class GRAI : EPC
	{
		// ---------------------------------------------------------------------
		public GRAI()
		{
			Type = IdentityType.GRAI;

			// Default to this partition.
			Partition = 5;

			// Rows are value, bit width and digit width. For every partition, the prefix and asset
			// type total 12 digits and 44 bits: partition 5 gives a 7-digit, 24-bit prefix and a
			// 5-digit, 20-bit asset type.
			PartitionTable partition = new PartitionTable();
			partition.Add(0, 40, 12);
			partition.Add(1, 37, 11);
			partition.Add(2, 34, 10);
			partition.Add(3, 30, 9);
			partition.Add(4, 27, 8);
			partition.Add(5, 24, 7);
			partition.Add(6, 20, 6);

			PartitionTable assetType = new PartitionTable();
			assetType.Add(0, 4, 0);
			assetType.Add(1, 7, 1);
			assetType.Add(2, 10, 2);
			assetType.Add(3, 14, 3);
			assetType.Add(4, 17, 4);
			assetType.Add(5, 20, 5);
			assetType.Add(6, 24, 6);

			Members.Add("CompanyPrefix", (ulong)0, partition);

			Members.Add("AssetType", (uint)0, assetType);

			Members.Add("SerialNumber", (ulong)0, null);
		}

		public GRAI(string value)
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

		public uint AssetType
		{
			get { return (uint)Members["AssetType"].Value; }
			set { Members["AssetType"].Value = value; }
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

			Members["AssetType"].Value = Convert.ToUInt32(values[1]);

			Members["SerialNumber"].Value = Convert.ToUInt64(values[2]);

			// The written length counts leading zeros, so 0614141 selects partition 5. Lengths
			// outside 6 to 12 leave Partition unchanged.
			var item = Members["CompanyPrefix"].PartitionTable.GetPartitionByDigitLength(values[0].Length);

			if (item != null)
				Partition = item.Value;
		}

		protected override void ParseBits(Bits bits)
		{
			Member coPrefix = Members["CompanyPrefix"], assetType = Members["AssetType"], serial = Members["SerialNumber"];

			// The prefix starts at bit 14 and the asset type follows it. Their widths always total
			// 44, so the serial starts at bit 58 and its 38 bits end at 96.
			coPrefix.Value = bits.GetUInt64(14, coPrefix.PartitionTable.GetPartition(Partition).BitLength);
			assetType.Value = bits.GetUInt32(14 + coPrefix.PartitionTable.GetPartition(Partition).BitLength, assetType.PartitionTable.GetPartition(Partition).BitLength);
			serial.Value = bits.GetUInt64(14 + 44, 38);
		}

		protected override void GetBits(Bits bits)
		{
			Member coPrefix = Members["CompanyPrefix"], assetType = Members["AssetType"], serial = Members["SerialNumber"];

			// Partition must match a table row; otherwise GetPartition returns null and the width
			// lookup throws.
			bits.SetValue((ulong)coPrefix.Value, 14, coPrefix.PartitionTable.GetPartition(Partition).BitLength);
			bits.SetValue((uint)assetType.Value, 14 + coPrefix.PartitionTable.GetPartition(Partition).BitLength, assetType.PartitionTable.GetPartition(Partition).BitLength);
			bits.SetValue((ulong)serial.Value, 14 + coPrefix.PartitionTable.GetPartition(Partition).BitLength + assetType.PartitionTable.GetPartition(Partition).BitLength, 38);
		}
		
		// ---------------------------------------------------------------------
		public override string ToCodeString(bool includeApplicationIdentifier)
		{
			// Builds a leading 0, then the prefix and asset type padded to their digit widths (12
			// digits together), then a check digit computed over those 13 characters, then the
			// serial unpadded. Prefix 614141 under partition 5 starts the string as 00614141.
			int prefixLength = Members["CompanyPrefix"].PartitionTable.GetPartition(Partition).DigitLength;
			int assetLength = Members["AssetType"].PartitionTable.GetPartition(Partition).DigitLength;
			StringBuilder result = new StringBuilder();
			result.Append("0");
			result.Append(Members["CompanyPrefix"].Value.ToString().Truncate(prefixLength).PadLeft(prefixLength, '0'));
			result.Append(Members["AssetType"].Value.ToString().Truncate(assetLength).PadLeft(assetLength, '0'));
			result.Append(Barcode.CalculateCheckSum(result.ToString()));
			result.Append(Members["SerialNumber"].Value);

			if (includeApplicationIdentifier)
			{
				// In the element string the value is prefixed with (8003) and closed with FNC1
				// after the variable-length serial.
				result.Insert(0, "(8003)");
				result.Append(Barcode.FNC1);
			}

			return result.ToString();
		}
	}
}
