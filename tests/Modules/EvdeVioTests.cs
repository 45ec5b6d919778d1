/*
 * Runs the EvdeVio print page twice with one print service. The first run prints a batch of three
 * copies and queues one transaction per copy. The second run points the module at a report the
 * server lacks and declines the question that follows the failure, so the batch ends as Cancelled.
 * The test then checks that no further transactions were sent. The page starts working as soon as
 * it is pushed, and the test follows it through the view model's Status.
 */
using System.Linq;
using System.Threading.Tasks;
using BRIRIVO.Common.Print;
using BrinoRix.Tests.Common;
using Module.EvdeVio.Views;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class EvdeVioTests
    {
        [Fact]
        public async Task ABatchOfThreePrintsAndQueuesThree_AndAbortAfterAFailedPrintStopsTheBatch()
        {
            using (var host = await ModuleHost.Start())
            {
                var module = new global::Module.EvdeVio.Module(host);
                // Login chooses network printer 1 in the module's local configuration, which the
                // print service needs.
                var root = host.Login(module, "Module.EvdeVio");
                var printService = new PrintService<global::Module.EvdeVio.Module>(root, host.Provider);
                await printService.Initialize();
                // Copies = 3 sets the batch size: three prints and three transactions.
                var info = new PrintPage.PrintInfo { Price = 150, Airline = "SK", Flight = "0012", Copies = 3, DelayReasonID = 1 };

                var page = new PrintPage(info, printService);
                await ModuleHost.Push(root, page);
                var model = (PrintPageViewModel)page.BindingContext;
                await TestApp.Until(() => Task.FromResult(model.Status == "Finished"));
                Assert.Equal(1.0, model.Progress);
                Assert.Equal(3, (await host.State("Prints")).Count);
                var sent = await host.Until("Transactions", 3);
                // Each copy carries its own serial, so three distinct values are expected.
                Assert.Equal(3, sent.Select(x => (string)x["Serial"]).Distinct().Count());
                Assert.All(sent, x => Assert.Equal(("Meal Voucher Print Batch", "1", "SK0012"), ((string)x["Operation"]["ID"], (string)x["Option"]["ID"], (string)x["Info3"])));

                // The server has no report 99: the first copy fails and the user aborts.
                module.RemoteReportID = 99;
                // The question shown after the failed copy is answered no.
                host.Answer = false;
                page = new PrintPage(info, printService);
                await ModuleHost.Push(root, page);
                model = (PrintPageViewModel)page.BindingContext;
                await TestApp.Until(() => Task.FromResult(model.Status == "Cancelled"));
                Assert.Equal(new[] { "Report not found" }, host.Alerts);
                // The half-second pause gives a stray late transaction time to arrive before the
                // count is checked.
                await Task.Delay(500);
                Assert.Equal(3, (await host.State("Transactions")).Count);
                // The test expects the SASMV counter at 4 while only three transactions exist.
                Assert.Equal(4, (int)(await host.App.State())["Counters"]["SASMV"]);
            }
        }
    }
}
