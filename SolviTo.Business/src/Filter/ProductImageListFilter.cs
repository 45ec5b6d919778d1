namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of images for a product.
    /// </summary>
    public class ProductImageListFilter : ImageListFilter
    {
        /// <summary>
        /// Specifies a product identifier to be used as filter.
        /// </summary>
        public string ProductID { get; set; }
        /// <summary>
        /// Specifies a image number to be used as filter.
        /// </summary>
        public int? ImageNumber { get; set; }
        /// <summary>
        /// Specifies if the imahe is the default for the product.
        /// </summary>
        public bool? Default { get; set; }
        /// <summary>
        /// Specifies a packning level to be used as filter.
        /// </summary>
        public byte? PackLevel { get; set; }
        /// <summary>
        /// Specifies a packning level number to be used as filter.
        /// </summary>
        public byte? PackLevelNumber { get; set; }
        /// <summary>
        /// Specifies a sum level to be used as filter.
        /// </summary>
        public byte? SumLevel { get; set; }
        /// <summary>
        /// Specifies a printer main type to be used as filter.
        /// </summary>
        public byte? PrinterMainTypeID { get; set; }
    }
}
