/*
 * Drives the app's search and list pages in a headless host and checks what each one hands back.
 * Each test starts a host and calls a SearchPages method, which pushes a page. It then reads the
 * top page's list rows, types into entries found beside their labels, taps rows, buttons or menu
 * items, and awaits the returned task or callback. Field and Rows are the local lookups the tests
 * share. Start, Find, List, TapRow, Menu, Tap and Until are brought in by the static using of
 * PagesHost. Expected counts and IDs, such as four products or customer "1", come from the host's
 * seeded data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrinoRix.Tests.Common;
using TorsaLin.Data;
using TorsaLin.Data.Objects;
using TorsaLin.Pages;
using TorsaLin.Pages.Elements;
using Xamarin.Forms;
using Xunit;
using Package = SolviTo.Business.Models.Package;
using static BrinoRix.Tests.Pages.PagesHost;

namespace BrinoRix.Tests.Pages
{
    /// <summary>
    /// xUnit runs the test classes of one named collection one after another rather than in
    /// parallel, so these tests never overlap with other classes sharing the TestApp collection.
    /// </summary>
    [Collection(TestApp.Name)]
    public class SearchPagesTests
    {
        /// <summary>
        /// Finds the first Grid on the page holding a Label whose text equals label exactly, colon
        /// included (e.g. "ProdNm:"). It reads that label's grid row and returns the first Entry
        /// placed in the same row. First throws InvalidOperationException when no grid has the
        /// label or the row has no entry, which fails the test at the lookup.
        /// </summary>
        static Entry Field(Page page, string label)
        {
            var grid = Find<Grid>(page).First(g => g.Children.OfType<Label>().Any(x => x.Text == label));
            var row = Grid.GetRow(grid.Children.OfType<Label>().First(x => x.Text == label));
            // Only the row is compared, not the column, so any entry in the label's row qualifies.
            return grid.Children.OfType<Entry>().First(x => Grid.GetRow(x) == row);
        }

        /// <summary>
        /// Returns the items of the page's list number list, cast to T. A null ItemsSource (list
        /// not yet filled) gives an empty list, so Until conditions can read Count without a null
        /// check. Cast throws if an item is not a T, which is why the stock balance test reads its
        /// rows as object.
        /// </summary>
        static IList<T> Rows<T>(Page page, int list = 0) => List(page, list).ItemsSource?.Cast<T>().ToList() ?? new List<T>();

        [Fact]
        public async Task ProductSearch_TypingFilters_ATapPicksOne_AndAllThenOkPicksMany()
        {
            using (var host = await Start())
            {
                Product picked = null;
                // This search reports through a callback instead of a result task, so the tapped
                // product lands in picked.
                await SearchPages.ProductSearch(host.Navigation, null, x => picked = x);
                var page = host.Top;
                // The list fills asynchronously, so the test polls until all four seeded products
                // are shown before typing a filter.
                await Until(() => Rows<ProductWithSelection>(page).Count == 4);
                // Setting Text on the labelled entry narrows the rows; "sand" leaves exactly one.
                Field(page, "ProdNm:").Text = "sand";
                await Until(() => Rows<ProductWithSelection>(page).Count == 1);
                // A predicate of x => true taps the first row.
                TapRow(List(page), x => true);
                Assert.Equal("1001", picked.ID);

                IList<Product> many = null;
                // The multi-select page takes a config whose Callback receives the chosen products
                // as a list.
                await SearchPages.ProductsSearch(host.Navigation, new global::TorsaLin.Pages.Views.ProductSearchPage.ProductsSearchPageConfig { Callback = x => many = x });
                page = host.Top;
                await Until(() => Rows<ProductWithSelection>(page).Count == 4);
                // Tapping a row selects it; after Ok only "3001" comes back, so the other three
                // rows stay unselected.
                TapRow(List(page), x => ((ProductWithSelection)x).Product.ID == "3001");
                Menu(page, "Ok");
                Assert.Equal(new[] { "3001" }, many.Select(x => x.ID));
                // The same page object is used again after Ok. "All" selects every row, so the
                // next Ok reports all four products.
                Menu(page, "All");
                Menu(page, "Ok");
                Assert.Equal(4, many.Count);
            }
        }

        [Fact]
        public async Task ProductSearchManyOneAndAdvanced_ReturnTheTappedProduct_OrNullOnBack()
        {
            using (var host = await Start())
            {
                // The task is kept and awaited only after the tap, because it completes with the
                // chosen row. The page is read from host.Top at once, with no polling, so this
                // push has already happened when the call returns.
                var many = SearchPages.ProductSearchMany(host.Navigation);
                Field(host.Top, "ProdNm:").Text = "oslo";
                // This page binds plain Product rows, unlike the ProductWithSelection rows of the
                // searches above.
                Assert.Equal(new[] { "3001" }, Rows<Product>(host.Top).Select(x => x.ID));
                TapRow(List(host.Top), x => true);
                Assert.Equal("Oslo S", (await many).Name);

                // A price row of a group this terminal does not have is left out.
                using (var db = host.App.GetConnection())
                    db.Insert(new PriceMatrix { ID = "9", PriceGroupID = "9", ProductID = "1001", Price1 = 80 });
                // This variant filters through a SearchBar instead of a labelled entry; "100"
                // leaves only product "1001".
                var one = SearchPages.ProductSearchOne(host.Navigation);
                var page = host.Top;
                Find<SearchBar>(page).Single().Text = "100";
                Assert.Equal(new[] { "1001" }, Rows<Product>(page).Select(x => x.ID));
                // Row 0 is tapped straight through the list view. This opens a detail view showing
                // a "Flight sales" label, and its Ok button confirms the product.
                List(page).NotifyRowTapped(0, null);
                Assert.Contains(Find<Label>(page), x => x.Text == "Flight sales");
                Tap(page, "Ok");
                Assert.Equal("Sandwich", (await one).Name);

                var advanced = SearchPages.ProductSearchAdvanced(host.Navigation);
                // Going back before anything is chosen completes the search task with null.
                host.Back();
                Assert.Null(await advanced);
            }
        }

        [Fact]
        public async Task CustomerAndSupplierSearch_ReturnTheMatch_OrNullOnBack()
        {
            using (var host = await Start())
            {
                // Given a query that matches a single customer, the search returns it directly.
                // The next assertion shows that no page stays pushed above the root.
                Assert.Equal("Norwegian", (await SearchPages.CustomerSearch(host.Navigation, new CustomerQuery { Name = "Norw", NameCondition = QueryStringCondition.StartsWith })).Name);
                // Skip(1) drops the root page, so an empty remainder means nothing was left on the
                // stack.
                Assert.Empty(host.Navigation.NavigationStack.Skip(1));

                var customer = SearchPages.CustomerSearch(host.Navigation);
                // This page is pushed asynchronously, so the test waits until the top is no longer
                // the root before reading it.
                await Until(() => host.Top != host.Stack.RootPage);
                var page = host.Top;
                await Until(() => Rows<Customer>(page).Count == 3);
                var name = Field(page, "CustNm:");
                name.Text = "scand";
                await Until(() => Rows<Customer>(page).Count == 1);
                // Completing the name entry (the Enter key) picks the single remaining row,
                // customer "1".
                name.SendCompleted();
                Assert.Equal("1", (await customer).ID);

                customer = SearchPages.CustomerSearch(host.Navigation);
                await Until(() => host.Top != host.Stack.RootPage);
                // Back with nothing chosen gives null.
                host.Back();
                Assert.Null(await customer);

                var supplier = SearchPages.SupplierSearch(host.Navigation);
                page = host.Top;
                Field(page, "SupNm:").Text = "burger";
                await Until(() => Rows<Supplier>(page).Count == 1);
                TapRow(List(page), x => true);
                Assert.Equal("11", (await supplier).ID);
            }
        }

        [Fact]
        public async Task ListPages_ReturnTheTappedRow_OrNullOnBackOrCancel()
        {
            using (var host = await Start())
            {
                var products = BusinessLayer.GetProducts(new ProductQuery(QueryOperator.And), null, 0, 0);
                // List pages show a list they are given, not one they query. Their task completes
                // with the tapped row, or null on back.
                var product = SearchPages.ProductListPage(host.Navigation, products);
                TapRow(List(host.Top), x => ((Product)x).ID == "2001");
                Assert.Equal("Upgrade to Plus", (await product).Name);
                product = SearchPages.ProductListPage(host.Navigation, products);
                host.Back();
                Assert.Null(await product);

                var customers = BusinessLayer.GetCustomers(new CustomerQuery(), 0, 0);
                var customer = SearchPages.CustomerListPage(host.Navigation, customers);
                TapRow(List(host.Top), x => ((Customer)x).ID == "50");
                Assert.Equal("Airport Cafe", (await customer).Name);

                var stock = SearchPages.StockListPage(host.Navigation, BusinessLayer.GetStocks());
                TapRow(List(host.Top), x => true);
                Assert.Equal("Main stock", (await stock).Name);

                // Addresses are built in memory; tapping the row with ID "2" returns the "Cargo"
                // address.
                var address = SearchPages.AddressListPage(host.Navigation, new List<Address> { new Address { ID = "1", Name = "Terminal 1" }, new Address { ID = "2", Name = "Cargo" } });
                TapRow(List(host.Top), x => ((Address)x).ID == "2");
                Assert.Equal("Cargo", (await address).Name);
                // An empty list still pushes a page, and backing out of it gives null.
                address = SearchPages.AddressListPage(host.Navigation, new List<Address>());
                host.Back();
                Assert.Null(await address);

                // Both delivery types are written straight into the database before
                // GetOrderDeliveryTypeByID reads "1" back as the standard one.
                using (var db = host.App.GetConnection())
                    db.InsertAll(new[] { new OrderDeliveryType { ID = "1", Name = "Pick-up" }, new OrderDeliveryType { ID = "2", Name = "Courier" } });
                var standard = BusinessLayer.GetOrderDeliveryTypeByID("1");
                // The given standard type is also offered as a separate tappable entry. Its text
                // "1. Pick-up" matches that type's ID "1" and name "Pick-up", and tapping it
                // returns that type.
                var delivery = SearchPages.OrderDeliveryTypeListPage(host.Navigation, standard);
                TapRow(List(host.Top), x => ((OrderDeliveryType)x).ID == "2");
                Assert.Equal("Courier", (await delivery).Name);
                delivery = SearchPages.OrderDeliveryTypeListPage(host.Navigation, standard);
                Tap(host.Top, "1. Pick-up");
                Assert.Equal("Pick-up", (await delivery).Name);
                delivery = SearchPages.OrderDeliveryTypeListPage(host.Navigation, standard);
                // Cancel completes the task with null, like back does on the other pages.
                Tap(host.Top, "Cancel");
                Assert.Null(await delivery);
            }
        }

        [Fact]
        public async Task PriceMatrixAndStockBalanceViews_ShowTheProduct_AndATappedLocationIsReturned()
        {
            using (var host = await Start())
            {
                var prices = SearchPages.PriceMatrixView(host.Navigation, new PriceMatrixQuery { ProductID = "1001" });
                // Product "1001" has exactly one price row, with Price1 of 89.
                Assert.Equal(89, Rows<PriceMatrix>(host.Top).Single().Price1);
                host.Back();
                // This view only displays; leaving it gives null.
                Assert.Null(await prices);

                // The view first lists balances per stock. A tapped stock is replaced in the same
                // list by that stock's locations, and a tapped location is returned.
                var balance = SearchPages.StockBallanceView(host.Navigation, BusinessLayer.GetProductByID("1001"));
                var page = host.Top;
                await Until(() => Rows<object>(page).Count == 1);
                // Rows are anonymous objects, whose ToString lists each property and value.
                // Comparing the string checks stock 1 with quantity 25 without naming the type.
                Assert.Equal("{ StockID = 1, Quantity = 25, StockName = Main stock }", Rows<object>(page).Single().ToString());
                TapRow(List(page), x => true);
                // The list is swapped asynchronously, so the test polls until the first row is the
                // location "A1".
                await Until(() => Rows<object>(page).FirstOrDefault()?.ToString() == "{ StockLocation = A1, Quantity = 25 }");
                TapRow(List(page), x => true);
                Assert.Equal("A1", (await balance).StockLocation);

                balance = SearchPages.StockBallanceView(host.Navigation, BusinessLayer.GetProductByID("1001"));
                host.Back();
                // Backing out before picking a location gives null.
                Assert.Null(await balance);
            }
        }

        [Fact]
        public async Task PackageList_EditsAQuantity_KeepingTheHiddenGrossWeight_AndCancelReturnsNull()
        {
            using (var host = await Start())
            {
                // GrossWeight is not edited on the page. The final assertion checks that it
                // survives the quantity edit unchanged.
                var packages = new List<Package> { new Package { Name = "Box", Quantity = 1, GrossWeight = 12.5 } };
                var result = SearchPages.PackageListPage(host.Navigation, packages);
                TapRow(List(host.Top), x => true);
                // Tapping a row pushes an editor; the stack count of 3 is root, package list and
                // editor.
                await Until(() => host.Navigation.NavigationStack.Count == 3);
                // The editor has a single Entry, the quantity; "4" is saved as 4.0.
                Find<Entry>(host.Top).Single().Text = "4";
                Tap(host.Top, "Save");
                // Save pops the editor, leaving root and list (count 2), before Ok returns the
                // edited packages.
                await Until(() => host.Navigation.NavigationStack.Count == 2);
                Tap(host.Top, "Ok");
                Assert.Equal((4.0, 12.5), (await result).Select(x => (x.Quantity, x.GrossWeight)).Single());

                result = SearchPages.PackageListPage(host.Navigation, packages);
                // Cancel on the package list returns null instead of the list.
                Tap(host.Top, "Cancel");
                Assert.Null(await result);
            }
        }
    }
}
