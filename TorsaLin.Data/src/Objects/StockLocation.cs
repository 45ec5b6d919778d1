/*
 * Named stock location row that refers to its stock through StockID.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("StockLocation")]
    public class StockLocation
    {
        [PrimaryKey]
        public string ID { get; set; }
        public string Name { get; set; }
        public string StockID { get; set; }
    }
}
