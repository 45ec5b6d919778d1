namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a project.
    /// </summary>
    public class Project
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string ProjectNumber { get; set; }
        public string Description { get; set; }
    }
}
