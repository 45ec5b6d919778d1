// Stand-in for Mono.Android's Android.Bluetooth, Android.Media and Android.Graphics, as Cydevik.Sled and
// TorsaLin.Android use them. Bluetooth: an RFCOMM socket writes what it is sent to a file named after the device
// address in the app's data folder ($HOME), so a print can be read back; it reads nothing.
// Graphics: no pixel work; a bitmap knows its size (read from the JPEG/PNG header) and its encoded
// bytes, and Compress writes those bytes unchanged.
using System;
using System.IO;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();
        public string Name => System.Environment.MachineName;
        public BluetoothDevice GetRemoteDevice(string address) => new BluetoothDevice(address);
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice(string address) { Address = address; }
        public string Address { get; }
        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this);
        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(UUID uuid) => new BluetoothSocket(this);
    }

    public sealed class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;
        internal BluetoothSocket(BluetoothDevice device) { this.device = device; }

        public Stream InputStream { get; private set; }
        public Stream OutputStream { get; private set; }

        /// <summary>Opens $HOME/&lt;device address&gt; for appending.</summary>
        public void Connect()
        {
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), device.Address);
            OutputStream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.Read);
            InputStream = new MemoryStream(new byte[0], false);
        }

        public void Close()
        {
            OutputStream?.Dispose();
            InputStream?.Dispose();
        }
    }
}

namespace Android.Media
{
    public enum Orientation { Undefined = 0, Rotate180 = 3, Rotate90 = 6, Rotate270 = 8 }

    /// <summary>No EXIF reader: every attribute answers its default.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public ExifInterface(string filename) { }
        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }
}

namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    public class Matrix : Java.Lang.Object
    {
        internal float Degrees;
        public void SetRotate(float degrees) { Degrees = degrees; }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal byte[] Data;
        public int Width { get; internal set; }
        public int Height { get; internal set; }

        public enum CompressFormat { Jpeg = 0 }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap { Data = src.Data, Width = dstWidth, Height = dstHeight };

        /// <summary>A quarter turn swaps width and height.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var turn = m != null && Math.Abs(m.Degrees) % 180 == 90;
            return new Bitmap { Data = source.Data, Width = turn ? height : width, Height = turn ? width : height };
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(Data, 0, Data.Length);
            return true;
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
            public int InSampleSize { get; set; }
        }

        /// <summary>Reads the size from a PNG or JPEG header; null when the stream is neither.</summary>
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var d = ms.ToArray();
            int w = 0, h = 0;
            if (d.Length > 24 && d[0] == 0x89 && d[1] == 'P')
            {
                w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
            }
            else if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                for (int i = 2; i + 9 < d.Length && d[i] == 0xFF; i += 2 + (d[i + 2] << 8 | d[i + 3]))
                {
                    var marker = d[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = d[i + 5] << 8 | d[i + 6];
                        w = d[i + 7] << 8 | d[i + 8];
                        break;
                    }
                }
            }
            if (w == 0 || h == 0)
                return null;
            var sample = Math.Max(opts?.InSampleSize ?? 1, 1);
            if (opts != null) { opts.OutWidth = w / sample; opts.OutHeight = h / sample; }
            return opts != null && opts.InJustDecodeBounds ? null : new Bitmap { Data = d, Width = w / sample, Height = h / sample };
        }
    }
}
