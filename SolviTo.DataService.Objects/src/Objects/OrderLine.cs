/*
 * One order line. The constructor sets Status to New and creates an empty Transactions list, so
 * transactions can be added to a fresh line without a null check. The remaining members are
 * settable links to a product, three units, a stock and an option, with ordered and delivered
 * quantities, pricing, tracking flags and free texts.
 */
using System.Collections.Generic;

namespace SolviTo.DataService.Objects
{
    public class OrderLine : NumericDataObject
    {
        public OrderLine() {
            Status = OrderLineStatus.New;
            // The setter is public, so a caller can still replace this list or set it to null
            // after construction.
            Transactions = new List<Transaction>();
        }

        public OrderLineStatus Status { get; set; }
        public List<Transaction> Transactions { get; set; }

        public Product Product { get; set; }
        public Unit Unit { get; set; }
        /// <summary>
        /// BaseUnit and XUnit are separate Unit references; nothing here converts between them or
        /// ties them to Unit.
        /// </summary>
        public Unit BaseUnit { get; set; }
        public Unit XUnit { get; set; }
        public double? Quantity { get; set; }
        public double? XQuantity { get; set; }
        public double? DeliveredQuantity { get; set; }
        public double? DeliveredXQuantity { get; set; }
        public string Gtin { get; set; }
        public double? GrossWeightPieces { get; set; }
        public double? Price1 { get; set; }
        public double? DiscountPercentage { get; set; }
        public OrderLineOption OrderLineOption { get; set; }
        public Stock Stock { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// TrackSerial and TrackBatch are nullable, so null can be told apart from an explicit
        /// false.
        /// </summary>
        public bool? TrackSerial { get; set; }
        public bool? TrackBatch { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public string CheckDigit { get; set; }
        /// <summary>Serial input data</summary>
        public string Serial { get; set; }
    }
}
