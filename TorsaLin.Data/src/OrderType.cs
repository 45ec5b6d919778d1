/*
 * Order and transaction kinds with explicit, gapped values grouped by tens: sales 10–14, purchase
 * 20–22, counting 31–32, then stock move, data capture and delivery.
 */
namespace TorsaLin.Data
{
    public enum OrderType
    {
        None = 0,
        Sale = 10,
        Dispatch = 11,
        PickOrder = 12,
        FirmOrder = 13,
        OrderFlight = 14,
        Purchase = 20,
        Receive = 21,
        ReceiveOrder = 22,
        Count = 31,
        CountOrder = 32,
        StockMove = 40,
        DataCapture = 50,
        Delivery = 60,
        /// <summary>
        /// From PriceAdjust at 71, the values run without gaps up to ItemIssue at 90.
        /// </summary>
        PriceAdjust = 71,
        PriceAdjustOrder = 72,
        Shop = 73,
        FloorAssistance = 74,
        Label = 75,
        CustomerPurchase = 76,
        Leftover = 77,
        Return = 78,
        Withdrawal = 79,
        ProductionHold = 80,
        ProductionRelease = 81,
        OperationStart = 82,
        QualityCheck = 83,
        QualityCheckRefresh = 84,
        ManualComponentHandlingOut = 85,
        BinPicking = 86,
        ToolScanning = 87,
        SystemMessage = 88,
        OrderClose = 89,
        ItemIssue = 90,
    }
}
