using System;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get <see cref="Models.ReceiveOrder"/>.
    /// </summary>
    public class ReceiveOrderFilter : Filter
    {
        /// <summary>
        /// Specifies an order identifier to be used as filter.
        /// </summary>
        public int? OrderID { get; set; }
        /// <summary>
        /// Specifies an external order identifier to be used as filter.
        /// </summary>
        public string ExternalOrderID { get; set; }
        /// <summary>
        /// Specifies a GINC.
        /// </summary>
        public string Ginc { get; set; }
        /// <summary>
        /// Specifies a district identifier to be used as filter.
        /// </summary>
        public int? DistrictID { get; set; }
        /// <summary>
        /// Specifies a supplier to be used as filter.
        /// </summary>
        public int? SupplierNumber { get; set; }
        /// <summary>
        /// Specifies a supplier name to be used as filter.
        /// </summary>
        public string SupplierName { get; set; }
        /// <summary>
        /// Specifies a end date to be used as filter on <see cref="Models.ReceiveOrder.DeliveryDate"/>.
        /// </summary>
        public DateTime? DeliveryDateTo { get; set; }
        /// <summary>
        /// Specifies a start date to be used as filter on <see cref="Models.ReceiveOrder.DeliveryDate"/>.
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
        /// Specifies a product identifier to be used as filter (OrderLines).
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies a product name to be used as filter (OrderLines).
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Specifies a status to be used as filter.
        /// </summary>
        public Status Status { get; set; } = Status.Open;
    }
}
