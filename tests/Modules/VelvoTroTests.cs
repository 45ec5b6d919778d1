/*
 * Tests the VelvoTro voucher module. A scanned pass prints one voucher and sends one transaction.
 * Scanning the same pass again raises the reprint question, which is declined. A flight whose
 * report cannot be found prints nothing and queues nothing. A second test edits a flight's number
 * and checks the stored flight moves to the new ID.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Module.VelvoTro;
using Module.VelvoTro.Views;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class VelvoTroTests
    {
        [Fact]
        public async Task AScannedPassGetsOneVoucher_AReprintIsAsked_AndAFailedPrintQueuesNothing()
        {
            using (var host = await ModuleHost.Start())
            {
                var module = new global::Module.VelvoTro.Module(host);
                Database.Insert(new Flight { ID = "SK-0012", Delay1 = "2", Delay2 = "4", DelayReasonID = "1" });
                // This flight prints with a report the server does not have.
                Database.Insert(new Flight { ID = "SK-0013", Delay1 = "2", Delay2 = "4", DelayReasonID = "1", ReportName = "Report: X", ReportRemoteId = 99 });
                var root = host.Login(module, "Module.VelvoTro");
                await ModuleHost.UntilIdle(root);

                ModuleHost.Scan(ModuleHost.OneLeg);
                var print = (await host.Until("Prints", 1)).Single();
                var sent = (await host.Until("Transactions", 1)).Single();
                // SASMV followed by thirteen digits, and the same serial appears on the printed
                // voucher.
                Assert.Matches("^SASMV[0-9]{13}$", (string)sent["Serial"]);
                Assert.Contains("VOUCHER " + sent["Serial"], (string)print["Text"]);
                Assert.Contains("VALUE 150.00 NOK", (string)print["Text"]);
                // Batch is the booking reference from the pass, and flight SK-0012 is sent without
                // its hyphen.
                Assert.Equal(("ABC123", "SK0012", 150.0), ((string)sent["Batch"], (string)sent["Info3"], (double)sent["Price"]));

                // Declines the reprint question, so only the alert follows.
                host.Answer = false;
                await ModuleHost.UntilIdle(root);
                ModuleHost.Scan(ModuleHost.OneLeg);
                Assert.StartsWith("Already printed voucher", await host.UntilAlert(1));

                await ModuleHost.UntilIdle(root);
                // The same pass on the other flight, whose report ID the server does not know.
                ModuleHost.Scan(ModuleHost.OneLeg.Replace("SK 0012", "SK 0013"));
                Assert.Equal("Report not found", await host.UntilAlert(2));
                // Gives a late print or transaction time to appear before the counts are checked.
                await Task.Delay(500);
                Assert.Single(await host.State("Prints"));
                Assert.Single(await host.State("Transactions"));
                // The local queue holds nothing to send later either.
                using (var db = host.App.GetConnection("BRIRIVO.Common.db"))
                    Assert.Empty(db.Table<BRIRIVO.Common.TransactionManager.QueuedTransaction>().ToList());
            }
        }

        [Fact]
        public async Task EditingAFlightNumber_KeepsTheEditUnderTheNewNumber()
        {
            using (var host = await ModuleHost.Start())
            {
                var module = new global::Module.VelvoTro.Module(host);
                Database.Insert(new Flight { ID = "SK-0012", Delay1 = "2", Delay2 = "4", DelayReasonID = "1" });
                var root = host.Login(module, "Module.VelvoTro");

                var page = new FlightPage(Database.GetFlights().Single());
                await ModuleHost.Push(root, page);
                ModuleHost.Find<Entry>(page).First().Text = "99";
                ModuleHost.Tap(page, "Save");
                // Saving pops the flight page, leaving only the root.
                await TestApp.Until(() => Task.FromResult(root.Navigation.NavigationStack.Count == 1));

                // One flight remains, under the new number with its delays kept.
                Assert.Equal(new[] { "SK-0099 2 4" }, Database.GetFlights().Select(x => $"{x.ID} {x.Delay1} {x.Delay2}"));
            }
        }
    }
}
