/*
 * Lookup record for a package type holding an ID, a soft-delete flag and a name.
 */
namespace SolviTo.DataService.Models
{
    public class PackageType
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
    }
}
