namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Models.User"/>.
    /// </summary>
    public class UserListFilter : Filter
    {
        /// <summary>
        /// Specifies a user identifier to be used as filter.
        /// </summary>
        public int? UserID { get; set; }
        /// <summary>
        /// Specifies a chip identifier to be used as filter.
        /// </summary>
        public string ChipID { get; set; }
        /// <summary>
        /// Specifies a user name to be used as filter.
        /// </summary>
        public string Name { get; set; }
    }
}
