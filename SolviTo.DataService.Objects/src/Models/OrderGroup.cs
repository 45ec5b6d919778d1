/*
 * Lookup record for an order group holding a soft-delete flag, an integer ID and a name.
 */
namespace SolviTo.DataService.Models
{
    public class OrderGroup
    {
        public bool Deleted { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
