/*
 * Drives the SylaTor bus pages end to end. A bus is saved from the edit page, and two different
 * passengers are scanned onto it while the free seats count down. A repeat scan is refused, and
 * then the departure is recorded. Seats and Ready read the page between scans, so each scan waits
 * for the last one to settle.
 */
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Module.SylaTor;
using Module.SylaTor.Views;
using TorsaLin.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class SylaTorTests
    {
        /// <summary>
        /// Reads the value label after the Seats caption, such as 49 / 50.
        /// </summary>
        static string Seats(Page page)
        {
            var labels = ModuleHost.Find<Label>(page).Select(x => x.Text).ToList();
            return labels[labels.IndexOf("Seats") + 1];
        }

        /// <summary>
        /// True once the page shows the expected seats and its view model is no longer busy.
        /// </summary>
        static bool Ready(Page page, string seats) => Seats(page) == seats && !((IsBusyViewModel)page.BindingContext).IsBusy;

        [Fact]
        public async Task ABusTakesTwoPassengersOnce_AndDeparts()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Login(new global::Module.SylaTor.Module(host), "Module.SylaTor");
                var edit = new BussEditPage(null);
                await ModuleHost.Push(root, edit);
                // Buss number, reg. nr., comment, seats, child seats, phone, departure (OSL), arrival.
                var entries = ModuleHost.Find<Entry>(edit).ToList();
                (entries[0].Text, entries[1].Text, entries[3].Text, entries[7].Text) = ("7", "ab12345", "50", "cph");
                ModuleHost.Find<Picker>(edit).Single().SelectedIndex = 1;
                ModuleHost.Tap(edit, "Save");
                var bus = (await host.Until("Transactions", 1)).Single();
                // Lower-case entries come back upper case: cph as CPH, ab12345 as AB12345.
                Assert.Equal(("Ground Transport", 22, 2, "OSL", "CPH", "AB12345"), ((string)bus["Operation"]["ID"], (int)bus["Type"], (int)bus["Option"]["ID"], (string)bus["TrackingText2"], (string)bus["TrackingText3"], (string)bus["TrackingText4"]));
                // The local bus row shows up after the transaction, so it is awaited, and its ID
                // matches the transaction's.
                await TestApp.Until(() => Task.FromResult(Database.GetBusses().Any()));
                Assert.Equal((int)bus["ID"], Database.GetBusses().Single().ID);

                var scan = new BussScanPage((int)bus["ID"]);
                await ModuleHost.Push(root, scan);
                // The page takes the next scan once it shows the free seats and is no longer busy.
                await TestApp.Until(() => Task.FromResult(Ready(scan, "50 / 50")));
                ModuleHost.Scan(ModuleHost.OneLeg);
                await TestApp.Until(() => Task.FromResult(Ready(scan, "49 / 50")));
                // Changing the name, the booking text and one number makes this a second
                // passenger.
                ModuleHost.Scan(ModuleHost.OneLeg.Replace("DOE/JOHN", "ROE/JANE").Replace("ABC123", "XYZ987").Replace("0025", "0026"));
                await TestApp.Until(() => Task.FromResult(Ready(scan, "48 / 50")));
                // The first pass again is refused, and the seat count stays at 48.
                ModuleHost.Scan(ModuleHost.OneLeg);
                Assert.Equal("Already scanned onto bus", await host.UntilAlert(1));
                Assert.Equal("48 / 50", Seats(scan));

                host.Answer = true;
                ModuleHost.Tap(scan, "Departure");
                // The second tap goes to whatever page is now on top of the stack.
                ModuleHost.Tap(root.Navigation.NavigationStack.Last(), "Departure");
                // The departure is the fifth and last transaction.
                var departure = (await host.Until("Transactions", 5)).Last();
                Assert.Equal(("Ground Transport Departure", 21), ((string)departure["Operation"]["ID"], (int)departure["Type"]));
                var scans = (await host.State("Transactions")).Where(x => (string)x["Operation"]["ID"] == "Ground Transport Scan");
                // Only the two accepted passengers have scan records, in scan order, each with the
                // bus as its parent.
                Assert.Equal(new[] { "DOE/JOHN", "ROE/JANE" }, scans.Select(x => (string)x["Info1"]));
                Assert.All(scans, x => Assert.Equal((int)bus["ID"], (int)x["ParentID"]));
                // The local bus gets its departure after the transaction, and by then its arrival
                // is set too.
                await TestApp.Until(() => Task.FromResult(Database.GetBusses().Single().Departure != null));
                Assert.NotNull(Database.GetBusses().Single().Arrival);
            }
        }
    }
}
