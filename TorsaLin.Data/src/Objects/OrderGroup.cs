/*
 * Order group row holding a name under a string ID.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("OrderGroup")]
    public class OrderGroup
    {
        [PrimaryKey]
        public string ID { get; set; }    
        public string Name { get; set; }
    }
}
