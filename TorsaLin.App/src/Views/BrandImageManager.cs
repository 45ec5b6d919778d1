/*
 * Shows a brand image that is either bundled with the app or downloaded into the app data
 * directory. In the downloaded case, each page appearance starts a background sync, limited to
 * once a day except on the first appearance, and then runs UpdateGui on the main thread. The
 * _updateImage flag decides whether UpdateGui rereads the file. As a result, the image is reloaded
 * only at start-up and after a sync that reports success.
 */
using System;
using Xamarin.Forms;

namespace TorsaLin.Views
{
    class BrandImageManager : Image
    {
        bool _updateImage;

        public BrandImageManager(ContentPage page)
        {
            IsVisible = false;
            HorizontalOptions = LayoutOptions.CenterAndExpand;

            if (Application.Options.UseEmbeddedBrandImage)
            {
                Source = "brand.png";
                IsVisible = true;
            }
            else
            {
                _firstAppearance = true;
                page.Appearing += _page_Appearing;
                _updateImage = true;
                // Shows any brand.png downloaded earlier, before the first sync finishes.
                Device.BeginInvokeOnMainThread(() => UpdateGui());
            }
        }




        bool _firstAppearance;
        void _page_Appearing(object sender, EventArgs e)
        {
            var firstAppearance = _firstAppearance;
            System.Threading.Tasks.Task.Run(() => UpdateBrandImage(firstAppearance));
            _firstAppearance = false;
        }




        async void UpdateBrandImage(bool forceUpdate = false)
        {
            if (TerminalConfiguration.System.GetBoolean("Branding", false))
            {
                var imageLastUpdateLocal = Application.Instance.LocalConfiguration.GetDateTime("LastUpdateBrandImage", DateTime.MinValue);
                if (imageLastUpdateLocal.AddDays(1) < DateTime.Now | forceUpdate)
                {
                    // The sync result decides whether UpdateGui reloads the file from disk.
                    _updateImage = await Sync.SolviToClient.UpdateBrandImage();
                    Application.Instance.LocalConfiguration.SetDateTime("LastUpdateBrandImage", DateTime.Now);
                }
            }
            Device.BeginInvokeOnMainThread(() => UpdateGui());
        }

        void UpdateGui()
        {
            if (TerminalConfiguration.System.GetBoolean("Branding", false))
            {
                if (_updateImage)
                {
                    try
                    {
                        var brandImagePath = System.IO.Path.Combine(FileSystem.AppDataDirectory, "brand.png");
                        if (System.IO.File.Exists(brandImagePath))
                        {
                            Source = ImageSource.FromFile(brandImagePath);
                            IsVisible = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Cleared even when the file is missing or loading threw, so nothing is
                    // retried until the next successful sync.
                    _updateImage = false;
                }
            }
            else
            {
                // When branding is switched off in configuration, any image already shown is
                // hidden.
                if (IsVisible) IsVisible = false;
            }
        }
    }
}
