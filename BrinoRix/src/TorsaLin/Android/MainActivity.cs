/*
 * Android launcher activity that builds the application's configuration and, on Elo Touch
 * Solutions devices only, receives barcodes from a USB scan engine. OnCreate creates the engine
 * and passes the activity for every constructor argument, so the engine calls back into this
 * class. Each scan reaches OnBarcodeData, which turns the bytes into a Barcode and broadcasts it
 * through MessagingCenter.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TorsaLin;
using TorsaLin.Barcode;
using System;
using System.Reflection;
using Xamarin.Forms;
using Honeywell.Hedc_usb_com;
using System.Text;

namespace TorsaLin.Android
{
    [Activity(Label = "BrinoRix", MainLauncher = true, Icon = "@drawable/ic_launcher", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : CoreActivity, HEDCUsbCom.IOnImageListener, HEDCUsbCom.IOnBarcodeListener, HEDCUsbCom.IOnConnectionStateListener
    {
        /// <summary>
        /// Stays null on any device whose manufacturer does not match, so no scanner callbacks
        /// arrive there.
        /// </summary>
        HEDCUsbCom _engine;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The match is ordinal and ignores case, so "ELO TOUCH SOLUTIONS" also creates the
            // engine.
            if (string.Equals(Build.Manufacturer, "Elo Touch Solutions", StringComparison.OrdinalIgnoreCase))
                _engine = new HEDCUsbCom(this, this, this, this);
        }

        protected override ApplicationOptions Options
        {
            get
            {
                // The version is read from the installed package each time the property is read,
                // not cached.
                var version = PackageManager.GetPackageInfo(PackageName, 0).VersionName;

                var options = new ApplicationOptions
                {
                    ApplicationType = ApplicationType.GroundService,
                    Product = "BrinoRix",
                    Version = version,
                    LicenseCheck = false, 
                    DisableUpdate = true,
                    UseEmbeddedBrandImage = true,
                    CustomLanguageAssembly = typeof(MainActivity).GetTypeInfo().Assembly,
                    ScanditLicense = "<SCANDIT_LICENSE_KEY>" };
                // Each module type is added to the options before they are returned.
                options.Modules.Add<Module.LanvoRio.Module>();
                options.Modules.Add<Module.DrariNo.Module>();
                options.Modules.Add<Module.DradaRex.Module>();
                options.Modules.Add<Module.LanveTro.Module>();
                options.Modules.Add<Module.GarraVia.Module>();
                options.Modules.Add<Module.SylaTor.Module>();
                options.Modules.Add<Module.VelvoTro.Module>();
                options.Modules.Add<Module.EvdeVio.Module>();
                options.Modules.Add<Module.RalnoTia.Module>();
                options.Modules.Add<Module.TaxiAndHotel.Module>();
                options.Modules.Add<Module.HotelVoucherScan.Module>();

                return options;
            }
        }

       
        /// <summary>
        /// Connection state changes are ignored.
        /// </summary>
        public void OnConnectionStateEvent(HEDCUsbCom.ConnectionState p0) { }

        /// <summary>
        /// Image data from the engine is ignored.
        /// </summary>
        public void OnImageData(byte[] p0, int p1) { }

        public void OnBarcodeData(byte[] p0, int p1)
        {
            // Only the first p1 bytes are decoded; for example, p0 of length 64 with p1 = 12
            // yields a 12-byte string. The symbology is always set to Code128, whatever code was
            // scanned.
            var barcode = new TorsaLin.Barcode.Barcode() { BarcodeData = Encoding.UTF8.GetString(p0, 0, p1), Symbology = Symbology.Code128 };
            // Subscribers must listen for the "BarcodeEvent" message with sender type
            // TorsaLin.Barcode.Barcode, or they never receive the scan.
            MessagingCenter.Send(barcode, "BarcodeEvent");
        }
    }
}
