/*
 * Maps the Stock table for SQLite, keyed by the string ID, with a name and three free info text
 * columns beside it.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    /// <summary>
    /// Stock row; Deleted is not stored.
    /// </summary>
    [Table("Stock")]
    public class Stock : IUpdatable<string>
    {
        [PrimaryKey]
        public string ID { get; set; }

        [Ignore]
        public bool Deleted { get; set; }

        public string Name { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
