using TorsaLin.Utils;
using SQLite;
using System;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Stock transaction row; ID is generated on insert and OrderID/OrderLineID are 0 for
    /// standalone transactions.
    /// </summary>
    [Table("Transaction")]
    public class Transaction
    {
        /// <summary>
        /// New transactions default to the moment of construction.
        /// </summary>
        private DateTime _transactionDate = DateTime.Now;

        /// <summary>
        /// Transaction Id
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// Order Id
        /// </summary>
        public int OrderID { get; set; }
        /// <summary>
        /// Order Line Id
        /// </summary>
        public int OrderLineID { get; set; }

        /// <summary>
        /// Product
        /// </summary>
        [Ignore]
        public Product Product { get; set; }

        /// <summary>
        /// Product Id
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        public double Quantity { get; set; }
        /// <summary>
        /// Stock
        /// </summary>
        [Ignore]
        public Stock Stock { get; set; }

        /// <summary>
        /// Stock Id
        /// StockID or the Location is mandatory alternatively
        /// </summary>
        public string StockID { get; set; }
        /// <summary>
        /// Location Id
        /// StockID or the Location is mandatory alternatively
        /// </summary>
        public string Location { get; set; }
        /// <summary>
        /// Project Id
        /// </summary>
        public string ProjectID { get; set; }

        /// <summary>
        /// Project Transaction Date
        /// </summary>
        public DateTime TransactionDate
        {
            get { return _transactionDate.ToLocalTime(); } 
            set
            {
                // Unspecified kind is taken as local so the getter's ToLocalTime does not shift
                // it.
                if (value.Kind == DateTimeKind.Unspecified)
                    _transactionDate = DateTime.SpecifyKind(value, DateTimeKind.Local);
                else
                    _transactionDate = value;
            }
        }
        public SynchronizeStatus SynchronizeStatus { get; set; }
        public TransactionType TransactionType { get; set; }

        /// <summary>
        /// Unit Price
        /// </summary>
        public double? Price { get; set; }

        /// <summary>
        /// Unit Price with Vat.
        /// </summary>
        public double? PriceVat { get; set; }

        /// <summary>
        /// Vat Rate in %.
        /// </summary>
        public double? VatRate { get; set; }

        /// <summary>
        /// If the line is transaction only and not part of an order/advice.
        /// Required when <see cref="OrderID"/> and <see cref="OrderLineID"/> are 0
        /// </summary>
        public string VatGroupID { get; set; }

        /// <summary>
        /// Conditional Info 1
        /// Text1.
        /// </summary>
        public string Info1 { get; set; }
        /// <summary>
        /// Conditional Info 2
        /// </summary>
        public string Info2 { get; set; }
        /// <summary>
        /// Conditional Info 3
        /// </summary>
        public string Info3 { get; set; }
        public string Serial { get; set; }
        /// <summary>TransactionOption(BLL.Cdo.TransactionOption)</summary>
        public string TransactionOptionID { get; set; }
        /// <summary>Batch Number</summary>
        public string Batch { get; set; }
        /// <summary>Durability Date, can be NULL</summary>
        public DateTime? Durability { get; set; }
        /// <summary>Contact Number, can be NULL</summary>
        public string UserID { get; set; }
        public byte? Level { get; set; }
        public int? AssetID { get; set; }
    }
}
