namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.OrderLineOption"/>.
    /// </summary>
    public class OrderLineOptionListFilter : Filter
    {
        /// <summary>
        /// Specifies an order line option identifier to be used as filter.
        /// </summary>
        public int? OrderLineOptionID { get; set; }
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
