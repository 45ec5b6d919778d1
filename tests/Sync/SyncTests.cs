/*
 * Tests the sync layer against the data service that TestApp configures. A full UpdateLocalData
 * fills the local tables, and a failed login leaves them empty. The background updater runs a full
 * update on its own, and SyncOrder uploads an order and marks it sent. Each test gets a fresh
 * TestApp, and several tests set static Settings, which the shared collection keeps from running
 * alongside other classes. Navigation implements INavigation through DispatchProxy so SyncOrder
 * can run without a device.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using Newtonsoft.Json.Linq;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.Sync
{
    [Collection(TestApp.Name)]
    public class SyncTests : IDisposable
    {
        private readonly TestApp _app = new TestApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task UpdateLocalData_FillsEveryTableFromTheServer()
        {
            using (var sync = SyncAdapter.Create(_app.Configuration()))
                await sync.UpdateLocalData();

            // Rows per table in stubs/Server/data.json.
            var expected = new (string Table, int Rows)[]
            {
                ("User", 1), ("ExternalUser", 1), ("Country", 1), ("Department", 2), ("Customer", 3), ("UserCustomerLink", 1),
                ("Supplier", 2), ("Stock", 1), ("StockLocation", 1), ("VatGroup", 1), ("Product", 4), ("Gtin", 1),
                ("PriceGroup", 2), ("PriceMatrix", 2), ("OrderGroup", 1), ("TransactionOption", 3), ("ProductImageInfo", 1),
            };
            using (var db = _app.GetConnection())
                Assert.Equal(expected, expected.Select(x => (x.Table, db.ExecuteScalar<int>($"SELECT COUNT(*) FROM [{x.Table}]"))));
            Assert.Equal("Oslo Gardermoen", BusinessLayer.GetDepartmentByID("1").Name);
            Assert.Contains("Module.TaxiAndHotel=true", Settings.TerminalConfiguration);
        }

        [Fact]
        public async Task UpdateLocalData_StopsAtAFailedLogin_AndWritesNothing()
        {
            using (var sync = SyncAdapter.Create(_app.Configuration(password: "wrong")))
                await Assert.ThrowsAnyAsync<Exception>(() => sync.UpdateLocalData());

            using (var db = _app.GetConnection())
                Assert.Equal(0, db.ExecuteScalar<int>("SELECT COUNT(*) FROM [Product]"));
        }

        [Fact]
        public async Task BackgroundUpdater_RunsTheFullUpdateOnItsCrontab()
        {
            Settings.AppConfiguration = _app.Configuration();
            Settings.IsActivated = true;
            Settings.IsLoggedIn = true;
            Settings.TerminalConfiguration = "[System]\r\nAutomaticUpdate=true";
            // Reload makes the new terminal configuration, with AutomaticUpdate=true, take effect
            // before the updater starts.
            global::TorsaLin.TerminalConfiguration.Reload();

            // No crontab: every minute is due, and the updater looks once a minute.
            BackgroundDataUpdater.Start();
            try
            {
                // Polls once a second for up to 120 seconds and stops as soon as LastFullUpdate
                // moves off MinValue.
                for (var i = 0; i < 120 && Settings.LastFullUpdate == DateTime.MinValue; i++)
                    await Task.Delay(1000);
            }
            finally
            {
                // Stop runs even on failure, so the updater does not keep running into later
                // tests.
                BackgroundDataUpdater.Stop();
            }
            Assert.NotEqual(DateTime.MinValue, Settings.LastFullUpdate);
            using (var db = _app.GetConnection())
                Assert.Equal(4, db.ExecuteScalar<int>("SELECT COUNT(*) FROM [Product]"));
        }

        /// <summary>Navigation without a device: a pushed page appears at once, a pop does nothing.</summary>
        public class Navigation : DispatchProxy
        {
            /// <summary>
            /// A PushAsync call raises Appearing on the pushed page at once. Every other call does
            /// nothing. Methods declared to return Task get a completed Task, and all others get a
            /// completed Task&lt;Page&gt; holding null.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name == "PushAsync")
                    ((Page)args[0]).SendAppearing();
                return method.ReturnType == typeof(Task) ? Task.CompletedTask : Task.FromResult<Page>(null);
            }
        }

        [Fact]
        public async Task SyncOrder_UploadsTheOrder_AndMarksItSentWithItsExternalID()
        {
            Settings.AppConfiguration = _app.Configuration();
            var order = new Order(OrderType.OrderFlight) { Reference = "ABC123" };
            BusinessLayer.AddOrder(order);
            BusinessLayer.AddOrderLine(new OrderLine { OrderID = order.ID, ProductID = "1", Quantity = 2, Price = 50 });

            // SyncOrder runs on the thread pool. WaitAsync throws TimeoutException after 30
            // seconds, so a hang fails the test instead of blocking it.
            var result = Task.Run(() => SyncManager.SyncOrder(DispatchProxy.Create<INavigation, Navigation>(), order.ID, autoclose: true));

            Assert.True(await result.WaitAsync(TimeSpan.FromSeconds(30)));
            // The server recorded exactly one order. Its server ID becomes the local order's
            // ExternalID.
            var sent = ((JArray)(await _app.State())["Orders"]).Single();
            Assert.Equal("ABC123", (string)sent["Order"]["Reference"]);
            var synced = BusinessLayer.GetOrderByID(order.ID);
            Assert.Equal(SynchronizeStatus.Sent, synced.SynchronizeStatus);
            Assert.Equal((string)sent["ID"], synced.ExternalID);
        }
    }
}
