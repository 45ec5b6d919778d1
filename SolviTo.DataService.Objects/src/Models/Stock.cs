namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a stock.
    /// </summary>
    public class Stock
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Deleted { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
