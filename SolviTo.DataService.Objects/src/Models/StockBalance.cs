/*
 * Holds the quantity of one product at a stock and location, further split by batch, durability
 * date, serial, pallet, Sscc and Grai. Quantity and Pieces are not nullable, so an unset balance
 * reads as 0.
 */
using System;

namespace SolviTo.DataService.Models
{
    public class StockBalance
    {
        public string Batch { get; set; }
        public DateTime? DurabilityDate { get; set; }
        public string ProductID { get; set; }
        public int? StockID { get; set; }
        public string StockLocation { get; set; }
        public string Serial { get; set; }
        public string PalletNo { get; set; }
        public double Quantity { get; set; }
        public int Pieces { get; set; }
        public string Sscc { get; set; }
        public string Grai { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }    
    }
}
