namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Links a project to a project group.
    /// </summary>
    public class ProjectGroupLink
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public int ProjectGroupID { get; set; }
        public int ProjectID { get; set; }
    }
}
