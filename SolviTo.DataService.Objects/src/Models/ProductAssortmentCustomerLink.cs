namespace SolviTo.DataService.Models
{
    /// <summary>
    /// An assortment of products offered to a customer.
    /// </summary>
    public class ProductAssortmentCustomerLink
    {
        /// <summary>
        /// Customer number
        /// </summary>
        public int CustomerNumber { get; set; }

        /// <summary>
        /// ID of the product assortment
        /// </summary>
        public string ProductAssortmentID { get; set; }
    }
}
