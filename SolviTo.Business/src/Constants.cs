using System;

namespace SolviTo.Business
{
    /// <summary>
    /// Represents the order or order transaction level.
    /// </summary>
    public enum OrderLevel : Byte
    {
        /// <summary>
        /// Represents an order without transactions.
        /// </summary>
        Level0 = 0,
        /// <summary>
        /// Represents an order with transactions.
        /// </summary>
        Level1 = 1,
        /// <summary>
        /// Represents an order with transactions.
        /// </summary>
        [Obsolete]
        HasTransactions = Level1,
        /// <summary>
        /// Represents a production order level.
        /// </summary>
        Production = 2
    }

    /// <summary>
    /// Represents the order status.
    /// </summary>
    public enum OrderStatus : Int32
    {
        /// <summary>
        /// Represents an order with automatic status.
        /// </summary>
        Auto = -1,
        /// <summary>
        /// Represents a new order.
        /// </summary>
        New = 0,
        /// <summary>
        /// Represents a partially completed order.
        /// </summary>
        PartlyCompleted = 1,
        /// <summary>
        /// Represents an fully completed order.
        /// </summary>
        FullyCompleted = 2,
        /// <summary>
        /// Represents a canceled order.
        /// </summary>
        Canceled = 3
    }

    /// <summary>
    /// Represents an order line level.
    /// </summary>
    public enum OrderLineLevel : Int32
    {
        /// <summary>
        /// Represents an orderline without user defined options.
        /// </summary>
        Level0 = 0,
        /// <summary>
        /// Represents an orderline with user defined options.
        /// </summary>
        Level1 = 1
    }

    /// <summary>
    /// Represents the order line level configuration.
    /// </summary>
    public enum OrderLineLevelConfig : Int32
    {
        /// <summary>
        /// Represents an orderline without user defined options.
        /// </summary>
        Level0 = 0,
        /// <summary>
        /// Represents an orderline with user defined options.
        /// </summary>
        Level1 = 1,
        /// <summary>
        /// Represents an orderline with separate registration of multiple batch/serial numbers.
        /// </summary>
        Level2 = 2
    }

    /// <summary>
    /// Represents the order line status.
    /// </summary>
    public enum OrderLineStatus : Int32
    {
        /// <summary>
        /// Represents a new order line.
        /// </summary>
        New = 0,
        /// <summary>
        /// Represents a partially completed order line.
        /// </summary>
        PartlyCompleted = 1,
        /// <summary>
        /// Represents an fully completed order line.
        /// </summary>
        FullyCompleted = 2,
        /// <summary>
        /// Represents a canceled order line.
        /// </summary>
        Canceled = 3
    }

    /// <summary>
    /// Represents the order type.
    /// </summary>
    public enum OrderType : Byte
    {
        /// <summary>
        /// Represents an invalid order.
        /// </summary>
        None = 0,
        /// <summary>
        /// Represents a sales order.
        /// </summary>
        Sale = 1,
        /// <summary>
        /// Represents a purchase order.
        /// </summary>
        Purchase = 2,
        /// <summary>
        /// Represents an inventory order.
        /// </summary>
        Inventory = 3,
        /// <summary>
        /// Represents a production order.
        /// </summary>
        Production = 4,
        /// <summary>
        /// Represents a service order.
        /// </summary>
        Service = 5,
        /// <summary>
        /// Represents an invoice order.
        /// </summary>
        Invoice = 6,
        /// <summary>
        /// Represents a picking order.
        /// </summary>
        Picking = 7,
        /// <summary>
        /// Represents a production task order.
        /// </summary>
        ProductionTask = 8,
        /// <summary>
        /// Represents a count draft order.
        /// </summary>
        CountDraft = 9,
        /// <summary>
        /// Represents a relocation order.
        /// </summary>
        Relocation = 10,
        /// <summary>
        /// Represents a sales template order.
        /// </summary>
        SaleTemplate = 11,
        /// <summary>
        /// Represents a flight order.
        /// </summary>
        OrderFlight = 12,
        /// <summary>
        /// Represents a hold order.
        /// </summary>
        Hold = 13,
        /// <summary>
        /// Represents an operation order.
        /// </summary>
        Operation = 14,
        /// <summary>
        /// Represents an item order.
        /// </summary>
        Item = 15,
        /// <summary>
        /// Represents an order of unknown type.
        /// </summary>
        Unknown = 16
    }

    /// <summary>
    /// Represents the transaction type.
    /// </summary>
    public enum TransactionType : Byte
    {
        /// <summary>
        /// Represents an invalid transaction.
        /// </summary>
        None = 0,
        /// <summary>
        /// Represents an order transaction.
        /// </summary>
        Order = 1,
        /// <summary>
        /// Represents a stock transaction.
        /// </summary>
        Stock = 2,
        /// <summary>
        /// Represents a stock balance transaction.
        /// </summary>
        StockBallance = 3,
        /// <summary>
        /// Represents a packaging transaction.
        /// </summary>
        Packaging = 4,
        /// <summary>
        /// Represents a material transaction.
        /// </summary>
        Material = 5,
        /// <summary>
        /// Represents a production transaction.
        /// </summary>
        Production = 6,
        /// <summary>
        /// Represents a pallet information transaction.
        /// </summary>
        PalletInfo = 7,
        /// <summary>
        /// Represents a reception transaction.
        /// </summary>
        Reception = 8,
        /// <summary>
        /// Represents a tracking information transaction.
        /// </summary>
        TrackingInformation = 9,
        /// <summary>
        /// Represents an operation transaction.
        /// </summary>
        Operation = 10,
        /// <summary>
        /// Represents a stock update transaction.
        /// </summary>
        StockUpdate = 11,
        /// <summary>
        /// Represents a production stop transaction.
        /// </summary>
        ProductionStop = 12,
        /// <summary>
        /// Represents a production check transaction.
        /// </summary>
        ProductionCheck = 13,
        /// <summary>
        /// Represents an option for loggin operators to a production transaction.
        /// </summary>
        ProductionWorkers = 14,
        /// <summary>
        /// Represents the data-alert-sent transaction.
        /// </summary>
        DataAlertSent = 15,
        /// <summary>
        /// Represents the delivery price transaction.
        /// </summary>
        DeliveryPrice = 16,
        /// <summary>
        /// Represents the delivered transaction.
        /// </summary>
        Delivered = 17,
        /// <summary>
        /// Represents a asset log transaction.
        /// </summary>
        AssetLog = 18,
        /// <summary>
        /// Represents a historical stock ballance transaction.
        /// </summary>
        StockBallanceHistorical = 19,
        /// <summary>
        /// Represents a register transaction.
        /// </summary>
        Register = 20,
        /// <summary>
        /// Represents an event transaction.
        /// </summary>
        Event = 21,
        /// <summary>
        /// Represents a bus count transaction.
        /// </summary>
        CountBus = 22,
        /// <summary>
        /// Represents a default transaction.
        /// </summary>
        Default = 23,
        /// <summary>
        /// Represents a barcode (voucher) transaction. Voucher prints and their scans share this
        /// type and are told apart by operation, so a scan finds the print by type and serial.
        /// </summary>
        Barcode = 24,
        Discount = Barcode,
        Sale = Barcode,
        MealVoucher = Barcode,
        AIRPORT_EXPRESS_TICKET_PRINT = Barcode
    }

    /// <summary>
    /// Represents the transaction level for Asset Log transactions.
    /// </summary>
    public enum TransactionLevelAssetLog : Byte
    {
        /// <summary>
        /// Out values sit below 128 and in values from 128 up, so the high bit of the level
        /// separates incoming from outgoing asset movements. RelocationOut is 33, not 1, so it does
        /// not simply mirror RelocationIn minus 128.
        /// </summary>
        LoansOut = 0,
        RelocationOut = 33,
        ServiceOut = 2,

        /// <summary>
        /// Each in value is its out counterpart plus 128 (for example LoansIn 128 = LoansOut 0 +
        /// 128), except for relocation.
        /// </summary>
        LoansIn = 128,
        RelocationIn = 129,
        ServiceIn = 130
    }

    /// <summary>
    /// Flags for modifying a transaction
    /// </summary>
    [Flags]
    public enum SystemFlag
    {
        /// <summary>
        /// New and Default share bit 1, so they cannot be told apart and ToString shows only one of
        /// the two names for that bit. The enum has no zero member, so a value with no flags
        /// renders as "0".
        /// </summary>
        New = 0X1,
        Default = 0X1,
        Delete = 0X2,
        Exported = 0X4,
        ExportedExternal = 0X8,
        ExportFailed = 0X10,
        PostProcessed = 0X20,
        NotificationSent = 0X40,
        EdiDocumentExported = 0X80,
        TransportDocumentExported = 0X100,
        PackingSlipExported = 0X200,
        TransportDocumentPrinted = 0X400,
        /// <summary>
        /// The numbered names (Exported2, Exported3, NotificationSent2) are separate bits,
        /// independent of Exported and NotificationSent.
        /// </summary>
        Exported2 = 0X800,
        StockUpdatedFromCountDraft = 0X1000,
        InternalExported = 0X2000,
        InternalExportFailed = 0X4000,
        InternalExportRetry = 0X8000,
        XmlExported = 0X10000,
        ProductionOrderCreated = 0X20000,
        Calculated = 0X40000,
        Delivered = 0X80000,
        NotificationSent2 = 0X100000,
        /// <summary>
        /// The enum's underlying type is Int32, so one more flag fits at each remaining bit
        /// position up to 0x40000000; 0x80000000 would turn the value negative.
        /// </summary>
        Exported3 = 0X200000
    }
    
    /// <summary>
    /// Represents the status of a print job.
    /// </summary>
    public enum PrintJobStatus : Byte
    {
        /// <summary>
        /// Represents print job that has not been sent to printer.
        /// </summary>
        NotPrinted = 0,
        /// <summary>
        /// Represents  a successfull print job.
        /// </summary>
        Printed = 1,
        /// <summary>
        /// Represents  a failed print job.
        /// </summary>
        Failed = 2,
        /// <summary>
        /// Represents a print job that got printed locally instead of on printer.
        /// </summary>
        PrintedLocally = 4
    }

    /// <summary>
    /// The type of printer queue.
    /// </summary>
    public enum PrinterQueueType : Byte
    {
        /// <summary>
        /// The SolviTo print queue.
        /// </summary>
        SolviToPrintQueue = 0,
        /// <summary>
        /// The Local print queue.
        /// </summary>
        LocalPrintQueue = 1
    }

    /// <summary>
    /// Represent the a status value.
    /// </summary>
    public enum Status : Int32
    {
        /// <summary>
        /// Represents any status value.
        /// </summary>
        Any = 0,
        /// <summary>
        /// Represents a open status value.
        /// </summary>
        Open = 1,
        /// <summary>
        /// Represents a completed status value.
        /// </summary>
        Completed = 2,
    }

    /// <summary>
    /// Represents the stock balance durability date type.
    /// </summary>
    public enum StockDurabilityDateType : Int32
    {
        /// <summary>
        /// Represent a stock balance without durability date.
        /// </summary>
        None = 0,
        /// <summary>
        /// Represents a stock balance with a durability date.
        /// </summary>
        Date = 1,
        /// <summary>
        /// Represent a stock balance with a durability date and time.
        /// </summary>
        DateTime = 2
    }
    
    /// <summary>
    /// Represents error codes from API.
    /// </summary>
    public enum BusinessError : Int32
    {
        #region Application Specific Errors

        /// <summary>
        /// Represents a data not found error.
        /// </summary>
        DataNotFound = 10,
        /// <summary>
        /// Represents a data update error.
        /// </summary>
        DataUpdateError = 11,
        /// <summary>
        /// Represents a data insert error.
        /// </summary>
        DataInsertError = 12,
        /// <summary>
        /// Represents a data already exist error.
        /// </summary>
        DataAlreadyExists = 14,
        /// <summary>
        /// Represents a element locked error.
        /// </summary>
        ElementLocked = 20,
        /// <summary>
        /// Represents a element not available error.
        /// </summary>
        ElementNotAvailable = 21,
        /// <summary>
        /// Represents a element not opened error.
        /// </summary>
        ElementNotOpened = 22,

        /// <summary>
        /// Represents an error when a process would result in negative stock balance.
        /// </summary>
        StockBallanceNegativeError = 30,
        #endregion
        #region General Errors

        /// <summary>
        /// Represents a generic error.
        /// </summary>
        General = 1000,
        /// <summary>
        /// Represents a wrong parameter error.
        /// </summary>
        Parameters = 1001,

        #endregion
    }

    /// <summary>
    /// Represents the image type.
    /// </summary>
    public enum ImageType : Int32
    {
        /// <summary>
        /// Represents unknown image type.
        /// </summary>
        None = 0,
        /// <summary>
        /// Represent a product image.
        /// </summary>
        ProductImage = 1,
        /// <summary>
        /// Represent a layout symbol.
        /// </summary>
        LayoutSymbol = 2,
        /// <summary>
        /// Represent a layout background.
        /// </summary>
        LayoutBackground = 3,
        /// <summary>
        /// Represent an allergen symbol.
        /// </summary>
        AllergenSymbol = 4,

        /// <summary>
        /// Represents any other image.
        /// </summary>
        Other = 100,
    }
}
