/*
 * Order line option row with an option number, name and category, referenced from OrderLine
 * through OrderLineOptionID.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("OrderLineOption")]
    public class OrderLineOption
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string OptionNumber { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
    }
}
