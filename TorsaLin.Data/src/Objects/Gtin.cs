/*
 * Maps GTIN numbers to product IDs, with both columns indexed so a lookup can start from either
 * side.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("Gtin")]
    public class Gtin : IUpdatable<int>
    {
        [PrimaryKey]
        public int ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        [Indexed]
        public string ProductID { get; set; }

        [Indexed]
        public string GtinNo { get; set; }
    }
}
