/*
 * Prints two LanveTro bus tickets and checks the serials, the exact print text, and the
 * transactions queued for them. The page is then hidden, and the RalnoTia module takes the scan of
 * the first ticket's serial. That scan adds a third transaction carrying the same serial and
 * price.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class LanveTroTests
    {
        [Fact]
        public async Task TwoBusTickets_ArePrintedAndQueued_AndRalnoTiaRedeemsOne()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Open(new global::Module.LanveTro.Module(host), "Module.LanveTro");
                // Print waits for the page to show its chosen printer.
                Assert.True(await Ui.UntilLabel(root, "Office printer"));
                // The single entry is the number of copies.
                ModuleHost.Find<Entry>(root).Single().Text = "2";
                ModuleHost.Tap(root, "Print");

                var prints = await host.Until("Prints", 2);
                var sent = await host.Until("Transactions", 2);
                Assert.True(await Ui.UntilLabel(root, "Finished"));
                // The first 17 characters are SASFB plus a 12-digit counter, numbered 1 and 2.
                Assert.Equal(new[] { "SASFB000000000001", "SASFB000000000002" }, sent.Select(x => ((string)x["Serial"]).Substring(0, 17)));
                // The expected print text includes today's date, so it is built at assertion time.
                Assert.Equal(sent.Select(x => $"AIRPORT BUS Oslo Gardermoen (OSL)\r\nOslo S {DateTime.Now:yyyy-MM-dd}\r\nPRICE 210.00 NOK\r\nTICKET {x["Serial"]}"), prints.Select(x => (string)x["Text"]));
                Assert.All(sent, x => Assert.Equal(("Airport Bus Ticket Print", 210.0), ((string)x["Operation"]["ID"], (double)x["Price"])));
                Assert.All(sent, x => Assert.InRange((DateTime)x["DurabilityDate"] - DateTime.Now, TimeSpan.FromHours(23), TimeSpan.FromHours(24)));
                // Hiding the page stops it from taking the next scan.
                root.SendDisappearing();

                host.Login(new global::Module.RalnoTia.Module(host), "Module.RalnoTia");
                ModuleHost.Scan((string)sent[0]["Serial"]);
                // The scan adds the third transaction, which is the last row.
                var scan = (await host.Until("Transactions", 3)).Last();
                // The scan transaction reuses the printed serial and price and is booked on actor
                // 50.
                Assert.Equal(("Airport Bus Ticket Scan", (string)sent[0]["Serial"], 50, 210.0), ((string)scan["Operation"]["ID"], (string)scan["Serial"], (int)scan["Actor"]["ID"], (double)scan["Price"]));
            }
        }
    }
}
