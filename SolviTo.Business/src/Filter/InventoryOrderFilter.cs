using System;
using SolviTo.Business.Models;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.InventoryOrder"/>.
    /// </summary>
    public class InventoryOrderFilter : Filter
    {
        /// <summary>
        /// Specifies an order identifier to be used as filter.
        /// </summary>
        public int? OrderID { get; set; }
        /// <summary>
        /// Specifies a district identifier to be used as filter.
        /// </summary>
        public int? DistrictID { get; set; }
        /// <summary>
        /// Specifies the status to be used as filter.
        /// </summary>
        public Status Status { get; set; } = Status.Open;

        /// <summary>
        /// Specifies a end date to be used as filter on <see cref="Models.InventoryOrder.OrderDate"/>.
        /// </summary>
        public DateTime? OrderDateTo { get; set; }
        /// <summary>
        /// Specifies a start date to be used as filter on <see cref="Models.InventoryOrder.OrderDate"/>.
        /// </summary>
        public DateTime? OrderDateFrom { get; set; }
        /// <summary>
        /// Specifies to exclude orders that are locked.
        /// </summary>
        public bool? ExcludeLocked { get; set; }
        /// <summary>
        /// Specifies a stock identifier to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
    }
}
