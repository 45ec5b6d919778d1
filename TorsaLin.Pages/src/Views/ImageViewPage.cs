/*
 * Shows an image in a frame with pinch-to-zoom and closes on tap through PopModalAsync, so tapping
 * closes the page only when it was pushed modally.
 */
using TorsaLin.Elements;
using Xamarin.Forms;

namespace TorsaLin.Pages.Views
{
    public class ImageViewPage : ContentPage
    {
        public ImageViewPage(ImageSource source)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, args) => {
                Navigation.PopModalAsync();
            };

            var image = new PinchToZoomImage() {
                Source = source,
                GestureRecognizers = { tap }
            };

            Content = new Frame() {
                Content = image
            };
        }
    }
}
