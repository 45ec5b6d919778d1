/*
 * Enumerates two kinds of image, a product image and a layout background, each with an explicit
 * number.
 */
namespace TorsaLin.Sync
{
    public enum ProductImageType
    {
        ProductImage = 0,
        LayoutBackground = 1,
    }
}
