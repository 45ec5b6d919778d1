/*
 * Drives the taxi-and-hotel module end to end through a test host. Each test starts a ModuleHost,
 * logs the module in, and feeds it boarding-pass scans and taps. Before acting on a page, the test
 * waits for that page to reach the top of the navigation stack. Results are checked on the pages
 * and in the state the host records, such as vouchers, reservations, prints and alerts. The tests
 * cover three cases: issuing a voucher with a hotel room, losing a room whose hold was released,
 * and presetting the options from a full flight.
 */
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using GARRETRA.DataService.Api.HotelRoom;
using Module.TaxiAndHotel.Views;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, not in parallel, because they
    /// share what is set up under this collection name.
    /// </summary>
    [Collection(TestApp.Name)]
    public class TaxiAndHotelTests
    {
        /// <summary>Adds a hotel on the options page: the first room listed is chosen, and the options page shows again.</summary>
        static async Task<AvailableRoom> AddHotel(Page root, VoucherOptionsPage options)
        {
            ModuleHost.Tap(options, "Add hotel");
            // Tapping only starts navigation, so the test waits for the hotel page before it looks
            // up that page's single list.
            var rooms = ModuleHost.Find<ListView>(await ModuleHost.UntilTop<VoucherHotelPage>(root)).Single();
            // The rooms load after the page appears, so this polls until the list has a non-null
            // source with at least one item.
            await TestApp.Until(() => Task.FromResult(rooms.ItemsSource?.Cast<object>().Any() == true));
            var room = rooms.ItemsSource.Cast<AvailableRoom>().First();
            // Selecting a room is what sends the app back to the options page, and the next line
            // waits for that.
            rooms.SelectedItem = room;
            await ModuleHost.UntilTop<VoucherOptionsPage>(root);
            return room;
        }

        [Fact]
        public async Task TwoPassengersGetOneVoucherWithARoom_AndARescanOffersTheReprint()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Login(new global::Module.TaxiAndHotel.Module(host), "Module.TaxiAndHotel");
                await ModuleHost.UntilIdle(root);
                // Answer is set to true before the flow starts. The rescan at the end asks whether
                // to reprint, and the second print the test expects depends on this answer.
                host.Answer = true;

                ModuleHost.Scan(ModuleHost.OneLeg);
                var participants = await ModuleHost.UntilTop<VoucherParticipantsPage>(root);
                // A second pass that differs from the first in passenger name and in the 0025
                // digits. The participants list therefore grows to two instead of treating the
                // scan as a repeat.
                ModuleHost.Scan(ModuleHost.OneLeg.Replace("DOE/JOHN", "DOE/JANE").Replace("0025", "0026"));
                var list = ModuleHost.Find<ListView>(participants).Single();
                // Scans are handled asynchronously, so the test polls the count instead of
                // checking it at once.
                await TestApp.Until(() => Task.FromResult(((ICollection)list.ItemsSource).Count == 2));
                ModuleHost.Tap(participants, "Next");

                var options = await ModuleHost.UntilTop<VoucherOptionsPage>(root);
                var room = await AddHotel(root, options);
                // Once the hotel is attached, the options page shows the chosen room by its type
                // name. Next is tapped only after that.
                await TestApp.Until(() => Task.FromResult(ModuleHost.Find<Label>(options).Any(x => x.Text == room.RoomTypeName)));
                ModuleHost.Tap(options, "Next");
                ModuleHost.Tap(await ModuleHost.UntilTop<VoucherApprovePage>(root), "Approve");

                // Waits until the host holds exactly one voucher. The voucher is checked once the
                // app is back on the root page and idle.
                var voucher = (await host.Until("Vouchers", 1)).Single();
                await ModuleHost.UntilTop<RootPage>(root);
                await ModuleHost.UntilIdle(root);
                // The participants are expected in the order the passes were scanned.
                Assert.Equal(new[] { "DOE/JOHN", "DOE/JANE" }, voucher["Participants"].Select(x => (string)x["PassengerName"]));
                Assert.Equal(("SK 0012", "Crew shortage", room.RoomTypeName), ((string)voucher["PayingFlight"], (string)voucher["DelayReason"]["Name"], (string)voucher["HotelRoom"]["RoomTypeName"]));
                Assert.True((bool)(await host.State("Reservations")).Single()["Confirmed"]);
                // The printed text is expected to contain the voucher id after a fixed prefix.
                Assert.Contains("SASHT" + voucher["Id"], (string)(await host.Until("Prints", 1)).Single()["Text"]);

                // The first pass is scanned again after its voucher was issued. This is expected
                // to raise the reprint question and, because Answer is true, a second print.
                ModuleHost.Scan(ModuleHost.OneLeg);
                Assert.Equal("This boarding pass/flight is alredy registered. Reprint?", await host.UntilAlert(2));
                Assert.Equal(2, (await host.Until("Prints", 2)).Count);
            }
        }

        [Fact]
        public async Task ARoomWhoseHoldLapsedIsClearedFromTheOptions()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Login(new global::Module.TaxiAndHotel.Module(host), "Module.TaxiAndHotel");
                await ModuleHost.UntilIdle(root);
                host.Answer = true;

                ModuleHost.Scan(ModuleHost.OneLeg);
                ModuleHost.Tap(await ModuleHost.UntilTop<VoucherParticipantsPage>(root), "Next");
                var options = await ModuleHost.UntilTop<VoucherOptionsPage>(root);
                await AddHotel(root, options);
                // A switch appears on the options page once a hotel is attached. The test later
                // expects it to be gone when the room is cleared.
                await TestApp.Until(() => Task.FromResult(ModuleHost.Find<Switch>(options).Any()));
                // The server lets the hold lapse before the voucher is approved.
                var reservation = (await host.Until("Reservations", 1)).Single();
                // Releases the hold directly through the module's own data service client, using
                // the reservation id the host recorded. The approval below then finds the
                // reservation gone.
                await global::TorsaLin.BaseModule<global::Module.TaxiAndHotel.Module>.Current.DataServiceClient.ReleaseRoomReservation(new ReleaseReservationRequest { ReservationId = (System.Guid)reservation["ReservationId"] }, System.Threading.CancellationToken.None);
                ModuleHost.Tap(options, "Next");
                ModuleHost.Tap(await ModuleHost.UntilTop<VoucherApprovePage>(root), "Approve");

                // The failed approval is expected to raise the timeout alert and send the flow
                // back to the options page instead of finishing.
                Assert.Equal("Room reservation has timed out, please try again", await host.UntilAlert(2));
                await ModuleHost.UntilTop<VoucherOptionsPage>(root);
                await TestApp.Until(() => Task.FromResult(ModuleHost.Find<Button>(options).Any(x => x.Text == "Add hotel")));
                Assert.Contains(ModuleHost.Find<Button>(options), x => x.Text == "Add hotel");
                Assert.Empty(ModuleHost.Find<Switch>(options));
                // The alert count stays at two, so nothing more is raised after the timeout
                // message.
                Assert.Equal(2, host.Alerts.Count);
            }
        }

        [Fact]
        public async Task AFullFlightAddedFromTheMenuPresetsTheOptions_AndOneWithoutPayingFlightIsRefused()
        {
            using (var host = await ModuleHost.Start())
            {
                var root = host.Login(new global::Module.TaxiAndHotel.Module(host), "Module.TaxiAndHotel");
                await ModuleHost.UntilIdle(root);
                // Choice answers the menu that the toolbar item opens, picking the full-flight
                // entry.
                host.Choice = "Full flight";
                ((IMenuItemController)root.ToolbarItems.Single()).Activate();
                var flights = await ModuleHost.UntilTop<VoucherFlightPage>(root);
                ModuleHost.Tap(flights, "Add");
                var add = await ModuleHost.UntilTop<VoucherFlightAddPage>(root);
                // Flight, paying flight, baggage carousel; delay reason and food pickers.
                var entries = ModuleHost.Find<Entry>(add).ToList();
                (entries[0].Text, entries[1].Text, entries[2].Text) = ("sk 0012", "sk 0099", "5");
                // The last picker is the food picker, and index 1 is what the options page later
                // shows as Lunch.
                ModuleHost.Find<Picker>(add).Last().SelectedIndex = 1;
                ModuleHost.Tap(add, "Save");
                await ModuleHost.UntilTop<VoucherFlightPage>(root);
                // The paying flight is typed as sk 0099 and expected to be stored as SK 0099.
                Assert.Equal("SK 0099", (string)(await host.Until("VoucherFlights", 1)).Single()["PayingFlight"]);
                var list = ModuleHost.Find<ListView>(flights).Single();
                await TestApp.Until(() => Task.FromResult(list.ItemsSource?.Cast<object>().Any() == true));
                // Picking the saved flight closes the flight pages and returns to the root.
                list.SelectedItem = list.ItemsSource.Cast<object>().Single();
                await ModuleHost.UntilTop<RootPage>(root);
                await ModuleHost.UntilIdle(root);

                ModuleHost.Scan(ModuleHost.OneLeg);
                ModuleHost.Tap(await ModuleHost.UntilTop<VoucherParticipantsPage>(root), "Next");
                var options = await ModuleHost.UntilTop<VoucherOptionsPage>(root);
                // For a full flight, the preset paying flight and carousel appear in disabled
                // entries, read here in page order.
                var texts = ModuleHost.Find<Entry>(options).Where(x => !x.IsEnabled).Select(x => x.Text);
                Assert.Equal(new[] { "SK 0099", "5" }, texts);
                Assert.Equal("Lunch", ModuleHost.Find<Picker>(options).Single(x => x.Title == "Food").SelectedItem);

                // These settings are built by hand with no paying flight, so Next on this page is
                // expected to be refused with an alert.
                var settings = new PageSettings { IsFullFlight = true, Flight = "SK 0012" };
                settings.Participants.Add(BRIRIVO.Common.BoardingPass.Parse(ModuleHost.OneLeg).Legs.First());
                var noPayingFlight = new VoucherOptionsPage(settings);
                await ModuleHost.Push(root, noPayingFlight);
                ModuleHost.Tap(noPayingFlight, "Next");
                Assert.Equal("Paying flight not set to valid value", await host.UntilAlert(2));
            }
        }
    }
}
