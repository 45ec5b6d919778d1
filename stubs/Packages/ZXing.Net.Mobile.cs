// Stands in for the NuGet packages ZXing.Net.Mobile and ZXing.Net.Mobile.Forms, their shared part
// (namespaces ZXing.Mobile and ZXing.Net.Mobile.Forms): the scanner page and its default overlay.
// There is no camera, so the page never reports a code: it shows the overlay until it is closed
// (Back), which the caller takes as a cancelled scan. Results are ZXing.Net's (served) Result.
// The Android part is in Android/ZXing.Net.Mobile.cs.
using System;
using Xamarin.Forms;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool? AssumeGS1 { get; set; }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(ZXing.Result result);

    public class ZXingDefaultOverlay : Grid
    {
        private readonly Button _flash;

        public ZXingDefaultOverlay()
        {
            _flash = new Button { Text = "Flash", IsVisible = false, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            _flash.Clicked += (sender, e) => FlashButtonClicked?.Invoke(_flash, e);
            Children.Add(_flash, 1, 0);
        }

        public event EventHandler FlashButtonClicked;

        public bool ShowFlashButton
        {
            get => _flash.IsVisible;
            set => _flash.IsVisible = value;
        }
    }

    public class ZXingScannerPage : ContentPage
    {
        public ZXingScannerPage(ZXing.Mobile.MobileBarcodeScanningOptions options = null, View customOverlay = null)
        {
            Content = customOverlay ?? new ZXingDefaultOverlay();
        }

        public event ScanResultDelegate OnScanResult;

        public bool HasTorch => false;
        public bool IsScanning { get; set; }
        public string DefaultOverlayTopText { get; set; }
        public string DefaultOverlayBottomText { get; set; }

        public void ToggleTorch()
        {
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Console.WriteLine("[ZXing] no camera: nothing to scan");
        }
    }
}
