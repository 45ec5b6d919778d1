/*
 * Tests an in-process web application on a loopback port. It is called through the typed
 * data-service clients and through the GARRETRA voucher client. ServerFixture starts the
 * application once for the whole ServerTests class and stops it on disposal. All tests therefore
 * share one server and whatever state they leave there, such as counters, orders and room
 * reservations. Client<T> and Garretra build initialized clients. State reads the server's
 * test-state endpoint as JSON, for effects the client API does not return, such as prints.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GARRETRA.DataService.Api.HotelRoom;
using GARRETRA.DataService.Api.Voucher;
using GARRETRA.DataService.Api.VoucherFlight;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using SolviTo.Business;
using SolviTo.Business.Filter;
using SolviTo.Business.Models;
using SolviTo.DataService;
using Xunit;
using GarretraClient = GARRETRA.DataService.Client.DataServiceClient;
using GarretraException = GARRETRA.DataService.DataServiceException;

namespace BrinoRix.Tests.Server
{
    /// <summary>Starts stubs/Server once on a free loopback port for the tests of this class.</summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// Port 0 asks for any free port. Url takes the first address the started application
        /// actually bound.
        /// </summary>
        public WebApplication App { get; } = global::Server.Program.Start("http://127.0.0.1:0");
        public string Url => App.Urls.First();

        public T Client<T>() where T : BaseClient, new()
        {
            var client = new T();
            // Every client gets the same fixed credentials and terminal identity. A client is not
            // logged in until Login or LoginUser succeeds.
            client.Initialize(Url, "BrinoRix", "secret", "LXT1", "device1", "1.0", 1);
            return client;
        }

        public GarretraClient Garretra()
        {
            var client = new GarretraClient();
            // The GARRETRA service is served under /garretra/dataservice on the same application.
            client.Initialize(Url + "/garretra/dataservice", "BrinoRix", "secret", 1, 1);
            return client;
        }

        public async Task<JObject> State()
        {
            // A short-lived HttpClient is created per call and disposed once the state JSON is
            // read.
            using (var http = new HttpClient())
                return JObject.Parse(await http.GetStringAsync(Url + "/_test/state"));
        }

        /// <summary>
        /// Dispose is synchronous, so it blocks on StopAsync until the application has stopped.
        /// </summary>
        public void Dispose() => App.StopAsync().GetAwaiter().GetResult();
    }

    public class ServerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public ServerTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task Login_ChecksCredentials_AndGivesMeAndTerminalConfiguration()
        {
            var client = _server.Client<DataServiceClient>();
            // Before any login, Me fails with an Unauthorized DataServiceException.
            var error = await Assert.ThrowsAsync<DataServiceException>(() => client.Me());
            Assert.Equal(DataServiceExceptionCode.Unauthorized, error.ExceptionCode);
            // Wrong credentials make LoginUser return false instead of throwing.
            Assert.False(await client.LoginUser("test", "wrong"));

            Assert.True(await client.LoginUser("test", "test"));
            Assert.Equal(1, (await client.Me()).Content.ID);
            // The configuration for application 8 enables the taxi-and-hotel module.
            var config = (await client.TerminalConfigGet(8)).Content;
            Assert.Equal(8, config.ApplicationID);
            Assert.Contains("Module.TaxiAndHotel=true", config.ConfigData);
        }

        [Fact]
        public async Task SyncDownload_ReturnsTablesAndBareProductStream()
        {
            var client = _server.Client<SyncClient>();
            Assert.True(await client.Login(1));
            Assert.Contains((await client.SyncDepartments()).Content, x => x.Name == "Oslo Gardermoen");
            using (var stream = new MemoryStream())
            {
                // The product stream is written raw. Its bytes parse directly as a JSON array of
                // the four products, with no response envelope around them.
                await client.SyncProductsStream(stream);
                Assert.Equal(4, JArray.Parse(System.Text.Encoding.UTF8.GetString(stream.ToArray())).Count);
            }
        }

        [Fact]
        public async Task OrderUploadAndLabelPrint_FillTheReportTemplate()
        {
            var sync = _server.Client<SyncClient>();
            await sync.Login(1);
            var order = new SolviTo.DataService.Objects.SalesOrder { Reference = "PNR123" };
            var id = (await sync.CreateSalesOrder(order)).Content;
            // The server assigns a positive ID to the new sales order.
            Assert.True(id > 0);

            var business = _server.Client<BusinessClient>();
            await business.Login(1);
            // With ReturnParsedReportData set, the filled report text is returned. It holds the
            // order ID and reference inserted into the template.
            var receipt = await business.PrintLabelReport(new PrintLabelReportParameters { ReportID = 1, ReturnParsedReportData = true, Order = new OrderIdentification(OrderType.Sale, OrderLevel.Level0) { ID = id } });
            Assert.Contains("RECEIPT " + id, receipt);
            Assert.Contains("PNR PNR123", receipt);

            var label = new PrintLabelReportParameters { ReportID = 3, PrinterID = 1 };
            label.CustomParameters.Add("SASMV", "SASMV000000012");
            // With a printer given, nothing is returned; the print is recorded in server state,
            // and the custom parameter value appears in its text.
            Assert.Null(await business.PrintLabelReport(label));
            Assert.Contains((await _server.State())["Prints"], x => ((string)x["Text"]).Contains("VOUCHER SASMV000000012"));
            // An unknown report ID makes the call throw.
            await Assert.ThrowsAsync<SolviTo.DataService.DataServiceException>(() => business.PrintLabelReport(new PrintLabelReportParameters { ReportID = 99 }));
        }

        [Fact]
        public async Task CounterAndTransactions_AreKeptByTheServer()
        {
            var client = _server.Client<BusinessClient>();
            await client.Login(1);
            var first = await client.GetCounter("SASGT");
            // The check is relative to the first value, so it holds whatever earlier calls did to
            // the counter: each call raises it by one.
            Assert.Equal(first + 1, await client.GetCounter("SASGT"));

            // CreateTransaction returns the new transaction's ID, which the scans below use as
            // their ParentID.
            var bus = await client.CreateTransaction(new Transaction { Operation = new Operation { ID = "Ground Transport" }, TrackingText1 = "BUS1" });
            await client.CreateTransaction(new Transaction { Operation = new Operation { ID = "Ground Transport Scan" }, ParentID = bus, Batch = "PNR1" });
            // A scan with a different parent, bus + 1000, must not match the filter.
            await client.CreateTransaction(new Transaction { Operation = new Operation { ID = "Ground Transport Scan" }, ParentID = bus + 1000, Batch = "PNR2" });
            var scans = await client.GetTransactionList(new TransactionListFilter { OperationID = "Ground Transport Scan", ParentID = bus });
            // Filtering on both operation and parent leaves only the "PNR1" scan.
            Assert.Equal("PNR1", Assert.Single(scans).Batch);
        }

        [Fact]
        public async Task FilesAndStockBalance_ComeFromTheDataFolder()
        {
            var client = _server.Client<DataServiceClient>();
            await client.Login(1);
            // The listing finds exactly one "brand.png" in the client storage folder. The
            // downloaded byte count must equal the size the listing reports.
            var file = Assert.Single((await client.FileGetList(StorageType.Client, "BrinoRix", "brand.png")).Content);
            using (var stream = new MemoryStream())
            {
                await client.FileGet(StorageType.Client, "BrinoRix/brand.png", stream);
                Assert.Equal(file.Size, stream.Length);
            }
            // Stock 1 holds 25 of product "1001".
            Assert.Equal(25, Assert.Single((await client.GetStockBalance(1, null, "1001")).Content).Quantity);
        }

        [Fact]
        public async Task GarretraVoucher_LookupScanAndCreate()
        {
            var client = _server.Garretra();
            var identity = new VoucherParticipantIdentity { DateOfFlight = 100, Carrier = "SK", FlightNumber = "0123", CheckinSequenceNumber = "0042", FromAirport = "OSL" };
            // Unknown lookups, by participant identity or by voucher ID, return null instead of
            // throwing.
            Assert.Null(await client.GetTaxiAndHotelVoucher(identity));
            Assert.Null(await client.GetTaxiAndHotelVoucher("SASHT999999"));
            // "SK123" is refused and the error message names PayingFlight, while "SK 123" with a
            // space is accepted below.
            var invalid = await Assert.ThrowsAsync<GarretraException>(() => client.CreateTaxiAndHotelVoucher(new TaxiAndHotelVoucherForm { PayingFlight = "SK123" }));
            Assert.Contains("PayingFlight", invalid.Message);

            var form = new TaxiAndHotelVoucherForm { PayingFlight = "SK 123", DelayReasonId = 3 };
            form.Participants.Add(new VoucherParticipantForm { PassengerNameRecord = "ABC123", PassengerName = "DOE/JOHN", DateOfFlight = 100, Carrier = "SK", FlightNumber = "0123", CheckinSequenceNumber = "0042", FromAirport = "OSL" });
            var voucher = await client.CreateTaxiAndHotelVoucher(form);
            // DelayReasonId 3 comes back resolved to its named reason.
            Assert.Equal("Crew shortage", voucher.DelayReason.Name);
            // The participant's flight fields match identity, so the lookup that returned null
            // above now finds the new voucher.
            Assert.Equal(voucher.Id, (await client.GetTaxiAndHotelVoucher(identity)).Id);
            Assert.Equal(ScanTaxiAndHotelVoucherStatus.Scanned, (await client.ScanTaxiAndHotelVoucher(voucher.VoucherId, new ScanTaxiAndHotelVoucherForm())).Status);
            // A second scan of the same voucher reports AlreadyScanned rather than failing.
            Assert.Equal(ScanTaxiAndHotelVoucherStatus.AlreadyScanned, (await client.ScanTaxiAndHotelVoucher(voucher.VoucherId, new ScanTaxiAndHotelVoucherForm())).Status);
            Assert.Equal(ScanTaxiAndHotelVoucherStatus.VoucherNotFound, (await client.ScanTaxiAndHotelVoucher("SASHT999999", new ScanTaxiAndHotelVoucherForm())).Status);
        }

        [Fact]
        public async Task GarretraRoomsAndFlights_PerDepartment()
        {
            var client = _server.Garretra();
            var room = (await client.GetAvailableRoomForDepartment(1)).Single(x => x.RoomTypeName == "Family room");
            // Exactly one family room is free, so a second reservation returns null until the
            // first is released.
            Assert.Equal(1, room.Available);
            var reserved = await client.ReserveRoom(new ReserveRoomRequest { HotelId = room.HotelId, RoomTypeId = room.RoomTypeId });
            Assert.Null(await client.ReserveRoom(new ReserveRoomRequest { HotelId = room.HotelId, RoomTypeId = room.RoomTypeId }));
            // Releasing returns the room, so the next reservation succeeds.
            Assert.True(await client.ReleaseRoomReservation(new ReleaseReservationRequest { ReservationId = reserved.ReservationId }));
            reserved = await client.ReserveRoom(new ReserveRoomRequest { HotelId = room.HotelId, RoomTypeId = room.RoomTypeId });
            Assert.True(await client.ConfirmRoomReservation(new ConfirmReservationRequest { ReservationId = reserved.ReservationId }));
            // Once a reservation is confirmed, releasing it returns false.
            Assert.False(await client.ReleaseRoomReservation(new ReleaseReservationRequest { ReservationId = reserved.ReservationId }));

            var flight = await client.CreateTaxiAndHotelVoucherFlight(new TaxiAndHotelVoucherFlightForm { Flight = "DY 456", PayingFlight = "DY 456", DelayReasonId = 3, DepartmentId = 2 });
            // DepartmentId 2 comes back resolved to its department, and that department's flight
            // list holds exactly this flight.
            Assert.Equal("Bergen Flesland", flight.Department.Name);
            Assert.Equal(flight.Id, Assert.Single(await client.GetTaxiAndHotelVoucherFlightForDepartment(2)).Id);
        }
    }
}
