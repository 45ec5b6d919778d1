/*
 * Checks GarraVia ticket printing from a shared desk terminal. Choices are made on three pickers,
 * then Print is tapped once without a flight number, which raises an alert. With the flight number
 * filled in, Print queues two tickets with consecutive serials and prints them on the network
 * printer. Printer selection through the toolbar menu then takes a scanned code, and the next
 * Print sends both copies over Bluetooth. Queued Choices answer the action sheets in order.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin.Helpers;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class GarraViaTests
    {
        [Fact]
        public async Task TwoCopies_PrintAndQueueTwoTicketsWithConsecutiveSerials_AndAFlightIsNeeded_AndABluetoothPrinterIsSetByAScan()
        {
            using (var host = await ModuleHost.Start())
            {
                // A shared desk terminal: no user signed in, so every airline is offered, not only the user's customers.
                Settings.AppConfiguration = host.App.Configuration();
                var root = host.Open(new global::Module.GarraVia.Module(host), "Module.GarraVia");
                // The indexes below follow the order the entries and pickers have on the page.
                var entries = ModuleHost.Find<Entry>(root).ToList();
                var pickers = ModuleHost.Find<Picker>(root).ToList();
                // Entry 2 is disabled until the page has loaded its data.
                await TestApp.Until(() => Task.FromResult(entries[2].IsEnabled));
                Assert.Equal(new[] { "NoneSelected", "SK", "DY" }, pickers[0].Items);
                pickers[0].SelectedIndex = 1;
                pickers[1].SelectedIndex = 2;
                pickers[2].SelectedIndex = 1;
                // Each choice moves the focus on 150 ms later (AutomaticNextInput), which needs the app still running.
                await Task.Delay(300);
                // Entry 2 is the number of copies; "2" gives two prints and two transactions.
                entries[2].Text = "2";
                ModuleHost.Tap(root, "Print");
                Assert.Equal("Flight number is missing", await host.UntilAlert(1));

                // Flight "12" comes back padded as "0012" in Info3 and as "SK12" on the ticket.
                entries[1].Text = "12";
                ModuleHost.Tap(root, "Print");
                var prints = await host.Until("Prints", 2);
                var sent = await host.Until("Transactions", 2);
                // The first 20 characters are DALTALIN plus a 12-digit counter, ending ...001 and
                // ...002. The pattern below allows 13 digits, so the last character is not
                // compared here.
                Assert.Equal(new[] { "DALTALIN000000000001", "DALTALIN000000000002" }, sent.Select(x => ((string)x["Serial"]).Substring(0, 20)));
                Assert.All(sent, x => Assert.Matches("^DALTALIN[0-9]{13}$", (string)x["Serial"]));
                // The last line of each print is "TICKET " and the serial of the matching
                // transaction.
                Assert.Equal(sent.Select(x => "TICKET " + x["Serial"]), prints.Select(x => ((string)x["Text"]).Split("\r\n").Last()));
                Assert.All(prints, x => Assert.StartsWith("AIRPORT EXPRESS Oslo Gardermoen (OSL)\r\nOslo Gardermoen – Oslo S\r\nOslo S – Oslo Gardermoen\r\nSK12 ", (string)x["Text"]));
                Assert.All(sent, x => Assert.Equal(("Airport Express Ticket Print", "Scandinavian Airlines", 420.0, "0012"), ((string)x["Operation"]["ID"], (string)x["Actor"]["Name"], (double)x["Price"], (string)x["Info3"])));
                // Each ticket stays valid for between 23 and 24 hours after now.
                Assert.All(sent, x => Assert.InRange((DateTime)x["DurabilityDate"] - DateTime.Now, TimeSpan.FromHours(23), TimeSpan.FromHours(24)));

                // Menu -> Select printer -> Bluetooth asks for the printer's code; the page takes no scans itself.
                host.Choices.Enqueue("Select printer");
                host.Choices.Enqueue("Bluetooth");
                ((IMenuItemController)root.ToolbarItems.Single()).Activate();
                Assert.Equal("Scan the printer configuration barcode", await host.UntilAlert(2));
                // The 12 hex digits are shown as a colon-separated address.
                ModuleHost.Scan("001122334455");
                await TestApp.Until(() => Task.FromResult(ModuleHost.Find<Label>(root).Any(x => x.Text == "Bluetooth 00:11:22:33:44:55")));
                ModuleHost.Tap(root, "Print");
                // Both copies go to the Bluetooth printer, so the test waits for two jobs.
                await TestApp.Until(() => Task.FromResult(host.App.Bluetooth.Count == 2));
                Assert.Equal(new[] { "00:11:22:33:44:55", "00:11:22:33:44:55" }, host.App.Bluetooth.Select(x => x.Mac));
                Assert.All(host.App.Bluetooth, x => Assert.Matches("^AIRPORT EXPRESS[\\s\\S]*TICKET DALTALIN[0-9]{13}$", x.Text));
            }
        }
    }
}
