/*
 * Reports identifiers of the Android device: the secure Android ID in upper case, the manufacturer
 * and model, the OS release, the Bluetooth adapter name and a local IPv4 address.
 */
using Android.App;
using Android.Bluetooth;
using Android.OS;
using Android.Provider;
using TorsaLin.DependencyServices;
using Java.Net;

[assembly: Xamarin.Forms.Dependency(typeof(TorsaLin.Android.DependencyServices.DeviceInfo))]

namespace TorsaLin.Android.DependencyServices
{
    internal class DeviceInfo : IDeviceInfo
    {
        public string DeviceID => Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId).ToUpper();

        /// <summary>
        /// Joined with one space; for example, manufacturer "abc" and model "X1" give "abc X1".
        /// </summary>
        public string HWVersion => Build.Manufacturer + " " + Build.Model;

        public string IPAddress
        {
            get
            {
                try
                {
                    // Walks every network interface and each of its addresses in enumeration
                    // order, returning the first IPv4 address that is not loopback. Returns null
                    // when none is found or when any step throws.
                    var enu = NetworkInterface.NetworkInterfaces;
                    while (enu.HasMoreElements)
                    {
                        var elem = enu.NextElement() as NetworkInterface;
                        var enumIpAddr = elem.InetAddresses;
                        while (enumIpAddr.HasMoreElements)
                        {
                            var inetAddress = enumIpAddr.NextElement() as InetAddress;
                            if (!inetAddress.IsLoopbackAddress && inetAddress is Inet4Address &&
                                inetAddress.HostAddress != "127.0.0.1")
                            {
                                return inetAddress.HostAddress;
                            }
                        }
                    }
                }
                catch
                {
                }

                return null;
            }
        }

        public string Name
        {
            get
            {
                try
                {
                    // DefaultAdapter is null on a device without Bluetooth; the resulting
                    // exception is swallowed and an empty string is returned instead.
                    return BluetoothAdapter.DefaultAdapter.Name;
                }
                catch
                {
                }

                return string.Empty;
            }
        }

        public string OSVersion => Build.VERSION.Release;
    }
}
