/*
 * Checks a DrariNo sale from a scanned boarding pass through to the uploaded order and the printed
 * receipt. A page reached without ModuleHost.Login has no printer configured, so a scan there only
 * raises an alert. A second page opened through host.Open then takes the scan, gets two product
 * quantities edited on pushed pages, and prints after a yes answer. The test reads the order and
 * the print back from the server state.
 */
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.DataService.Views;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class DrariNoTests
    {
        [Fact]
        public async Task ASaleOnTheScannedBookingRef_IsUploadedAndPrinted_AndNeedsAPrinter()
        {
            using (var host = await ModuleHost.Start())
            {
                // A second priced product is added locally, so the order ends up with two lines,
                // 1001 and 1002.
                using (var db = host.App.GetConnection())
                {
                    db.Insert(new Product { ID = "1002", Name = "Coffee" });
                    db.Insert(new PriceMatrix { ID = "9", PriceGroupID = "1", ProductID = "1002", Price1 = 30 });
                }
                var module = new global::Module.DrariNo.Module(host);
                // Connected is called without ModuleHost.Login, so no Print.PrinterType or
                // Print.PrinterID is set, and the scan below meets the missing printer.
                var unprinted = ((BusinessProviderLoginPage)module.RootPage).Connected(host.Provider, null);
                ModuleHost.Show(unprinted);
                ModuleHost.Scan(ModuleHost.OneLeg);
                Assert.Equal("No printer selected", await host.UntilAlert(1));
                // Hiding this page stops it from taking the later scans meant for the second page.
                unprinted.SendDisappearing();

                var root = host.Open(module, "Module.DrariNo");
                var bookingRef = ModuleHost.Find<Entry>(root).First();
                // The booking reference entry is disabled while the page loads, and a scan before
                // then would be lost.
                await TestApp.Until(() => Task.FromResult(bookingRef.IsEnabled));
                ModuleHost.Scan(ModuleHost.OneLeg);
                await TestApp.Until(() => Task.FromResult(bookingRef.Text == "ABC123"));
                var products = ModuleHost.Find<ListView>(root).Single();
                // Each row tap pushes an edit page at depth 2; Save pops it back to depth 1. The
                // test waits for the entry to be enabled again before tapping the next row.
                foreach (var (row, quantity) in new[] { (0, "2"), (1, "1") })
                {
                    products.NotifyRowTapped(row, null);
                    var edit = await root.Top(2);
                    ModuleHost.Find<Entry>(edit).Single().Text = quantity;
                    ModuleHost.Tap(edit, "Save");
                    await root.Top(1);
                    await TestApp.Until(() => Task.FromResult(bookingRef.IsEnabled));
                }
                var print = ModuleHost.Find<Button>(root).Single(x => x.Text == "Print");
                await TestApp.Until(() => Task.FromResult(print.IsEnabled));
                // The confirmation raised by Print is answered yes.
                host.Answer = true;
                ModuleHost.Tap(root, "Print");

                var order = (await host.Until("Orders", 1)).Single();
                var printed = (await host.Until("Prints", 1)).Single();
                Assert.Equal(("sales", "ABC123", 1, 100), ((string)order["Kind"], (string)order["Order"]["Reference"], (int)order["Order"]["Department"]["ID"], (int)order["Order"]["OrderGroup"]["ID"]));
                // Lines are compared as sorted "product quantity" text, so their order in the
                // order does not matter.
                Assert.Equal(new[] { "1001 1", "1002 2" }, order["Order"]["Lines"].Select(x => $"{x["Product"]["ID"]} {(double)x["Quantity"]}").OrderBy(x => x));
                // The receipt opens with the order's own ID and the scanned PNR.
                Assert.StartsWith($"RECEIPT {order["ID"]}\r\nPNR ABC123", (string)printed["Text"]);
            }
        }
    }
}
