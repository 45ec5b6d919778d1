namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a project group.
    /// </summary>
    public class ProjectGroup
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string ProjectGroupNumber { get; set; }
        public string Description { get; set; }
    }
}
