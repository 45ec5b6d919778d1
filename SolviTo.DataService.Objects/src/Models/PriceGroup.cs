namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a price group.
    /// </summary>
    public class PriceGroup
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
