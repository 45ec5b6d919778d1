namespace SolviTo.Business.Filter
{
    /// <summary>
    /// The filter used to get a list of images.
    /// </summary>
    public class ImageListFilter : Filter
    {
        /// <summary>
        /// Specifies an image category to be used as filter.
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// Specifies an image group identifier to be used as filter.
        /// </summary>
        public int? GroupID { get; set; }
        /// <summary>
        /// Specifies an image type to be used as filter.
        /// </summary>
        public ImageType? Type { get; set; }
    }
}
