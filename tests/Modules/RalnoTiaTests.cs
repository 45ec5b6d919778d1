/*
 * Runs a meal voucher from printing to redemption. The VelvoTro module prints a voucher for a
 * scanned pass, and an already expired voucher is added straight through the provider. The
 * RalnoTia module then scans serials: the first scan of the printed one is accepted and counted on
 * the page. A repeat, an unknown serial and the expired one each raise an alert and add no
 * transaction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Module.VelvoTro;
using SolviTo.Business;
using SolviTo.Business.Models;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class RalnoTiaTests
    {
        [Fact]
        public async Task AVoucherPrintedByVelvoTro_IsRedeemedOnce_AndUnknownOrExpiredOnesAreRefused()
        {
            using (var host = await ModuleHost.Start())
            {
                var velvoTro = new global::Module.VelvoTro.Module(host);
                Database.Insert(new Flight { ID = "SK-0012", Delay1 = "2", Delay2 = "4", DelayReasonID = "1" });
                var printing = host.Login(velvoTro, "Module.VelvoTro");
                await ModuleHost.UntilIdle(printing);
                ModuleHost.Scan(ModuleHost.OneLeg);
                // The serial comes from the first transaction, the one this print produced.
                var serial = (string)(await host.Until("Transactions", 1)).Single()["Serial"];
                printing.SendDisappearing();
                // Valid until 19 hours ago, so scanning its serial later meets the expiry refusal.
                await host.Provider.CreateTransaction(new Transaction { Type = TransactionType.Barcode, Serial = "SASMV5555555555555", Operation = new Operation { ID = "Meal Voucher Print" }, DurabilityDate = DateTime.Now.AddHours(-19), Price = 100 });

                var page = host.Login(new global::Module.RalnoTia.Module(host), "Module.RalnoTia");
                ModuleHost.Scan(serial);
                // Three transactions: the printed voucher, the expired one, then this scan.
                var scan = (await host.Until("Transactions", 3)).Last();
                Assert.Equal(("Meal Voucher Scan", 50, 150.0), ((string)scan["Operation"]["ID"], (int)scan["Actor"]["ID"], (double)scan["Price"]));
                var labels = ModuleHost.Find<Label>(page).Select(x => x.Text).ToList();
                // Each figure is the label that follows its caption.
                Assert.Equal(("1", "150.00"), (labels[labels.IndexOf("Scans") + 1], labels[labels.IndexOf("Sum") + 1]));

                ModuleHost.Scan(serial);
                Assert.Equal("Voucher already scanned", await host.UntilAlert(1));
                ModuleHost.Scan("SASMV9999999999999");
                Assert.Equal("QR did not contain a valid voucher (serial)", await host.UntilAlert(2));
                ModuleHost.Scan("SASMV5555555555555");
                Assert.StartsWith("Unable to process. Voucher was valid until", await host.UntilAlert(3));
                // The three refused scans added nothing.
                Assert.Equal(3, (await host.State("Transactions")).Count);
            }
        }
    }
}
