namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Numeric values go over the wire, so existing numbers must not change.
    /// </summary>
    public enum TransactionType
    {
        None = 0,
        Order = 1,
        Stock = 2,
        StockBallance = 3,
        Packaging = 4,
        Material = 5,
        Production = 6,
        /// <summary>
        /// Record intake of a new pallet. At the same time, supplier's barcode or serial number is being registered.
        /// </summary>
        PalletInfo = 7,
        /// <summary>
        /// Goods receiving. Receiving might create an order. Using this transaction type, it is possible to specify a transport label number. In addition, supplier batch number and supplier serial number can be registered at the same time.
        /// </summary>
        Reception = 8,
        /// <summary>
        /// Register information on batches, serials and durability date, when these information is available on non-registered products during Goods Receiving.
        /// </summary>
        TrackingInformation = 9,
        /// <summary>
        /// Value 10.
        /// </summary>
        Operation = 10,
        /// <summary>
        /// Register difference between systemvalue of stock and the inventory value of stock.
        /// </summary>
        StockUpdate = 11
    }
}
