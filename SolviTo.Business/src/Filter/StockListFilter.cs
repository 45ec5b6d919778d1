namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.Stock"/>.
    /// </summary>
    public class StockListFilter : Filter
    {
        /// <summary>
        /// Specifies a stock identifier to be used as filter.
        /// </summary>
        public int? StockID { get; set; }
        /// <summary>
        /// Specifies a stock group identifier to be used as filter.
        /// </summary>
        public int? GroupID { get; set; }
        /// <summary>
        /// Specifies a user identifier to be used as filter.
        /// </summary>
        public int? UserID { get; set; }
        /// <summary>
        /// Specifies an external user identifier to be used as filter.
        /// </summary>
        public int? ExternalUserID { get; set; }
    }
}
