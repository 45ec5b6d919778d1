/*
 * Exposes a product's thumbnail and large image as Xamarin.Forms image sources.
 */
using Xamarin.Forms;

namespace TorsaLin.Data.Objects
{
    public interface IProductImageInfo
    {
        ImageSource Thumbnail { get; }

        ImageSource LargeImage { get; }
    }
}
