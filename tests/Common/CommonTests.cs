/*
 * Gives each test a process-wide app environment: a temporary folder as HOME with a Documents
 * folder in it, the server started in-process on a free local port, and the TestApp object itself
 * registered as the app instance and as the SQLite, device, file-system and Bluetooth print
 * services. Tests read server-side effects through State and Bluetooth output through the
 * Bluetooth list; Dispose stops the server, restores HOME and deletes the folder. CommonTests uses
 * it to check boarding-pass parsing, that queued transactions survive an unreachable server and
 * are sent later, and that printing moves from a network printer to a Bluetooth one once a printer
 * barcode is scanned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BRIRIVO.Common;
using BRIRIVO.Common.Print;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using SolviTo.Business;
using SolviTo.Business.Models;
using SQLite;
using Syvidex.IO;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.DataService;
using TorsaLin.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace BrinoRix.Tests.Common
{
    /// <summary>
    /// The app's services for one test: a fresh data folder (SQLite files, settings under HOME), the
    /// replacement server started in-process, and the dependency services the app gets from Android.
    /// Tests using it run alone, since these are process-wide.
    /// </summary>
    public sealed class TestApp : IDisposable, ISQLite, IDeviceInfo, IFileSystem, IApplication, IBluetoothPrint, IBluetoothDevice
    {
        /// <summary>
        /// The Collection attributes and the CollectionDefinition must use this same string for the
        /// tests to share one non-parallel collection.
        /// </summary>
        public const string Name = "App";
        private readonly string _home = Environment.GetEnvironmentVariable("HOME");

        public string Folder { get; } = Directory.CreateTempSubdirectory("brinorix").FullName;
        /// <summary>
        /// Port 0 makes the server bind a free port; Url takes the first address the running server
        /// reports.
        /// </summary>
        public WebApplication Server { get; } = global::Server.Program.Start("http://127.0.0.1:0");
        public string Url => Server.Urls.First();
        /// <summary>What was written to a Bluetooth printer, by address.</summary>
        public List<(string Mac, string Text)> Bluetooth { get; } = new List<(string, string)>();

        public TestApp()
        {
            // Set first, so everything resolving folders from HOME during the rest of setup and
            // the test uses this test's folder.
            Environment.SetEnvironmentVariable("HOME", Folder);
            // The app's data folder, where Android's SQLite service keeps the databases.
            Directory.CreateDirectory(Path.Combine(Folder, "Documents"));
            // Reading RuntimePlatform throws InvalidOperationException while no platform services
            // are set, so only the first TestApp in the process installs the Platform proxy and
            // later ones keep it.
            try { _ = Device.RuntimePlatform; }
            catch (InvalidOperationException) { Device.PlatformServices = DispatchProxy.Create<IPlatformServices, Platform>(); }
            // Registered as singletons so app code asking DependencyService gets this object, with
            // this test's folder and Bluetooth list.
            DependencyService.RegisterSingleton<ISQLite>(this);
            DependencyService.RegisterSingleton<IDeviceInfo>(this);
            DependencyService.RegisterSingleton<IFileSystem>(this);
            DependencyService.RegisterSingleton<IBluetoothPrint>(this);
            global::TorsaLin.Application.Options = new ApplicationOptions();
            global::TorsaLin.Application.Instance = this;
            BusinessLayer.Initialize();
            TransactionManager.Initialize();
        }

        public SolviToConfiguration Configuration(string url = null, string password = "test") =>
            new SolviToConfiguration(IniReader.FromString($"[SolviTo]\r\nURL={url ?? Url}\r\nClient=BrinoRix\r\nPassword=secret\r\nTerminalID=1\r\nUserMode=Credentials\r\nUserName=test\r\nUserPassword={password}"));

        /// <summary>
        /// The server's test endpoint returns its recorded state; tests read its "Transactions" and
        /// "Prints" arrays.
        /// </summary>
        public async Task<JObject> State()
        {
            using (var http = new HttpClient())
                return JObject.Parse(await http.GetStringAsync(Url + "/_test/state"));
        }

        /// <summary>
        /// Polls at most 100 times with 100 ms between tries, about ten seconds; it returns quietly
        /// on timeout, so callers must still assert afterwards, and a condition already true costs
        /// no delay.
        /// </summary>
        public static async Task Until(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 100 && !await condition(); i++)
                await Task.Delay(100);
        }

        /// <summary>The views of a kind in a page's tree, in order.</summary>
        public static IEnumerable<T> Find<T>(Element root) where T : Element
        {
            // Depth-first, each child before its descendants: for root → A(B), C with all of kind
            // T, the order is A, B, C.
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                if (child is T t)
                    yield return t;
                foreach (var d in Find<T>(child))
                    yield return d;
            }
        }

        /// <summary>A scan, as a hardware scanner sends it.</summary>
        public static void Scan(string data) => MessagingCenter.Send(new global::TorsaLin.Barcode.Barcode { BarcodeData = data }, "BarcodeEvent");

        /// <summary>
        /// The server is stopped before the folder is deleted; blocking on StopAsync is needed
        /// because Dispose cannot be async.
        /// </summary>
        public void Dispose()
        {
            Server.StopAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("HOME", _home);
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// One static Android SQLite service serves every TestApp, so databases are the same files
        /// the Android implementation creates, under the HOME that is current at the time.
        /// </summary>
        static readonly ISQLite Sqlite = new global::TorsaLin.Android.DependencyServices.SQLite_Android();
        public SQLiteConnection GetConnection() => Sqlite.GetConnection();
        public SQLiteConnection GetConnection(string filename) => Sqlite.GetConnection(filename);
        public string DeviceID => "device1";
        public string HWVersion => "";
        public string IPAddress => "127.0.0.1";
        string IDeviceInfo.Name => "test";
        public string OSVersion => "";
        /// <summary>
        /// Cache and app data share one folder here, unlike the Android service, which the Android
        /// tests require to keep them apart.
        /// </summary>
        public string PlatformCacheDirectory => Folder;
        public string PlatformAppDataDirectory => Folder;
        public void ShowMainPage() { }
        IConfigurationCollection IApplication.Configuration => null;
        public ILocalConfiguration LocalConfiguration => GetLocalModuleConfiguration("TorsaLin");
        /// <summary>
        /// A new LocalConfiguration is made on every call, so values must be written and read
        /// through the same context name.
        /// </summary>
        public ILocalConfiguration GetLocalModuleConfiguration(string context) => new LocalConfiguration(context);
        /// <summary>
        /// Open records the address and returns this object, so the next Write is tagged with the
        /// last opened address; the secure flag is ignored.
        /// </summary>
        private string _mac;
        public IBluetoothDevice Open(string mac, bool secure) => Open(mac);
        public IBluetoothDevice Open(string mac) { _mac = mac; return this; }
        public void Write(byte[] data) => Bluetooth.Add((_mac, Encoding.UTF8.GetString(data)));
        public Stream OutputStream => null;
        public Stream InputStream => null;
        /// <summary>
        /// A caller holding the object as IDisposable or IBluetoothDevice, such as a using over an
        /// opened device, reaches this empty method; only a direct call on TestApp runs the Dispose
        /// that stops the server and deletes the folder.
        /// </summary>
        void IDisposable.Dispose() { }

        /// <summary>Xamarin.Forms platform services without a device: main-thread calls run at once.</summary>
        public class Platform : DispatchProxy
        {
            /// <summary>
            /// Answers by member name, with property getters named get_…; any other member throws
            /// NotSupportedException naming it, which shows what has to be added here.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "GetAssemblies": return AppDomain.CurrentDomain.GetAssemblies();
                    case "get_RuntimePlatform": return Device.Android;
                    case "get_IsInvokeRequired": return false;
                    // Runs the action at once on the calling thread instead of queueing it, so UI
                    // callbacks finish before the caller continues.
                    case "BeginInvokeOnMainThread": ((Action)args[0])(); return null;
                    case "GetNamedSize": return 14.0;
                    default: throw new NotSupportedException(method.Name);
                }
            }
        }
    }

    /// <summary>
    /// DisableParallelization also keeps this collection from running alongside any other
    /// collection, not just its own tests.
    /// </summary>
    [CollectionDefinition(TestApp.Name, DisableParallelization = true)]
    public class TestAppCollection
    {
    }

    public class TestModule : BaseModule<TestModule>
    {
        public TestModule(IApplication application) : base(application) { }
        public override Page RootPage => null;
    }

    [Collection(TestApp.Name)]
    public class CommonTests : IDisposable
    {
        /// <summary>
        /// A single-leg boarding pass barcode ending in a carriage return and line feed.
        /// </summary>
        const string OneLeg = "M1DOE/JOHN            EABC123 OSLCPHSK 0012 032Y012A0025 100\r\n";
        const string TwoLegs = "M2DOE/JANE            EXYZ987 OSLARNSK 0123 120C003C0001 12F>50BOO06031BSK 1E006123456789000SK SK 123456789XYZ987 ARNLHRSK 527  120C010D0002 11412006123456789100SK ";

        private readonly TestApp _app = new TestApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public void BoardingPass_ParsesOneAndTwoLegs_AndRefusesABadPass()
        {
            var one = BoardingPass.Parse(OneLeg);
            var leg = one.Legs.Single();
            Assert.Equal("DOE/JOHN", one.PassengerName);
            Assert.Equal(("ABC123", "OSL", "CPH", "SK", "0012", "032", "Y", "0025"), (leg.PNR, leg.FromAirport, leg.ToAirport, leg.Carrier, leg.FlightNumber, leg.DateOfFlight, leg.CompartmentCode, leg.CheckinSequenceNumber));
            Assert.Equal(("SK0012", "SK-0012", "SK 0012"), (leg.FlightCode, leg.FlightCodeWithHyphen, leg.FlightCodeWithSpace));
            Assert.Same(one, leg.BoardingPass);

            var two = BoardingPass.Parse(TwoLegs);
            Assert.Equal("0061234567890", two.TicketNumber);
            Assert.Equal(new[] { "OSL-ARN SK-0123", "ARN-LHR SK-0527" }, two.Legs.Select(x => $"{x.FromAirport}-{x.ToAirport} {x.FlightCodeWithHyphen}"));

            // A pass cut to 80 characters must throw from Parse; TryParse with the leading M
            // replaced returns false with a null result instead.
            Assert.Throws<BoardingPassException>(() => BoardingPass.Parse(TwoLegs.Substring(0, 80)));
            Assert.False(BoardingPass.TryParse("Q" + OneLeg.Substring(1), out var bad));
            Assert.Null(bad);
        }

        [Fact]
        public async Task TransactionManager_KeepsATransactionOnServerError_AndSendsItLater()
        {
            var alerts = new List<string>();
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (p, a) => alerts.Add(a.Message));
            try
            {
                // Port 1 has no listener, so the send of S1 fails and raises one alert.
                var offline = new TransactionManager(new BusinessProvider(_app.Configuration("http://127.0.0.1:1")), new ContentPage { IsPlatformEnabled = true });
                offline.Queue(new Transaction { Serial = "S1" });
                await TestApp.Until(() => Task.FromResult(alerts.Count > 0));
                Assert.Single(alerts);
                // After the failure the transaction must still be queued in the database file.
                using (var db = _app.GetConnection("BRIRIVO.Common.db"))
                    Assert.Single(db.Table<TransactionManager.QueuedTransaction>().ToList());

                var provider = new BusinessProvider(_app.Configuration());
                Assert.True(await provider.LoginUser("test", "test"));
                new TransactionManager(provider, new ContentPage()).Queue(new Transaction { Serial = "S2" });
                // Waits until the server holds both S1, sent from the stored queue, and the new
                // S2.
                await TestApp.Until(async () => ((JArray)(await _app.State())["Transactions"]).Count == 2);

                // S1 must arrive before S2, and the queue must end empty.
                Assert.Equal(new[] { "S1", "S2" }, ((JArray)(await _app.State())["Transactions"]).Select(x => (string)x["Serial"]));
                using (var db = _app.GetConnection("BRIRIVO.Common.db"))
                    Assert.Empty(db.Table<TransactionManager.QueuedTransaction>().ToList());
                // The failed send is retried 30 s later: let that run here, on this test's empty queue.
                var retry = typeof(TransactionManager).GetField("_retryScheduled", BindingFlags.NonPublic | BindingFlags.Static);
                // No timeout: the loop ends only when the static flag clears, so a retry that
                // never finishes hangs the test.
                while ((bool)retry.GetValue(null))
                    await Task.Delay(100);
            }
            finally
            {
                // Runs even on failure, so alerts from later tests do not land in this list.
                MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            }
        }

        [Fact]
        public async Task PrintService_PrintsOnANetworkPrinter_AndOnABluetoothPrinter()
        {
            var provider = new BusinessProvider(_app.Configuration());
            Assert.True(await provider.LoginUser("test", "test"));
            var config = _app.GetLocalModuleConfiguration(typeof(TestModule).Namespace);
            config.SetInteger("Print.PrinterType", (int)global::TorsaLin.Pages.PrinterType.Network);
            config.SetInteger("Print.PrinterID", 1);
            var service = new PrintService<TestModule>(new ContentPage(), provider);

            await service.Initialize();
            Assert.Equal("Office printer", service.Printer.Name);
            Assert.False(service.IsPrinterLocal);
            var label = new PrintLabelReportParameters { ReportID = 3 };
            label.CustomParameters.Add("PNR", "ABC123");
            await service.Print(label);
            // Network printing is recorded on the server with the printer ID and the rendered
            // text.
            var print = ((JArray)(await _app.State())["Prints"]).Single();
            Assert.Equal(1, (int)print["PrinterID"]);
            Assert.Contains("PNR ABC123", (string)print["Text"]);

            // A boarding pass is not a printer code and changes nothing; twelve bare hex digits
            // are accepted and stored colon-separated, "001122334455" becoming
            // "00:11:22:33:44:55".
            Assert.False(service.ConfigureFromBarcode(OneLeg));
            Assert.True(service.ConfigureFromBarcode("001122334455"));
            Assert.Equal("00:11:22:33:44:55", config.GetString("printer.address", ""));
            // The bracketed form carrying a MAC switches printing to a local Bluetooth printer at
            // that address.
            Assert.True(service.ConfigureFromBarcode("[ZEBRACFG][MAC][AC:3F:A4:00:00:01]"));
            Assert.True(service.IsPrinterLocal);
            await service.Print(label);
            var written = _app.Bluetooth.Single();
            Assert.Equal("AC:3F:A4:00:00:01", written.Mac);
            Assert.Contains("PNR ABC123", written.Text);
            Assert.True(service.IsBluetoothConnected);
            Assert.Single((JArray)(await _app.State())["Prints"]);
        }
    }
}
