namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of terminals.
    /// </summary>
    public class TerminalListFilter : Filter
    {
        /// <summary>
        /// Specifies a terminal identifier to be used as filter.
        /// </summary>
        public int? TerminalID { get; set; }
        /// <summary>
        /// Specifies a device identification to be used as filter.
        /// </summary>
        public string DeviceID { get; set; }
        /// <summary>
        /// Specifies a terminal name to be used as filter.
        /// </summary>
        public string Name { get; set; }
    }
}
