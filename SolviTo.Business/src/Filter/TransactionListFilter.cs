using SolviTo.Business.Models;
using System;

namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of transactions.
    /// </summary>
    public class TransactionListFilter : Filter
    {
        /// <summary>
        /// Specifies a transaction type to be used as filter.
        /// </summary>
        public TransactionType? Type { get; set; }
        /// <summary>
        /// Specifies an order identifier to be used as filter.
        /// </summary>
        public int? OrderID { get; set; }
        /// <summary>
        /// Specifies an ordert type to be used as filter.
        /// </summary>
        public OrderType? OrderType { get; set; }
        /// <summary>
        /// Specifies a end date to be used as filter on <see cref="Transaction.Time"/>.
        /// </summary>
        public DateTime? TransactionDateTo { get; set; }
        /// <summary>
        /// Specifies a start date to be used as filter on <see cref="Transaction.Time"/>.
        /// </summary>
        public DateTime? TransactionDateFrom { get; set; }

        /// <summary>
        /// Specifies a transaction identifier to be used as filter on <see cref="Models.Transaction.ParentID"/>.
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// Specifies a district identifier to be used as filter.
        /// </summary>
        public int? DistrictID { get; set; }
        /// <summary>
        /// Specifies a department identifier to be used as filter.
        /// </summary>
        public int? DepartmentID { get; set; }
        /// <summary>
        /// Specifies an operation identifier to be used as filter.
        /// </summary>
        public string OperationID { get; set; }
        /// <summary>
        /// Specifies a batch number to be used as filter.
        /// </summary>
        public string Batch { get; set; }
        /// <summary>
        /// Specifies a serial number to be used as filter.
        /// </summary>
        public string Serial { get; set; }
        /// <summary>
        /// Specifies a product number to be used as filter.
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies an information string to be used as filter.
        /// </summary>
        public string Info1 { get; set; }
        /// <summary>
        /// Specifies an information string to be used as filter.
        /// </summary>
        public string Info2 { get; set; }
        /// <summary>
        /// Specifies an information string to be used as filter.
        /// </summary>
        public string Info3 { get; set; }

        /// <summary>
        /// Specifies an Tracking Number to be used as filter. TrackingNumber1 is used for Tracking Information transactions.
        /// </summary>
        public int? TrackingNumber1 { get; set; }
        /// <summary>
        /// Specifies an Tracking Number to be used as filter. TrackingNumber2 is used for Tracking Information transactions.
        /// </summary>
        public int? TrackingNumber2 { get; set; }
        /// <summary>
        /// Specifies an Tracking Number to be used as filter. TrackingNumber3 is used for Tracking Information transactions.
        /// </summary>
        public int? TrackingNumber3 { get; set; }

        /// <summary>
        /// Specifies a Tracking Text to be used as filter. TrackingText1 is used for Tracking Information transactions.
        /// </summary>
        public string TrackingText1 { get; set; }
        /// <summary>
        /// Specifies a Tracking Text to be used as filter. TrackingText2 is used for Tracking Information transactions.
        /// </summary>
        public string TrackingText2 { get; set; }
        /// <summary>
        /// Specifies a Tracking Text to be used as filter. TrackingText3 is used for Tracking Information transactions.
        /// </summary>
        public string TrackingText3 { get; set; }
        /// <summary>
        /// Specifies a Tracking Text to be used as filter. TrackingText4 is used for Tracking Information transactions.
        /// </summary>
        public string TrackingText4 { get; set; }
        /// <summary>
        /// Specifies a Tracking Text to be used as filter. TrackingText5 is used for Tracking Information transactions.
        /// </summary>
        public string TrackingText5 { get; set; }

        /// <summary>
        /// Specifies a stock identifier to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
    }
}
