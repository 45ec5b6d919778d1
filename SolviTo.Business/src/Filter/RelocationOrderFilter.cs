using System;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of relocations.
    /// </summary>
    public class RelocationOrderFilter : Filter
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
        /// Specifies a end date to be used as filter on <see cref="Models.RelocationOrder.OrderDate"/>.
        /// </summary>
        public DateTime? OrderDateTo { get; set; }
        /// <summary>
        /// Specifies a start date to be used as filter on <see cref="Models.RelocationOrder.OrderDate"/>.
        /// </summary>
        public DateTime? OrderDateFrom { get; set; }
        /// <summary>
        /// Specifies a end date to be used as filter on <see cref="Models.RelocationOrder.DeliveryDate"/>.
        /// </summary>
        public DateTime? DeliveryDateTo { get; set; }
        /// <summary>
        /// Specifies a start date to be used as filter on <see cref="Models.RelocationOrder.DeliveryDate"/>.
        /// </summary>
        public DateTime? DeliveryDateFrom { get; set; }

        /// <summary>
        /// Specifies to exclude orders that are locked.
        /// </summary>
        public bool? ExcludeLocked { get; set; }
        /// <summary>
        /// Specifies a stock identifier to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
        /// <summary>
        /// Specifies an external order identifier to be used as filter.
        /// </summary>
        public string ExternalOrderID { get; set; }
        /// <summary>
        /// Specifies a product identifier to be used as filter.
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies a product name to be used as filter.
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Specifies an order reference to be used as filter.
        /// </summary>
        public string OrderReference { get; set; }
        /// <summary>
        /// Specifies a status to be used as filter.
        /// </summary>
        public Status Status { get; set; } = Status.Open;
    }
}
