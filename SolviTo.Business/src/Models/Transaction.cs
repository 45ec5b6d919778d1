using System;

namespace SolviTo.Business.Models
{
    /// <summary>
    /// Class that represents a Transaction.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// Transaction ID.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Time of the transaction.
        /// </summary>
        public DateTime Time { get; set; } = DateTime.Now;
        /// <summary>
        /// Related order.
        /// </summary>
        public OrderIdentification Order { get; set; }
        /// <summary>
        /// Type of the transaction.
        /// </summary>
        public TransactionType Type { get; set; }
        /// <summary>
        /// Transaction Level.
        /// The Level indicates the context information available on a transaction.
        /// </summary>
        public byte Level { get; set; }
        /// <summary>
        /// Option of the transaction.
        /// </summary>
        public TransactionOption Option { get; set; }
        /// <summary>
        /// District related to this transaction.
        /// </summary>
        public District District { get; set; }
        /// <summary>
        /// Department related to tihis transaction.
        /// </summary>
        public Department Department { get; set; }
        /// <summary>
        /// Related product.
        /// </summary>
        public Product Product { get; set; }
        /// <summary>
        /// Related project.
        /// </summary>
        public Project Project { get; set; }
        /// <summary>
        /// Related stock.
        /// </summary>
        public Stock Stock { get; set; }
        /// <summary>
        /// Location of the transaction.
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// Batch number of the transaction.
        /// </summary>
        public string Batch { get; set; }
        /// <summary>
        /// Serial number of the transaction.
        /// </summary>
        public string Serial { get; set; }
        /// <summary>
        /// Durability date of the transaction.
        /// </summary>
        public DateTime? DurabilityDate { get; set; }
        /// <summary>
        /// Quantity involved in the transaction.
        /// </summary>
        public double? Quantity { get; set; }
        /// <summary>
        /// Extra quantity.
        /// </summary>
        public double? XQuantity { get; set; }
        /// <summary>
        /// Net weight involved in the transaction.
        /// </summary>
        public double? NetWeight { get; set; }
        /// <summary>
        /// Quantity in pieces.
        /// </summary>
        public int? Pieces { get; set; }
        /// <summary>
        /// Quantity of pieces in boxes.
        /// </summary>
        public int? BoxPieces { get; set; }
        /// <summary>
        /// SSCC code.
        /// </summary>
        public string Sscc { get; set; }
        /// <summary>
        /// SSCC code with letters.
        /// </summary>
        public string SsccEx { get; set; }
        /// <summary>
        /// Identification string of a pallet.
        /// </summary>
        public string PalletNo { get; set; }
        /// <summary>
        /// GS1 Global Trade Item Number.
        /// </summary>
        public string Gtin { get; set; }
        /// <summary>
        /// GS1 Global Returnable Asset Identifier (GRAI).
        /// </summary>
        public string Grai { get; set; }
        /// <summary>
        /// Operator related to this transaction.
        /// </summary>
        public Operator Operator { get; set; }
        /// <summary>
        /// External operator related to this transaction.
        /// </summary>
        public Operator ExternalOperator { get; set; }
        /// <summary>
        /// Operation performed.
        /// </summary>
        public Operation Operation { get; set; }
        /// <summary>
        /// Actor related to this transaction.
        /// </summary>
        public Actor Actor { get; set; }
        /// <summary>
        /// Terminal used to generate the transaction.
        /// </summary>
        public Terminal Terminal { get; set; }
        /// <summary>
        /// Info 1
        /// </summary>
        public string Info1 { get; set; }
        /// <summary>
        /// Info 2
        /// </summary>
        public string Info2 { get; set; }
        /// <summary>
        /// Info 3
        /// </summary>
        public string Info3 { get; set; }
        /// <summary>
        /// Tracking number 1 used in Tracking Information transactions.
        /// </summary>
        public int? TrackingNumber1 { get; set; }
        /// <summary>
        /// Tracking number 2 used in Tracking Information transactions.
        /// </summary>
        public int? TrackingNumber2 { get; set; }
        /// <summary>
        /// Tracking number 3 used in Tracking Information transactions.
        /// </summary>
        public int? TrackingNumber3 { get; set; }
        /// <summary>
        /// Tracking text 1 used in Tracking Information transactions.
        /// </summary>
        public string TrackingText1 { get; set; }
        /// <summary>
        /// Tracking text 2 used in Tracking Information transactions.
        /// </summary>
        public string TrackingText2 { get; set; }
        /// <summary>
        /// Tracking text 3 used in Tracking Information transactions.
        /// </summary>
        public string TrackingText3 { get; set; }
        /// <summary>
        /// Tracking text 4 used in Tracking Information transactions.
        /// </summary>
        public string TrackingText4 { get; set; }
        /// <summary>
        /// Tracking text 5 used in Tracking Information transactions.
        /// </summary>
        public string TrackingText5 { get; set; }
        /// <summary>
        /// Price of this transactions
        /// </summary>
        public double? Price { get; set; }
        /// <summary>
        /// Price with VAT.
        /// </summary>
        public double? PriceVat { get; set; }
        /// <summary>
        /// Vat group of the transaction.
        /// </summary>
        public VatGroup VatGroup { get; set; }
        /// <summary>
        /// VAT rate for the transaction.
        /// </summary>
        public double? VatRate { get; set; }
        /// <summary>
        /// Currency of the transaction.
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// Signature of this transaction.
        /// </summary>
        public byte[] Signature { get; set; }
        /// <summary>
        /// Name of the Operator or Recipient/Deliverer.
        /// </summary>
        public string SignatureName { get; set; }
        /// <summary>
        /// parent id
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// Asset related to the transaction.
        /// </summary>
        public Asset Asset { get; set; }
        /// <summary>
        /// Describes the transaction.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Organisation number.
        /// </summary>
        public string OrganisationNumber { get; set; }
        /// <summary>
        /// Receipt number.
        /// </summary>
        public string ReceiptNo { get; set; }
        /// <summary>
        /// Payment reference.
        /// </summary>
        public string PayRf { get; set; }
        /// <summary>
        /// Issuer identifier.
        /// </summary>
        public string IssuerID { get; set; }
        /// <summary>
        /// Company name.
        /// </summary>
        public string CompanyName { get; set; }
        /// <summary>
        /// ID
        /// </summary>
        public Guid? RowID { get; set; }

        /// <summary>
        /// Returns an info string in the format: "[ ID={ID}, Type={Type}, Time={Time} ]"
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The rendering uses the default DateTime and enum formatting, so Time follows the
            // current culture and Type prints as its member name, or as the bare number for an
            // undefined byte value. Time itself defaults to the local clock when the object is
            // constructed, not to UTC, so two transactions built on machines in different time
            // zones are not directly comparable.
            return $"[ ID={ID}, Type={Type}, Time={Time} ]";
        }
    }

    /// <summary>
    /// Options affecting a Transaction.
    /// </summary>
    public class TransactionOption
    {
        /// <summary>
        /// The Transaction Option identifier.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Name of the Transaction Option.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Category of the Transaction Option.
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// Option Number of the Transaction Option.
        /// </summary>
        public int? OptionNumber { get; set; }
    }
}
