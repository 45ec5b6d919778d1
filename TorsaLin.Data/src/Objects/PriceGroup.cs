/*
 * Price group row holding a string ID and a name.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("PriceGroup")]
    public class PriceGroup
    {
        [PrimaryKey]
        public string ID { get; set; }  
        public string Name { get; set; }
    }
}
