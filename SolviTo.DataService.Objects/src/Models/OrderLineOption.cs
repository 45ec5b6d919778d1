/*
 * Lookup record for an order line option: ID, soft-delete flag and name, with an optional option
 * number and category.
 */
namespace SolviTo.DataService.Models
{
    public class OrderLineOption
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public int? OptionNumber { get; set; }
        public string Name { get; set; }
        public int? Category { get; set; }
    }
}
