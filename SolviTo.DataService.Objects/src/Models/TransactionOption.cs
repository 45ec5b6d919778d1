/*
 * A selectable transaction option with an optional OptionNumber and Category, both ints, plus a
 * name and a deleted flag.
 */
namespace SolviTo.DataService.Models
{
    public class TransactionOption
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public int? OptionNumber { get; set; }
        public string Name { get; set; }
        public int? Category { get; set; }
    }
}
