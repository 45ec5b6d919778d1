namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="ProjectGroup"/>.
    /// </summary>
    public class ProjectGroupListFilter : Filter
    {
        /// <summary>
        /// Specifies a project group name to be used as filter.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Specifies a customer identifier to be used as filter.
        /// </summary>
        public int? CustomerNumber { get; set; }
    }
}
