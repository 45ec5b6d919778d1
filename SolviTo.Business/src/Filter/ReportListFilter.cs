namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.Report"/>.
    /// </summary>
    public class ReportListFilter : Filter
    {
        /// <summary>
        /// Specifies a report identifier to be used as filter.
        /// </summary>
        public int? ReportID { get; set; }
        /// <summary>
        /// Specifies a report category identifier to be used as filter.
        /// </summary>
        public byte? CategoryID { get; set; }
    }
}
