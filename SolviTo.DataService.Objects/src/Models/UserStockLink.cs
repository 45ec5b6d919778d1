/*
 * Links a user ID to a stock ID under its own int ID, with a deleted flag.
 */
namespace SolviTo.DataService.Models
{
    public class UserStockLink
    {
        public int UserID { get; set; }
        public int StockID { get; set; }
        public bool Deleted { get; set; }
        public int ID { get; set; }
    }
}
