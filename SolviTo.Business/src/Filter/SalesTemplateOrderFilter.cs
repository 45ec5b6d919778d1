using System;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of orders.
    /// </summary>
    public class SalesTemplateOrderFilter : Filter
    {
        /// <summary>
        /// Specifies a product identifier to be used as filter.
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies a product name to be used as filter.
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Specifies a stockid to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
        /// <summary>
        /// Specifies an order identifier to be used as filter.
        /// </summary>
        public int? OrderID { get; set; }
        /// <summary>
        /// Specifies an external order identifier to be used as filter.
        /// </summary>
        public string ExternalOrderID { get; set; }
        /// <summary>
        /// Specifies a customer number to be used as filter.
        /// </summary>
        public int? CustomerNumber { get; set; }
        /// <summary>
        /// Specifies a customer name to be used as filter.
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Specifies a end date to be used as filter on <see cref="Models.PickingOrder.DeliveryDate"/>.
        /// </summary>
        public DateTime? DeliveryDateTo { get; set; }
        /// <summary>
        /// Specifies a start date to be used as filter on <see cref="Models.PickingOrder.DeliveryDate"/>.
        /// </summary>
        public DateTime? DeliveryDateFrom { get; set; }
        /// <summary>
        /// Specifies a route number to be used as filter.
        /// </summary>
        public string RouteNumber { get; set; }
        /// <summary>
        /// Specifies an order group identifier to be used as filter.
        /// </summary>
        public int? OrderGroupID { get; set; }
        /// <summary>
        /// Specifies an order reference number to be used as filter.
        /// </summary>
        public string OrderReference { get; set; }
        /// <summary>
        /// Specifies a district identifier to be used as filter.
        /// </summary>
        public int? DistrictID { get; set; }

        /// <summary>
        /// Specifies a terminal identifier to be used as filter.
        /// </summary>
        public int? TerminalID { get; set; }
        /// <summary>
        /// Specifies a delivery type identifier to be used as filter.
        /// </summary>
        public int? OrderDeliveryTypeID { get; set; }
        /// <summary>
        /// Specifies a department identifier to be used as filter.
        /// </summary>
        public int? DepartmentID { get; set; }
        /// <summary>
        /// Specifies if the query shall include null values for department identifier to be used as filter.
        /// </summary>
        public bool? IncludeNullDepartmentID { get; set; }
        /// <summary>
        /// Specifies a lock terminal identifier to be used as filter.
        /// </summary>
        public int? LockTerminalID { get; set; }
        /// <summary>
        /// Specifies to include orders that are locked.
        /// </summary>
        public bool? Locked { get; set; }

        /// <summary>
        /// Specifies a status to be used as filter.
        /// </summary>
        public Status Status { get; set; } = Status.Open;
    }
}
