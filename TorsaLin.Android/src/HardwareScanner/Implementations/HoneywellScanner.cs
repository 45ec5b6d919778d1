/*
 * Drives a Honeywell scanner through the AIDC library and forwards each decoded barcode as a
 * "BarcodeEvent" message. Enabling is asynchronous: SetEnabled tears down any existing reader and
 * requests a new manager. The manager's OnCreated callback then builds, configures and claims a
 * reader. Pause and Resume release and claim that reader, and _claimed keeps both calls
 * idempotent. Release disposes everything, so a later SetEnabled starts fresh.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Honeywell.Aidc;
using Java.Lang;
using Xamarin.Forms;
using Barcode = TorsaLin.Barcode.Barcode;
using Symbology = TorsaLin.Barcode.Symbology;

namespace TorsaLin.Android.HardwareScanner.Implementations
{
    internal class HoneywellScanner : Java.Lang.Object, IHardwareScanner, AidcManager.ICreatedCallback, BarcodeReader.IBarcodeListener
    {
        private readonly Context _context;

        private AidcManager _manager;
        private BarcodeReader _barcodeReader;
        /// <summary>
        /// True only between a successful Claim and the next release of the reader. Pause and
        /// Resume check it so that neither call is repeated.
        /// </summary>
        private bool _claimed;
        /// <summary>
        /// Holds the requested state. OnCreated checks it again because the manager arrives later,
        /// and the request may have changed by then.
        /// </summary>
        private bool _enabled;

        public HoneywellScanner(Context context)
        {
            _context = context;
        }

        void IHardwareScanner.SetEnabled(bool enabled)
        {
            Log.Debug(ProductInformation.Product, $@"HoneywellScanner: SetEnabled enabled={enabled}");
            _enabled = enabled;

            Release();

            if (enabled)
            {
                AidcManager.Create(_context, this);
            }
        }

        private void Release()
        {
            ((IHardwareScanner) this).Pause();

            // Pause has already run, so the reader's claim is released before the listener is
            // removed and the reader is disposed.
            _barcodeReader?.RemoveBarcodeListener(this);
            _barcodeReader?.Dispose();
            _barcodeReader = null;

            _manager?.Dispose();
            _manager = null;
        }

        void IHardwareScanner.Pause()
        {
            if (_barcodeReader == null)
                return;

            if (!_claimed)
                return;

            Log.Debug(ProductInformation.Product, $@"HoneywellScanner: Pause");

            try
            {
                _barcodeReader.Release();
            }
            catch (System.Exception e)
            {
                Log.Error(ProductInformation.Product, "HoneywellScanner: Scanner unavailable: " + e.Message);
            }

            _claimed = false;
        }

        void IHardwareScanner.Resume()
        {
            if (_barcodeReader == null)
                return;

            if (_claimed)
                return;

            Log.Debug(ProductInformation.Product, $@"HoneywellScanner: Resume");

            try
            {
                // _claimed is set only after Claim succeeds, so a failed claim is logged and a
                // later Resume tries again.
                _barcodeReader.Claim();
                _claimed = true;
            }
            catch (System.Exception e)
            {
                Log.Error(ProductInformation.Product, "HoneywellScanner: Scanner unavailable: " + e.Message);
            }
        }

        void AidcManager.ICreatedCallback.OnCreated(AidcManager manager)
        {
            // The scanner was disabled while the manager was being created, so the new manager is
            // disposed and no reader is made.
            if (!_enabled)
            {
                manager.Dispose();
                return;
            }

            // A manager from an earlier callback is released, so only one reader listens.
            Release();

            _manager = manager;
            _barcodeReader = manager.CreateBarcodeReader();
            _barcodeReader.AddBarcodeListener(this);

            Log.Debug(ProductInformation.Product, $@"HoneywellScanner: Found scanner");

            // Readers without this property throw UnsupportedPropertyException, which is ignored
            // so that setup continues.
            try
            {
                _barcodeReader.SetProperty("TRIG_CONTROL_MODE", "autoControl");
            }
            catch (UnsupportedPropertyException)
            {
            }

            // Keys set to true turn those decoders and options on, and NTF_BAD_READ_ENABLED is set
            // to false. All of them are applied in one SetProperties call before the reader is
            // claimed.
            var dict = new Dictionary<string, Java.Lang.Object>
            {
                {"DEC_EAN13_ENABLED", true},
                {"DEC_PDF417_ENABLED", true},
                {"DEC_QR_ENABLED", true},
                {"DEC_CODE128_ENABLED", true},
                {"DEC_AZTEC_ENABLED", true},
                {"DEC_GS1_128_ENABLED", true},
                {"DEC_CODE39_ENABLED", true},
                {"DEC_UPCA_ENABLE", true},
                {"DEC_CODE93_ENABLED", true},
                {"DEC_EAN13_CHECK_DIGIT_TRANSMIT", true},
                {"DEC_UPCA_CHECK_DIGIT_TRANSMIT", true},
                {"DEC_WINDOW_MODE", true},
                {"NTF_BAD_READ_ENABLED", false},
            };

            _barcodeReader.SetProperties(dict);
            ((IHardwareScanner) this).Resume();
        }

        void BarcodeReader.IBarcodeListener.OnBarcodeEvent(BarcodeReadEvent p0)
        {
            var barcode = new global::TorsaLin.Barcode.Barcode {BarcodeData = p0.BarcodeData};
            // Maps the reader's CodeId to the app's symbology. Any ID not listed here yields
            // Unknown, and the raw data is passed on unchanged.
            switch (p0.CodeId)
            {
                case "d":
                    barcode.Symbology = Symbology.Ean13;
                    break;
                case "r":
                    barcode.Symbology = Symbology.Pdf417;
                    break;
                case "s":
                    barcode.Symbology = Symbology.QrCode;
                    break;
                case "j":
                    barcode.Symbology = Symbology.Code128;
                    break;
                case "I":
                    barcode.Symbology = Symbology.Gs1128;
                    break;
                default:
                    barcode.Symbology = Symbology.Unknown;
                    break;
            }

            // The Barcode is sent as the sender, so code listening for "BarcodeEvent" must
            // subscribe with that sender type.
            MessagingCenter.Send(barcode, "BarcodeEvent");
        }

        void BarcodeReader.IBarcodeListener.OnFailureEvent(BarcodeFailureEvent p0)
        {
        }
    }
}
