namespace SolviTo.DataService.Models
{
    /// <summary>
    /// Assortment of products.
    /// </summary>
    public class ProductAssortmentProductLink
    {
        /// <summary>
        /// ID of the product assortment.
        /// </summary>
        public string ProductAssortmentID { get; set; }

        /// <summary>
        /// Product ID included in the product assortment.
        /// </summary>
        public string ProductID { get; set; }
    }
}
