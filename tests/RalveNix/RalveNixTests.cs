/*
 * Runs the RalveNix setup end to end. A scanned configuration block switches the app to
 * RalveNixConfiguration. The sync adapter then reads product.csv from a local Documents folder or
 * from an FTP server, loads products and GTINs, and writes orders out as semicolon-separated CSV
 * files. Each test gets its own TestApp, disposed afterwards. The constructor registers
 * file-picker and FTP implementations with DependencyService so the sync code can resolve them.
 * Every test calls ConfigureByScan first, then creates the adapter, syncs and checks the files
 * produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin;
using TorsaLin.Android.DependencyServices;
using TorsaLin.Barcode;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Helpers;
using TorsaLin.Sync;
using TorsaLin.Views;
using Xamarin.Forms;
using Xunit;

namespace BrinoRix.Tests.RalveNix
{
    [Collection(TestApp.Name)]
    public class RalveNixTests : IDisposable
    {
        // Field 2 is the product ID, 5 the name, 7 the price, 18 the GTIN (empty on the second row).
        const string Products = "P;1001;;;Coffee;pcs;25.50;10;;;;;;;;;;7038010000010\r\nP;1002;;;Tea;pcs;19;8\r\n";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh TestApp. Dispose
        /// releases it after the test.
        /// </summary>
        private readonly TestApp _app = new TestApp();

        public RalveNixTests()
        {
            // Both implementations come from the Android dependency-services namespace, so file
            // and FTP access go to the real file system and network.
            DependencyService.Register<IFilePicker, OpenFileImplementation>();
            DependencyService.Register<IFtpWebRequest, Ftp>();
        }

        public void Dispose() => _app.Dispose();

        /// <summary>Scans a [RalveNix] block on the server configuration page, as at first start.</summary>
        private static void ConfigureByScan(string terminalConfiguration)
        {
            // The default terminal configuration is set before the page appears; the scanned block
            // arrives on top of it.
            global::TorsaLin.Application.Options.DefaultTerminalConfiguration = terminalConfiguration;
            // The configuration page is created by reflection from the app assembly by its full
            // type name. If GetType finds no such type it returns null, and CreateInstance throws.
            var page = (BaseView)Activator.CreateInstance(typeof(global::TorsaLin.App).Assembly.GetType("TorsaLin.Views.ServerConfigurationPage"));
            page.SendAppearing();
            // The barcode is delivered through MessagingCenter under "BarcodeEvent" while the page
            // is shown, between its appearing and disappearing events.
            MessagingCenter.Send(new Barcode { BarcodeData = "[RalveNix]\r\nMustNotBeEmpty=Sorry", Symbology = Symbology.QrCode }, "BarcodeEvent");
            page.SendDisappearing();

            // A successful scan leaves a RalveNixConfiguration in Settings with the user logged
            // in.
            Assert.IsType<RalveNixConfiguration>(Settings.AppConfiguration);
            Assert.True(Settings.IsLoggedIn);
        }

        /// <summary>
        /// Adds an order with one line of 5 of product "1001". When counted, it also adds a
        /// transaction of 4 for that line, an hour after the line time. The CSV rows below show
        /// these as ordered 5 and counted 4.
        /// </summary>
        private static Order AddOrder(OrderType type, bool counted, string reference = "R1")
        {
            var order = new Order(type) { Reference = reference };
            BusinessLayer.AddOrder(order);
            var line = new OrderLine { OrderID = order.ID, ProductID = "1001", Quantity = 5, OrderLineDate = new DateTime(2026, 12, 13, 9, 0, 0) };
            BusinessLayer.AddOrderLine(line);
            if (counted)
                BusinessLayer.AddTransaction(new Transaction { OrderID = order.ID, OrderLineID = line.ID, ProductID = "1001", Quantity = 4, TransactionDate = new DateTime(2026, 12, 13, 10, 0, 0) });
            return order;
        }

        private void AssertProductsLoaded()
        {
            // The file's "25.50" is read back as the number 25.5.
            Assert.Equal(("Coffee", 25.5), (BusinessLayer.GetProductByID("1001").Name, BusinessLayer.GetProductByID("1001").Price1));
            using (var db = _app.GetConnection())
                Assert.Equal(new[] { "07038010000010" }, db.Table<Gtin>().ToList().Select(x => x.GtinNo));
        }

        [Fact]
        public async Task FileSync_LoadsProductsFromDocuments_AndExportsOrders()
        {
            // UpdateProducts=true enables the product import that UpdateLocalData performs.
            ConfigureByScan("[System]\r\nUpdateProducts=true");
            // File sync reads product.csv from Documents/TorsaLin under the app folder and writes
            // order files into subfolders there.
            var folder = Path.Combine(_app.Folder, "Documents", "TorsaLin");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "product.csv"), Products);

            using (var sync = SyncAdapter.Create())
            {
                await sync.UpdateLocalData();
                AssertProductsLoaded();

                var inventory = AddOrder(OrderType.Count, counted: true);
                // SyncOrder returns the synced order's ID.
                Assert.Equal(inventory.ID, await sync.SyncOrder(inventory.ID));
                // Exported file names are INV-{order ID}-*, with the trailing part matched by a
                // wildcard.
                var file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "InventoryOrders"), $"INV-{inventory.ID}-*.csv"));
                // Text fields are quoted and numbers bare, with ';' between fields and a lone '\n'
                // ending the row. The time is the count transaction's 10:00, and the row ends with
                // ordered 5 then counted 4.
                Assert.Equal($"\"INV\";\"F\";\"2026-12-13 10:00\";\"{inventory.ID}\";\"R1\";;;0;\"1001\";\"Coffee\";5;4\n", File.ReadAllText(file));
                // A quote in a field is doubled, so the row keeps its fields.
                var quoted = AddOrder(OrderType.Count, counted: true, reference: "12\" R1");
                await sync.SyncOrder(quoted.ID);
                file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "InventoryOrders"), $"INV-{quoted.ID}-*.csv"));
                Assert.Equal($"\"INV\";\"F\";\"2026-12-13 10:00\";\"{quoted.ID}\";\"12\"\" R1\";;;0;\"1001\";\"Coffee\";5;4\n", File.ReadAllText(file));

                // A sale line without transactions is still exported; purchase orders are refused.
                var sale = AddOrder(OrderType.Sale, counted: false);
                await sync.SyncOrder(sale.ID);
                file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "SaleOrders"), $"SAL-{sale.ID}-*.csv"));
                // A sale row uses the line's 09:00 time. With no transactions, both quantities are
                // 5.
                Assert.Equal($"\"2026-12-13 09:00\";\"\";\"{sale.ID}\";\"R1\";\"1001\";\"Coffee\";5;5\n", File.ReadAllText(file));
                // Syncing a purchase order throws; any exception type satisfies ThrowsAnyAsync.
                await Assert.ThrowsAnyAsync<Exception>(() => sync.SyncOrder(AddOrder(OrderType.Purchase, counted: true).ID));

                Assert.Empty(await sync.GetAvailableProgramUpdates());
            }
        }

        [Fact]
        public async Task FtpSync_LoadsProductsFromImport_AndExportsAnInventoryOrder()
        {
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint for the server setting.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // This dictionary is the FTP server's file store. It serves Import/product.csv, and
            // uploaded exports appear in it as new keys.
            var files = new Dictionary<string, byte[]> { ["Import/product.csv"] = Encoding.UTF8.GetBytes(Products) };
            var server = LoopbackFtp.ServeAsync(listener, files);
            try
            {
                ConfigureByScan($"[System]\r\nUpdateProducts=true\r\nFtp.isEnable=true\r\nFtp.Server=ftp://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}\r\nFtp.User=user\r\nFtp.Password=secret");

                var inventory = AddOrder(OrderType.Count, counted: true);
                using (var sync = SyncAdapter.Create())
                {
                    await sync.UpdateLocalData();
                    AssertProductsLoaded();
                    Assert.Equal(inventory.ID, await sync.SyncOrder(inventory.ID));
                }

                var export = Assert.Single(files, x => x.Key.StartsWith($"Export/INV-{inventory.ID}-"));
                Assert.Equal($"\"INV\";\"F\";\"2026-12-13 10:00\";\"{inventory.ID}\";\"R1\";;;0;\"1001\";\"Coffee\";5;4\n", Encoding.UTF8.GetString(export.Value));
            }
            finally
            {
                // Stopping the listener ends ServeAsync. Awaiting it afterwards lets any error the
                // server hit fail the test.
                listener.Stop();
                await server;
            }
        }
    }
}
