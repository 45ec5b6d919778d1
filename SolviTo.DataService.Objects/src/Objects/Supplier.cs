/*
 * Contact extended with postal and delivery address lines, a country, a search name, CustEAN, a
 * contact text and two order groups.
 */
namespace SolviTo.DataService.Objects
{
    public class Supplier : Contact
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string PostCode { get; set; }
        public string PostCity { get; set; }
        public string Country { get; set; }
        public string SearchName { get; set; }
        public string CustEAN { get; set; }
        /// <summary>
        /// Named like the base class Contact, but it holds a plain string, not a Contact object.
        /// </summary>
        public string Contact { get; set; }
        public string DeliveryAddress1 { get; set; }
        public string DeliveryAddress2 { get; set; }
        public string DeliveryPostCode { get; set; }
        public string DeliveryPostCity { get; set; }
        public OrderGroup OrderGroup { get; set; }
        public OrderGroup OrderGroup2 { get; set; }
    }
}
