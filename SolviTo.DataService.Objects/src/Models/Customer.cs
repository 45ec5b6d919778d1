/*
 * Plain data holder for one customer row, with settable properties and no logic or validation, so
 * any value, null strings included, passes through unchanged.
 */
namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Sync row of a customer; ID is the customer number.
    /// </summary>
    public class Customer
    {
        public int ID { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string OrganisationNumber { get; set; }
        /// <summary>
        /// Nullable, so a customer can come without a price group; the same holds for DistrictID
        /// and UserID below.
        /// </summary>
        public int? PriceGroupID { get; set; }
        public int? DistrictID { get; set; }
        public int? UserID { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
    }
}
