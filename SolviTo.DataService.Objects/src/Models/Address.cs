namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a customer address; ID is unique per customer.
    /// </summary>
    public class Address
    {
        public int ID { get; set; }
        public int CustomerNumber { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public bool Primary { get; set; }
    }
}
