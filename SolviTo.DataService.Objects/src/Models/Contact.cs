namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a customer contact; ID is unique per customer.
    /// </summary>
    public class Contact
    {
        public int ID { get; set; }
        public int CustomerNumber { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public bool Primary { get; set; }
    }
}
