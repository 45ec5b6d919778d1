/*
 * Maps the Country table: each row holds a name and a currency under a string ID.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("Country")]
    public class Country
    {
        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }

        public string Currency { get; set; }
    }
}
