namespace SolviTo.DataService.Objects
{
    /// <summary>
    /// Delivery or invoice address of a sales order.
    /// </summary>
    public class Address
    {
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Code { get; set; }
        public string City { get; set; }
    }
}
