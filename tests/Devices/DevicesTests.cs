/*
 * Runs the app's RFID and barcode code with no device present and checks what reaches the app:
 * which reader or sled a factory makes, the status events, the page labels and the barcode
 * messages. The constructor makes a TestApp, registers the RFR900 services by reflection and sends
 * Console output into a buffer; Dispose puts the console back before disposing the app. Each RFID
 * test chooses the reader type by rewriting and reloading the terminal configuration. The barcode
 * tests subscribe to "BarcodeEvent" and unsubscribe in a finally block, so a failed assertion
 * leaves no handler behind for later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Honeywell.Aidc;
using TorsaLin;
using TorsaLin.Barcode;
using TorsaLin.Helpers;
using TorsaLin.Rfid;
using TorsaLin.RfidSled;
using TorsaLin.Views;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Devices
{
    /// <summary>
    /// The scanners and RFID readers as the app reaches them, on the stand-ins: no device is present.
    /// Dialogs of the stand-ins are read from the console.
    /// </summary>
    [Collection(TestApp.Name)]
    public class DevicesTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can restore the console; without that, later tests would keep writing
        /// into this instance's buffer.
        /// </summary>
        private readonly TextWriter _out = Console.Out;
        /// <summary>
        /// The buffer collects output for the whole test, so later checks see earlier alerts too
        /// and have to count occurrences (357).
        /// </summary>
        private readonly StringWriter _console = new StringWriter();
        private readonly TestApp _app;

        public DevicesTests()
        {
            _app = new TestApp();
            // Must run before any factory asks DependencyService for an IRFR900 or
            // IRfidSledRFR900.
            RegisterRfr900();
            Console.SetOut(_console);
        }

        public void Dispose()
        {
            // Restored first, so that output from disposing the app goes to the real console.
            Console.SetOut(_out);
            _app.Dispose();
        }

        /// <summary>
        /// What Forms does at start for TorsaLin.Android's [assembly: Dependency] RFR900 services; here
        /// DependencyService may have started before TorsaLin.Android was loaded.
        /// </summary>
        private static void RegisterRfr900()
        {
            // Picks the Register overload with two type arguments (service, implementation);
            // Single throws unless exactly one such overload exists.
            var register = typeof(DependencyService).GetMethods().Single(x => x.Name == "Register" && x.GetGenericArguments().Length == 2);
            foreach (var (service, name) in new[] { (typeof(IRFR900), "RFR900"), (typeof(IRfidSledRFR900), "RfidSledRFR900") })
                register.MakeGenericMethod(service, typeof(global::TorsaLin.Android.CoreActivity).Assembly.GetType("TorsaLin.Android.Rfid." + name)).Invoke(null, null);
        }

        private static void ReaderType(int type)
        {
            // Replaces the whole terminal configuration with one [System] key; Reload is needed
            // for the new value to be read. For example, 2 gives "Rfid.Reader.Type=2"; below, 0
            // gives no reader, 1 a CS108 and 2 an RFR900.
            Settings.TerminalConfiguration = "[System]\r\nRfid.Reader.Type=" + type;
            TerminalConfiguration.Reload();
        }

        private static IEnumerable<T> Find<T>(Element root) where T : Element => TestApp.Find<T>(root);

        private static void Show(Page page)
        {
            // Sets the page's IsPlatformEnabled flag and then sends Appearing, so appearing
            // handlers run without a renderer.
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }

        /// <summary>
        /// Runs the button's Command directly, not a Clicked event; Single throws unless exactly
        /// one button carries the text.
        /// </summary>
        private static void Tap(Page page, string text) => Find<Button>(page).Single(x => x.Text == text).Command.Execute(null);

        [Fact]
        public void RfidReaderFactory_CreatesTheConfiguredReader_WhichFindsNoReader()
        {
            ReaderType(0);
            // Type 0 means no reader, and the factory returns null.
            Assert.Null(RfidReaderFactory.Create());

            ReaderType(1);
            var cs108 = RfidReaderFactory.Create(150);
            // The requested 150 percent is capped at 100, while the 40 asked of the RFR900 below
            // is kept as given.
            Assert.Equal(("CS108", 100u), (cs108.GetType().Name, cs108.RFPowerPercent));
            cs108.Initialize();
            Assert.Contains("[Alert] RFID reader: No readers found", _console.ToString());
            cs108.Close();

            ReaderType(2);
            var rfr900 = RfidReaderFactory.Create(40);
            Assert.Equal(("RFR900", 40u), (rfr900.GetType().Name, rfr900.RFPowerPercent));
            Assert.IsAssignableFrom<IRFR900>(rfr900);
            rfr900.Initialize();
            // Splitting on the message gives one more piece than there are matches: 3 pieces means
            // two alerts, one from the CS108 and one from the RFR900.
            Assert.Equal(2, _console.ToString().Split("[Alert] RFID reader: No readers found").Length - 1);
            rfr900.Close();
        }

        [Fact]
        public async Task RfidSledFactory_CreatesTheConfiguredSled_WhichReportsNoReader()
        {
            ReaderType(0);
            Assert.Null(RfidSledFactory.Create());

            foreach (var (type, name) in new[] { (1, "RfidSledCS108"), (2, "RfidSledRFR900") })
            {
                ReaderType(type);
                var sled = RfidSledFactory.Create();
                Assert.Equal(name, sled.GetType().Name);
                var statuses = new List<string>();
                // Each event is logged as "Status StatusText: StatusDetail", for example "Error
                // Disconnected: No readers found".
                sled.StatusChanged += (s, e) => statuses.Add($"{e.Status} {e.StatusText}: {e.StatusDetail}");
                // The view is made before Initialize so that it subscribes to the sled's events in
                // time to show the first status.
                var view = new RfidSledView(sled);

                sled.Initialize();
                // Initialize reports its status asynchronously, so the test polls until an Error
                // status arrives.
                await TestApp.Until(() => Task.FromResult(statuses.LastOrDefault()?.StartsWith("Error") == true));
                Assert.Equal("Error Disconnected: No readers found", statuses.Last());
                Assert.False(sled.IsConnected);
                // Labels in view order: the title, the battery text (empty without a reading), the
                // status and the detail.
                Assert.Equal(new[] { "RFID Reader", "", "Disconnected (tap to connect)", "No readers found" }, Find<Label>(view).Select(x => x.Text));
                Assert.Equal(Color.IndianRed, view.Content.BackgroundColor);

                // A tap while not connected tries again.
                statuses.Clear();
                ((TapGestureRecognizer)view.GestureRecognizers.Single()).Command.Execute(sled);
                await TestApp.Until(() => Task.FromResult(statuses.LastOrDefault()?.StartsWith("Error") == true));
                Assert.Equal("Error Disconnected: No readers found", statuses.Last());

                if (type == 1)
                {
                    // The CS108 looks for the one tag to write and finds none.
                    Assert.False(await sled.WriteEpc(new WriteEpcConfig { ScanRFPowerPercent = 20, WriteRFPowerPercent = 80 }));
                    Assert.Contains("[Alert] Write tag: WriteNoTag", _console.ToString());
                }
                // Closed inside the loop so that each reader type is shut down before the next is
                // made.
                sled.Close();
            }
        }

        /// <summary>Records the handlers attached to its events, as a sled that reports to RfidSledView.</summary>
        public class FakeSled : DispatchProxy
        {
            /// <summary>
            /// Keyed by event name: subscribing to BatteryStatus calls add_BatteryStatus, which is
            /// stored under "BatteryStatus".
            /// </summary>
            public Dictionary<string, Delegate> Handlers { get; } = new Dictionary<string, Delegate>();

            /// <summary>
            /// Every IRfidSled call arrives here; only event add accessors are recorded, and a
            /// second subscription to the same event replaces the first.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name.StartsWith("add_"))
                    Handlers[method.Name.Substring(4)] = (Delegate)args[0];
                // Methods returning bool answer false; all other calls get null.
                return method.ReturnType == typeof(bool) ? (object)false : null;
            }
        }

        [Fact]
        public void RfidSledView_ShowsTheBatteryOnlyForAReading()
        {
            // Makes an object that implements IRfidSled and passes each call to FakeSled.Invoke,
            // so the view's subscriptions can be captured.
            var sled = DispatchProxy.Create<IRfidSled, FakeSled>();
            var view = new RfidSledView(sled);
            var battery = (EventHandler<BatteryStatusEventArgs>)((FakeSled)sled).Handlers["BatteryStatus"];
            // The second label is the battery label, matching the label order checked at 380.
            var label = Find<Label>(view).ElementAt(1);

            battery(sled, new BatteryStatusEventArgs(-1, 0.8734));
            // 0.8734 is shown as 87.34 with two decimals; string.Format builds the expected text
            // in the current culture.
            Assert.Equal(string.Format("Bat. {0:F2}%", 87.34), label.Text);
            battery(sled, new BatteryStatusEventArgs(-1, -1));
            // -1 as the second value stands for no reading and clears the text.
            Assert.Equal("", label.Text);
        }

        [Fact]
        public async Task RfidReaderSetup_ShowsBluetoothOn_AndAnEmptyReaderList()
        {
            // A fresh random ID cannot match any reader, so the setup page is expected to report
            // it as not present.
            var id = Guid.NewGuid().ToString();
            _app.LocalConfiguration.SetString("RfidReader.ID", id);
            var settings = new SettingsPage();
            var navigation = new NavigationPage(settings);
            // NavigationPage does not call SendPopped itself; forwarding Popped lets a popped
            // BaseView run its pop handling.
            navigation.Popped += (s, e) => (e.Page as BaseView)?.SendPopped();
            Show(settings);

            Tap(settings, "RFID reader");
            // Tapping "RFID reader" pushes the setup page, which becomes the current page.
            var setup = navigation.CurrentPage;
            Assert.NotSame(settings, setup);
            // On appearing it looks for the stored reader, which is not found.
            Show(setup);
            var expected = new[] { "Selected RFID reader", "ID", id, "Name", "", "Status", "Not present", "Bluetooth", "On" };
            Assert.Equal(expected, Find<Label>(setup).Select(x => x.Text));

            Tap(setup, "Select reader");
            var select = navigation.CurrentPage;
            Assert.NotSame(setup, select);
            Show(select);
            // No Bluetooth devices are listed, while the status still reports Bluetooth as on.
            Assert.Empty(Find<ListView>(select).Single().ItemsSource);
            var status = Find<Label>(select).Single();
            Assert.Equal(("Bluetooth: On", Color.Green), (status.Text, status.TextColor));
            Assert.True(Find<Button>(select).Single(x => x.Text == "Scan").IsEnabled);

            // Back without a choice keeps the stored reader.
            await navigation.PopAsync(false);
            // Popping without a choice returns to the setup page, and the stored ID and labels
            // must be unchanged.
            Assert.Same(setup, navigation.CurrentPage);
            Assert.Equal(id, _app.LocalConfiguration.GetString("RfidReader.ID", ""));
            Assert.Equal(expected, Find<Label>(setup).Select(x => x.Text));
        }

        [Fact]
        public void HoneywellAidcRead_ArrivesAsBarcodeEvent_WithItsSymbology()
        {
            var received = new List<(string, Symbology)>();
            MessagingCenter.Subscribe<Barcode>(this, "BarcodeEvent", b => received.Add((b.BarcodeData, b.Symbology)));
            try
            {
                // The scanner class is found by its full name in the HardwareScanner assembly and
                // created with a new Activity.
                var type = typeof(global::TorsaLin.Android.HardwareScanner.HardwareScanner).Assembly.GetType("TorsaLin.Android.HardwareScanner.Implementations.HoneywellScanner");
                var scanner = Activator.CreateInstance(type, new global::Android.App.Activity());
                // The AIDC service answers: the scanner makes its reader, sets it up and claims it.
                ((AidcManager.ICreatedCallback)scanner).OnCreated(new AidcManager());

                // Read events as the reader hands them to its listener.
                foreach (var (data, codeId) in new[] { ("4006381333931", "d"), ("ABC-123", "j"), ("]C10101234", "I"), ("https://example.com", "s"), ("CODE39", "b") })
                    ((BarcodeReader.IBarcodeListener)scanner).OnBarcodeEvent(new BarcodeReadEvent { BarcodeData = data, CodeId = codeId });

                // Each code ID gives one symbology: d Ean13, j Code128, I Gs1128, s QrCode; b is
                // not mapped and arrives as Unknown.
                Assert.Equal(new[] { ("4006381333931", Symbology.Ean13), ("ABC-123", Symbology.Code128), ("]C10101234", Symbology.Gs1128), ("https://example.com", Symbology.QrCode), ("CODE39", Symbology.Unknown) }, received);
            }
            finally
            {
                MessagingCenter.Unsubscribe<Barcode>(this, "BarcodeEvent");
            }
        }

        [Fact]
        public void UsbEngineScan_ArrivesAsCode128BarcodeEvent()
        {
            var received = new List<(string, Symbology)>();
            MessagingCenter.Subscribe<Barcode>(this, "BarcodeEvent", b => received.Add((b.BarcodeData, b.Symbology)));
            try
            {
                // The engine hands over its buffer and the length read.
                new global::TorsaLin.Android.MainActivity().OnBarcodeData(Encoding.UTF8.GetBytes("BAG123456\0\0\0"), 9);
                // The buffer holds 12 bytes but only the 9 given as the length are read, so the
                // trailing NULs are dropped; USB scans always arrive as Code128.
                Assert.Equal(new[] { ("BAG123456", Symbology.Code128) }, received);
            }
            finally
            {
                MessagingCenter.Unsubscribe<Barcode>(this, "BarcodeEvent");
            }
        }

        [Fact]
        public async Task CameraScan_WithoutCamera_EndsWithNoCode()
        {
            var root = new ContentPage();
            // Wrapping the root in a NavigationPage gives root.Navigation a modal stack for the
            // scanner page.
            new NavigationPage(root);
            Show(root);

            global::TorsaLin.Application.Options.ScanditLicense = "<SCANDIT_LICENSE_KEY>";
            // With a Scandit licence set and no camera, the scan is cancelled and returns null,
            // writing the line checked next.
            Assert.Null(await BarcodeScanner.Scan(root.Navigation));
            Assert.Contains("[Scandit] no camera: scan cancelled", _console.ToString());

            // Without a Scandit licence the ZXing page shows until Back.
            global::TorsaLin.Application.Options.ScanditLicense = "";
            // Not awaited yet, so the modal page can be found and closed while the scan is still
            // waiting.
            var scan = BarcodeScanner.Scan(root.Navigation);
            var page = root.Navigation.ModalStack.Single();
            Assert.False(scan.IsCompleted);
            Find<Button>(page).Single(x => x.Text == "Back").SendClicked();
            // Back completes the scan with null and removes the modal page.
            Assert.Null(await scan);
            Assert.Empty(root.Navigation.ModalStack);
        }
    }
}
