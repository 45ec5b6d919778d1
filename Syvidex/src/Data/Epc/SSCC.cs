/*
 * Converts a Serial Shipping Container Code between an EPC bit layout, a dotted value string and
 * an 18-digit barcode string with a check digit. The constructor registers two members,
 * CompanyPrefix and SerialReference, each with a partition table. The current Partition selects a
 * row in both tables, and that row sets how many bits or digits each member takes. Every parse and
 * format override reads Partition, so it has to be right before these methods run.
 */
using System;
using System.Linq;
using System.Text;
using Syvidex.Barcodes;

namespace Syvidex.Data.Epc
{
    /// <summary>
    /// Class for handling Serial Shipping Container Code identifier.
    /// </summary>
    public class SSCC : EPC
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SSCC"/> class.
        /// </summary>
        public SSCC() : base()
        {
            Type = IdentityType.SSCC;
            // Partition 5 is the default row: 24 bits and 7 digits for the company prefix, and 34
            // bits and 10 digits for the serial reference.
            Partition = 5;

            // In each row the second numbers of the two tables sum to 58, and the third numbers
            // sum to 17. The 17 digits plus the check digit make up the 18-character code string.
            EPC.PartitionTable pt_companyprefix = new PartitionTable();
            pt_companyprefix.Add(0, 40, 12);
            pt_companyprefix.Add(1, 37, 11);
            pt_companyprefix.Add(2, 34, 10);
            pt_companyprefix.Add(3, 30, 9);
            pt_companyprefix.Add(4, 27, 8);
            pt_companyprefix.Add(5, 24, 7);
            pt_companyprefix.Add(6, 20, 6);

            EPC.PartitionTable pt_serialreference = new PartitionTable();
            pt_serialreference.Add(0, 18, 5);
            pt_serialreference.Add(1, 21, 6);
            pt_serialreference.Add(2, 24, 7);
            pt_serialreference.Add(3, 28, 8);
            pt_serialreference.Add(4, 31, 9);
            pt_serialreference.Add(5, 34, 10);
            pt_serialreference.Add(6, 38, 11);

            Members.Add("CompanyPrefix", (UInt64)0, pt_companyprefix);
            Members.Add("SerialReference", (UInt64)0, pt_serialreference);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SSCC"/> class.
        /// </summary>
        /// <param name="value">String representation of the object.</param>
        public SSCC(string value) : this()
        {
            this.Parse(value);
        }

        /// <summary>
        /// Gets or sets the company prefix.
        /// </summary>
        /// <value>The company prefix.</value>
        public UInt64 CompanyPrefix
        {
            get { return (UInt64)this.Members["CompanyPrefix"].Value; }
            set { this.Members["CompanyPrefix"].Value = value; }
        }

        /// <summary>
        /// Gets or sets the serial reference.
        /// </summary>
        /// <value>The serial reference.</value>
        public UInt64 SerialReference
        {
            get { return (UInt64)this.Members["SerialReference"].Value; }
            set { this.Members["SerialReference"].Value = value; }
        }

        protected override void ParseValues(string valueString)
        {
            // The text before the first '.' is the company prefix, and the text after it is the
            // serial reference.
            string[] member = valueString.Split('.');
            this.Members["CompanyPrefix"].Value = Convert.ToUInt64(member[0]);
            this.Members["SerialReference"].Value = Convert.ToUInt64(member[1]);
            // The partition comes from the prefix's digit count. For example, "0614141.1234567890"
            // has a 7-digit prefix, which gives partition 5. If no row matches, the previous
            // Partition is kept.
            PartitionTable.Item item = this.Members["CompanyPrefix"].PartitionTable.GetPartitionByDigitLength(member[0].Length);
            if (item != null)
            {
                this.Partition = item.Value;
            }
        }

        protected override void ParseBits(Bits bits)
        {
            int companyPrefixBitLength = this.Members["CompanyPrefix"].PartitionTable.GetPartition(this.Partition).BitLength;
            int SerialReferenceBitLength = this.Members["SerialReference"].PartitionTable.GetPartition(this.Partition).BitLength;
            // Both fields are read starting at bit 14, and the serial reference follows the
            // company prefix directly. At partition 5 that means bits 14–37 and 38–71.
            this.Members["CompanyPrefix"].Value = bits.GetUInt64(14, companyPrefixBitLength);
            this.Members["SerialReference"].Value = bits.GetUInt64(14 + companyPrefixBitLength, SerialReferenceBitLength);
        }

        protected override void GetBits(Bits bits)
        {
            int companyPrefixBitLength = this.Members["CompanyPrefix"].PartitionTable.GetPartition(this.Partition).BitLength;
            int SerialReferenceBitLength = this.Members["SerialReference"].PartitionTable.GetPartition(this.Partition).BitLength;
            bits.SetValue((UInt64)this.Members["CompanyPrefix"].Value, 14, companyPrefixBitLength);
            bits.SetValue((UInt64)this.Members["SerialReference"].Value, 14 + companyPrefixBitLength, SerialReferenceBitLength);
        }

        public override void ParseCodeString(string value)
        {
            // The last digit is validated here and then ignored, because only the first 17 digits
            // are split into members.
            if (value.Length != 18 || !Barcode.IsValidCheckSum(value))
            {
                throw new System.FormatException("The supplied argument is not a valid SSCC code.");
            }
            // The split comes from the current Partition, not from the input. With the default of
            // 5, "061414112345678900" gives prefix 0614141 and serial 1234567890.
            int companyPrefixDigitLength = this.Members["CompanyPrefix"].PartitionTable.GetPartition(this.Partition).DigitLength;
            int SerialReferenceDigitLength = this.Members["SerialReference"].PartitionTable.GetPartition(this.Partition).DigitLength;
            this.Members["CompanyPrefix"].Value = Convert.ToUInt64(value.Substring(0, companyPrefixDigitLength));
            this.Members["SerialReference"].Value = Convert.ToUInt64(value.Substring(companyPrefixDigitLength, SerialReferenceDigitLength));            
        }

        public override string ToCodeString(bool includeApplicationIdentifier)
        {
            int companyPrefixDigitLength = this.Members["CompanyPrefix"].PartitionTable.GetPartition(this.Partition).DigitLength;
            int SerialReferenceDigitLength = this.Members["SerialReference"].PartitionTable.GetPartition(this.Partition).DigitLength;

            StringBuilder sb = new StringBuilder();                        
            
            // Each member is padded with leading zeros to its digit count, so the check digit is
            // always calculated over exactly 17 digits.
            sb.Append(this.Members["CompanyPrefix"].Value.ToString().Truncate(companyPrefixDigitLength).PadLeft(companyPrefixDigitLength, '0'));
            sb.Append(this.Members["SerialReference"].Value.ToString().Truncate(SerialReferenceDigitLength).PadLeft(SerialReferenceDigitLength, '0'));
            sb.Append(Barcode.CalculateCheckSum(sb.ToString()));
            if (includeApplicationIdentifier)
            {
                // "(00)" is inserted after the check digit has been appended, so it does not
                // affect the check sum.
                sb.Insert(0, "(00)");
            }
            return sb.ToString();
        }
    }
}
