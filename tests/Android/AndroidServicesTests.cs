/*
 * Checks the Android implementations of the app's dependency services on the host instead of a
 * device: SQLite files, device identity and folders, Bluetooth printing, scanner broadcasts and
 * FTP transfer. Each test builds its service through Service<T>, which reads the Dependency
 * attributes of the Android assembly and instantiates the single type implementing T, so whatever
 * DependencyService currently holds is bypassed. A TestApp per test points HOME at a fresh
 * temporary folder, so every file the services write lands there and is deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin.DependencyServices;
using TorsaLin.Sync;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Android
{
    /// <summary>
    /// The shared collection runs these tests one at a time with every other TestApp test, because
    /// HOME and the DependencyService registrations are process-wide.
    /// </summary>
    [Collection(TestApp.Name)]
    public class AndroidServicesTests : IDisposable
    {
        /// <summary>This test's own HOME, with the app's data folder in it.</summary>
        private readonly TestApp _app = new TestApp();

        /// <summary>
        /// xUnit disposes the class after each test, which restores the previous HOME and deletes
        /// this test's folder.
        /// </summary>
        public void Dispose() => _app.Dispose();

        /// <summary>
        /// The service TorsaLin.Android registers for T with [assembly: Dependency], made as DependencyService
        /// makes it (DependencyService itself may hold another test's stand-in).
        /// </summary>
        static T Service<T>() => (T)Activator.CreateInstance(typeof(global::TorsaLin.Android.CoreActivity).Assembly.CustomAttributes
            .Where(a => a.AttributeType == typeof(DependencyAttribute)).Select(a => (Type)a.ConstructorArguments[0].Value).Single(t => typeof(T).IsAssignableFrom(t)));

        /// <summary>The app's home folder: this test's own.</summary>
        static string Home => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        /// <summary>$HOME/Documents here, the app's data folder.</summary>
        static string Personal => Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        [Fact]
        public void Local_database_is_a_file_in_the_personal_folder()
        {
            // A unique name keeps a file left by an earlier run from satisfying File.Exists or
            // returning an old row.
            var name = "AndroidTest" + Guid.NewGuid().ToString("N") + ".db3";
            try
            {
                var sqlite = Service<ISQLite>();
                using (var db = sqlite.GetConnection(name))
                {
                    db.CreateTable<Row>();
                    db.Insert(new Row { Id = 1, Text = "kept" });
                }
                // The database must be a file directly in the personal folder, not merely
                // reachable through the service.
                Assert.True(File.Exists(Path.Combine(Personal, name)));
                // A second connection, opened after the first was disposed, proves the row reached
                // the file on disk.
                using (var db = sqlite.GetConnection(name))
                    Assert.Equal("kept", db.Find<Row>(1).Text);
            }
            finally
            {
                // Runs even when an assertion fails, so the database never outlives the test.
                File.Delete(Path.Combine(Personal, name));
            }
        }

        /// <summary>
        /// Smallest table sqlite-net can map.
        /// </summary>
        public class Row
        {
            /// <summary>
            /// Find&lt;Row&gt;(1) looks rows up by primary key, so without this attribute it could
            /// not find the row.
            /// </summary>
            [SQLite.PrimaryKey]
            public int Id { get; set; }
            public string Text { get; set; }
        }

        [Fact]
        public void Device_and_folders_answer_from_the_host()
        {
            var device = Service<IDeviceInfo>();
            Assert.Matches("^[0-9A-F]{16}$", device.DeviceID);
            Assert.Equal(device.DeviceID, Service<IDeviceInfo>().DeviceID);
            // Null is accepted when the host has no usable address; otherwise it must be an IPv4
            // address that is not loopback.
            Assert.True(device.IPAddress == null || (IPAddress.Parse(device.IPAddress).AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(IPAddress.Parse(device.IPAddress))));

            var fileSystem = Service<IFileSystem>();
            // Only the app data folder must already exist; both folders must lie under this test's
            // HOME and must be different paths.
            Assert.True(Directory.Exists(fileSystem.PlatformAppDataDirectory));
            Assert.StartsWith(Home, fileSystem.PlatformAppDataDirectory);
            Assert.StartsWith(Home, fileSystem.PlatformCacheDirectory);
            Assert.NotEqual(fileSystem.PlatformAppDataDirectory, fileSystem.PlatformCacheDirectory);
        }

        [Fact]
        public void Bluetooth_print_sends_the_label_to_the_printer()
        {
            // The address ends in eight random hex digits, so the file it names under HOME is
            // unique to this run.
            var mac = "00:11:22:" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var label = "^XA^FO50,50^FDBAG 123^FS^XZ";
            try
            {
                using (var device = Service<IBluetoothPrint>().Open(mac))
                    device.Write(Encoding.UTF8.GetBytes(label));
                // The test expects the label bytes to appear unchanged in a file named after the
                // address in HOME.
                Assert.Equal(label, File.ReadAllText(Path.Combine(Home, mac)));
            }
            finally
            {
                File.Delete(Path.Combine(Home, mac));
            }
        }

        [Fact]
        public void Hardware_scanner_sends_a_scan_as_BarcodeEvent()
        {
            // A bare Activity serves as the broadcast context.
            var context = new global::Android.App.Activity();
            var received = new List<global::TorsaLin.Barcode.Barcode>();
            // Every barcode published as "BarcodeEvent" while the test runs is collected here.
            MessagingCenter.Subscribe<global::TorsaLin.Barcode.Barcode>(this, "BarcodeEvent", b => received.Add(b));
            try
            {
                // Initialize must come before the first broadcast so a receiver is listening.
                global::TorsaLin.Android.HardwareScanner.HardwareScanner.Initialize(context);

                // What DataWedge broadcasts for a scan.
                var intent = new global::Android.Content.Intent("com.lexitgroup.BARCODE_ACTION");
                intent.PutExtra("com.symbol.datawedge.source", "scanner");
                intent.PutExtra("com.symbol.datawedge.data_string", "4006381333931");
                intent.PutExtra("com.symbol.datawedge.label_type", "LABEL-TYPE-EAN13");
                // This first broadcast, sent while the scanner is active, is the one scan expected
                // in the list.
                context.SendBroadcast(intent);

                // Paused (another activity in front), a scan reaches nobody.
                global::TorsaLin.Android.HardwareScanner.HardwareScanner.Pause();
                context.SendBroadcast(intent);
                global::TorsaLin.Android.HardwareScanner.HardwareScanner.Resume();

                var barcode = Assert.Single(received);
                Assert.Equal("4006381333931", barcode.BarcodeData);
                // The label type extra must map to the Ean13 symbology, not stay as text.
                Assert.Equal(global::TorsaLin.Barcode.Symbology.Ean13, barcode.Symbology);
            }
            finally
            {
                // Paused again so the scanner stops receiving even when an assertion failed.
                global::TorsaLin.Android.HardwareScanner.HardwareScanner.Pause();
                // Without this the list would keep growing from scans published by later tests.
                MessagingCenter.Unsubscribe<global::TorsaLin.Barcode.Barcode>(this, "BarcodeEvent");
            }
        }

        [Fact]
        public async Task Ftp_uploads_and_downloads_a_file()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var files = new Dictionary<string, byte[]>();
            var server = LoopbackFtp.ServeAsync(listener, files);
            try
            {
                var ftp = Service<IFtpWebRequest>();
                var url = "ftp://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

                // Non-ASCII letters check that the text survives the round trip as UTF-8; 226 is
                // the FTP reply for a completed transfer.
                var status = await ftp.UploadAsync(url, "Ølbørn;1", "user", "secret", "orders.csv", "sync");
                Assert.StartsWith("226", status);
                Assert.Equal("Ølbørn;1", Encoding.UTF8.GetString(files["sync/orders.csv"]));

                var output = new MemoryStream();
                status = await ftp.DownloadAsync(url, output, "user", "secret", "orders.csv", "sync");
                Assert.StartsWith("226", status);
                Assert.Equal("Ølbørn;1", Encoding.UTF8.GetString(output.ToArray()));

                // A wrong password, here without a directory argument, must surface as
                // WebException rather than a status string.
                await Assert.ThrowsAsync<WebException>(() => ftp.UploadAsync(url, "x", "user", "wrong", "orders.csv"));
            }
            finally
            {
                // The listener is stopped first so no further connection is accepted; awaiting the
                // server task then rethrows anything it failed with.
                listener.Stop();
                await server;
            }
        }
    }
}
