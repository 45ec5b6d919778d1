namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of districts.
    /// </summary>
    public class DistrictListFilter : Filter
    {
        /// <summary>
        /// Specifies a district identifier to be used as filter.
        /// </summary>
        public int? DistrictID { get; set; }
    }
}
