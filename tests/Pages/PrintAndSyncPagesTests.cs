/*
 * Tests print and sync pages against the server. The print page sends a report to a chosen network
 * printer, then to a Bluetooth printer set by a scanned barcode. The other tests cover a cancelled
 * order sync and the update check with a recording installer. Server state is read back as JSON.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Newtonsoft.Json.Linq;
using TorsaLin;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService;
using TorsaLin.DependencyServices;
using TorsaLin.Pages;
using TorsaLin.Pages.Views;
using TorsaLin.Sync;
using Xamarin.Forms;
using Xunit;
using static BrinoRix.Tests.Pages.PagesHost;

namespace BrinoRix.Tests.Pages
{
    [Collection(TestApp.Name)]
    public class PrintAndSyncPagesTests
    {
        /// <summary>
        /// Selects the named item in the titled picker; a missing item gives index -1, which
        /// selects nothing.
        /// </summary>
        static void Pick(Page page, string picker, string item)
        {
            var p = Find<Picker>(page).Single(x => x.Title == picker);
            p.SelectedIndex = p.Items.IndexOf(item);
        }

        [Fact]
        public async Task PrintPage_PrintsOnTheChosenNetworkPrinter_AndOnAScannedBluetoothPrinter()
        {
            using (var host = await Start())
            {
                // Every question is declined in this test.
                host.Answer = false;
                var provider = new BusinessProvider(host.App.Configuration());
                Assert.True(await provider.LoginUser("test", "test"));
                var config = new PrintConfig();
                config.CustomParameters.Add("PNR", "ABC123");
                var page = await host.Show(new PrintPage<TestModule>(config, provider));
                // The report picker fills in after the page loads, with five reports.
                await Until(() => Find<Picker>(page).Single(x => x.Title == "Report").Items.Count == 5);

                Pick(page, "Printer type", "Network");
                Pick(page, "Printer", "1. Office printer");
                Pick(page, "Report", "3. Meal voucher");
                Tap(page, "Print");
                // A network print reaches the server's Prints with the printer's ID and the PNR
                // parameter in its text.
                await TestApp.Until(async () => ((JArray)(await host.App.State())["Prints"]).Count == 1);
                var print = ((JArray)(await host.App.State())["Prints"]).Single();
                Assert.Equal(1, (int)print["PrinterID"]);
                Assert.Contains("PNR ABC123", (string)print["Text"]);

                Pick(page, "Printer type", "Bluetooth");
                Scan("[ZEBRACFG][MAC][AC:3F:A4:00:00:01]");
                Find<Entry>(page).Single(x => x.Keyboard == Keyboard.Numeric).Text = "2";
                Tap(page, "Print");
                // With the numeric entry at 2, the job goes out twice over Bluetooth, both times
                // to the scanned address.
                await Until(() => host.App.Bluetooth.Count == 2);
                Assert.All(host.App.Bluetooth, x => Assert.Equal("AC:3F:A4:00:00:01", x.Mac));
                Assert.Contains("PNR ABC123", host.App.Bluetooth[0].Text);
                // Bluetooth prints never reach the server, and no alert was raised.
                Assert.Single((JArray)(await host.App.State())["Prints"]);
                Assert.Empty(host.Alerts);
                var saved = host.App.GetLocalModuleConfiguration(typeof(TestModule).Namespace);
                // The choices are saved locally: printer type 2, report 3 from 3. Meal voucher,
                // and the scanned address.
                Assert.Equal((2, 3, "AC:3F:A4:00:00:01"), (saved.GetInteger("Print.PrinterType", 0), saved.GetInteger("Print.ReportID", 0), saved.GetString("Printer.BTAddress", "")));
            }
        }

        [Fact]
        public async Task SyncOrder_CancelledByTheUser_ReturnsFalse_AndLeavesTheOrderUnsent()
        {
            using (var host = await Start())
            {
                var order = new Order(OrderType.Sale) { Reference = "X" };
                BusinessLayer.AddOrder(order);
                BusinessLayer.AddOrderLine(new OrderLine { OrderID = order.ID, ProductID = "1001", Quantity = 1, Price = 89 });
                var sync = SyncManager.SyncOrder(host.Navigation, order.ID);
                // A cancelled sync still ends on a page whose first button turns on when done, and
                // Ok ends the call with false.
                Tap(host.Top, "Cancel");
                var page = (global::TorsaLin.Views.BaseView)host.Top;
                await Until(() => page.ButtonGrid.Button1.IsEnabled);
                Tap(page, "Ok");
                Assert.False(await sync);
                Assert.Equal(SynchronizeStatus.NotSent, BusinessLayer.GetOrderByID(order.ID).SynchronizeStatus);
                Assert.Empty((JArray)(await host.App.State())["Orders"]);
            }
        }

        /// <summary>
        /// Records the update instead of installing it: the download goes to a memory stream and
        /// the file name is kept.
        /// </summary>
        class SelfUpdate : ISelfUpdate
        {
            public string Updated;
            public MemoryStream File = new MemoryStream();
            public Stream OpenFile(string filename) => File;
            public void DoUpdate(string filename) => Updated = filename;
        }

        [Fact]
        public async Task CheckForUpdate_SaysTheLatestIsInstalled_OrDownloadsANewerVersionWhenTheUserAgrees()
        {
            using (var host = await Start())
            {
                global::TorsaLin.Application.Options = new ApplicationOptions { Product = "BrinoRix", Version = "1.2.0" };
                var check = SyncManager.CheckForUpdate(host.Navigation);
                // With no product files yet, the check reports the latest version as installed.
                await Until(() => Find<Label>(host.Top).Any(x => x.Text == "Latest version already installed"));
                Tap(host.Top, "Ok");
                await check;
                await Until(() => host.Navigation.NavigationStack.Count == 1);

                var folder = Path.Combine(AppContext.BaseDirectory, "files", "Products", "BrinoRix");
                Directory.CreateDirectory(folder);
                // 1.3.0 is newer than the running 1.2.0 and 1.1.0 is older, so 1.3.0 is the one
                // downloaded below.
                File.WriteAllText(Path.Combine(folder, "BrinoRix-1.1.0.apk"), "old");
                File.WriteAllText(Path.Combine(folder, "BrinoRix-1.3.0.apk"), "new");
                var update = new SelfUpdate();
                DependencyService.RegisterSingleton<ISelfUpdate>(update);
                try
                {
                    // Answer is true, so the update is accepted; the wait is capped at ten
                    // seconds.
                    await SyncManager.CheckForUpdate(host.Navigation).WaitAsync(TimeSpan.FromSeconds(10));
                    Assert.Equal("New version (1.3.0) available", host.Alerts.Single());
                    Assert.Equal(("BrinoRix-1.3.0.apk", "new"), (update.Updated, System.Text.Encoding.UTF8.GetString(update.File.ToArray())));
                    await Until(() => host.Navigation.NavigationStack.Count == 1);
                }
                finally
                {
                    // The folder is removed even when an assertion fails.
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
