/*
 * Product assortment row holding a string ID and a name.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("ProductAssortment")]
    public class ProductAssortment
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string Name { get; set; }    
    }
}
