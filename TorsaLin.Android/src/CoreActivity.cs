/*
 * Serves as the shared base activity that starts the Forms app. OnCreate registers crash
 * reporting, picks the UI language, initializes the Forms and plugin libraries, wires up NFC and
 * then loads App with the subclass's Options. The NFC adapter captured in OnCreate is shared by
 * OnResume and OnPause, which turn foreground dispatch on and off so that tag intents come back to
 * this same activity while it is in front. OnNewIntent forwards tag intents to the NFC plugin
 * instance and turns push-message intents into a sync message. Permission results are relayed to
 * the scanning and permissions plugins.
 */
using Android.App;
using Android.Runtime;
using Android.Views;
using HockeyApp.Android.Metrics;
using TorsaLin.Helpers;

namespace TorsaLin.Android
{
    /// <summary>
    /// Subclasses supply only Options; every other startup step happens here, in the order OnCreate
    /// lays out.
    /// </summary>
    public abstract class CoreActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        #region Fields

        /// <summary>
        /// Null on devices without NFC; OnResume and OnPause check it before enabling or disabling
        /// dispatch.
        /// </summary>
        private global::Android.Nfc.NfcAdapter _nfcDevice;
        /// <summary>
        /// The same instance the DependencyService hands out, so tags passed to it reach Forms code
        /// that resolved INfcForms.
        /// </summary>
        private Poz1.NFCForms.Droid.NfcForms _nfcForms;

        #endregion

        #region Properties

        /// <summary>
        /// Read once in OnCreate and passed into the App constructor.
        /// </summary>
        protected abstract ApplicationOptions Options { get; }

        #endregion

        #region Protected methods

        [System.Security.SecurityCritical]
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            try {
                // Registration errors are swallowed so crash reporting cannot stop startup.
                HockeyApp.Android.CrashManager.Register(this);
            } catch { }

            // Initialize language from Settings
            var lang = Settings.Language;
            // A stored language wins; with none stored (null or empty) the device locale's
            // language code is used.
            if (string.IsNullOrEmpty(lang))
            {
                L10N.Language = Java.Util.Locale.Default.Language;
            }
            else
            {
                L10N.Language = lang;
            }

            // Main initialization here
            Xamarin.Forms.Forms.Init(this, bundle);
            // These plugin inits run after Forms.Init and before LoadApplication, so the App built
            // below can use them.
            Xamd.ImageCarousel.Forms.Plugin.Droid.ImageCarouselRenderer.Init();
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            Acr.UserDialogs.UserDialogs.Init(this);

            HardwareScanner.HardwareScanner.Initialize(this);

            // Set before LoadApplication, which is where the Forms pages are built.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = TorsaLin.Android.Core.Resource.Layout.Toolbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = TorsaLin.Android.Core.Resource.Layout.TabLayout;

            var options = Options;

            var nfcManager = (global::Android.Nfc.NfcManager)GetSystemService(NfcService);
            // DefaultAdapter is null when the device has no NFC hardware, which leaves NFC
            // dispatch off.
            _nfcDevice = nfcManager.DefaultAdapter;

            // use plugin to handle NFC tags
            Xamarin.Forms.DependencyService.Register<Poz1.NFCForms.Abstract.INfcForms, Poz1.NFCForms.Droid.NfcForms>();
            // Registered and then fetched back so that _nfcForms is the very instance other code
            // gets from the DependencyService; the as-cast yields null if another implementation
            // is returned.
            _nfcForms = Xamarin.Forms.DependencyService.Get<Poz1.NFCForms.Abstract.INfcForms>() as Poz1.NFCForms.Droid.NfcForms;

            LoadApplication(new App(options));
        }

        // this method is intercepting the new intents and sending the info to the NfcForms to read the tag
        protected override void OnNewIntent(global::Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);

            // Only intents that carry an NFC Tag extra go to the plugin.
            if (intent?.GetParcelableExtra(global::Android.Nfc.NfcAdapter.ExtraTag) is global::Android.Nfc.Tag)
            {
                _nfcForms?.OnNewIntent(this, intent);
            }

            // An extra named google.message_id marks a push message; a SyncMessage is then sent
            // under NotificationReceived on the main thread.
            if (intent?.Extras?.ContainsKey("google.message_id") == true)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    Xamarin.Forms.MessagingCenter.Send(new SyncMessage(), "NotificationReceived");
                });
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_nfcDevice != null)
            {
                // SingleTop makes a tag scan reuse this running activity and arrive through
                // OnNewIntent, instead of starting a new one.
                var intent = new global::Android.Content.Intent(this, GetType()).AddFlags(global::Android.Content.ActivityFlags.SingleTop);
                var filters = new[] { new global::Android.Content.IntentFilter(global::Android.Nfc.NfcAdapter.ActionTechDiscovered) };
                // Each inner array holds a single tech, so a tag matching any one of them is
                // dispatched.
                var techLists = new[] { new[] { "android.nfc.tech.Ndef" }, new[] { "android.nfc.tech.MifareClassic" },
                    new[] { "android.nfc.tech.IsoDep" }, new[] { "android.nfc.tech.MifareUltralight" },
                    new[] { "android.nfc.tech.NdefFormatable" }, new[] { "android.nfc.tech.NfcA" },
                    new[] { "android.nfc.tech.NfcB" }, new[] { "android.nfc.tech.NfcF" },
                    new[] { "android.nfc.tech.NfcV" }};

                // Foreground dispatch is only allowed while the activity is resumed, which is why
                // OnPause turns it off again.
                _nfcDevice.EnableForegroundDispatch(this, global::Android.App.PendingIntent.GetActivity(this, 0, intent, 0), filters, techLists);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            _nfcDevice?.DisableForegroundDispatch(this);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            //Called when you request permission to use the camera
            ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Every result is handed to both plugins.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Returning true consumes the Menu key, so the base class never sees it.
            if (keyCode == Keycode.Menu)
            {
                // Do not do any system menu.
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }
        #endregion
    }
}
