/*
 * Optional criteria for listing stock transactions by stock, location, product ID or serial; each
 * of them may be null.
 */
namespace SolviTo.DataService.Filter
{
    public class GetStockTransactionsFilter
    {
        public int? StockID { get; set; }

        public string Location { get; set; }

        public string ProductID { get; set; }

        public string Serial { get; set; }
    }
}
