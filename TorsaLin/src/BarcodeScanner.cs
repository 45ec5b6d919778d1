/*
 * Scans one barcode and returns its text, or null when the scan is cancelled or stops without a
 * result. With a Scandit license in the options it drives the shared Scandit picker and completes
 * a TaskCompletionSource from its scan and stop events. Without one it pushes a ZXing scanner page
 * modally. That page completes when a code is read, Back is pressed or the page disappears.
 */
using System;
using ZXing.Net.Mobile.Forms;
using Scandit.BarcodePicker.Unified;
using Scandit.BarcodePicker.Unified.Abstractions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Linq;

namespace TorsaLin
{
  public static class BarcodeScanner
  {
    /// <summary>
    /// One picker for the whole process, taken once in the static constructor and reused by every
    /// Scan call.
    /// </summary>
    private static readonly IBarcodePicker _picker;

    static BarcodeScanner()
    {
      _picker = ScanditService.BarcodePicker;
    }

    public static async Task<string> Scan(INavigation navigation, string overlayTopText = "", string overlayBottomText = "")
    {
      // A null or empty license selects the ZXing path.
      if (string.IsNullOrEmpty(Application.Options.ScanditLicense))
      {
        return await ZXingScan(navigation, overlayTopText, overlayBottomText);
      }

      TaskCompletionSource<string> tcs = null;
      var settings = _picker.GetDefaultScanSettings();
      settings.CameraPositionPreference = CameraPosition.WorldFacing;
      foreach (var symbology in new Symbology[] { Symbology.Qr, Symbology.Ean13, Symbology.Ean8, Symbology.Pdf417, Symbology.Code128, Symbology.Code11, Symbology.Code39, Symbology.Interleaved2Of5, Symbology.DataMatrix, Symbology.Aztec })
      {
        settings.EnableSymbology(symbology, true);
      }

      // Settings are applied before the handlers are attached and scanning starts.
      await _picker.ApplySettingsAsync(settings);


      tcs = new TaskCompletionSource<string>();

      _picker.DidScan += Picker_DidScan;
      _picker.DidStop += Picker_DidStop;

      await _picker.StartScanningAsync(false);
      return await tcs.Task;

      void Picker_DidScan(ScanSession session)
      {
        session.StopScanning();
        // Takes the last newly recognised code, or null if there is none. TrySetResult keeps a
        // later stop event, which sets null, from overwriting this result.
        tcs.TrySetResult(session.NewlyRecognizedCodes.LastOrDefault()?.Data);
      }

      void Picker_DidStop(DidStopReason reason)
      {
        // Handlers are removed on stop, so the next Scan call attaches fresh ones with their own
        // tcs.
        _picker.DidScan -= Picker_DidScan;
        _picker.DidStop -= Picker_DidStop;

        tcs.TrySetResult(null);
      }

    }

    private static Task<string> ZXingScan(INavigation navigation, string overlayTopText = "", string overlayBottomText = "")
    {
      var tcs = new TaskCompletionSource<string>();

      var zxingOverlay = new ZXingCustomOverlay();
      var zxingOptions = new ZXing.Mobile.MobileBarcodeScanningOptions { AssumeGS1 = true };

      var scan = new ZXingScannerPage(zxingOptions, zxingOverlay);
      scan.On<iOS>().SetUseSafeArea(true);
      zxingOverlay.ShowFlashButton = scan.HasTorch;
      scan.DefaultOverlayTopText = overlayTopText;
      scan.DefaultOverlayBottomText = overlayBottomText;

      // Closing the page any other way completes with null. This handler is removed before a scan
      // or Back pops the page, so that pop does not set null first.
      EventHandler onDisappearing = (s, e) =>
      {
        tcs.TrySetResult(null);
      };
      scan.Disappearing += onDisappearing;

      // Scan results and Back presses can queue several main-thread callbacks; the flag lets only
      // the first one pop the page and set the result.
      var ended = false;
      Action<string> onEndScanAction = result =>
      {
        // Stops the camera at once, before the queued main-thread work runs.
        scan.IsScanning = false;
        Device.BeginInvokeOnMainThread(async () =>
        {
          if (ended) return;
          ended = true;
          scan.Disappearing -= onDisappearing;
          await navigation.PopModalAsync(false);
          // Only the first queued result reaches this point; later ones return early above.
          tcs.SetResult(result);
        });
      };

      scan.OnScanResult += b =>
      {
        onEndScanAction(b.Text);
      };

      zxingOverlay.BackClicked += () =>
      {
        onEndScanAction(null);
      };

      // The flash button only shows when the page reports a torch, as set above.
      zxingOverlay.FlashClicked += scan.ToggleTorch;

      navigation.PushModalAsync(scan, false);

      return tcs.Task;
    }

    /// <summary>
    /// The default ZXing overlay with a Back button added in its top-left grid cell. Both events
    /// start with an empty handler, so they can be raised without a null check.
    /// </summary>
    internal class ZXingCustomOverlay : ZXingDefaultOverlay
    {
      internal event Action BackClicked = () => { };

      internal event Action FlashClicked = () => { };

      internal ZXingCustomOverlay(bool isBackVisible = true)
      {
        FlashButtonClicked += (sender, e) => { FlashClicked(); };

        var back = new Button
        {
          Text = "Back",
          HorizontalOptions = LayoutOptions.Start,
          VerticalOptions = LayoutOptions.Start,
          TextColor = Color.White,
          IsVisible = isBackVisible,
          Padding = 10
        };

        back.Clicked += (sender, e) => { BackClicked(); };
        Children.Add(back, 0, 0);
      }
    }
  }
}
