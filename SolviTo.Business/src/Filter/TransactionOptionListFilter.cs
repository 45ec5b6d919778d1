namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of transaction options.
    /// </summary>
    public class TransactionOptionListFilter : Filter
    {
        /// <summary>
        /// Specifies a transaction option identifier to be used as filter.
        /// </summary>
        public int? TransactionOptionID { get; set; }
        /// <summary>
        /// Specifies an option number to be used as filter.
        /// </summary>
        public int? OptionNumber { get; set; }
        /// <summary>
        /// Specifies a category to be used as filter.
        /// </summary>
        public int? Category { get; set; }
    }
}
