/*
 * One stock transaction. The constructor sets Type to None and stamps Time with the local clock
 * when the object is created. The other members are settable data for product, project, stock,
 * location, batch, serial, quantities, code texts, operators, info texts, price and VAT.
 */
using System;

namespace SolviTo.DataService.Objects
{
    public class Transaction : NumericDataObject
    {
        public Transaction()
        {
            Type = TransactionType.None;
            // DateTime.Now gives local time, so Time holds the construction moment until a caller
            // or deserializer overwrites it.
            Time = DateTime.Now;
        }

        public TransactionType Type { get; set; }
        /// <summary>
        /// Level is a byte defaulting to 0, unlike the nullable OrderLevel in OrderIdentification.
        /// </summary>
        public byte Level { get; set; }
        public DateTime Time { get; set; }
        public TransactionOption Option { get; set; }
        public Product Product { get; set; }
        public Project Project { get; set; }
        public Stock Stock { get; set; }
        public string Location { get; set; }
        public string Batch { get; set; }
        public string Serial { get; set; }
        public DateTime? Durability { get; set; }
        public double? Quantity { get; set; }
        public double? XQuantity { get; set; }
        public double? NetWeight { get; set; }
        public int? Pieces { get; set; }
        public string Sscc { get; set; }
        public string SsccEx { get; set; }
        public string PalletNo { get; set; }
        public string Barcode { get; set; }
        public string Gtin { get; set; }
        public string Grai { get; set; }
        public Operator Operator { get; set; }
        public Operator ExternalOperator { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public double? Price { get; set; }
        public double? PriceVat { get; set; }
        public VatGroup VatGroup { get; set; }
        public double? VatRate { get; set; }
        /// <summary>
        /// State is a plain int and defaults to 0 when not set.
        /// </summary>
        public int State { get; set; }
    }
}
