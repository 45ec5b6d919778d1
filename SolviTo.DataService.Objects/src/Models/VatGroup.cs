namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a VAT group; the ID is a code.
    /// </summary>
    public class VatGroup
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public double Rate { get; set; }
    }
}
