/*
 * Runs whole app starts through Host.Program, feeding typed command lines, against an in-process
 * replacement server, then checks the text screens written back together with settings and stored
 * data. The constructor points HOME at a fresh temporary folder, registers Android's dependency
 * services again, keeps the platform services and undoes Forms initialization, so that each start
 * sets Forms up itself. An "AppStart" subscription notes when the app last started. Serve starts
 * the server and sets the URL; Run feeds one command script; Dispose stops the server, waits out
 * the app's timed checks and puts HOME, the platform services, Application.Current and Forms back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BrinoRix.Tests.Common;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DependencyServices;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace BrinoRix.Tests.FirstRun
{
    /// <summary>
    /// The start as a user does it: the host (host/) starts BrinoRix on a fresh HOME against the
    /// replacement server and takes typed command lines; the tests read the screens it writes.
    /// </summary>
    [Collection(TestApp.Name)]
    public class FirstRunTests : IDisposable
    {
        /// <summary>
        /// A verbatim string, so each \n stays a backslash and n and the whole configuration goes
        /// in as one typed scan line; {url} is filled in by Run.
        /// </summary>
        const string Scan = @"scan [SolviTo]\nURL={url}\nClient=BrinoRix\nPassword=secret\nUserMode=Credentials";
        /// <summary>
        /// Four commands separated by |, which Run turns into separate lines.
        /// </summary>
        const string Login = "type Email test|type Password test|tap Login|answer Ok";
        readonly string _home = Environment.GetEnvironmentVariable("HOME");
        /// <summary>
        /// Each test instance gets its own folder, so the app's files and database start empty.
        /// </summary>
        readonly string _folder = Directory.CreateTempSubdirectory("firstrun").FullName;
        WebApplication _server;
        /// <summary>
        /// Until Serve runs, the URL points at port 1 on loopback; the server-down test uses it
        /// without starting a server and expects an error.
        /// </summary>
        string _url = "http://127.0.0.1:1";
        readonly IPlatformServices _platform;
        /// <summary>
        /// Left at DateTime.MinValue if the app never started, which makes Dispose's wait negative
        /// and skips it.
        /// </summary>
        DateTime _started;

        public FirstRunTests()
        {
            Environment.SetEnvironmentVariable("HOME", _folder);
            // Android's services again, should an earlier test have put its own in their place;
            // Forms.Init is done anew at each start.
            var android = typeof(global::TorsaLin.Android.CoreActivity).Assembly;
            var register = typeof(DependencyService).GetMethods().Single(m => m.Name == "Register" && m.GetGenericArguments().Length == 2);
            foreach (var (service, name) in new[] { (typeof(ISQLite), "SQLite_Android"), (typeof(IDeviceInfo), "DeviceInfo"), (typeof(IFileSystem), "FileSystem"), (typeof(IBluetoothPrint), "BluetoothPrint") })
                register.MakeGenericMethod(service, android.GetType("TorsaLin.Android.DependencyServices." + name)).Invoke(null, null);
            // If reading RuntimePlatform throws InvalidOperationException, _platform stays null
            // and Dispose puts null back.
            try { _ = Device.RuntimePlatform; _platform = Device.PlatformServices; }
            catch (InvalidOperationException) { }
            // Undoing Forms initialization here lets the host's start run Forms.Init itself.
            EndForms();
            MessagingCenter.Subscribe<SyncMessage>(this, "AppStart", m => _started = DateTime.UtcNow);
        }

        /// <summary>Starts the replacement server, on its own data or on a changed copy of it.</summary>
        void Serve(Action<JObject> change = null)
        {
            string file = null;
            if (change != null)
            {
                var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
                change(data);
                // The changed data is written into the test folder and its path is passed on; with
                // no change, file stays null and the server uses its own data.
                File.WriteAllText(file = Path.Combine(_folder, "data.json"), data.ToString());
            }
            // Port 0 lets the system choose a free port; the actual URL is read back from the
            // server.
            _server = global::Server.Program.Start("http://127.0.0.1:0", file);
            _url = _server.Urls.First();
        }

        /// <summary>One start of the app: the commands (separated by |) and the screens shown.</summary>
        string Run(string commands)
        {
            var output = new StringWriter();
            // For example, "tap Login|answer Ok" becomes "tap Login\nanswer Ok\nquit\n"; the final
            // quit ends the host.
            Host.Program.Run(new StringReader(commands.Replace("{url}", _url).Replace("|", "\n") + "\nquit\n"), output);
            return output.ToString();
        }

        /// <summary>Undoes Forms.Init: other tests answer their alerts and run their timers themselves.</summary>
        static void EndForms()
        {
            // Reads the private static object Forms used to subscribe to the dialog signals, so
            // those exact subscriptions can be removed.
            var subscriber = typeof(Forms).GetField("subscriber", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName);
            // Setting IsInitialized back to false makes DialogHost answer through MessagingCenter
            // rather than through the Forms.Dialog hook.
            typeof(Forms).GetProperty(nameof(Forms.IsInitialized)).SetValue(null, false);
        }

        public void Dispose()
        {
            // The app looks for a new terminal configuration 2.5 s and 5 s after its start (App.OnStart): let that
            // run here, against the stopped server, so it ends at once.
            MessagingCenter.Unsubscribe<SyncMessage>(this, "AppStart");
            // Stopped first, so that the app's delayed configuration checks fail at once instead
            // of reaching the server.
            _server?.StopAsync().GetAwaiter().GetResult();
            // Six seconds after the last start covers the 5 s check; for example, a start 2 s ago
            // means sleeping about 4 s.
            var remaining = _started.AddSeconds(6) - DateTime.UtcNow;
            if (remaining > TimeSpan.Zero)
                System.Threading.Thread.Sleep(remaining);
            EndForms();
            Device.PlatformServices = _platform;
            Xamarin.Forms.Application.Current = null;
            Environment.SetEnvironmentVariable("HOME", _home);
            // An IOException from files still in use is ignored, and the folder is left behind.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The current page of the detail navigation; the cast throws unless the main page is a
        /// MasterDetailPage.
        /// </summary>
        static Page Top() => ((MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).Detail.Navigation.NavigationStack.Last();

        /// <summary>
        /// Returns output from the last echo of the command onward, that is the screens after the
        /// last time it was typed.
        /// </summary>
        static string Screen(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

        [Fact]
        public void TypedSetup_ShowsTheServersRefusal_ThenTerminalModeSkipsLogin()
        {
            Serve();
            var output = Run("type URL {url}|type Client BrinoRix|type Password wrong|tap Login|answer Ok|type Password secret|type Terminal ID 1|tap Login|answer Ok");

            // The slice between the first "tap Login" and the first "answer Ok" is the screen of
            // the first, wrong-password attempt.
            Assert.Contains("! alert: Error message: DataServiceExceptionCode.Unauthorized [Ok]", output.Substring(output.IndexOf("> tap Login"), output.IndexOf("> answer Ok") - output.IndexOf("> tap Login")));
            // After the alert is dismissed, the setup page still holds the typed wrong password.
            Assert.Contains("Password: [wrong]", output.Substring(output.IndexOf("> answer Ok")));
            var menu = output.Substring(output.LastIndexOf("> answer Ok"));
            Assert.Contains("- LanvoRio.Title", menu);
            // With a terminal ID and no user login, the menu has no Logout and UserMode is None.
            Assert.DoesNotContain("Logout", menu);
            Assert.Equal(UserMode.None, ((SolviToConfiguration)Settings.AppConfiguration).UserMode);
            Assert.Equal(1, global::TorsaLin.Application.Instance.LocalConfiguration.GetInteger("TerminalConfiguration.ID", 0));
        }

        [Fact]
        public async System.Threading.Tasks.Task ScannedSetup_LogsIn_LoadsEveryTable_AndDownloadsTheImages()
        {
            Serve();
            // A bad password first, then the Login script; the alert check below reads the first
            // attempt's slice only.
            var output = Run(Scan + "|type Email test|type Password bad|tap Login|answer Ok|" + Login);

            Assert.Contains("LoginPageViewTitle", Screen(output, "scan"));
            Assert.Contains("! alert: Error message: DataServiceExceptionCode.Unauthorized [Ok]", output.Substring(output.IndexOf("> tap Login"), output.IndexOf("> answer Ok") - output.IndexOf("> tap Login")));
            var menu = Screen(output, "answer Ok");
            // Module entries are lines starting with "- " and ending in ".Title"; the prefix is
            // cut off so that the names can be compared in order.
            var modules = menu.Split('\n').Where(l => l.StartsWith("- ") && l.EndsWith(".Title")).Select(l => l.Trim().Substring(2)).ToList();
            Assert.Equal(new[] { "LanvoRio", "DrariNo", "DradaRex", "LanveTro", "GarraVia", "SylaTor", "VelvoTro", "EvdeVio", "RalnoTia", "TaxiAndHotel", "HotelVoucherScan" }.Select(m => m + ".Title"), modules);
            Assert.Contains("Logout", menu);
            Assert.NotEqual(DateTime.MinValue, Settings.LastFullUpdate);
            Assert.Equal(1, ((SolviToConfiguration)Settings.AppConfiguration).UserID);
            // The server's data holds 4 products, 3 customers, 2 departments and 1 stock, so every
            // table has been loaded.
            Assert.Equal((4, 3, 2, 1), (BusinessLayer.GetProducts().Count, BusinessLayer.GetCustomers().Count, BusinessLayer.GetDepartments().Count, BusinessLayer.GetStocks().Count));
            // The advertisement group's image is downloaded; BrinoRix shows its embedded brand
            // image, so the brand download (configured by Branding) is made here as a host without one would.
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "files"), "ad_1_*.png"));
            Assert.True(await SolviToClient.UpdateBrandImage());
            Assert.True(File.Exists(Path.Combine(_folder, "files", "brand.png")));
        }

        [Fact]
        public void ServerDown_ShowsTheErrorAndKeepsTheSetupPage()
        {
            // No Serve here, so the scan points at port 1 and the connection fails.
            var output = Run(Scan + "|answer Ok");

            Assert.Contains("! alert: Error message:", Screen(output, "scan"));
            Assert.Contains("URL: [http://127.0.0.1:1]", Screen(output, "answer Ok"));
            Assert.False(Settings.IsConfigured);
        }

        [Fact]
        public void OptionsWithAConfiguration_AreAppliedByAutoConfigurePage()
        {
            Serve();
            // A separate subscriber object, so that the unsubscribe in finally removes only this
            // handler and not the class's own AppStart handler.
            var subscriber = new object();
            MessagingCenter.Subscribe<SyncMessage>(subscriber, "AppStart", m =>
            {
                global::TorsaLin.Application.Options.AppConfiguration = $"[SolviTo]\r\nURL={_url}\r\nClient=BrinoRix\r\nPassword=secret\r\nTerminalID=1";
                // On start, the configuration is supplied through Options with a TerminalID, and
                // the main page is shown again so the auto-configure page handles it.
                global::TorsaLin.Application.Instance.ShowMainPage();
            });
            try
            {
                var output = Run("answer Ok");

                Assert.Contains("AutoConfigureViewDetail", output);
                Assert.Contains("! alert: Terminal configuration: FoundTerminalConfiguration [Ok]", output);
                Assert.Contains("- LanvoRio.Title", Screen(output, "answer Ok"));
                Assert.True(Settings.IsLoggedIn);
            }
            finally
            {
                MessagingCenter.Unsubscribe<SyncMessage>(subscriber, "AppStart");
            }
        }

        [Fact]
        public void FirstDataLoad_ShowsProgressAndEstimate_CanBeCancelled_AndStartedAgain()
        {
            Serve();
            for (var i = 0; i < 3; i++)
                Settings.ApproxUpdateTime = TimeSpan.FromMinutes(75);
            string[] shown = null;
            var subscriber = new object();
            // Status messages may arrive off the main thread, so page access is moved there with
            // BeginInvokeOnMainThread.
            MessagingCenter.Subscribe<LocalDataUpdater.StatusMessage>(subscriber, "StatusMessage", m =>
            {
                // The user taps Cancel once the page shows a step of the load.
                if (m.Status == LocalDataUpdater.Status.ProgressMessage)
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        var labels = Top().Descendants().OfType<Label>().Where(l => l.IsVisible).Select(l => l.Text).ToArray();
                        // A visible label like "3/12" shows that a step is in progress; the null
                        // check makes the Cancel tap happen only once.
                        if (shown == null && labels.Any(t => System.Text.RegularExpressions.Regex.IsMatch(t ?? "", @"^\d+/\d+$")))
                        {
                            shown = labels;
                            Top().Descendants().OfType<Button>().Single(b => b.Text == "Cancel update").SendClicked();
                        }
                    });
            });
            try
            {
                // After the cancelled load, "Start update" runs the load again, this time to the
                // end.
                var output = Run(Scan + "|" + Login + "|tap Start update");

                Assert.Contains(shown, t => t != null && t.StartsWith("ApproxRemainingTime1:1"));
                var cancelled = Screen(output, "answer Ok");
                Assert.Contains("Update local data", cancelled);
                Assert.Contains("[Start update]", cancelled);
                Assert.Contains("- LanvoRio.Title", Screen(output, "tap Start update"));
                // Only the second, finished load sets LastFullUpdate.
                Assert.NotEqual(DateTime.MinValue, Settings.LastFullUpdate);
            }
            finally
            {
                MessagingCenter.Unsubscribe<LocalDataUpdater.StatusMessage>(subscriber, "StatusMessage");
            }
        }

        [Fact]
        public void AFailingSyncStep_ShowsItsErrorAndLeavesTheLoadUndone()
        {
            // Makes the first department's ID non-numeric, so the departments step of the sync
            // fails.
            Serve(data => data["sync"]["departments"][0]["ID"] = "not a number");
            var output = Run(Scan + "|" + Login);

            var failed = Screen(output, "answer Ok");
            Assert.Contains("! alert: Error message:", failed);
            Assert.Contains("Update local data", failed);
            // The failed load leaves LastFullUpdate unset.
            Assert.Equal(DateTime.MinValue, Settings.LastFullUpdate);
        }

        [Fact]
        public void TheMenu_OpensAModule_Settings_LogViewer_About_AndLogsOut()
        {
            Serve();
            var output = Run(Scan + "|" + Login + "|tap GarraVia.Title|back" +
                "|tap Settings|tap Company setup|tap New|type CustomerNo 42|type FirmNm Acme|tap Save|back" +
                "|tap DefaultValues|pick Stock Main|tap Save|tap Language|pick Language Norsk|tap Save|tap RFID reader|back|back" +
                "|tap LogViewer|back|tap About|back|tap Logout|answer Yes");

            Assert.Contains("----  GarraVia.Title ----", Screen(output, "tap GarraVia.Title"));
            Assert.Contains("- 42 | Acme", output);
            // Picking "Main" as the default stock stores its ID, 1, in the local configuration.
            Assert.Equal(1, global::TorsaLin.Application.Instance.LocalConfiguration.GetInteger("Stock.Default", 0));
            Assert.Equal("nb", Settings.Language);
            Assert.Contains("Not present", Screen(output, "tap RFID reader"));
            Assert.Contains("- Updating local data finished", Screen(output, "tap LogViewer"));
            Assert.Contains("http://127.0.0.1", Screen(output, "tap About"));
            Assert.Contains("LoginPageViewTitle", Screen(output, "answer Yes"));
            Assert.False(Settings.IsLoggedIn);
        }

        [Fact]
        public async System.Threading.Tasks.Task BatchSync_ChecksTheDate_SendsOrders_AndUpdatesLocalData()
        {
            Serve();
            // Adds TerminalID=2 to the scanned configuration; "Credentials" occurs only once in
            // Scan, so Replace adds it there.
            Assert.Contains("Synchronize", Screen(Run(Scan.Replace("Credentials", "Credentials\\nTerminalID=2") + "|" + Login), "answer Ok"));
            // A complete, unsent sale order, which the batch sync is expected to send.
            BusinessLayer.AddOrder(new Order { Type = OrderType.Sale, OrderStatus = OrderStatus.Complete, SynchronizeStatus = SynchronizeStatus.NotSent, Reference = "R1" });

            // Two taps on Synchronize; Screen takes the result of the second one.
            var done = Screen(Run("tap Synchronize|tap Synchronize"), "tap Synchronize");
            Assert.Contains("- Device date | Date on device is ok", done);
            Assert.Contains("- Unsent orders | Finished", done);
            // A failing step would show its error instead.
            Assert.Contains("- Update local data | LastFullUpdate", done);
            Assert.Contains("[Close]", done);
            // The server's test state is expected to list exactly one received order, with
            // reference R1.
            Assert.Equal("R1", (string)((JArray)JObject.Parse(await new System.Net.Http.HttpClient().GetStringAsync(_url + "/_test/state"))["Orders"]).Single().SelectToken("Order.Reference"));
            // Once sent, the local order is marked KeepOnDevice rather than deleted.
            Assert.Equal(SynchronizeStatus.KeepOnDevice, BusinessLayer.GetOrders(new OrderQuery(OrderType.Sale)).Single().SynchronizeStatus);
        }
    }
}
