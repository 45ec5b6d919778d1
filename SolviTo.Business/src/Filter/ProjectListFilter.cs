namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of <see cref="Project"/>.
    /// </summary>
    public class ProjectListFilter : Filter
    {
        /// <summary>
        /// Specifies a project name to be used as filter.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Specifies a project group identifier to be used as filter.
        /// </summary>
        public int? ProjectGroupID { get; set; }

        /// <summary>
        /// Specifies a customer identifier to be used as filter.
        /// </summary>
        public int? CustomerNumber { get; set; }
    }
}
