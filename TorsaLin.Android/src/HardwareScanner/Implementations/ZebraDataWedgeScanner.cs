/*
 * Receives barcodes from the DataWedge service on the device through broadcast intents and
 * forwards each one as a "BarcodeEvent" message. Resume registers this receiver, then sends
 * configuration broadcasts that create a profile named after the product if it is missing. Those
 * broadcasts set up the profile's barcode, keystroke and intent plugins, switch to the profile and
 * query the active profile. Replies arrive on the result action and are checked in OnReceive.
 * Scans arrive on the constant action and go to HandleBarcodeIntent. _enabled holds the requested
 * state, and _active records whether the receiver is registered.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Xamarin.Forms;
using Intent = Android.Content.Intent;
using Symbology = TorsaLin.Barcode.Symbology;

namespace TorsaLin.Android.HardwareScanner.Implementations
{
    internal class ZebraDataWedgeScanner : BroadcastReceiver, IHardwareScanner
    {
        private readonly Context _context;
        private bool _enabled;
        /// <summary>
        /// True only while the receiver is registered, so Pause unregisters at most once. Android
        /// throws when a receiver that is not registered is unregistered.
        /// </summary>
        private bool _active;

        /// <summary>
        /// ACTIVITY_INTENT_FILTER_ACTION is written into the profile's intent plugin and also
        /// registered in Resume's filter, so both places use the same action. The other constants
        /// name the extras read from each scan intent.
        /// </summary>
        public class Constants
        {
            public const string ACTIVITY_INTENT_FILTER_ACTION = "com.lexitgroup.BARCODE_ACTION";
            public const string DATAWEDGE_INTENT_KEY_SOURCE = "com.symbol.datawedge.source";
            public const string DATAWEDGE_INTENT_KEY_DATA = "com.symbol.datawedge.data_string";
            public const string DATAWEDGE_INTENT_KEY_LABEL_TYPE = "com.symbol.datawedge.label_type";
        }

        public ZebraDataWedgeScanner(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Always pauses first, so enabling an active scanner unregisters it and then runs the full
        /// registration and configuration again.
        /// </summary>
        void IHardwareScanner.SetEnabled(bool enabled)
        {
            _enabled = enabled;
            Log.Debug(ProductInformation.Product, $@"{nameof(ZebraDataWedgeScanner)}: SetEnabled _enabled={_enabled}");

            ((IHardwareScanner) this).Pause();
            if (enabled)
            {
                ((IHardwareScanner) this).Resume();
            }
        }

        void IHardwareScanner.Pause()
        {
            Log.Debug(ProductInformation.Product, $@"{nameof(ZebraDataWedgeScanner)}: Pause _enabled={_enabled}");
            if (_active)
            {
                _context.UnregisterReceiver(this);
            }

            _active = false;
        }

        void IHardwareScanner.Resume()
        {
            Log.Debug(ProductInformation.Product, $@"{nameof(ZebraDataWedgeScanner)}: Resume _enabled={_enabled}");

            // Registration requires the enabled flag. Calling Resume again while already active
            // does nothing, so the configuration broadcasts are not resent.
            if (_enabled && !_active)
            {
                var filter = new IntentFilter();
                filter.AddCategory(Intent.CategoryDefault);
                filter.AddAction(Constants.ACTIVITY_INTENT_FILTER_ACTION);
                filter.AddAction("com.symbol.datawedge.api.RESULT_ACTION");
                // The receiver is registered before any command is sent, so the result broadcasts
                // those commands ask for can be received.
                _context.RegisterReceiver(this, filter);

                // The three SET_CONFIG broadcasts all name the same profile with
                // CREATE_IF_NOT_EXIST. Whichever is handled first creates the profile, and the
                // others add their plugin. The switch command is sent after all three.
                ConfigureBarcode();
                ConfigureKeystroke();
                ConfigureIntent();
                SwithProfile();

                // Query for the active profile
                var i = new Intent();
                i.SetAction("com.symbol.datawedge.api.ACTION");
                // The reply carries RESULT_GET_ACTIVE_PROFILE, and OnReceive only logs it.
                i.PutExtra("com.symbol.datawedge.api.GET_ACTIVE_PROFILE", "");
                _context.SendBroadcast(i);
                // _active is set before any reply has come back; a failed command only shows a
                // toast from OnReceive.
                _active = true;
            }
        }

        /// <summary>
        /// Asks the service to make the product profile active. SEND_RESULT with the command
        /// identifier requests a result broadcast, which OnReceive turns into a toast for any
        /// result other than SUCCESS.
        /// </summary>
        private void SwithProfile()
        {
            var intent = new Intent();
            intent.SetAction("com.symbol.datawedge.api.ACTION");
            intent.PutExtra("com.symbol.datawedge.api.SWITCH_TO_PROFILE", ProductInformation.Product);
            intent.PutExtra("SEND_RESULT", "true");
            intent.PutExtra("COMMAND_IDENTIFIER", "123456789");
            _context.SendBroadcast(intent);
        }

        /// <summary>
        /// Configures the intent output plugin to deliver each scan with the constant action, which
        /// matches this receiver's filter.
        /// </summary>
        private void ConfigureIntent()
        {
            // Configure the created profile (intent plugin)
            var profileConfig = new Bundle();
            profileConfig.PutString("PROFILE_NAME", ProductInformation.Product);
            profileConfig.PutString("PROFILE_ENABLED", "true");
            profileConfig.PutString("CONFIG_MODE", "CREATE_IF_NOT_EXIST");

            var intentConfig = new Bundle();
            intentConfig.PutString("PLUGIN_NAME", "INTENT");

            var prop = new Bundle();
            prop.PutString("intent_category", "");
            prop.PutString("intent_delivery", "2");
            prop.PutString("intent_action", Constants.ACTIVITY_INTENT_FILTER_ACTION);
            prop.PutString("intent_output_enabled", "true");
            prop.PutString("intent_flag_receiver_foreground", "false");
            intentConfig.PutBundle("PARAM_LIST", prop);

            profileConfig.PutBundle("PLUGIN_CONFIG", intentConfig);

            var i = new Intent();
            i.SetAction("com.symbol.datawedge.api.ACTION");
            i.PutExtra("SEND_RESULT", "true");
            i.PutExtra("COMMAND_IDENTIFIER", "123456789");
            i.PutExtra("com.symbol.datawedge.api.SET_CONFIG", profileConfig);
            _context.SendBroadcast(i);
        }

        /// <summary>
        /// Sets keystroke_output_enabled to false in the same profile, so scan data reaches the app
        /// through the intent plugin configured in ConfigureIntent.
        /// </summary>
        private void ConfigureKeystroke()
        {
            var profileConfig = new Bundle();
            profileConfig.PutString("PROFILE_NAME", ProductInformation.Product);
            profileConfig.PutString("PROFILE_ENABLED", "true");
            profileConfig.PutString("CONFIG_MODE", "CREATE_IF_NOT_EXIST");

            var keystroke = new Bundle();
            keystroke.PutString("PLUGIN_NAME", "KEYSTROKE");

            var prop = new Bundle();
            prop.PutString("keystroke_output_enabled", "false");
            keystroke.PutBundle("PARAM_LIST", prop);

            profileConfig.PutBundle("PLUGIN_CONFIG", keystroke);

            var i = new Intent();
            i.SetAction("com.symbol.datawedge.api.ACTION");
            i.PutExtra("SEND_RESULT", "true");
            i.PutExtra("COMMAND_IDENTIFIER", "123456789");
            i.PutExtra("com.symbol.datawedge.api.SET_CONFIG", profileConfig);
            _context.SendBroadcast(i);
        }


        /// <summary>
        /// Enables barcode input with automatic scanner selection in the product profile.
        /// </summary>
        private void ConfigureBarcode()
        {
            // Configure the created profile (main profile)
            var profileConfig = new Bundle();
            profileConfig.PutString("PROFILE_NAME", ProductInformation.Product);
            profileConfig.PutString("PROFILE_ENABLED", "true");
            profileConfig.PutString("CONFIG_MODE", "CREATE_IF_NOT_EXIST");

            // Configure barcode input plugin
            var barcodeConfig = new Bundle();
            barcodeConfig.PutString("PLUGIN_NAME", "BARCODE");

            var prop = new Bundle();
            prop.PutString("scanner_selection", "auto");
            prop.PutString("scanner_input_enabled", "true");
            barcodeConfig.PutBundle("PARAM_LIST", prop);

            profileConfig.PutBundle("PLUGIN_CONFIG", barcodeConfig);

            var i = new Intent();
            i.SetAction("com.symbol.datawedge.api.ACTION");
            i.PutExtra("SEND_RESULT", "true");
            i.PutExtra("COMMAND_IDENTIFIER", "123456789");
            i.PutExtra("com.symbol.datawedge.api.SET_CONFIG", profileConfig);
            _context.SendBroadcast(i);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var action = intent.Action;
            // A missing COMMAND extra becomes an empty string, so the Equals checks below cannot
            // throw.
            var command = intent.GetStringExtra("COMMAND") ?? string.Empty;

            switch (action)
            {
                case "com.symbol.datawedge.api.RESULT_ACTION":
                    // For SWITCH_TO_PROFILE and SET_CONFIG replies, any RESULT other than SUCCESS,
                    // including a missing one, shows a long toast. The toast includes RESULT_CODE
                    // from the RESULT_INFO bundle, or nothing after the colon when that code is
                    // absent.
                    if (command.Equals("com.symbol.datawedge.api.SWITCH_TO_PROFILE"))
                    {
                        var result = intent.GetStringExtra("RESULT") ?? string.Empty;
                        if (!result.Equals("SUCCESS"))
                        {
                            var code = intent.GetBundleExtra("RESULT_INFO")?.GetString("RESULT_CODE");
                            global::Android.Widget.Toast.MakeText(_context, "Unable set active DataWedge profile: " + code, ToastLength.Long).Show();
                        }
                    }
                    else if (command.Equals("com.symbol.datawedge.api.SET_CONFIG"))
                    {
                        var result = intent.GetStringExtra("RESULT") ?? string.Empty;
                        if (!result.Equals("SUCCESS"))
                        {
                            var code = intent.GetBundleExtra("RESULT_INFO")?.GetString("RESULT_CODE");
                            global::Android.Widget.Toast.MakeText(_context, "Unable set DataWedge config: " + code, ToastLength.Long).Show();
                        }
                    }
                    else if (intent.HasExtra("com.symbol.datawedge.api.RESULT_GET_ACTIVE_PROFILE"))
                    {
                        var result = intent.GetStringExtra("com.symbol.datawedge.api.RESULT_GET_ACTIVE_PROFILE");
                        Log.Debug(ProductInformation.Product, $@"{nameof(ZebraDataWedgeScanner)}: Active profile: {result}");
                    }
                    else
                    {
                        Log.Debug(ProductInformation.Product,
                            $@"{nameof(ZebraDataWedgeScanner)}: action={action}, command={command}");
                    }

                    break;
                // Scan intents sent by the intent plugin arrive here.
                case Constants.ACTIVITY_INTENT_FILTER_ACTION:
                    HandleBarcodeIntent(intent);
                    break;
                default:
                    Log.Debug(ProductInformation.Product,
                        $@"{nameof(ZebraDataWedgeScanner)}: action={action}, command={command}");
                    break;
            }
        }

        /// <summary>
        /// Intents without a source extra are dropped silently. Otherwise the label type is mapped
        /// to a symbology, with unknown or missing types giving Unknown, and the data string is
        /// sent even if it is null.
        /// </summary>
        private void HandleBarcodeIntent(Intent intent)
        {
            try
            {
                var source = intent.GetStringExtra(Constants.DATAWEDGE_INTENT_KEY_SOURCE);
                var data = intent.GetStringExtra(Constants.DATAWEDGE_INTENT_KEY_DATA);
                var labelType = intent.GetStringExtra(Constants.DATAWEDGE_INTENT_KEY_LABEL_TYPE);

                if (source != null)
                {
                    var symbology = Symbology.Unknown;
                    switch (labelType)
                    {
                        case "LABEL-TYPE-CODE128":
                            symbology = Symbology.Code128;
                            break;
                        case "LABEL-TYPE-CODE39":
                            symbology = Symbology.Code39;
                            break;
                        case "LABEL-TYPE-CODE93":
                            symbology = Symbology.Code93;
                            break;
                        case "LABEL-TYPE-EAN13":
                            symbology = Symbology.Ean13;
                            break;
                        case "LABEL-TYPE-PDF417":
                            symbology = Symbology.Pdf417;
                            break;
                        case "LABEL-TYPE-QRCODE":
                            symbology = Symbology.QrCode;
                            break;
                        case "LABEL-TYPE-UPCA":
                            symbology = Symbology.Upca;
                            break;
                        default:
                            symbology = Symbology.Unknown;
                            break;
                    }

                    MessagingCenter.Send(new Barcode.Barcode {BarcodeData = data, Symbology = symbology},
                        "BarcodeEvent");
                }
            }
            catch (System.Exception e)
            {
                Log.Error(ProductInformation.Product,
                    $@"{nameof(ZebraDataWedgeScanner)}: Error: " + e.Message);
            }
        }
    }
}
