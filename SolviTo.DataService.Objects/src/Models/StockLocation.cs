/*
 * A named location inside the stock given by StockID, with a deleted flag.
 */
namespace SolviTo.DataService.Models
{
    public class StockLocation
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public int StockID { get; set; }
    }
}
