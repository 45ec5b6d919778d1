/*
 * SQLite entity for VAT groups with a string key, a name and a numeric Rate.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("VatGroup")]
    public class VatGroup
    {
        [PrimaryKey]
        public string ID { get; set; }

        public string Name { get; set; }

        public double Rate { get; set; }
    }
}
