/*
 * Opens an RFCOMM connection to a Bluetooth device by MAC address and wraps the connected socket
 * in a BluetoothDevice. Callers write raw bytes to that device and dispose it to close the
 * connection. Open(mac) always takes the insecure path. Open(mac, secure) chooses between an
 * authenticated and an unauthenticated socket to the same service UUID.
 */
using System.IO;
using TorsaLin.DependencyServices;
using Android.Bluetooth;
using Android.Util;
using Java.Util;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.BluetoothPrint))]

namespace TorsaLin.Android.DependencyServices
{
    class BluetoothPrint : IBluetoothPrint
    {
        public IBluetoothDevice Open(string mac, bool secure)
        {
            var adapter = BluetoothAdapter.DefaultAdapter;
            var activePrinter = adapter.GetRemoteDevice(mac);
            Log.Warn("TorsaLin", $@"Secure {secure}");
            BluetoothSocket _socket = null;
            if (secure)
            {
                _socket = activePrinter.CreateRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
            } 
            else
            {
                _socket = activePrinter.CreateInsecureRfcommSocketToServiceRecord(UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));
            }
            // Connect blocks until the link is up or throws, so Open only ever returns a device
            // that is already connected.
            _socket.Connect();
            return new BluetoothDevice
            {
                Socket = _socket
            };
        }

        public IBluetoothDevice Open(string mac)
        {
            return Open(mac, false);
        }
    }

    class BluetoothDevice : IBluetoothDevice
    {
        public BluetoothSocket Socket { get; internal set; }

        public Stream OutputStream => Socket.OutputStream;

        public Stream InputStream => Socket.InputStream;

        public void Dispose()
        {
            Socket?.Close();
        }

        public void Write(byte[] data)
        {
            Socket.OutputStream.Write(data, 0, data.Length);
            Socket.OutputStream.Flush();
            // Each Write blocks the calling thread for 500 ms after flushing, so a series of
            // writes is spaced at least that far apart.
            System.Threading.Thread.Sleep(500);
        }
    }
}
