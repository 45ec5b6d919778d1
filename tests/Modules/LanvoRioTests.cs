/*
 * Checks LanvoRio bag-tag printing for a scanned pass with an extra flight added. The flight is
 * added through a searchable airport list and a details page, both pushed over the root page. A
 * Print tap before any printer is scanned raises an alert. A scanned printer configuration code
 * then receives two numbered tags. A bare address scanned while that printer is still connected
 * takes the next print job.
 */
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class LanvoRioTests
    {
        [Fact]
        public async Task APassWithAnAddedFlight_PrintsTwoTagsOnTheScannedPrinter_AndNoPrinterIsSaid()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Open(new global::Module.LanvoRio.Module(host), "Module.LanvoRio");
                var print = ModuleHost.Find<Button>(root).Single(x => x.Text == "Print");
                ModuleHost.Scan(ModuleHost.OneLeg);
                // Print becomes enabled once the scanned pass is loaded.
                await TestApp.Until(() => Task.FromResult(print.IsEnabled));

                ModuleHost.Tap(root, "Add flight");
                var choose = await root.Top(2);
                var search = ModuleHost.Find<SearchBar>(choose).Single();
                var airports = ModuleHost.Find<ListView>(choose).Single();
                // The full list holds 12 airports; searching "heathrow" narrows it to one row.
                await TestApp.Until(() => Task.FromResult(airports.ItemsSource?.Cast<object>().Count() == 12));
                search.Text = "heathrow";
                search.OnSearchButtonPressed();
                await TestApp.Until(() => Task.FromResult(airports.ItemsSource?.Cast<object>().Count() == 1));
                airports.NotifyRowTapped(0, null);
                var add = await root.Top(2);
                // The row tap leads to a different page at the same stack depth, not back to the
                // chooser.
                Assert.NotSame(choose, add);
                // The second entry is the flight number; "0815" appears on the tag as FLIGHT SK
                // 0815.
                ModuleHost.Find<Entry>(add).ElementAt(1).Text = "0815";
                ModuleHost.Tap(add, "Add flight");
                await root.Top(1);
                await TestApp.Until(() => Task.FromResult(print.IsEnabled));

                // The single picker is set to its second item before printing.
                ModuleHost.Find<Picker>(root).Single().SelectedIndex = 1;
                ModuleHost.Tap(root, "Print");
                Assert.Equal("No printer selected", await host.UntilAlert(1));

                // The bracketed configuration code carries the printer address already
                // colon-separated.
                ModuleHost.Scan("[ZEBRACFG][MAC][AC:3F:A4:00:00:09]");
                ModuleHost.Tap(root, "Print");
                await TestApp.Until(() => Task.FromResult(host.App.Bluetooth.Count == 2));
                Assert.All(host.App.Bluetooth, x => Assert.Equal("AC:3F:A4:00:00:09", x.Mac));
                // Each tag shows the passenger, the OSL tag number, the added flight, and
                // LHR/LONDON before CPH/COPENHAGEN.
                Assert.All(host.App.Bluetooth, x => Assert.Matches(@"DOE/JOHN\^FS[\s\S]*OSL/000001[\s\S]*FLIGHT SK 0815 [\s\S]*\^FDLHR\^FS[\s\S]*\^FDLONDON\^FS[\s\S]*\^FDCPH\^FS[\s\S]*\^FDCOPENHAGEN\^FS", x.Text));
                // The two tags are numbered 000001 and 000002.
                Assert.Contains("^FD000001^FS", host.App.Bluetooth[0].Text);
                Assert.Contains("^FD000002^FS", host.App.Bluetooth[1].Text);

                // A printer scanned while the first is still connected takes the next print.
                ModuleHost.Scan("AC3FA400000A");
                // Two more jobs bring the count to four, and the fourth goes to the newly scanned
                // address.
                ModuleHost.Tap(root, "Print");
                await TestApp.Until(() => Task.FromResult(host.App.Bluetooth.Count == 4));
                Assert.Equal("AC:3F:A4:00:00:0A", host.App.Bluetooth[3].Mac);
            }
        }
    }
}
