namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Links a customer to a project group.
    /// </summary>
    public class CustomerProjectGroupLink
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public int ProjectGroupID { get; set; }
        public int CustomerNumber { get; set; }
    }
}
