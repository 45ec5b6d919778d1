namespace SolviTo.DataService
{
    /// <summary>
    /// Values are 1 and 3; no member has the value 2.
    /// </summary>
    public enum ImageType
    {
        /// <summary>
        /// Product image
        /// </summary>
        ProductImage = 1,
        /// <summary>
        /// Layout background image
        /// </summary>
        LayoutBackground = 3
    }
}
