/*
 * SQLite link row pairing a user ID with a stock ID; the integer ID autoincrements.
 */
using SQLite;

namespace TorsaLin.Data.Objects
{
    [Table("UserStockLink")]
    public class UserStockLink
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        public string UserID { get; set; }

        public string StockID { get; set; }
    }
}
