namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.OrderLine"/>.
    /// </summary>
    public class OrderLineFilter : Filter
    {
        /// <summary>
        /// Specifies an order line to be used as filter.
        /// </summary>
        public int? LineNo { get; set; }
        /// <summary>
        /// Specifies a stock to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
        /// <summary>
        /// Specifies a product identifier to be used as filter.
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies a product name to be used as filter.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// The order-level filters narrow their lines by stock and product only; order and date
        /// criteria are not carried over. LineNo stays null so that every line of the matching
        /// orders is taken.
        /// </summary>
        public static implicit operator OrderLineFilter(PickingOrderFilter filter)
        {
            return new OrderLineFilter() { LineNo = null, StockID = filter.StockID, ProductID = filter.ProductID, ProductName = filter.ProductName };
        }

        public static implicit operator OrderLineFilter(ReceiveOrderFilter filter)
        {
            return new OrderLineFilter() { LineNo = null, StockID = filter.StockID, ProductID = filter.ProductID, ProductName = filter.ProductName };
        }

        /// <summary>
        /// The relocation conversion copies the same three fields as the picking and receive
        /// conversions.
        /// </summary>
        public static implicit operator OrderLineFilter(RelocationOrderFilter filter)
        {
            return new OrderLineFilter() { LineNo = null, StockID = filter.StockID, ProductID = filter.ProductID, ProductName = filter.ProductName };
        }

        /// <summary>
        /// InventoryOrderFilter has no product fields, so only the stock narrows the lines here.
        /// </summary>
        public static implicit operator OrderLineFilter(InventoryOrderFilter filter)
        {
            return new OrderLineFilter() { LineNo = null, StockID = filter.StockID };
        }
    }
}
