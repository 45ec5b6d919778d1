/*
 * Holds one stock balance entry: a product's quantity and piece count at a stock and location,
 * with optional batch, serial, pallet number and durability date.
 */
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using SolviTo.DataService;
using System;

namespace TorsaLin.DataService.Objects
{ 
    public class StockBalance
    {
        public string Batch { get; set; }

        /// <summary>
        /// Null when the entry carries no durability date.
        /// </summary>
        public DateTime? DurabilityDate { get; set; }

        public string ProductID { get; set; }

        public int? StockID { get; set; }

        public string StockLocation { get; set; }

        public string Serial { get; set; }

        public string PalletNo { get; set; }

        public double Quantity { get; set; }

        public int Pieces { get; set; }
    }
}
