namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.UserConfig"/>.
    /// </summary>
    public class UserConfigListFilter : Filter
    {
        /// <summary>
        /// Specifies a user identifier to be used as filter.
        /// </summary>
        public int? UserID { get; set; }
        /// <summary>
        /// Specifies a context to be used as filter.
        /// </summary>
        public string Context { get; set; }
        /// <summary>
        /// Specifies a key to be used as filter.
        /// </summary>
        public string Key { get; set; }
    }
}
