/*
 * Bluetooth contract: open a device by MAC address, with or without secure mode, then write bytes
 * or use its disposable streams.
 */
using System;
using System.IO;

namespace TorsaLin.DependencyServices
{
    public interface IBluetoothDevice : IDisposable
    {
        void Write(byte[] data);
        Stream OutputStream { get; }
        Stream InputStream { get;  }
    }

    public interface IBluetoothPrint
    {
        IBluetoothDevice Open(string mac, bool secure);
        IBluetoothDevice Open(string mac);
    }
}
