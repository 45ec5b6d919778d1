using SolviTo.Business.Tools;

namespace SolviTo.Business.Forms
{
    /// <summary>
    /// The form used to create or update a product.
    /// </summary>
    public class ProductForm : Form
    {
        /// <summary>
        /// The product number.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// The name of the product.
        /// </summary>
        public ValueWrapper<string> Name { get; set; }
        /// <summary>
        /// The identifier of the unit used by this product.
        /// </summary>
        public ValueWrapper<int> UnitID { get; set; }
        /// <summary>
        /// Specifies if the product is controlled in stock.
        /// </summary>
        public ValueWrapper<bool> StockControl { get; set; }
    }
}
