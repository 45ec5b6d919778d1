/*
 * Plain data holder for one supplier row: name, postal address and organisation number, with no
 * logic or validation.
 */
namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a supplier.
    /// </summary>
    public class Supplier
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string OrganisationNumber { get; set; }
    }
}
