// Stands in for the NuGet package Xamd.ImageCarousel.Forms.Plugin, its Android renderer (namespace
// Xamd.ImageCarousel.Forms.Plugin.Droid): only ImageCarouselRenderer.Init is called, and the app
// shows no carousel, so it does nothing.
namespace Xamd.ImageCarousel.Forms.Plugin.Droid
{
    public static class ImageCarouselRenderer
    {
        public static void Init()
        {
        }
    }
}
