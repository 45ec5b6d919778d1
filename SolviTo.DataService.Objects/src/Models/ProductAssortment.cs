namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a product assortment; the ID is a code.
    /// </summary>
    public class ProductAssortment
    {
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
