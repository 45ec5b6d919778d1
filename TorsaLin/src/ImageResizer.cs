/*
 * Forwards each resize to the platform's IImageResizer, resolved through DependencyService on
 * every call, with its arguments unchanged.
 */
using TorsaLin.DependencyServices;
using Xamarin.Forms;

namespace TorsaLin
{
    public static class ImageResizer
    {
        internal static void ResizeImage(string path, string thumb, int width, int height)
        {
            DependencyService.Get<IImageResizer>().ResizeImage(path, thumb, width, height);
        }
    }
}
