namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a country with its currency.
    /// </summary>
    public class Country
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Currency { get; set; }
    }
}
