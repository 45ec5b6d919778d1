using System;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of stock balance details.
    /// </summary>
    public class StockBalanceDetailListFilter : Filter
    {
        /// <summary>
        /// Specifies the maximum number of results returned by the query.
        /// </summary>
        public int? Count { get; set; }
        /// <summary>
        /// Specifies a product group identifier to be used as filter.
        /// </summary>
        public int? StockGroupID { get; set; }
        /// <summary>
        /// Specifies a stock identifier to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
        /// <summary>
        /// Specifies a stock location to be used as filter.
        /// </summary>
        public string StockLocation { get; set; }
        /// <summary>
        /// Specifies a product identifier to be used as filter.
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies a batch number to be used as a filter.
        /// </summary>
        public string Batch { get; set; }
        /// <summary>
        /// Specifies a serial number to be used as a filter.
        /// </summary>
        public string Serial { get; set; }
        /// <summary>
        /// Specifies a durability date to be used as a filter.
        /// </summary>
        public DateTime? DurabilityDate { get; set; }
        /// <summary>
        /// Specifies a pallet number to be used as a filter.
        /// </summary>
        public string PalletNo { get; set; }
        /// <summary>
        /// Specifies the Gobal Returnable Asset Identifier (GRAI).
        /// </summary>
        public string Grai { get; set; }
    }
}
