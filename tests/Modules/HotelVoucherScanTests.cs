/*
 * Checks that scanning a boarding pass with a hotel voucher registers the voucher once. The test
 * first reserves a room and creates a voucher on the server for the passenger on Pass. It then
 * scans Pass twice and scans a pass with no voucher, reading each result from a page label. The
 * first scan must also store a ScannedDate on the server's voucher row.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using GARRETRA.DataService.Api.HotelRoom;
using GARRETRA.DataService.Api.Voucher;
using Xunit;

namespace BrinoRix.Tests.Modules
{
    [Collection(TestApp.Name)]
    public class HotelVoucherScanTests
    {
        /// <summary>
        /// The pass carries DOE/JANE, PNR HTL777, SK 0777, day 032 and check-in sequence 0007 from
        /// OSL, matching the voucher participant below.
        /// </summary>
        const string Pass = "M1DOE/JANE            EHTL777 OSLCPHSK 0777 032Y012A0007 100\r\n";

        [Fact]
        public async Task AScannedPassRegistersItsVoucherOnce_AndAnUnknownPassIsNotFound()
        {
            using (var host = await ModuleHost.Start())
            {
                var module = new global::Module.HotelVoucherScan.Module(host);
                var page = host.Open(module, "Module.HotelVoucherScan");
                // The voucher references this room's Id, so the room is reserved first.
                var room = await module.DataServiceClient.ReserveRoom(new ReserveRoomRequest { HotelId = 10, RoomTypeId = Guid.Parse("0b5c3a1e-1111-4c1e-9a51-000000000001") });
                await module.DataServiceClient.CreateTaxiAndHotelVoucher(new TaxiAndHotelVoucherForm
                {
                    PayingFlight = "SK 0777", DelayReasonId = 3, HotelRoomId = room.Id,
                    Participants = { new VoucherParticipantForm { PassengerNameRecord = "HTL777", PassengerName = "DOE/JANE", DateOfFlight = 32, Carrier = "SK", FlightNumber = "0777", CheckinSequenceNumber = "0007", FromAirport = "OSL" } }
                });

                ModuleHost.Scan(Pass);
                Assert.True(await Ui.UntilLabel(page, "Voucher scanned and registered"));
                Assert.True(await Ui.UntilLabel(page, "DOE/JANE"));
                // The only voucher row gets a ScannedDate from the first scan.
                Assert.NotNull((await host.State("Vouchers")).Single()["ScannedDate"]?.ToObject<DateTime?>());

                // The same pass again is reported as already scanned instead of being registered a
                // second time.
                ModuleHost.Scan(Pass);
                Assert.True(await Ui.UntilLabel(page, "Voucher already scanned"));

                // OneLeg names DOE/JOHN on ABC123, for whom no voucher exists.
                ModuleHost.Scan(ModuleHost.OneLeg);
                Assert.True(await Ui.UntilLabel(page, "Boarding pass did not contain a valid hotel voucher"));
            }
        }
    }
}
