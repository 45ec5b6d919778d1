// Stand-in for Mono.Android's Java.Lang, Java.IO, Java.Util and Java.Net: the members BrinoRix,
// Cydevik.Sled, Honeywell.Hedcusbcom and TorsaLin.Android call, backed by plain .NET (files, strings, network interfaces).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject
    {
        internal object Value;

        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        /// <summary>No Java VM, so no handle ever names a Java object: the result is always null.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        public override string ToString() => Value?.ToString() ?? base.ToString();

        public static implicit operator Object(bool value) => new Object { Value = value };
        public static explicit operator int(Object value) => Convert.ToInt32(value.Value);
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class Number : Object { }

    public sealed class Short : Number { }

    public sealed class Integer : Number
    {
        public Integer(int value) { Value = value; }
    }

    public sealed class String : Object
    {
        readonly string s;
        public String(string value) { s = value; Value = value; }
        public bool Contains(string value) => s.Contains(value);
        public int IndexOf(string value) => s.IndexOf(value, StringComparison.Ordinal);
        public int Length() => s.Length;
        /// <summary>Java semantics: end index, exclusive.</summary>
        public string Substring(int start, int end) => s.Substring(start, end - start);
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { AbsolutePath = System.IO.Path.GetFullPath(pathname); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }

        public string AbsolutePath { get; }
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);

        public bool Delete()
        {
            if (System.IO.File.Exists(AbsolutePath)) { System.IO.File.Delete(AbsolutePath); return true; }
            // Directory.Delete without recursion throws IOException for a folder that is not
            // empty, where Java's File.delete returns false.
            if (System.IO.Directory.Exists(AbsolutePath)) { System.IO.Directory.Delete(AbsolutePath); return true; }
            return false;
        }

        public bool Mkdirs()
        {
            if (Exists()) return false;
            // A failure here throws from Directory.CreateDirectory, while Java's mkdirs reports
            // failure by returning false.
            System.IO.Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public bool CreateNewFile()
        {
            if (Exists()) return false;
            System.IO.File.Create(AbsolutePath).Dispose();
            return true;
        }
    }
}

namespace Java.Util
{
    public interface IEnumeration : IJavaObject
    {
        bool HasMoreElements { get; }
        Java.Lang.Object NextElement();
    }

    internal sealed class Enumeration : Java.Lang.Object, IEnumeration
    {
        readonly IEnumerator<Java.Lang.Object> items;
        bool more;
        public Enumeration(IEnumerable<Java.Lang.Object> source) { items = source.GetEnumerator(); more = items.MoveNext(); }
        public bool HasMoreElements => more;
        public Java.Lang.Object NextElement() { var current = items.Current; more = items.MoveNext(); return current; }
    }

    public sealed class UUID : Java.Lang.Object
    {
        UUID(Guid value) { Value = value; }
        /// <summary>
        /// Guid.Parse also accepts forms that Java rejects, such as braces or no hyphens, and
        /// throws FormatException where Java throws IllegalArgumentException.
        /// </summary>
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
    }

    public sealed class Locale : Java.Lang.Object
    {
        public static Locale Default => new Locale();
        /// <summary>
        /// Read from the current .NET culture on each call; the invariant culture gives "iv", where
        /// Java's root locale gives an empty string.
        /// </summary>
        public string Language => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}

namespace Java.Net
{
    using System.Net.NetworkInformation;
    using Java.Util;

    /// <summary>The machine's network interfaces and their addresses, as System.Net.NetworkInformation reports them.</summary>
    public class NetworkInterface : Java.Lang.Object
    {
        readonly System.Net.NetworkInformation.NetworkInterface nic;
        NetworkInterface(System.Net.NetworkInformation.NetworkInterface nic) { this.nic = nic; }

        public static IEnumeration NetworkInterfaces =>
            new Enumeration(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Select(n => (Java.Lang.Object)new NetworkInterface(n)));

        public IEnumeration InetAddresses =>
            new Enumeration(nic.GetIPProperties().UnicastAddresses.Select(a => (Java.Lang.Object)InetAddress.From(a.Address)));
    }

    public class InetAddress : Java.Lang.Object
    {
        System.Net.IPAddress address;

        internal static InetAddress From(System.Net.IPAddress address)
        {
            // IPv6 addresses become plain InetAddress objects here, not Inet6Address as in Java,
            // and HostAddress prints them in .NET's compressed form.
            var result = address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? new Inet4Address() : new InetAddress();
            result.address = address;
            return result;
        }

        public bool IsLoopbackAddress => System.Net.IPAddress.IsLoopback(address);
        public string HostAddress => address.ToString();
    }

    public sealed class Inet4Address : InetAddress { }
}
