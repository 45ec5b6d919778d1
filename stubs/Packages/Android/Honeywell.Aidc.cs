// Stands in for the Honeywell AIDC scanner SDK binding (namespace Honeywell.Aidc), as TorsaLin.Android's
// HoneywellScanner calls it. This device has no Honeywell scanner service, so AidcManager.Create
// never calls back and no barcode event is raised.
using System.Collections.Generic;
using Android.Content;

namespace Honeywell.Aidc
{
    public class AidcManager : Java.Lang.Object
    {
        public interface ICreatedCallback
        {
            void OnCreated(AidcManager manager);
        }

        public static void Create(Context context, ICreatedCallback callback)
        {
        }

        public BarcodeReader CreateBarcodeReader() => new BarcodeReader();
    }

    public class BarcodeReader : Java.Lang.Object
    {
        public interface IBarcodeListener
        {
            void OnBarcodeEvent(BarcodeReadEvent p0);
            void OnFailureEvent(BarcodeFailureEvent p0);
        }

        public void AddBarcodeListener(IBarcodeListener listener)
        {
        }

        public void RemoveBarcodeListener(IBarcodeListener listener)
        {
        }

        public void Claim()
        {
        }

        public void Release()
        {
        }

        public void SetProperty(string name, string value)
        {
        }

        public void SetProperties(IDictionary<string, Java.Lang.Object> properties)
        {
        }
    }

    public class BarcodeReadEvent : Java.Lang.Object
    {
        public string BarcodeData { get; set; }
        public string CodeId { get; set; }
    }

    public class BarcodeFailureEvent : Java.Lang.Object
    {
    }

    public class UnsupportedPropertyException : System.Exception
    {
    }
}
