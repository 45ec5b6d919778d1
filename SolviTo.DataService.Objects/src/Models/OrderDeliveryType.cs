namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of an order delivery type.
    /// </summary>
    public class OrderDeliveryType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
    }
}
